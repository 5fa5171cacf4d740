using System;
using System.IO;
using System.Text;
using System.Xml;
using RssDataStruct;
using InitDataStruct;
using WebDataXmlParser;
using System.Collections;

//website picter's all articles read and xml data/index cache header data create class.
namespace WebDataCreateIndex
{
	public class WebDataCreateIndex
	{
		private InitDataStruct.InitDataStruct[]			initDataStruct;
		private ArrayList								al = new ArrayList();

		//Constructor.
		public						WebDataCreateIndex()
		{
		}
		
		//*************** Mode inside Function ***************
		
		//Ini file read Function.
		public bool IniFileRead()
		{
			int		i = 0;
			int		j = 0;

			try
			{
				// The file must start with a count line, then two lines (title, address) per
				// channel; a non-numeric count throws and the read fails, and a short file leaves
				// null titles.
				using(StreamReader sr = new StreamReader("RssChannel.ini", Encoding.UTF8))
				{

					// A zero count yields an empty channel array, so later steps write an index
					// with only the header item.
					j = Convert.ToInt32(sr.ReadLine());

					initDataStruct = new InitDataStruct.InitDataStruct[j];

					for(i=0; i<j; i++)
					{
						initDataStruct[i] = new InitDataStruct.InitDataStruct();

						initDataStruct[i].Title = sr.ReadLine();
						initDataStruct[i].Address = sr.ReadLine();
					}

					sr.Close();

					return(true);
				}
			}
			catch
			{
				return(false);
			}

		}

		//Xml File second read function.
		private bool SequentialRead()
		{
			int  i;

			try
			{
				// Starts empty, so calling Create again does not repeat earlier items in the index.
				al.Clear();
				for(i=0; i<initDataStruct.Length; i++)
				{
					RssDataStruct.RssDataStruct		[]rdss;
					WebDataXmlParser.WebDataXmlParser	wdxp = new WebDataXmlParser.WebDataXmlParser();

					//Start second cache First.
					wdxp.ReadSecond(initDataStruct[i].Title);
					rdss = wdxp.Item;

					foreach(RssDataStruct.RssDataStruct r in rdss)
						al.Add(r);
				}

				return(true);
			}
			catch
			{
				return(false);
			}
		}

		//Xml Index File Write function.
		private bool IndexWrite()
		{
			RssDataStruct.RssDataStruct[]		rdss;
			XmlTextWriter						xtw = null;

			try
			{
				rdss = (RssDataStruct.RssDataStruct[])al.ToArray(typeof(RssDataStruct.RssDataStruct));

				//Xml Index File Write.
				xtw = new XmlTextWriter("./xmlcash/index.xml", System.Text.Encoding.UTF8);

				xtw.Formatting = System.Xml.Formatting.Indented;

				xtw.WriteStartDocument(true);

				xtw.WriteStartElement("channel");
				
				// This fixed header item comes first and has no readflg or date.
				xtw.WriteStartElement("item");
				xtw.WriteElementString("title",	"Index Result.");
				xtw.WriteElementString("link",	"");
				xtw.WriteEndElement();

				foreach(RssDataStruct.RssDataStruct r in rdss)
				{

					xtw.WriteStartElement("item");
					xtw.WriteElementString("readflg",	r.Readflg);
					xtw.WriteElementString("title",		r.Title);
					xtw.WriteElementString("link",		r.Address);
					xtw.WriteElementString("date",		r.Datetime);
					
					xtw.WriteEndElement();
				}
				
				xtw.WriteEndElement();

				xtw.Close();

			
				return(true);
			}
			catch
			{
				// Releases the file that a failed write has left open.
				try { if(xtw != null) xtw.Close(); } catch {}
				return(false);
			}

		}

		//*************** Outer Access Function ***************

		public bool Create()
		{
			// Steps run in order and stop at the first failure.
			if(IniFileRead()		== false)	return(false);	
			if(SequentialRead()		== false)	return(false);
			if(IndexWrite()			== false)	return(false);

			return(true);
				
		}

		//Channels of the latest IniFileRead.
		public InitDataStruct.InitDataStruct[] InitData
		{
			get{return(initDataStruct);}
		}

		public string Version
		{	
			get{return("V2.1 05/10/20/10");}
		}
	}
}
