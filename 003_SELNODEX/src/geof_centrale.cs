using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using Joaqs.UI;
using mshtml;
using MySQLDriverCS;
using Microsoft.Win32;

namespace SELNODEX
{
	public partial class geof_centrale : System.Windows.Forms.Form
	{
		internal string limbaj;
		internal int index_limbaj;
		internal string zonele_desenate;
		internal string server_selnodex;

		/// <summary>
		/// pb, sbaza and conexiune are internal, so code elsewhere in the assembly can read or
		/// replace them. The window therefore does not own the database connection.
		/// </summary>
		internal string[] pb;
		internal MySQLConnection conexiune;
		internal string[] sbaza;
		private XmlDocument xmldoc;
		private XmlNode xmlnode;
		private XmlElement date;
		private XmlElement firme;
		private XmlElement firm;
		private XmlElement elemente;
		private XmlText xmltext;
		private System.Windows.Forms.Panel panel1;
		private AxShockwaveFlashObjects.AxShockwaveFlash axShockwaveFlash1;
		internal string oras;
		internal string desen;
		internal string firma;
		internal int icapturat;
		internal string upsloggeofpuncte;
		internal string iddisp;
		internal System.Windows.Forms.ComboBox cbx_geof;
		internal System.Windows.Forms.ComboBox cbx_harta;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private Joaqs.UI.XpButton preview;
		private Joaqs.UI.XpButton save;
		private Joaqs.UI.XpButton delete;
		private System.Windows.Forms.ListBox lst_masini;
		private System.Windows.Forms.Label label3;
		internal System.Windows.Forms.ComboBox cbx_masina;
		private Joaqs.UI.XpButton add;
		private Joaqs.UI.XpButton del;
		private Joaqs.UI.XpButton load;
		private Joaqs.UI.XpButton close;
		private Joaqs.UI.XpButton xpButton1;
		private Joaqs.UI.XpButton xpButton2;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		internal System.Windows.Forms.ListView lst_tip;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.Label label6;
		internal System.Windows.Forms.ListView lst_grup;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		internal System.Windows.Forms.ListView lst_prog;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private Joaqs.UI.XpButton xpButton7;
		private Joaqs.UI.XpButton xpButton8;
		private Joaqs.UI.XpButton xpButton9;
		private System.Windows.Forms.CheckBox checkBox1;
		private Joaqs.UI.XpButton xpButton3;
		private Joaqs.UI.XpButton xpButton4;
		/// <summary>
		/// This stays null unless the designer code creates a container for components that need
		/// disposing.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Declares the Win32 GDI BitBlt call, which copies a rectangle of pixels from the source
		/// device context to the destination one. nWidth and nHeight give the size of the copied
		/// block, and dwRop is the raster operation code that decides how source and destination
		/// pixels combine. It returns false when the copy fails.
		/// </summary>
		[DllImport("gdi32.dll")]
		private static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, 
			int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, 
			int dwRop);


	}
}
