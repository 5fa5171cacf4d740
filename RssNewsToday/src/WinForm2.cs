/*
 * Shows a borderless strip that scrolls the titles of one feed's articles across a panel, with
 * buttons to step through articles and channels. The constructor loads the feed named by title and
 * applies colors and position from setting.ini. It then starts ThreadPaint, which redraws every 40
 * ms through off-screen bitmaps and moves the title 2 pixels left per frame. Click handlers and
 * that thread share r, rArray, scrollX and the static indexes. Handlers swap the current article
 * and reset scrollX, while the thread moves to the next article once a title has scrolled off. The
 * close button saves read flags and the window position, and the Closing handler then clears
 * painting to end the loop.
 */
namespace RssNewsToday 
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.IO;

	public partial class WinForm2 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.PictureBox pictureBox4;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.PictureBox pictureBox5;
		private System.Windows.Forms.PictureBox pictureBox6;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// Loop flag for ThreadPaint, set just before the thread starts and cleared by the Closing
		/// handler.
		/// </summary>
		private bool painting		= false;
		/// <summary>
		/// Left edge of the scrolling title in panel pixels; setting it to the form width makes
		/// text enter from the right.
		/// </summary>
		private int scrollX			= 0;
		private string title		= null;
		/// <summary>
		/// Static, so every ticker instance shares it and it outlives a closed one. The value -1
		/// means before the first article, so the next RssTextNext lands on 0.
		/// </summary>
		private static int articleIndex	= -1;
		/// <summary>
		/// Index into initdata of the feed shown; each frame draws that entry's Title as the
		/// channel label in panel2.
		/// </summary>
		private static int channelIndex	= 0;
		/// <summary>
		/// These defaults are replaced by SettingRead when setting.ini can be read.
		/// </summary>
		private Color coutside		= Color.Gray;
		private Color cinside		= Color.Black;
		private Color cfont			= Color.White;
		private InitDataStruct.InitDataStruct[] initdata = null;
		private bool mouseIsDown = false;
		private Point mouseDownPoint;
		/// <summary>
		/// Article on screen; its Title, Readflg and Address drive drawing and the double-click.
		/// </summary>
		private RssDataStruct.RssDataStruct r	  = new RssDataStruct.RssDataStruct();
		private RssDataStruct.RssDataStruct[] rArray = null;
		/// <summary>
		/// Feed header, kept so rssStructDataSave can write it back with rArray.
		/// </summary>
		private RssDataStruct.RssDataStruct rHead = new RssDataStruct.RssDataStruct();

		/// <summary>
		/// im and g2 form a form-sized off-screen image and its Graphics, and gf draws on panel1.
		/// Each frame is built in im, then copied in one DrawImage.
		/// </summary>
		private Bitmap im				= null;
		private Graphics g2				= null;
		private Graphics gf				= null;
		/// <summary>
		/// The same trio for panel2, 16 pixels high to match it.
		/// </summary>
		private Bitmap imstring			= null;
		private Graphics g2string		= null;
		private Graphics gfstring		= null;

		private System.ComponentModel.IContainer components;

		//--------------------------------
		//class structure function
		//--------------------------------
		public WinForm2( string linktitle , InitDataStruct.InitDataStruct[] cdata )		  //constructor
		{
			//------------------------
			//initialize
			//------------------------
			InitializeComponent();
			// Must come after InitializeComponent, since the buffers take their sizes from the
			// form and panel2.
			SetUpOffScreen();
			title			= linktitle;
			initdata		= cdata;
			// Sets channelIndex from the feed title, so the channel label and channel buttons
			// start at this feed.
			indexSearch();

			//------------------------
			//initialize Rss
			//------------------------
			WebDataXmlParser.WebDataXmlParser read		= new WebDataXmlParser.WebDataXmlParser();
			read.ReadSecond( title );
			rArray				= read.Item;
			rHead				= read.Head;
			// Moves articleIndex from -1 to 0 to pick the first article, or the placeholder when
			// there are none.
			RssTextNext();

			//------------------------
			//initialize base
			//------------------------
			scrollX = this.Width;
			// Runs before the thread starts because ThreadPaint builds its brushes once, from
			// cinside and cfont.
			SettingRead();
			painting	 = true;
			System.Threading.ThreadStart   ts  = new System.Threading.ThreadStart( ThreadPaint );
			System.Threading.Thread		   t   = new System.Threading.Thread( ts );
			t.Start();
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WinForm2));
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.pictureBox6 = new System.Windows.Forms.PictureBox();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BackColor = System.Drawing.Color.Black;
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.panel2,
																				 this.pictureBox6,
																				 this.pictureBox5,
																				 this.pictureBox4,
																				 this.pictureBox3,
																				 this.pictureBox2,
																				 this.pictureBox1});
			this.panel1.Location = new System.Drawing.Point(2, 2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(292, 34);
			this.panel1.TabIndex = 0;
			this.toolTip1.SetToolTip(this.panel1, "記事スクロール中にダブルクリックで詳細表示");
			this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.panel1.DoubleClick += new System.EventHandler(this.TickerDoubleClick);
			this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			// 
			// panel2
			// 
			this.panel2.Location = new System.Drawing.Point(112, 16);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(176, 16);
			this.panel2.TabIndex = 7;
			// 
			// pictureBox6
			// 
			this.pictureBox6.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox6.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox6.Image")));
			this.pictureBox6.Location = new System.Drawing.Point(20, 16);
			this.pictureBox6.Name = "pictureBox6";
			this.pictureBox6.Size = new System.Drawing.Size(16, 16);
			this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox6.TabIndex = 6;
			this.pictureBox6.TabStop = false;
			this.toolTip1.SetToolTip(this.pictureBox6, "前のチャンネルを表示");
			this.pictureBox6.Click += new System.EventHandler(this.pictureBox6_Click);
			// 
			// pictureBox5
			// 
			this.pictureBox5.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
			this.pictureBox5.Location = new System.Drawing.Point(74, 16);
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.Size = new System.Drawing.Size(16, 16);
			this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox5.TabIndex = 5;
			this.pictureBox5.TabStop = false;
			this.toolTip1.SetToolTip(this.pictureBox5, "次のチャンネルを表示");
			this.pictureBox5.Click += new System.EventHandler(this.pictureBox5_Click);
			// 
			// pictureBox4
			// 
			this.pictureBox4.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
			this.pictureBox4.Location = new System.Drawing.Point(92, 16);
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.Size = new System.Drawing.Size(16, 16);
			this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox4.TabIndex = 4;
			this.pictureBox4.TabStop = false;
			this.toolTip1.SetToolTip(this.pictureBox4, "このウインドウを閉じる");
			this.pictureBox4.Click += new System.EventHandler(this.EventOnClickClose);
			// 
			// pictureBox3
			// 
			this.pictureBox3.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
			this.pictureBox3.Location = new System.Drawing.Point(56, 16);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(16, 16);
			this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox3.TabIndex = 3;
			this.pictureBox3.TabStop = false;
			this.toolTip1.SetToolTip(this.pictureBox3, "次の記事を表示");
			this.pictureBox3.Click += new System.EventHandler(this.Next_LinkClicked);
			// 
			// pictureBox2
			// 
			this.pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(38, 16);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(16, 16);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox2.TabIndex = 2;
			this.pictureBox2.TabStop = false;
			this.toolTip1.SetToolTip(this.pictureBox2, "前の記事を表示");
			this.pictureBox2.Click += new System.EventHandler(this.Prev_LinkClicked);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(2, 16);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(16, 16);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			this.toolTip1.SetToolTip(this.pictureBox1, "ヘルプを表示");
			this.pictureBox1.Click += new System.EventHandler(this.EventOnClickHelp);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// WinForm2
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Gray;
			this.ClientSize = new System.Drawing.Size(296, 38);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panel1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "WinForm2";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "RssNewsToday -Ticker-";
			this.TopMost = true;
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.WinForm_Closing);
			this.DoubleClick += new System.EventHandler(this.TickerDoubleClick);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void SetUpOffScreen()
		{
			im = new Bitmap( this.Width , this.Height );
			g2 = Graphics.FromImage( im );
			gf = panel1.CreateGraphics();
			imstring   = new Bitmap( this.panel2.Width , 16 );
			g2string   = Graphics.FromImage( imstring );
			gfstring   = this.panel2.CreateGraphics();
		}

		private void WinForm_Closing( object sender , System.ComponentModel.CancelEventArgs e )
		{
			painting = false;
		}

		private void ThreadPaint()		//threadpaint
		{
			// Any exception ends the loop silently and the thread exits.
			try
			{
				// The ticker row is 20 pixels high. rect also fills str, and the part beyond str's
				// size is clipped.
				Bitmap background		= new Bitmap( this.Width , 20 );
				Bitmap str				= new Bitmap( this.panel2.Width , panel2.Height );
				Graphics g1				= Graphics.FromImage( background );
				Graphics gstr			= Graphics.FromImage( str );
				Rectangle rect			= new Rectangle(0, 0, this.Width , 20);
				Font font				= new Font("Arial", 8);
				Brush brushin			= new System.Drawing.SolidBrush( cinside );
				Brush brushfont			= new System.Drawing.SolidBrush( cfont );
				//------------------------
				//loop writepaint
				//------------------------
				while( painting )
				{
					//------------------------
					//draw base
					//------------------------
					g1.FillRectangle( brushin  , rect );
					gstr.FillRectangle( brushin  , rect );
					// The icon marks an unread article, and the title is drawn 20 pixels to its
					// right.
					if( r.Readflg == "false" ) g1.DrawImage( this.imageList1.Images[0] , scrollX , -1.0F , this.imageList1.Images[0].Width , this.imageList1.Images[0].Height );
					g1.DrawString( r.Title    , font , brushfont  , scrollX + 20 , 0 );
					gstr.DrawString( "- " + initdata[channelIndex].Title + " -" , font , brushfont  , 0 , 0 );

					// Frames go from bitmap to off-screen buffer to screen Graphics, so each panel
					// gets whole frames.
					g2string.DrawImage( str , 0 , 0 );
					gfstring.DrawImage( imstring , 0 , 0 );
					this.g2.DrawImage( background , 0 , 0 );
					gf.DrawImage( im , 0 , 0 );

					// At 2 pixels per 40 ms frame the title moves 50 pixels per second.
					scrollX = scrollX - 2;
					// Estimates the text as 12 pixels per character, so a 30-character title wraps
					// once scrollX drops below -360.
					if( scrollX < ( -1 * ( (r.Title).Length * 12) ) )
					{
						scrollX = this.Width;
						AutoUpDateCheck();
					}
					System.Threading.Thread.Sleep( 40 );
				}
				// The window has closed, so this thread releases what only it draws with.
				font.Dispose();
				brushin.Dispose();
				brushfont.Dispose();
				g1.Dispose();
				gstr.Dispose();
				background.Dispose();
				str.Dispose();
				this.g2.Dispose();
				gf.Dispose();
				im.Dispose();
				g2string.Dispose();
				gfstring.Dispose();
				imstring.Dispose();
			}
			catch{}
		}

		private void AutoUpDateCheck()
		{
			// The owner must be a WinForm; the cast throws for any other owner.
			WinForm f					= (WinForm)this.Owner;
			// When the owner has fresh data, a notice takes the next slot once, and the flag is
			// cleared. Its empty Address makes double-click ignore it, and Readflg "false" shows
			// the unread icon.
			if( f.AutoUpDateReady == true )
			{
				DateTime	d;
				d							= DateTime.Now;
				r.Title						= "ニュースが更新されました。";
				r.Title						= r.Title + " (TIME:" + d.ToString( "T" ) + ")";
				r.Address					= "";
				f.AutoUpDateReady			= false;
				r.Readflg					= "false";

				WebDataXmlParser.WebDataXmlParser read		= new WebDataXmlParser.WebDataXmlParser();
				read.ReadSecond( title );

				rArray						= read.Item;
				rHead						= read.Head;
				// -1 makes the next advance start at the first reloaded article.
				articleIndex = -1;
			}
			else
			{
				RssTextNext();
			}
		}

		private void RssTextNext()
		{
			articleIndex++;
			// Wraps past the end: with 3 articles, index 2 becomes 3 and then 0.
			if( articleIndex > rArray.Length - 1 ) articleIndex = 0;
			// With no articles the index ends at 0 but is not used, and a placeholder with an
			// empty Address is shown instead.
			if( rArray.Length == 0 )
			{
				r.Readflg					= "true";
				r.Title						= "表示できる記事がありません。";
				r.Address					= "";
			}
			else
			{
				r								= rArray[articleIndex];
			}
		}

		private void RssTextPrev()
		{
			articleIndex--;
			// Wraps below zero to the last article: 0 becomes -1 and then Length-1. With no
			// articles it stays -1.
			if( articleIndex < 0 ) articleIndex = rArray.Length - 1;
			if( rArray.Length == 0 )
			{
				r.Readflg					= "true";
				r.Title						= "表示できる記事がありません。";
				r.Address					= "";
			}
			else
			{
				r								= rArray[articleIndex];
			}
		}

		private void TickerDoubleClick( object sender, System.EventArgs e )		//TickerDoubleClick
		{
			// Placeholders and update notices have an empty Address, so nothing opens for them.
			if( r.Address != "" )
			{
				r.Readflg		= "true";
				// Marking the array element too keeps the flag after the next advance, so
				// rssStructDataSave writes it.
				rArray[articleIndex].Readflg = "true";
				WinForm4 form			= new WinForm4();
				form.webView( r.Address );
				form.Show();
			}
		}

		private void EventOnClickClose(object sender, System.EventArgs e)		//onclickClose
		{
			// Read flags are saved before the owner reloads its view, then the position is stored
			// and the owner restored.
			rssStructDataSave();
			winFormRssDataReload();
			SettingWrite();
			WinForm f					= (WinForm)this.Owner;
			f.ShowInTaskbar				= true;
			f.WindowState				= FormWindowState.Normal;
			// articleIndex is static, so it is reset here to make the next ticker start at the
			// first article.
			articleIndex				= -1;
			// Close raises Closing, which stops the paint loop.
			this.Close();
		}

		private void Prev_LinkClicked( object sender , System.EventArgs e)		//LinkClicked
		{	
			RssTextPrev();
			// Starts the newly chosen title from the right edge.
			scrollX = this.Width;
		}

		private void Next_LinkClicked( object sender , System.EventArgs e)		//LinkClicked
		{	
			RssTextNext();
			scrollX = this.Width;
		}

		private void EventOnClickHelp(object sender, System.EventArgs e)		//onclickHelp
		{
			WinForm3 form				= WinForm3.Instance();
			form.Show();
			// An owned form stays in front of this topmost ticker and closes with it.
			this.AddOwnedForm( form );
		}

		private void OnMouseDown( object sender, MouseEventArgs e )
		{
			if( e.Button == System.Windows.Forms.MouseButtons.Left )
			{
				this.mouseIsDown	= true;
				// Stored in the coordinates of the control that received the press.
				this.mouseDownPoint	= new Point( e.X , e.Y );
			}
		}

		private void OnMouseMove( object sender, MouseEventArgs e )
		{
			if( this.mouseIsDown && ( e.Button == System.Windows.Forms.MouseButtons.Left ) )
			{
				// The control moves with the window, so the pointer's offset from the press point
				// equals the drag distance. Pressed at (10,5) and now at (14,5), Left grows by 4.
				this.Left			= this.Left + ( e.X - this.mouseDownPoint.X );
				this.Top			= this.Top  + ( e.Y - this.mouseDownPoint.Y );
			}
		}

		private void OnMouseUp( object sender, MouseEventArgs e )
		{
			if( e.Button == System.Windows.Forms.MouseButtons.Left ) mouseIsDown = false;
		}

		public void SettingWrite()
		{
			FileStream      fs			= null;
			StreamReader	fr			= null;
			StreamWriter	fw			= null;
			try 
			{
				string mode;
				string tbar;
				string coutsidel;
				string cinsidel;
				string font;

				// setting.ini lines run: mode, taskbar mode, outer color, inner color, font color,
				// then X and Y. The first five are kept as read.
				fr					= new StreamReader( "setting.ini" );
				mode				= fr.ReadLine();
				tbar				= fr.ReadLine();
				coutsidel			= fr.ReadLine();
				cinsidel			= fr.ReadLine();
				font				= fr.ReadLine();
				fr.Close();

				fs					= new FileStream( "setting.ini" , FileMode.Create );
				fw					= new StreamWriter( fs );
				fw.WriteLine( mode );
				fw.WriteLine( tbar );
				fw.WriteLine( coutsidel );
				fw.WriteLine( cinsidel );
				fw.WriteLine( font );
				fw.WriteLine( this.Location.X );
				fw.WriteLine( this.Location.Y );
				fw.Close();
				fs.Close();
			} 
			catch 
			{
				MessageBox.Show( "設定ファイルの保存に失敗しました。" , this.Text , MessageBoxButtons.OK , MessageBoxIcon.Error );
			} 
			finally 
			{
				// Cleanup shares one try, so a null or already closed stream ends it quietly.
				try {
					fr.Close();
					fw.Close();
					fs.Close();
				} catch {}
			}
		}

		public void SettingRead()
		{
			StreamReader	fr			= null;
			try 
			{
				fr					= new StreamReader( "setting.ini" );
				fr.ReadLine();
				string tbar			= fr.ReadLine();
				// Any value but "Normal", including a missing line, keeps the ticker topmost.
				if( tbar == "Normal" ) this.TopMost = false;
					else	this.TopMost = true;
				// Colors are stored as ARGB integers. The outer color shows in the 2-pixel frame
				// around panel1.
				coutside			= Color.FromArgb( Convert.ToInt32( fr.ReadLine() ) );
				this.BackColor		= coutside;
				cinside				= Color.FromArgb( Convert.ToInt32( fr.ReadLine() ) );
				this.panel1.BackColor			= cinside;
				cfont				= Color.FromArgb( Convert.ToInt32( fr.ReadLine() ) );
				string x			= fr.ReadLine();
				string y			= fr.ReadLine();
				// Convert.ToInt32 turns a missing line (null) into 0, so a five-line file puts the
				// ticker at (0,0). A bad number throws instead, and the catch keeps the defaults
				// for the remaining values.
				this.Location		= new Point( Convert.ToInt32( x ), Convert.ToInt32( y ) );
				
			} 
			catch 
			{} 
			finally 
			{
				try {
					fr.Close();
				} catch {}
			}
		}

		/// <summary>
		/// Sets channelIndex to the index of the entry whose Title matches. With no match,
		/// channelIndex keeps its previous static value.
		/// </summary>
		private void indexSearch()
		{
			for( int i=0; i<initdata.Length; i++ )
			{
				if( title == initdata[i].Title )
				{
					channelIndex	= i;
					break;
				}	
			}
		}

		private void pictureBox5_Click(object sender, System.EventArgs e)
		{
			// Saves the current feed's read flags before rArray is replaced.
			rssStructDataSave();

			// Wraps from the last feed to the first in one store, as the paint thread reads it.
			channelIndex = ( channelIndex + 1 > initdata.Length-1 ) ? 0 : channelIndex + 1;
			WebDataXmlParser.WebDataXmlParser read		= new WebDataXmlParser.WebDataXmlParser();
			read.ReadSecond( initdata[channelIndex].Title );
			rArray							= read.Item;
			rHead							= read.Head;
			// With -1, RssTextNext below shows the new feed's first article.
			articleIndex					= -1;
			scrollX = this.Width;
			RssTextNext();	
		}

		private void pictureBox6_Click(object sender, System.EventArgs e)
		{
			rssStructDataSave();

			// Wraps from the first feed to the last in one store, as the paint thread reads it.
			channelIndex = ( channelIndex - 1 < 0 ) ? initdata.Length-1 : channelIndex - 1;
			WebDataXmlParser.WebDataXmlParser read		= new WebDataXmlParser.WebDataXmlParser();
			read.ReadSecond( initdata[channelIndex].Title );
			rArray							= read.Item;
			rHead							= read.Head;
			articleIndex					= -1;
			scrollX = this.Width;
			RssTextNext();	
		}

		private void rssStructDataSave()
		{
			WebDataXmlSave.WebDataXmlSave ss = new WebDataXmlSave.WebDataXmlSave();
			// Writes rHead and rArray, including any Readflg changes, through WriteSecond.
			ss.WriteSecond( rHead , rArray );
		}

		private void winFormRssDataReload()
		{
			WinForm f						= (WinForm)this.Owner;
			// Asks the owner to refresh after the save done just before this in EventOnClickClose.
			f.TurnBackViewModeOuter();
		}
	}
}
