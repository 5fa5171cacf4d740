/*
 * Holds one feed entry as four independent strings, each behind a plain get/set property with no
 * validation or parsing.
 */
using System;

namespace RssDataStruct
{
    public class RssDataStruct
    {
        private string readflg;
        private string title;
        private string address;
        private string datetime;

        /// <summary>
        /// All four fields start null, so readers must handle null until a caller sets each
        /// property.
        /// </summary>
        public RssDataStruct()
        {
            this.readflg = null;
            this.title = null;
            this.address = null;
            this.datetime = null;
        }

        public string Readflg
        {
            get { return readflg; }
            set { readflg = value; }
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

        public string Datetime
        {
            get { return datetime; }
            set { datetime = value; }
        }

        /// <summary>
        /// Every instance returns the same fixed literal, with no setter or backing field.
        /// </summary>
        public string Version
        {
            get { return "V2.1 05/10/18/10"; }
        }
    }
}
