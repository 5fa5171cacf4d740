using System;

namespace InitDataStruct
{
    /// <summary>
    /// Holds one channel of RssChannel.ini: its title, which also names the channel's cache file,
    /// and the address of its feed, both kept as text.
    /// </summary>
    public class InitDataStruct
    {
        private string title;
        private string address;

        public InitDataStruct()
        {
            this.title = null;
            this.address = null;
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string Address
        {
            get { return address; }
            set { address = value; }
        }
    }
}
