/*
 * Builds a Windows Forms window whose constructor loads its whole starting state from text files
 * in the process's current working directory: a zone name and semicolon list, a Flash movie, map
 * and zone names, a tab-separated table for listView1, column labels, type rows and the judet
 * list. Each required file that is missing shows a message box and adds a Load handler that closes
 * the form, so construction still finishes but the window shuts as soon as it loads. Tab-separated
 * rows feed list views and combo boxes, and rows with too few fields are skipped. Sorting of
 * listView1 goes to a ListViewSortManager that is rebuilt once the data is in place. Dispose
 * releases the designer container before the base form.
 */
using System;
using System.Web;

namespace SELNODEX
{
	public partial class geofpuncte : System.Windows.Forms.Form
	{
		private System.Xml.XmlDocument xmldoc;
		private System.Xml.XmlNode xmlnode;
		private System.Xml.XmlElement date;
		private System.Xml.XmlElement firme;
		private System.Xml.XmlElement firm;
		private System.Xml.XmlElement elemente;
		private System.Xml.XmlText xmltext;
		internal string limbaj="romana";
		internal int index_limbaj = 0;
		/// <summary>
		/// Semicolon-separated list with a semicolon before the first entry and after the last. The
		/// same text is written as the second line of harta.txt when that file is created, and the
		/// second line of an existing harta.txt replaces it.
		/// </summary>
		internal string zonele_desenate = ";K-34-10;K-34-11;K-34-12;K-35-1;K-35-10;K-35-15;K-35-16;K-35-2;K-35-3;K-35-4;K-35-5;K-35-8;K-35-9;L-34-10;L-34-103;L-34-104;L-34-105;L-34-106;L-34-107;L-34-108;L-34-11;L-34-115;L-34-116;L-34-117;L-34-118;L-34-119;L-34-12;L-34-120;L-34-128;L-34-129;L-34-130;L-34-131;L-34-132;L-34-142;L-34-143;L-34-144;L-34-20;L-34-21;L-34-22;L-34-23;L-34-24;L-34-32;L-34-33;L-34-34;L-34-35;L-34-36;L-34-43;L-34-44;L-34-45;L-34-46;L-34-47;L-34-48;L-34-55;L-34-56;L-34-57;L-34-58;L-34-59;L-34-60;L-34-65;L-34-66;L-34-67;L-34-68;L-34-69;L-34-70;L-34-71;L-34-72;L-34-77;L-34-78;L-34-79;L-34-80;L-34-81;L-34-82;L-34-83;L-34-84;L-34-9;L-34-90;L-34-91;L-34-92;L-34-93;L-34-94;L-34-95;L-34-96;L-35-1;L-35-100;L-35-101;L-35-102;L-35-103;L-35-104;L-35-105;L-35-106;L-35-107;L-35-108;L-35-109;L-35-110;L-35-111;L-35-112;L-35-113;L-35-114;L-35-115;L-35-116;L-35-117;L-35-118;L-35-119;L-35-120;L-35-121;L-35-122;L-35-123;L-35-124;L-35-125;L-35-126;L-35-127;L-35-128;L-35-129;L-35-13;L-35-130;L-35-133;L-35-134;L-35-135;L-35-136;L-35-137;L-35-138;L-35-139;L-35-14;L-35-140;L-35-141;L-35-142;L-35-15;L-35-16;L-35-17;L-35-18;L-35-19;L-35-2;L-35-20;L-35-25;L-35-26;L-35-27;L-35-28;L-35-29;L-35-3;L-35-30;L-35-31;L-35-32;L-35-33;L-35-37;L-35-38;L-35-39;L-35-4;L-35-40;L-35-41;L-35-42;L-35-43;L-35-44;L-35-45;L-35-49;L-35-5;L-35-50;L-35-51;L-35-52;L-35-53;L-35-54;L-35-55;L-35-56;L-35-57;L-35-6;L-35-61;L-35-62;L-35-63;L-35-64;L-35-65;L-35-66;L-35-67;L-35-68;L-35-69;L-35-7;L-35-73;L-35-74;L-35-75;L-35-76;L-35-77;L-35-78;L-35-79;L-35-80;L-35-81;L-35-85;L-35-86;L-35-87;L-35-88;L-35-89;L-35-90;L-35-91;L-35-92;L-35-93;L-35-94;L-35-95;L-35-96;L-35-97;L-35-98;L-35-99;M-34-142;M-34-143;M-34-144;M-35-137;M-35-138;M-35-139;";
		internal string oras = "";
		internal double zzz = 0;
		internal string firma = "";
		internal string upsloggeofpuncte = "";
		/// <summary>
		/// Stays -1 unless proprietati.txt has a row whose second field equals capturat in any
		/// letter case. It then holds the number after the key's first character, so the row P3 tab
		/// Capturat sets it to 3.
		/// </summary>
		internal int icapturat = -1;
		/// <summary>
		/// Replaced by the first line of harta.txt when that file exists. It is also the first line
		/// written when harta.txt is created, so a newly created file reproduces these defaults.
		/// </summary>
		internal string zonazoster = "Romania";
		private System.Windows.Forms.Panel panel1;
		private AxShockwaveFlashObjects.AxShockwaveFlash axShockwaveFlash1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		/// <summary>
		/// Internal so other classes in the assembly can reach it. It is filled from clienti.txt in
		/// the constructor.
		/// </summary>
		internal System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private Joaqs.UI.XpButton button3;
		private Joaqs.UI.XpButton button4;
		private Joaqs.UI.XpButton button5;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.TextBox nume;
		internal System.Windows.Forms.TextBox adresa;
		internal System.Windows.Forms.TextBox x;
		internal System.Windows.Forms.TextBox y;
		private System.Windows.Forms.TextBox distanta;
		private System.Windows.Forms.TextBox timp;
		private System.Windows.Forms.RichTextBox detalii;
		private Joaqs.UI.XpButton save;
		private System.Windows.Forms.ComboBox cbx_harta;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private Joaqs.UI.XpButton load;
		private System.Windows.Forms.Label label10;
		internal System.Windows.Forms.Label label11;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private Joaqs.UI.XpButton view;
		private System.Windows.Forms.Label label12;
		internal System.Windows.Forms.ComboBox tippunct;
		private System.Windows.Forms.PictureBox photo;
		private System.Windows.Forms.ColumnHeader tip;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TrackBar trackBar1;
		/// <summary>
		/// Built twice in the constructor. The last instance is created after listView1 is filled
		/// and sorts column 0 in ascending order.
		/// </summary>
		private ListViewSortManager m_sortMgr;
		/// <summary>
		/// Two-column list filled from puncte_definite.txt, with every row unchecked after loading.
		/// </summary>
		internal System.Windows.Forms.ListView lst_tip;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ComboBox judet;
		private Joaqs.UI.XpButton xpButton1;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private Joaqs.UI.XpButton xpButton2;
		/// <summary>
		/// These headers get their label, and a width of 60, from the matching P1 to P10 rows of
		/// proprietati.txt.
		/// </summary>
		internal System.Windows.Forms.ColumnHeader P1;
		internal System.Windows.Forms.ColumnHeader P2;
		internal System.Windows.Forms.ColumnHeader P3;
		internal System.Windows.Forms.ColumnHeader P4;
		internal System.Windows.Forms.ColumnHeader P5;
		internal System.Windows.Forms.ColumnHeader P6;
		internal System.Windows.Forms.ColumnHeader P7;
		internal System.Windows.Forms.ColumnHeader P8;
		internal System.Windows.Forms.ColumnHeader P9;
		internal System.Windows.Forms.ColumnHeader P10;
		private Joaqs.UI.XpButton xpButton3;
		private System.Windows.Forms.RichTextBox gtext;
		private Joaqs.UI.XpButton xpButton4;
		private Joaqs.UI.XpButton xpButton5;
		private Joaqs.UI.XpButton xpButton6;
		private Joaqs.UI.XpButton xpButton7;
		/// <summary>
		/// Designer container that Dispose releases when disposing is true. A null value is
		/// skipped.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Order matters: InitializeComponent must create the controls before setlanguage and the
		/// file loaders touch them. Every path is built from Directory.GetCurrentDirectory, so the
		/// files are looked up in the working directory the process started in, which need not be
		/// the executable's folder.
		/// </summary>
		public geofpuncte()
		{
			InitializeComponent();
			setlanguage(0,"","");
			// Nine sort types: text for columns 0 to 2, Int32 for 3 to 6, and text for 7 and 8.
			// Column 0 is the sort column, with no order applied yet.
			m_sortMgr = new ListViewSortManager(listView1, new Type[] {
				typeof (ListViewTextSort),
				typeof (ListViewTextSort),
				typeof (ListViewTextSort),
				typeof (ListViewInt32Sort),
				typeof (ListViewInt32Sort),
				typeof (ListViewInt32Sort),
				typeof (ListViewInt32Sort),
				typeof (ListViewTextSort),
				typeof (ListViewTextSort)
			},0,System.Windows.Forms.SortOrder.None);

			// A missing harta.txt is not treated as an error. The file is created with the default
			// zone name and list, and the fields keep their defaults.
			if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar + "harta.txt") == false)
			{
				using(System.IO.StreamWriter harti = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar + "harta.txt"))
				{
					// Two lines: the zone name, CRLF, then the semicolon list. This matches the
					// order in which the else branch reads them back.
					harti.Write("Romania\r\n;K-34-10;K-34-11;K-34-12;K-35-1;K-35-10;K-35-15;K-35-16;K-35-2;K-35-3;K-35-4;K-35-5;K-35-8;K-35-9;L-34-10;L-34-103;L-34-104;L-34-105;L-34-106;L-34-107;L-34-108;L-34-11;L-34-115;L-34-116;L-34-117;L-34-118;L-34-119;L-34-12;L-34-120;L-34-128;L-34-129;L-34-130;L-34-131;L-34-132;L-34-142;L-34-143;L-34-144;L-34-20;L-34-21;L-34-22;L-34-23;L-34-24;L-34-32;L-34-33;L-34-34;L-34-35;L-34-36;L-34-43;L-34-44;L-34-45;L-34-46;L-34-47;L-34-48;L-34-55;L-34-56;L-34-57;L-34-58;L-34-59;L-34-60;L-34-65;L-34-66;L-34-67;L-34-68;L-34-69;L-34-70;L-34-71;L-34-72;L-34-77;L-34-78;L-34-79;L-34-80;L-34-81;L-34-82;L-34-83;L-34-84;L-34-9;L-34-90;L-34-91;L-34-92;L-34-93;L-34-94;L-34-95;L-34-96;L-35-1;L-35-100;L-35-101;L-35-102;L-35-103;L-35-104;L-35-105;L-35-106;L-35-107;L-35-108;L-35-109;L-35-110;L-35-111;L-35-112;L-35-113;L-35-114;L-35-115;L-35-116;L-35-117;L-35-118;L-35-119;L-35-120;L-35-121;L-35-122;L-35-123;L-35-124;L-35-125;L-35-126;L-35-127;L-35-128;L-35-129;L-35-13;L-35-130;L-35-133;L-35-134;L-35-135;L-35-136;L-35-137;L-35-138;L-35-139;L-35-14;L-35-140;L-35-141;L-35-142;L-35-15;L-35-16;L-35-17;L-35-18;L-35-19;L-35-2;L-35-20;L-35-25;L-35-26;L-35-27;L-35-28;L-35-29;L-35-3;L-35-30;L-35-31;L-35-32;L-35-33;L-35-37;L-35-38;L-35-39;L-35-4;L-35-40;L-35-41;L-35-42;L-35-43;L-35-44;L-35-45;L-35-49;L-35-5;L-35-50;L-35-51;L-35-52;L-35-53;L-35-54;L-35-55;L-35-56;L-35-57;L-35-6;L-35-61;L-35-62;L-35-63;L-35-64;L-35-65;L-35-66;L-35-67;L-35-68;L-35-69;L-35-7;L-35-73;L-35-74;L-35-75;L-35-76;L-35-77;L-35-78;L-35-79;L-35-80;L-35-81;L-35-85;L-35-86;L-35-87;L-35-88;L-35-89;L-35-90;L-35-91;L-35-92;L-35-93;L-35-94;L-35-95;L-35-96;L-35-97;L-35-98;L-35-99;M-34-142;M-34-143;M-34-144;M-35-137;M-35-138;M-35-139;");
					harti.Flush();
					harti.Close();
				}
			}
			else
			{
				System.IO.StreamReader harti = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar + "harta.txt");
				string line = null;

				// Each ReadLine is checked on its own. A file with only one line updates
				// zonazoster and leaves zonele_desenate at its default, and any lines after the
				// second are ignored.
				if((line = harti.ReadLine()) != null)
				{
					try
					{
						zonazoster = line;
					}
					catch{}
				}
				if((line = harti.ReadLine()) != null)
				{
					try
					{
						zonele_desenate = line;
					}
					catch{}
				}
				harti.Close();
			}
			
			if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar + "fencing_puncte.swf") == true)
			{
				// Loads the movie by its full path into layer 0 of the Flash control.
				axShockwaveFlash1.LoadMovie(0,System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar +  "fencing_puncte.swf");
			}
			else
			{
				// Construction continues after this message. The added handler closes the form
				// when its Load event fires, so the user never gets a working window. Each missing
				// file adds its own message and handler.
				System.Windows.Forms.MessageBox.Show("The fencing_puncte.swf file was moved, removed or renamed unauthorised!");
				this.Load += delegate { this.Close(); };
			}

			// harti.txt and zone.txt both feed cbx_harta, maps first and then zones. Each line
			// becomes one item, blank lines included.
			cbx_harta.Items.Clear();
			if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar + "harti.txt") == true)
			{
				System.IO.StreamReader harti = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar + "harti.txt");
				string line = null;
				while((line = harti.ReadLine()) != null)
				{
					cbx_harta.Items.Add((object)line);
				}
				harti.Close();
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("The harti.txt file was moved, removed or renamed unauthorised!");
				this.Load += delegate { this.Close(); };
			}

			if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar + "zone.txt") == true)
			{
				System.IO.StreamReader harti = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar + "zone.txt");
				string line = null;
				while((line = harti.ReadLine()) != null)
				{
					cbx_harta.Items.Add((object)line);
				}
				harti.Close();
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("The zone.txt file was moved, removed or renamed unauthorised!");
				this.Load += delegate { this.Close(); };
			}

			if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar + "clienti.txt") == true)
			{
				System.IO.StreamReader clienti = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar + "clienti.txt");
				string line = null;
				while((line = clienti.ReadLine()) != null)
				{
					string[] items = line.Split('\t');
					// A row needs at least 21 tab-separated fields, that is 20 tabs. Shorter rows
					// are skipped without notice and fields after the 21st are dropped, so every
					// item carries exactly 21 column texts.
					if(items.Length > 20)
					{
						listView1.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {items[0],items[1],items[2],items[3],items[4],items[5],items[6],items[7],items[8],items[9],items[10],items[11],items[12],items[13],items[14],items[15],items[16],items[17],items[18],items[19],items[20]}));
					}
				}
				clienti.Close();
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("The clienti.txt file was moved, removed or renamed unauthorised!");
				this.Load += delegate { this.Close(); };
			}

			if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar +  "proprietati.txt") == true)
			{
				System.IO.StreamReader proprietati = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar + "proprietati.txt");
				string line = null;
				while((line = proprietati.ReadLine()) != null)
				{
					string[] items = line.Split('\t');
					// Rows with no tab are skipped before either check below.
					if(items.Length < 2)
						continue;
					// This check runs before the switch and does not depend on it, so the capturat
					// row may also relabel one of P1 to P10. Substring(1) drops the key's first
					// character, and Int32.Parse throws from the constructor if the rest is not an
					// integer.
					if(items[1].ToLower() == "capturat")
					{
						icapturat = Int32.Parse(items[0].Substring(1));
					}
					// Keys are matched case-sensitively, so p1 matches nothing, and unknown keys
					// are ignored.
					switch(items[0])
					{
						case "P1":
							P1.Text = items[1];
							P1.Width = 60;
							break;
						case "P2":
							P2.Text = items[1];
							P2.Width = 60;
							break;
						case "P3":
							P3.Text = items[1];
							P3.Width = 60;
							break;
						case "P4":
							P4.Text = items[1];
							P4.Width = 60;
							break;
						case "P5":
							P5.Text = items[1];
							P5.Width = 60;
							break;
						case "P6":
							P6.Text = items[1];
							P6.Width = 60;
							break;
						case "P7":
							P7.Text = items[1];
							P7.Width = 60;
							break;
						case "P8":
							P8.Text = items[1];
							P8.Width = 60;
							break;
						case "P9":
							P9.Text = items[1];
							P9.Width = 60;
							break;
						case "P10":
							P10.Text = items[1];
							P10.Width = 60;
							break;
					}
				}
				proprietati.Close();
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("The proprietati.txt file was moved, removed or renamed unauthorised!");
				this.Load += delegate { this.Close(); };
			}
			
			// Both controls are cleared and then filled in the same loop iteration, so item i of
			// tippunct is the first field of row i in lst_tip.
			tippunct.Items.Clear();
			lst_tip.Items.Clear();
			// Unlike the other files, this one is read from the image subfolder.
			if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar +  "image" + System.IO.Path.DirectorySeparatorChar + "puncte_definite.txt") == true)
			{
				System.IO.StreamReader puncte = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar + "image" + System.IO.Path.DirectorySeparatorChar + "puncte_definite.txt");
				string line = null;
				while((line = puncte.ReadLine()) != null)
				{
					string[] items = line.Split('\t');
					if(items.Length < 2)
						continue;
					tippunct.Items.Add((object)items[0]);
					lst_tip.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {items[0],items[1]}));
				}
				puncte.Close();
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("The puncte_definite.txt file was moved, removed or renamed unauthorised!");
				this.Load += delegate { this.Close(); };
			}
			// Every row starts unchecked after loading.
			for(int i = 0;i<lst_tip.Items.Count;i++)
				lst_tip.Items[i].Checked = false;
			
			if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar + "judete.txt") == true)
			{
				System.IO.StreamReader judete = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar + "judete.txt");
				string line = null;
				while((line = judete.ReadLine()) != null)
				{
					// Only the first field is used. Split always returns at least one element, so
					// a line with no tab adds the whole line and a blank line adds an empty item.
					// judet is not cleared before filling.
					string[] items = line.Split('\t');
					judet.Items.Add((object)items[0]);
				}
				judete.Close();
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("The judete.txt file was moved, removed or renamed unauthorised!");
				this.Load += delegate { this.Close(); };
			}
			// Selects the first entry only when the file supplied at least one, because setting
			// index 0 on an empty list would be out of range.
			if(judet.Items.Count > 0)
				judet.SelectedIndex = 0;
			// Same column types as the first instance, now with ascending order on column 0, set
			// after listView1 has been filled from clienti.txt.
			m_sortMgr = new ListViewSortManager(listView1, new Type[] {
				typeof (ListViewTextSort),
				typeof (ListViewTextSort),
				typeof (ListViewTextSort),
				typeof (ListViewInt32Sort),
				typeof (ListViewInt32Sort),
				typeof (ListViewInt32Sort),
				typeof (ListViewInt32Sort),
				typeof (ListViewTextSort),
				typeof (ListViewTextSort)
			},0,System.Windows.Forms.SortOrder.Ascending);
		}
		/// <summary>
		/// Standard designer cleanup: the container is disposed only on explicit disposal, not from
		/// a finalizer. The base form is disposed after it in both cases.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
	}
}
