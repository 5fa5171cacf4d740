/*
 * Saves an RSS channel and its items to an indented UTF-8 XML file named after the channel title
 * under ./xmlcash/, and records the outcome as the string "true" or "false" in Result. Both write
 * methods produce a channel root whose first item holds the head's title and link, followed by one
 * item per entry with readflg, title, link and date. WriteFirst marks every entry "false";
 * WriteSecond keeps each entry's own Readflg and accepts a null item array.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using RssDataStruct;

namespace WebDataXmlSave
{
	public class WebDataXmlSave
	{
		/// <summary>
		/// Stays null until a write method has run, so Result can tell "never written" apart from
		/// "true" or "false".
		/// </summary>
		private string result;
		public WebDataXmlSave()
		{
			result=null;
		}
		/// <summary>
		/// Builds the file path and throws if the title would lead outside the base directory; for
		/// example, a title of "../x" resolves above xmlcash and fails the case-insensitive prefix
		/// check, which the write methods report as "false".
		/// </summary>
		private static string CacheFilePath(string title)
		{
			string baseDir=Path.GetFullPath("./xmlcash/");
			string full=Path.GetFullPath(Path.Combine(baseDir,title+".xml"));
			if(!full.StartsWith(baseDir,StringComparison.OrdinalIgnoreCase))
				throw new ArgumentException("title");
			return full;
		}
		public void WriteFirst(RssDataStruct.RssDataStruct RssHead,RssDataStruct.RssDataStruct[] RssItem)
		{
			XmlTextWriter xmlWriter=null;
			try
			{
				string sFileName=CacheFilePath(RssHead.Title);
				xmlWriter=new XmlTextWriter(sFileName,Encoding.UTF8);
				xmlWriter.Formatting=Formatting.Indented; //设定自动格式化
				xmlWriter.WriteStartDocument(true); //写文件头
				xmlWriter.WriteStartElement("channel"); //根节点的开始标识
				xmlWriter.WriteStartElement("item");
				xmlWriter.WriteElementString("title",RssHead.Title);
				xmlWriter.WriteElementString("link",RssHead.Address);
				xmlWriter.WriteEndElement();
				// A null RssItem throws here, so the call ends in the catch and reports "false".
				for(int i=0;i<RssItem.Length;i++)
				{
					xmlWriter.WriteStartElement("item"); //元素节点的开始标识
					xmlWriter.WriteElementString("readflg","false"); //向元素节点中写入元素内容
					xmlWriter.WriteElementString("title",RssItem[i].Title); //向元素节点的子节点中写入元素内容
					xmlWriter.WriteElementString("link",RssItem[i].Address);
					xmlWriter.WriteElementString("date",RssItem[i].Datetime);
					xmlWriter.WriteEndElement(); //写入节点的结束标识
				}
				xmlWriter.WriteEndElement(); //根节点的结束标识
				xmlWriter.Close(); //写完后关闭所创建的xml
				// This is set only after Close succeeds, so a failure while flushing still reports
				// "false".
				result="true";
			}
			catch
			{
				// This catches every exception, including a null RssHead or a rejected title.
				result="false";
				// Releases the file that a failed write has left open.
				try{if(xmlWriter!=null) xmlWriter.Close();}catch{}
			}
		}
		public void WriteSecond(RssDataStruct.RssDataStruct RssHead,RssDataStruct.RssDataStruct[] RssItem)
		{
			XmlTextWriter xmlWriter=null;
			try
			{
				string sFileName=CacheFilePath(RssHead.Title);
				xmlWriter=new XmlTextWriter(sFileName,Encoding.UTF8);
				xmlWriter.Formatting=Formatting.Indented; //设定自动格式化
				xmlWriter.WriteStartDocument(true); //写文件头
				xmlWriter.WriteStartElement("channel"); //根节点的开始标识
				xmlWriter.WriteStartElement("item");
				xmlWriter.WriteElementString("title",RssHead.Title);
				xmlWriter.WriteElementString("link",RssHead.Address);
				xmlWriter.WriteEndElement();
				if(RssItem!=null)
				{
					for(int i=0;i<RssItem.Length;i++)
					{
						xmlWriter.WriteStartElement("item"); //元素节点的开始标识
						xmlWriter.WriteElementString("readflg",RssItem[i].Readflg); //向元素节点中写入元素内容
						xmlWriter.WriteElementString("title",RssItem[i].Title); //向元素节点的子节点中写入元素内容
						xmlWriter.WriteElementString("link",RssItem[i].Address);
						xmlWriter.WriteElementString("date",RssItem[i].Datetime);
						xmlWriter.WriteEndElement(); //写入节点的结束标识
					}
				}
				xmlWriter.WriteEndElement(); //根节点的结束标识
				xmlWriter.Close(); //写完后关闭所创建的xml
				result="true";
			}
			catch
			{
				result="false";
				// Releases the file that a failed write has left open.
				try{if(xmlWriter!=null) xmlWriter.Close();}catch{}
			}
		}
		public string Result
		{
			get{return result;}
		}
		public string Version
		{
			get{return "V1.0 05/10/19/10";}
		}
	}
}
