/*
 * Runs a geofencing editor window. A Flash movie on the left draws maps and geofence shapes, and
 * the right panel picks maps, geofences, cars and point types. The form drives the movie by
 * setting _root variables, usually a data value followed by a flag such as naharta, sssharta or
 * varxml, and it reacts to the movie's FSCommand callbacks. On "gatasave" it captures the drawn
 * area to a TIFF and writes the geofence's .txt, .mas and optional .lnl files under
 * geofencing/<map>. Coordinate helpers convert between arc-second latitude/longitude, map-sheet
 * codes and per-map pixel coordinates, and the point-viewing buttons use them to build
 * temp/noduri.xml for the movie. Files are resolved against the current working directory, and the
 * constructor fills the lists from text files there before the form is shown.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Text;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for geof.
	/// </summary>
	public class geof : System.Windows.Forms.Form
	{
		/// <summary>
		/// XML fields shared by the three point-viewing handlers (xpButton7, xpButton8, xpButton9).
		/// Each handler builds a new xmldoc, so nothing carries over between clicks; the other
		/// fields only hold the node being built.
		/// </summary>
		XmlDocument xmldoc;
		XmlNode xmlnode;
		XmlElement date, firme, firm, elemente;
		XmlText xmltext;
		private System.Windows.Forms.Panel panel1;
		private AxShockwaveFlashObjects.AxShockwaveFlash axShockwaveFlash1;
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
		internal System.Windows.Forms.GroupBox dispeceri;
		internal System.Windows.Forms.ListView lstdisp;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private Joaqs.UI.XpButton View_car;
		private Joaqs.UI.XpButton Edit_car;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.Label label5;
		private Joaqs.UI.XpButton xpButton3;
		private Joaqs.UI.XpButton xpButton4;
		internal System.Windows.Forms.ListView lst_overcars;
		internal System.Windows.Forms.ListView lst_ourcars;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private Joaqs.UI.XpButton xpButton5;
		private Joaqs.UI.XpButton xpButton6;
		private System.Windows.Forms.ColumnHeader columnHeader8;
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
		private Joaqs.UI.XpButton xpButton10;
		private Joaqs.UI.XpButton xpButton11;
		private Joaqs.UI.XpButton xpButton12;
		private Joaqs.UI.XpButton xpButton13;
		private Joaqs.UI.XpButton xpButton14;
		/// <summary>
		/// GDI block transfer used by the "gatasave" FSCommand to copy the Flash control's pixels
		/// into a bitmap.
		/// </summary>
		[DllImport("gdi32.dll")]
		static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest,int nWidth, int nHeight, IntPtr hdcSrc,int nXSrc, int nYSrc, int dwRop);
		/// <summary>
		/// Interface language name and its column index in config/limbaje.txt, both set by
		/// setlanguage(0,...). While index_limbaj stays 0 the meniu.txt pass is skipped and control
		/// texts stay as designed.
		/// </summary>
		internal string limbaj = "romana";
		internal int index_limbaj = 0;
		/// <summary>
		/// Semicolon-wrapped list of sheet codes searched by exista_zona. The leading and trailing
		/// ';' make lookups match whole codes only: ";L-34-1;" is not found inside ";L-34-10;".
		/// </summary>
		internal string zonele_desenate = ";K-34-10;K-34-11;K-34-12;K-35-1;K-35-10;K-35-15;K-35-16;K-35-2;K-35-3;K-35-4;K-35-5;K-35-8;K-35-9;L-34-10;L-34-103;L-34-104;L-34-105;L-34-106;L-34-107;L-34-108;L-34-11;L-34-115;L-34-116;L-34-117;L-34-118;L-34-119;L-34-12;L-34-120;L-34-128;L-34-129;L-34-130;L-34-131;L-34-132;L-34-142;L-34-143;L-34-144;L-34-20;L-34-21;L-34-22;L-34-23;L-34-24;L-34-32;L-34-33;L-34-34;L-34-35;L-34-36;L-34-43;L-34-44;L-34-45;L-34-46;L-34-47;L-34-48;L-34-55;L-34-56;L-34-57;L-34-58;L-34-59;L-34-60;L-34-65;L-34-66;L-34-67;L-34-68;L-34-69;L-34-70;L-34-71;L-34-72;L-34-77;L-34-78;L-34-79;L-34-80;L-34-81;L-34-82;L-34-83;L-34-84;L-34-9;L-34-90;L-34-91;L-34-92;L-34-93;L-34-94;L-34-95;L-34-96;L-35-1;L-35-100;L-35-101;L-35-102;L-35-103;L-35-104;L-35-105;L-35-106;L-35-107;L-35-108;L-35-109;L-35-110;L-35-111;L-35-112;L-35-113;L-35-114;L-35-115;L-35-116;L-35-117;L-35-118;L-35-119;L-35-120;L-35-121;L-35-122;L-35-123;L-35-124;L-35-125;L-35-126;L-35-127;L-35-128;L-35-129;L-35-13;L-35-130;L-35-133;L-35-134;L-35-135;L-35-136;L-35-137;L-35-138;L-35-139;L-35-14;L-35-140;L-35-141;L-35-142;L-35-15;L-35-16;L-35-17;L-35-18;L-35-19;L-35-2;L-35-20;L-35-25;L-35-26;L-35-27;L-35-28;L-35-29;L-35-3;L-35-30;L-35-31;L-35-32;L-35-33;L-35-37;L-35-38;L-35-39;L-35-4;L-35-40;L-35-41;L-35-42;L-35-43;L-35-44;L-35-45;L-35-49;L-35-5;L-35-50;L-35-51;L-35-52;L-35-53;L-35-54;L-35-55;L-35-56;L-35-57;L-35-6;L-35-61;L-35-62;L-35-63;L-35-64;L-35-65;L-35-66;L-35-67;L-35-68;L-35-69;L-35-7;L-35-73;L-35-74;L-35-75;L-35-76;L-35-77;L-35-78;L-35-79;L-35-80;L-35-81;L-35-85;L-35-86;L-35-87;L-35-88;L-35-89;L-35-90;L-35-91;L-35-92;L-35-93;L-35-94;L-35-95;L-35-96;L-35-97;L-35-98;L-35-99;M-34-142;M-34-143;M-34-144;M-35-137;M-35-138;M-35-139;";
		/// <summary>
		/// Name of the map currently loaded in the Flash control. It is set by preview_Click, map
		/// selection and Load, and save_Click requires it. It is written as the first field of each
		/// saved geofence and names the target map when points are projected.
		/// </summary>
		internal string oras = "";
		internal string desen = "";
		internal string firma = "";
		/// <summary>
		/// Index taken from the "capturat" row of proprietati.txt. xpButton7 reads column
		/// 10+icapturat of clienti.txt, so with the default -1 it reads column 9.
		/// </summary>
		internal int icapturat = -1;
		/// <summary>
		/// Passed unchanged to geof_centrale by xpButton10_Click.
		/// </summary>
		internal string upsloggeofpuncte = "";
		internal string iddisp = "";
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The order matters. Controls are created first; setlanguage then translates their texts
		/// before the combo default is set; after that the movie is loaded and the lists are filled
		/// from text files in the working directory.
		/// </summary>
		public geof()
		{

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Type 0 reads the saved language from config and replaces control texts from the base
			// column of meniu.txt.
			setlanguage(0,"","");
			// Setting the text of this drop-down list selects the "Area" item. That raises
			// comboBox1_SelectedIndexChanged, which sends the fill flag "1" to the movie.
			comboBox1.Text = "Area";
			// The movie is loaded by absolute path from the working directory; without it the form
			// has no drawing surface.
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"fencing.swf"))
			{
				axShockwaveFlash1.LoadMovie(0,Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"fencing.swf");
			}
			else
			{
				MessageBox.Show("The fencing.swf file was moved, removed or renamed unauthorised!");
				// Close() does not end the constructor: the remaining file loads below still run
				// before the form goes away.
				Close();
			}
			// Map names from harti.txt and sheet names from zone.txt go into the same combo. An
			// entry that is neither a named case in xy_from_latlon/latlon_from_xy nor a code with
			// '-' as its second character projects every point to {0,0}.
			cbx_harta.Items.Clear();
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"harti.txt"))
			{
				StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"harti.txt");
				string s;
				while((s= sr.ReadLine())!=null)
					cbx_harta.Items.Add(s);
				sr.Close();
	
			}
			else
			{
				MessageBox.Show("The harti.txt file was moved, removed or renamed unauthorised!");
				Close();
			}
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"zone.txt"))
			{
				StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"zone.txt");
				string s;
				while((s= sr.ReadLine())!=null)
					cbx_harta.Items.Add(s);
				sr.Close();

			}
			else
			{
				MessageBox.Show("The zone.txt file was moved, removed or renamed unauthorised!");
				Close();
			}
			// A missing car list only warns and does not close the form; the car combo just stays
			// empty.
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"masini.txt"))
			{
				StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"masini.txt");
				string s;
				while((s= sr.ReadLine())!=null)
					cbx_masina.Items.Add(s);
				sr.Close();
	
			}
			else
			{
				MessageBox.Show("The masini.txt file was moved, removed or renamed unauthorised! Use Grupuri-Update from interface to restore the masini.txt file");
			}
			lst_tip.Items.Clear();
			
			string [] spl;
			// Each line is "name<TAB>code". The name is matched against column 8 of point lines,
			// and the code becomes the suffix of the XML element name. A line without a tab makes
			// spl[1] throw.
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite.txt"))
			{
				StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite.txt");
				string s;
				while((s= sr.ReadLine())!=null)
				{
					spl = s.Split('\t');
					lst_tip.Items.Add(new ListViewItem(new string[] {spl[0],spl[1]}));
				}

					
				sr.Close();
	
			}
			else
			{
				// Creates the empty definitions file so later starts find it; the type list stays
				// empty this time.
				File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite.txt");
			}
			// Types start unchecked, so the point views show nothing until the user ticks types or
			// uses checkBox1.
			for(int i=0;i<lst_tip.Items.Count;i++)
				lst_tip.Items[i].Checked = false;
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"proprietati.txt"))
			{
				StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"proprietati.txt");
				string s;
				while((s= sr.ReadLine())!=null)
				{
					spl = s.Split('\t');
					// The first row whose second column is "capturat" (any case) wins. Its first
					// column minus the first character is parsed, e.g. "P3" gives 3; a non-numeric
					// rest makes int.Parse throw.
					if(spl.Length>1 && spl[1].ToLower()=="capturat")
					{
						icapturat = int.Parse(spl[0].Substring(1));
						break;
					}
				}
				sr.Close();
			}
			// Each .txt file directly in points is a group, listed by its name without extension,
			// e.g. "north.txt" becomes "north".
			if(Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"))
			{
				DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points");
				FileInfo[] dt = d.GetFiles("*.txt");

				for (int i=0;i<dt.Length;i++)
				{
					FileInfo f = dt[i];
					lst_grup.Items.Add(new ListViewItem(new string[] {f.Name.Substring(0,f.Name.LastIndexOf(".")) , ""}));

				}
			}
			else
			{
				Directory.CreateDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points");
			}
			// Program files live in points/programe and are listed the same way; xpButton9 reads
			// their lines as latitude/longitude points.
			if(Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"+Path.DirectorySeparatorChar+"programe"))
			{
				DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"+Path.DirectorySeparatorChar+"programe");
				FileInfo[] dt = d.GetFiles("*.txt");

				for (int i=0;i<dt.Length;i++)
				{
					FileInfo f = dt[i];
					lst_prog.Items.Add(new ListViewItem(new string[] {f.Name.Substring(0,f.Name.LastIndexOf(".")) , ""}));

				}
			}
			else
			{
				Directory.CreateDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"+Path.DirectorySeparatorChar+"programe");
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only when disposing is true, that is when Dispose()
			// is called, not on the finalizer path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(geof));
			this.panel1 = new System.Windows.Forms.Panel();
			this.xpButton14 = new Joaqs.UI.XpButton();
			this.xpButton13 = new Joaqs.UI.XpButton();
			this.xpButton10 = new Joaqs.UI.XpButton();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.xpButton7 = new Joaqs.UI.XpButton();
			this.lst_tip = new System.Windows.Forms.ListView();
			this.columnHeader10 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.columnHeader11 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.dispeceri = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.lstdisp = new System.Windows.Forms.ListView();
			this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.columnHeader5 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.columnHeader8 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.lst_overcars = new System.Windows.Forms.ListView();
			this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.columnHeader6 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.View_car = new Joaqs.UI.XpButton();
			this.Edit_car = new Joaqs.UI.XpButton();
			this.lst_ourcars = new System.Windows.Forms.ListView();
			this.columnHeader7 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.columnHeader9 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.label5 = new System.Windows.Forms.Label();
			this.xpButton3 = new Joaqs.UI.XpButton();
			this.xpButton4 = new Joaqs.UI.XpButton();
			this.xpButton5 = new Joaqs.UI.XpButton();
			this.xpButton6 = new Joaqs.UI.XpButton();
			this.close = new Joaqs.UI.XpButton();
			this.lst_masini = new System.Windows.Forms.ListBox();
			this.preview = new Joaqs.UI.XpButton();
			this.label1 = new System.Windows.Forms.Label();
			this.cbx_geof = new System.Windows.Forms.ComboBox();
			this.cbx_harta = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.save = new Joaqs.UI.XpButton();
			this.delete = new Joaqs.UI.XpButton();
			this.label3 = new System.Windows.Forms.Label();
			this.cbx_masina = new System.Windows.Forms.ComboBox();
			this.add = new Joaqs.UI.XpButton();
			this.del = new Joaqs.UI.XpButton();
			this.load = new Joaqs.UI.XpButton();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.lst_grup = new System.Windows.Forms.ListView();
			this.columnHeader12 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.columnHeader13 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.lst_prog = new System.Windows.Forms.ListView();
			this.columnHeader14 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.columnHeader15 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.xpButton8 = new Joaqs.UI.XpButton();
			this.xpButton9 = new Joaqs.UI.XpButton();
			this.xpButton11 = new Joaqs.UI.XpButton();
			this.xpButton12 = new Joaqs.UI.XpButton();
			this.axShockwaveFlash1 = new AxShockwaveFlashObjects.AxShockwaveFlash();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.dispeceri.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.axShockwaveFlash1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.LightGray;
			this.panel1.Controls.Add(this.xpButton14);
			this.panel1.Controls.Add(this.xpButton13);
			this.panel1.Controls.Add(this.xpButton10);
			this.panel1.Controls.Add(this.checkBox1);
			this.panel1.Controls.Add(this.xpButton7);
			this.panel1.Controls.Add(this.lst_tip);
			this.panel1.Controls.Add(this.numericUpDown1);
			this.panel1.Controls.Add(this.comboBox1);
			this.panel1.Controls.Add(this.dispeceri);
			this.panel1.Controls.Add(this.close);
			this.panel1.Controls.Add(this.lst_masini);
			this.panel1.Controls.Add(this.preview);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.cbx_geof);
			this.panel1.Controls.Add(this.cbx_harta);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.save);
			this.panel1.Controls.Add(this.delete);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.cbx_masina);
			this.panel1.Controls.Add(this.add);
			this.panel1.Controls.Add(this.del);
			this.panel1.Controls.Add(this.load);
			this.panel1.Controls.Add(this.xpButton1);
			this.panel1.Controls.Add(this.xpButton2);
			this.panel1.Controls.Add(this.lst_grup);
			this.panel1.Controls.Add(this.lst_prog);
			this.panel1.Controls.Add(this.label6);
			this.panel1.Controls.Add(this.label7);
			this.panel1.Controls.Add(this.label8);
			this.panel1.Controls.Add(this.xpButton8);
			this.panel1.Controls.Add(this.xpButton9);
			this.panel1.Controls.Add(this.xpButton11);
			this.panel1.Controls.Add(this.xpButton12);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(600, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(414, 630);
			this.panel1.TabIndex = 1;
			// 
			// xpButton14
			// 
			this.xpButton14.Location = new System.Drawing.Point(296, 548);
			this.xpButton14.Name = "xpButton14";
			this.xpButton14.Size = new System.Drawing.Size(97, 24);
			this.xpButton14.TabIndex = 18;
			this.xpButton14.Text = "Arii";
			this.xpButton14.UseVisualStyleBackColor = true;
			this.xpButton14.Click += new System.EventHandler(this.xpButton14_Click);
			// 
			// xpButton13
			// 
			this.xpButton13.Location = new System.Drawing.Point(296, 521);
			this.xpButton13.Name = "xpButton13";
			this.xpButton13.Size = new System.Drawing.Size(97, 24);
			this.xpButton13.TabIndex = 17;
			this.xpButton13.Text = "Google";
			this.xpButton13.Click += new System.EventHandler(this.xpButton13_Click);
			// 
			// xpButton10
			// 
			this.xpButton10.Location = new System.Drawing.Point(296, 494);
			this.xpButton10.Name = "xpButton10";
			this.xpButton10.Size = new System.Drawing.Size(97, 24);
			this.xpButton10.TabIndex = 16;
			this.xpButton10.Text = "CENTRALE";
			this.xpButton10.Click += new System.EventHandler(this.xpButton10_Click);
			// 
			// checkBox1
			// 
			this.checkBox1.Location = new System.Drawing.Point(269, 8);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(14, 16);
			this.checkBox1.TabIndex = 15;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// xpButton7
			// 
			this.xpButton7.Location = new System.Drawing.Point(343, 2);
			this.xpButton7.Name = "xpButton7";
			this.xpButton7.Size = new System.Drawing.Size(68, 24);
			this.xpButton7.TabIndex = 14;
			this.xpButton7.Text = "View";
			this.xpButton7.Click += new System.EventHandler(this.xpButton7_Click);
			// 
			// lst_tip
			// 
			this.lst_tip.BackColor = System.Drawing.Color.PapayaWhip;
			this.lst_tip.CheckBoxes = true;
			this.lst_tip.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.columnHeader10,
																					  this.columnHeader11});
			this.lst_tip.ForeColor = System.Drawing.Color.Black;
			this.lst_tip.FullRowSelect = true;
			this.lst_tip.GridLines = true;
			this.lst_tip.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lst_tip.Location = new System.Drawing.Point(267, 26);
			this.lst_tip.MultiSelect = false;
			this.lst_tip.Name = "lst_tip";
			this.lst_tip.Size = new System.Drawing.Size(144, 132);
			this.lst_tip.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lst_tip.TabIndex = 12;
			this.lst_tip.UseCompatibleStateImageBehavior = false;
			this.lst_tip.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "tip";
			this.columnHeader10.Width = 120;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "Cod";
			this.columnHeader11.Width = 0;
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Location = new System.Drawing.Point(214, 158);
			this.numericUpDown1.Maximum = new System.Decimal(new int[] {
																		   255,
																		   0,
																		   0,
																		   0});
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(48, 20);
			this.numericUpDown1.TabIndex = 7;
			this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Items.AddRange(new object[] {
														   "Area",
														   "Line"});
			this.comboBox1.Location = new System.Drawing.Point(142, 158);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(71, 21);
			this.comboBox1.TabIndex = 6;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// dispeceri
			// 
			this.dispeceri.Controls.Add(this.label4);
			this.dispeceri.Controls.Add(this.lstdisp);
			this.dispeceri.Controls.Add(this.lst_overcars);
			this.dispeceri.Controls.Add(this.View_car);
			this.dispeceri.Controls.Add(this.Edit_car);
			this.dispeceri.Controls.Add(this.lst_ourcars);
			this.dispeceri.Controls.Add(this.label5);
			this.dispeceri.Controls.Add(this.xpButton3);
			this.dispeceri.Controls.Add(this.xpButton4);
			this.dispeceri.Controls.Add(this.xpButton5);
			this.dispeceri.Controls.Add(this.xpButton6);
			this.dispeceri.Location = new System.Drawing.Point(2, 208);
			this.dispeceri.Name = "dispeceri";
			this.dispeceri.Size = new System.Drawing.Size(265, 396);
			this.dispeceri.TabIndex = 5;
			this.dispeceri.TabStop = false;
			this.dispeceri.Text = "Dispatch";
			this.dispeceri.Visible = false;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(74, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(84, 12);
			this.label4.TabIndex = 7;
			this.label4.Text = "Stand over cars";
			// 
			// lstdisp
			// 
			this.lstdisp.BackColor = System.Drawing.Color.PapayaWhip;
			this.lstdisp.CheckBoxes = true;
			this.lstdisp.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.columnHeader3,
																					  this.columnHeader4,
																					  this.columnHeader5,
																					  this.columnHeader8});
			this.lstdisp.FullRowSelect = true;
			this.lstdisp.GridLines = true;
			this.lstdisp.Location = new System.Drawing.Point(2, 276);
			this.lstdisp.MultiSelect = false;
			this.lstdisp.Name = "lstdisp";
			this.lstdisp.Size = new System.Drawing.Size(257, 92);
			this.lstdisp.TabIndex = 6;
			this.lstdisp.UseCompatibleStateImageBehavior = false;
			this.lstdisp.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Dispecer";
			this.columnHeader3.Width = 80;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "server";
			this.columnHeader4.Width = 0;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Id";
			this.columnHeader5.Width = 0;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Geo";
			this.columnHeader8.Width = 100;
			// 
			// lst_overcars
			// 
			this.lst_overcars.BackColor = System.Drawing.Color.PapayaWhip;
			this.lst_overcars.CheckBoxes = true;
			this.lst_overcars.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.columnHeader1,
																						   this.columnHeader2,
																						   this.columnHeader6});
			this.lst_overcars.FullRowSelect = true;
			this.lst_overcars.GridLines = true;
			this.lst_overcars.Location = new System.Drawing.Point(2, 24);
			this.lst_overcars.MultiSelect = false;
			this.lst_overcars.Name = "lst_overcars";
			this.lst_overcars.Size = new System.Drawing.Size(257, 92);
			this.lst_overcars.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lst_overcars.TabIndex = 6;
			this.lst_overcars.UseCompatibleStateImageBehavior = false;
			this.lst_overcars.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Car";
			this.columnHeader1.Width = 80;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "server";
			this.columnHeader2.Width = 0;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Details";
			this.columnHeader6.Width = 100;
			// 
			// View_car
			// 
			this.View_car.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.View_car.Location = new System.Drawing.Point(44, 120);
			this.View_car.Name = "View_car";
			this.View_car.Size = new System.Drawing.Size(86, 24);
			this.View_car.TabIndex = 2;
			this.View_car.Text = "View";
			this.View_car.Click += new System.EventHandler(this.View_car_Click);
			// 
			// Edit_car
			// 
			this.Edit_car.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Edit_car.Location = new System.Drawing.Point(131, 120);
			this.Edit_car.Name = "Edit_car";
			this.Edit_car.Size = new System.Drawing.Size(86, 24);
			this.Edit_car.TabIndex = 2;
			this.Edit_car.Text = "Edit";
			this.Edit_car.Click += new System.EventHandler(this.Edit_car_Click);
			// 
			// lst_ourcars
			// 
			this.lst_ourcars.BackColor = System.Drawing.Color.PapayaWhip;
			this.lst_ourcars.CheckBoxes = true;
			this.lst_ourcars.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.columnHeader7,
																						  this.columnHeader9});
			this.lst_ourcars.FullRowSelect = true;
			this.lst_ourcars.GridLines = true;
			this.lst_ourcars.Location = new System.Drawing.Point(2, 158);
			this.lst_ourcars.MultiSelect = false;
			this.lst_ourcars.Name = "lst_ourcars";
			this.lst_ourcars.Size = new System.Drawing.Size(257, 92);
			this.lst_ourcars.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lst_ourcars.TabIndex = 6;
			this.lst_ourcars.UseCompatibleStateImageBehavior = false;
			this.lst_ourcars.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Car";
			this.columnHeader7.Width = 80;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Geo";
			this.columnHeader9.Width = 100;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(64, 146);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(84, 12);
			this.label5.TabIndex = 7;
			this.label5.Text = "Ours cars";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// xpButton3
			// 
			this.xpButton3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.xpButton3.Location = new System.Drawing.Point(44, 252);
			this.xpButton3.Name = "xpButton3";
			this.xpButton3.Size = new System.Drawing.Size(86, 24);
			this.xpButton3.TabIndex = 2;
			this.xpButton3.Text = "View";
			this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
			// 
			// xpButton4
			// 
			this.xpButton4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.xpButton4.Location = new System.Drawing.Point(131, 252);
			this.xpButton4.Name = "xpButton4";
			this.xpButton4.Size = new System.Drawing.Size(86, 24);
			this.xpButton4.TabIndex = 2;
			this.xpButton4.Text = "Edit";
			this.xpButton4.Click += new System.EventHandler(this.xpButton4_Click);
			// 
			// xpButton5
			// 
			this.xpButton5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.xpButton5.Location = new System.Drawing.Point(44, 368);
			this.xpButton5.Name = "xpButton5";
			this.xpButton5.Size = new System.Drawing.Size(86, 24);
			this.xpButton5.TabIndex = 2;
			this.xpButton5.Text = "View";
			this.xpButton5.Click += new System.EventHandler(this.xpButton5_Click);
			// 
			// xpButton6
			// 
			this.xpButton6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.xpButton6.Location = new System.Drawing.Point(131, 368);
			this.xpButton6.Name = "xpButton6";
			this.xpButton6.Size = new System.Drawing.Size(86, 24);
			this.xpButton6.TabIndex = 2;
			this.xpButton6.Text = "Edit";
			this.xpButton6.Click += new System.EventHandler(this.xpButton6_Click);
			// 
			// close
			// 
			this.close.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.close.Location = new System.Drawing.Point(214, 604);
			this.close.Name = "close";
			this.close.Size = new System.Drawing.Size(114, 24);
			this.close.TabIndex = 4;
			this.close.Text = "Close";
			this.close.Click += new System.EventHandler(this.close_Click);
			// 
			// lst_masini
			// 
			this.lst_masini.BackColor = System.Drawing.Color.PapayaWhip;
			this.lst_masini.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lst_masini.ForeColor = System.Drawing.Color.Black;
			this.lst_masini.Location = new System.Drawing.Point(91, 76);
			this.lst_masini.Name = "lst_masini";
			this.lst_masini.Size = new System.Drawing.Size(172, 82);
			this.lst_masini.TabIndex = 3;
			this.lst_masini.SelectedIndexChanged += new System.EventHandler(this.lst_masini_SelectedIndexChanged);
			// 
			// preview
			// 
			this.preview.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.preview.Location = new System.Drawing.Point(67, 158);
			this.preview.Name = "preview";
			this.preview.Size = new System.Drawing.Size(66, 24);
			this.preview.TabIndex = 2;
			this.preview.Text = "View";
			this.preview.Click += new System.EventHandler(this.preview_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(4, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(77, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Map";
			// 
			// cbx_geof
			// 
			this.cbx_geof.BackColor = System.Drawing.Color.PapayaWhip;
			this.cbx_geof.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbx_geof.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cbx_geof.ForeColor = System.Drawing.Color.Black;
			this.cbx_geof.Location = new System.Drawing.Point(91, 28);
			this.cbx_geof.Name = "cbx_geof";
			this.cbx_geof.Size = new System.Drawing.Size(172, 21);
			this.cbx_geof.TabIndex = 0;
			this.cbx_geof.SelectedIndexChanged += new System.EventHandler(this.cbx_geof_SelectedIndexChanged);
			// 
			// cbx_harta
			// 
			this.cbx_harta.BackColor = System.Drawing.Color.PapayaWhip;
			this.cbx_harta.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbx_harta.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cbx_harta.ForeColor = System.Drawing.Color.Black;
			this.cbx_harta.Location = new System.Drawing.Point(91, 4);
			this.cbx_harta.Name = "cbx_harta";
			this.cbx_harta.Size = new System.Drawing.Size(172, 21);
			this.cbx_harta.TabIndex = 0;
			this.cbx_harta.SelectedIndexChanged += new System.EventHandler(this.cbx_harta_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(4, 30);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(85, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "Geof.";
			// 
			// save
			// 
			this.save.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.save.Location = new System.Drawing.Point(132, 181);
			this.save.Name = "save";
			this.save.Size = new System.Drawing.Size(66, 24);
			this.save.TabIndex = 2;
			this.save.Text = "Save";
			this.save.Click += new System.EventHandler(this.save_Click);
			// 
			// delete
			// 
			this.delete.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.delete.Location = new System.Drawing.Point(197, 181);
			this.delete.Name = "delete";
			this.delete.Size = new System.Drawing.Size(66, 24);
			this.delete.TabIndex = 2;
			this.delete.Text = "Del";
			this.delete.Click += new System.EventHandler(this.delete_Click);
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(4, 54);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(75, 16);
			this.label3.TabIndex = 1;
			this.label3.Text = "Car";
			// 
			// cbx_masina
			// 
			this.cbx_masina.BackColor = System.Drawing.Color.PapayaWhip;
			this.cbx_masina.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbx_masina.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cbx_masina.ForeColor = System.Drawing.Color.Black;
			this.cbx_masina.Location = new System.Drawing.Point(91, 52);
			this.cbx_masina.Name = "cbx_masina";
			this.cbx_masina.Size = new System.Drawing.Size(172, 21);
			this.cbx_masina.TabIndex = 0;
			this.cbx_masina.SelectedIndexChanged += new System.EventHandler(this.cbx_masina_SelectedIndexChanged);
			// 
			// add
			// 
			this.add.Enabled = false;
			this.add.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.add.Location = new System.Drawing.Point(2, 74);
			this.add.Name = "add";
			this.add.Size = new System.Drawing.Size(87, 24);
			this.add.TabIndex = 2;
			this.add.Text = "Add";
			this.add.Click += new System.EventHandler(this.add_Click);
			// 
			// del
			// 
			this.del.Enabled = false;
			this.del.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.del.Location = new System.Drawing.Point(2, 98);
			this.del.Name = "del";
			this.del.Size = new System.Drawing.Size(87, 24);
			this.del.TabIndex = 2;
			this.del.Text = "Del";
			this.del.Click += new System.EventHandler(this.del_Click);
			// 
			// load
			// 
			this.load.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.load.Location = new System.Drawing.Point(2, 158);
			this.load.Name = "load";
			this.load.Size = new System.Drawing.Size(66, 24);
			this.load.TabIndex = 2;
			this.load.Text = "Load";
			this.load.Click += new System.EventHandler(this.load_Click);
			// 
			// xpButton1
			// 
			this.xpButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.xpButton1.Location = new System.Drawing.Point(87, 604);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(114, 24);
			this.xpButton1.TabIndex = 2;
			this.xpButton1.Text = "Concatenate";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// xpButton2
			// 
			this.xpButton2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.xpButton2.Location = new System.Drawing.Point(2, 122);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(87, 24);
			this.xpButton2.TabIndex = 2;
			this.xpButton2.Text = "Save";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// lst_grup
			// 
			this.lst_grup.BackColor = System.Drawing.Color.PapayaWhip;
			this.lst_grup.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.columnHeader12,
																					   this.columnHeader13});
			this.lst_grup.ForeColor = System.Drawing.Color.Black;
			this.lst_grup.FullRowSelect = true;
			this.lst_grup.GridLines = true;
			this.lst_grup.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lst_grup.HideSelection = false;
			this.lst_grup.Location = new System.Drawing.Point(267, 186);
			this.lst_grup.MultiSelect = false;
			this.lst_grup.Name = "lst_grup";
			this.lst_grup.Size = new System.Drawing.Size(144, 132);
			this.lst_grup.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lst_grup.TabIndex = 12;
			this.lst_grup.UseCompatibleStateImageBehavior = false;
			this.lst_grup.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "tip";
			this.columnHeader12.Width = 120;
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "Cod";
			this.columnHeader13.Width = 0;
			// 
			// lst_prog
			// 
			this.lst_prog.BackColor = System.Drawing.Color.PapayaWhip;
			this.lst_prog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.columnHeader14,
																					   this.columnHeader15});
			this.lst_prog.ForeColor = System.Drawing.Color.Black;
			this.lst_prog.FullRowSelect = true;
			this.lst_prog.GridLines = true;
			this.lst_prog.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lst_prog.Location = new System.Drawing.Point(267, 350);
			this.lst_prog.MultiSelect = false;
			this.lst_prog.Name = "lst_prog";
			this.lst_prog.Size = new System.Drawing.Size(144, 132);
			this.lst_prog.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lst_prog.TabIndex = 12;
			this.lst_prog.UseCompatibleStateImageBehavior = false;
			this.lst_prog.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader14
			// 
			this.columnHeader14.Text = "tip";
			this.columnHeader14.Width = 120;
			// 
			// columnHeader15
			// 
			this.columnHeader15.Text = "Cod";
			this.columnHeader15.Width = 0;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(286, 10);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(54, 18);
			this.label6.TabIndex = 13;
			this.label6.Text = "Tipuri";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(269, 170);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(59, 18);
			this.label7.TabIndex = 13;
			this.label7.Text = "Grupuri";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(269, 332);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(71, 18);
			this.label8.TabIndex = 13;
			this.label8.Text = "Programe";
			// 
			// xpButton8
			// 
			this.xpButton8.Location = new System.Drawing.Point(343, 162);
			this.xpButton8.Name = "xpButton8";
			this.xpButton8.Size = new System.Drawing.Size(68, 24);
			this.xpButton8.TabIndex = 14;
			this.xpButton8.Text = "View";
			this.xpButton8.Click += new System.EventHandler(this.xpButton8_Click);
			// 
			// xpButton9
			// 
			this.xpButton9.Location = new System.Drawing.Point(343, 326);
			this.xpButton9.Name = "xpButton9";
			this.xpButton9.Size = new System.Drawing.Size(68, 24);
			this.xpButton9.TabIndex = 14;
			this.xpButton9.Text = "View";
			this.xpButton9.Click += new System.EventHandler(this.xpButton9_Click);
			// 
			// xpButton11
			// 
			this.xpButton11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.xpButton11.Location = new System.Drawing.Point(2, 181);
			this.xpButton11.Name = "xpButton11";
			this.xpButton11.Size = new System.Drawing.Size(66, 24);
			this.xpButton11.TabIndex = 2;
			this.xpButton11.Text = "Add";
			this.xpButton11.Click += new System.EventHandler(this.xpButton11_Click);
			// 
			// xpButton12
			// 
			this.xpButton12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.xpButton12.Location = new System.Drawing.Point(67, 181);
			this.xpButton12.Name = "xpButton12";
			this.xpButton12.Size = new System.Drawing.Size(66, 24);
			this.xpButton12.TabIndex = 2;
			this.xpButton12.Text = "Ren";
			this.xpButton12.Click += new System.EventHandler(this.xpButton12_Click);
			// 
			// axShockwaveFlash1
			// 
			this.axShockwaveFlash1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.axShockwaveFlash1.Enabled = true;
			this.axShockwaveFlash1.Location = new System.Drawing.Point(0, 0);
			this.axShockwaveFlash1.Name = "axShockwaveFlash1";
			this.axShockwaveFlash1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axShockwaveFlash1.OcxState")));
			this.axShockwaveFlash1.Size = new System.Drawing.Size(600, 630);
			this.axShockwaveFlash1.TabIndex = 2;
			this.axShockwaveFlash1.FSCommand += new AxShockwaveFlashObjects._IShockwaveFlashEvents_FSCommandEventHandler(this.axShockwaveFlash1_FSCommand);
			// 
			// geof
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1014, 630);
			this.ControlBox = false;
			this.Controls.Add(this.axShockwaveFlash1);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "geof";
			this.Text = "Geofencing";
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.dispeceri.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.axShockwaveFlash1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Recursively replaces every text equal to oldt with newt. It covers the control itself,
		/// each child, the column headers of ListView children and the menu items of MenuStrip
		/// children. Matching is exact and case-sensitive, so "Save" and "save" are separate
		/// entries.
		/// </summary>
		public void ProcessControls(Control ctrl,string oldt,string newt)
		{
			if (ctrl.Text==oldt)
			{
				ctrl.Text = newt;
			}
			foreach(Control c in ctrl.Controls)
			{
				if (c.Text==oldt)
				{
					c.Text = newt;
				}
				// Control kinds are recognised by the runtime type's full name containing
				// "menustrip" or "listview", compared in lower case, not by type checks.
				if(c.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
				{
					SetToolStripItems(((MenuStrip)c).Items,oldt,newt);
				}
				if(c.GetType().ToString().ToLower().IndexOf("listview")>=0)
				{
					foreach (ColumnHeader ch in ((ListView)c).Columns)
					{
						if (ch.Text==oldt)
						{
							ch.Text = newt;
						}
					}
				}
				

				// The recursive call tests the child's own text again. After a replacement it
				// already holds newt, so it is not replaced twice.
				ProcessControls(c,oldt,newt);
			}
		}

		/// <summary>
		/// Walks a menu collection depth-first, renaming items whose text is exactly oldt and
		/// descending into submenus.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt,string newt) 
		{
			try 
			{
				foreach (Object obj in dropDownItems) 
				{
					// Separators and other non-menu items give null here and are skipped.
					ToolStripMenuItem menuItem = obj as ToolStripMenuItem;
					if (menuItem != null) 
					{ 
						if (menuItem.Text==oldt)
						{
							menuItem.Text = newt;
						}
						if (menuItem.HasDropDownItems)
						{
							SetToolStripItems(menuItem.DropDownItems,oldt,newt);
						}
					}
				}
			} 
			catch(Exception e)
			{
				// An exception is reported in a message box and ends only the walk of this
				// collection; a parent level caught in its own loop carries on.
				MessageBox.Show(e.Message,"SetToolStripItems",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// tip 0 applies the saved language from config/setari_curente.txt at start-up. Any other
		/// tip switches the texts from language oldL to newL. Both paths rely on meniu.txt, where
		/// column 3 holds the base text and column index+3 holds the text for language index.
		/// </summary>
		internal void setlanguage(int tip,string oldL,string newL)
		{
			if(tip ==0)
			{
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt"))
				{
					StreamReader sri = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt");
					string si;
					
					while((si= sri.ReadLine())!=null)
					{
						// The line must start with "Limbaj:" and be longer than 8 characters.
						// Substring(7) drops the label, so "Limbaj: english" gives "english" after
						// trimming spaces and tabs.
						if(si.IndexOf("Limbaj:")==0 && si.Length>8)
						{
							limbaj = si.Substring(7).Trim().Trim('\t');
							// "romana" is the base language, so no lookup or replacement runs for
							// it.
							if(limbaj!="romana")
							{
								if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
								{
									StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
									string s;
									string[] sp = null;
									while((s= sr.ReadLine())!=null)
									{
										sp = s.Split('\t');
										// limbaje.txt lines are "index<TAB>name". The first
										// matching name sets index_limbaj, and a non-numeric index
										// makes Int32.Parse throw.
										if(sp.Length>1 && sp[1]==limbaj)
										{
											index_limbaj=Int32.Parse(sp[0]);
											break;
										}
									}
									sr.Close();
								}
								if((index_limbaj>0) && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
								{
									StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
									string s;
									string[] sp = null;
									while((s= sr.ReadLine())!=null)
									{
										sp = s.Split('\t');
										// Each meniu.txt line swaps column 3 for column
										// index_limbaj+3, e.g. index 2 uses column 5. Lines too
										// short for that column are skipped.
										if (sp.Length>index_limbaj+3)
											ProcessControls(this,sp[3],sp[index_limbaj+3]);
									}
									sr.Close();
								}
							}
						}
					}
					sri.Close();
				}
			}
			else
			{
				// Equal names mean nothing changes, so the files are not read at all.
				if(oldL!=newL)
				{
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
					{
						StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
						string s;
						string[] sp = null;
						int index_old =-1;
						int index_new =-1;
						while((s= sr.ReadLine())!=null)
						{
							sp = s.Split('\t');
							if(sp.Length>1 && sp[1]==oldL)
							{
								index_old=Int32.Parse(sp[0]);
							}
							else
								if(sp.Length>1 && sp[1]==newL)
							{
								index_new=Int32.Parse(sp[0]);
							}
						}
						sr.Close();
						// Both languages must be found; if either index stays -1, no text is
						// replaced.
						if(index_old >= 0 && index_new>=0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
						{
							StreamReader sr1 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
							string s1;
							string[] sp1 = null;
							while((s1= sr1.ReadLine())!=null)
							{
								sp1 = s1.Split('\t');
								// The line must reach the higher of the two columns: indexes 1 and
								// 2 need more than 5 fields, then column 4 is replaced by column
								// 5.
								if (sp1.Length>Math.Max(index_old,index_new)+3)
									ProcessControls(this,sp1[index_old+3], sp1[index_new+3]);
							}
							sr1.Close();
						}
					}
				}
			}
		}
		/// <summary>
		/// Converts radians to arc-seconds, rounded to 2 decimals through decimal; Math.PI gives
		/// 648000.
		/// </summary>
		internal double rad_sec(double unghi)
		{
			return (double)Math.Round((decimal)(unghi*180*3600/Math.PI),2);
		}


		/// <summary>
		/// Inverse of rototrans. It rotates the map point (A,B) back by the map angle, then undoes
		/// the offset and scale, and returns {latitude, longitude} in arc-seconds. With a zero
		/// angle it reduces to {CY - B/py, CX + A/px}, so A=20, B=15, px=2, py=3 gives {CY-5,
		/// CX+10}.
		/// </summary>
		internal double[] inv_rototrans(double A, double B, double CX, double CY, double px, double py, double grade, double minute, double secunde, string sens)
		{
			// Degrees, minutes and seconds become total seconds, then radians. For example
			// 90°22'0" is 325320 s, about 1.5772 rad.
			double unghi = (3600 * grade + 60 * minute + secunde) * Math.PI / 180 / 3600;
			// Direction "S" keeps the angle. Any other value, such as "D" in the tables, uses 2π
			// minus it, which is the opposite turn.
			unghi = (sens == "S") ? unghi : 2*Math.PI - unghi;
			double xx, yy;
			// Rotating by +angle here cancels the -angle rotation in rototrans, so x and y come
			// back unrotated before the scale is undone.
			xx = A * Math.Cos(unghi) - B * Math.Sin(unghi);
			yy = B * Math.Cos(unghi) + A * Math.Sin(unghi);
			return new double[]{CY - yy/py,CX + xx/px};
		}

		/// <summary>
		/// Parses a packed degrees-and-minutes number to signed arc-seconds. "44261234" is 44° and
		/// 26.1234', so 44·3600 + 26.1234·60 = 159967.404; a leading minus gives the negative
		/// value.
		/// </summary>
		internal double ll_s(string ll)
		{
			double ll1 = double.Parse(ll);
			double sgn = (ll1>=0)?1:-1;
			ll1 = Math.Abs(ll1);
			double grade_, minute;
			// The digits above the last six are whole degrees; the last six are minutes with four
			// decimals.
			grade_ = Math.Floor(ll1/1000000);
			minute = (ll1-grade_*1000000)/10000;
			return sgn*(grade_*3600+minute*60);
		}

		/// <summary>
		/// Truncates toward zero: 2.7 gives 2 and -2.7 gives -2, whereas Math.Floor would give -3.
		/// </summary>
		internal double TRUN(double x)
		{
			double y;
			if(x>=0)
			{
				y = Math.Floor(x);
			}
			else
			{
				y = (-1.0)*Math.Floor((-1.0)*x);
			}
			return y;
		}

		/// <summary>
		/// Builds a sheet code "Letter-Column-Sheet" from arc-second latitude and longitude. For
		/// example 160000 s (44.44°) and 93960 s (26.1°) give "L-35-125".
		/// </summary>
		internal string zona_gauss(double lat,double lon)
		{
			double x = lat/3600;
			double y = lon/3600;
			// The letter is 'A' plus the 4° band (44.44/4 → 11 → 'L'). The column is 31 plus the
			// 6° span (26.1/6 → 4 → 35). Sheets are numbered 1..144 row by row from the north:
			// (44.44 mod 4)·3 = 1.33 → row 1 from the south, which is 11-1 = 10 rows from the
			// north, so 120. (26.1 mod 6)·2 = 4.2 → 4, and 120+4+1 = 125.
			return ((char)(TRUN(x/4)+65)).ToString()+"-"+Math.Round(31+TRUN(y/6),0) + "-"+Math.Round(12*(11-TRUN(x%4*3))+TRUN(y%6*2)+1d,0);
		}


		/// <summary>
		/// Returns {south, north, west, east} in arc-seconds for a sheet code with optional half
		/// letter A-D and quarter letter a-d. "L-35-125" gives {159600, 160800, 93600, 95400}.
		/// Despite their names, lat holds the column and lon the sheet number.
		/// </summary>
		internal double[] limite_zona(string zona, string NS)
		{
			double[] ret = new double[4];
			string[] sp = zona.Split('-');
			double lat0,lon0;
			double lat=double.Parse(sp[1]),lon=double.Parse(sp[2]);
			// Band base: 'L' - 'A' = 11 bands of 14400 s, so 158400.
			lat0 = 3600*4*(sp[0].ToCharArray()[0]-65);
			// In the south the band base is negated and moved one band down, so band 'A' south
			// starts at -14400.
			if(NS=="S") lat0 = (-1.0)*lat0-3600.0*4.0;
			// Moves to the southern edge of the sheet's row: 158400 + 14400 - ceil(125/12)·1200 =
			// 172800 - 13200 = 159600.
			lat0 = lat0+3600.0*4.0-Math.Ceiling(lon/12.0)*20.0*60.0;
			// Western edge: (35-1)·21600 - 648000 + ((125-1) mod 12)·1800 = 86400 + 7200 = 93600.
			lon0 = 3600.0*6.0*(lat-1.0)-3600.0*180.0+(lon-1.0)%12.0*1800.0;
			// Three parts is a whole sheet: 1200 s of latitude by 1800 s of longitude.
			if(sp.Length==3)
			{
				ret[0] = lat0;ret[1] = lat0+1200.0;
				ret[2] = lon0;ret[3] = lon0+1800.0;
			}
			else
			{
				double lat01 = lat0;
				double lat11 = lat0+1200.0;
				double lon01 = lon0;
				double lon11 = lon0+1800.0;
				//pozitie fata de mijlocul planselor
				switch(sp[3])
				{
					// A and B are the northern half, C and D the southern half; A and C are the
					// western half, B and D the eastern. An unknown letter keeps the whole sheet.
					case "A":lat01=lat0+600.0;lon11=lon0+900;break;
					case "B":lat01=lat0+600.0;lon01=lon0+900.0;break;
					case "C":lat11=lat0+600.0;lon11=lon0+900.0;break;
					case "D":lat11=lat0+600.0;lon01=lon0+900.0;break;

				}
				// Four parts returns the half chosen above. Five parts narrows it again to a
				// quarter of 300 s by 450 s, using the same north/west rule with lowercase
				// letters.
				if(sp.Length==4)
				{
					ret[0] = lat01;ret[1] = lat11;
					ret[2] = lon01;ret[3] = lon11;

				}
				else
				{
					double lat02 = lat01;
					double lat12 = lat11;
					double lon02 = lon01;
					double lon12 = lon11;
					//pozitie fata de mijlocul jumatatilor
					switch(sp[4])
					{
						// For "L-35-125-C-a" the half C spans 159600..160200 by 93600..94500, and
						// "a" takes its north-western quarter: {159900, 160200, 93600, 94050}.
						case "a":lat02=lat01+300.0;lon12=lon01+450.0;break;
						case "b":lat02=lat01+300.0;lon02=lon01+450.0;break;
						case "c":lat12=lat01+300.0;lon12=lon01+450.0;break;
						case "d":lat12=lat01+300.0;lon02=lon01+450.0;break;
					}
					ret[0] = lat02;ret[1] = lat12;
					ret[2] = lon02;ret[3] = lon12;

				}
			}
			return ret;
		}
		/// <summary>
		/// Locates a signed arc-second point on the sheet grid at detail 1 (sheet), 2 (half A-D) or
		/// 3 (quarter a-d). It returns {N/S, code, centre latitude, centre longitude, south, north,
		/// west, east}, with the numbers as strings. For 160000, 93960 at detail 3 the code is
		/// "L-35-125-C-a" with bounds 159900..160200 and 93600..94050.
		/// </summary>
		internal string[] zonag1(double lat,double lon,int detaliu)
		{

			string[] ret = new String[]{"N","","","","","","",""};
			if(lat<0) ret[0]="S";
			string s;
			// The band letter comes from the absolute latitude, so the code does not encode the
			// hemisphere; that is carried in ret[0].
			s = Encoding.ASCII.GetChars(new byte[]{(byte)(Math.Floor(Math.Abs(lat)/3600.0/4.0)+65)})[0].ToString();
			int s_int = (int)Math.Floor(Math.Abs(lat)/3600.0/4);
			// The cell that holds the point: 4° bands of 14400 s and 6° spans of 21600 s. For the
			// example the cell runs from 158400 to 172800 and from 86400 to 108000.
			double lat1 = Math.Floor(lat/3600/4)*3600*4;
			double lon1 = Math.Floor((lon)/3600.0/6.0)*6.0*3600;
			double latsup = lat1+4*3600;
			double lonsup = lon1+6*3600;
			// Column number 31 plus the 6° span index: floor(93960/21600) = 4 → 35.
			s = s+"-"+((int)Math.Floor(lon/3600.0/6)+31).ToString();
			double lats = latsup-lat;
			double lons = lon - lon1;
			double lat0 = (lat1+latsup)/2;
			double lon0 = (lon1+lonsup)/2;
			// lats is measured down from the northern edge (12800 for the example) and lons across
			// from the western edge (7560). floor(12800/1200) = 10 and floor(7560/1800) = 4 give
			// sheet 10·12+4+1 = 125. Min(11) keeps a point exactly on the southern edge, where
			// lats is 14400, in the last row instead of a thirteenth.
			s = s+"-"+(Math.Min(11.0,Math.Floor(lats/1200.0))*12.0+Math.Floor(lons/1800.0)+1.0).ToString();
			double lats2 = Math.Min(11.0,Math.Floor(lats/1200.0));
			double lons2 = Math.Floor(lons/1800.0);
			// Sheet bounds 159600..160800 and 93600..95400. Despite its name, lonsup2 is the
			// western edge and loninf2 the eastern one.
			double latsup2 = latsup-lats2*20.0*60.0;
			double latinf2 = latsup2-20.0*60.0;
			double lonsup2 = lon1+lons2*30.0*60.0;
			double loninf2 = lonsup2+30.0*60.0;
			double lat02 = (latinf2+latsup2)/2;
			double lon02 = (lonsup2+loninf2)/2;
			// Offsets inside the sheet, from its northern edge and western edge: 800 and 360 for
			// the example.
			double lats_plansa = latsup2-lat;
			double lons_plansa = lon-lonsup2;
			if(detaliu == 1)
			{
				ret[1] = s;
				ret[2] = lat02.ToString();
				ret[3] = lon02.ToString();
				ret[4] = latinf2.ToString();
				ret[5] = latsup2.ToString();
				ret[6] = lonsup2.ToString();
				ret[7] = loninf2.ToString();
			}
			else
			{
				double lons1 = lons_plansa;
				double lats1 = lats_plansa;
				double latinf21 = latinf2;
				double lonsup21 = lonsup2;
				double latsup21 = latsup2;
				double loninf21 = loninf2;
				double lat0div01 = (latinf21+latsup21)/2;
				double lon0div01 = (lonsup21+loninf21)/2;
				string s2="";
				// Halves are chosen on 900 s across and 600 s down. The example has 360 < 900 and
				// 800 ≥ 600, so it falls in C, and lats1 becomes 200 measured from the top of C.
				if(lons_plansa<900)
				{
					if(lats_plansa<600)
					{
						lons1=lons_plansa;lats1=lats_plansa;
						s2="A";
						latinf21=latsup2-600;
						loninf21=lonsup2+900;
						lat0div01=(latinf21+latsup21)/2;
						lon0div01=(lonsup21+loninf21)/2;
					}
					else
					{
						lons1=lons_plansa;lats1=lats_plansa-600;
						s2="C";
						latsup21=latsup2-600;
						loninf21=lonsup2+900;
						lat0div01=(latinf21+latsup21)/2;
						lon0div01=(lonsup21+loninf21)/2;
					}
				}
				else
				{
					if(lats_plansa<600)
					{
						lons1=lons_plansa-900;lats1=lats_plansa;
						s2="B";
						latinf21=latsup2-600;
						lonsup21=lonsup2+900;
						lat0div01=(latinf21+latsup21)/2;
						lon0div01=(lonsup21+loninf21)/2;
					}
					else
					{
						lons1=lons_plansa-900;lats1=lats_plansa-600;
						s2="D";
						latsup21=latsup2-600;
						lonsup21=lonsup2+900;
						lat0div01=(latinf21+latsup21)/2;
						lon0div01=(lonsup21+loninf21)/2;
					}
				}
				// Detail 2 stops at the half letter. Any value other than 1 or 2 continues to the
				// quarter.
				if(detaliu == 2)
				{
					ret[1] = s+"-"+s2;
					ret[2] = lat0div01.ToString();
					ret[3] = lon0div01.ToString();
					ret[4] = latinf21.ToString();
					ret[5] = latsup21.ToString();
					ret[6] = lonsup21.ToString();
					ret[7] = loninf21.ToString();
				}
				else
				{
					double lons_2 = lons1;
					double lats_2 = lats1;
					double latinf_2 = latinf21;
					double lonsup_2 = lonsup21;
					double latsup_2 = latsup21;
					double loninf_2 = loninf21;
					double lat_2div = (latinf_2+latsup_2)/2;
					double lon_2div = (lonsup_2+loninf_2)/2;
					string s3 = "";
					// Quarters split on 450 s across and 300 s down inside the half. The example
					// has 360 and 200, so it is "a", covering 159900..160200 and 93600..94050.
					if(lons1<450)
					{
						if(lats1<300)
						{
							lons_2=lons1;lats_2=lats1;s3="a";
							latinf_2=latsup21-300;loninf_2=lonsup21+450;
							lat_2div=(latinf_2+latsup_2)/2;
							lon_2div=(lonsup_2+loninf_2)/2;
						}
						else
						{
							lons_2=lons1;lats_2=lats1-300;s3="c";
							latsup_2=latsup21-300;loninf_2=lonsup21+450;
							lat_2div=(latinf_2+latsup_2)/2;
							lon_2div=(lonsup_2+loninf_2)/2;
						}
					}
					else
					{
						if(lats1<300)
						{
							lons_2=lons1-450;lats_2=lats1;s3="b";
							latinf_2=latsup21-300;lonsup_2=lonsup21+450;
							lat_2div=(latinf_2+latsup_2)/2;
							lon_2div=(lonsup_2+loninf_2)/2;
						}
						else
						{
							lons_2=lons_plansa-450;lats_2=lats_plansa-300;s3="d";
							latsup_2=latsup21-300;lonsup_2=lonsup21+450;
							lat_2div=(latinf_2+latsup_2)/2;
							lon_2div=(lonsup_2+loninf_2)/2;
						}
							
					}

					// The code joins the sheet, half and quarter, e.g. "L-35-125-C-a". The centre
					// is recomputed from the narrowed bounds: 160050, 93825.
					ret[1] = s+"-"+s2+"-"+s3;
					ret[2] = lat_2div.ToString();
					ret[3] = lon_2div.ToString();
					ret[4] = latinf_2.ToString();
					ret[5] = latsup_2.ToString();
					ret[6] = lonsup_2.ToString();
					ret[7] = loninf_2.ToString();
				}
			}
			return ret;
		}


		/// <summary>
		/// Applies the hemisphere letters to unsigned arc-seconds: "S" negates latitude and "W"
		/// negates longitude before zonag1 runs.
		/// </summary>
		internal string[] zonag2(double lat,String NS, double lon,String EW,int detaliu)
		{

			if(NS == "S")
			{
				if(EW == "W")return zonag1(-1*lat,-1*lon,detaliu);
				else return zonag1(-1*lat,+1*lon,detaliu);
			}
			else
			{
				if(EW == "W")return zonag1(+1*lat,-1*lon,detaliu);
				else return zonag1(+1*lat,+1*lon,detaliu);
			}
		}



		/// <summary>
		/// Formats arc-seconds as degrees, minutes and seconds, seconds rounded to 2 decimals:
		/// 159967.404 gives "44g26m7.4s".
		/// </summary>
		internal string s_geo(double unghi)
		{
			double gr, mi,se;

			gr = Math.Floor(unghi/3600);
			mi = Math.Floor((unghi-gr*3600)/60);
			se =Math.Round(unghi-gr*3600-mi*60,2);
			return gr.ToString()+"g"+mi.ToString()+"m"+se.ToString()+"s";
		}

		/// <summary>
		/// Arc-seconds to radians: 648000 s is 180°, i.e. π.
		/// </summary>
		internal double sec_rad(double unghi)
		{
			return unghi*Math.PI/648000;
		}

		/// <summary>
		/// Great-circle distance in metres between two arc-second points, by the spherical law of
		/// cosines with a radius of 6.366E6 m. Identical points return 0 directly, so the result
		/// does not depend on Acos receiving a value rounded to just above 1.
		/// </summary>
		internal double dis_2p(double latitudine1,double longitudine1,double latitudine2,double longitudine2)
		{
			if(latitudine1==latitudine2 && longitudine1==longitudine2)
				return 0;
			return 6.366E6*
				(Math.Acos(Math.Cos(sec_rad(latitudine1))
				* Math.Cos(sec_rad(latitudine2))
				* Math.Cos(sec_rad(longitudine2)- sec_rad(longitudine1))  
				+ 
				Math.Sin(sec_rad(latitudine1)) 
				* Math.Sin(sec_rad(latitudine2)) ));
		}


		/// <summary>
		/// Maps a point (xx,yy) to a map's rotated pixel frame. It offsets from the reference
		/// (CX,CY), scales by px and py (y grows as yy falls), then rotates. With a zero angle,
		/// xx=CX+10, yy=CY-5, px=2, py=3 gives {20, 15}. xy_from_latlon passes longitude as xx and
		/// latitude as yy.
		/// </summary>
		internal double[] rototrans(double xx,double yy, double CX, double CY, double px, double py,double grade,double minute,double secunde,String sens)
		{
			double unghi = (3600*grade+60*minute+secunde)*Math.PI/180/3600; 
			unghi = (sens=="S")?unghi:2*Math.PI-unghi;
			double x1,y1;
			x1 =(xx-CX) * px;
			y1 =(CY-yy)*py;
			return new double[]{x1*Math.Cos(unghi)+y1*Math.Sin(unghi),y1*Math.Cos(unghi)-x1*Math.Sin(unghi)};
		}




		/// <summary>
		/// Returns the position of the code in zonele_desenate, or -1 when it is absent; callers
		/// test it against 0.
		/// </summary>
		internal int exista_zona(String zona)
		{
			return zonele_desenate.IndexOf(";"+zona+";");
		}

		/// <summary>
		/// Pads the number's text with zeros until it has at least cate characters, on the left
		/// when unde is 0 and on the right otherwise: (55000, 6, 0) gives "055000". A text already
		/// that long is returned as is.
		/// </summary>
		internal string adzero(double cui,int cate,int unde)
		{
			string s = cui.ToString();
			while(s.Length<cate)
			{
				if (unde==0)
					s = "0"+s;
				else
					s=s+"0";
			}
			return s;
		}

		/// <summary>
		/// Inverse of ll_s. 159967.404 s gives 44° and 1567.404 s, i.e. 26.1234' → 261234, so
		/// "44261234". Minutes under 10 are zero-padded, e.g. 5.5' gives "055000".
		/// </summary>
		internal string s_ll(double ss)
		{
			double gr =Math.Floor(ss/3600.0);
			double mi = Math.Round((ss-gr*3600)/60.0*10000.0);
			return gr.ToString()+adzero(mi,6,0);
		}

		/// <summary>
		/// Centre of a whole sheet in arc-seconds as {latitude, longitude}. It uses the same grid
		/// as limite_zona plus half a sheet (600 s, 900 s): "L-35-125" gives {160200, 94500}. Only
		/// the first three parts of the code are used.
		/// </summary>
		internal double[] centru_zona(string zona,int det)
		{
			string[] sp =zona.Split('-');
			double[] i;
			i = new double[]{(sp[0].ToCharArray()[0]-65+1)*60*60*4- Math.Ceiling(double.Parse(sp[2])/12)*20*60+600,(double.Parse(sp[1])-1)*6*3600-180*3600+(Int32.Parse(sp[2])-1)%12*30*60+900};
			return i;
		}

		/// <summary>
		/// Finds the sheet for a point and projects the point onto that sheet's frame: 160000,
		/// 93960 gives {"L-35-125", "-46080", "25600"}.
		/// </summary>
		internal string[] zonaxy_from_latlon(double latitudine,double longitudine)
		{
			string zona = zona_gauss(latitudine,longitudine);
			double[] i = xy_from_latlon(zona,latitudine,longitudine);
			return new string[]{zona,Math.Round(i[0]).ToString(),Math.Round(i[1]).ToString()};
		}
		/// <summary>
		/// Projects arc-second latitude/longitude to pixel coordinates on the named map. Named maps
		/// use a fixed rototrans calibration. Sheet codes use a linear frame around the sheet
		/// centre. Other names give {0,0}.
		/// </summary>
		internal double[] xy_from_latlon(string localitate, double latitudine,double longitudine)
		{
			double latitudine0 ;
			double longitudine0 ;
			double x,y,a,um;
			switch(localitate)
			{
				case "Romania":
					// Each named case passes longitude first and latitude second, as rototrans
					// expects. The same constants appear in latlon_from_xy, so a change to one
					// calibration must be made in both places.
					return rototrans(longitudine,latitudine,90200.06,165414.52,(4.466),(6.420),0,0,0,"S");
				case "Moldova":
					return rototrans(longitudine,latitudine,102600.00,169200,(8.5333333),(12.8),0,0,0,"S");
				case "Austria":
					return rototrans(longitudine,latitudine,48600.00,170400,(5.333333333),(8.0),0,0,0,"S");
				// The "Europa" map is not a rototrans. It takes the distances in metres from the
				// point to three fixed reference points, combines their squared differences with
				// scale a and fixed offsets, and then applies a fixed linear mix to get x and y.
				// latlon_from_xy has no inverse case for it.
				case "Europa":
					a = (0.030626154);
					um = dis_2p(latitudine,longitudine,129652.85,-20180.76);
					x = dis_2p(latitudine,longitudine,221413.17,85580.10);
					y = dis_2p(latitudine,longitudine,174326.96,54412.52);
					latitudine0 = ((x*x-um*um)*a*a+2369160663)/2;
					longitudine0 = ((y*y-um*um)*a*a+4668675400)/2;
					return new double[]{
										   latitudine0*1.8162985E-5 - longitudine0*4.1385113E-5,
										   latitudine0*3.19625063E-5 - longitudine0*4.32052854E-5};
				case "AlbaIulia":
					return rototrans(longitudine,latitudine,84877.00,165885.50,538,777,64,39,60,"D");
				case "Arad":
					return rototrans(longitudine,latitudine,76743.70957,166235.6887,307.0527077,439.6496919,0,0,0,"S");
				case "Bacau":
					return rototrans(longitudine,latitudine,96871.00,167632.40,519,755,31,0,0,"D");
				case "BaiaMare":
					return rototrans(longitudine,latitudine,84871.00,171563.50,472,700.00,0,0,0,"S");
				case "Botosani":
					return rototrans(longitudine,latitudine,95970.00,171902.40,569,847,8,0,0,"D");
				case "Braila":
					return rototrans(longitudine,latitudine,100651.00,162989,376,535,90,22,0,"D");
				case "Brasov":
					return rototrans(longitudine,latitudine,92194.26,164303.62,430.00,608,0,30,0,"S");
				case "Bucharest":
					return rototrans(longitudine,latitudine,93975.20,159980.48,141.30,196,0,0,0,"S");
				case "Buzau":
					return rototrans(longitudine,latitudine,96520.00,162538.00,473,670,17,0,0,"S");
				case "Calarasi":return rototrans(longitudine,latitudine,98391.23,159120.9, 489.15, 489.15, 0, 0, 0, "S");
				case "Cluj":return rototrans(longitudine,latitudine,85013, 168348, 238, 348, 2, 0, 0, "S");
				case "Constanta":return rototrans(longitudine,latitudine,103056.760, 159003.3592, 336.1167252, 336.097092, 0, 0, 0, "S");
				case "Craiova":return rototrans(longitudine,latitudine,85672.50, 159550.20, 493, 620, 3, 0, 0, "D");
				case "Deva":return rototrans(longitudine,latitudine,82467.4, 165160.021, 559.02, 557.1, 0.00, 0.00, 0.00, "S");
				case "DrobetaTurnuSeverin":return rototrans(longitudine,latitudine,81575.3, 160669.5, 880, 1190, 0, 30, 0, "D");
				case "Focsani":return rototrans(longitudine,latitudine,97860.5, 164509.5, 710, 1017, 0, 0, 0, "S");
				case "Galati":return rototrans(longitudine,latitudine,100968.34, 163572.65, 216.754, 310.894, 0, 30, 0, "S");
				case "Iasi":return rototrans(longitudine,latitudine,99320, 169776, 352, 520, 1, 0, 0, "S");
				case "Medgidia":return rototrans(longitudine,latitudine,101812.3, 159288.8, 665, 928, 1, 50, 0, "S");
				case "MiercureaCiuc":return rototrans(longitudine,latitudine,92901.6, 166882.8, 469, 680, 0, 40, 0, "S");
				case "Oradea":return rototrans(longitudine,latitudine,78980, 169438, 330, 485, 1, 0, 0, "S");
				case "PiatraNeamt":return rototrans(longitudine,latitudine,94958.0, 168947.0, 536, 785, 1, 25, 0, "S");
				case "Pitesti":return rototrans(longitudine,latitudine,89591.80, 161424.60, 269, 379, 0, 0, 0, "S");
				case "Ploiesti":return rototrans(longitudine,latitudine,93680.2, 161775, 478, 675, 1, 0, 0, "S");
				case "Resita":return rototrans(longitudine,latitudine,78868.50, 163110.89, 376, 535, 1, 50, 0, "D");
				case "SatuMare":return rototrans(longitudine,latitudine,82361, 172021, 527, 785, 1, 0, 0, "D");
				case "SfantuGheorghe":return rototrans(longitudine,latitudine,92834.5, 165118.5, 623, 895, 0, 25, 0, "S");
				case "Sibiu":return rototrans(longitudine,latitudine,86930.6, 164845.2, 516, 740, 0, 0, 0, "S");
				case "Suceava":return rototrans(longitudine,latitudine,94560.9, 171601, 393, 584, 2, 0, 0, "S");
				case "Targoviste":return rototrans(longitudine,latitudine,91672, 161737, 616, 870, 0, 0, 0, "S");
				case "TarguJiu":return rototrans(longitudine,latitudine,83782.06, 162144.6, 448.04, 448, 0, 0, 0, "S");
				case "TarguMures":return rototrans(longitudine,latitudine,88403, 167559, 413, 600, 1, 45, 0, "D");
				case "Timisoara":return rototrans(longitudine,latitudine,76402.20605, 164694.6711, 302.9206741, 436.7967853, 0, 0, 0, "S");
				case "Tulcea":return rototrans(longitudine,latitudine,103678.83,	162640.92	,670.459928,1300.863419	,2,	0,0	,"D");
				case "Vaslui":return rototrans(longitudine,latitudine,99817, 167894, 1202, 1750, 5, 0, 0, "D");
				case "Zalau":return rototrans(longitudine,latitudine,83018, 169870, 676, 995, 2, 0, 0, "S");
				case "Giurgiu":return rototrans(longitudine,latitudine,93460.88398, 158052.5464, 557.812, 557.5, 0, 0, 0, "S");
				case "Campina":return rototrans(longitudine,latitudine,92622.39377, 162466.2310, 672.2834375, 671.641791, 0.00, 0.00, 0.00, "S");
				case "Mangalia":return rototrans(longitudine,latitudine,102874.0674, 157745.8802, 675.884682, 671.3985279, 0, 0, 0, "S");
				case "RamnicuValcea":return rototrans(longitudine,latitudine,87787.4214, 162340.6751, 448.1321839, 447.8096021, 0, 0, 0, "S");
				case "Alexandria":return rototrans(longitudine,latitudine,91183.14, 158310.54, 767.71, 768.16, 0, 0, 0, "S");
				case "Cernavoda":return rototrans(longitudine,latitudine,100896.83, 159620.39, 669.49, 672.38, 0, 0, 0, "S");
				case "EforieNord":return rototrans(longitudine,latitudine,103091.17, 158603.33, 1119.88, 1119.18, 0, 0, 0, "S");
				case "EforieSud":return rototrans(longitudine,latitudine,103125.68, 158500.43, 1138.07, 1122.11, 0, 0, 0, "S");
				case "Navodari":return rototrans(longitudine,latitudine,102976.86, 159562.71, 661.05, 672.68, 0, 0, 0, "S");
				case "Bistrita":return rototrans(longitudine,latitudine,88186.21, 169692.49, 447.87, 447.86, 0, 0, 0, "S");
				case "Babadag":return rototrans(longitudine,latitudine,103388.28, 161632.08, 672.05, 671.84, 0, 0, 0, "S");
			default:
					// Sheet codes are recognised by '-' in their second position, as in
					// "L-35-125". A name shorter than two characters, such as an empty map name,
					// makes Substring throw.
					if(localitate.Substring(1,1)=="-")			
					{
						double[] dt = centru_zona(localitate,1);
						// 1 arc-second of longitude is 256/3 px and 1 of latitude is 128 px, with
						// y growing southward. Half a sheet (900 s, 600 s) is therefore 76800 px
						// both ways, the bound the point views clip to. For 160000, 93960: x =
						// -540·256/3 = -46080 and y = 200·128 = 25600.
						return new double[]{(longitudine-dt[1])*256.0/3,(dt[0]-latitudine)*128.0};
					}
					return new double[]{0,0};
			
			}


		}

		/// <summary>
		/// Inverse of xy_from_latlon for the named maps and sheet codes. It returns {latitude,
		/// longitude} in arc-seconds, and {0,0} for any other name, including "Europa".
		/// </summary>
		internal double[] latlon_from_xy(double xx, double yy, string harta)
		{
			switch(harta)
			{
				case "Romania":
					return  inv_rototrans(xx,yy,90200.06,165414.52,(4.466),(6.420),0,0,0,"S");
				case "Moldova":
					return inv_rototrans(xx,yy,102600.00,169200,(8.5333333),(12.8),0,0,0,"S");
				case "Austria":
					return inv_rototrans(xx,yy,48600.00,170400,(5.333333333),(8.0),0,0,0,"S");
				case "AlbaIulia":
					return inv_rototrans(xx,yy,84877.00,165885.50,538,777,64,39,60,"D");
				case "Arad":
					return inv_rototrans(xx,yy,76743.70957,166235.6887,307.0527077,439.6496919,0,0,0,"S");
				case "Bacau":
					return inv_rototrans(xx,yy,96871.00,167632.40,519,755,31,0,0,"D");
				case "BaiaMare":
					return inv_rototrans(xx,yy,84871.00,171563.50,472,700.00,0,0,0,"S");
				case "Botosani":
					return inv_rototrans(xx,yy,95970.00,171902.40,569,847,8,0,0,"D");
				case "Braila":
					return inv_rototrans(xx,yy,100651.00,162989,376,535,90,22,0,"D");
				case "Brasov":
					return inv_rototrans(xx,yy,92194.26,164303.62,430.00,608,0,30,0,"S");
				case "Bucharest":
					return inv_rototrans(xx,yy,93975.20,159980.48,141.30,196,0,0,0,"S");
				case "Buzau":
					return inv_rototrans(xx,yy,96520.00,162538.00,473,670,17,0,0,"S");
				case "Calarasi":return inv_rototrans(xx,yy,98391.23,159120.9, 489.15, 489.15, 0, 0, 0, "S");
				case "Cluj":return inv_rototrans(xx,yy,85013, 168348, 238, 348, 2, 0, 0, "S");
				case "Constanta":return inv_rototrans(xx,yy,103056.760, 159003.3592, 336.1167252, 336.097092, 0, 0, 0, "S");
				case "Craiova":return inv_rototrans(xx,yy,85672.50, 159550.20, 493, 620, 3, 0, 0, "D");
				case "Deva":return inv_rototrans(xx,yy,82467.4, 165160.021, 559.02, 557.1, 0.00, 0.00, 0.00, "S");
				case "DrobetaTurnuSeverin":return inv_rototrans(xx,yy,81575.3, 160669.5, 880, 1190, 0, 30, 0, "D");
				case "Focsani":return inv_rototrans(xx,yy,97860.5, 164509.5, 710, 1017, 0, 0, 0, "S");
				case "Galati":return inv_rototrans(xx,yy,100968.34, 163572.65, 216.754, 310.894, 0, 30, 0, "S");
				case "Iasi":return inv_rototrans(xx,yy,99320, 169776, 352, 520, 1, 0, 0, "S");
				case "Medgidia":return inv_rototrans(xx,yy,101812.3, 159288.8, 665, 928, 1, 50, 0, "S");
				case "MiercureaCiuc":return inv_rototrans(xx,yy,92901.6, 166882.8, 469, 680, 0, 40, 0, "S");
				case "Oradea":return inv_rototrans(xx,yy,78980, 169438, 330, 485, 1, 0, 0, "S");
				case "PiatraNeamt":return inv_rototrans(xx,yy,94958.0, 168947.0, 536, 785, 1, 25, 0, "S");
				case "Pitesti":return inv_rototrans(xx,yy,89591.80, 161424.60, 269, 379, 0, 0, 0, "S");
				case "Ploiesti":return inv_rototrans(xx,yy,93680.2, 161775, 478, 675, 1, 0, 0, "S");
				case "Resita":return inv_rototrans(xx,yy,78868.50, 163110.89, 376, 535, 1, 50, 0, "D");
				case "SatuMare":return inv_rototrans(xx,yy,82361, 172021, 527, 785, 1, 0, 0, "D");
				case "SfantuGheorghe":return inv_rototrans(xx,yy,92834.5, 165118.5, 623, 895, 0, 25, 0, "S");
				case "Sibiu":return inv_rototrans(xx,yy,86930.6, 164845.2, 516, 740, 0, 0, 0, "S");
				case "Suceava":return inv_rototrans(xx,yy,94560.9, 171601, 393, 584, 2, 0, 0, "S");
				case "Targoviste":return inv_rototrans(xx,yy,91672, 161737, 616, 870, 0, 0, 0, "S");
				case "TarguJiu":return inv_rototrans(xx,yy,83782.06, 162144.6, 448.04, 448, 0, 0, 0, "S");
				case "TarguMures":return inv_rototrans(xx,yy,88403, 167559, 413, 600, 1, 45, 0, "D");
				case "Timisoara":return inv_rototrans(xx,yy,76402.20605, 164694.6711, 302.9206741, 436.7967853, 0, 0, 0, "S");
				case "Tulcea":return inv_rototrans(xx,yy,103678.83,	162640.92	,670.459928,1300.863419	,2,	0,0	,"D");
				case "Vaslui":return inv_rototrans(xx,yy,99817, 167894, 1202, 1750, 5, 0, 0, "D");
				case "Zalau":return inv_rototrans(xx,yy,83018, 169870, 676, 995, 2, 0, 0, "S");
				case "Giurgiu":return inv_rototrans(xx,yy,93460.88398, 158052.5464, 557.812, 557.5, 0, 0, 0, "S");
				case "Campina":return inv_rototrans(xx,yy,92622.39377, 162466.2310, 672.2834375, 671.641791, 0.00, 0.00, 0.00, "S");
				case "Mangalia":return inv_rototrans(xx,yy,102874.0674, 157745.8802, 675.884682, 671.3985279, 0, 0, 0, "S");
				case "RamnicuValcea":return inv_rototrans(xx,yy,87787.4214, 162340.6751, 448.1321839, 447.8096021, 0, 0, 0, "S");
				case "Alexandria":return inv_rototrans(xx,yy,91183.14, 158310.54, 767.71, 768.16, 0, 0, 0, "S");
				case "Cernavoda":return inv_rototrans(xx,yy,100896.83, 159620.39, 669.49, 672.38, 0, 0, 0, "S");
				case "EforieNord":return inv_rototrans(xx,yy,103091.17, 158603.33, 1119.88, 1119.18, 0, 0, 0, "S");
				case "EforieSud":return inv_rototrans(xx,yy,103125.68, 158500.43, 1138.07, 1122.11, 0, 0, 0, "S");
				case "Navodari":return inv_rototrans(xx,yy,102976.86, 159562.71, 661.05, 672.68, 0, 0, 0, "S");
				case "Bistrita":return inv_rototrans(xx,yy,88186.21, 169692.49, 447.87, 447.86, 0, 0, 0, "S");
				case "Babadag":return inv_rototrans(xx,yy,103388.28, 161632.08, 672.05, 671.84, 0, 0, 0, "S");
				default:
					// Same '-' test as xy_from_latlon, and also the same exception for names
					// shorter than two characters.
					if(harta.Substring(1,1)=="-")			
					{
						double []dt = centru_zona(harta,1);
						// Undoes the sheet frame: with the centre {160200, 94500}, x=-46080 and
						// y=25600 give {160200-200, 94500-540} = {160000, 93960}.
						return new double[]{dt[0]-yy/128.0,xx*3.0/256.0+dt[1]};
					}
					break;
			}
			return new double[]{0,0};
		}
		/// <summary>
		/// Shows a saved geofence. It sends the first line of its .txt to the movie and restores
		/// the Area/Line mode and line width from the optional .lnl file. oras changes only after
		/// the .txt has been found.
		/// </summary>
		private void preview_Click(object sender, System.EventArgs e)
		{
			if(cbx_harta.Text.Length<1)
			{
				MessageBox.Show("You have no map selected");
				return;
			}
			if(cbx_geof.Text.Length<1)
			{
				MessageBox.Show("You have no selected geofence");
				return;
			}

			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".txt"))
			{
				StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".txt");
				string s;
					
				if((s= sr.ReadLine())!=null)
				{
					// The data variable is set before its flag, the order used throughout this
					// form. Only the first line of the file is sent.
					axShockwaveFlash1.SetVariable("_root.textul",s);
					axShockwaveFlash1.SetVariable("_root.geof","gata");
				}
				sr.Close();
				oras = cbx_harta.Text;
			}
			else
			{
				MessageBox.Show("There is no saved geofence with this name!");
				return;
			}
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".lnl"))
			{
				comboBox1.Text ="Line"; 
				StreamReader sr =File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".lnl");
				// A missing or non-numeric first line makes decimal.Parse throw, and a value above
				// 255 is rejected by the NumericUpDown.
				numericUpDown1.Value = decimal.Parse(sr.ReadLine());
				sr.Close();
			}
			else
			{
					comboBox1.Text ="Area"; 
					numericUpDown1.Value = 0;
			}
		}

		/// <summary>
		/// Choosing a map lists its geofences, clears the car list and loads the map into the
		/// movie. Geofence names come from the .tif files in geofencing/&lt;map&gt;, since every
		/// save writes one.
		/// </summary>
		private void cbx_harta_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cbx_harta.Text.Length >0)
			{
				cbx_geof.Items.Clear();
				cbx_geof.Text = "";
				lst_masini.Items.Clear();
				if(Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text))
				{
					string [] f = Directory.GetFiles(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text);
					for(int i=0;i<f.Length;i++)
					{
						// Keeps the file name without folder and the 4-character extension:
						// "...\\Cluj\\park.tif" becomes "park".
						if(f[i].Substring(f[i].Length-4)==".tif")
						cbx_geof.Items.Add(f[i].Substring(f[i].LastIndexOf(Path.DirectorySeparatorChar)+1,f[i].Length-f[i].LastIndexOf(Path.DirectorySeparatorChar)-5));
					}
				}
				else
				{
					// A map without a folder gets one, so the first save for it has a place to
					// write.
					Directory.CreateDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text);
				}
				oras = cbx_harta.Text;
				// Loading the map makes it the current one (oras), which save_Click and the point
				// projections depend on.
				axShockwaveFlash1.SetVariable("_root.textul",cbx_harta.Text);
				axShockwaveFlash1.SetVariable("_root.naharta","gata");
			}
		}

		/// <summary>
		/// Reloads the selected map in the movie without refreshing the geofence or car lists.
		/// </summary>
		private void load_Click(object sender, System.EventArgs e)
		{
			if(cbx_harta.Text.Length<1)
			{
				MessageBox.Show("No map selected");
				return;
			}
			oras = cbx_harta.Text;
			axShockwaveFlash1.SetVariable("_root.textul",cbx_harta.Text);

			axShockwaveFlash1.SetVariable("_root.naharta","gata");
		}

		/// <summary>
		/// Adds the chosen car to the geofence's car list. Empty text is ignored, and so is a car
		/// already listed, matched by exact string equality.
		/// </summary>
		private void add_Click(object sender, System.EventArgs e)
		{
			if(cbx_masina.Text.Length==0)
				return;
			foreach(Object o in lst_masini.Items)
				if(o.Equals(cbx_masina.Text))
					return;
			lst_masini.Items.Add(cbx_masina.Text);
		}

		private void del_Click(object sender, System.EventArgs e)
		{
			if(lst_masini.SelectedIndex>-1)
			{
				lst_masini.Items.RemoveAt(lst_masini.SelectedIndex);
				// The button is re-enabled only while an item is still selected after the removal.
				del.Enabled = lst_masini.SelectedIndex>-1;
			}
		}

		private void cbx_masina_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Enables Add whenever the car combo has any entries, whatever is selected.
			add.Enabled = (cbx_masina.Items.Count>0);
		}

		private void lst_masini_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			del.Enabled = lst_masini.SelectedItems.Count>0;
		}

		/// <summary>
		/// Only asks the movie to save. The files are written later, when the movie answers with
		/// the "gatasave" FSCommand.
		/// </summary>
		private void save_Click(object sender, System.EventArgs e)
		{
			if(oras.Length<1)
			{
				MessageBox.Show("No map is loaded");
				return;
			}
			if(cbx_geof.Text.Length<1)
			{
				MessageBox.Show("No geofence is selected");
				return;
			}

			axShockwaveFlash1.SetVariable("_root.sssharta","gata");

		}

		/// <summary>
		/// Removes the geofence's files from disk, tells the movie to clear it and drops it from
		/// the lists. The saved .txt must exist, otherwise nothing is deleted.
		/// </summary>
		private void delete_Click(object sender, System.EventArgs e)
		{
			if(cbx_harta.Text.Length<1)
			{
				MessageBox.Show("No map selected!");
				return;
			}
			if(cbx_geof.Text.Length<1)
			{
				MessageBox.Show("No geofence selected!");
				return;
			}
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".txt"))
			{
				// File.Delete does not throw when a file is absent, so a missing .mas or .tif does
				// not stop the deletion; only .lnl is checked first.
				File.Delete(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".txt");
				File.Delete(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".mas");
				File.Delete(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".tif");
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".lnl"))
					File.Delete(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".lnl");
				// The "deleted" message is shown when the movie answers with "gatadelete".
				axShockwaveFlash1.SetVariable("_root.delharta","sterge");
				cbx_geof.Items.Remove(cbx_geof.SelectedItem);
				cbx_geof.Text = "";
				lst_masini.Items.Clear();

			}
			else
			{
				MessageBox.Show("There is no saved geofence with this name on this map!");
				return;
			}


			
		}

		private void close_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Handles callbacks from the movie. "newzone" switches the map combo, "gatasave" finishes
		/// a save started by save_Click, "gatadelete" confirms a deletion, and "cerere" and unknown
		/// commands do nothing.
		/// </summary>
		private void axShockwaveFlash1_FSCommand(object sender, AxShockwaveFlashObjects._IShockwaveFlashEvents_FSCommandEvent e)
		{
			switch(e.command)
			{
				case "newzone":
					// Setting the drop-down's text selects a matching map, which runs
					// cbx_harta_SelectedIndexChanged and loads it.
					cbx_harta.Text = e.args;
					break;

				case "cerere":
					break;
				case "gatasave":
					// Arguments of exactly "0", "1" or "2" are rejected as too few points; nothing
					// is written.
					if(e.args=="0" || e.args=="1" || e.args=="2")
					{
						MessageBox.Show("Only "+e.args+" points cannot define a geofence!!");
						return;
					}
					// BitBlt copies what is on screen from the control's device context, so the
					// window is restored, brought to the top, moved to 0,0 and repainted before
					// the capture.
					this.WindowState = FormWindowState.Normal;
					this.SetTopLevel(true);
					SetDesktopLocation(0,0);
					Refresh();
					// Copies the top-left 600×600 pixels of the Flash control into bmp1; the
					// control is 600×630, so its bottom strip is not captured.
					Graphics g1 = axShockwaveFlash1.CreateGraphics();
					Bitmap bmp1 = new Bitmap(600, 600, g1);
					Graphics g2 = Graphics.FromImage(bmp1);
					IntPtr dc1 = g1.GetHdc();
					IntPtr dc2 = g2.GetHdc();
					bool retval = BitBlt(dc2, 0,0, 600, 600, dc1, 0, 0, 13369376);
					g1.ReleaseHdc(dc1);
					g2.ReleaseHdc(dc2);
					// Draws the capture scaled to 1200×1200, so each captured pixel covers about
					// 2×2 saved pixels.
					Bitmap bitmapData = new Bitmap(bmp1,1200,1200);
					int x =0;
					while(x<1200)
					{
						int y=0;
						while(y<1200)
						{
							// A pixel turns black only when none of R, G, B is 255. (200,200,200)
							// becomes black, while (255,255,255) and (255,0,0) keep their colours.
							if(bitmapData.GetPixel(x,y).R!=255 && bitmapData.GetPixel(x,y).G!=255 && bitmapData.GetPixel(x,y).B!=255)
							{
								bitmapData.SetPixel(x,y,System.Drawing.Color.FromArgb(0,0,0));
							}
							y++;
						}
						x++;
					}
					// This .tif is what cbx_harta_SelectedIndexChanged lists, so a geofence
					// appears in the combo only after a save.
					bitmapData.Save(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".tif",System.Drawing.Imaging.ImageFormat.Tiff);
					StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".txt");
					try
					{
						// The line is the map name, ';', then the arguments without their first
						// character, with ";," collapsed to ";". For example "#10,20;,30,40" on
						// map "Cluj" gives "Cluj;10,20;30,40".
						sw.WriteLine(oras+";"+e.args.Substring(1).Replace(";,",";"));
						sw.Flush();
					}
					finally
					{
						if(sw!=null)((IDisposable)sw).Dispose();
					}
					
				
					// The car list is written one name per line; an empty list leaves an empty
					// .mas, which still marks the geofence as saved for xpButton2.
					sw = File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".mas");
					try
					{
						for(int i=0;i<lst_masini.Items.Count;i++)
						{
							sw.WriteLine(lst_masini.Items[i].ToString());
							sw.Flush();
						}
					}
					finally
					{
						if(sw!=null)((IDisposable)sw).Dispose();
					}
					axShockwaveFlash1.SetVariable("_root.tttharta","gata");
					// Line mode stores the width in .lnl. Area mode deletes any old .lnl, since
					// preview and selection use its presence to choose Line.
					if(comboBox1.Text.ToLower()=="line")
					{
						sw = File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".lnl");
						try
						{
							sw.WriteLine(numericUpDown1.Value.ToString());
							sw.Flush();
						}
						finally
						{
							if(sw!=null)((IDisposable)sw).Dispose();
						}
					}
					else
					{
						if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".lnl"))
							File.Delete(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".lnl");
					}

					MessageBox.Show("The geofence was saved");
				break;
				// Confirmation for the deletion started in delete_Click.
				case "gatadelete":
					MessageBox.Show("The geofence was deleted");
					break;
			}
		}

		/// <summary>
		/// Loads the chosen geofence's car list and its Area/Line mode and width from its .mas and
		/// .lnl files. The handler acts only while the combo is visible and has text.
		/// </summary>
		private void cbx_geof_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cbx_geof.Text.Length > 0 && cbx_geof.Visible)
			{
				lst_masini.Items.Clear();
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".mas"))
				{
					StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".mas");
					string s;
					
					while((s= sr.ReadLine())!=null)
						lst_masini.Items.Add(s.Split('\t')[0]);
					sr.Close();
				}
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".lnl"))
				{
					comboBox1.Text ="Line"; 
					StreamReader sr =File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".lnl");
					numericUpDown1.Value = decimal.Parse(sr.ReadLine());
					sr.Close();
				}
				else
				{
					comboBox1.Text ="Area"; 
					numericUpDown1.Value = 0;
				}
			}

		}

		/// <summary>
		/// Opens the Concatenate dialog modally.
		/// </summary>
		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			Concatenate x = new @SELNODEX.Concatenate();
			x.ShowDialog();
		}

		/// <summary>
		/// Rewrites the .mas file with the current car list, one name per line. The file must
		/// already exist, which is only true after the geofence has been saved.
		/// </summary>
		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			if(cbx_geof.Text.Length<1)
			{
				MessageBox.Show("You have no selected geofence");
				return;
			}
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".mas"))
			{
				
				StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+cbx_geof.Text+".mas");
				try
				{
					for(int i=0;i<lst_masini.Items.Count;i++)
					{
						sw.WriteLine(lst_masini.Items[i].ToString());
						sw.Flush();
					}
					sw.Close();
				}
				finally
				{
					if(sw!=null)((IDisposable)sw).Dispose();
				}
				MessageBox.Show("The car was successfuly allocated to selected geofencing");

			}
			else
			{
				MessageBox.Show("This geofencing was not saved yet so you cannot make car allocation.");
				return;
			}
		}

		/// <summary>
		/// Opens DetlsCar read-only for the selected car in lst_overcars, with its Save button
		/// hidden.
		/// </summary>
		private void View_car_Click(object sender, System.EventArgs e)
		{
			if(lst_overcars.SelectedItems.Count!=1)
			{
				MessageBox.Show("Select a car!!");
				return;
			}
			DetlsCar x = new DetlsCar(this);
			string sdet = lst_overcars.Items[lst_overcars.SelectedIndices[0]].SubItems[2].Text;
			// Column 2 holds eight '~'-separated fields. Any other count leaves the dialog's
			// fields as DetlsCar sets them, though the server and car name are still filled.
			string[] d_s = sdet.Split('~');
			if(d_s.Length==8)
			{
				x.cod.Text = d_s[0];
				x.adresa.Text = d_s[1];
				x.contact.Text = d_s[2];
				x.parola.Text = d_s[3];
				x.tipmasina.Text = d_s[4];
				x.telefon.Text = d_s[5];
				x.codalarma.Text = d_s[6];
				x.echipaj.Text = d_s[7];
			}
			x.server = lst_overcars.Items[lst_overcars.SelectedIndices[0]].SubItems[1].Text;
			x.car.Text = lst_overcars.Items[lst_overcars.SelectedIndices[0]].SubItems[0].Text;
			x.save.Visible = false;
			x.ShowDialog();
		}

		/// <summary>
		/// Same as View_car_Click, except the DetlsCar Save button stays visible, so the details
		/// can be edited.
		/// </summary>
		private void Edit_car_Click(object sender, System.EventArgs e)
		{
			if(lst_overcars.SelectedItems.Count!=1)
			{
				MessageBox.Show("Select a car!!");
				return;
			}
			DetlsCar x = new DetlsCar(this);
			string sdet = lst_overcars.Items[lst_overcars.SelectedIndices[0]].SubItems[2].Text;
			string[] d_s = sdet.Split('~');
			if(d_s.Length==8)
			{
				x.cod.Text = d_s[0];
				x.adresa.Text = d_s[1];
				x.contact.Text = d_s[2];
				x.parola.Text = d_s[3];
				x.tipmasina.Text = d_s[4];
				x.telefon.Text = d_s[5];
				x.codalarma.Text = d_s[6];
				x.echipaj.Text = d_s[7];
			}
			x.server = lst_overcars.Items[lst_overcars.SelectedIndices[0]].SubItems[1].Text;
			x.car.Text = lst_overcars.Items[lst_overcars.SelectedIndices[0]].SubItems[0].Text;
			x.ShowDialog();
		}

		/// <summary>
		/// Opens GeoCar read-only for the selected car in lst_ourcars. It lists that car's
		/// geofences from column 1 (';'-separated) and builds a table with one row per distinct
		/// geofence. Column k+1 of a row names the cars that have that geofence at position k of
		/// their own list. For cars A "g1;g2" and B "g2": row g1 has A in column 1, and row g2 has
		/// B in column 1 and A in column 2.
		/// </summary>
		private void xpButton3_Click(object sender, System.EventArgs e)
		{
			if(lst_ourcars.SelectedItems.Count!=1)
			{
				MessageBox.Show("Select a car!!");
				return;
			}
			GeoCar x = new GeoCar(this);
			if(lst_ourcars.Items[lst_ourcars.SelectedIndices[0]].SubItems[1].Text.Length>0)
			{
				string[] geos = lst_ourcars.Items[lst_ourcars.SelectedIndices[0]].SubItems[1].Text.Split(';');
				for(int i=0;i<geos.Length;i++)
				{
					x.lst_geof.Items.Add(geos[i]);
				}
			}
			x.Text = "Car: "+lst_ourcars.Items[lst_ourcars.SelectedIndices[0]].SubItems[0].Text;
			// Collects distinct non-empty geofence names across all cars, joined by tabs because
			// the names inside each car's column are already ';'-separated.
			string all_geofs = "";
			for(int i=0;i<lst_ourcars.Items.Count;i++)
			{
				string[] geofs=lst_ourcars.Items[i].SubItems[1].Text.Split(';');
				for(int j =0;j<geofs.Length;j++)
					if(geofs[j].Length>0 && Array.IndexOf(all_geofs.Split('\t'),geofs[j])<0)
				{
					all_geofs = all_geofs+((all_geofs.Length>0)?"\t":"")+geofs[j];
				}
			}
			if(all_geofs.Length>0)
			{
				string[] geofs_name =all_geofs.Split('\t');
				for(int i=0;i<geofs_name.Length;i++)
				{
					// Each row has the name plus ten position slots, 11 cells in all.
					x.gecar.Items.Add(new ListViewItem(new string[] {geofs_name[i],"","","","","","","","","",""}));
					x.gecar.Items[x.gecar.Items.Count-1].Text = geofs_name[i];
					for(int j =0;j<lst_ourcars.Items.Count;j++)
					{
						// A substring pre-filter; the exact match on the split list below decides.
						if(lst_ourcars.Items[j].SubItems[1].Text.IndexOf(geofs_name[i])>=0)
						{
							string[] geofs = lst_ourcars.Items[j].SubItems[1].Text.Split(';');
							for(int k=0;k<geofs.Length;k++)
							{
								// Positions beyond the tenth have no slot and are skipped. Several
								// cars in one slot are joined with ';'.
								if(geofs[k]==geofs_name[i] && k+1<x.gecar.Items[x.gecar.Items.Count-1].SubItems.Count)
								{
									x.gecar.Items[x.gecar.Items.Count-1].SubItems[k+1].Text=x.gecar.Items[x.gecar.Items.Count-1].SubItems[k+1].Text +((x.gecar.Items[x.gecar.Items.Count-1].SubItems[k+1].Text.Length>0)?";":"")+lst_ourcars.Items[j].SubItems[0].Text;
									break;
								}
							}
						}
					}
				}
			}
			x.save.Visible = false;
			x.ShowDialog();
		}

		/// <summary>
		/// Same table as xpButton3_Click, but GeoCar keeps its Save button, so the allocation can
		/// be edited.
		/// </summary>
		private void xpButton4_Click(object sender, System.EventArgs e)
		{
			if(lst_ourcars.SelectedItems.Count!=1)
			{
				MessageBox.Show("Select a car!!");
				return;
			}
			GeoCar x = new GeoCar(this);
			if(lst_ourcars.Items[lst_ourcars.SelectedIndices[0]].SubItems[1].Text.Length>0)
			{
				string[] geos = lst_ourcars.Items[lst_ourcars.SelectedIndices[0]].SubItems[1].Text.Split(';');
				for(int i=0;i<geos.Length;i++)
				{
					x.lst_geof.Items.Add(geos[i]);
				}
			}
			x.Text = "Car: "+lst_ourcars.Items[lst_ourcars.SelectedIndices[0]].SubItems[0].Text;
			string all_geofs = "";
			for(int i=0;i<lst_ourcars.Items.Count;i++)
			{
				string[] geofs=lst_ourcars.Items[i].SubItems[1].Text.Split(';');
				for(int j =0;j<geofs.Length;j++)
					if(geofs[j].Length>0 && Array.IndexOf(all_geofs.Split('\t'),geofs[j])<0)
				{
					all_geofs = all_geofs+((all_geofs.Length>0)?"\t":"")+geofs[j];
				}
			}
			if(all_geofs.Length>0)
			{
				string[] geofs_name =all_geofs.Split('\t');
				for(int i=0;i<geofs_name.Length;i++)
				{
					x.gecar.Items.Add(new ListViewItem(new string[] {geofs_name[i],"","","","","","","","","",""}));
					x.gecar.Items[x.gecar.Items.Count-1].Text = geofs_name[i];
					for(int j =0;j<lst_ourcars.Items.Count;j++)
					{
						if(lst_ourcars.Items[j].SubItems[1].Text.IndexOf(geofs_name[i])>=0)
						{
							string[] geofs = lst_ourcars.Items[j].SubItems[1].Text.Split(';');
							for(int k=0;k<geofs.Length;k++)
							{
								if(geofs[k]==geofs_name[i] && k+1<x.gecar.Items[x.gecar.Items.Count-1].SubItems.Count)
								{
									x.gecar.Items[x.gecar.Items.Count-1].SubItems[k+1].Text=x.gecar.Items[x.gecar.Items.Count-1].SubItems[k+1].Text +((x.gecar.Items[x.gecar.Items.Count-1].SubItems[k+1].Text.Length>0)?";":"")+lst_ourcars.Items[j].SubItems[0].Text;
									break;
								}
							}
						}
					}
				}
			}
			x.ShowDialog();
		}

		/// <summary>
		/// Sends the movie the fill flag: "1" for Area and "0" for Line. The test is on the exact
		/// item text.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(comboBox1.Text.Length>0)
			{
				if(comboBox1.Text=="Area")
				{
					axShockwaveFlash1.SetVariable("_root.efil","1");
				}
				if(comboBox1.Text=="Line")
				{
					axShockwaveFlash1.SetVariable("_root.efil","0");
				}
			}
		}

		/// <summary>
		/// Sends the line width, 0..255 as limited by the control, to the movie on every change.
		/// </summary>
		private void numericUpDown1_ValueChanged(object sender, System.EventArgs e)
		{
			axShockwaveFlash1.SetVariable("_root.grosl",numericUpDown1.Value.ToString());
		}

		/// <summary>
		/// Same table as xpButton3_Click, built from lstdisp: names in column 0 and geofences in
		/// column 3, with the position columns relabelled DSP1..DSP10. The view is read-only.
		/// </summary>
		private void xpButton5_Click(object sender, System.EventArgs e)
		{
			if(lstdisp.SelectedItems.Count!=1)
			{
				MessageBox.Show("Select a dispatch!!");
				return;
			}
			GeoCar x = new GeoCar(this);
			x.pos1.Text ="DSP1";
			x.pos2.Text ="DSP2";
			x.pos3.Text ="DSP3";
			x.pos4.Text ="DSP4";
			x.pos5.Text ="DSP5";
			x.pos6.Text ="DSP6";
			x.pos7.Text ="DSP7";
			x.pos8.Text ="DSP8";
			x.pos9.Text ="DSP9";
			x.pos10.Text ="DSP10";
			if(lstdisp.Items[lstdisp.SelectedIndices[0]].SubItems[3].Text.Length>0)
			{
				string[] geos = lstdisp.Items[lstdisp.SelectedIndices[0]].SubItems[3].Text.Split(';');
				for(int i=0;i<geos.Length;i++)
				{
					x.lst_geof.Items.Add(geos[i]);
				}
			}
			x.Text = "Dispatch: "+lstdisp.Items[lstdisp.SelectedIndices[0]].SubItems[0].Text;
			string all_geofs = "";
			for(int i=0;i<lstdisp.Items.Count;i++)
			{
				string[] geofs=lstdisp.Items[i].SubItems[3].Text.Split(';');
				for(int j =0;j<geofs.Length;j++)
					if(geofs[j].Length>0 && Array.IndexOf(all_geofs.Split('\t'),geofs[j])<0)
					{
						all_geofs = all_geofs+((all_geofs.Length>0)?"\t":"")+geofs[j];
					}
			}
			if(all_geofs.Length>0)
			{
				string[] geofs_name =all_geofs.Split('\t');
				for(int i=0;i<geofs_name.Length;i++)
				{
					x.gecar.Items.Add(new ListViewItem(new string[] {geofs_name[i],"","","","","","","","","",""}));
					x.gecar.Items[x.gecar.Items.Count-1].Text = geofs_name[i];
					for(int j =0;j<lstdisp.Items.Count;j++)
					{
						if(lstdisp.Items[j].SubItems[3].Text.IndexOf(geofs_name[i])>=0)
						{
							string[] geofs = lstdisp.Items[j].SubItems[3].Text.Split(';');
							for(int k=0;k<geofs.Length;k++)
							{
								if(geofs[k]==geofs_name[i] && k+1<x.gecar.Items[x.gecar.Items.Count-1].SubItems.Count)
								{
									x.gecar.Items[x.gecar.Items.Count-1].SubItems[k+1].Text=x.gecar.Items[x.gecar.Items.Count-1].SubItems[k+1].Text +((x.gecar.Items[x.gecar.Items.Count-1].SubItems[k+1].Text.Length>0)?";":"")+lstdisp.Items[j].SubItems[0].Text;
									break;
								}
							}
						}
					}
				}
			}
			x.save.Visible = false;
			x.ShowDialog();
		}

		/// <summary>
		/// Editable version of xpButton5_Click, keeping GeoCar's default column labels.
		/// </summary>
		private void xpButton6_Click(object sender, System.EventArgs e)
		{
			if(lstdisp.SelectedItems.Count!=1)
			{
				MessageBox.Show("Select a car!!");
				return;
			}
			GeoCar x = new GeoCar(this);
			if(lstdisp.Items[lstdisp.SelectedIndices[0]].SubItems[3].Text.Length>0)
			{
				string[] geos = lstdisp.Items[lstdisp.SelectedIndices[0]].SubItems[3].Text.Split(';');
				for(int i=0;i<geos.Length;i++)
				{
					x.lst_geof.Items.Add(geos[i]);
				}
			}
			x.Text = "Dispatch: "+lstdisp.Items[lstdisp.SelectedIndices[0]].SubItems[0].Text;
			string all_geofs = "";
			for(int i=0;i<lstdisp.Items.Count;i++)
			{
				string[] geofs=lstdisp.Items[i].SubItems[3].Text.Split(';');
				for(int j =0;j<geofs.Length;j++)
					if(geofs[j].Length>0 && Array.IndexOf(all_geofs.Split('\t'),geofs[j])<0)
					{
						all_geofs = all_geofs+((all_geofs.Length>0)?"\t":"")+geofs[j];
					}
			}
			if(all_geofs.Length>0)
			{
				string[] geofs_name =all_geofs.Split('\t');
				for(int i=0;i<geofs_name.Length;i++)
				{
					x.gecar.Items.Add(new ListViewItem(new string[] {geofs_name[i],"","","","","","","","","",""}));
					x.gecar.Items[x.gecar.Items.Count-1].Text = geofs_name[i];
					for(int j =0;j<lstdisp.Items.Count;j++)
					{
						if(lstdisp.Items[j].SubItems[3].Text.IndexOf(geofs_name[i])>=0)
						{
							string[] geofs = lstdisp.Items[j].SubItems[3].Text.Split(';');
							for(int k=0;k<geofs.Length;k++)
							{
								if(geofs[k]==geofs_name[i] && k+1<x.gecar.Items[x.gecar.Items.Count-1].SubItems.Count)
								{
									x.gecar.Items[x.gecar.Items.Count-1].SubItems[k+1].Text=x.gecar.Items[x.gecar.Items.Count-1].SubItems[k+1].Text +((x.gecar.Items[x.gecar.Items.Count-1].SubItems[k+1].Text.Length>0)?";":"")+lstdisp.Items[j].SubItems[0].Text;
									break;
								}
							}
						}
					}
				}
			}
			x.ShowDialog();
		}

		/// <summary>
		/// Shows clients from clienti.txt on the current map. Each line whose type is checked and
		/// whose position lies on the map becomes a Firma&lt;code&gt; element in temp/noduri.xml,
		/// and the movie is told to load that file.
		/// </summary>
		private void xpButton7_Click(object sender, System.EventArgs e)
		{
			// Checked type names become ";a;b;" so that ";" + type + ";" matches whole names only.
			string tip_s =";";
			for(int i=0;i<lst_tip.Items.Count;i++)
				if (lst_tip.Items[i].Checked)
				tip_s = tip_s + lst_tip.Items[i].SubItems[0].Text+";";

			xmldoc = new XmlDocument();
			xmlnode = xmldoc.CreateNode(XmlNodeType.XmlDeclaration,"","");
			xmldoc.AppendChild(xmlnode);
			date = xmldoc.CreateElement("","Data","");
			xmldoc.AppendChild(date);
			firme =xmldoc.CreateElement("","Firme","");
			date.AppendChild(firme);
			// File.OpenText throws if clienti.txt is missing; no check is made first.
			StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt");
			string s;
			int lineNr = 0;
			string[] linie;
			bool ok;
			string x,y;
			while((s= sr.ReadLine())!=null)
			{
				lineNr ++;
				linie = s.Split('\t');
				// Short lines are reported, but processing still continues with them.
				if(linie.Length<21)
				{
					MessageBox.Show("Linia "+lineNr.ToString()+" din fisierul clienti.txt este prost formatata. Pana la remedierea acestui fapt nu pot fi vizualizati clientii. Daca nu puteti remedia acest fapt apelati la furnizorul soft-ului");
				}
				ok = false;
				x ="";
				y="";
				// Clients whose column 1 equals the current map use columns 3 and 4 as ready pixel
				// coordinates. Others are projected from latitude (9) and longitude (10) only when
				// their capture column is "1".
				if(linie[1]==oras)
				{
					x = linie[3];
					y = linie[4];
					ok = true;
				}
				else if(linie[10+icapturat]=="1")
				{
					double[] xy = xy_from_latlon(oras,double.Parse(linie[9]),double.Parse(linie[10]));
					// Only points within ±76800 px are kept: half a sheet on a sheet map
					// (900·256/3 and 600·128), and the same box on named maps.
					if(xy[0]>=-76800 && xy[0]<=76800 && xy[1]>=-76800 && xy[1]<=76800)
					{
						x = Math.Round(xy[0]).ToString();
						y = Math.Round(xy[1]).ToString();
						ok = true;
					}
				}
				if( ok && tip_s.IndexOf(";"+linie[8]+";")>=0)
				{
					// The element suffix is the type's code from lst_tip; "001" is used when no
					// type name matches.
					string tip1 = "001";
					for(int i=0;i<lst_tip.Items.Count;i++)
					{
						if(lst_tip.Items[i].SubItems[0].Text ==linie[8])
						{
							tip1 = lst_tip.Items[i].SubItems[1].Text;
							break;
						}
					}
					firm = xmldoc.CreateElement("","Firma"+tip1,"");
					firme.AppendChild(firm);
					elemente =xmldoc.CreateElement("","X","");
					xmltext = xmldoc.CreateTextNode(x);
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Y","");
					xmltext = xmldoc.CreateTextNode(y);
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Adresa","");
					// Adresa, Tip, Telefon, Id, Sigla and WWW are built in the fixed layout the
					// movie reads; only the name, address and two phone columns vary.
					xmltext = xmldoc.CreateTextNode(linie[2]+";;4;");
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Nume","");
					xmltext = xmldoc.CreateTextNode(linie[0]);
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Tip","");
					xmltext = xmldoc.CreateTextNode("Sediu central");
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Telefon","");
					xmltext = xmldoc.CreateTextNode("d="+linie[5]+";t="+linie[6]);
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Id","");
					xmltext = xmldoc.CreateTextNode("1");
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Sigla","");
					xmltext = xmldoc.CreateTextNode("1");
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","WWW","");
					xmltext = xmldoc.CreateTextNode("ff");
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
				
				}
			}
			sr.Close();
			// XmlDocument.Save throws if the temp folder does not exist.
			xmldoc.Save(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"noduri.xml");

			// The file path is set before the varxml flag, so the movie finds it when the flag
			// changes.
			this.axShockwaveFlash1.SetVariable("_root.temp", Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"noduri.xml");
			this.axShockwaveFlash1.SetVariable("_root.varxml", "gata");

		}

		/// <summary>
		/// Shows the selected group's points on the current map. Each line stores its own map name
		/// in column 1 and its pixel position on that map in columns 3 and 4. The position is
		/// converted to latitude/longitude and re-projected onto oras. The check is on cbx_harta,
		/// but oras picks the target map.
		/// </summary>
		private void xpButton8_Click(object sender, System.EventArgs e)
		{
			if(lst_grup.SelectedItems.Count<1)
			{
				MessageBox.Show("Nu ati selectat nici un grup pentru a fi vizualizat");
				return;
			}
			if(lst_tip.CheckedItems.Count<1)
			{
				MessageBox.Show("Nu ati bifat nici un tip de punct pentru a fi vizualizat");
				return;
			}
			if(cbx_harta.Text.Length<1)
			{
				MessageBox.Show("Nu ati ales nici o harta");
				return;
			}
			string tip_s =";";
			for(int i=0;i<lst_tip.Items.Count;i++)
				if (lst_tip.Items[i].Checked)
					tip_s = tip_s + lst_tip.Items[i].SubItems[0].Text+";";

			xmldoc = new XmlDocument();
			xmlnode = xmldoc.CreateNode(XmlNodeType.XmlDeclaration,"","");
			xmldoc.AppendChild(xmlnode);
			date = xmldoc.CreateElement("","Data","");
			xmldoc.AppendChild(date);
			firme =xmldoc.CreateElement("","Firme","");
			date.AppendChild(firme);
			StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"+Path.DirectorySeparatorChar+lst_grup.SelectedItems[0].SubItems[0].Text+".txt");
			string s;
			int lineNr = 0;
			string[] linie;
			bool ok;
			while((s= sr.ReadLine())!=null)
			{
				lineNr ++;
				linie = s.Split('\t');
				if(linie.Length<9)
				{
					MessageBox.Show("Linia "+lineNr.ToString()+" din grupul "+lst_grup.SelectedItems[0].SubItems[0].Text+ " este prost formatata. Pana la remedierea acestui fapt nu pot fi vizualizati clientii grupului. Daca nu puteti remedia acest fapt apelati la furnizorul soft-ului");
				}
				ok = false;
				string x ="";
				string y="";
				// Source map pixels → {latitude, longitude}. An unknown source map gives {0,0}.
				double[] lat = latlon_from_xy(double.Parse(linie[3]),double.Parse(linie[4]),linie[1]);
				double[] xy = xy_from_latlon(oras,lat[0],lat[1]);
				if(xy[0]>=-76800 && xy[0]<=76800 && xy[1]>=-76800 && xy[1]<=76800)
				{
					x = Math.Round(xy[0]).ToString();
					y = Math.Round(xy[1]).ToString();
					ok = true;
				}
				
				if( ok && tip_s.IndexOf(";"+linie[8]+";")>=0)
				{
					string tip1 = "001";
					for(int i=0;i<lst_tip.Items.Count;i++)
					{
						if(lst_tip.Items[i].SubItems[0].Text ==linie[8])
						{
							tip1 = lst_tip.Items[i].SubItems[1].Text;
							break;
						}
					}
					firm = xmldoc.CreateElement("","Firma"+tip1,"");
					firme.AppendChild(firm);
					elemente =xmldoc.CreateElement("","X","");
					xmltext = xmldoc.CreateTextNode(x);
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Y","");
					xmltext = xmldoc.CreateTextNode(y);
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Adresa","");
					xmltext = xmldoc.CreateTextNode(linie[2]+";;4;");
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Nume","");
					xmltext = xmldoc.CreateTextNode(linie[0]);
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Tip","");
					xmltext = xmldoc.CreateTextNode("Sediu central");
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Telefon","");
					xmltext = xmldoc.CreateTextNode("d="+linie[5]+";t="+linie[6]);
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Id","");
					xmltext = xmldoc.CreateTextNode("1");
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Sigla","");
					xmltext = xmldoc.CreateTextNode("1");
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","WWW","");
					xmltext = xmldoc.CreateTextNode("ff");
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
				
				}
			}
			sr.Close();
			xmldoc.Save(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"noduri.xml");

			this.axShockwaveFlash1.SetVariable("_root.temp", Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"noduri.xml");
			this.axShockwaveFlash1.SetVariable("_root.varxml", "gata");
		}

		/// <summary>
		/// Ticks or clears every point type at once.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
				for(int i=0; i<lst_tip.Items.Count; i++)
					lst_tip.Items[i].Checked = checkBox1.Checked;
		}

		/// <summary>
		/// Like xpButton8_Click, but for a program file in points/programe. Columns 3 and 4 are
		/// already latitude and longitude in arc-seconds, so they go straight to xy_from_latlon.
		/// </summary>
		private void xpButton9_Click(object sender, System.EventArgs e)
		{
			if(lst_prog.SelectedItems.Count<1)
			{
				MessageBox.Show("Nu ati selectat nici un program pentru a fi vizualizat");
				return;
			}
			if(lst_tip.CheckedItems.Count<1)
			{
				MessageBox.Show("Nu ati bifat nici un tip de punct pentru a fi vizualizat");
				return;
			}
			if(cbx_harta.Text.Length<1)
			{
				MessageBox.Show("Nu ati ales nici o harta");
				return;
			}
			string tip_s =";";
			for(int i=0;i<lst_tip.Items.Count;i++)
				if (lst_tip.Items[i].Checked)
					tip_s = tip_s + lst_tip.Items[i].SubItems[0].Text+";";

			xmldoc = new XmlDocument();
			xmlnode = xmldoc.CreateNode(XmlNodeType.XmlDeclaration,"","");
			xmldoc.AppendChild(xmlnode);
			date = xmldoc.CreateElement("","Data","");
			xmldoc.AppendChild(date);
			firme =xmldoc.CreateElement("","Firme","");
			date.AppendChild(firme);
			StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"+Path.DirectorySeparatorChar+"programe"+Path.DirectorySeparatorChar+lst_prog.SelectedItems[0].SubItems[0].Text+".txt");
			string s;
			int lineNr = 0;
			string[] linie;
			bool ok;
			while((s= sr.ReadLine())!=null)
			{
				lineNr ++;
				linie = s.Split('\t');
				if(linie.Length<9)
				{
					MessageBox.Show("Linia "+lineNr.ToString()+" din grupul "+lst_prog.SelectedItems[0].SubItems[0].Text+ " este prost formatata. Pana la remedierea acestui fapt nu pot fi vizualizati clientii grupului. Daca nu puteti remedia acest fapt apelati la furnizorul soft-ului");
				}
				ok = false;
				string x ="";
				string y="";
				double[] xy = xy_from_latlon(oras,double.Parse(linie[3]),double.Parse(linie[4]));
				if(xy[0]>=-76800 && xy[0]<=76800 && xy[1]>=-76800 && xy[1]<=76800)
				{
					x = Math.Round(xy[0]).ToString();
					y = Math.Round(xy[1]).ToString();
					ok = true;
				}
				
				if( ok && tip_s.IndexOf(";"+linie[8]+";")>=0)
				{
					string tip1 = "001";
					for(int i=0;i<lst_tip.Items.Count;i++)
					{
						if(lst_tip.Items[i].SubItems[0].Text ==linie[8])
						{
							tip1 = lst_tip.Items[i].SubItems[1].Text;
							break;
						}
					}
					firm = xmldoc.CreateElement("","Firma"+tip1,"");
					firme.AppendChild(firm);
					elemente =xmldoc.CreateElement("","X","");
					xmltext = xmldoc.CreateTextNode(x);
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Y","");
					xmltext = xmldoc.CreateTextNode(y);
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Adresa","");
					xmltext = xmldoc.CreateTextNode(linie[2]+";;4;");
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Nume","");
					xmltext = xmldoc.CreateTextNode(linie[0]);
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Tip","");
					xmltext = xmldoc.CreateTextNode("Sediu central");
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Telefon","");
					xmltext = xmldoc.CreateTextNode("d="+linie[5]+";t="+linie[6]);
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Id","");
					xmltext = xmldoc.CreateTextNode("1");
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","Sigla","");
					xmltext = xmldoc.CreateTextNode("1");
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
					elemente =xmldoc.CreateElement("","WWW","");
					xmltext = xmldoc.CreateTextNode("ff");
					elemente.AppendChild(xmltext);
					firm.AppendChild(elemente);
				
				}
			}
			sr.Close();
			xmldoc.Save(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"noduri.xml");

			this.axShockwaveFlash1.SetVariable("_root.temp", Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"noduri.xml");
			this.axShockwaveFlash1.SetVariable("_root.varxml", "gata");
		}

		/// <summary>
		/// Reads the company name from the first line of firma.txt, taking the text after the first
		/// tab: "id&lt;TAB&gt;name" gives "name", and a line without a tab is kept whole. It then
		/// opens geof_centrale without blocking. Any exception is caught and ignored, so a failure
		/// shows nothing.
		/// </summary>
		private void xpButton10_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"firma.txt"))
				{
					StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"firma.txt");
					string s;
					if((s= sr.ReadLine())!=null)
						firma = s.Substring(s.IndexOf('\t')+1);
					sr.Close();
					
				}
				geof_centrale x = new geof_centrale(upsloggeofpuncte,firma);
				x.Show();
			}
			catch{}


		}

		/// <summary>
		/// Opens the new-geofence dialog modally, passing this form so the dialog can reach it.
		/// </summary>
		private void xpButton11_Click(object sender, System.EventArgs e)
		{
			newgeof x = new newgeof(this);
			x.ShowDialog();
		
		}

		/// <summary>
		/// Opens the rename dialog with the selected geofence name as the old name.
		/// </summary>
		private void xpButton12_Click(object sender, System.EventArgs e)
		{
			rengeof x = new rengeof(this);
			x.oldnume.Text = cbx_geof.Text;
			x.ShowDialog();
		}

		/// <summary>
		/// Opens the googlezone window on a fixed page. Its geofence list is filled from goog/geof
		/// (the folder is created if missing), and its car list is copied from this form.
		/// </summary>
		private void xpButton13_Click(object sender, System.EventArgs e)
		{
			string strURL = "http://www.geodemo.example/demo/geozone.html";
			googlezone tstw1 = new @SELNODEX.googlezone(strURL,this);
			if(Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof"))
			{
				string[] fisiere = Directory.GetFiles(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof");
				for(int i=0;i<fisiere.Length;i++)
				{
					// Both .txt and .lnl names are added, with the folder and the 4-character
					// extension stripped.
					if(fisiere[i].Substring(fisiere[i].Length-4)==".txt" ||fisiere[i].Substring(fisiere[i].Length-4)==".lnl")
						tstw1.cbx_geof.Items.Add(fisiere[i].Substring(fisiere[i].LastIndexOf(Path.DirectorySeparatorChar)+1,fisiere[i].Length-fisiere[i].LastIndexOf(Path.DirectorySeparatorChar)-5));
				}
			}
			else
			{
				Directory.CreateDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof");
			}
			for(int i=0;i<cbx_masina.Items.Count;i++)
				tstw1.cbx_masina.Items.Add(cbx_masina.Items[i].ToString());
			tstw1.ShowDialog();
		}

		/// <summary>
		/// Opens the help window on a fixed page without blocking, with its two buttons hidden.
		/// </summary>
		private void xpButton14_Click(object sender, System.EventArgs e)
		{
			string strURL = "http://www.geodemo.example/demo/arii.html";
			help tstw1 = new @SELNODEX.help(strURL,null,null);
			tstw1.xpButton1.Visible = false;
			tstw1.xpButton2.Visible = false;
			tstw1.Show();
		}
	}
}
