/*
 * A browser window for one article: webView hands the given address to the WebBrowser control,
 * which fills the form.
 */
namespace RssNewsToday
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Shows the page of one article.
	/// </summary>
	public class WinForm4 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.WebBrowser webBrowser1;

		public WinForm4()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.Controls.Add(this.webBrowser1);
			this.Name = "WinForm4";
			this.Text = "RssNewsToday";
		}

		public void webView( string address )
		{
			webBrowser1.Navigate( address );
		}
	}
}
