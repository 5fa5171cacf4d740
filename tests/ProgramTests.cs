/*
 * End-to-end tests of the main window and the ticker, each inside a WorkDir that serves two feeds
 * and lists them in RssChannel.ini. Constructing WinForm builds the tree, fetches both channels
 * and writes the index, so each test starts from that state. Private fields, the protected OnClick
 * and the ticker's handlers are reached by reflection, so renaming any of them breaks these tests
 * only at run time.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace RssNewsToday.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// The helpers below look up only private instance members.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private static object Field(object form, string name)
        {
            return form.GetType().GetField(name, Private).GetValue(form);
        }

        // Clicks one of a form's controls through the handler the form wired to it.
        private static void Click(Form form, string control)
        {
            // OnClick is protected; invoking it raises Click, so the handler the form wired to
            // that control runs.
            typeof(Control).GetMethod("OnClick", Private).Invoke(Field(form, control), new object[] { EventArgs.Empty });
        }

        // Calls one of the ticker's own event handlers, as its events would.
        private static void Handle(Form form, string handler, EventArgs e)
        {
            // The handler is found by its parameter types, so e must be of the exact EventArgs
            // type it declares; the form itself is passed as sender.
            form.GetType().GetMethod(handler, Private, null, new[] { typeof(object), e.GetType() }, null).Invoke(form, new object[] { form, e });
        }

        private static string[] Tags(TreeNode node)
        {
            string[] tags = new string[node.Nodes.Count];
            // Only the direct children are read, in tree order.
            for (int i = 0; i < tags.Length; i++) tags[i] = node.Nodes[i].Tag.ToString();
            return tags;
        }

        private static WorkDir ServeTwoChannels()
        {
            WorkDir dir = new WorkDir();
            dir.Pages["rss1"] = WorkDir.Rss1;
            dir.Pages["rss2"] = WorkDir.Rss2;
            // Channel one is the RSS 1.0 feed with one article, two the RSS 2.0 feed with two.
            dir.WriteChannels("one", "rss1", "two", "rss2");
            return dir;
        }

        [Fact]
        public void StartBuildsTheChannelTreeTheCachesAndTheIndex()
        {
            using (ServeTwoChannels())
            using (new WinForm())
            {
                TreeNode root = new TreeNodeControl().Read();
                Assert.Equal("index", root.Tag);
                // TreeSetUp added a node per ini channel under the root tagged index.
                Assert.Equal(new[] { "one", "two" }, Tags(root));
                WebDataXmlParser.WebDataXmlParser read = new WebDataXmlParser.WebDataXmlParser();
                read.ReadSecond("two");
                Assert.Equal(2, read.Item.Length);
                read.ReadSecond("index");
                // The index lists channel one's article before channel two's.
                Assert.Equal(new[] { "Only", "First", "Second & more" }, Array.ConvertAll(read.Item, r => r.Title));
            }
        }

        [Fact]
        public void AChannelRemovedFromTheIniLosesItsNode()
        {
            using (WorkDir dir = ServeTwoChannels())
            {
                new WinForm().Dispose();
                // The second start, with channel one gone from the ini, must drop its node from
                // the TnSetting.xml the first start wrote.
                dir.WriteChannels("two", "rss2");
                new WinForm().Dispose();
                Assert.Equal(new[] { "two" }, Tags(new TreeNodeControl().Read()));
            }
        }

        [Fact]
        public void TickerStepsThroughArticlesAndChannelsAndSavesOnClose()
        {
            using (ServeTwoChannels())
            using (WinForm form = new WinForm())
            {
                // The ticker takes its position from setting.ini in the working directory, so the
                // copy shipped beside the tests is put there.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "setting.ini"), "setting.ini");
                form.Show();
                ((Button)Field(form, "button2")).PerformClick();
                WinForm2 ticker = (WinForm2)form.OwnedForms[0];
                Assert.False(form.ShowInTaskbar);
                Func<string> headline = () => ((RssDataStruct.RssDataStruct)Field(ticker, "r")).Title;
                // The first channel, at the position the shipped setting.ini gives.
                Assert.Equal("Only", headline());
                Assert.Equal(new Point(100, 100), ticker.Location);

                // With two channels, a channel switch either way lands on channel two's first
                // article.
                Click(ticker, "pictureBox5");
                Assert.Equal("First", headline());
                Click(ticker, "pictureBox3");
                Assert.Equal("Second & more", headline());
                // With two articles, stepping on from the last one wraps back to the first.
                Click(ticker, "pictureBox3");
                Assert.Equal("First", headline());
                // Stepping the other way from the first article reaches the last.
                Click(ticker, "pictureBox2");
                Assert.Equal("Second & more", headline());
                Click(ticker, "pictureBox6");
                Assert.Equal("Only", headline());
                // Coming back to channel two starts at its first article, not at the one last
                // shown.
                Click(ticker, "pictureBox6");
                Assert.Equal("First", headline());

                // A double-click opens the article and marks it read; a drag moves the ticker.
                Handle(ticker, "TickerDoubleClick", EventArgs.Empty);
                // The article window is closed so it does not outlive the test; the loop stops at
                // the first one found.
                foreach (Form opened in Application.OpenForms)
                    if (opened is WinForm4) { opened.Close(); break; }
                Handle(ticker, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                Handle(ticker, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 30, 15, 0));
                // The drag from (10,10) to (30,15) moves the ticker by the difference (20,5), from
                // (100,100) to (120,105).
                Assert.Equal(new Point(120, 105), ticker.Location);

                // Closing saves the read flags and the position, disposes the ticker and restores
                // the main window.
                Click(ticker, "pictureBox4");
                Assert.True(ticker.IsDisposed);
                Assert.True(form.ShowInTaskbar);
                Assert.Equal(FormWindowState.Normal, form.WindowState);
                string[] setting = File.ReadAllLines("setting.ini");
                // The sixth and seventh lines of setting.ini hold the new position.
                Assert.Equal(new[] { "120", "105" }, new[] { setting[5], setting[6] });
                WebDataXmlParser.WebDataXmlParser read = new WebDataXmlParser.WebDataXmlParser();
                read.ReadSecond("two");
                // Only channel two's first article was opened, so only it is read; the rebuilt
                // index shows it after channel one's unread article.
                Assert.Equal(new[] { "true", "false" }, Array.ConvertAll(read.Item, r => r.Readflg));
                read.ReadSecond("index");
                Assert.Equal(new[] { "false", "true", "false" }, Array.ConvertAll(read.Item, r => r.Readflg));
            }
        }
    }
}
