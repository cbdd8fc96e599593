/*
 * Sets up a form that hosts a Flash map control for one map address and readies its option lists
 * from text files in the current directory. The constructor reads harta.txt and factori.txt,
 * writing default copies when they are missing. It then reads the proxy settings and works out the
 * locality from the address. After the designer builds the controls, it fills the point-type list,
 * event list and map combo, and reads the captured-property index. Last, it shows the form, probes
 * the address with a web request through the optional proxy, and loads the address into the Flash
 * control, also doing so on a fallback path when the probe does not succeed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Net;
using System.IO;
using Joaqs.UI;
using Internet;

namespace SELNODEX
{
	public partial class Form_swf : System.Windows.Forms.Form
	{
		/// <summary>
		/// Flash ActiveX control that plays the map; the constructor loads the address into it with
		/// LoadMovie on layer 0.
		/// </summary>
		internal AxShockwaveFlashObjects.AxShockwaveFlash axShockwaveFlash1;
		/// <summary>
		/// Status label: set to "Map online. Loading map ..." when the probe succeeds and hidden on
		/// the failure paths.
		/// </summary>
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Native import: the caller passes the locality as a char array plus a latitude and
		/// longitude as doubles, and gets back a Point.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("balu.dll")]
		public static extern Point xy_din_latlon(char[] localitate,double latitudine,double longitudine);

		/// <summary>
		/// GDI BitBlt copies a rectangle of pixels from a source device context to a destination
		/// one; dwRop selects the raster operation.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		private static extern bool BitBlt(IntPtr hdcDest,int nXDest,int nYDest,int nWidth,int nHeight,IntPtr hdcSrc,int nXSrc,int nYSrc,int dwRop);


		internal string limbaj="romana";		
		internal int index_limbaj=0;
		/// <summary>
		/// Default distance factor; replaced by the first line of factori.txt when that line
		/// parses.
		/// </summary>
		internal double factor_distanta=1.07;			
		/// <summary>
		/// Default zone list, delimited by semicolons with a leading and a trailing one, so every
		/// entry, first and last included, has ';' on both sides; the second line of harta.txt
		/// replaces it.
		/// </summary>
		internal string zonele_desenate=";K-34-10;K-34-11;K-34-12;K-35-1;K-35-10;K-35-15;K-35-16;K-35-2;K-35-3;K-35-4;K-35-5;K-35-8;K-35-9;L-34-10;L-34-103;L-34-104;L-34-105;L-34-106;L-34-107;L-34-108;L-34-11;L-34-115;L-34-116;L-34-117;L-34-118;L-34-119;L-34-12;L-34-120;L-34-128;L-34-129;L-34-130;L-34-131;L-34-132;L-34-142;L-34-143;L-34-144;L-34-20;L-34-21;L-34-22;L-34-23;L-34-24;L-34-32;L-34-33;L-34-34;L-34-35;L-34-36;L-34-43;L-34-44;L-34-45;L-34-46;L-34-47;L-34-48;L-34-55;L-34-56;L-34-57;L-34-58;L-34-59;L-34-60;L-34-65;L-34-66;L-34-67;L-34-68;L-34-69;L-34-70;L-34-71;L-34-72;L-34-77;L-34-78;L-34-79;L-34-80;L-34-81;L-34-82;L-34-83;L-34-84;L-34-9;L-34-90;L-34-91;L-34-92;L-34-93;L-34-94;L-34-95;L-34-96;L-35-1;L-35-100;L-35-101;L-35-102;L-35-103;L-35-104;L-35-105;L-35-106;L-35-107;L-35-108;L-35-109;L-35-110;L-35-111;L-35-112;L-35-113;L-35-114;L-35-115;L-35-116;L-35-117;L-35-118;L-35-119;L-35-120;L-35-121;L-35-122;L-35-123;L-35-124;L-35-125;L-35-126;L-35-127;L-35-128;L-35-129;L-35-13;L-35-130;L-35-133;L-35-134;L-35-135;L-35-136;L-35-137;L-35-138;L-35-139;L-35-14;L-35-140;L-35-141;L-35-142;L-35-15;L-35-16;L-35-17;L-35-18;L-35-19;L-35-2;L-35-20;L-35-25;L-35-26;L-35-27;L-35-28;L-35-29;L-35-3;L-35-30;L-35-31;L-35-32;L-35-33;L-35-37;L-35-38;L-35-39;L-35-4;L-35-40;L-35-41;L-35-42;L-35-43;L-35-44;L-35-45;L-35-49;L-35-5;L-35-50;L-35-51;L-35-52;L-35-53;L-35-54;L-35-55;L-35-56;L-35-57;L-35-6;L-35-61;L-35-62;L-35-63;L-35-64;L-35-65;L-35-66;L-35-67;L-35-68;L-35-69;L-35-7;L-35-73;L-35-74;L-35-75;L-35-76;L-35-77;L-35-78;L-35-79;L-35-80;L-35-81;L-35-85;L-35-86;L-35-87;L-35-88;L-35-89;L-35-90;L-35-91;L-35-92;L-35-93;L-35-94;L-35-95;L-35-96;L-35-97;L-35-98;L-35-99;M-34-142;M-34-143;M-34-144;M-35-137;M-35-138;M-35-139;";
		/// <summary>
		/// Map zone name, replaced by the first line of harta.txt; the map combo leaves out any
		/// entry equal to it.
		/// </summary>
		internal string zonazoster="Romania";
		internal string server="";
		internal string user="";
        internal string pass = "";
		internal int disp=0;
		internal string iddisp="0";
		internal disper disper2=null;		
		internal Form1 parinte=null;
		internal string adresa=null;
		internal string[] luna=null;
		internal string localitatea="";
		internal string firma="";
		internal string georeze="";
		internal string georezeh="";
		internal string georezehdet="";
        internal string argumente_vizualizare = "";
        /// <summary>
        /// Thresholds default to 3 and 120; nothing in the constructor changes them.
        /// </summary>
        internal Bitmap[] bitmape = null;
		private RichTextBox container = null;		
		internal double abatere_limita=3;
		internal double stationare_limita=120;
		internal string loggeofpuncte="";
        internal string upsloggeofpuncte = "";
        internal string upslog = "";
		/// <summary>
		/// Stays -1 unless proprietati.txt has a row marked "capturat".
		/// </summary>
		internal int icapturat=-1;		
		/// <summary>
		/// Holds the same constructor argument as adresa.
		/// </summary>
		private string address="";
		
		/// <summary>
		/// Proxy host, port, user and password from proxy.txt; empty strings mean that setting was
		/// not given.
		/// </summary>
		internal string sproxy="";
		internal string sport="";
		internal string suser="";
		internal string spass="";
		
		public Form_swf(string adresa)
		{
			address=adresa;
			// Month abbreviations with index 0 for the first month, so luna[m-1] gives month m.
			luna=new string [12];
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
			this.adresa=adresa;

			// When harta.txt is missing, it is created with the zone name on line one and the same
			// default list as zonele_desenate on line two, so the next run reads back the same
			// values.
			if (!File.Exists(	Directory.GetCurrentDirectory() +
				Path.DirectorySeparatorChar + "harta.txt"))
			{//daca nu exista il scriu 
				StreamWriter Write = File.CreateText(	Directory.GetCurrentDirectory() +
					Path.DirectorySeparatorChar + "harta.txt");
				try 
				{
					Write.Write("Romania\r\n;K-34-10;K-34-11;K-34-12;K-35-1;K-35-10;K-35-15;K-35-16;K-35-2;K-35-3;K-35-4;K-35-5;K-35-8;K-35-9;L-34-10;L-34-103;L-34-104;L-34-105;L-34-106;L-34-107;L-34-108;L-34-11;L-34-115;L-34-116;L-34-117;L-34-118;L-34-119;L-34-12;L-34-120;L-34-128;L-34-129;L-34-130;L-34-131;L-34-132;L-34-142;L-34-143;L-34-144;L-34-20;L-34-21;L-34-22;L-34-23;L-34-24;L-34-32;L-34-33;L-34-34;L-34-35;L-34-36;L-34-43;L-34-44;L-34-45;L-34-46;L-34-47;L-34-48;L-34-55;L-34-56;L-34-57;L-34-58;L-34-59;L-34-60;L-34-65;L-34-66;L-34-67;L-34-68;L-34-69;L-34-70;L-34-71;L-34-72;L-34-77;L-34-78;L-34-79;L-34-80;L-34-81;L-34-82;L-34-83;L-34-84;L-34-9;L-34-90;L-34-91;L-34-92;L-34-93;L-34-94;L-34-95;L-34-96;L-35-1;L-35-100;L-35-101;L-35-102;L-35-103;L-35-104;L-35-105;L-35-106;L-35-107;L-35-108;L-35-109;L-35-110;L-35-111;L-35-112;L-35-113;L-35-114;L-35-115;L-35-116;L-35-117;L-35-118;L-35-119;L-35-120;L-35-121;L-35-122;L-35-123;L-35-124;L-35-125;L-35-126;L-35-127;L-35-128;L-35-129;L-35-13;L-35-130;L-35-133;L-35-134;L-35-135;L-35-136;L-35-137;L-35-138;L-35-139;L-35-14;L-35-140;L-35-141;L-35-142;L-35-15;L-35-16;L-35-17;L-35-18;L-35-19;L-35-2;L-35-20;L-35-25;L-35-26;L-35-27;L-35-28;L-35-29;L-35-3;L-35-30;L-35-31;L-35-32;L-35-33;L-35-37;L-35-38;L-35-39;L-35-4;L-35-40;L-35-41;L-35-42;L-35-43;L-35-44;L-35-45;L-35-49;L-35-5;L-35-50;L-35-51;L-35-52;L-35-53;L-35-54;L-35-55;L-35-56;L-35-57;L-35-6;L-35-61;L-35-62;L-35-63;L-35-64;L-35-65;L-35-66;L-35-67;L-35-68;L-35-69;L-35-7;L-35-73;L-35-74;L-35-75;L-35-76;L-35-77;L-35-78;L-35-79;L-35-80;L-35-81;L-35-85;L-35-86;L-35-87;L-35-88;L-35-89;L-35-90;L-35-91;L-35-92;L-35-93;L-35-94;L-35-95;L-35-96;L-35-97;L-35-98;L-35-99;M-34-142;M-34-143;M-34-144;M-35-137;M-35-138;M-35-139;");
					Write.Flush();
					Write.Close();
				}
				finally
				{
					// The finally block disposes the writer even if Write throws, so the file
					// handle is released.
					if (Write != null) ((IDisposable)Write).Dispose();
				}
			}
			else
			{
				StreamReader Reader = File.OpenText(	Directory.GetCurrentDirectory() +
					Path.DirectorySeparatorChar + "harta.txt");
				string line=null;
				// Each read is separate, so a file with only one line updates zonazoster and keeps
				// the default zone list.
				if ((line = Reader.ReadLine()) != null)
				{
					try
					{
						zonazoster=line;
					}
					catch
					{
					}
				}
				if ((line = Reader.ReadLine()) != null)
				{
					try
					{
						zonele_desenate=line;					
					}
					catch
					{
					}
				}
				Reader.Close();
			}

			if (!File.Exists(	Directory.GetCurrentDirectory() +
				Path.DirectorySeparatorChar + "factori.txt"))
			{//daca nu exista il scriu 
				StreamWriter Write = File.CreateText(	Directory.GetCurrentDirectory() +
					Path.DirectorySeparatorChar + "factori.txt");
				try 
				{
					Write.Write("1.07");
					Write.Flush();
					Write.Close();
				}
				finally
				{
					if (Write != null) ((IDisposable)Write).Dispose();
				}
			}
			else
			{
				StreamReader Reader = File.OpenText(	Directory.GetCurrentDirectory() +
					Path.DirectorySeparatorChar + "factori.txt");
				string line=null;
				// Only the first line counts; an empty file leaves the default 1.07.
				if ((line = Reader.ReadLine()) != null)
				{
					try
					{
						// Parsed with the invariant culture, so "1.07" reads the same whatever the
						// machine's decimal separator; on any failure the factor stays 1.07.
						factor_distanta=double.Parse(line, System.Globalization.CultureInfo.InvariantCulture);
					}
					catch
					{
					}
				}

				Reader.Close();
			}

			if (File.Exists(Directory.GetCurrentDirectory() + 
				Path.DirectorySeparatorChar + "proxy.txt"))
			{//citire proxy
				StreamReader Reader = File.OpenText(
					Directory.GetCurrentDirectory() + 
					Path.DirectorySeparatorChar + "proxy.txt");
				string line=null;
				// A line is used only when the key sits at column 0 and text follows it; e.g.
				// "Port:\t8080" gives Substring(5) = "\t8080", and trimming yields "8080". When a
				// key repeats, the last such line wins.
				while ((line = Reader.ReadLine()) != null)
				{            
					if (line.IndexOf("Proxy:")==0 && line.Length>6)
					{
						sproxy=line.Substring(6).Trim().Trim('\t');
					}
					else if (line.IndexOf("Port:")==0 && line.Length>5)
					{
						sport=line.Substring(5).Trim().Trim('\t');
					}
					else if (line.IndexOf("User:")==0 && line.Length>5)
					{
						suser=line.Substring(5).Trim().Trim('\t');
					}
					else if (line.IndexOf("Parola:")==0 && line.Length>7)
					{
						spass=line.Substring(7).Trim().Trim('\t');
					}
				}
				Reader.Close();
			}		


			// The locality is the path segment after "orase/": for ".../orase/Cluj/h.swf" the
			// first Substring gives "Cluj/h.swf" and the second cuts at the next '/' to give
			// "Cluj". Addresses containing "/europa/" past position 0 get "Europa" instead.
			if (this.adresa.IndexOf("/europa/")>0)
			{
				localitatea="Europa";
			}
			else
			{
				localitatea=this.adresa.Substring(this.adresa.IndexOf("orase/")+6);
				localitatea=localitatea.Substring(0,localitatea.IndexOf("/"));
			}
			// The controls come into being here, so this call must come before setlanguage and
			// before any use of lst_tip, lst_ev, harti or label1 below.
			InitializeComponent();
			setlanguage(0,"","");
			
			if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "firma.txt"))
			{
				StreamReader reader = File.OpenText(Directory.GetCurrentDirectory() + 
					Path.DirectorySeparatorChar + "firma.txt");
				string line=null;
				if ((line = reader.ReadLine()) != null)
					firma=line.Substring(line.IndexOf('\t')+1);
				reader.Close();
			}

			lst_tip.Items.Clear();
			// Each line is split on tabs and its first two columns become a row; after the file is
			// read, an extra "FP" row with an empty second column is appended.
			if (File.Exists (Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + 
				"image" + Path.DirectorySeparatorChar + "puncte_definite.txt")==true)
				{
					StreamReader reader = File.OpenText(Directory.GetCurrentDirectory() + 
						Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "puncte_definite.txt");
					string line=null;
					while ((line = reader.ReadLine()) != null) 
					{
						string[] linie=line.Split('\t');
						lst_tip.Items.Add(new ListViewItem(new string[] {linie[0],linie[1]}));
					}
					reader.Close();
					lst_tip.Items.Add(new ListViewItem(new string[] {"FP",""}));
				}
				else
				{
					MessageBox.Show("The puncte_definite.txt file was moved, removed or renamed unauthorised!");
					this.Close(); //sa nu mai ruleze daca modificam puncte_definite.txt (spre exemplu, stergem o linie)
				}

            // Starts every point-type row unchecked, the "FP" row included.
            for (int i=0;i<lst_tip.Items.Count;i++) lst_tip.Items[i].Checked=false;

			lst_ev.Items.Clear();
			if (File.Exists (Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "inputuri.txt")==true)
			{
				StreamReader reader = File.OpenText(Directory.GetCurrentDirectory() + 
					Path.DirectorySeparatorChar + "inputuri.txt");
				string line=null;
				while ((line = reader.ReadLine()) != null) 
				{
                    string[] linie = line.Split('\t');
					// Each event row takes the first three tab-separated columns of its line.
					lst_ev.Items.Add(new ListViewItem(new string[] {linie[0],linie[1],linie[2]}));
				}
				reader.Close();
			}
			else
			{
				MessageBox.Show("The inputuri.txt file was moved, removed or renamed unauthorised!");
				this.Close(); //sa nu mai ruleze daca modificam inputuri.txt (spre exemplu, stergem o linie)
			}

			for (int i=0;i<lst_ev.Items.Count;i++) lst_ev.Items[i].Checked=false;

			harti.Items.Clear();
			if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "harti.txt"))
			{
				StreamReader reader = File.OpenText(Directory.GetCurrentDirectory() + 
					Path.DirectorySeparatorChar + "harti.txt");
				string line=null;
				while ((line = reader.ReadLine())!=null)
					if (line!=localitatea && line!=zonazoster) harti.Items.Add(line);
				reader.Close();
			}
			if (harti.Items.Count>0) harti.SelectedIndex=0;


			if (File.Exists (Directory.GetCurrentDirectory() + 
				Path.DirectorySeparatorChar + "proprietati.txt")==true)
			{
				StreamReader reader = File.OpenText(Directory.GetCurrentDirectory() + 
					Path.DirectorySeparatorChar + "proprietati.txt");
				string line=null;
				while ((line = reader.ReadLine()) != null) 
				{
					string[] linie=line.Split('\t');
					// The comparison lower-cases only the second column, so "Capturat" matches as
					// well; the first match ends the scan. The index comes from the first column
					// minus its first character, e.g. "I3\tcapturat" gives 3.
					if (linie.Length>1 && linie[1].ToLower()=="capturat")
					{
						icapturat=int.Parse(linie[0].Substring(1));
						break;
					}
				}
				reader.Close();
			}
			// Created here but not placed on the form.
			container = new RichTextBox();      
			// The form is shown and repainted before the network probe, so it is visible while the
			// request blocks.
			Show();
			this.Refresh();
			// Stays true unless the probe receives an HTTP response and starts loading the map.
			bool bfail=true;

			try
			{
				Internet.Connection connection = new Internet.Connection();
				// The web request is made only when the connection check reports a network;
				// otherwise a warning lists things to check.
				if (connection.State())
				{
					// Requests are sent without waiting for an HTTP 100-Continue reply from the
					// server.
					System.Net.ServicePointManager.Expect100Continue = false;
					System.Net.WebRequest Request=System.Net.WebRequest.Create(this.adresa);			
					// The explicit proxy is set only when both host and port were read; the port
					// text is parsed as an int.
					if (sproxy.Length>0 && sport.Length>0)
					{
						Request.Proxy = new System.Net.WebProxy(sproxy,int.Parse(sport));
					}
					// Default Windows credentials go to the proxy first; a user and password from
					// proxy.txt replace them only when both are non-empty.
					Request.Proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;			
					if (suser.Length>0 && spass.Length>0)
					{
						Request.Proxy.Credentials=new System.Net.NetworkCredential(suser,spass);
					}
					System.Net.WebResponse Response = null;
					try
					{
						// The response body is never read: getting an HTTP response is the sign
						// that the map is reachable, and the finally block closes it.
						Response=Request.GetResponse();
						if (Response is System.Net.HttpWebResponse)
						{   
							label1.Text="Map online. Loading map ...";
							axShockwaveFlash1.LoadMovie (0, this.adresa);
							bfail=false;
						}
						else
						{
							label1.Visible=false;
							MessageBox.Show("The map connot be accessed. Try later");
						}
					}
					catch(Exception ex)
					{				
						label1.Visible=false;
						// The error is classed by searching the exception text for known phrases,
						// checked in this order so the first match wins; anything else gets the
						// generic "Connect error!" message.
						if (ex.ToString().IndexOf("The operation has timed-out")>=0)
						{
							MessageBox.Show(ex.ToString()+"\n\n\nThe server cannot be accessed. Try later","Probleme",MessageBoxButtons.OK,MessageBoxIcon.Warning);					
						}
						else if (ex.ToString().IndexOf("Not Found")>=0)
						{
							MessageBox.Show(ex.ToString()+"\n\n\nThe map was moved. Try later","Probleme",MessageBoxButtons.OK,MessageBoxIcon.Warning);					
						}
						else if (ex.ToString().IndexOf("proxy name could not be resolved")>=0)
						{
							MessageBox.Show(ex.ToString()+"\n\n\nProxy incorrect.","Probleme",MessageBoxButtons.OK,MessageBoxIcon.Warning);			
						}
						else if (ex.ToString().IndexOf("Unable to connect to the remote server")>=0)
						{
							MessageBox.Show(ex.ToString()+"\n\n\nYou have no internet access. Verify if you need a proxy","Probleme",MessageBoxButtons.OK,MessageBoxIcon.Warning);			
						}	
						else
						{
							MessageBox.Show(ex.ToString()+"\n\n\nConnect error!","Probleme",MessageBoxButtons.OK,MessageBoxIcon.Warning);			
						}
					}
					finally
					{
						if (Response!=null)
						{
							Response.Close();
						}
					}
				}
				else
				{
					MessageBox.Show("You have no network access. Verify if:\n\n  1. you have network card;\n  2. the network cable is connected;\n  3. network setting is correct","Eroare",MessageBoxButtons.OK,MessageBoxIcon.Warning);							
				}
			}
			catch
			{                
				//eroare necunoscuta
			}

			// Fallback path: warns the user, loads the address into the Flash control anyway and
			// hides the status label.
			if (bfail)
			{
				MessageBox.Show("Your computer have no all needed libraries\nor have some internet access restriction or some local restriction on your user\nWe will try to connect using your browser settings\nWait any minutes for the map (until the interface become accesible)");
				axShockwaveFlash1.LoadMovie (0, this.adresa);
				label1.Visible=false;
			}
		}

		/// <summary>
		/// Disposes the designer's component container when disposing is true, then lets the base
		/// form release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// XML document and element fields; the constructor assigns none of them, so they start as
		/// null.
		/// </summary>
		private XmlDocument xmldoc;
		private XmlNode xmlnode;
		private XmlElement date;
		private XmlElement firme;
		private XmlElement firm;
		private XmlElement puncte;
		private XmlElement punct;
		private XmlElement events;
		private XmlElement eventu;
		private XmlElement elemente;
		private XmlText xmltext;

		/// <summary>
		/// Map-name combo, filled from harti.txt in the constructor.
		/// </summary>
		private Joaqs.UI.XpComboBox harti;
		private System.Windows.Forms.Label label3;
		private Joaqs.UI.XpButton xpButton1;
		private Joaqs.UI.XpButton button6;
		private Joaqs.UI.XpButton button5;
		private Joaqs.UI.XpButton button4;
		private Joaqs.UI.XpButton button3;
		private Joaqs.UI.XpButton button2;
		private System.Windows.Forms.Label label2;
		private Joaqs.UI.XpButton geofencing;
		private Joaqs.UI.XpButton button1;
		private Joaqs.UI.XpButton xpButton2;
		private Joaqs.UI.XpButton xpButton4;
		private System.Windows.Forms.ListView lst_tip;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private Joaqs.UI.XpButton xpButton3;
		private System.Windows.Forms.Label label4;
		private Joaqs.UI.XpButton xpButton5;
		private System.Windows.Forms.ListView lst_ev;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private Joaqs.UI.XpButton xpButton6;
		private Joaqs.UI.XpButton xpButton7;
		private System.Windows.Forms.RichTextBox gtext;
		private Joaqs.UI.InputTextBox gmes;
		private Joaqs.UI.XpButton xpButton10;

		/// <summary>
		/// Designer component container, disposed in Dispose when not null.
		/// </summary>
		private System.ComponentModel.Container components = null;
	}
}
