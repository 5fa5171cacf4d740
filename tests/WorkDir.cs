/*
 * Test fixture that moves the process into a fresh temporary directory and serves fixed pages over
 * HTTP on the loopback, so the program's relative paths and feed downloads stay within one test.
 * The constructor picks a free port, starts an HttpListener on it and a background thread that
 * answers requests; WriteChannels writes the ini the program reads at start. Dispose closes the
 * listener, which ends the serving thread, restores the old directory and deletes the temporary
 * one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

// Every test changes the process's working directory, so none may run beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RssNewsToday.Tests
{
    /// <summary>
    /// A new temporary working directory with an empty xmlcash/, and an HttpListener on
    /// 127.0.0.1 that serves Pages by path and answers 404 for any other.
    /// </summary>
    public sealed class WorkDir : IDisposable
    {
        /// <summary>
        /// Two items; the second has a CDATA title with an ampersand and no date.
        /// </summary>
        public const string Rss2 = "<?xml version=\"1.0\"?><rss version=\"2.0\"><channel><title>Feed two</title><link>http://example.com/</link>"
            + "<item><title>First</title><link>http://example.com/1</link><pubDate>Mon, 07 Dec 2026 10:00:00 GMT</pubDate></item>"
            + "<item><title><![CDATA[Second & more]]></title><link>http://example.com/2</link></item></channel></rss>";
        /// <summary>
        /// An RSS 1.0 root in the rdf namespace, with the item outside channel and a dc:date.
        /// </summary>
        public const string Rss1 = "<?xml version=\"1.0\"?><rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\" xmlns=\"http://purl.org/rss/1.0/\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\">"
            + "<channel><title>Feed one</title><link>http://example.org/</link></channel>"
            + "<item><title>Only</title><link>http://example.org/1</link><dc:date>2026-12-07T10:00:00+09:00</dc:date></item></rdf:RDF>";

        /// <summary>
        /// Keyed by path without the leading slash; tests fill it before any request reaches the
        /// serving thread.
        /// </summary>
        public readonly Dictionary<string, string> Pages = new Dictionary<string, string>();
        public readonly string Url;
        /// <summary>
        /// A new GUID per fixture keeps the directories of different tests apart.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), "rssnewstoday-" + Guid.NewGuid().ToString("N"));
        private readonly string oldDirectory = Environment.CurrentDirectory;
        private readonly HttpListener listener = new HttpListener();

        public WorkDir()
        {
            // xmlcash is made here because the library tests write caches without starting
            // WinForm, which would create it.
            Directory.CreateDirectory(Path.Combine(path, "xmlcash"));
            Environment.CurrentDirectory = path;

            // Port 0 lets the system pick a free port; this listener is stopped again so
            // HttpListener can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    // GetContext blocks until a request comes and throws once the listener is
                    // closed, which ends the loop through the empty catch.
                    HttpListenerContext context = listener.GetContext();
                    string page;
                    if (!Pages.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out page))
                        context.Response.StatusCode = 404;
                    else
                    {
                        byte[] data = Encoding.UTF8.GetBytes(page);
                        context.Response.OutputStream.Write(data, 0, data.Length);
                    }
                    // Closing the response sends it, either the page with the default status or a
                    // 404 with no body.
                    context.Response.Close();
                }
            }
            catch { }
        }

        /// <summary>Writes RssChannel.ini with a channel per (title, page) pair served here.</summary>
        public void WriteChannels(params string[] titleAndPage)
        {
            // The first line is the channel count, then title and address lines alternate;
            // ("one","rss1","two","rss2") gives 2, one, Url+rss1, two, Url+rss2.
            StringBuilder ini = new StringBuilder((titleAndPage.Length / 2) + "\n");
            for (int i = 0; i < titleAndPage.Length; i += 2)
                ini.Append(titleAndPage[i] + "\n" + Url + titleAndPage[i + 1] + "\n");
            File.WriteAllText("RssChannel.ini", ini.ToString());
        }

        public void Dispose()
        {
            listener.Close();
            // The working directory is restored before the temporary one is deleted; a failed
            // delete is ignored.
            Environment.CurrentDirectory = oldDirectory;
            try { Directory.Delete(path, true); } catch { }
        }
    }
}
