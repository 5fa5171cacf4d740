/*
 * Unit tests of the libraries, each run inside a WorkDir. WebDataDL downloads from the local
 * server, WebDataXmlSave and WebDataXmlParser round-trip a channel's cache file, ReadFirst parses
 * both feed shapes, and WebDataCreateIndex gathers every cache into index.xml. Every test gets a
 * fresh working directory, so the relative ./xmlcash paths the libraries use land there and start
 * empty.
 */
using System.Text;
using Xunit;

namespace RssNewsToday.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Builds an article whose address is derived from its title, so a test can check that the
        /// link survived a write and a read; flag goes into Readflg as given, null included.
        /// </summary>
        private static RssDataStruct.RssDataStruct Article(string title, string flag)
        {
            RssDataStruct.RssDataStruct r = new RssDataStruct.RssDataStruct();
            r.Title = title;
            r.Address = "http://example.com/" + title;
            r.Datetime = "2026-12-07";
            r.Readflg = flag;
            return r;
        }

        [Fact]
        public void DownloadReturnsTheServedBytesAndNullForAFailure()
        {
            using (WorkDir dir = new WorkDir())
            {
                dir.Pages["page"] = "hello";
                WebDataDL.WebDataDL dl = new WebDataDL.WebDataDL();
                // The server sends the page as UTF-8, so the expected bytes are the encoded
                // string.
                Assert.Equal(Encoding.UTF8.GetBytes("hello"), dl.Download(dir.Url + "page"));
                // An unknown path is answered with 404, and Download gives null for it, the value
                // that makes ReadFirst fail.
                Assert.Null(dl.Download(dir.Url + "missing"));
            }
        }

        [Fact]
        public void CacheWrittenFirstReadsBackUnreadAndWriteSecondKeepsReadFlags()
        {
            using (new WorkDir())
            {
                // WriteFirst stores the head as the cache file's first item, which ReadSecond
                // splits off again as Head.
                RssDataStruct.RssDataStruct head = Article("channel", null);
                WebDataXmlSave.WebDataXmlSave save = new WebDataXmlSave.WebDataXmlSave();
                // Both articles go in marked read; the assertions below show that WriteFirst
                // stores every article as unread.
                save.WriteFirst(head, new[] { Article("a", "true"), Article("b", "true") });
                Assert.Equal("true", save.Result);

                WebDataXmlParser.WebDataXmlParser read = new WebDataXmlParser.WebDataXmlParser();
                read.ReadSecond("channel");
                Assert.Equal("true", read.Result);
                Assert.Equal("channel", read.Head.Title);
                Assert.Equal("http://example.com/channel", read.Head.Address);
                Assert.Equal(new[] { "a", "b" }, System.Array.ConvertAll(read.Item, r => r.Title));
                Assert.All(read.Item, r => Assert.Equal("false", r.Readflg));
                Assert.Equal("http://example.com/b", read.Item[1].Address);
                Assert.Equal("2026-12-07", read.Item[1].Datetime);

                // Unlike WriteFirst, WriteSecond must keep the flag set here on the second
                // article.
                read.Item[1].Readflg = "true";
                save.WriteSecond(read.Head, read.Item);
                read.ReadSecond("channel");
                Assert.Equal(new[] { "false", "true" }, System.Array.ConvertAll(read.Item, r => r.Readflg));

                // A channel with no cache yet gives an empty list, which the ticker shows as such.
                read.ReadSecond("never written");
                // ReadSecond's catch leaves Result false and an empty array rather than throwing.
                Assert.Equal("false", read.Result);
                Assert.Empty(read.Item);
            }
        }

        [Fact]
        public void ReadFirstReadsRss2AndRss1FeedsAndRefusesWhatIsNoFeed()
        {
            using (WorkDir dir = new WorkDir())
            {
                dir.Pages["rss2"] = WorkDir.Rss2;
                dir.Pages["rss1"] = WorkDir.Rss1;
                dir.Pages["html"] = "<html><body>no feed</body></html>";
                WebDataXmlParser.WebDataXmlParser read = new WebDataXmlParser.WebDataXmlParser();

                // The head is named after the title passed in, not after the feed's own channel
                // title, and keeps the address it was given.
                read.ReadFirst("Two", dir.Url + "rss2");
                Assert.Equal("true", read.Result);
                Assert.Equal("Two", read.Head.Title);
                Assert.Equal(dir.Url + "rss2", read.Head.Address);
                Assert.Equal(2, read.Item.Length);
                Assert.Equal("First", read.Item[0].Title);
                Assert.Equal("http://example.com/1", read.Item[0].Address);
                // An RSS 2.0 item's pubDate fills Datetime with its raw text.
                Assert.Equal("Mon, 07 Dec 2026 10:00:00 GMT", read.Item[0].Datetime);
                // The CDATA section comes back as plain text, ampersand included.
                Assert.Equal("Second & more", read.Item[1].Title);
                Assert.All(read.Item, r => Assert.Equal("false", r.Readflg));

                // In RSS 1.0 the item sits beside channel and dc:date fills Datetime; the
                // channel's own title lies outside any item, so exactly one item results.
                read.ReadFirst("One", dir.Url + "rss1");
                Assert.Equal("true", read.Result);
                Assert.Single(read.Item);
                Assert.Equal("Only", read.Item[0].Title);
                Assert.Equal("http://example.org/1", read.Item[0].Address);
                Assert.Equal("2026-12-07T10:00:00+09:00", read.Item[0].Datetime);

                // A page whose root is neither rss nor RDF, and a 404 that gives null bytes, both
                // end with Result false and no items.
                foreach (string page in new[] { "html", "missing" })
                {
                    read.ReadFirst("x", dir.Url + page);
                    Assert.Equal("false", read.Result);
                    Assert.Empty(read.Item);
                }
            }
        }

        [Fact]
        public void CreateIndexListsEveryArticleOfEveryChannel()
        {
            using (WorkDir dir = new WorkDir())
            {
                // Create finds the channels through RssChannel.ini, so both titles are listed
                // there before their caches are written.
                dir.WriteChannels("one", "rss1", "two", "rss2");
                WebDataXmlSave.WebDataXmlSave save = new WebDataXmlSave.WebDataXmlSave();
                save.WriteFirst(Article("one", null), new[] { Article("a", null) });
                save.WriteFirst(Article("two", null), new[] { Article("b", null), Article("c", null) });

                Assert.True(new WebDataCreateIndex.WebDataCreateIndex().Create());
                WebDataXmlParser.WebDataXmlParser read = new WebDataXmlParser.WebDataXmlParser();
                read.ReadSecond("index");
                // The index's head is its own first item; the articles follow, channel one's
                // before channel two's, all unread.
                Assert.Equal("Index Result.", read.Head.Title);
                Assert.Equal(new[] { "a", "b", "c" }, System.Array.ConvertAll(read.Item, r => r.Title));
                Assert.All(read.Item, r => Assert.Equal("false", r.Readflg));
            }
        }
    }
}
