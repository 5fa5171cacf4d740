namespace RssNewsToday
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// The help window of the ticker. There is one at a time: Instance() makes a new one only when
	/// none is open.
	/// </summary>
	public class WinForm3 : System.Windows.Forms.Form
	{
		private static WinForm3 instance = null;
		private System.Windows.Forms.Label label1;

		private WinForm3()
		{
			InitializeComponent();
		}

		public static WinForm3 Instance()
		{
			if( instance == null || instance.IsDisposed ) instance = new WinForm3();
			return instance;
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Padding = new System.Windows.Forms.Padding(8);
			this.label1.Text = "ティッカーの使い方\n\n"
				+ "ボタン (左から)\n"
				+ "  ヘルプを表示\n"
				+ "  前のチャンネルを表示\n"
				+ "  前の記事を表示\n"
				+ "  次の記事を表示\n"
				+ "  次のチャンネルを表示\n"
				+ "  このウインドウを閉じる (既読を保存してメインウインドウに戻る)\n\n"
				+ "記事スクロール中にダブルクリックで詳細表示\n"
				+ "ドラッグでティッカーを移動";
			this.ClientSize = new System.Drawing.Size(360, 220);
			this.Controls.Add(this.label1);
			this.Name = "WinForm3";
			this.Text = "RssNewsToday -Help-";
		}
	}
}
