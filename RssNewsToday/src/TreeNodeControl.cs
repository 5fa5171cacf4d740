/*
 * Saves and loads a TreeView tree in ./TnSetting.xml as nested Item elements, each with Tag,
 * ImageIndex and Text children. Write and the recursive NextTreeWrite send the tree through the
 * shared writer field. Read and NextTreeRead rebuild it by pulling from the shared reader field
 * one XML node at a time. TreeNodeAdd and TreeNodeDel edit the file by reading it whole, changing
 * it and writing it back. NextTreeRead_Del does the deletion while it parses.
 */
namespace RssNewsToday
{
	using System;
	using System.Xml;
	using System.Windows.Forms;

	public class TreeNodeControl
	{
		private XmlTextWriter			writer = null;
		/// <summary>
		/// Read, TreeNodeDel and the recursive readers all advance this one reader as they go, so
		/// only one parse can run at a time.
		/// </summary>
		private XmlTextReader			reader = null;

		public TreeNodeControl()
		{}

		public bool Write( TreeNode t )
		{
			try
			{
				writer = new XmlTextWriter( "./TnSetting.xml" , System.Text.Encoding.UTF8  );
				writer.Formatting = System.Xml.Formatting.Indented;  
				// The true argument marks the XML declaration standalone.
				writer.WriteStartDocument(true);

				NextTreeWrite( t );

				return true;
			}
			catch
			{
				MessageBox.Show( "Error TreeNodeControl.Write()" , "" , MessageBoxButtons.OK , MessageBoxIcon.Error );
				return false;
			}
			finally
			{
					// Closing sits in its own try, so a failure while closing cannot replace the
					// result already chosen above.
					try {
						writer.Close();
					} catch {}
			}
		}

		public TreeNode Read()
		{
			try
			{
				reader						= new XmlTextReader( "./TnSetting.xml" );
				// External resources such as a DTD are not fetched while parsing.
				reader.XmlResolver			= null;
				TreeNode tn					= NextTreeRead();
				
				// NextTreeRead's outermost node stands for the document, not an Item, so the saved
				// top Item is its first child. If the file holds no Item, this index throws and
				// the catch returns null.
				return tn.Nodes[0];
			}
			catch
			{
				MessageBox.Show( "Error TreeNodeControl.Read()" , "" , MessageBoxButtons.OK , MessageBoxIcon.Error );
				return null;
			}
			finally
			{
				try {
					reader.Close();
				} catch {}
			}
		}

