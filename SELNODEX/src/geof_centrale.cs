/*
 * Declares the state of a Windows Forms window: plain string and integer settings, a MySQL
 * connection, XML document and node fields, designer controls (a Shockwave Flash ActiveX host,
 * combo boxes, list views, XpButton buttons) and a P/Invoke binding to the GDI BitBlt function.
 * Only fields and one external function are declared, and nothing here opens the connection or
 * creates the XML objects, so those start out null.
 */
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
		/// <summary>
		/// Neither field has an initializer, so limbaj starts as null and index_limbaj as 0.
		/// </summary>
		internal string limbaj;
		internal int index_limbaj;
		/// <summary>
		/// Semicolon-delimited list that begins and ends with a semicolon, so every entry,
		/// including the first and last, sits between two semicolons. Entries are in string order
		/// rather than numeric order: L-34-10 comes before L-34-103, which comes before L-34-11.
		/// </summary>
		internal string zonele_desenate = ";K-34-10;K-34-11;K-34-12;K-35-1;K-35-10;K-35-15;K-35-16;K-35-2;K-35-3;K-35-4;K-35-5;K-35-8;K-35-9;L-34-10;L-34-103;L-34-104;L-34-105;L-34-106;L-34-107;L-34-108;L-34-11;L-34-115;L-34-116;L-34-117;L-34-118;L-34-119;L-34-12;L-34-120;L-34-128;L-34-129;L-34-130;L-34-131;L-34-132;L-34-142;L-34-143;L-34-144;L-34-20;L-34-21;L-34-22;L-34-23;L-34-24;L-34-32;L-34-33;L-34-34;L-34-35;L-34-36;L-34-43;L-34-44;L-34-45;L-34-46;L-34-47;L-34-48;L-34-55;L-34-56;L-34-57;L-34-58;L-34-59;L-34-60;L-34-65;L-34-66;L-34-67;L-34-68;L-34-69;L-34-70;L-34-71;L-34-72;L-34-77;L-34-78;L-34-79;L-34-80;L-34-81;L-34-82;L-34-83;L-34-84;L-34-9;L-34-90;L-34-91;L-34-92;L-34-93;L-34-94;L-34-95;L-34-96;L-35-1;L-35-100;L-35-101;L-35-102;L-35-103;L-35-104;L-35-105;L-35-106;L-35-107;L-35-108;L-35-109;L-35-110;L-35-111;L-35-112;L-35-113;L-35-114;L-35-115;L-35-116;L-35-117;L-35-118;L-35-119;L-35-120;L-35-121;L-35-122;L-35-123;L-35-124;L-35-125;L-35-126;L-35-127;L-35-128;L-35-129;L-35-13;L-35-130;L-35-133;L-35-134;L-35-135;L-35-136;L-35-137;L-35-138;L-35-139;L-35-14;L-35-140;L-35-141;L-35-142;L-35-15;L-35-16;L-35-17;L-35-18;L-35-19;L-35-2;L-35-20;L-35-25;L-35-26;L-35-27;L-35-28;L-35-29;L-35-3;L-35-30;L-35-31;L-35-32;L-35-33;L-35-37;L-35-38;L-35-39;L-35-4;L-35-40;L-35-41;L-35-42;L-35-43;L-35-44;L-35-45;L-35-49;L-35-5;L-35-50;L-35-51;L-35-52;L-35-53;L-35-54;L-35-55;L-35-56;L-35-57;L-35-6;L-35-61;L-35-62;L-35-63;L-35-64;L-35-65;L-35-66;L-35-67;L-35-68;L-35-69;L-35-7;L-35-73;L-35-74;L-35-75;L-35-76;L-35-77;L-35-78;L-35-79;L-35-80;L-35-81;L-35-85;L-35-86;L-35-87;L-35-88;L-35-89;L-35-90;L-35-91;L-35-92;L-35-93;L-35-94;L-35-95;L-35-96;L-35-97;L-35-98;L-35-99;M-34-142;M-34-143;M-34-144;M-35-137;M-35-138;M-35-139;";
		/// <summary>
		/// The address is held as a plain string that ends without a trailing slash.
		/// </summary>
		internal string server_selnodex = "http://203.0.113.10/gps";

		/// <summary>
		/// Filled with empty strings rather than nulls, so its three elements can be read or
		/// concatenated before anything assigns them.
		/// </summary>
		internal string[] pb = {"","",""};
		/// <summary>
		/// Declared without a value, so it stays null until assigned.
		/// </summary>
		internal MySQLConnection conexiune;
		/// <summary>
		/// Like pb, but with four empty-string elements.
		/// </summary>
		internal string[] sbaza = {"","","",""};
		/// <summary>
		/// XmlElement and XmlText nodes can only be appended within the XmlDocument that created
		/// them, so the node fields below must come from xmldoc.
		/// </summary>
		private XmlDocument xmldoc;
		private XmlNode xmlnode;
		private XmlElement date;
		private XmlElement firme;
		private XmlElement firm;
		private XmlElement elemente;
		private XmlText xmltext;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Interop wrapper for the Shockwave Flash ActiveX control, which must be registered on the
		/// machine before the wrapper can be created.
		/// </summary>
		private AxShockwaveFlashObjects.AxShockwaveFlash axShockwaveFlash1;
		/// <summary>
		/// Only oras starts as an empty string, while desen, firma, upsloggeofpuncte and iddisp
		/// start null and icapturat starts at 0.
		/// </summary>
		internal string oras = "";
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
		/// Starts null, so any code that disposes it must check for null first.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Copies a rectangle of pixels from the source device context to the destination one,
		/// using the raster operation given in dwRop (SRCCOPY, 0x00CC0020, copies the source
		/// unchanged). It returns false on failure.
		/// </summary>
		[DllImport("gdi32.dll")]
		private static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, 
			int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, 
			int dwRop);


	}
}
