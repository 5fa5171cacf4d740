namespace RssNewsToday
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;

	/// <summary>
	/// The main window: the channel tree kept in TnSetting.xml, the articles of the selected
	/// channel, the update of every channel of RssChannel.ini, and the ticker WinForm2.
	/// </summary>
	public class WinForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Timer timer1;
		private InitDataStruct.InitDataStruct[] initdata = null;
		// Set after each update; an open ticker shows its notice, reloads and clears it.
		private bool autoUpDateReady = false;

		private System.ComponentModel.IContainer components;

		[STAThread]
		static void Main()
		{
			Application.Run( new WinForm() );
		}

		public WinForm()
		{
			InitializeComponent();
			Directory.CreateDirectory( "./xmlcash" );
			WebDataCreateIndex.WebDataCreateIndex index		= new WebDataCreateIndex.WebDataCreateIndex();
			if( index.IniFileRead() ) initdata = index.InitData;
				else	initdata = new InitDataStruct.InitDataStruct[0];
			TreeSetUp();
			RssUpDate();
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.listView1 = new System.Windows.Forms.ListView();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.button1.Location = new System.Drawing.Point(4, 4);
			this.button1.Size = new System.Drawing.Size(100, 30);
			this.button1.Text = "更新";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			this.button2.Location = new System.Drawing.Point(108, 4);
			this.button2.Size = new System.Drawing.Size(100, 30);
			this.button2.Text = "ティッカー表示";
			this.button2.Click += new System.EventHandler(this.TickerOpen);
			this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.treeView1.HideSelection = false;
			this.treeView1.Location = new System.Drawing.Point(4, 38);
			this.treeView1.Size = new System.Drawing.Size(180, 358);
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			this.treeView1.DoubleClick += new System.EventHandler(this.TickerOpen);
			this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.listView1.Columns.Add("タイトル", 250, HorizontalAlignment.Left);
			this.listView1.Columns.Add("日付", 100, HorizontalAlignment.Left);
			this.listView1.Columns.Add("既読", 50, HorizontalAlignment.Left);
			this.listView1.FullRowSelect = true;
			this.listView1.Location = new System.Drawing.Point(188, 38);
			this.listView1.Size = new System.Drawing.Size(408, 358);
			this.listView1.View = System.Windows.Forms.View.Details;
			// The channels are fetched again every 30 minutes.
			this.timer1.Interval = 1800000;
			this.timer1.Enabled = true;
			this.timer1.Tick += new System.EventHandler(this.button1_Click);
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.button1,
																		  this.button2,
																		  this.treeView1,
																		  this.listView1});
			this.Name = "WinForm";
			this.Text = "RssNewsToday";
		}

		/// <summary>
		/// Brings TnSetting.xml in line with RssChannel.ini, a node per channel under the root, and
		/// shows it.
		/// </summary>
		private void TreeSetUp()
		{
			TreeNodeControl tnc			= new TreeNodeControl();
			if( !File.Exists( "./TnSetting.xml" ) )
			{
				// The root's Tag names xmlcash/index.xml, so it lists every channel's articles.
				TreeNode root			= new TreeNode( "すべての記事" );
				root.Tag				= "index";
				tnc.Write( root );
			}
			ArrayList tags				= new ArrayList();
			foreach( TreeNode t in tnc.Read().Nodes ) tags.Add( t.Tag );
			foreach( InitDataStruct.InitDataStruct d in initdata )
			{
				if( !tags.Contains( d.Title ) ) tnc.TreeNodeAdd( d.Title , 0 );
			}
			foreach( string tag in tags )
			{
				if( !Array.Exists( initdata , d => d.Title == tag ) ) tnc.TreeNodeDel( tag );
			}
			treeView1.Nodes.Clear();
			treeView1.Nodes.Add( tnc.Read() );
			treeView1.ExpandAll();
		}

		/// <summary>
		/// Fetches every channel into its cache file, writes the index and shows the articles again.
		/// </summary>
		private void RssUpDate()
		{
			foreach( InitDataStruct.InitDataStruct d in initdata )
			{
				WebDataXmlParser.WebDataXmlParser read		= new WebDataXmlParser.WebDataXmlParser();
				read.ReadFirst( d.Title , d.Address );
				if( read.Result == "true" ) new WebDataXmlSave.WebDataXmlSave().WriteFirst( read.Head , read.Item );
			}
			new WebDataCreateIndex.WebDataCreateIndex().Create();
			ListReload();
			AutoUpDateReady				= true;
		}

		private void ListReload()
		{
			TreeNode node				= treeView1.SelectedNode;
			WebDataXmlParser.WebDataXmlParser read		= new WebDataXmlParser.WebDataXmlParser();
			read.ReadSecond( ( node == null ) ? "index" : node.Tag.ToString() );
			listView1.Items.Clear();
			foreach( RssDataStruct.RssDataStruct r in read.Item )
				listView1.Items.Add( new ListViewItem( new string[] { r.Title , r.Datetime , r.Readflg } ) );
		}

		private void button1_Click( object sender , System.EventArgs e )
		{
			RssUpDate();
		}

		private void treeView1_AfterSelect( object sender , System.Windows.Forms.TreeViewEventArgs e )
		{
			ListReload();
		}

		/// <summary>
		/// Opens the ticker on the selected channel, or on the first one, and leaves the taskbar
		/// until the ticker's close button brings this window back.
		/// </summary>
		private void TickerOpen( object sender , System.EventArgs e )
		{
			if( initdata.Length == 0 ) return;
			string title				= initdata[0].Title;
			TreeNode node				= treeView1.SelectedNode;
			if( node != null && node.Tag.ToString() != "index" ) title = node.Tag.ToString();
			this.ShowInTaskbar			= false;
			this.WindowState			= FormWindowState.Minimized;
			// The ticker reads the latest cache itself, so an earlier update needs no notice.
			AutoUpDateReady				= false;
			WinForm2 form				= new WinForm2( title , initdata );
			form.Owner					= this;
			form.Show();
		}

		/// <summary>
		/// Called by the ticker after it saved its read flags: the index and the list show them.
		/// </summary>
		public void TurnBackViewModeOuter()
		{
			new WebDataCreateIndex.WebDataCreateIndex().Create();
			ListReload();
		}

		public bool AutoUpDateReady
		{
			get { return autoUpDateReady; }
			set { autoUpDateReady = value; }
		}
	}
}
