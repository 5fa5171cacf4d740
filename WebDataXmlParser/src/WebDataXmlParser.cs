using System;
using System.Collections;
using System.IO;
using System.Xml;
using RssDataStruct;

namespace WebDataXmlParser
{
	public class WebDataXmlParser
	{
		/// <summary>
		/// Null until a read is attempted, then "true" or "false" from the latest call.
		/// </summary>
		private string result;
		private RssDataStruct.RssDataStruct head;
		private RssDataStruct.RssDataStruct[] item;
		public WebDataXmlParser()
		{
			result=null;
			head=null;
			item=new RssDataStruct.RssDataStruct[0];
		}
		/// <summary>
		/// Collects every item element, each field from the child that holds it in the cache files
		/// (readflg, title, link, date) or in a feed (title, link, pubDate or dc:date). Elements
		/// outside an item, such as the channel's own title, are skipped.
		/// </summary>
		private static ArrayList ReadItems(XmlTextReader reader)
		{
			ArrayList al=new ArrayList();
			RssDataStruct.RssDataStruct r=null;
			while(reader.Read())
			{
				if(reader.NodeType==XmlNodeType.Element)
				{
					if(reader.Name=="item") r=new RssDataStruct.RssDataStruct();
					else if(r==null) continue;
					else if(reader.Name=="readflg") r.Readflg=reader.ReadString();
					else if(reader.Name=="title") r.Title=reader.ReadString();
					else if(reader.Name=="link") r.Address=reader.ReadString();
					else if(reader.Name=="date"||reader.Name=="pubDate"||reader.Name=="dc:date") r.Datetime=reader.ReadString();
				}
				else if(reader.NodeType==XmlNodeType.EndElement&&reader.Name=="item")
				{
					al.Add(r);
					r=null;
				}
			}
			return al;
		}
		/// <summary>
		/// Reads ./xmlcash/title.xml as WebDataXmlSave or WebDataCreateIndex wrote it: the first
		/// item is the head, the rest are the articles.
		/// </summary>
		public void ReadSecond(string title)
		{
			XmlTextReader reader=null;
			try
			{
				reader=new XmlTextReader("./xmlcash/"+title+".xml");
				ArrayList al=ReadItems(reader);
				head=(RssDataStruct.RssDataStruct)al[0];
				al.RemoveAt(0);
				item=(RssDataStruct.RssDataStruct[])al.ToArray(typeof(RssDataStruct.RssDataStruct));
				result="true";
			}
			catch
			{
				item=new RssDataStruct.RssDataStruct[0];
				result="false";
			}
			finally
			{
				if(reader!=null) reader.Close();
			}
		}
		/// <summary>
		/// Downloads the feed at address and reads its items, all unread. RSS 2.0 keeps them under
		/// rss/channel, RSS 1.0 beside channel in rdf:RDF. The head is named after title, so the
		/// cache file that WebDataXmlSave.WriteFirst writes is found again by the channel's name.
		/// </summary>
		public void ReadFirst(string title,string address)
		{
			try
			{
				WebDataDL.WebDataDL dl=new WebDataDL.WebDataDL();
				// A failed download gives null, and the MemoryStream throws on it.
				XmlTextReader reader=new XmlTextReader(new MemoryStream(dl.Download(address)));
				reader.XmlResolver=null;
				reader.MoveToContent();
				if(reader.LocalName!="rss"&&reader.LocalName!="RDF") throw new XmlException("no feed");
				ArrayList al=ReadItems(reader);
				item=(RssDataStruct.RssDataStruct[])al.ToArray(typeof(RssDataStruct.RssDataStruct));
				foreach(RssDataStruct.RssDataStruct r in item) r.Readflg="false";
				head=new RssDataStruct.RssDataStruct();
				head.Title=title;
				head.Address=address;
				result="true";
			}
			catch
			{
				item=new RssDataStruct.RssDataStruct[0];
				result="false";
			}
		}
		public string Result
		{
			get{return result;}
		}
		public RssDataStruct.RssDataStruct Head
		{
			get{return head;}
		}
		public RssDataStruct.RssDataStruct[] Item
		{
			get{return item;}
		}
	}
}