		//-------------------
		//in function
		//-------------------
		private void NextTreeWrite( TreeNode tchild )
		{
			try 
			{
				int a;
				// The node gets an Item here, and its children are written inline by the loop
				// below. Only the grandchildren go back into this method, so every level still
				// nests one Item inside its parent's.
				writer.WriteStartElement( "Item" );
				// A node with a null Tag throws here. The catch below shows a message and does not
				// rethrow to Write.
				writer.WriteElementString( "Tag" , tchild.Tag.ToString() );
				writer.WriteElementString( "ImageIndex" , tchild.ImageIndex.ToString() );
				writer.WriteElementString( "Text" , tchild.Text.ToString() );
				for( a=0; a<tchild.Nodes.Count; a++ ) 
				{
					writer.WriteStartElement( "Item" );
					writer.WriteElementString( "Tag" , tchild.Nodes[a].Tag.ToString() );
					writer.WriteElementString( "ImageIndex" , tchild.Nodes[a].ImageIndex.ToString() );
					writer.WriteElementString( "Text" , tchild.Nodes[a].Text.ToString() );
					foreach( TreeNode t in tchild.Nodes[a].Nodes ) NextTreeWrite( t );
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			} catch	{
				MessageBox.Show( "Error TreeNodeControl.NextTreeWrite()" , "" , MessageBoxButtons.OK , MessageBoxIcon.Error );
			}
		}

		private TreeNode NextTreeRead()
		{
			try
			{
				TreeNode t = new TreeNode();
				// Each call owns one Item: a child Item start recurses, and the matching Item end
				// returns the finished node. For example,
				// <Item><Tag>A</Tag><Item><Tag>B</Tag></Item></Item> gives root, then A, then B.
				while( reader.Read() ) {
					if( reader.NodeType == XmlNodeType.Element ) {
						if( reader.LocalName.Equals("Item") ) 
						{
							t.Nodes.Add( NextTreeRead() );
						}
						else if( reader.LocalName.Equals("Tag") ) 
						{
							t.Tag						= reader.ReadString();
						}
						else if( reader.LocalName.Equals("ImageIndex") ) 
						{
							t.ImageIndex				= Convert.ToInt32( reader.ReadString() );
							// The selected icon copies ImageIndex, so a node looks the same when
							// selected.
							t.SelectedImageIndex		= t.ImageIndex;
						}
						else if( reader.LocalName.Equals("Text") ) 
						{
							t.Text						= reader.ReadString();
						}
					} 
					else if( reader.NodeType == System.Xml.XmlNodeType.EndElement ) 
					{
						if( reader.LocalName.Equals("Item") ) return t;
					}
				}
				return t;
			}
			catch
			{
				MessageBox.Show( "Error TreeNodeControl.NextTreeRead()" , "" , MessageBoxButtons.OK , MessageBoxIcon.Error );
				return null;
			}
		}

		private TreeNode NextTreeRead_Del( string title )
		{
			try
			{
				TreeNode t = new TreeNode();
				while( reader.Read() ) 
				{
					if( reader.NodeType == XmlNodeType.Element ) 
					{
						if( reader.LocalName.Equals("Item") ) 
						{
							TreeNode ttemp		= NextTreeRead_Del( title );
							if( ttemp != null ) t.Nodes.Add( ttemp );
						}
						else if( reader.LocalName.Equals("Tag") ) 
						{
							t.Tag				= reader.ReadString();
						}
						else if( reader.LocalName.Equals("ImageIndex") ) 
						{
							t.ImageIndex				= Convert.ToInt32( reader.ReadString() );
							t.SelectedImageIndex		= t.ImageIndex;
						}
						else if( reader.LocalName.Equals("Text") ) {
							t.Text						= reader.ReadString();
						}
					} 
					else if( reader.NodeType == System.Xml.XmlNodeType.EndElement ) 
					{
						if( reader.LocalName.Equals("Item") )
						{
							// At the end of an Item, a node whose Tag equals title by
							// case-sensitive String.Compare returns null, and the caller skips it.
							// That drops its whole subtree, and every match at any depth is
							// removed.
							if( String.Compare( t.Tag.ToString() , title ) == 0 ) return null;
							return t;
						}
					}
				}
				return t;
			}
			catch
			{
				MessageBox.Show( "Error TreeNodeControl.NextTreeRead_Del()" , "" , MessageBoxButtons.OK , MessageBoxIcon.Error );
				return null;
			}
		}

		//---------------
		//public function
		//---------------
		public void TreeNodeAdd( string title , int image )
		{
			try
			{
				TreeNode t			= new TreeNode();
				t.Tag				= title;
				t.ImageIndex		= image;
				t.Text				= title;

				TreeNode trw		= this.Read();
				// The new node goes under the top Item, after its existing children. If Read
				// failed it returned null, and this line throws into the catch.
				trw.Nodes.Add( t );
				this.Write( trw );
			}
			catch
			{
				MessageBox.Show( "Error TreeNodeControl.TreeNodeAdd()" , "" , MessageBoxButtons.OK , MessageBoxIcon.Error );
			}
		}

		public void TreeNodeDel( string title )
		{
			try
			{
				reader				= new XmlTextReader( "./TnSetting.xml" );
				reader.XmlResolver	= null;
				TreeNode tchild		= NextTreeRead_Del( title );
				// Closed before Write opens the same file for writing.
				reader.Close();
				// If the top Item itself matched title, the outer node has no children and this
				// index throws, so the file is left unchanged.
				this.Write( tchild.Nodes[0] );
			}
			catch
			{
				MessageBox.Show( "Error TreeNodeControl.TreeNodeDel()" , "" , MessageBoxButtons.OK , MessageBoxIcon.Error );
			}
		}
	}
}
