/*
 * Builds the central points form: on construction it reads local config files, gets the company's
 * clients, property names and point types either straight from MySQL or over HTTP, and caches each
 * set as a tab-separated text file. It then reloads those cache files into the list views and
 * combo boxes that the other handlers read. listView1 rows carry 21 fields, lst_tip pairs each
 * point type with its icon name, and upsloggeofpuncte supplies user, password and host. Which
 * source is used depends on pb.txt: a TIPB of mysql, else a SITE base URL, else server_selnodex.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Net;
using System.Xml;


namespace SELNODEX
{
	public partial class geofpunctecentrale : System.Windows.Forms.Form
	{
		internal string limbaj = "romana";
		internal int index_limbaj = 0;
		/// <summary>
		/// Owner form given to the export dialog in xpButton7_Click instead of this form.
		/// </summary>
		internal geofpuncte parinte = null;
		/// <summary>
		/// Every sheet name, including the first and the last, is bounded by semicolons on both
		/// sides.
		/// </summary>
		internal string zonele_desenate = ";K-34-10;K-34-11;K-34-12;K-35-1;K-35-10;K-35-15;K-35-16;K-35-2;K-35-3;K-35-4;K-35-5;K-35-8;K-35-9;"+
			"L-34-10;L-34-103;L-34-104;L-34-105;L-34-106;L-34-107;L-34-108;L-34-11;L-34-115;L-34-116;L-34-117;L-34-118;L-34-119;L-34-12;L-34-120;L-34-128;L-34-129;L-34-130;L-34-131;L-34-132;L-34-142;L-34-143;L-34-144;L-34-20;L-34-21;"+
			"L-34-22;L-34-23;L-34-24;L-34-32;L-34-33;L-34-34;L-34-35;L-34-36;L-34-43;L-34-44;L-34-45;L-34-46;L-34-47;L-34-48;L-34-55;L-34-56;L-34-57;L-34-58;L-34-59;L-34-60;L-34-65;L-34-66;L-34-67;L-34-68;L-34-69;L-34-70;L-34-71;L-34-72;L-34-77;"+
			"L-34-78;L-34-79;L-34-80;L-34-81;L-34-82;L-34-83;L-34-84;L-34-9;L-34-90;L-34-91;L-34-92;L-34-93;L-34-94;L-34-95;L-34-96;L-35-1;L-35-100;L-35-101;L-35-102;L-35-103;L-35-104;L-35-105;L-35-106;L-35-107;L-35-108;L-35-109;L-35-110;L-35-111;"+
			"L-35-112;L-35-113;L-35-114;L-35-115;L-35-116;L-35-117;L-35-118;L-35-119;L-35-120;L-35-121;L-35-122;L-35-123;L-35-124;L-35-125;L-35-126;L-35-127;L-35-128;L-35-129;L-35-13;L-35-130;L-35-133;L-35-134;L-35-135;L-35-136;L-35-137;L-35-138;L-35-139;L-35-14;L-35-140;L-35-141;L-35-142;"+
			"L-35-15;L-35-16;L-35-17;L-35-18;L-35-19;L-35-2;L-35-20;L-35-25;L-35-26;L-35-27;L-35-28;L-35-29;L-35-3;L-35-30;L-35-31;L-35-32;L-35-33;L-35-37;L-35-38;L-35-39;L-35-4;L-35-40;L-35-41;L-35-42;L-35-43;L-35-44;L-35-45;L-35-49;L-35-5;"+
			"L-35-50;L-35-51;L-35-52;L-35-53;L-35-54;L-35-55;L-35-56;L-35-57;L-35-6;L-35-61;L-35-62;L-35-63;L-35-64;L-35-65;L-35-66;L-35-67;L-35-68;L-35-69;L-35-7;L-35-73;L-35-74;L-35-75;L-35-76;L-35-77;L-35-78;L-35-79;L-35-80;L-35-81;L-35-85;"+
			"L-35-86;L-35-87;L-35-88;L-35-89;L-35-90;L-35-91;L-35-92;L-35-93;L-35-94;L-35-95;L-35-96;L-35-97;L-35-98;L-35-99;M-34-142;M-34-143;M-34-144;M-35-137;M-35-138;M-35-139;";
		internal string oras = "";
		internal double zzz = 0;
		/// <summary>
		/// Company key that filters every query and download below and names the top KML folder.
		/// </summary>
		internal string firma = "";

		private System.Xml.XmlDocument xmldoc;
		private System.Xml.XmlNode xmlnode;
		private System.Xml.XmlElement date;
		private System.Xml.XmlElement firme;
		private System.Xml.XmlElement firm;
		private System.Xml.XmlElement elemente;
		private System.Xml.XmlText xmltext;
		/// <summary>
		/// Base URL used only when pb.txt gives neither a TIPB nor a SITE value.
		/// </summary>
		internal string server_selnodex = "http://203.0.113.10/gps";
	
		private System.Windows.Forms.Panel panel1;
		private AxShockwaveFlashObjects.AxShockwaveFlash axShockwaveFlash1;
		/// <summary>
		/// Tab-separated: field 0 is the user and field 1 the password sent to the central scripts,
		/// and field 2 is the host that xpButton6_Click queries for localities.
		/// </summary>
		internal string upsloggeofpuncte = "";
		/// <summary>
		/// Stays -1 unless a property named capturat is found; then it holds that property's
		/// number, e.g. 4 for P4.
		/// </summary>
		internal int icapturat = -1;

		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		/// <summary>
		/// Rows carry the 21 fields of clienti_centrali.txt; the KML export matches field 8 against
		/// lst_tip and reads fields 9 and 10 as arc-seconds.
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
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private Joaqs.UI.XpButton view;
		private System.Windows.Forms.Label label12;
		internal System.Windows.Forms.ComboBox tippunct;
		private System.Windows.Forms.PictureBox photo;
		
		private System.Windows.Forms.ColumnHeader tip;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TrackBar trackBar1;
        private ListViewSortManager m_sortMgr;
		/// <summary>
		/// Column 0 is the point type name and column 1 the icon file name used in the KML export.
		/// </summary>
		internal System.Windows.Forms.ListView lst_tip;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ComboBox judet;
		private Joaqs.UI.XpButton xpButton1;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private Joaqs.UI.XpButton xpButton2;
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
		/// <summary>
		/// Used as a text buffer, both for building the KML file and for loading the locality list
		/// from the server.
		/// </summary>
		private System.Windows.Forms.RichTextBox gtext;
		private Joaqs.UI.XpButton xpButton4;
		private Joaqs.UI.XpButton xpButton5;
		/// <summary>
		/// Indexes 0, 1 and 2 hold the PATH, SITE and TIPB values from pb.txt.
		/// </summary>
		internal string[] pb = {"","",""};
		internal MySQLDriverCS.MySQLConnection conexiune = null;
		/// <summary>
		/// Host, database, user and password from the HOST, BAZA, USER and PASS lines of pb.txt, in
		/// that order.
		/// </summary>
		internal string[] sbaza = {"","","",""};
		private Joaqs.UI.XpButton xpButton6;
		private Joaqs.UI.XpButton xpButton7;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public geofpunctecentrale(string upf,string frm, geofpuncte parinte)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			setlanguage(0,"","");
			this.parinte = parinte;
			upsloggeofpuncte = upf;
			firma = frm;
			// The URLs below read indexes 0 and 1, so upf needs at least two tab-separated fields.
			string[] autentificare = upsloggeofpuncte.Split('\t');

			// This manager is replaced at the end of the constructor by one that sorts ascending.
			m_sortMgr = new ListViewSortManager(this.listView1,
				new Type[] {
							   typeof(ListViewTextSort),
							   typeof(ListViewTextSort),
							   typeof(ListViewTextSort),
							   typeof(ListViewInt32Sort),
							   typeof(ListViewInt32Sort),
							   typeof(ListViewInt32Sort),
							   typeof(ListViewInt32Sort),
							   typeof(ListViewTextSort),
							   typeof(ListViewTextSort)
						   },
				0,
				SortOrder.None);

			// When a required file is missing, Close is called but the constructor goes on with
			// the next step.
			if(System.IO.File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"fencing_puncte.swf")==true)
			{
				this.axShockwaveFlash1.LoadMovie(0,Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"fencing_puncte.swf");
			}
			else
			{
				MessageBox.Show("The fencing_puncte.swf file was moved, removed or renamed unauthorised!");
				this.Close();
			}

			this.cbx_harta.Items.Clear();
			if(System.IO.File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"harti.txt")==true)
			{
				StreamReader sr=System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"harti.txt");
				string iloc;
				while((iloc = sr.ReadLine()) != null)
					this.cbx_harta.Items.Add(iloc);
				sr.Close();
			}
			else
			{
				MessageBox.Show("The harti.txt file was moved, removed or renamed unauthorised!");
				this.Close();
			}

			// Lines of zone.txt go into the same combo box after the map lines, since the box is
			// cleared only once, above.
			if(System.IO.File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"zone.txt")==true)
			{
				StreamReader sr=System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"zone.txt");
				string iloc;
				while((iloc = sr.ReadLine()) != null)
					this.cbx_harta.Items.Add(iloc);
				sr.Close();
			}
			else
			{
				MessageBox.Show("The zone.txt file was moved, removed or renamed unauthorised!");
				this.Close();
			}

			// Each key is five characters, so Substring(5) keeps only the value; a later line with
			// the same key overwrites an earlier one.
			if(System.IO.File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"pb.txt")==true)
			{
				StreamReader sr=System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"pb.txt");
				string iloc;
				while((iloc = sr.ReadLine()) != null)
				{
					// Length over 10 means the value must be at least six characters long.
					if(iloc.IndexOf("PATH:")==0 && iloc.Length>10)
					{
						pb[0]=iloc.Substring(5);
					}
					if(iloc.IndexOf("SITE:")==0 && iloc.Length>10)
					{
						pb[1]=iloc.Substring(5);
					}
					// Length over 7 needs a value of at least three characters; lowercasing first
					// makes MySQL, MYSQL and mysql all match.
					if(iloc.IndexOf("TIPB:")==0 && iloc.Length>7)
					{
						pb[2]=iloc.ToLower().Trim().Substring(5);
					}
					// These four keys accept any value of one or more characters, and the value is
					// not trimmed.
					if(iloc.IndexOf("HOST:")==0 && iloc.Length>5)
					{
						sbaza[0]=iloc.Substring(5);
					}
					if(iloc.IndexOf("BAZA:")==0 && iloc.Length>5)
					{
						sbaza[1]=iloc.Substring(5);
					}
					if(iloc.IndexOf("USER:")==0 && iloc.Length>5)
					{
						sbaza[2]=iloc.Substring(5);
					}
					if(iloc.IndexOf("PASS:")==0 && iloc.Length>5)
					{
						sbaza[3]=iloc.Substring(5);
					}
				}
				sr.Close();
			}
			else
			{
				MessageBox.Show("The pb.txt file was moved, removed or renamed unauthorised!");
				this.Close();
			}
                     
			// Any non-empty TIPB other than mysql neither queries nor downloads, so the cache
			// files read below are whatever is already on disk.
			if(pb[2].Length>0)
			{
				if(pb[2]=="mysql")
				{
					try
					{
						conexiune=new MySQLDriverCS.MySQLConnection(new MySQLDriverCS.MySQLConnectionString(sbaza[0], sbaza[1], sbaza[2], sbaza[3]).AsString);
						conexiune.Open();
						try
						{
							// A failure to set the session mode is ignored and the queries still
							// run.
							MySQLDriverCS.MySQLCommand m = new MySQLDriverCS.MySQLCommand("SET SESSION sql_mode=ALLOW_INVALID_DATES",conexiune);
							m.ExecuteNonQuery();
							m.Dispose();
						}
						catch{}

						try
						{
							// An exception in any of the three exports shows Eroare1 and skips the
							// rest, but the connection is still closed afterwards.
							StreamWriter sw=System.IO.File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti_centrali.txt");
							try
							{
								// The 21 selected columns are written in this order, which fixes
								// the field positions that listView1 and the KML export depend on.
								MySQLDriverCS.MySQLCommand comanda = new MySQLDriverCS.MySQLCommand("select distinct denumire,harta,adresa,x,y,d,t,detalii,tip,lat,lon,P1,P2,P3,P4,P5,P6,P7,P8,P9,P10 from clienti where firma='"+EscapeSql(firma)+"' order by denumire",conexiune);
								MySQLDriverCS.MySQLDataReader vut = comanda.ExecuteReaderEx();
								while (vut.Read())
								{
									sw.WriteLine(vut.GetString(0)+"\t"+vut.GetString(1)+"\t"+vut.GetString(2)+"\t"+vut.GetString(3)+"\t"+vut.GetString(4)+"\t"+vut.GetString(5)+"\t"+vut.GetString(6)+"\t"+vut.GetString(7)+"\t"+vut.GetString(8)+"\t"+vut.GetString(9)+"\t"+vut.GetString(10)+"\t"+vut.GetString(11)+"\t"+vut.GetString(12)+"\t"+vut.GetString(13)+"\t"+vut.GetString(14)+"\t"+vut.GetString(15)+"\t"+vut.GetString(16)+"\t"+vut.GetString(17)+"\t"+vut.GetString(18)+"\t"+vut.GetString(19)+"\t"+vut.GetString(20));
									sw.Flush();
								}
								vut.Close();
								comanda.Dispose();
								sw.Close();
							}
							finally
							{
								// Close has already run on the normal path, so this Dispose
								// matters when a read or write throws.
								if(sw!=null)((IDisposable)sw).Dispose();
							}

							sw=System.IO.File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"proprietati_centrale.txt");
							try
							{
								MySQLDriverCS.MySQLCommand comanda = new MySQLDriverCS.MySQLCommand("select distinct numar,denumire,tip from proprietati where firma='"+EscapeSql(firma)+"' order by denumire",conexiune);
								MySQLDriverCS.MySQLDataReader vut = comanda.ExecuteReaderEx();
								while (vut.Read())
								{
									sw.WriteLine(vut.GetString(0)+"\t"+vut.GetString(1)+"\t"+vut.GetString(2));
									sw.Flush();
								}
								vut.Close();
								comanda.Dispose();
								sw.Close();
							}
							finally
							{
								if(sw!=null)((IDisposable)sw).Dispose();
							}

							sw=System.IO.File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite_centrale.txt");
							try
							{
								MySQLDriverCS.MySQLCommand comanda = new MySQLDriverCS.MySQLCommand("select distinct denumire,cod_imagine from puncte_definite where firma='"+EscapeSql(firma)+"' order by denumire",conexiune);
								MySQLDriverCS.MySQLDataReader vut = comanda.ExecuteReaderEx();
								while (vut.Read())
								{
									sw.WriteLine(vut.GetString(0)+"\t"+vut.GetString(1));
									sw.Flush();
								}
								vut.Close();
								comanda.Dispose();
								sw.Close();
							}
							finally
							{
								if(sw!=null)((IDisposable)sw).Dispose();
							}
						}
						catch(Exception eroare)
						{MessageBox.Show("Eroare1:\r\n"+eroare.ToString());}
						conexiune.Close();
						conexiune.Dispose();
					}
					catch(Exception eroare)
					{MessageBox.Show("Eroare2:\r\n"+eroare.ToString());}
				}
			}
			else if(pb[1].Length>0)
			{
				// Same three cache files as the MySQL path, fetched from the SITE base URL with
				// the escaped user and password.
				System.Net.WebClient Client = new WebClient ();
				Client.DownloadFile(pb[1]+"/central/getclienti.php?user="+Uri.EscapeDataString(autentificare[0])+"&pass="+Uri.EscapeDataString(autentificare[1])+"&firma="+firma, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti_centrali.txt");
				Client.DownloadFile(pb[1]+"/central/getprop.php?user="+Uri.EscapeDataString(autentificare[0])+"&pass="+Uri.EscapeDataString(autentificare[1])+"&firma="+firma, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"proprietati_centrale.txt");
				Client.DownloadFile(pb[1]+"/central/getpunctedef.php?user="+Uri.EscapeDataString(autentificare[0])+"&pass="+Uri.EscapeDataString(autentificare[1])+"&firma="+firma, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite_centrale.txt");
			}
			else
			{
				// Fallback used when pb.txt gives no TIPB and no SITE.
				MessageBox.Show("doarcentrale");
				System.Net.WebClient Client = new WebClient ();
				Client.DownloadFile(server_selnodex+"/central/getclienti.php?user="+Uri.EscapeDataString(autentificare[0])+"&pass="+Uri.EscapeDataString(autentificare[1])+"&firma="+firma, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti_centrali.txt");
				Client.DownloadFile(server_selnodex+"/central/getprop.php?user="+Uri.EscapeDataString(autentificare[0])+"&pass="+Uri.EscapeDataString(autentificare[1])+"&firma="+firma, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"proprietati_centrale.txt");
				Client.DownloadFile(server_selnodex+"/central/getpunctedef.php?user="+Uri.EscapeDataString(autentificare[0])+"&pass="+Uri.EscapeDataString(autentificare[1])+"&firma="+firma, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite_centrale.txt");
			}
			if(System.IO.File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti_centrali.txt")==true)
			{
				StreamReader sr=System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti_centrali.txt");
				string iloc;
				while((iloc = sr.ReadLine()) != null)
				{
					string[] puncte=iloc.Split('\t');
					// A line needs at least 21 fields; shorter lines are skipped and fields beyond
					// the 21st are dropped.
					if(puncte.Length>20)
					{
						this.listView1.Items.Add(new ListViewItem(new string[21]{puncte[0],puncte[1],puncte[2],puncte[3],puncte[4],puncte[5],puncte[6],puncte[7],puncte[8],puncte[9],puncte[10],puncte[11],puncte[12],puncte[13],puncte[14],puncte[15],puncte[16],puncte[17],puncte[18],puncte[19],puncte[20]}));
					}
				}
				sr.Close();
			}
			else
			{
				MessageBox.Show("The clienti_centrali.txt file was moved, removed or renamed unauthorised!");
				this.Close();
			}

			if(System.IO.File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"proprietati_centrale.txt")==true)
			{
				StreamReader sr1=System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"proprietati_centrale.txt");
				string iloc1;
				while((iloc1 = sr1.ReadLine()) != null)
				{
					string[] prop=iloc1.Split('\t');
					// The property number comes from the code after its first character, e.g. P7
					// gives 7; a line with fewer than two fields throws here.
					if(prop[1].ToLower()=="capturat")
					{
						icapturat=int.Parse(prop[0].Substring(1));
					}
					// Only codes P1 to P10 rename and widen their column; other codes are ignored.
					switch(prop[0])
					{
						case "P1":
							this.P1.Text=prop[1];
							this.P1.Width=60;
							break;
						case "P2":
							this.P2.Text=prop[1];
							this.P2.Width=60;
							break;
						case "P3":
							this.P3.Text=prop[1];
							this.P3.Width=60;
							break;
						case "P4":
							this.P4.Text=prop[1];
							this.P4.Width=60;
							break;
						case "P5":
							this.P5.Text=prop[1];
							this.P5.Width=60;
							break;
						case "P6":
							this.P6.Text=prop[1];
							this.P6.Width=60;
							break;
						case "P7":
							this.P7.Text=prop[1];
							this.P7.Width=60;
							break;
						case "P8":
							this.P8.Text=prop[1];
							this.P8.Width=60;
							break;
						case "P9":
							this.P9.Text=prop[1];
							this.P9.Width=60;
							break;
						case "P10":
							this.P10.Text=prop[1];
							this.P10.Width=60;
							break;
					}
				}
				sr1.Close();
			}
			else
			{
				MessageBox.Show("The proprietati_centrale.txt file was moved, removed or renamed unauthorised!");
				this.Close();
			}


			this.tippunct.Items.Clear();
			this.lst_tip.Items.Clear();
			// Each line gives a type name and its icon name, e.g. a line holding A, a tab and red
			// sets red.gif as the icon for type A.
			if(System.IO.File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite_centrale.txt")==true)
			{
				StreamReader sr=System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite_centrale.txt");
				string iloc=null;
				while((iloc = sr.ReadLine()) != null)
				{
					string[] prop=iloc.Split('\t');
					this.tippunct.Items.Add(prop[0]);
					this.lst_tip.Items.Add(new ListViewItem(new string[2]{prop[0],prop[1]}));
				}
				sr.Close();
			}
			else
			{
				MessageBox.Show("The puncte_definite_centrale.txt file was moved, removed or renamed unauthorised!");
				this.Close();
			}
			// Types start unchecked.
			for(int i=0;i<this.lst_tip.Items.Count;i++)this.lst_tip.Items[i].Checked=false;


			if(System.IO.File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"judete.txt")==true)
			{
				StreamReader sr=System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"judete.txt");
				string iloc;
				while((iloc = sr.ReadLine()) != null)
				{
					string[] judet=iloc.Split('\t');
					this.judet.Items.Add(judet[0]);
				}
				sr.Close();
			}
			else
			{
				MessageBox.Show("The judete.txt file was moved, removed or renamed unauthorised!");
				this.Close();
			}
			// judete.txt must give at least one county, since selecting index 0 of an empty list
			// throws.
			this.judet.SelectedIndex=0;
			
			// Built after the rows are loaded, so the list appears sorted by column 0 in ascending
			// order.
			m_sortMgr = new ListViewSortManager(this.listView1,
				new Type[] {
							   typeof(ListViewTextSort),
							   typeof(ListViewTextSort),
							   typeof(ListViewTextSort),
							   typeof(ListViewInt32Sort),
							   typeof(ListViewInt32Sort),
							   typeof(ListViewInt32Sort),
							   typeof(ListViewInt32Sort),
							   typeof(ListViewTextSort),
							   typeof(ListViewTextSort)
						   },
				0,
				SortOrder.Ascending);
		}

		/// <summary>
		/// Escapes a value for use inside a single-quoted MySQL string; null becomes an empty
		/// string.
		/// </summary>
		private static string EscapeSql(string valoare)
		{
			if(valoare==null) return "";
			// Backslashes are doubled before quotes are escaped; the reverse order would double
			// the backslash just added, e.g. a'b must become a\'b, not a\\'b.
			return valoare.Replace("\\","\\\\").Replace("'","\\'");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
