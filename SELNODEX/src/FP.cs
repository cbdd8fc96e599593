/*
 * Builds the starting state of the FP form from text files and folders under the working
 * directory, and fills its combo boxes and list views from them. The constructor runs top to
 * bottom. Each required file or folder acts as a gate, and a missing one either closes the form
 * or, for the conflict files, stops the nested loading that follows it. harta.txt and factori.txt
 * are created with the same defaults as the fields when they are missing. The last step parses an
 * exported vehicle file into six sections, then derives each vehicle's sheet list through the
 * chain from subgroup to group to sheet before turning on ascending sorting. The fields indici,
 * ggdd and georeze are shared with the form's event handlers and with ProcessDirectory.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
namespace SELNODEX
{
	public partial class FP: System.Windows.Forms.Form
	{
		internal string afis="";
		/// <summary>
		/// The default here is the same value written to a new factori.txt. When that file exists,
		/// its first line replaces this value at construction.
		/// </summary>
		internal double factor_distanta=1.07;
		/// <summary>
		/// The leading and trailing ";" put every entry between two separators, the same shape as
		/// the per-vehicle lists built at the end of the constructor. This default is also written
		/// as the second line of a new harta.txt, and an existing file's second line replaces it.
		/// </summary>
		internal string zonele_desenate=";K-34-10;K-34-11;K-34-12;K-35-1;K-35-10;K-35-15;K-35-16;K-35-2;K-35-3;K-35-4;K-35-5;K-35-8;K-35-9;L-34-10;L-34-103;L-34-104;L-34-105;L-34-106;L-34-107;L-34-108;L-34-11;L-34-115;L-34-116;L-34-117;L-34-118;L-34-119;L-34-12;L-34-120;L-34-128;L-34-129;L-34-130;L-34-131;L-34-132;L-34-142;L-34-143;L-34-144;L-34-20;L-34-21;L-34-22;L-34-23;L-34-24;L-34-32;L-34-33;L-34-34;L-34-35;L-34-36;L-34-43;L-34-44;L-34-45;L-34-46;L-34-47;L-34-48;L-34-55;L-34-56;L-34-57;L-34-58;L-34-59;L-34-60;L-34-65;L-34-66;L-34-67;L-34-68;L-34-69;L-34-70;L-34-71;L-34-72;L-34-77;L-34-78;L-34-79;L-34-80;L-34-81;L-34-82;L-34-83;L-34-84;L-34-9;L-34-90;L-34-91;L-34-92;L-34-93;L-34-94;L-34-95;L-34-96;L-35-1;L-35-100;L-35-101;L-35-102;L-35-103;L-35-104;L-35-105;L-35-106;L-35-107;L-35-108;L-35-109;L-35-110;L-35-111;L-35-112;L-35-113;L-35-114;L-35-115;L-35-116;L-35-117;L-35-118;L-35-119;L-35-120;L-35-121;L-35-122;L-35-123;L-35-124;L-35-125;L-35-126;L-35-127;L-35-128;L-35-129;L-35-13;L-35-130;L-35-133;L-35-134;L-35-135;L-35-136;L-35-137;L-35-138;L-35-139;L-35-14;L-35-140;L-35-141;L-35-142;L-35-15;L-35-16;L-35-17;L-35-18;L-35-19;L-35-2;L-35-20;L-35-25;L-35-26;L-35-27;L-35-28;L-35-29;L-35-3;L-35-30;L-35-31;L-35-32;L-35-33;L-35-37;L-35-38;L-35-39;L-35-4;L-35-40;L-35-41;L-35-42;L-35-43;L-35-44;L-35-45;L-35-49;L-35-5;L-35-50;L-35-51;L-35-52;L-35-53;L-35-54;L-35-55;L-35-56;L-35-57;L-35-6;L-35-61;L-35-62;L-35-63;L-35-64;L-35-65;L-35-66;L-35-67;L-35-68;L-35-69;L-35-7;L-35-73;L-35-74;L-35-75;L-35-76;L-35-77;L-35-78;L-35-79;L-35-80;L-35-81;L-35-85;L-35-86;L-35-87;L-35-88;L-35-89;L-35-90;L-35-91;L-35-92;L-35-93;L-35-94;L-35-95;L-35-96;L-35-97;L-35-98;L-35-99;M-34-142;M-34-143;M-34-144;M-35-137;M-35-138;M-35-139;";
		/// <summary>
		/// Subtracted, together with abaterey, from the cursor position when the tooltip panel
		/// helpmic is placed, so both offsets shift every tip drawn by the mouse-down handlers.
		/// </summary>
		internal int abaterex=-7;
		internal int abaterey=21;
		/// <summary>
		/// One of the four values the tip handlers switch on ("romana", "engleza", "franceza",
		/// "germana"). The tip text is chosen from this string, not from a numeric index.
		/// </summary>
		internal string limbaj="romana";
		internal int index_limbaj=0;
		private bool facut=false;
		/// <summary>
		/// Filled in the constructor with twelve month abbreviations in calendar order, so index 0
		/// is the first month and index 11 the last.
		/// </summary>
		internal string[] luna=null;
		/// <summary>
		/// Stays null until cars.txt has been parsed successfully. If the constructor returns early
		/// or the file holds a message instead of data, it is never assigned.
		/// </summary>
		internal string[] ggdd=null;
		// Both fields are filled by ProcessDirectory as ';'-joined lists and must be cleared by
		// the caller before a new scan, because the method only appends.
		internal string georezeh="";
		internal string georeze="";

		/// <summary>
		/// Holds the constructor's argument unchanged.
		/// </summary>
		internal string server="";
		internal string firma="";
		internal string upsloggeofpuncte="";
		internal Bitmap[] bitmape=null;
		internal double abatere_limita=3;
		internal double stationare_limita=120;
		private string foaieparc="";

		/// <summary>
		/// Empty means no listView2 rows are mirrored in smK_EditListView1. Otherwise it holds
		/// '~'-joined row numbers such as "0~3~5", rebuilt after every delete.
		/// </summary>
		internal string indici="";

		/// <summary>
		/// Replaced by the first line of harta.txt when that file exists. A newly written harta.txt
		/// starts with this same name.
		/// </summary>
		internal string zonazoster="Romania";
		/// <summary>
		/// Builds every list and combo box of the screen from files under the current working
		/// directory, so the form depends on the process being started from the application folder.
		/// Each missing required folder or file shows a message, calls Close and ends construction
		/// there.
		/// </summary>
		public FP(string server)
		{
			this.server=server;
			// The array is allocated with exactly 12 slots before InitializeComponent, so it is
			// ready even if an early return closes the form.
			luna=new string[12];
			luna[0]="Ian";
			luna[1]="Feb";
			luna[2]="Mar";
			luna[3]="Apr";
			luna[4]="Mai";
			luna[5]="Iun";
			luna[6]="Iul";
			luna[7]="Aug";
			luna[8]="Sep";
			luna[9]="Oct";
			luna[10]="Nov";
			luna[11]="Dec";

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Each row pairs a day name with its number, from 1 for Monday to 7 for Sunday. This
			// numbering differs from DayOfWeek, where Sunday is 0. The four day lists below get
			// identical rows.
			this.lst_zile_p.Items.Add(new ListViewItem(new string[]{"Monday","1"}));
			this.lst_zile_p.Items.Add(new ListViewItem(new string[]{"Tuesday","2"}));
			this.lst_zile_p.Items.Add(new ListViewItem(new string[]{"Wednesday","3"}));
			this.lst_zile_p.Items.Add(new ListViewItem(new string[]{"Thursday","4"}));
			this.lst_zile_p.Items.Add(new ListViewItem(new string[]{"Friday","5"}));
			this.lst_zile_p.Items.Add(new ListViewItem(new string[]{"Saturday","6"}));
			this.lst_zile_p.Items.Add(new ListViewItem(new string[]{"Sunday","7"}));

			this.lst_zile_io.Items.Add(new ListViewItem(new string[]{"Monday","1"}));
			this.lst_zile_io.Items.Add(new ListViewItem(new string[]{"Tuesday","2"}));
			this.lst_zile_io.Items.Add(new ListViewItem(new string[]{"Wednesday","3"}));
			this.lst_zile_io.Items.Add(new ListViewItem(new string[]{"Thursday","4"}));
			this.lst_zile_io.Items.Add(new ListViewItem(new string[]{"Friday","5"}));
			this.lst_zile_io.Items.Add(new ListViewItem(new string[]{"Saturday","6"}));
			this.lst_zile_io.Items.Add(new ListViewItem(new string[]{"Sunday","7"}));

			this.lst_zile_g.Items.Add(new ListViewItem(new string[]{"Monday","1"}));
			this.lst_zile_g.Items.Add(new ListViewItem(new string[]{"Tuesday","2"}));
			this.lst_zile_g.Items.Add(new ListViewItem(new string[]{"Wednesday","3"}));
			this.lst_zile_g.Items.Add(new ListViewItem(new string[]{"Thursday","4"}));
			this.lst_zile_g.Items.Add(new ListViewItem(new string[]{"Friday","5"}));
			this.lst_zile_g.Items.Add(new ListViewItem(new string[]{"Saturday","6"}));
			this.lst_zile_g.Items.Add(new ListViewItem(new string[]{"Sunday","7"}));

			this.lst_zilez.Items.Add(new ListViewItem(new string[]{"Monday","1"}));
			this.lst_zilez.Items.Add(new ListViewItem(new string[]{"Tuesday","2"}));
			this.lst_zilez.Items.Add(new ListViewItem(new string[]{"Wednesday","3"}));
			this.lst_zilez.Items.Add(new ListViewItem(new string[]{"Thursday","4"}));
			this.lst_zilez.Items.Add(new ListViewItem(new string[]{"Friday","5"}));
			this.lst_zilez.Items.Add(new ListViewItem(new string[]{"Saturday","6"}));
			this.lst_zilez.Items.Add(new ListViewItem(new string[]{"Sunday","7"}));


			setlanguage(0,"","");
			// harta.txt holds the zone name on line 1 and the ";"-delimited sheet list on line 2.
			// A new file is written with the same defaults as the fields, so first and later runs
			// start alike.
			if(!File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"harta.txt")) 
			{
				// File.CreateText creates the file, and the two lines are separated by "\r\n" with
				// nothing after the sheet list. Because of that, the reader below gets exactly two
				// lines back on the next run.
				using(StreamWriter writer=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"harta.txt")) 
				{
					writer.Write("Romania\r\n;K-34-10;K-34-11;K-34-12;K-35-1;K-35-10;K-35-15;K-35-16;K-35-2;K-35-3;K-35-4;K-35-5;K-35-8;K-35-9;L-34-10;L-34-103;L-34-104;L-34-105;L-34-106;L-34-107;L-34-108;L-34-11;L-34-115;L-34-116;L-34-117;L-34-118;L-34-119;L-34-12;L-34-120;L-34-128;L-34-129;L-34-130;L-34-131;L-34-132;L-34-142;L-34-143;L-34-144;L-34-20;L-34-21;L-34-22;L-34-23;L-34-24;L-34-32;L-34-33;L-34-34;L-34-35;L-34-36;L-34-43;L-34-44;L-34-45;L-34-46;L-34-47;L-34-48;L-34-55;L-34-56;L-34-57;L-34-58;L-34-59;L-34-60;L-34-65;L-34-66;L-34-67;L-34-68;L-34-69;L-34-70;L-34-71;L-34-72;L-34-77;L-34-78;L-34-79;L-34-80;L-34-81;L-34-82;L-34-83;L-34-84;L-34-9;L-34-90;L-34-91;L-34-92;L-34-93;L-34-94;L-34-95;L-34-96;L-35-1;L-35-100;L-35-101;L-35-102;L-35-103;L-35-104;L-35-105;L-35-106;L-35-107;L-35-108;L-35-109;L-35-110;L-35-111;L-35-112;L-35-113;L-35-114;L-35-115;L-35-116;L-35-117;L-35-118;L-35-119;L-35-120;L-35-121;L-35-122;L-35-123;L-35-124;L-35-125;L-35-126;L-35-127;L-35-128;L-35-129;L-35-13;L-35-130;L-35-133;L-35-134;L-35-135;L-35-136;L-35-137;L-35-138;L-35-139;L-35-14;L-35-140;L-35-141;L-35-142;L-35-15;L-35-16;L-35-17;L-35-18;L-35-19;L-35-2;L-35-20;L-35-25;L-35-26;L-35-27;L-35-28;L-35-29;L-35-3;L-35-30;L-35-31;L-35-32;L-35-33;L-35-37;L-35-38;L-35-39;L-35-4;L-35-40;L-35-41;L-35-42;L-35-43;L-35-44;L-35-45;L-35-49;L-35-5;L-35-50;L-35-51;L-35-52;L-35-53;L-35-54;L-35-55;L-35-56;L-35-57;L-35-6;L-35-61;L-35-62;L-35-63;L-35-64;L-35-65;L-35-66;L-35-67;L-35-68;L-35-69;L-35-7;L-35-73;L-35-74;L-35-75;L-35-76;L-35-77;L-35-78;L-35-79;L-35-80;L-35-81;L-35-85;L-35-86;L-35-87;L-35-88;L-35-89;L-35-90;L-35-91;L-35-92;L-35-93;L-35-94;L-35-95;L-35-96;L-35-97;L-35-98;L-35-99;M-34-142;M-34-143;M-34-144;M-35-137;M-35-138;M-35-139;");
					writer.Flush();
					writer.Close();
				}
			} else {
				StreamReader reader2 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"harta.txt");
				string input2=null;
				// A missing second line leaves the built-in sheet list in place.
				if ((input2 = reader2.ReadLine()) != null) {
					try{
						// Any first line, even an empty one, replaces the default zone name.
						zonazoster=input2;
					}catch{}
				}
				// This second ReadLine returns the sheet list. If the file has only one line, it
				// returns null and zonele_desenate keeps its initializer.
				if ((input2 = reader2.ReadLine()) != null) {
					try{
						zonele_desenate=input2;
					}catch{}
				}
				reader2.Close();
			}


			if(!File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"factori.txt")) 
			{
				// When the file is written, this run keeps the field's initializer. The file
				// matters only on later runs, and it holds the same text, so the result is the
				// same.
				using(StreamWriter writer=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"factori.txt")) 
				{
					writer.Write("1.07");
					writer.Flush();
					writer.Close();
				}
			} else {
				StreamReader reader2 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"factori.txt");
				string input2=null;
				// Only the first line is read, so any further lines in factori.txt have no effect.
				if ((input2 = reader2.ReadLine()) != null) {
					try{
						// The invariant culture means "1.07" parses with a dot whatever the
						// regional settings are. An unparsable value is ignored and the default
						// 1.07 is kept.
						factor_distanta=double.Parse(input2,CultureInfo.InvariantCulture);
					}catch{}
				}
				reader2.Close();
			}

			// The current time is read once, so all four pickers share the same date. The default
			// window runs from 08:00 to 17:00 for both the h_from1/h_to1 pair and the
			// h_from2/h_to2 pair.
			DateTime azi=System.DateTime.Now;
			this.h_from1.Value=new DateTime(azi.Year,azi.Month,azi.Day,8,0,0);
			this.h_from2.Value=new DateTime(azi.Year,azi.Month,azi.Day,8,0,0);
			this.h_to1.Value=new DateTime(azi.Year,azi.Month,azi.Day,17,0,0);
			this.h_to2.Value=new DateTime(azi.Year,azi.Month,azi.Day,17,0,0);

			// Iterating backwards keeps indexes valid while pages are removed. The second check
			// reads TabPages[i] again after a possible removal, so at index Count it would point
			// past the end.
			for(int i=this.tbpControl.TabPages.Count-1;i>=0;i--) 
			{
				if (this.tbpControl.TabPages[i].Text=="Template")
				{
					this.tbpControl.TabPages.RemoveAt(i);
				}
				if (this.tbpControl.TabPages[i].Text=="Tracking sheets")
				{
					this.tbpControl.TabPages.RemoveAt(i);
				}
			}

			// Sorting starts as None here so that items added below are not re-sorted on every
			// insert. The managers are rebuilt with Ascending at the end, and only when the
			// vehicle data loaded.
			this.poi_sortMgr1=new ListViewSortManager(this.allpoints,new Type[]{typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort )},0,SortOrder.None);
			this.poi_sortMgr2=new ListViewSortManager(this.allpoints_p,new Type[]{typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort )},0,SortOrder.None);
			this.m_sortMgr13=new ListViewSortManager(this.lstPuncte,new Type[]{typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort )},0,SortOrder.None);
			this.m_sortMgr14=new ListViewSortManager(this.lstPuncte_io,new Type[]{typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort )},0,SortOrder.None);
			this.m_sortMgr15=new ListViewSortManager(this.lstZone,new Type[]{typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort )},0,SortOrder.None);
			this.m_sortMgr16=new ListViewSortManager(this.lstZone_io,new Type[]{typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort )},0,SortOrder.None);

			// In tip_raport_SelectedIndexChanged, index 0 maps to tabPage9, so the report picker
			// starts on the first report page.
			tip_raport.SelectedIndex=0;

			// The four folders checked from here on are required in this order. Lists filled
			// before a failing check keep their items, but the form is closed.
			if(Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"sabloane")) 
			{
				DirectoryInfo dirlist=new DirectoryInfo(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"sabloane");
				// The "*.txt" pattern uses a three-character extension, so under the usual Windows
				// matching it can also return names such as "x.txtb". Each name is then cut at its
				// last dot, so that file would show as "x".
				FileInfo[] files=dirlist.GetFiles("*.txt");
				foreach(FileInfo file in files)
				{
					// The extension is cut at the last ".", so "a.b.txt" shows as "a.b".
					this.cbxSablon1.Items.Add(file.Name.Substring(0,file.Name.LastIndexOf(".")));
					// Both combos get the same entries in the same order, so a template index
					// means the same file in either one.
					this.cbxSablon2.Items.Add(file.Name.Substring(0,file.Name.LastIndexOf(".")));
				}
			} else {
				MessageBox.Show("Directorul sabloane fost mutat din directorul aplicatiei sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti face foi de parcurs");
				this.Close();
				return;
			}
			// The schedule templates go to both sabaloc and oraloc. A missing folder closes the
			// form, which blocks every later load even though only schedules depend on it.
			if(Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"orare"+Path.DirectorySeparatorChar+"sabloane")) 
			{
				DirectoryInfo dirlist=new DirectoryInfo(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"orare"+Path.DirectorySeparatorChar+"sabloane");
				FileInfo[] files=dirlist.GetFiles("*.txt");
				foreach(FileInfo file in files)
				{
					this.sabaloc.Items.Add(file.Name.Substring(0,file.Name.LastIndexOf(".")));
					this.oraloc.Items.Add(file.Name.Substring(0,file.Name.LastIndexOf(".")));
				}
			} else {
				MessageBox.Show("Directorul orare/sabloane fost mutat din directorul aplicatiei sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti face orare");
				this.Close();
				return;
			}
			// Sets of points need both sabloane/points (templates) and points (definitions).
			// Either folder missing closes the form with a message about point sets.
			if(Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"sabloane"+Path.DirectorySeparatorChar+"points")) 
			{
				DirectoryInfo dirlist=new DirectoryInfo(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"sabloane"+Path.DirectorySeparatorChar+"points");
				FileInfo[] files=dirlist.GetFiles("*.txt");
				foreach(FileInfo file in files)
				{
					this.temp_cbx_point.Items.Add(file.Name.Substring(0,file.Name.LastIndexOf(".")));
				}
			} else {
				MessageBox.Show("Directorul sabloane/points a fost mutat din directorul aplicatiei sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti face multimi de puncte");
				this.Close();
				return;
			}
			if(Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points")) 
			{
				DirectoryInfo dirlist=new DirectoryInfo(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points");
				FileInfo[] files=dirlist.GetFiles("*.txt");
				foreach(FileInfo file in files)
				{
					// def_cbx_points and points_group list the same definitions, in the same
					// order.
					this.def_cbx_points.Items.Add(file.Name.Substring(0,file.Name.LastIndexOf(".")));
					this.points_group.Items.Add(file.Name.Substring(0,file.Name.LastIndexOf(".")));
				}
			} else {
				MessageBox.Show("Directorul points a fost mutat din directorul aplicatiei sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti face multimi de puncte");
				this.Close();
				return;
			}
			// goog/grupuri is required, while goog/geof further down is created when missing.
			if(Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"grupuri")) 
			{
				DirectoryInfo dirlist=new DirectoryInfo(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"grupuri");
				FileInfo[] files=dirlist.GetFiles("*.txt");
				foreach(FileInfo file in files)
				{
					this.grupuri_geof.Items.Add(file.Name.Substring(0,file.Name.LastIndexOf(".")));
				}
			} else {
				MessageBox.Show("Directorul goog/grupuri a fost mutat din directorul aplicatiei sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti face multimi de puncte");
				this.Close();
				return;
			}
			if(Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"sabloane"+Path.DirectorySeparatorChar+"programs")) 
			{
				DirectoryInfo dirlist=new DirectoryInfo(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"sabloane"+Path.DirectorySeparatorChar+"programs");
				FileInfo[] files=dirlist.GetFiles("*.txt");
				foreach(FileInfo file in files)
				{
					this.temp_cbx_prog.Items.Add(file.Name.Substring(0,file.Name.LastIndexOf(".")));
				}
			} else {
				// Program template folders are created when missing instead of closing the form,
				// because an empty list is acceptable here.
				Directory.CreateDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"sabloane"+Path.DirectorySeparatorChar+"programs");
			}
			// Unlike the other template folders, a missing sabloane/fp is neither reported nor
			// created, so temp_cbx_tfp just stays empty.
			if(Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"sabloane"+Path.DirectorySeparatorChar+"fp")) 
			{
				DirectoryInfo dirlist=new DirectoryInfo(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"sabloane"+Path.DirectorySeparatorChar+"fp");
				FileInfo[] files=dirlist.GetFiles("*.txt");
				foreach(FileInfo file in files)
				{
					this.temp_cbx_tfp.Items.Add(file.Name.Substring(0,file.Name.LastIndexOf(".")));
				}
			}
			// These two combos are cleared first, so their contents come only from
			// points/programe. When the folder has to be created, both remain empty.
			this.def_cbx_progs.Items.Clear();
			this.progs_group.Items.Clear();
			if(Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"+Path.DirectorySeparatorChar+"programe")) 
			{
				DirectoryInfo dirlist=new DirectoryInfo(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"+Path.DirectorySeparatorChar+"programe");
				FileInfo[] files=dirlist.GetFiles("*.txt");
				foreach(FileInfo file in files)
				{
					this.def_cbx_progs.Items.Add(file.Name.Substring(0,file.Name.LastIndexOf(".")));
					this.progs_group.Items.Add(file.Name.Substring(0,file.Name.LastIndexOf(".")));
				}
			} else {
				Directory.CreateDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"+Path.DirectorySeparatorChar+"programe");
			}

			// The vehicle combos are emptied before masini.txt is read, so each entry comes from
			// the file exactly once.
			this.cbxMasina.Items.Clear();
			this.cmb_masfoi.Items.Clear();
			this.cbx_masini_p.Items.Clear();
			this.cbx_masini_z.Items.Clear();
			this.cbx_masini_io.Items.Clear();
			this.cbx_masini_g.Items.Clear();
			this.listView1.cmbBoxMasina.Items.Clear();
			this.smK_EditListView1.cmbBoxMasina.Items.Clear();
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"masini.txt")) 
			{
				StreamReader reader2 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"masini.txt");
				string input2=null;
				// Each line is taken verbatim as one vehicle, including blank lines, and the same
				// text goes into all eight vehicle combos.
				while ((input2 = reader2.ReadLine()) != null) {
					this.cbxMasina.Items.Add(input2);
					this.cmb_masfoi.Items.Add(input2);
					this.cbx_masini_p.Items.Add(input2);
					this.cbx_masini_z.Items.Add(input2);
					this.cbx_masini_io.Items.Add(input2);
					this.cbx_masini_g.Items.Add(input2);
					this.listView1.cmbBoxMasina.Items.Add(input2);
					this.smK_EditListView1.cmbBoxMasina.Items.Add(input2);
				}
				reader2.Close();
				// "Toate", "Toti" and "Nealocat" are appended after the file entries, so they
				// always come last and never collide in position with real items.
				this.cbxMasina.Items.Add("Toate");this.cbxMasina.Text="Toate";
				// The two edit list views get "Nealocat" as their last choice instead of "Toate",
				// so a row can be left without a vehicle.
				this.listView1.cmbBoxMasina.Items.Add("Nealocat");
				this.smK_EditListView1.cmbBoxMasina.Items.Add("Nealocat");
			} else {
				MessageBox.Show("Fisierul masini.txt fost mutat din directorul aplicatiei sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti face foi de parcurs");
				this.Close();
				return;
			}

			this.cbxSofer.Items.Clear();
			this.cbx_soferi_p.Items.Clear();
			this.cbx_soferi_z.Items.Clear();
			this.cbx_soferi_io.Items.Clear();
			this.cbx_soferi_g.Items.Clear();
			this.listView1.cmbBoxSofer.Items.Clear();
			this.smK_EditListView1.cmbBoxSofer.Items.Clear();
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"soferi.txt")) 
			{
				StreamReader reader2 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"soferi.txt");
				string input2=null;
				while ((input2 = reader2.ReadLine()) != null) {
					// Each driver line needs three tab-separated fields (name, first name, ID card);
					// the combos show the first two joined by a space.
					string[] valori=input2.Split(new char[]{'\t'});
					// The same "field0 field1" label goes into 17 numbered driver combos and five
					// more driver combos. Only the drivers list view keeps the three fields in
					// separate columns.
					driver1.Items.Add(valori[0]+" "+valori[1]);
					driver2.Items.Add(valori[0]+" "+valori[1]);
					driver3.Items.Add(valori[0]+" "+valori[1]);
					driver4.Items.Add(valori[0]+" "+valori[1]);
					driver5.Items.Add(valori[0]+" "+valori[1]);
					driver6.Items.Add(valori[0]+" "+valori[1]);
					driver7.Items.Add(valori[0]+" "+valori[1]);
					driver8.Items.Add(valori[0]+" "+valori[1]);
					driver9.Items.Add(valori[0]+" "+valori[1]);
					driver10.Items.Add(valori[0]+" "+valori[1]);
					driver11.Items.Add(valori[0]+" "+valori[1]);
					driver12.Items.Add(valori[0]+" "+valori[1]);
					driver13.Items.Add(valori[0]+" "+valori[1]);
					driver14.Items.Add(valori[0]+" "+valori[1]);
					driver15.Items.Add(valori[0]+" "+valori[1]);
					driver16.Items.Add(valori[0]+" "+valori[1]);
					driver17.Items.Add(valori[0]+" "+valori[1]);
					this.cbxSofer.Items.Add(valori[0]+" "+valori[1]);
					this.cbx_soferi_p.Items.Add(valori[0]+" "+valori[1]);
					this.cbx_soferi_z.Items.Add(valori[0]+" "+valori[1]);
					this.cbx_soferi_io.Items.Add(valori[0]+" "+valori[1]);
					this.cbx_soferi_g.Items.Add(valori[0]+" "+valori[1]);
					this.listView1.cmbBoxSofer.Items.Add(valori[0]+" "+valori[1]);
					this.smK_EditListView1.cmbBoxSofer.Items.Add(valori[0]+" "+valori[1]);
					// A line with fewer than three tab-separated fields throws at valori[2] here,
					// after its label has already been added to every combo above.
					this.drivers.Items.Add(new ListViewItem(new string[]{valori[0],valori[1],valori[2]}));
				}
				reader2.Close();
				// "Toti" is appended only to cbxSofer and the 17 numbered driver combos, and each
				// of them is preset to it. The cbx_soferi_* combos get no such entry.
				this.cbxSofer.Items.Add("Toti");
				this.driver1.Items.Add("Toti");
				this.driver2.Items.Add("Toti");
				this.driver3.Items.Add("Toti");
				this.driver4.Items.Add("Toti");
				this.driver5.Items.Add("Toti");
				this.driver6.Items.Add("Toti");
				this.driver7.Items.Add("Toti");
				this.driver8.Items.Add("Toti");
				this.driver9.Items.Add("Toti");
				this.driver10.Items.Add("Toti");
				this.driver11.Items.Add("Toti");
				this.driver12.Items.Add("Toti");
				this.driver13.Items.Add("Toti");
				this.driver14.Items.Add("Toti");
				this.driver15.Items.Add("Toti");
				this.driver16.Items.Add("Toti");
				this.driver17.Items.Add("Toti");
				this.driver1.Text="Toti";
				this.driver2.Text="Toti";
				this.driver3.Text="Toti";
				this.driver4.Text="Toti";
				this.driver5.Text="Toti";
				this.driver6.Text="Toti";
				this.driver7.Text="Toti";
				this.driver8.Text="Toti";
				this.driver9.Text="Toti";
				this.driver10.Text="Toti";
				this.driver11.Text="Toti";
				this.driver12.Text="Toti";
				this.driver13.Text="Toti";
				this.driver14.Text="Toti";
				this.driver15.Text="Toti";
				this.driver16.Text="Toti";
				this.driver17.Text="Toti";
				this.cbxSofer.Text="Toti";
				this.listView1.cmbBoxSofer.Items.Add("Nealocat");
				this.smK_EditListView1.cmbBoxSofer.Items.Add("Nealocat");
			} else {
				MessageBox.Show("Fisierul soferi.txt fost mutat din directorul aplicatiei sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti face foi de parcurs");
				this.Close();
				return;
			}

			this.listView1.cmbBoxEveniment1.Items.Clear();this.listView1.cmbBoxEveniment2.Items.Clear();this.listView1.cmbBoxEveniment3.Items.Clear();this.smK_EditListView1.cmbBoxEveniment1.Items.Clear();this.smK_EditListView1.cmbBoxEveniment2.Items.Clear();this.smK_EditListView1.cmbBoxEveniment3.Items.Clear();
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"inputuri.txt")) 
			{
				StreamReader reader2 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"inputuri.txt");
				string input2=null;
				// Each input line becomes two choices in each of the six event combos, one ending
				// in " - DA" and one in " - NU". For example, a line "A\tB\tC" gives "A=B - DA"
				// and "A=B - NU".
				while ((input2 = reader2.ReadLine()) != null) {
					string[] valori=input2.Split(new char[]{'\t'});
					listView1.cmbBoxEveniment1.Items.Add(valori[0]+"="+valori[1]+" - DA");
					listView1.cmbBoxEveniment1.Items.Add(valori[0]+"="+valori[1]+" - NU");
					smK_EditListView1.cmbBoxEveniment1.Items.Add(valori[0]+"="+valori[1]+" - DA");
					smK_EditListView1.cmbBoxEveniment1.Items.Add(valori[0]+"="+valori[1]+" - NU");

					this.listView1.cmbBoxEveniment2.Items.Add(valori[0]+"="+valori[1]+" - DA");
					listView1.cmbBoxEveniment2.Items.Add(valori[0]+"="+valori[1]+" - NU");
					smK_EditListView1.cmbBoxEveniment2.Items.Add(valori[0]+"="+valori[1]+" - DA");
					smK_EditListView1.cmbBoxEveniment2.Items.Add(valori[0]+"="+valori[1]+" - NU");

					this.listView1.cmbBoxEveniment3.Items.Add(valori[0]+"="+valori[1]+" - DA");
					listView1.cmbBoxEveniment3.Items.Add(valori[0]+"="+valori[1]+" - NU");
					smK_EditListView1.cmbBoxEveniment3.Items.Add(valori[0]+"="+valori[1]+" - DA");
					smK_EditListView1.cmbBoxEveniment3.Items.Add(valori[0]+"="+valori[1]+" - NU");
				}
				reader2.Close();
				// "-" is added last to every event combo, after all the DA/NU pairs.
				this.listView1.cmbBoxEveniment1.Items.Add("-");smK_EditListView1.cmbBoxEveniment1.Items.Add("-");
				this.listView1.cmbBoxEveniment2.Items.Add("-");smK_EditListView1.cmbBoxEveniment2.Items.Add("-");
				this.listView1.cmbBoxEveniment3.Items.Add("-");smK_EditListView1.cmbBoxEveniment3.Items.Add("-");
			} else {
				MessageBox.Show("Fisierul inputuri.txt fost mutat din directorul aplicatiei sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti face foi de parcurs");
				this.Close();
				return;
			}

			this.cbxHarti.Items.Clear();this.listView1.cmbBoxHarta.Items.Clear();this.smK_EditListView1.cmbBoxHarta.Items.Clear();
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"harti.txt")) 
			{
				StreamReader reader2 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"harti.txt");
				string input2=null;
				// Each harti.txt line becomes one map choice in the filter combo and in both edit
				// list views. Only the filter combo also gets "Toate", which is also preselected
				// there.
				while ((input2 = reader2.ReadLine()) != null) {
					this.cbxHarti.Items.Add(input2);
					this.listView1.cmbBoxHarta.Items.Add(input2);
					this.smK_EditListView1.cmbBoxHarta.Items.Add(input2);
				}
				reader2.Close();
				this.cbxHarti.Items.Add("Toate");this.cbxHarti.Text="Toate";
			} else {
				MessageBox.Show("Fisierul harti.txt fost mutat din directorul aplicatiei sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti face foi de parcurs");
				this.Close();
				return;
			}
			// Only these three lists are cleared. ggeofs and lstZone_io are filled below without
			// clearing, which is fine because the constructor runs once.
			this.lstZone.Items.Clear();this.zonefoi.Items.Clear();this.geofs_group.Items.Clear();
			// georeze starts out empty, so the zone list built next holds only what this single
			// scan appends.
			ProcessDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing","tif","");
			// georeze is filled by ProcessDirectory as ";"-separated entries of "folder\tname".
			// Entries without a tab, including the empty piece after the last ";", are skipped by
			// the Length>1 check.
			foreach(string georez in georeze.Split(new char[]{';'}))
			{
				string[] valori=georez.Split(new char[]{'\t'});
				if(valori.Length>1){
					// A matching ".lnl" file next to the zone marks it as a line. Otherwise it is
					// treated as an area.
					string tipul="Area";if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+valori[0]+Path.DirectorySeparatorChar+valori[1]+".lnl")) tipul="Line";
					// The same zone goes to three list views, with its type in the third column
					// and an empty fourth column.
					this.lstZone.Items.Add(new ListViewItem(new string[]{valori[0],valori[1],tipul,""}));
					this.ggeofs.Items.Add(new ListViewItem(new string[]{valori[0],valori[1],tipul,""}));
					this.lstZone_io.Items.Add(new ListViewItem(new string[]{valori[0],valori[1],tipul,""}));
					// Combos use the "folder~name" form. For example, a zone "Z1" in folder "F"
					// becomes "F~Z1". The Google entries below follow the same form with "Google"
					// as the folder.
					this.zonefoi.Items.Add(valori[0]+"~"+valori[1]);
					this.geofs_group.Items.Add(valori[0]+"~"+valori[1]);
				}
			}
			if(Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof")) 
			{
				// Directory.GetFiles returns full paths, and the extension test is case-sensitive,
				// so a name ending in ".TXT" or ".LNL" is skipped.
				string[] itemi=Directory.GetFiles(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof");
				// Only names ending in ".txt" (Area) or ".lnl" (Line) are taken. The length minus
				// LastIndexOf minus 5 strips the separator and the four-character extension. For
				// example, "...\geof\abc.txt" gives "abc".
				for(int i=0;i<itemi.Length;i++) if (itemi[i].Substring(itemi[i].Length-4)==".txt" || itemi[i].Substring(itemi[i].Length-4)==".lnl")
					this.ggeofs.Items.Add(new ListViewItem(new string[]{"Google",itemi[i].Substring(itemi[i].LastIndexOf(Path.DirectorySeparatorChar)+1,itemi[i].Length-itemi[i].LastIndexOf(Path.DirectorySeparatorChar)-5),(itemi[i].Substring(itemi[i].Length-4)==".txt"?"Area":"Line"),""}));

			} else {
				Directory.CreateDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof");
			}

			// This pass repeats the directory scan for the group combo. The folder has just been
			// created if it was missing, so the else branch is reached only if creation failed
			// without an exception.
			if(Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof")) 
			{
				string[] itemi=Directory.GetFiles(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof");
				for(int i=0;i<itemi.Length;i++) if (itemi[i].Substring(itemi[i].Length-4)==".txt" || itemi[i].Substring(itemi[i].Length-4)==".lnl")
					this.geofs_group.Items.Add("Google~"+itemi[i].Substring(itemi[i].LastIndexOf(Path.DirectorySeparatorChar)+1,itemi[i].Length-itemi[i].LastIndexOf(Path.DirectorySeparatorChar)-5));
			} else {
				Directory.CreateDirectory(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof");
			}

			this.lb_sinteza_z.Items.Clear();
			// A missing zone.txt shows a message but keeps the form open. Because everything below
			// is nested, points, puncte.txt, io.txt and the vehicle data are then all left
			// unloaded.
			if(!File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zone.txt")){
				MessageBox.Show("Fisierul zone.txt din directorul conflicte a fost sters, mutat sau redenumit\r\nPana la remedierea situatiei nu puteti lucra cu conflicte de tip zona");
			}else{
				StreamReader read2=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zone.txt");
				string inp2=null;
				while ((inp2 = read2.ReadLine()) != null) {
					this.lb_sinteza_z.Items.Add(inp2);
				}
				read2.Close();
				// clienti.txt is read only when conflicte/zone.txt exists, and every line needs at
				// least 11 tab-separated fields because valori[10] is indexed.
				StreamReader reader2 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt");
				string input2=null;
				while ((input2 = reader2.ReadLine()) != null) {
					string[] valori=input2.Split(new char[]{'\t'});
					// lstPuncte and lstPuncte_io show fields 1, 0, 8 and 2, in that order.
					// allpoints shows fields 0 to 8 in file order. allpoints_p shows the same
					// columns, except that fields 3 and 4 are replaced by fields 9 and 10.
					this.lstPuncte.Items.Add(new ListViewItem(new string[]{valori[1],valori[0],valori[8],valori[2]}));
					this.lstPuncte_io.Items.Add(new ListViewItem(new string[]{valori[1],valori[0],valori[8],valori[2]}));
					this.allpoints.Items.Add(new ListViewItem(new string[]{valori[0],valori[1],valori[2],valori[3],valori[4],valori[5],valori[6],valori[7],valori[8]}));
					this.allpoints_p.Items.Add(new ListViewItem(new string[]{valori[0],valori[1],valori[2],valori[9],valori[10],valori[5],valori[6],valori[7],valori[8]}));
				}
				reader2.Close();

				this.lb_sinteza_p.Items.Clear();
				// A missing conflicte/puncte.txt likewise skips the I/O list, io.txt and the
				// vehicle data below, while the point lists filled above stay loaded.
				if(!File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"puncte.txt")){
					MessageBox.Show("Fisierul puncte.txt din directorul conflicte a fost sters, mutat sau redenumit\r\nPana la remedierea situatiei nu puteti lucra cu conflicte de tip punct");
				}else{
					StreamReader read22=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"puncte.txt");
					string under2=null;
					while ((under2 = read22.ReadLine()) != null) {
						this.lb_sinteza_p.Items.Add(under2);
					}
					read22.Close();
					// inputuri.txt is read a second time here, with a strict 3-field check. The
					// event combo pass above indexes valori[1] without a check, so a one-field
					// line fails there before this warning is ever reached.
					StreamReader reader112 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"inputuri.txt");
					string input112=null;
					while ((input112 = reader112.ReadLine()) != null) {
						string[] valori=input112.Split(new char[]{'\t'});
						// A malformed line is reported and skipped, and loading continues with the
						// next line.
						if(valori.Length==3){
							// A valid line goes to both lstIO and senzori with its three fields as
							// separate columns.
							this.lstIO.Items.Add(new ListViewItem(new string[]{valori[0],valori[1],valori[2]}));
							this.senzori.Items.Add(new ListViewItem(new string[]{valori[0],valori[1],valori[2]}));
						}else{
							MessageBox.Show("Linia:\r\n\r\n"+input112+"\r\n\r\ndin fisierul inputuri.txt este gresit formatata. Formatati corect linia sau stergeti aceasta linie.\r\n\tProgramul va porni in continuare fara a utiliza aceasta linie");
						}
					}
					reader112.Close();

					this.lb_sinteza_io.Items.Clear();
					// The vehicle export is read only when all three conflict files exist, so a
					// missing io.txt also leaves the vehicle and group lists empty.
					if(!File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"io.txt")){
						MessageBox.Show("Fisierul io.txt din directorul conflicte a fost sters, mutat sau redenumit\r\nPana la remedierea situatiei nu puteti lucra cu conflicte de tip io");
					}else{
						StreamReader read312=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"io.txt");
						string under3=null;
						while ((under3 = read312.ReadLine()) != null) {
							this.lb_sinteza_io.Items.Add(under3);
						}
						read312.Close();
						/*------- lista masini----------*/
		
						this.container.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"cars.txt",RichTextBoxStreamType.PlainText);
						// The +6 skips the six characters of "<body>" itself. If "<body>" is
						// absent, IndexOf returns -1 and the text is taken from index 5.
						string info=this.container.Text.Substring(this.container.Text.IndexOf("<body>")+6);
						// If there is no "<br>" after the body start, the file holds a message
						// instead of data. That message is shown with the closing tags removed,
						// and the vehicle and group lists stay as they were.
						if(info.IndexOf("<br>")<1){
							MessageBox.Show(info.Replace("</body></html>",""));
						}else{
							// The order of these Replace calls matters. The longer headers, such
							// as "<br>Grupuri-Subgrupuri<br>" and "<br>Subgrupuri-Masini<br>",
							// must become "\n" before the bare "<br>" becomes "\t". The resulting
							// split gives six sections in this order: vehicles, groups, subgroups,
							// group-subgroup pairs, subgroup-vehicle pairs and firms, which
							// values[0]..values[5] rely on.
							info=info.Substring(0,info.IndexOf("</body>")).Replace("<br>Firme<br>","\n").Replace("<br>Subgrupuri-Masini<br>","\n").Replace("Masini<br>","").Replace("<br>Grupuri<br>","\n").Replace("<br>Grupuri-Subgrupuri<br>","\n").Replace("<br>Subgrupuri<br>","\n").Replace("<br>","\t");
							// A missing section header gives fewer than six pieces, and the first
							// values[k] past the end throws. Without "<br>Firme<br>", for example,
							// values[5] fails.
							string[] values=info.Split(new char[]{'\n'});
							this.lst_masini.Items.Clear();
							this.points_car.Items.Clear();
							this.cars_group.Items.Clear();
							// Unlike the other sections, vehicle pieces are not filtered, so every
							// piece becomes a row, including empty ones. The piece "A\tB" gives
							// the two rows "A" and "B".
							foreach(string masina in values[0].Split(new char[]{'\t'}))
							{
								this.lst_masini.Items.Add(new ListViewItem(new string[]{masina,""}));
								this.points_car.Items.Add(new ListViewItem(new string[]{masina,""}));
								this.cars_group.Items.Add(masina);
							}
							// Only grup1 is cleared before refilling, while grup2 to grup17 are
							// only appended to. That works here because the constructor fills them
							// just once.
							this.grup1.Items.Clear();
							string dinamic="";

							foreach(string grupa in values[1].Split(new char[]{'\t'}))
								if (grupa.IndexOf(";")>0)
								{
									string[] valori=grupa.Split(new char[]{';'});
									this.grup1.Items.Add(valori[1]);
									this.grup2.Items.Add(valori[1]);
									this.grup3.Items.Add(valori[1]);
									this.grup4.Items.Add(valori[1]);
									this.grup5.Items.Add(valori[1]);
									this.grup6.Items.Add(valori[1]);
									this.grup7.Items.Add(valori[1]);
									this.grup8.Items.Add(valori[1]);
									this.grup9.Items.Add(valori[1]);
									this.grup10.Items.Add(valori[1]);
									this.grup11.Items.Add(valori[1]);
									this.grup12.Items.Add(valori[1]);
									this.grup13.Items.Add(valori[1]);
									this.grup14.Items.Add(valori[1]);
									this.grup15.Items.Add(valori[1]);
									this.grup16.Items.Add(valori[1]);
									this.grup17.Items.Add(valori[1]);
									// Each group kept in ggdd is stored as "field0;field2", and
									// field1 becomes the visible combo item. Only field 0 is
									// compared later, at the ggdd lookup.
									dinamic=dinamic+(dinamic.Length>0?"\t":"")+valori[0]+";"+valori[2];
								}
							// When no group line contains ";", dinamic stays empty and ggdd
							// becomes a single empty string, not an empty array.
							this.ggdd=dinamic.Split(new char[]{'\t'});
							// "Toate" is appended after the groups, so in grup1 the indices below
							// ggdd.Length still hold groups only. The ggdd lookup further down
							// depends on this.
							this.grup1.Items.Add("Toate");this.grup1.Text="Toate";
							this.grup2.Items.Add("Toate");this.grup2.Text="Toate";
							this.grup3.Items.Add("Toate");this.grup3.Text="Toate";
							this.grup4.Items.Add("Toate");this.grup4.Text="Toate";
							this.grup5.Items.Add("Toate");this.grup5.Text="Toate";
							this.grup6.Items.Add("Toate");this.grup6.Text="Toate";
							this.grup7.Items.Add("Toate");this.grup7.Text="Toate";
							this.grup8.Items.Add("Toate");this.grup8.Text="Toate";
							this.grup9.Items.Add("Toate");this.grup9.Text="Toate";
							this.grup10.Items.Add("Toate");this.grup10.Text="Toate";
							this.grup11.Items.Add("Toate");this.grup11.Text="Toate";
							this.grup12.Items.Add("Toate");this.grup12.Text="Toate";
							this.grup13.Items.Add("Toate");this.grup13.Text="Toate";
							this.grup14.Items.Add("Toate");this.grup14.Text="Toate";
							this.grup15.Items.Add("Toate");this.grup15.Text="Toate";
							this.grup16.Items.Add("Toate");this.grup16.Text="Toate";
							this.grup17.Items.Add("Toate");this.grup17.Text="Toate";
							this.lst_subgrupuri.Items.Clear();
							foreach(string subg in values[2].Split(new char[]{'\t'}))
								if(subg.IndexOf(";")>0){
									// Each subgroup entry is split at its first ";" only, so
									// "a;b;c" gives the columns "a" and "b;c". The group-subgroup,
									// subgroup-vehicle and firm sections below split the same way.
									this.lst_subgrupuri.Items.Add(new ListViewItem(new string[]{subg.Substring(0,subg.IndexOf(";")),subg.Substring(subg.IndexOf(";")+1)}));
							}
							this.grupuri_subgrupuri.Items.Clear();
							foreach(string subg in values[3].Split(new char[]{'\t'}))
								if(subg.IndexOf(";")>0){
									// Column 0 holds the group and column 1 the subgroup. The
									// vehicle walk below matches subgroups on column 1 and
									// collects column 0.
									this.grupuri_subgrupuri.Items.Add(new ListViewItem(new string[]{subg.Substring(0,subg.IndexOf(";")),subg.Substring(subg.IndexOf(";")+1)}));
							}
							this.subgrupuri_masini.Items.Clear();
							foreach(string masina in values[4].Split(new char[]{'\t'}))
								if(masina.IndexOf(";")>0){
									// Column 0 holds the subgroup and column 1 the vehicle, which
									// is compared with the vehicle name in lst_masini.
									this.subgrupuri_masini.Items.Add(new ListViewItem(new string[]{masina.Substring(0,masina.IndexOf(";")),masina.Substring(masina.IndexOf(";")+1)}));
							}
							this.firme.Items.Clear();
							string[] firmele=values[5].Split(new char[]{'\t'});
							// The last tab-separated piece of values[5] is left out by the loop
							// bound. Because "<br>" became "\t", the section appears to end with a
							// separator, which makes the final piece the empty remainder.
							for(int k=0;k<firmele.Length-1;k++)
								if(firmele[k].IndexOf(";")>0){
									this.firme.Items.Add(new ListViewItem(new string[]{firmele[k].Substring(0,firmele[k].IndexOf(";")),firmele[k].Substring(firmele[k].IndexOf(";")+1)}));
							}
							// For every vehicle this walks vehicle → subgroups → groups → sheet
							// names and writes the result into the second column. The result is a
							// ";"-wrapped list such as ";X;Y;", and it is ";" alone when nothing
							// matches.
							for(int i=0;i<lst_masini.Items.Count;i++){
								// All three lists start as ";", so every name is later stored as
								// "name;" after an existing ";". That makes the ";name;"
								// containment test work even for the first name.
								string subgrupuri=";";
								string grupuri=";";
								string foi=";";
								// A name is appended only when replacing ";name;" leaves the
								// length unchanged, meaning the name is not yet present. For
								// example, with ";S1;", adding S1 again shortens the text and
								// nothing is added, while S2 gives ";S1;S2;".
								for(int j=0;j<subgrupuri_masini.Items.Count;j++)
									if(lst_masini.Items[i].SubItems[0].Text==subgrupuri_masini.Items[j].SubItems[1].Text)
										subgrupuri+=(subgrupuri.Replace(";"+subgrupuri_masini.Items[j].SubItems[0].Text+";","").Length==subgrupuri.Length?subgrupuri_masini.Items[j].SubItems[0].Text+";":"");

								// A length above 2 means at least one name sits between the
								// leading and trailing ";". Substring(1,Length-2) then removes
								// both outer separators before splitting, so ";A;B;" gives
								// {"A","B"}.
								if(subgrupuri.Length>2){
									string[] val=subgrupuri.Substring(1,subgrupuri.Length-2).Split(new char[]{';'});
									for(int i1=0;i1<val.Length;i1++){
										// Every subgroup of the vehicle is looked up in column 1
										// of grupuri_subgrupuri, and each group found in column 0
										// is added once, using the same length-based duplicate
										// test.
										for(int j=0;j<grupuri_subgrupuri.Items.Count;j++)
											if(val[i1]==grupuri_subgrupuri.Items[j].SubItems[1].Text)
												grupuri+=(grupuri.Replace(";"+grupuri_subgrupuri.Items[j].SubItems[0].Text+";","").Length==grupuri.Length?grupuri_subgrupuri.Items[j].SubItems[0].Text+";":"");

									}
								}
								// The vehicle's groups are matched against field 0 of each ggdd
								// entry, but what goes into foi is the visible group name from
								// grup1. The written list therefore holds names, not group
								// identifiers.
								if(grupuri.Length>2){
									string[] val=grupuri.Substring(1,grupuri.Length-2).Split(new char[]{';'});
									for(int i1=0;i1<val.Length;i1++){
										// ggdd and grup1's items are both filled from the same
										// lines of values[1] in the same order, so index j in ggdd
										// lines up with grup1.Items[j]. Anything added to grup1
										// before this loop, or any change to the filter at
										// "IndexOf(";")>0", would break that pairing and attach
										// the wrong sheet names.
										for(int j=0;j<ggdd.Length;j++)
											if(val[i1]==ggdd[j].Split(new char[]{';'})[0])
												foi+=(foi.Replace(";"+grup1.Items[j].ToString()+";","").Length==foi.Length?grup1.Items[j].ToString()+";":"");

									}
								}
								// A vehicle with no subgroup, group or matching group gets ";"
								// alone in this column.
								this.lst_masini.Items[i].SubItems[1].Text=foi;
							}
							// Sorting is switched to Ascending only here, after all rows have been
							// added. If the constructor returns early or cars.txt holds a message
							// instead of data, all six managers keep SortOrder.None.
							this.poi_sortMgr1=new ListViewSortManager(this.allpoints,new Type[]{typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort )},0,SortOrder.Ascending);
							this.poi_sortMgr2=new ListViewSortManager(this.allpoints_p,new Type[]{typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort )},0,SortOrder.Ascending);
							this.m_sortMgr13=new ListViewSortManager(this.lstPuncte,new Type[]{typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort )},0,SortOrder.Ascending);
							this.m_sortMgr14=new ListViewSortManager(this.lstPuncte_io,new Type[]{typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort )},0,SortOrder.Ascending);
							this.m_sortMgr15=new ListViewSortManager(this.lstZone,new Type[]{typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort )},0,SortOrder.Ascending);
							this.m_sortMgr16=new ListViewSortManager(this.lstZone_io,new Type[]{typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort ),typeof( ListViewTextSort )},0,SortOrder.Ascending);

						}
					}
				}
			}
		}
	}
}
