/*
 * Lets the user edit one row of the parent form's listView1, whose 21 columns hold a name, the
 * map, a county joined to an address, X/Y, distance, time, details, type, latitude/longitude and
 * the ten free fields p1..p10. The constructor relabels the controls from config text files
 * through setlanguage, ProcessControls and SetToolStripItems. Helper buttons convert between g:m:s
 * latitude/longitude and X/Y through the parent's conversion methods, and open the locality, map
 * and per-field detail dialogs. Save validates the inputs, reports to a web server when dispecerat
 * is 1, writes into the row chosen by indexul and rewrites clienti.txt from the whole list.
 * plat/plon, indexul and the i* selectors are the state that save reads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Net;
using Joaqs.UI;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for Edit_puncte.
	/// </summary>
	public class Edit_puncte : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private Joaqs.UI.XpButton button2;
		private Joaqs.UI.XpButton save;
		/// <summary>
		/// Free-text details; save refuses tabs and newlines here because each row is stored as one
		/// tab-separated line.
		/// </summary>
		internal System.Windows.Forms.RichTextBox detalii;
		internal System.Windows.Forms.TextBox nume;
		internal System.Windows.Forms.TextBox adresa;
		internal System.Windows.Forms.TextBox x;
		internal System.Windows.Forms.TextBox y;
		/// <summary>
		/// Must parse as a positive Int32 on save; the message calls it meters.
		/// </summary>
		internal System.Windows.Forms.TextBox distanta;
		/// <summary>
		/// Must parse as a positive Int32 on save; the message calls it seconds.
		/// </summary>
		internal System.Windows.Forms.TextBox timp;
		private System.Windows.Forms.Label label8;
		/// <summary>
		/// Holds the current map name, which is passed to every coordinate conversion; the name
		/// "europa" (any case) turns the conversions off.
		/// </summary>
		internal System.Windows.Forms.Label label9;
		internal System.Windows.Forms.PictureBox photo;
		/// <summary>
		/// Point type; its text is looked up in column 0 of parinte.lst_tip to choose the icon
		/// shown in photo.
		/// </summary>
		internal System.Windows.Forms.ComboBox tippunct;
		private System.Windows.Forms.Label label12;
		/// <summary>
		/// County list; its text prefixes the address, joined with '#' in the stored row and with
		/// '~' in the upload.
		/// </summary>
		internal System.Windows.Forms.ComboBox judet;
		/// <summary>
		/// The ten pN boxes become subitems 11 to 20 of the row; icod, isupravegheat and itelefon
		/// pick which of them holds the code, the supervision flag and the phone.
		/// </summary>
		internal System.Windows.Forms.TextBox p1;
		internal System.Windows.Forms.TextBox p2;
		internal System.Windows.Forms.TextBox p3;
		internal System.Windows.Forms.TextBox p4;
		internal System.Windows.Forms.TextBox p8;
		internal System.Windows.Forms.TextBox p7;
		internal System.Windows.Forms.TextBox p5;
		internal System.Windows.Forms.TextBox p6;
		internal System.Windows.Forms.TextBox p10;
		internal System.Windows.Forms.TextBox p9;
		internal System.Windows.Forms.Label label_p1;
		internal System.Windows.Forms.Label label_p2;
		internal System.Windows.Forms.Label label_p3;
		internal System.Windows.Forms.Label label_p4;
		internal System.Windows.Forms.Label label_p7;
		internal System.Windows.Forms.Label label_p5;
		internal System.Windows.Forms.Label label_p6;
		internal System.Windows.Forms.Label label_p8;
		internal System.Windows.Forms.Label label_p9;
		internal System.Windows.Forms.Label label_p10;
		/// <summary>
		/// Hidden box used only to read the server reply file back as text.
		/// </summary>
		private System.Windows.Forms.RichTextBox container;
		private Joaqs.UI.XpButton xpButton1;
		internal System.Windows.Forms.TextBox lat;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		internal System.Windows.Forms.TextBox lon;
		private System.Windows.Forms.Label label13;
		internal System.Windows.Forms.ComboBox SN;
		internal System.Windows.Forms.ComboBox EV;
		private Joaqs.UI.XpButton xpButton2;
		private Joaqs.UI.XpButton xpButton3;
		private Joaqs.UI.XpButton p1_det;
		private Joaqs.UI.XpButton p2_det;
		private Joaqs.UI.XpButton p4_det;
		private Joaqs.UI.XpButton p3_det;
		private Joaqs.UI.XpButton p6_det;
		private Joaqs.UI.XpButton p8_det;
		private Joaqs.UI.XpButton p7_det;
		private Joaqs.UI.XpButton p5_det;
		private Joaqs.UI.XpButton p10_det;
		private Joaqs.UI.XpButton p9_det;
		/// <summary>
		/// Hidden det_pN boxes hold the structure string that detalii_stoc parses for field N.
		/// </summary>
		internal System.Windows.Forms.TextBox det_p1;
		internal System.Windows.Forms.TextBox det_p2;
		internal System.Windows.Forms.TextBox det_p3;
		internal System.Windows.Forms.TextBox det_p4;
		internal System.Windows.Forms.TextBox det_p5;
		internal System.Windows.Forms.TextBox det_p6;
		internal System.Windows.Forms.TextBox det_p8;
		internal System.Windows.Forms.TextBox det_p7;
		internal System.Windows.Forms.TextBox det_p9;
		internal System.Windows.Forms.TextBox det_p10;
		private Joaqs.UI.XpButton xpButton7;
		/// <summary>
		/// Hidden box used to load the downloaded locality files as text.
		/// </summary>
		private System.Windows.Forms.RichTextBox gtext;
		private Joaqs.UI.XpButton xpButton4;
		/// <summary>
		/// Latitude and longitude written by the LL2XY button as signed arc-seconds; when both are
		/// non-empty, save and the map button use them instead of converting x and y.
		/// </summary>
		internal string plat="";
		internal string plon="";
		/// <summary>
		/// Language name read from setari_curente.txt; "romana" means the startup translation pass
		/// is skipped.
		/// </summary>
		internal string limbaj="romana";
		/// <summary>
		/// Language number from limbaje.txt; its text is in column index_limbaj+3 of meniu.txt, and
		/// 0 turns the startup pass off.
		/// </summary>
		internal int index_limbaj=0;
		/// <summary>
		/// Owning form that supplies listView1, lst_tip, the coordinate conversions and the server
		/// login string; it must be set before any handler runs.
		/// </summary>
		internal geofpuncte parinte=null;
		/// <summary>
		/// Code and supervision flag before editing, sent as fcod and fsup; save normalizes
		/// fost_supravegheat to "1" or "0".
		/// </summary>
		internal string fost_cod="";
		internal string fost_supravegheat="";
		/// <summary>
		/// 1-based selectors into p1..p10; a value outside 1..10 leaves that value empty, and
		/// itelefon 0 means no phone.
		/// </summary>
		internal int icod=0;
		internal int isupravegheat=0;
		internal int itelefon=0;
		internal int iperscon=0;
		internal int iparola=0;
		internal int icodalarma=0;
		/// <summary>
		/// When 1, save reads the selected fields and may contact the server before it stores the
		/// row.
		/// </summary>
		internal int dispecerat=0;
		/// <summary>
		/// Row of parinte.listView1 being edited; -1 makes save append a new row, and save sets it
		/// back to -1 after an edit.
		/// </summary>
		internal int indexul=-1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Edit_puncte(geofpuncte parinte) 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must follow InitializeComponent because it renames controls by their current Text;
			// it does not use parinte, so that field can be assigned afterwards.
			setlanguage(0,"","");
			this.parinte=parinte;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; base.Dispose releases the child
			// controls.
			if( disposing )
			{
				if(components != null)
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
			this.save = new Joaqs.UI.XpButton();
			this.detalii = new System.Windows.Forms.RichTextBox();
			this.nume = new System.Windows.Forms.TextBox();
			this.adresa = new System.Windows.Forms.TextBox();
			this.x = new System.Windows.Forms.TextBox();
			this.y = new System.Windows.Forms.TextBox();
			this.distanta = new System.Windows.Forms.TextBox();
			this.timp = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.button2 = new Joaqs.UI.XpButton();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.photo = new System.Windows.Forms.PictureBox();
			this.tippunct = new System.Windows.Forms.ComboBox();
			this.label12 = new System.Windows.Forms.Label();
			this.judet = new System.Windows.Forms.ComboBox();
			this.label_p1 = new System.Windows.Forms.Label();
			this.p1 = new System.Windows.Forms.TextBox();
			this.p2 = new System.Windows.Forms.TextBox();
			this.label_p2 = new System.Windows.Forms.Label();
			this.p3 = new System.Windows.Forms.TextBox();
			this.label_p3 = new System.Windows.Forms.Label();
			this.p4 = new System.Windows.Forms.TextBox();
			this.label_p4 = new System.Windows.Forms.Label();
			this.p8 = new System.Windows.Forms.TextBox();
			this.label_p7 = new System.Windows.Forms.Label();
			this.p7 = new System.Windows.Forms.TextBox();
			this.p5 = new System.Windows.Forms.TextBox();
			this.label_p5 = new System.Windows.Forms.Label();
			this.p6 = new System.Windows.Forms.TextBox();
			this.label_p6 = new System.Windows.Forms.Label();
			this.label_p8 = new System.Windows.Forms.Label();
			this.p10 = new System.Windows.Forms.TextBox();
			this.label_p9 = new System.Windows.Forms.Label();
			this.p9 = new System.Windows.Forms.TextBox();
			this.label_p10 = new System.Windows.Forms.Label();
			this.container = new System.Windows.Forms.RichTextBox();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.lat = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.lon = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.SN = new System.Windows.Forms.ComboBox();
			this.EV = new System.Windows.Forms.ComboBox();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.xpButton3 = new Joaqs.UI.XpButton();
			this.p1_det = new Joaqs.UI.XpButton();
			this.p2_det = new Joaqs.UI.XpButton();
			this.p4_det = new Joaqs.UI.XpButton();
			this.p3_det = new Joaqs.UI.XpButton();
			this.p6_det = new Joaqs.UI.XpButton();
			this.p8_det = new Joaqs.UI.XpButton();
			this.p7_det = new Joaqs.UI.XpButton();
			this.p5_det = new Joaqs.UI.XpButton();
			this.p10_det = new Joaqs.UI.XpButton();
			this.p9_det = new Joaqs.UI.XpButton();
			this.det_p1 = new System.Windows.Forms.TextBox();
			this.det_p2 = new System.Windows.Forms.TextBox();
			this.det_p3 = new System.Windows.Forms.TextBox();
			this.det_p4 = new System.Windows.Forms.TextBox();
			this.det_p5 = new System.Windows.Forms.TextBox();
			this.det_p6 = new System.Windows.Forms.TextBox();
			this.det_p8 = new System.Windows.Forms.TextBox();
			this.det_p7 = new System.Windows.Forms.TextBox();
			this.det_p9 = new System.Windows.Forms.TextBox();
			this.det_p10 = new System.Windows.Forms.TextBox();
			this.xpButton7 = new Joaqs.UI.XpButton();
			this.gtext = new System.Windows.Forms.RichTextBox();
			this.xpButton4 = new Joaqs.UI.XpButton();
			((System.ComponentModel.ISupportInitialize)(this.photo)).BeginInit();
			this.SuspendLayout();
			// 
			// save
			// 
			this.save.Location = new System.Drawing.Point(339, 247);
			this.save.Name = "save";
			this.save.Size = new System.Drawing.Size(63, 23);
			this.save.TabIndex = 20;
			this.save.Text = "Save";
			this.save.Click += new System.EventHandler(this.save_Click);
			// 
			// detalii
			// 
			this.detalii.BackColor = System.Drawing.Color.PapayaWhip;
			this.detalii.ForeColor = System.Drawing.Color.Black;
			this.detalii.Location = new System.Drawing.Point(122, 92);
			this.detalii.Name = "detalii";
			this.detalii.Size = new System.Drawing.Size(186, 44);
			this.detalii.TabIndex = 9;
			this.detalii.Text = "";
			// 
			// nume
			// 
			this.nume.BackColor = System.Drawing.Color.PapayaWhip;
			this.nume.ForeColor = System.Drawing.Color.Black;
			this.nume.Location = new System.Drawing.Point(122, 4);
			this.nume.Name = "nume";
			this.nume.Size = new System.Drawing.Size(186, 20);
			this.nume.TabIndex = 1;
			// 
			// adresa
			// 
			this.adresa.BackColor = System.Drawing.Color.Gainsboro;
			this.adresa.ForeColor = System.Drawing.Color.Black;
			this.adresa.Location = new System.Drawing.Point(186, 26);
			this.adresa.Name = "adresa";
			this.adresa.ReadOnly = true;
			this.adresa.Size = new System.Drawing.Size(108, 20);
			this.adresa.TabIndex = 3;
			// 
			// x
			// 
			this.x.BackColor = System.Drawing.Color.PapayaWhip;
			this.x.Enabled = false;
			this.x.ForeColor = System.Drawing.Color.Black;
			this.x.Location = new System.Drawing.Point(122, 48);
			this.x.Name = "x";
			this.x.Size = new System.Drawing.Size(64, 20);
			this.x.TabIndex = 5;
			// 
			// y
			// 
			this.y.BackColor = System.Drawing.Color.PapayaWhip;
			this.y.Enabled = false;
			this.y.ForeColor = System.Drawing.Color.Black;
			this.y.Location = new System.Drawing.Point(122, 70);
			this.y.Name = "y";
			this.y.Size = new System.Drawing.Size(64, 20);
			this.y.TabIndex = 6;
			// 
			// distanta
			// 
			this.distanta.BackColor = System.Drawing.Color.PapayaWhip;
			this.distanta.ForeColor = System.Drawing.Color.Black;
			this.distanta.Location = new System.Drawing.Point(244, 48);
			this.distanta.Name = "distanta";
			this.distanta.Size = new System.Drawing.Size(64, 20);
			this.distanta.TabIndex = 7;
			// 
			// timp
			// 
			this.timp.BackColor = System.Drawing.Color.PapayaWhip;
			this.timp.ForeColor = System.Drawing.Color.Black;
			this.timp.Location = new System.Drawing.Point(244, 70);
			this.timp.Name = "timp";
			this.timp.Size = new System.Drawing.Size(64, 20);
			this.timp.TabIndex = 8;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(4, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.TabIndex = 6;
			this.label1.Text = "Name";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(4, 26);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 16);
			this.label2.TabIndex = 5;
			this.label2.Text = "Address";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(4, 70);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Y";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(4, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 16);
			this.label4.TabIndex = 7;
			this.label4.Text = "X";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(186, 48);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(58, 16);
			this.label5.TabIndex = 10;
			this.label5.Text = "Distance";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(186, 70);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(58, 16);
			this.label6.TabIndex = 9;
			this.label6.Text = "Time";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(4, 102);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(112, 16);
			this.label7.TabIndex = 8;
			this.label7.Text = "Details";
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(405, 247);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(63, 23);
			this.button2.TabIndex = 21;
			this.button2.Text = "Cancel";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(4, 140);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(112, 16);
			this.label8.TabIndex = 8;
			this.label8.Text = "Map";
			// 
			// label9
			// 
			this.label9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label9.ForeColor = System.Drawing.Color.Black;
			this.label9.Location = new System.Drawing.Point(122, 140);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(170, 16);
			this.label9.TabIndex = 10;
			// 
			// photo
			// 
			this.photo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.photo.Location = new System.Drawing.Point(268, 160);
			this.photo.Name = "photo";
			this.photo.Size = new System.Drawing.Size(40, 40);
			this.photo.TabIndex = 22;
			this.photo.TabStop = false;
			// 
			// tippunct
			// 
			this.tippunct.BackColor = System.Drawing.Color.PapayaWhip;
			this.tippunct.ForeColor = System.Drawing.Color.Black;
			this.tippunct.Location = new System.Drawing.Point(122, 160);
			this.tippunct.Name = "tippunct";
			this.tippunct.Size = new System.Drawing.Size(142, 21);
			this.tippunct.TabIndex = 12;
			this.tippunct.SelectedIndexChanged += new System.EventHandler(this.tippunct_SelectedIndexChanged);
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(4, 162);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(112, 16);
			this.label12.TabIndex = 20;
			this.label12.Text = "Point type";
			// 
			// judet
			// 
			this.judet.BackColor = System.Drawing.Color.PapayaWhip;
			this.judet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.judet.DropDownWidth = 73;
			this.judet.Location = new System.Drawing.Point(122, 26);
			this.judet.Name = "judet";
			this.judet.Size = new System.Drawing.Size(64, 21);
			this.judet.TabIndex = 2;
			// 
			// label_p1
			// 
			this.label_p1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_p1.Location = new System.Drawing.Point(313, 4);
			this.label_p1.Name = "label_p1";
			this.label_p1.Size = new System.Drawing.Size(101, 16);
			this.label_p1.TabIndex = 6;
			this.label_p1.Text = "P1";
			this.label_p1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// p1
			// 
			this.p1.BackColor = System.Drawing.Color.PapayaWhip;
			this.p1.ForeColor = System.Drawing.Color.Black;
			this.p1.Location = new System.Drawing.Point(420, 4);
			this.p1.Name = "p1";
			this.p1.Size = new System.Drawing.Size(322, 20);
			this.p1.TabIndex = 13;
			// 
			// p2
			// 
			this.p2.BackColor = System.Drawing.Color.PapayaWhip;
			this.p2.ForeColor = System.Drawing.Color.Black;
			this.p2.Location = new System.Drawing.Point(420, 26);
			this.p2.Name = "p2";
			this.p2.Size = new System.Drawing.Size(322, 20);
			this.p2.TabIndex = 13;
			// 
			// label_p2
			// 
			this.label_p2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_p2.Location = new System.Drawing.Point(313, 26);
			this.label_p2.Name = "label_p2";
			this.label_p2.Size = new System.Drawing.Size(101, 16);
			this.label_p2.TabIndex = 6;
			this.label_p2.Text = "P2";
			this.label_p2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// p3
			// 
			this.p3.BackColor = System.Drawing.Color.PapayaWhip;
			this.p3.ForeColor = System.Drawing.Color.Black;
			this.p3.Location = new System.Drawing.Point(420, 48);
			this.p3.Name = "p3";
			this.p3.Size = new System.Drawing.Size(322, 20);
			this.p3.TabIndex = 13;
			// 
			// label_p3
			// 
			this.label_p3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_p3.Location = new System.Drawing.Point(313, 48);
			this.label_p3.Name = "label_p3";
			this.label_p3.Size = new System.Drawing.Size(101, 16);
			this.label_p3.TabIndex = 6;
			this.label_p3.Text = "P3";
			this.label_p3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// p4
			// 
			this.p4.BackColor = System.Drawing.Color.PapayaWhip;
			this.p4.ForeColor = System.Drawing.Color.Black;
			this.p4.Location = new System.Drawing.Point(420, 70);
			this.p4.Name = "p4";
			this.p4.Size = new System.Drawing.Size(322, 20);
			this.p4.TabIndex = 13;
			// 
			// label_p4
			// 
			this.label_p4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_p4.Location = new System.Drawing.Point(313, 70);
			this.label_p4.Name = "label_p4";
			this.label_p4.Size = new System.Drawing.Size(101, 16);
			this.label_p4.TabIndex = 6;
			this.label_p4.Text = "P4";
			this.label_p4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// p8
			// 
			this.p8.BackColor = System.Drawing.Color.PapayaWhip;
			this.p8.ForeColor = System.Drawing.Color.Black;
			this.p8.Location = new System.Drawing.Point(420, 158);
			this.p8.Name = "p8";
			this.p8.Size = new System.Drawing.Size(322, 20);
			this.p8.TabIndex = 13;
			// 
			// label_p7
			// 
			this.label_p7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_p7.Location = new System.Drawing.Point(313, 136);
			this.label_p7.Name = "label_p7";
			this.label_p7.Size = new System.Drawing.Size(101, 16);
			this.label_p7.TabIndex = 6;
			this.label_p7.Text = "P7";
			this.label_p7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// p7
			// 
			this.p7.BackColor = System.Drawing.Color.PapayaWhip;
			this.p7.ForeColor = System.Drawing.Color.Black;
			this.p7.Location = new System.Drawing.Point(420, 136);
			this.p7.Name = "p7";
			this.p7.Size = new System.Drawing.Size(322, 20);
			this.p7.TabIndex = 13;
			// 
			// p5
			// 
			this.p5.BackColor = System.Drawing.Color.PapayaWhip;
			this.p5.ForeColor = System.Drawing.Color.Black;
			this.p5.Location = new System.Drawing.Point(420, 92);
			this.p5.Name = "p5";
			this.p5.Size = new System.Drawing.Size(322, 20);
			this.p5.TabIndex = 13;
			// 
			// label_p5
			// 
			this.label_p5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_p5.Location = new System.Drawing.Point(313, 92);
			this.label_p5.Name = "label_p5";
			this.label_p5.Size = new System.Drawing.Size(101, 16);
			this.label_p5.TabIndex = 6;
			this.label_p5.Text = "P5";
			this.label_p5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// p6
			// 
			this.p6.BackColor = System.Drawing.Color.PapayaWhip;
			this.p6.ForeColor = System.Drawing.Color.Black;
			this.p6.Location = new System.Drawing.Point(420, 114);
			this.p6.Name = "p6";
			this.p6.Size = new System.Drawing.Size(322, 20);
			this.p6.TabIndex = 13;
			// 
			// label_p6
			// 
			this.label_p6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_p6.Location = new System.Drawing.Point(313, 114);
			this.label_p6.Name = "label_p6";
			this.label_p6.Size = new System.Drawing.Size(101, 16);
			this.label_p6.TabIndex = 6;
			this.label_p6.Text = "P6";
			this.label_p6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label_p8
			// 
			this.label_p8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_p8.Location = new System.Drawing.Point(313, 158);
			this.label_p8.Name = "label_p8";
			this.label_p8.Size = new System.Drawing.Size(101, 16);
			this.label_p8.TabIndex = 6;
			this.label_p8.Text = "P8";
			this.label_p8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// p10
			// 
			this.p10.BackColor = System.Drawing.Color.PapayaWhip;
			this.p10.ForeColor = System.Drawing.Color.Black;
			this.p10.Location = new System.Drawing.Point(420, 202);
			this.p10.Name = "p10";
			this.p10.Size = new System.Drawing.Size(322, 20);
			this.p10.TabIndex = 13;
			// 
			// label_p9
			// 
			this.label_p9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_p9.Location = new System.Drawing.Point(313, 180);
			this.label_p9.Name = "label_p9";
			this.label_p9.Size = new System.Drawing.Size(101, 16);
			this.label_p9.TabIndex = 6;
			this.label_p9.Text = "P9";
			this.label_p9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// p9
			// 
			this.p9.BackColor = System.Drawing.Color.PapayaWhip;
			this.p9.ForeColor = System.Drawing.Color.Black;
			this.p9.Location = new System.Drawing.Point(420, 180);
			this.p9.Name = "p9";
			this.p9.Size = new System.Drawing.Size(322, 20);
			this.p9.TabIndex = 13;
			// 
			// label_p10
			// 
			this.label_p10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_p10.Location = new System.Drawing.Point(313, 202);
			this.label_p10.Name = "label_p10";
			this.label_p10.Size = new System.Drawing.Size(101, 16);
			this.label_p10.TabIndex = 6;
			this.label_p10.Text = "P10";
			this.label_p10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// container
			// 
			this.container.Location = new System.Drawing.Point(340, 230);
			this.container.Name = "container";
			this.container.Size = new System.Drawing.Size(26, 16);
			this.container.TabIndex = 24;
			this.container.Text = "";
			this.container.Visible = false;
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(0, 214);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(73, 16);
			this.xpButton1.TabIndex = 19;
			this.xpButton1.Text = "LL2XY";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// lat
			// 
			this.lat.BackColor = System.Drawing.Color.PapayaWhip;
			this.lat.ForeColor = System.Drawing.Color.Black;
			this.lat.Location = new System.Drawing.Point(122, 184);
			this.lat.Name = "lat";
			this.lat.Size = new System.Drawing.Size(108, 20);
			this.lat.TabIndex = 13;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(79, 186);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(40, 16);
			this.label10.TabIndex = 8;
			this.label10.Text = "Lat";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(79, 206);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(40, 16);
			this.label11.TabIndex = 8;
			this.label11.Text = "Lon";
			// 
			// lon
			// 
			this.lon.BackColor = System.Drawing.Color.PapayaWhip;
			this.lon.ForeColor = System.Drawing.Color.Black;
			this.lon.Location = new System.Drawing.Point(122, 206);
			this.lon.Name = "lon";
			this.lon.Size = new System.Drawing.Size(108, 20);
			this.lon.TabIndex = 15;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(36, 228);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(146, 16);
			this.label13.TabIndex = 8;
			this.label13.Text = "Format: g:m:s.sss";
			// 
			// SN
			// 
			this.SN.BackColor = System.Drawing.Color.PapayaWhip;
			this.SN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.SN.DropDownWidth = 73;
			this.SN.Items.AddRange(new object[] {
														"N",
														"S"});
			this.SN.Location = new System.Drawing.Point(230, 184);
			this.SN.Name = "SN";
			this.SN.Size = new System.Drawing.Size(34, 21);
			this.SN.TabIndex = 14;
			// 
			// EV
			// 
			this.EV.BackColor = System.Drawing.Color.PapayaWhip;
			this.EV.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.EV.DropDownWidth = 73;
			this.EV.Items.AddRange(new object[] {
													  "E",
													  "V"});
			this.EV.Location = new System.Drawing.Point(230, 206);
			this.EV.Name = "EV";
			this.EV.Size = new System.Drawing.Size(34, 21);
			this.EV.TabIndex = 16;
			// 
			// xpButton2
			// 
			this.xpButton2.Location = new System.Drawing.Point(0, 198);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(73, 16);
			this.xpButton2.TabIndex = 18;
			this.xpButton2.Text = "LIM";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// xpButton3
			// 
			this.xpButton3.Location = new System.Drawing.Point(0, 182);
			this.xpButton3.Name = "xpButton3";
			this.xpButton3.Size = new System.Drawing.Size(73, 16);
			this.xpButton3.TabIndex = 17;
			this.xpButton3.Text = "XY2LL";
			this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
			// 
			// p1_det
			// 
			this.p1_det.Location = new System.Drawing.Point(744, 4);
			this.p1_det.Name = "p1_det";
			this.p1_det.Size = new System.Drawing.Size(62, 20);
			this.p1_det.TabIndex = 25;
			this.p1_det.Text = "Detalii";
			this.p1_det.Click += new System.EventHandler(this.p1_det_Click);
			// 
			// p2_det
			// 
			this.p2_det.Location = new System.Drawing.Point(744, 26);
			this.p2_det.Name = "p2_det";
			this.p2_det.Size = new System.Drawing.Size(62, 20);
			this.p2_det.TabIndex = 25;
			this.p2_det.Text = "Detalii";
			this.p2_det.Click += new System.EventHandler(this.p2_det_Click);
			// 
			// p4_det
			// 
			this.p4_det.Location = new System.Drawing.Point(744, 70);
			this.p4_det.Name = "p4_det";
			this.p4_det.Size = new System.Drawing.Size(62, 20);
			this.p4_det.TabIndex = 25;
			this.p4_det.Text = "Detalii";
			this.p4_det.Click += new System.EventHandler(this.p4_det_Click);
			// 
			// p3_det
			// 
			this.p3_det.Location = new System.Drawing.Point(744, 48);
			this.p3_det.Name = "p3_det";
			this.p3_det.Size = new System.Drawing.Size(62, 20);
			this.p3_det.TabIndex = 25;
			this.p3_det.Text = "Detalii";
			this.p3_det.Click += new System.EventHandler(this.p3_det_Click);
			// 
			// p6_det
			// 
			this.p6_det.Location = new System.Drawing.Point(744, 114);
			this.p6_det.Name = "p6_det";
			this.p6_det.Size = new System.Drawing.Size(62, 20);
			this.p6_det.TabIndex = 25;
			this.p6_det.Text = "Detalii";
			this.p6_det.Click += new System.EventHandler(this.p6_det_Click);
			// 
			// p8_det
			// 
			this.p8_det.Location = new System.Drawing.Point(744, 158);
			this.p8_det.Name = "p8_det";
			this.p8_det.Size = new System.Drawing.Size(62, 20);
			this.p8_det.TabIndex = 25;
			this.p8_det.Text = "Detalii";
			this.p8_det.Click += new System.EventHandler(this.p8_det_Click);
			// 
			// p7_det
			// 
			this.p7_det.Location = new System.Drawing.Point(744, 136);
			this.p7_det.Name = "p7_det";
			this.p7_det.Size = new System.Drawing.Size(62, 20);
			this.p7_det.TabIndex = 25;
			this.p7_det.Text = "Detalii";
			this.p7_det.Click += new System.EventHandler(this.p7_det_Click);
			// 
			// p5_det
			// 
			this.p5_det.Location = new System.Drawing.Point(744, 92);
			this.p5_det.Name = "p5_det";
			this.p5_det.Size = new System.Drawing.Size(62, 20);
			this.p5_det.TabIndex = 25;
			this.p5_det.Text = "Detalii";
			this.p5_det.Click += new System.EventHandler(this.p5_det_Click);
			// 
			// p10_det
			// 
			this.p10_det.Location = new System.Drawing.Point(744, 201);
			this.p10_det.Name = "p10_det";
			this.p10_det.Size = new System.Drawing.Size(62, 20);
			this.p10_det.TabIndex = 25;
			this.p10_det.Text = "Detalii";
			this.p10_det.Click += new System.EventHandler(this.p10_det_Click);
			// 
			// p9_det
			// 
			this.p9_det.Location = new System.Drawing.Point(744, 180);
			this.p9_det.Name = "p9_det";
			this.p9_det.Size = new System.Drawing.Size(62, 20);
			this.p9_det.TabIndex = 25;
			this.p9_det.Text = "Detalii";
			this.p9_det.Click += new System.EventHandler(this.p9_det_Click);
			// 
			// det_p1
			// 
			this.det_p1.Location = new System.Drawing.Point(378, 228);
			this.det_p1.Name = "det_p1";
			this.det_p1.Size = new System.Drawing.Size(16, 20);
			this.det_p1.TabIndex = 26;
			this.det_p1.Visible = false;
			// 
			// det_p2
			// 
			this.det_p2.Location = new System.Drawing.Point(396, 228);
			this.det_p2.Name = "det_p2";
			this.det_p2.Size = new System.Drawing.Size(16, 20);
			this.det_p2.TabIndex = 26;
			this.det_p2.Visible = false;
			// 
			// det_p3
			// 
			this.det_p3.Location = new System.Drawing.Point(414, 228);
			this.det_p3.Name = "det_p3";
			this.det_p3.Size = new System.Drawing.Size(16, 20);
			this.det_p3.TabIndex = 26;
			this.det_p3.Visible = false;
			// 
			// det_p4
			// 
			this.det_p4.Location = new System.Drawing.Point(432, 228);
			this.det_p4.Name = "det_p4";
			this.det_p4.Size = new System.Drawing.Size(16, 20);
			this.det_p4.TabIndex = 26;
			this.det_p4.Visible = false;
			// 
			// det_p5
			// 
			this.det_p5.Location = new System.Drawing.Point(450, 228);
			this.det_p5.Name = "det_p5";
			this.det_p5.Size = new System.Drawing.Size(16, 20);
			this.det_p5.TabIndex = 26;
			this.det_p5.Visible = false;
			// 
			// det_p6
			// 
			this.det_p6.Location = new System.Drawing.Point(468, 228);
			this.det_p6.Name = "det_p6";
			this.det_p6.Size = new System.Drawing.Size(16, 20);
			this.det_p6.TabIndex = 26;
			this.det_p6.Visible = false;
			// 
			// det_p8
			// 
			this.det_p8.Location = new System.Drawing.Point(504, 228);
			this.det_p8.Name = "det_p8";
			this.det_p8.Size = new System.Drawing.Size(16, 20);
			this.det_p8.TabIndex = 26;
			this.det_p8.Visible = false;
			// 
			// det_p7
			// 
			this.det_p7.Location = new System.Drawing.Point(486, 228);
			this.det_p7.Name = "det_p7";
			this.det_p7.Size = new System.Drawing.Size(16, 20);
			this.det_p7.TabIndex = 26;
			this.det_p7.Visible = false;
			// 
			// det_p9
			// 
			this.det_p9.Location = new System.Drawing.Point(522, 228);
			this.det_p9.Name = "det_p9";
			this.det_p9.Size = new System.Drawing.Size(16, 20);
			this.det_p9.TabIndex = 26;
			this.det_p9.Visible = false;
			// 
			// det_p10
			// 
			this.det_p10.Location = new System.Drawing.Point(540, 228);
			this.det_p10.Name = "det_p10";
			this.det_p10.Size = new System.Drawing.Size(16, 20);
			this.det_p10.TabIndex = 26;
			this.det_p10.Visible = false;
			// 
			// xpButton7
			// 
			this.xpButton7.Location = new System.Drawing.Point(294, 26);
			this.xpButton7.Name = "xpButton7";
			this.xpButton7.Size = new System.Drawing.Size(14, 20);
			this.xpButton7.TabIndex = 4;
			this.xpButton7.Text = "+";
			this.xpButton7.Click += new System.EventHandler(this.xpButton7_Click);
			// 
			// gtext
			// 
			this.gtext.Location = new System.Drawing.Point(184, 230);
			this.gtext.Name = "gtext";
			this.gtext.Size = new System.Drawing.Size(20, 18);
			this.gtext.TabIndex = 28;
			this.gtext.Text = "";
			this.gtext.Visible = false;
			// 
			// xpButton4
			// 
			this.xpButton4.Location = new System.Drawing.Point(294, 138);
			this.xpButton4.Name = "xpButton4";
			this.xpButton4.Size = new System.Drawing.Size(14, 20);
			this.xpButton4.TabIndex = 11;
			this.xpButton4.Text = "+";
			this.xpButton4.Click += new System.EventHandler(this.xpButton4_Click);
			// 
			// Edit_puncte
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(807, 271);
			this.Controls.Add(this.gtext);
			this.Controls.Add(this.xpButton7);
			this.Controls.Add(this.det_p1);
			this.Controls.Add(this.p1_det);
			this.Controls.Add(this.container);
			this.Controls.Add(this.judet);
			this.Controls.Add(this.photo);
			this.Controls.Add(this.tippunct);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.save);
			this.Controls.Add(this.detalii);
			this.Controls.Add(this.nume);
			this.Controls.Add(this.adresa);
			this.Controls.Add(this.x);
			this.Controls.Add(this.y);
			this.Controls.Add(this.distanta);
			this.Controls.Add(this.timp);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label_p1);
			this.Controls.Add(this.label_p2);
			this.Controls.Add(this.label_p3);
			this.Controls.Add(this.label_p4);
			this.Controls.Add(this.label_p7);
			this.Controls.Add(this.label_p5);
			this.Controls.Add(this.label_p6);
			this.Controls.Add(this.label_p8);
			this.Controls.Add(this.label_p9);
			this.Controls.Add(this.label_p10);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.lat);
			this.Controls.Add(this.lon);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.SN);
			this.Controls.Add(this.EV);
			this.Controls.Add(this.xpButton2);
			this.Controls.Add(this.xpButton3);
			this.Controls.Add(this.p2_det);
			this.Controls.Add(this.p4_det);
			this.Controls.Add(this.p3_det);
			this.Controls.Add(this.p6_det);
			this.Controls.Add(this.p8_det);
			this.Controls.Add(this.p7_det);
			this.Controls.Add(this.p5_det);
			this.Controls.Add(this.p10_det);
			this.Controls.Add(this.p9_det);
			this.Controls.Add(this.det_p2);
			this.Controls.Add(this.det_p3);
			this.Controls.Add(this.det_p4);
			this.Controls.Add(this.det_p5);
			this.Controls.Add(this.det_p6);
			this.Controls.Add(this.det_p8);
			this.Controls.Add(this.det_p7);
			this.Controls.Add(this.det_p9);
			this.Controls.Add(this.det_p10);
			this.Controls.Add(this.xpButton4);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.p1);
			this.Controls.Add(this.p2);
			this.Controls.Add(this.p3);
			this.Controls.Add(this.p4);
			this.Controls.Add(this.p8);
			this.Controls.Add(this.p7);
			this.Controls.Add(this.p5);
			this.Controls.Add(this.p6);
			this.Controls.Add(this.p10);
			this.Controls.Add(this.p9);
			this.Name = "Edit_puncte";
			this.Text = "Edit points";
			((System.ComponentModel.ISupportInitialize)(this.photo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		/// <summary>
		/// Depth-first walk that replaces any Text equal to oldt with newt on ctrl and on every
		/// descendant; the match is exact and case-sensitive, so "Name " does not match "Name".
		/// </summary>
		public void ProcessControls(Control ctrl, string oldt, string newt)
		{
			if(ctrl.Text==oldt)
				ctrl.Text=newt;
			foreach(Control c in ctrl.Controls)
			{
				if (c.Text==oldt) 
				{
					c.Text=newt;
				}
				#region meniu/tabele
				// Menu items and list view columns are not child controls, so they are found by a
				// substring of the lower-cased type name and renamed separately.
				if(c.GetType().ToString().ToLower().IndexOf("menustrip")>-1)
					 SetToolStripItems(((MenuStrip)c).Items, oldt, newt) ;
				if(c.GetType().ToString().ToLower().IndexOf("listview")>-1)
					foreach(ColumnHeader ch in ((ListView)c).Columns)
					{
						if (ch.Text==oldt) 
						{
							ch.Text=newt;
						}
					}
				#endregion
				// The recursion reaches controls nested inside containers.
				ProcessControls(c,oldt, newt);
			}
		}
		/// <summary>
		/// Recursively renames menu items whose text equals oldt and descends into each item's
		/// DropDownItems; items that are not ToolStripMenuItem, such as separators, fail the
		/// as-cast and are skipped.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt,string newt)
		{
			try
			{
				ToolStripMenuItem toolStripMenuItem;
				// iterate through the collection
				foreach (object item in dropDownItems)
				{
					// try and convert it to a ToolStripMenuItem
					toolStripMenuItem = item as ToolStripMenuItem;		
					// if it worked
					if (toolStripMenuItem != null)
					{	
						// if we find the text, then we replace it
						if (toolStripMenuItem.Text==oldt) 
						{
							toolStripMenuItem.Text=newt;
						}
						if (toolStripMenuItem.HasDropDownItems)
						{
							// if so, we call the method recursively, passing it the item's DropDownItems
							SetToolStripItems(toolStripMenuItem.DropDownItems,oldt,newt);	
						}
					}
				}
			}
			catch(Exception ex)
			{
			// The exception is shown rather than passed on, so a failure stops only this menu's
			// renaming.
			MessageBox.Show(ex.Message,"SetToolStripItems",MessageBoxButtons.OK,MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// With tip 0, reads the current language from config/setari_curente.txt and, unless it is
		/// "romana", translates from column 3 of meniu.txt to that language's column; any other tip
		/// translates from the oldL column to the newL column. All paths are relative to the
		/// current directory.
		/// </summary>
		internal void setlanguage(int tip, string oldL, string newL)
		{
			if(tip==0)
			{

				// citire limbaj
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt"))
				{    
					StreamReader f=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt");
					string ll_1=null;
					while((ll_1=f.ReadLine())!=null)
					{
						// Only lines that begin exactly with "Limbaj:" count; Length>8 needs two
						// characters after the colon, so "Limbaj: x" (9 chars) passes and
						// "Limbaj:x" (8) does not.
						if(ll_1.IndexOf("Limbaj:")==0)
						{
							if(ll_1.Length>8)
							{
								limbaj=ll_1.Substring(7).Trim().Trim('\t');
								//---parcurgem limbaje
								if(limbaj!="romana")
								{
									if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
									{
										StreamReader f1=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
										string ll_2=null;
										string[] numere=null;
										while((ll_2=f1.ReadLine())!=null)
										{
											numere=ll_2.Split('\t');
											// limbaje.txt lines are number, tab, name; the first
											// matching name wins, and int.Parse throws on a
											// non-numeric number.
											if(numere.Length>1 && numere[1]==limbaj)
											{
												index_limbaj=int.Parse(numere[0]);
												break;
											}
										}
										f1.Close();
									}

									if(index_limbaj>0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
									{
										StreamReader f1=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
										string ll=null;
										string[] tip_al=null;
										while((ll=f1.ReadLine())!=null)
										{
											tip_al=ll.Split('\t');
											// meniu.txt lines are tab-separated with the base text
											// in column 3; for example, index 2 reads column 5,
											// which needs at least 6 columns, or the line is
											// skipped.
											if(tip_al.Length>index_limbaj+3)
												ProcessControls(this,tip_al[3],tip_al[index_limbaj+3]);
										}
										f1.Close();
									}


								}
							}
						}
					}
					f.Close();
				}
			}
			else
			{
				// Equal languages need no renaming, so no file is read.
				if(oldL!=newL)
				{
					//---parcurgem limbaje
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
					{
						StreamReader f1=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
						string ll_2=null;
						string[] numere=null;
						int index_old=-1;
						int index_new=-1;
						while((ll_2=f1.ReadLine())!=null)
						{
							numere=ll_2.Split('\t');
							// Because oldL differs from newL, the else-if never hides a match; a
							// later line with the same name overwrites the earlier index.
							if(numere.Length>1 && numere[1]==oldL)
							{
								index_old=int.Parse(numere[0]);
							}
							else if(numere.Length>1 && numere[1]==newL)
							{
								index_new=int.Parse(numere[0]);
							}
						}
						f1.Close();

						// Index 0 is accepted here and maps to column 3; for example, old 0 and
						// new 2 rename column 3 text to column 5 text on lines with at least 6
						// columns.
						if(index_old>=0 && index_new>=0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
						{
							StreamReader f=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
							string ll=null;
							string[] tip_al=null;
							while((ll=f.ReadLine())!=null)
							{
								tip_al=ll.Split('\t');
								if(tip_al.Length>Math.Max(index_old,index_new)+3)
									ProcessControls(this,tip_al[index_old+3],tip_al[index_new+3]);
							}
							f.Close();
						}

					}
				}
			}
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			// Closes without writing anything back to the parent or the file.
			Close();
		}

		/// <summary>
		/// Checks the fields in order and stops at the first failure with a message, leaving the
		/// form open; it then works out lat/lon, may upload, writes the row, rewrites clienti.txt
		/// and closes.
		/// </summary>
		private void save_Click(object sender, System.EventArgs e)
		{
			if(nume.Text.Length<1)
			{
				MessageBox.Show("Name field is empty");
				return;
			}
			// Tabs and newlines are refused in name, address and details because clienti.txt holds
			// one tab-separated line per row.
			if(nume.Text.IndexOf("\t")>=0)
			{
				MessageBox.Show("The name field cannot contain tabs");
				return;
			}
			if(nume.Text.IndexOf("\n")>=0)
			{
				MessageBox.Show("The name field cannot contain enter");
				return;
			}

			if(adresa.Text.Length<1)
			{
				MessageBox.Show("The address field is empty");
				return;
			}
			if(adresa.Text.IndexOf("\t")>=0)
			{
				MessageBox.Show("The address field cannot contain tabs");
				return;
			}
			if(adresa.Text.IndexOf("\n")>=0)
			{
				MessageBox.Show("The address field cannot contain enter");
				return;
			}
			// '#' is the separator between county and address in the stored column.
			if(adresa.Text.IndexOf("#")>=0)
			{
				MessageBox.Show("The address field cannot contain #");
				return;
			}
			if(distanta.Text.Length<1)
			{
				MessageBox.Show("The distance field is empty");
				return;
			}
			int idist=0;
			try
			{
				// Int32.Parse accepts surrounding spaces and a sign but no decimals, so "12.5"
				// fails here and "-3" fails the next check.
				idist=Int32.Parse(distanta.Text);
			}
			catch
			{
				MessageBox.Show("The distance must be integer (in meters)!");
				return;
			}
			if(idist<=0)
			{
				MessageBox.Show("The distance must be over zero!");
				return;
			}
			if(timp.Text.Length<1)
			{
				MessageBox.Show("The time field is empty!");
				return;
			}
			int itim=0;
			try
			{
				itim=Int32.Parse(timp.Text);
			}
			catch
			{
				MessageBox.Show("The time must be integer (in seconds)!");
				return;
			}
			if(itim<=0)
			{
				MessageBox.Show("The time interval must be over zero!");
				return;
			}
			if(detalii.Text.IndexOf("\t")>=0)
			{
				MessageBox.Show("The details field cannot contain tabs");
				return;
			}
			if(detalii.Text.IndexOf("\n")>=0)
			{
				MessageBox.Show("The details field cannot contain enter");
				return;
			}
			// Only checks that some type text is present, not that it appears in lst_tip.
			if(tippunct.Text.Length<1)
			{
				MessageBox.Show("You have no point type selected");
				return;
			}

			// Stays 0,0 when there are no LL2XY values and the map is "europa".
			double [] latlon={0,0};
			if(plat.Length>0 && plon.Length>0)
			{
				latlon=new double[]{double.Parse(plat),double.Parse(plon)};
			}
			else
			{
				if(label9.Text.ToLower()!="europa")
					latlon=parinte.latlon_from_xy(double.Parse(x.Text),double.Parse(y.Text),label9.Text);
			}

			if(dispecerat==1)
			{
				string telefon="";
				string cod="";
				string sup="";
				if(itelefon==0)
				{
					telefon="";
				}
				else
				{
					// Values outside 1..10 match no case, so telefon stays empty.
					switch(itelefon.ToString())
					{
						case "1":
							telefon=p1.Text;
							break;
						case "2":
							telefon=p2.Text;
							break;
						case "3":
							telefon=p3.Text;
							break;
						case "4":
							telefon=p4.Text;
							break;
						case "5":
							telefon=p5.Text;
							break;
						case "6":
							telefon=p6.Text;
							break;
						case "7":
							telefon=p7.Text;
							break;
						case "8":
							telefon=p8.Text;
							break;
						case "9":
							telefon=p9.Text;
							break;
						case "10":
							telefon=p10.Text;
							break;
					}
				}
				switch(isupravegheat.ToString())
				{
					case "1":
						sup=p1.Text;
						break;
					case "2":
						sup=p2.Text;
						break;
					case "3":
						sup=p3.Text;
						break;
					case "4":
						sup=p4.Text;
						break;
					case "5":
						sup=p5.Text;
						break;
					case "6":
						sup=p6.Text;
						break;
					case "7":
						sup=p7.Text;
						break;
					case "8":
						sup=p8.Text;
						break;
					case "9":
						sup=p9.Text;
						break;
					case "10":
						sup=p10.Text;
						break;
				}
				switch(icod.ToString())
				{
					case "1":
						cod=p1.Text;
						break;
					case "2":
						cod=p2.Text;
						break;
					case "3":
						cod=p3.Text;
						break;
					case "4":
						cod=p4.Text;
						break;
					case "5":
						cod=p5.Text;
						break;
					case "6":
						cod=p6.Text;
						break;
					case "7":
						cod=p7.Text;
						break;
					case "8":
						cod=p8.Text;
						break;
					case "9":
						cod=p9.Text;
						break;
					case "10":
						cod=p10.Text;
						break;
				}
				// Any flag text other than exactly "1" counts as not supervised; for example,
				// "yes" becomes "0".
				sup=(sup=="1")?"1":"0";
				fost_supravegheat=(fost_supravegheat=="1")?"1":"0";

				// A supervised point must have a non-empty code.
				if(sup=="1")
					if(cod.Length<1)
					{
						MessageBox.Show("Un punct supravegheat nu poate avea codul fara nici un caracter!");
						return;
					}
				// The server is contacted only when the point is or was supervised, so turning
				// supervision on or off is reported either way; a sum of 0 skips it.
				if(int.Parse(sup)+int.Parse(fost_supravegheat)>0)
				{
					
					//-----upload
					WebClient wc=new WebClient();
					// The login string is user, password and host separated by tabs; fewer than
					// three parts counts as no connection.
					string[] server=parinte.upsloggeofpuncte.Split('\t');
					if(server.Length<3)
					{
						MessageBox.Show("1: Nu aveti conexiune cu serverul\r\nUnui punct i se poate schimba regimul de supraveghere doar daca aveti conexiune.");
						return;
					}
					try
					{
					

						// Every parameter is URL-escaped, coordinates are rounded to three
						// decimals, and the address joins county and address with '~'. The reply
						// goes to temp/upp.txt, whose folder must exist.
						wc.DownloadFile("http://"+server[2]+"/gps/dispoints.php?user="+
							Uri.EscapeDataString(server[0])+"&pass="+Uri.EscapeDataString(server[1])+
							"&fcod="+Uri.EscapeDataString(fost_cod)+
							"&cod="+Uri.EscapeDataString(cod)+
							"&fsup="+Uri.EscapeDataString(fost_supravegheat)+
							"&sup="+Uri.EscapeDataString(sup)+
							"&telef="+Uri.EscapeDataString(telefon)+
							"&lat="+Uri.EscapeDataString(Math.Round((decimal)latlon[0],3).ToString())+
							"&lon="+Uri.EscapeDataString(Math.Round((decimal)latlon[1],3).ToString())+
							"&numep="+Uri.EscapeDataString(nume.Text)+
							"&harta="+Uri.EscapeDataString(label9.Text)+
							"&tipp="+Uri.EscapeDataString(tippunct.Text)+
							"&detalii="+Uri.EscapeDataString(detalii.Text)+
							"&adresa="+Uri.EscapeDataString(judet.Text+"~"+adresa.Text)
							,Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"upp.txt");
					}
					catch(Exception ex)
					{
						MessageBox.Show("Server or address unavailable \n  Error:\r\n\r\n"+ex.ToString());
						return;
					}
					container.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"upp.txt",RichTextBoxStreamType.PlainText);
					// The reply is read back through the hidden box and its html/body wrapper is
					// removed; a result that starts with "NU" stops the save.
					string result=container.Text.Replace("<html><body>","").Replace("</body></html>","");
					if(result.Substring(0,2)=="NU")
					{
						MessageBox.Show("2: Nu aveti conexiune cu serverul sau nu v-ati conectat ca dispecer\r\nUnui punct i se poate schimba regimul de supraveghere doar de un dispecer daca are conexiune la internet.");
						return;
					}
				}

			}

			// An edit overwrites all 21 subitems in place; this column order must match the
			// new-row array and the file writer below.
			if(indexul>=0)
			{
				parinte.listView1.Items[indexul].SubItems[0].Text=nume.Text;
				parinte.listView1.Items[indexul].SubItems[1].Text=label9.Text;
				parinte.listView1.Items[indexul].SubItems[2].Text=judet.Text+"#"+adresa.Text;
				parinte.listView1.Items[indexul].SubItems[3].Text=x.Text;
				parinte.listView1.Items[indexul].SubItems[4].Text=y.Text;
				parinte.listView1.Items[indexul].SubItems[5].Text=distanta.Text;
				parinte.listView1.Items[indexul].SubItems[6].Text=timp.Text;
				parinte.listView1.Items[indexul].SubItems[7].Text=detalii.Text;
				parinte.listView1.Items[indexul].SubItems[8].Text=tippunct.Text;
				// Rounded to three decimals; for example, 163815.123456 becomes 163815.123.
				parinte.listView1.Items[indexul].SubItems[9].Text=Math.Round((decimal)latlon[0],3).ToString();
				parinte.listView1.Items[indexul].SubItems[10].Text=Math.Round((decimal)latlon[1],3).ToString();
				parinte.listView1.Items[indexul].SubItems[11].Text=p1.Text;
				parinte.listView1.Items[indexul].SubItems[12].Text=p2.Text;
				parinte.listView1.Items[indexul].SubItems[13].Text=p3.Text;
				parinte.listView1.Items[indexul].SubItems[14].Text=p4.Text;
				parinte.listView1.Items[indexul].SubItems[15].Text=p5.Text;
				parinte.listView1.Items[indexul].SubItems[16].Text=p6.Text;
				parinte.listView1.Items[indexul].SubItems[17].Text=p7.Text;
				parinte.listView1.Items[indexul].SubItems[18].Text=p8.Text;
				parinte.listView1.Items[indexul].SubItems[19].Text=p9.Text;
				parinte.listView1.Items[indexul].SubItems[20].Text=p10.Text;

				parinte.listView1.Refresh();
				indexul=-1;
			}
			else
			{
				// New rows store latlon through double.ToString without rounding.
				parinte.listView1.Items.Add(new ListViewItem(new string[] {nume.Text,label9.Text,judet.Text+"#"+adresa.Text,x.Text,y.Text,distanta.Text,timp.Text,detalii.Text,tippunct.Text,latlon[0].ToString(),latlon[1].ToString(),p1.Text,p2.Text,p3.Text,p4.Text,p5.Text,p6.Text,p7.Text,p8.Text,p9.Text,p10.Text}));
				parinte.listView1.Refresh();
			}
			//salvam clientii
			StreamWriter fclie=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt");
			// clienti.txt in the current directory was just recreated empty and is refilled from
			// every row of the list, one tab-joined line of 21 columns per row.
			try
			{
				for(int i=0;i<parinte.listView1.Items.Count;i++)
				{
					fclie.WriteLine(parinte.listView1.Items[i].SubItems[0].Text+"\t"+
						parinte.listView1.Items[i].SubItems[1].Text+"\t"+
						parinte.listView1.Items[i].SubItems[2].Text+"\t"+
						parinte.listView1.Items[i].SubItems[3].Text+"\t"+
						parinte.listView1.Items[i].SubItems[4].Text+"\t"+
						parinte.listView1.Items[i].SubItems[5].Text+"\t"+
						parinte.listView1.Items[i].SubItems[6].Text+"\t"+
						parinte.listView1.Items[i].SubItems[7].Text+"\t"+
						parinte.listView1.Items[i].SubItems[8].Text+"\t"+
						parinte.listView1.Items[i].SubItems[9].Text+"\t"+
						parinte.listView1.Items[i].SubItems[10].Text+"\t"+
						parinte.listView1.Items[i].SubItems[11].Text+"\t"+
						parinte.listView1.Items[i].SubItems[12].Text+"\t"+
						parinte.listView1.Items[i].SubItems[13].Text+"\t"+
						parinte.listView1.Items[i].SubItems[14].Text+"\t"+
						parinte.listView1.Items[i].SubItems[15].Text+"\t"+
						parinte.listView1.Items[i].SubItems[16].Text+"\t"+
						parinte.listView1.Items[i].SubItems[17].Text+"\t"+
						parinte.listView1.Items[i].SubItems[18].Text+"\t"+
						parinte.listView1.Items[i].SubItems[19].Text+"\t"+
						parinte.listView1.Items[i].SubItems[20].Text
						);
					// Flushing after each row keeps the finished rows on disk if a later row
					// throws.
					fclie.Flush();
				

				} 
			}
			finally
			{
				if(fclie!=null) fclie.Dispose();
			}


			// Reached only after the file is written.
			Close();
		
		}

		/// <summary>
		/// Finds the type name in column 0 of parinte.lst_tip and shows image/GIF/&lt;column
		/// 1&gt;.gif stretched to 40x40; an unknown type leaves the previous image.
		/// </summary>
		private void tippunct_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(tippunct.Text.Length>0)
			{
				for(int i=0;i<parinte.lst_tip.Items.Count;i++)
				{
					if(parinte.lst_tip.Items[i].SubItems[0].Text==tippunct.Text)
					{
						photo.Image=Image.FromFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"GIF"+Path.DirectorySeparatorChar+parinte.lst_tip.Items[i].SubItems[1].Text+".gif");
						photo.Size=new Size(40,40);
						photo.SizeMode=PictureBoxSizeMode.StretchImage;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Parses lat and lon as g:m:s, checks the ranges, converts them to signed arc-seconds,
		/// asks the parent for X/Y on the current map, and accepts the point only within ±76800 on
		/// both axes.
		/// </summary>
		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			try
			{
				string[] a=lat.Text.Split(':');
				string[] b=lon.Text.Split(':');
				double l1g=0,l1m=0,l1s=0,l2g=0,l2m=0,l2s=0;
				// Exactly three colon-separated parts are required, so "45:30" and "45:30:15:0"
				// are both refused.
				if(a.Length!=3)
				{
					MessageBox.Show("Latitudinea nu are formatul corect. Respectati formatul descris sub aceasta");
					return;
				}
				if(b.Length!=3)
				{
					MessageBox.Show("Longitudinea nu are formatul corect. Respectati formatul descris sub aceasta");
					return;
				}
				try{l1g=double.Parse(a[0]);}catch{MessageBox.Show("Latitudinea nu are formatul corect. Respectati formatul descris sub aceasta");return;}
				try{l1m=double.Parse(a[1]);}catch{MessageBox.Show("Latitudinea nu are formatul corect. Respectati formatul descris sub aceasta");return;}
				try{l1s=double.Parse(a[2]);}catch{MessageBox.Show("Latitudinea nu are formatul corect. Respectati formatul descris sub aceasta");return;}

				try{l2g=double.Parse(b[0]);}catch{MessageBox.Show("Longitudinea nu are formatul corect. Respectati formatul descris sub aceasta");return;}
				try{l2m=double.Parse(b[1]);}catch{MessageBox.Show("Longitudinea nu are formatul corect. Respectati formatul descris sub aceasta");return;}
				try{l2s=double.Parse(b[2]);}catch{MessageBox.Show("Longitudinea nu are formatul corect. Respectati formatul descris sub aceasta");return;}

				// Each part is checked only against its range on the parsed double; seconds may
				// reach just below 60.
				if(l1g<0 || l1g>89)
				{
					MessageBox.Show("Numarul de grade de la latitudine trebuie sa fie numar intreg cuprins intre 0 si 89 inclusiv");
					return;
				}
				if(l1m<0 || l1m>59)
				{
					MessageBox.Show("Numarul de minute de la latitudine trebuie sa fie numar intreg cuprins intre 0 si 59 inclusiv");
					return;
				}
				if(l1s<0 || l1s>=60)
				{
					MessageBox.Show("Numarul de secunde de la latitudine trebuie sa fie cuprins intre 0 si 60");
					return;
				}
				if(l2g<0 || l2g>179)
				{
					MessageBox.Show("Numarul de grade de la longitudine trebuie sa fie numar intreg cuprins intre 0 si 179 inclusiv");
					return;
				}
				if(l2m<0 || l2m>59)
				{
					MessageBox.Show("Numarul de minute de la longitudine trebuie sa fie numar intreg cuprins intre 0 si 59 inclusiv");
					return;
				}
				if(l2s<0 || l2s>=60)
				{
					MessageBox.Show("Numarul de secunde de la longitudine trebuie sa fie cuprins intre 0 si 60");
					return;
				}
				// For example, 45:30:15 with S gives -(3600*45+60*30+15) = -163815; any SN text
				// other than "S" counts as north, and EV "V" means west.
				double Lat=(SN.Text=="S"?-1:1)*(3600*l1g+60*l1m+l1s);
				double Lon=(EV.Text=="V"?-1:1)*(3600*l2g+60*l2m+l2s);
				double [] xy=parinte.xy_from_latlon(label9.Text,Lat,Lon);
				// ±76800 is the map extent that the LIM button also uses.
				if(xy[0]<(-76800) || xy[0]>76800 || xy[1]<(-76800) || xy[1]>76800)
				{
					MessageBox.Show("Punctul cu aceste coordonate nu face parte din harta curenta! Verificati limitele din butonul `LIM`!");
				}
				else
				{
					x.Text=Math.Round(xy[0]).ToString();
					y.Text=Math.Round(xy[1]).ToString();
					// Stored so that save and the map button use these exact values instead of
					// converting the rounded x and y back.
					this.plat=Lat.ToString();
					this.plon=Lon.ToString();
				}
			}
			catch
			{
				// The outer catch also covers failures inside the parent's conversion.
				MessageBox.Show("Latitudinea sau longitudinea nu au formatul corect. Respectati formatul descris sub acestea");
			}

		}

		/// <summary>
		/// Converts the corners (-76800,-76800) and (76800,76800) to lat/lon; the latitude range
		/// runs from the second corner to the first, and the longitude range from the first to the
		/// second.
		/// </summary>
		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			//LIM
			if(label9.Text.ToLower()!="europa")
			{
				double [] coord1=parinte.latlon_from_xy(-76800,-76800,label9.Text);
				double [] coord2=parinte.latlon_from_xy(76800,76800,label9.Text);
				MessageBox.Show("Limitele acestei harti sunt:\r\n\r\n\t"
					+parinte.s_geo(coord2[0])+"<=LAT<="+parinte.s_geo(coord1[0])
					+"\r\n\t"+parinte.s_geo(coord1[1])+"<=LON<="+parinte.s_geo(coord2[1]));
			}
			else
			{
				MessageBox.Show("Limitele acestei harti nu sunt cunoscute");
			}
		}

		/// <summary>
		/// Converts x and y and writes lat/lon in the g:m:s form LL2XY expects, turning the g and m
		/// markers of s_geo into colons and dropping s; SN and EV follow the sign.
		/// </summary>
		private void xpButton3_Click(object sender, System.EventArgs e)
		{
			//XY2LL
			if(label9.Text.ToLower()!="europa")
			{
				double [] latlon=parinte.latlon_from_xy(double.Parse(x.Text),double.Parse(y.Text),label9.Text);
				lat.Text=parinte.s_geo(latlon[0]).Replace("g",":").Replace("m",":").Replace("s","");
				lon.Text=parinte.s_geo(latlon[1]).Replace("g",":").Replace("m",":").Replace("s","");
				SN.Text=(latlon[0]<0?"S":"N");
				EV.Text=(latlon[1]<0?"V":"E");
			}
			else
			{
				MessageBox.Show("Formula nu se aplica acestei harti");
			}
		}
		/// <summary>
		/// Fills a detstoc dialog for field index_prop with rows taken from the structure string,
		/// overlays the values from the field's current text, then shows it.
		/// </summary>
		private void detalii_stoc(int index_prop,string det_struct,string valoare_prop)
		{
			detstoc dad=new detstoc(this);
			dad.proprietate=index_prop;
			string[] propuse;
			string[] valori_alese;
			//10,P2(GAZ,;BENZINA,25;);
			//->9995_00_P2(GAZ,;BENZINA,25;)
			//memorie stabila (GAZ ;BENZINA 25 )
			if(det_struct.IndexOf("(")==4 && det_struct.IndexOf(")")>5)
			{
				// For example, "abcd(A,;B,25;)" has '(' at 4 and ')' at 13, so Substring(5,8)
				// gives "A,;B,25;", which yields rows (A,"") and (B,25); parts without exactly one
				// comma are skipped.
				string[] proporiile=det_struct.Substring(5,det_struct.IndexOf(")")-5).Split(';');
				for(int i=0;i<proporiile.Length;i++)
				{
					if(proporiile[i].Length>0)
					{
						string[] detalii=proporiile[i].Split(',');
						if(detalii.Length==2)
						{
							// The last three columns start as "0", "0" and empty until a value
							// overrides them.
							dad.listView1.Items.Add(new ListViewItem(new string[] {detalii[0],detalii[1],"0","0",""}));
						}
					}
				}
			}
			//memorie instabila
			//9995_00_51,104~1728,1~50.2530,27.6340,1#51,104~1728,1~50.2530,27.6340,1
			if(valoare_prop.Length>0)
			{
				//51,104~1728,1~50.2530,27.6340,1_51,104~1728,1~50.2530,27.6340,1
				propuse=valoare_prop.Split('#');
				// Entries are split by '#', with five '~' parts each; for example, "B~25~4~5~6"
				// sets columns 2-4 of row (B,25) to 4,5,6. Other part counts or unmatched rows are
				// ignored, and only the first match is updated.
				for(int i=0;i<propuse.Length;i++)
				{
					if(propuse[i].Length>0)
					{
						valori_alese=propuse[i].Split('~');
						if(valori_alese.Length==5)
						{
							for(int u=0;u<dad.listView1.Items.Count;u++)
							{
								if(dad.listView1.Items[u].SubItems[0].Text==valori_alese[0] && dad.listView1.Items[u].SubItems[1].Text==valori_alese[1])
								{
									dad.listView1.Items[u].SubItems[2].Text=valori_alese[2];
									dad.listView1.Items[u].SubItems[3].Text=valori_alese[3];
									dad.listView1.Items[u].SubItems[4].Text=valori_alese[4];
									break;
								}
							}
						}
					}
				}
			}
			// Modal; nothing is read back from the dialog here.
			dad.ShowDialog();
		}

		private void p1_det_Click(object sender, System.EventArgs e)
		{
			// Each pN handler passes its field number, its hidden structure string and its current
			// value.
			detalii_stoc(1,det_p1.Text,p1.Text);
		}

		private void p2_det_Click(object sender, System.EventArgs e)
		{
			detalii_stoc(2,det_p2.Text,p2.Text);
		}

		private void p3_det_Click(object sender, System.EventArgs e)
		{
			detalii_stoc(3,det_p3.Text,p3.Text);
		}

		private void p4_det_Click(object sender, System.EventArgs e)
		{
			detalii_stoc(4,det_p4.Text,p4.Text);
		}

		private void p5_det_Click(object sender, System.EventArgs e)
		{
			detalii_stoc(5,det_p5.Text,p5.Text);
		}

		private void p6_det_Click(object sender, System.EventArgs e)
		{
			detalii_stoc(6,det_p6.Text,p6.Text);
		}

		private void p7_det_Click(object sender, System.EventArgs e)
		{
			detalii_stoc(7,det_p7.Text,p7.Text);
		}

		private void p8_det_Click(object sender, System.EventArgs e)
		{
			detalii_stoc(8,det_p8.Text,p8.Text);
		}

		private void p9_det_Click(object sender, System.EventArgs e)
		{
			detalii_stoc(9,det_p9.Text,p9.Text);
		}

		private void p10_det_Click(object sender, System.EventArgs e)
		{
			detalii_stoc(10,det_p10.Text,p10.Text);
		}

		private void xpButton7_Click(object sender, System.EventArgs e)
		{
			// Needs a county first; downloads that county's localities from the host in the login
			// string and a second list from a fixed host, then opens the address dialog filled
			// with both.
			if(judet.SelectedIndex<0)
			{
				MessageBox.Show("Alegeti mai intai judetul!");
				return;
			}
			#region preiau orasele
			//preiau orasele
			string[] server=parinte.upsloggeofpuncte.Split('\t');
			try
			{
				WebClient wc=new WebClient();
				wc.DownloadFile("http://"+server[2]+"/gps/codloco.php?judet="+Uri.EscapeDataString(judet.Text),
					Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"codloco.txt");
				gtext.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"codloco.txt",RichTextBoxStreamType.PlainText);
			}
			catch (Exception ex)
			{
				string exText=ex.ToString();
				int pIn=exText.LastIndexOf(" in ");
				int pBs=exText.LastIndexOf(@"\");
				string msg=(pIn>=0 && pBs>=pIn+3)?exText.Remove(pIn+4,pBs-pIn-3):exText;
				MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n"+msg);
				return;
			}
			// The server reports database failures as text containing "Errors".
			if(gtext.Text.IndexOf("Errors")>-1)
			{
				MessageBox.Show("Eroare de comunicare cu baza de date\r\n\tEroare:\r\n\r\n"+gtext.Text.Replace("Errors:",""));
				return;
			}

			// Entries are separated by "<>"; for example, "A<>B<>" becomes "A\nB\n", is trimmed,
			// and gives A and B.
			string [] localitati=gtext.Text.Replace("<>","\n").Trim('\n').Split('\n'); 
			gtext.Text="";
			#endregion
			#region preiau codurile localitatilor
			try
			{
				WebClient wc=new WebClient();
				wc.DownloadFile("http://www.gpsdemo.example/demo/coordloco.php?judet="+Uri.EscapeDataString(judet.Text),
					Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"coordloco.txt");
			}
			catch (Exception ex)
			{
				string exText=ex.ToString();
				int pIn=exText.LastIndexOf(" in ");
				int pBs=exText.LastIndexOf(@"\");
				string msg=(pIn>=0 && pBs>=pIn+3)?exText.Remove(pIn+4,pBs-pIn-3):exText;
				MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n"+msg);
				return;
			}
			
			gtext.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"coordloco.txt",RichTextBoxStreamType.PlainText);
			if(gtext.Text.IndexOf("Errors")>-1)
			{
				MessageBox.Show("Eroare de comunicare cu baza de date\r\n\tEroare:\r\n\r\n"+gtext.Text.Replace("Errors:",""));
				return;
			}
			// Real newlines are removed first so that only "<>" splits entries; each entry is
			// trimmed when it is added.
			string [] codurile_localitatilor=gtext.Text.Replace("\n","").Replace("<>","\n").Trim('\n').Split('\n');

			#endregion
			//lansam forma
			adresa ad=new adresa(null, this,null);
			ad.server=server[2];
			ad.localitati.Items.Clear();
			for(int i=0;i<localitati.Length;i++)
			{
				ad.localitati.Items.Add(localitati[i]);
			}
			ad.localitati2.Items.Clear();
			for(int i=0;i<codurile_localitatilor.Length;i++)
			{
				ad.localitati2.Items.Add(codurile_localitatilor[i].Trim());
			}
			ad.judet.Text=this.judet.Text;
			ad.judet2.Text=this.judet.Text;
			// The current address text goes to the dialog through its Text property.
			ad.Text=this.adresa.Text;
			ad.cineeparinte="2";
			ad.ShowDialog();


		}

		private void xpButton4_Click(object sender, System.EventArgs e)
		{
			// Lists the maps from limite.txt whose bounds strictly contain the point and opens
			// setmap with them, preselecting the current map.
			setmap mapa=new setmap(this,null);
			double [] latlon={0,0};
			if(plat.Length>0 && plon.Length>0)
			{
				latlon=new double[]{double.Parse(plat),double.Parse(plon)};
			}
			else if(x.Text.Length>0 && y.Text.Length>0 && label9.Text.ToLower()!="europa")
			{
				latlon=parinte.latlon_from_xy(double.Parse(x.Text),double.Parse(y.Text),label9.Text);
			}
			mapa.lat=latlon[0].ToString();
			mapa.lon=latlon[1].ToString();
			string passed="";
			//citim limitele
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"limite.txt"))
			{    
				StreamReader f=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"limite.txt");
				string ll=null;
				while((ll=f.ReadLine())!=null)
				{
					// The lines are joined with '\n' and split again below; a missing file gives a
					// single empty line that fails the column check.
					passed+=(passed.Length>0?"\n":"")+ll;
				}
				f.Close();
			}
			string[] limite=passed.Split('\n');
			string reply_harti="";
			for(int i=0;i<limite.Length;i++)
			{
				string[] parametri=limite[i].Split('\t');
				// Each line is a name and four bounds read through parinte.ll_s; the comparisons
				// are strict, so a point exactly on a bound matches no map.
				if(parametri.Length>4 && parinte.ll_s(parametri[1])<latlon[0] && latlon[0]<parinte.ll_s(parametri[2]) && parinte.ll_s(parametri[3])<latlon[1] && latlon[1]<parinte.ll_s(parametri[4]))
				{
					reply_harti+=parametri[0]+";";
				}
			}
			// When the zonazoster name is among the matches, the result of parinte.zona_gauss is
			// appended; otherwise the trailing ';' is trimmed, and empty entries are skipped below
			// either way.
			if(reply_harti.IndexOf(parinte.zonazoster)>=0)
			{
				string zona=parinte.zona_gauss(latlon[0],latlon[1]);
				reply_harti+=zona;
			}
			else
			{
				reply_harti=reply_harti.Trim(';');
			}
			string[] harti=reply_harti.Split(';');
			mapa.maps.Items.Clear();
			for(int i=0;i<harti.Length;i++)
			{
				if(harti[i].Length>0)
				{
					mapa.maps.Items.Add(harti[i]);
				}
			}
			for(int i=0;i<mapa.maps.Items.Count;i++)
			{
				if(mapa.maps.Items[i].ToString()==label9.Text)
				{
					mapa.maps.Text=label9.Text;
					break;
				}
			}
			// Falls back to the first map when the current one is not in the list.
			if(mapa.maps.Items.Count>0 && mapa.maps.SelectedIndex<0)
				mapa.maps.SelectedIndex=0;
			mapa.cineeparinte="1";
			mapa.ShowDialog();
		}

	}
}
