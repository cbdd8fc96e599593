/*
 * A Windows Forms dialog for adding or editing one central point: name, county plus address, X/Y
 * map position, distance, time, details, point type and ten free property fields p1–p10. The
 * caller sets the internal fields first: parinte, indexul (-1 adds a row, otherwise it edits that
 * row), dispecerat, and the icod/isupravegheat/itelefon selectors. Save validates the input and
 * works out latitude/longitude. For a dispatcher it may report the supervision change to a server
 * over HTTP. It then writes the row into the parent's list view and rewrites clienti_centrali.txt
 * from that list. Helper buttons convert between g:m:s coordinates and map X/Y through the parent,
 * show map limits, pick a locality from the server, open per-property detail dialogs and open a
 * map chooser; the constructor translates control texts from config files.
 */
using System;
using System.Drawing;
using System.IO;
using System.Web;
using System.Net;
using System.ComponentModel;
using System.Windows.Forms;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for Edit_puncte_centrale.
	/// </summary>
	public class Edit_puncte_centrale : System.Windows.Forms.Form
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
		internal System.Windows.Forms.RichTextBox detalii;
		internal System.Windows.Forms.TextBox nume;
		internal System.Windows.Forms.TextBox adresa;
		internal System.Windows.Forms.TextBox x;
		internal System.Windows.Forms.TextBox y;
		internal System.Windows.Forms.TextBox distanta;
		internal System.Windows.Forms.TextBox timp;
		private System.Windows.Forms.Label label8;
		/// <summary>
		/// Holds the map name; it is written to column 1 of the saved record, passed to every
		/// coordinate conversion, and the value "europa" (any case) turns those conversions off.
		/// </summary>
		internal System.Windows.Forms.Label label9;
		internal System.Windows.Forms.PictureBox photo;
		internal System.Windows.Forms.ComboBox tippunct;
		private System.Windows.Forms.Label label12;
		internal System.Windows.Forms.ComboBox judet;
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
		/// Hidden box that only receives the server reply file during save, so its text can be read
		/// as plain text.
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
		/// Hidden boxes holding the structure text for each property; each Detalii button passes
		/// its box to detalii_stoc together with the matching pN value.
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
		private Joaqs.UI.XpButton xpButton6;
		/// <summary>
		/// Hidden box that loads the locality list downloaded by the "+" address button.
		/// </summary>
		private RichTextBox gtext;
		private Joaqs.UI.XpButton xpButton4;
		/// <summary>
		/// Latitude/longitude as text; when both are non-empty, save and the map button parse them
		/// directly instead of converting from X/Y.
		/// </summary>
		internal string plat="";
		internal string plon="";
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Language name read from setari_curente.txt; "romana" means no translation is applied at
		/// startup.
		/// </summary>
		internal string limbaj="romana";
		/// <summary>
		/// Column offset of the chosen language in meniu.txt; stays 0 when the language is not
		/// found, which skips translation.
		/// </summary>
		internal int index_limbaj=0;
		/// <summary>
		/// Owning list form: it supplies the list view that save updates, the coordinate
		/// conversions and the server login string.
		/// </summary>
		internal geofpunctecentrale parinte=null;
		/// <summary>
		/// Code and supervised flag the point had before editing; both are sent to the server as
		/// fcod and fsup so it can compare old and new state.
		/// </summary>
		internal string fost_cod="";
		internal string fost_supravegheat="";
		/// <summary>
		/// Each selector is a 1-based number (1–10) of the pN field that holds the code, supervised
		/// flag or phone; any other value leaves that item empty in save.
		/// </summary>
		internal int icod=0;
		internal int isupravegheat=0;
		internal int itelefon=0;
		internal int iperscon=0;
		internal int iparola=0;
		internal int icodalarma=0;
		/// <summary>
		/// When 1, save runs the supervision check and may contact the server; any other value
		/// skips it.
		/// </summary>
		internal int dispecerat=0;
		/// <summary>
		/// Row of parinte.listView1 being edited, or -1 to add a new row; save resets it to -1
		/// after an edit.
		/// </summary>
		internal int indexul=-1;
		public Edit_puncte_centrale(geofpunctecentrale parinte)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Runs after InitializeComponent so the controls already carry their default texts,
			// which are the keys the translation looks up.
			this.setlanguage(0,"","");
			this.parinte=parinte;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released on an explicit dispose; the base call always
			// runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Designer-generated layout; the SN/EV lists get their hemisphere letters here, and
		/// container, gtext and det_p1–det_p10 are created invisible because they serve only as
		/// text buffers.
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
			this.xpButton6 = new Joaqs.UI.XpButton();
			this.gtext = new System.Windows.Forms.RichTextBox();
			this.xpButton4 = new Joaqs.UI.XpButton();
			((System.ComponentModel.ISupportInitialize)(this.photo)).BeginInit();
			this.SuspendLayout();
			// 
			// save
			// 
			this.save.Location = new System.Drawing.Point(208, 226);
			this.save.Name = "save";
			this.save.Size = new System.Drawing.Size(88, 23);
			this.save.TabIndex = 19;
			this.save.Text = "Save";
			this.save.Click += new System.EventHandler(this.save_Click);
			// 
			// detalii
			// 
			this.detalii.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.detalii.ForeColor = System.Drawing.Color.Black;
			this.detalii.Location = new System.Drawing.Point(126, 92);
			this.detalii.Name = "detalii";
			this.detalii.Size = new System.Drawing.Size(186, 44);
			this.detalii.TabIndex = 17;
			this.detalii.Text = "";
			// 
			// nume
			// 
			this.nume.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.nume.ForeColor = System.Drawing.Color.Black;
			this.nume.Location = new System.Drawing.Point(126, 4);
			this.nume.Name = "nume";
			this.nume.Size = new System.Drawing.Size(186, 20);
			this.nume.TabIndex = 13;
			this.nume.Text = "";
			// 
			// adresa
			// 
			this.adresa.BackColor = System.Drawing.Color.White;
			this.adresa.ForeColor = System.Drawing.Color.Black;
			this.adresa.Location = new System.Drawing.Point(190, 26);
			this.adresa.Name = "adresa";
			this.adresa.ReadOnly = true;
			this.adresa.Size = new System.Drawing.Size(108, 20);
			this.adresa.TabIndex = 12;
			this.adresa.Text = "";
			// 
			// x
			// 
			this.x.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.x.Enabled = false;
			this.x.ForeColor = System.Drawing.Color.Black;
			this.x.Location = new System.Drawing.Point(126, 48);
			this.x.Name = "x";
			this.x.Size = new System.Drawing.Size(64, 20);
			this.x.TabIndex = 14;
			this.x.Text = "";
			// 
			// y
			// 
			this.y.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.y.Enabled = false;
			this.y.ForeColor = System.Drawing.Color.Black;
			this.y.Location = new System.Drawing.Point(126, 70);
			this.y.Name = "y";
			this.y.Size = new System.Drawing.Size(64, 20);
			this.y.TabIndex = 16;
			this.y.Text = "";
			// 
			// distanta
			// 
			this.distanta.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.distanta.ForeColor = System.Drawing.Color.Black;
			this.distanta.Location = new System.Drawing.Point(248, 48);
			this.distanta.Name = "distanta";
			this.distanta.Size = new System.Drawing.Size(64, 20);
			this.distanta.TabIndex = 15;
			this.distanta.Text = "";
			// 
			// timp
			// 
			this.timp.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.timp.ForeColor = System.Drawing.Color.Black;
			this.timp.Location = new System.Drawing.Point(248, 70);
			this.timp.Name = "timp";
			this.timp.Size = new System.Drawing.Size(64, 20);
			this.timp.TabIndex = 11;
			this.timp.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(110, 16);
			this.label1.TabIndex = 6;
			this.label1.Text = "Name";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 26);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(110, 16);
			this.label2.TabIndex = 5;
			this.label2.Text = "Address";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 70);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(110, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Y";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(110, 16);
			this.label4.TabIndex = 7;
			this.label4.Text = "X";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(190, 48);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(58, 16);
			this.label5.TabIndex = 10;
			this.label5.Text = "Distance";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(190, 70);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(58, 16);
			this.label6.TabIndex = 9;
			this.label6.Text = "Time";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 102);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(110, 16);
			this.label7.TabIndex = 8;
			this.label7.Text = "Details";
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(297, 226);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(88, 23);
			this.button2.TabIndex = 18;
			this.button2.Text = "Cancel";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 140);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(110, 16);
			this.label8.TabIndex = 8;
			this.label8.Text = "Map";
			// 
			// label9
			// 
			this.label9.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.label9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label9.ForeColor = System.Drawing.Color.Black;
			this.label9.Location = new System.Drawing.Point(126, 140);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(172, 16);
			this.label9.TabIndex = 8;
			// 
			// photo
			// 
			this.photo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.photo.Location = new System.Drawing.Point(272, 160);
			this.photo.Name = "photo";
			this.photo.Size = new System.Drawing.Size(40, 40);
			this.photo.TabIndex = 22;
			this.photo.TabStop = false;
			// 
			// tippunct
			// 
			this.tippunct.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.tippunct.ForeColor = System.Drawing.Color.Black;
			this.tippunct.Location = new System.Drawing.Point(126, 160);
			this.tippunct.Name = "tippunct";
			this.tippunct.Size = new System.Drawing.Size(142, 21);
			this.tippunct.TabIndex = 21;
			this.tippunct.SelectedIndexChanged += new System.EventHandler(this.tippunct_SelectedIndexChanged);
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(4, 162);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(116, 16);
			this.label12.TabIndex = 20;
			this.label12.Text = "Point type";
			// 
			// judet
			// 
			this.judet.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.judet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.judet.DropDownWidth = 73;
			this.judet.Location = new System.Drawing.Point(126, 26);
			this.judet.Name = "judet";
			this.judet.Size = new System.Drawing.Size(64, 21);
			this.judet.TabIndex = 23;
			// 
			// label_p1
			// 
			this.label_p1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_p1.Location = new System.Drawing.Point(316, 4);
			this.label_p1.Name = "label_p1";
			this.label_p1.Size = new System.Drawing.Size(102, 16);
			this.label_p1.TabIndex = 6;
			this.label_p1.Text = "P1";
			this.label_p1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// p1
			// 
			this.p1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.p1.ForeColor = System.Drawing.Color.Black;
			this.p1.Location = new System.Drawing.Point(418, 4);
			this.p1.Name = "p1";
			this.p1.Size = new System.Drawing.Size(278, 20);
			this.p1.TabIndex = 13;
			this.p1.Text = "";
			// 
			// p2
			// 
			this.p2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.p2.ForeColor = System.Drawing.Color.Black;
			this.p2.Location = new System.Drawing.Point(418, 26);
			this.p2.Name = "p2";
			this.p2.Size = new System.Drawing.Size(278, 20);
			this.p2.TabIndex = 13;
			this.p2.Text = "";
			// 
			// label_p2
			// 
			this.label_p2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_p2.Location = new System.Drawing.Point(316, 26);
			this.label_p2.Name = "label_p2";
			this.label_p2.Size = new System.Drawing.Size(102, 16);
			this.label_p2.TabIndex = 6;
			this.label_p2.Text = "P2";
			this.label_p2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// p3
			// 
			this.p3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.p3.ForeColor = System.Drawing.Color.Black;
			this.p3.Location = new System.Drawing.Point(418, 48);
			this.p3.Name = "p3";
			this.p3.Size = new System.Drawing.Size(278, 20);
			this.p3.TabIndex = 13;
			this.p3.Text = "";
			// 
			// label_p3
			// 
			this.label_p3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_p3.Location = new System.Drawing.Point(316, 48);
			this.label_p3.Name = "label_p3";
			this.label_p3.Size = new System.Drawing.Size(102, 16);
			this.label_p3.TabIndex = 6;
			this.label_p3.Text = "P3";
			this.label_p3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// p4
			// 
			this.p4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.p4.ForeColor = System.Drawing.Color.Black;
			this.p4.Location = new System.Drawing.Point(418, 70);
			this.p4.Name = "p4";
			this.p4.Size = new System.Drawing.Size(278, 20);
			this.p4.TabIndex = 13;
			this.p4.Text = "";
			// 
			// label_p4
			// 
			this.label_p4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_p4.Location = new System.Drawing.Point(316, 70);
			this.label_p4.Name = "label_p4";
			this.label_p4.Size = new System.Drawing.Size(102, 16);
			this.label_p4.TabIndex = 6;
			this.label_p4.Text = "P4";
			this.label_p4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// p8
			// 
			this.p8.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.p8.ForeColor = System.Drawing.Color.Black;
			this.p8.Location = new System.Drawing.Point(418, 158);
			this.p8.Name = "p8";
			this.p8.Size = new System.Drawing.Size(278, 20);
			this.p8.TabIndex = 13;
			this.p8.Text = "";
			// 
			// label_p7
			// 
			this.label_p7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_p7.Location = new System.Drawing.Point(316, 136);
			this.label_p7.Name = "label_p7";
			this.label_p7.Size = new System.Drawing.Size(102, 16);
			this.label_p7.TabIndex = 6;
			this.label_p7.Text = "P7";
			this.label_p7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// p7
			// 
			this.p7.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.p7.ForeColor = System.Drawing.Color.Black;
			this.p7.Location = new System.Drawing.Point(418, 136);
			this.p7.Name = "p7";
			this.p7.Size = new System.Drawing.Size(278, 20);
			this.p7.TabIndex = 13;
			this.p7.Text = "";
			// 
			// p5
			// 
			this.p5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.p5.ForeColor = System.Drawing.Color.Black;
			this.p5.Location = new System.Drawing.Point(418, 92);
			this.p5.Name = "p5";
			this.p5.Size = new System.Drawing.Size(278, 20);
			this.p5.TabIndex = 13;
			this.p5.Text = "";
			// 
			// label_p5
			// 
			this.label_p5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_p5.Location = new System.Drawing.Point(316, 92);
			this.label_p5.Name = "label_p5";
			this.label_p5.Size = new System.Drawing.Size(102, 16);
			this.label_p5.TabIndex = 6;
			this.label_p5.Text = "P5";
			this.label_p5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// p6
			// 
			this.p6.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.p6.ForeColor = System.Drawing.Color.Black;
			this.p6.Location = new System.Drawing.Point(418, 114);
			this.p6.Name = "p6";
			this.p6.Size = new System.Drawing.Size(278, 20);
			this.p6.TabIndex = 13;
			this.p6.Text = "";
			// 
			// label_p6
			// 
			this.label_p6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_p6.Location = new System.Drawing.Point(316, 114);
			this.label_p6.Name = "label_p6";
			this.label_p6.Size = new System.Drawing.Size(102, 16);
			this.label_p6.TabIndex = 6;
			this.label_p6.Text = "P6";
			this.label_p6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label_p8
			// 
			this.label_p8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_p8.Location = new System.Drawing.Point(316, 158);
			this.label_p8.Name = "label_p8";
			this.label_p8.Size = new System.Drawing.Size(102, 16);
			this.label_p8.TabIndex = 6;
			this.label_p8.Text = "P8";
			this.label_p8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// p10
			// 
			this.p10.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.p10.ForeColor = System.Drawing.Color.Black;
			this.p10.Location = new System.Drawing.Point(418, 202);
			this.p10.Name = "p10";
			this.p10.Size = new System.Drawing.Size(278, 20);
			this.p10.TabIndex = 13;
			this.p10.Text = "";
			// 
			// label_p9
			// 
			this.label_p9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_p9.Location = new System.Drawing.Point(316, 180);
			this.label_p9.Name = "label_p9";
			this.label_p9.Size = new System.Drawing.Size(102, 16);
			this.label_p9.TabIndex = 6;
			this.label_p9.Text = "P9";
			this.label_p9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// p9
			// 
			this.p9.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.p9.ForeColor = System.Drawing.Color.Black;
			this.p9.Location = new System.Drawing.Point(418, 180);
			this.p9.Name = "p9";
			this.p9.Size = new System.Drawing.Size(278, 20);
			this.p9.TabIndex = 13;
			this.p9.Text = "";
			// 
			// label_p10
			// 
			this.label_p10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_p10.Location = new System.Drawing.Point(316, 202);
			this.label_p10.Name = "label_p10";
			this.label_p10.Size = new System.Drawing.Size(102, 16);
			this.label_p10.TabIndex = 6;
			this.label_p10.Text = "P10";
			this.label_p10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// container
			// 
			this.container.BackColor = System.Drawing.Color.Azure;
			this.container.Location = new System.Drawing.Point(422, 230);
			this.container.Name = "container";
			this.container.Size = new System.Drawing.Size(26, 16);
			this.container.TabIndex = 24;
			this.container.Text = "";
			this.container.Visible = false;
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(2, 214);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(75, 16);
			this.xpButton1.TabIndex = 18;
			this.xpButton1.Text = "LL2XY";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// lat
			// 
			this.lat.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.lat.ForeColor = System.Drawing.Color.Black;
			this.lat.Location = new System.Drawing.Point(126, 184);
			this.lat.Name = "lat";
			this.lat.Size = new System.Drawing.Size(108, 20);
			this.lat.TabIndex = 16;
			this.lat.Text = "";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(75, 186);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(49, 16);
			this.label10.TabIndex = 8;
			this.label10.Text = "Lat";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(75, 206);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(49, 16);
			this.label11.TabIndex = 8;
			this.label11.Text = "Lon";
			// 
			// lon
			// 
			this.lon.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.lon.ForeColor = System.Drawing.Color.Black;
			this.lon.Location = new System.Drawing.Point(126, 206);
			this.lon.Name = "lon";
			this.lon.Size = new System.Drawing.Size(108, 20);
			this.lon.TabIndex = 16;
			this.lon.Text = "";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(2, 228);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(174, 16);
			this.label13.TabIndex = 8;
			this.label13.Text = "Format: g:m:s.sss";
			// 
			// SN
			// 
			this.SN.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.SN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.SN.DropDownWidth = 73;
			this.SN.Items.AddRange(new object[] {
				"N",
				"S"});
			this.SN.Location = new System.Drawing.Point(234, 184);
			this.SN.Name = "SN";
			this.SN.Size = new System.Drawing.Size(34, 21);
			this.SN.TabIndex = 23;
			// 
			// EV
			// 
			this.EV.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.EV.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.EV.DropDownWidth = 73;
			this.EV.Items.AddRange(new object[] {
				"E",
				"V"});
			this.EV.Location = new System.Drawing.Point(234, 206);
			this.EV.Name = "EV";
			this.EV.Size = new System.Drawing.Size(34, 21);
			this.EV.TabIndex = 23;
			// 
			// xpButton2
			// 
			this.xpButton2.Location = new System.Drawing.Point(2, 198);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(75, 16);
			this.xpButton2.TabIndex = 18;
			this.xpButton2.Text = "LIM";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// xpButton3
			// 
			this.xpButton3.Location = new System.Drawing.Point(2, 182);
			this.xpButton3.Name = "xpButton3";
			this.xpButton3.Size = new System.Drawing.Size(75, 16);
			this.xpButton3.TabIndex = 18;
			this.xpButton3.Text = "XY2LL";
			this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
			// 
			// p1_det
			// 
			this.p1_det.Location = new System.Drawing.Point(699, 4);
			this.p1_det.Name = "p1_det";
			this.p1_det.Size = new System.Drawing.Size(68, 20);
			this.p1_det.TabIndex = 32;
			this.p1_det.Text = "Detalii";
			this.p1_det.Click += new System.EventHandler(this.p1_det_Click);
			// 
			// p2_det
			// 
			this.p2_det.Location = new System.Drawing.Point(699, 26);
			this.p2_det.Name = "p2_det";
			this.p2_det.Size = new System.Drawing.Size(68, 20);
			this.p2_det.TabIndex = 31;
			this.p2_det.Text = "Detalii";
			this.p2_det.Click += new System.EventHandler(this.p2_det_Click);
			// 
			// p4_det
			// 
			this.p4_det.Location = new System.Drawing.Point(699, 70);
			this.p4_det.Name = "p4_det";
			this.p4_det.Size = new System.Drawing.Size(68, 20);
			this.p4_det.TabIndex = 33;
			this.p4_det.Text = "Detalii";
			this.p4_det.Click += new System.EventHandler(this.p4_det_Click);
			// 
			// p3_det
			// 
			this.p3_det.Location = new System.Drawing.Point(699, 48);
			this.p3_det.Name = "p3_det";
			this.p3_det.Size = new System.Drawing.Size(68, 20);
			this.p3_det.TabIndex = 35;
			this.p3_det.Text = "Detalii";
			this.p3_det.Click += new System.EventHandler(this.p3_det_Click);
			// 
			// p6_det
			// 
			this.p6_det.Location = new System.Drawing.Point(699, 114);
			this.p6_det.Name = "p6_det";
			this.p6_det.Size = new System.Drawing.Size(68, 20);
			this.p6_det.TabIndex = 34;
			this.p6_det.Text = "Detalii";
			this.p6_det.Click += new System.EventHandler(this.p6_det_Click);
			// 
			// p8_det
			// 
			this.p8_det.Location = new System.Drawing.Point(699, 158);
			this.p8_det.Name = "p8_det";
			this.p8_det.Size = new System.Drawing.Size(68, 20);
			this.p8_det.TabIndex = 27;
			this.p8_det.Text = "Detalii";
			this.p8_det.Click += new System.EventHandler(this.p8_det_Click);
			// 
			// p7_det
			// 
			this.p7_det.Location = new System.Drawing.Point(699, 136);
			this.p7_det.Name = "p7_det";
			this.p7_det.Size = new System.Drawing.Size(68, 20);
			this.p7_det.TabIndex = 26;
			this.p7_det.Text = "Detalii";
			this.p7_det.Click += new System.EventHandler(this.p7_det_Click);
			// 
			// p5_det
			// 
			this.p5_det.Location = new System.Drawing.Point(699, 92);
			this.p5_det.Name = "p5_det";
			this.p5_det.Size = new System.Drawing.Size(68, 20);
			this.p5_det.TabIndex = 28;
			this.p5_det.Text = "Detalii";
			this.p5_det.Click += new System.EventHandler(this.p5_det_Click);
			// 
			// p10_det
			// 
			this.p10_det.Location = new System.Drawing.Point(699, 202);
			this.p10_det.Name = "p10_det";
			this.p10_det.Size = new System.Drawing.Size(68, 20);
			this.p10_det.TabIndex = 30;
			this.p10_det.Text = "Detalii";
			this.p10_det.Click += new System.EventHandler(this.p10_det_Click);
			// 
			// p9_det
			// 
			this.p9_det.Location = new System.Drawing.Point(699, 180);
			this.p9_det.Name = "p9_det";
			this.p9_det.Size = new System.Drawing.Size(68, 20);
			this.p9_det.TabIndex = 29;
			this.p9_det.Text = "Detalii";
			this.p9_det.Click += new System.EventHandler(this.p9_det_Click);
			// 
			// det_p1
			// 
			this.det_p1.Location = new System.Drawing.Point(458, 228);
			this.det_p1.Name = "det_p1";
			this.det_p1.Size = new System.Drawing.Size(16, 20);
			this.det_p1.TabIndex = 42;
			this.det_p1.Text = "";
			this.det_p1.Visible = false;
			// 
			// det_p2
			// 
			this.det_p2.Location = new System.Drawing.Point(476, 228);
			this.det_p2.Name = "det_p2";
			this.det_p2.Size = new System.Drawing.Size(16, 20);
			this.det_p2.TabIndex = 41;
			this.det_p2.Text = "";
			this.det_p2.Visible = false;
			// 
			// det_p3
			// 
			this.det_p3.Location = new System.Drawing.Point(494, 228);
			this.det_p3.Name = "det_p3";
			this.det_p3.Size = new System.Drawing.Size(16, 20);
			this.det_p3.TabIndex = 43;
			this.det_p3.Text = "";
			this.det_p3.Visible = false;
			// 
			// det_p4
			// 
			this.det_p4.Location = new System.Drawing.Point(512, 228);
			this.det_p4.Name = "det_p4";
			this.det_p4.Size = new System.Drawing.Size(16, 20);
			this.det_p4.TabIndex = 45;
			this.det_p4.Text = "";
			this.det_p4.Visible = false;
			// 
			// det_p5
			// 
			this.det_p5.Location = new System.Drawing.Point(530, 228);
			this.det_p5.Name = "det_p5";
			this.det_p5.Size = new System.Drawing.Size(16, 20);
			this.det_p5.TabIndex = 44;
			this.det_p5.Text = "";
			this.det_p5.Visible = false;
			// 
			// det_p6
			// 
			this.det_p6.Location = new System.Drawing.Point(548, 228);
			this.det_p6.Name = "det_p6";
			this.det_p6.Size = new System.Drawing.Size(16, 20);
			this.det_p6.TabIndex = 37;
			this.det_p6.Text = "";
			this.det_p6.Visible = false;
			// 
			// det_p8
			// 
			this.det_p8.Location = new System.Drawing.Point(584, 228);
			this.det_p8.Name = "det_p8";
			this.det_p8.Size = new System.Drawing.Size(16, 20);
			this.det_p8.TabIndex = 36;
			this.det_p8.Text = "";
			this.det_p8.Visible = false;
			// 
			// det_p7
			// 
			this.det_p7.Location = new System.Drawing.Point(566, 228);
			this.det_p7.Name = "det_p7";
			this.det_p7.Size = new System.Drawing.Size(16, 20);
			this.det_p7.TabIndex = 38;
			this.det_p7.Text = "";
			this.det_p7.Visible = false;
			// 
			// det_p9
			// 
			this.det_p9.Location = new System.Drawing.Point(602, 228);
			this.det_p9.Name = "det_p9";
			this.det_p9.Size = new System.Drawing.Size(16, 20);
			this.det_p9.TabIndex = 40;
			this.det_p9.Text = "";
			this.det_p9.Visible = false;
			// 
			// det_p10
			// 
			this.det_p10.Location = new System.Drawing.Point(620, 228);
			this.det_p10.Name = "det_p10";
			this.det_p10.Size = new System.Drawing.Size(16, 20);
			this.det_p10.TabIndex = 39;
			this.det_p10.Text = "";
			this.det_p10.Visible = false;
			// 
			// xpButton6
			// 
			this.xpButton6.Location = new System.Drawing.Point(298, 26);
			this.xpButton6.Name = "xpButton6";
			this.xpButton6.Size = new System.Drawing.Size(14, 20);
			this.xpButton6.TabIndex = 46;
			this.xpButton6.Text = "+";
			this.xpButton6.Click += new System.EventHandler(this.xpButton6_Click);
			// 
			// gtext
			// 
			this.gtext.Location = new System.Drawing.Point(182, 228);
			this.gtext.Name = "gtext";
			this.gtext.Size = new System.Drawing.Size(20, 18);
			this.gtext.TabIndex = 47;
			this.gtext.Text = "";
			this.gtext.Visible = false;
			// 
			// xpButton4
			// 
			this.xpButton4.Location = new System.Drawing.Point(298, 138);
			this.xpButton4.Name = "xpButton4";
			this.xpButton4.Size = new System.Drawing.Size(14, 20);
			this.xpButton4.TabIndex = 46;
			this.xpButton4.Text = "+";
			this.xpButton4.Click += new System.EventHandler(this.xpButton4_Click);
			// 
			// Edit_puncte_centrale
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(769, 253);
			this.Controls.Add(this.gtext);
			this.Controls.Add(this.xpButton6);
			this.Controls.Add(this.det_p1);
			this.Controls.Add(this.det_p2);
			this.Controls.Add(this.det_p3);
			this.Controls.Add(this.det_p4);
			this.Controls.Add(this.det_p5);
			this.Controls.Add(this.det_p6);
			this.Controls.Add(this.det_p8);
			this.Controls.Add(this.det_p7);
			this.Controls.Add(this.det_p9);
			this.Controls.Add(this.det_p10);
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
			this.Controls.Add(this.p1_det);
			this.Controls.Add(this.p2_det);
			this.Controls.Add(this.p4_det);
			this.Controls.Add(this.p3_det);
			this.Controls.Add(this.p6_det);
			this.Controls.Add(this.p8_det);
			this.Controls.Add(this.p7_det);
			this.Controls.Add(this.p5_det);
			this.Controls.Add(this.p10_det);
			this.Controls.Add(this.p9_det);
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
			this.Controls.Add(this.lat);
			this.Controls.Add(this.lon);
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
			this.Controls.Add(this.label13);
			this.Controls.Add(this.SN);
			this.Controls.Add(this.EV);
			this.Controls.Add(this.xpButton2);
			this.Controls.Add(this.xpButton3);
			this.Controls.Add(this.xpButton4);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label11);
			this.Name = "Edit_puncte_centrale";
			this.Text = "Edit central points";
			((System.ComponentModel.ISupportInitialize)(this.photo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		/// <summary>
		/// Walks the control tree depth first and replaces any text exactly equal to oldt with
		/// newt, including menu items and list view column headers; partial matches are never
		/// changed.
		/// </summary>
		public void ProcessControls(Control ctrl, string oldt, string newt)
		{
			if (ctrl.Text == oldt)
			{
				ctrl.Text = newt;
			}
			foreach (Control ctrl1 in ctrl.Controls)
			{
				if (ctrl1.Text == oldt)
				{
					ctrl1.Text = newt;
				}
				// Menu strips and list views are recognised by their type name, since their items
				// and headers are not child controls and the plain recursion would miss them.
				if (ctrl1.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
				{
					SetToolStripItems(((MenuStrip)ctrl1).Items, oldt, newt);
				}
				if (ctrl1.GetType().ToString().ToLower().IndexOf("listview") >= 0)
				{
					foreach (ColumnHeader hd in ((ListView)ctrl1).Columns)
					{
						if (hd.Text == oldt)
						{
							hd.Text = newt;
						}
					}
				}
				ProcessControls(ctrl1, oldt, newt);
			}
		}
		/// <summary>
		/// Recurses through menu drop-downs; entries that are not ToolStripMenuItem (such as
		/// separators) fail the as-cast and are skipped, and any exception is shown in a box
		/// instead of propagating.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
		{
			try
			{
				foreach (object dropDownItem in dropDownItems)
				{
					ToolStripMenuItem d = dropDownItem as ToolStripMenuItem;
					if (d != null)
					{
						if (d.Text == oldt)
						{
							d.Text = newt;
						}
						if (d.HasDropDownItems)
						{
							SetToolStripItems(d.DropDownItems, oldt, newt);
						}
					}
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		/// <summary>
		/// With tip 0, translates from the default texts into the language named in
		/// setari_curente.txt; with any other tip, translates from language oldL to newL. Both
		/// modes read config/limbaje.txt (index, tab, name) and config/meniu.txt (tab-separated
		/// rows whose column 3 onward hold one text per language index).
		/// </summary>
		internal void setlanguage(int tip,string oldL,string newL)
		{
			if(tip==0)
			{
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt"))
				{
					StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt");
					string sirt=null;
					while ((sirt=sr.ReadLine())!=null)
					{
						// A line such as "Limbaj:english" qualifies; Substring(7) drops the
						// seven-character prefix, and the length test requires at least two
						// characters after it.
						if(sirt.IndexOf("Limbaj:")==0 && sirt.Length>8)
						{
							this.limbaj=sirt.Substring(7).Trim().Trim('\t');
							if(limbaj!="romana")
							{
								if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
								{
									StreamReader sr2=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
									string sirt2=null;
									string[] sirs2=null;
									while ((sirt2=sr2.ReadLine())!=null)
									{
										sirs2=sirt2.Split('\t');
										if(sirs2.Length>1)
										{
											if(sirs2[1]==this.limbaj)
											{
												index_limbaj=int.Parse(sirs2[0]);
												break;
											}
										}
									}
									sr2.Close();
								}
								// Index 0 means the language was not found, so nothing is
								// replaced. Example: index 2 replaces each row's column 3 with
								// column 5, but only for rows with at least six columns.
								if(index_limbaj>0)
								{
									if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
									{
										StreamReader sr3=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
										string sirt2=null;
										string[] sirs2=null;
										while ((sirt2=sr3.ReadLine())!=null)
										{
											sirs2=sirt2.Split('\t');
											if (sirs2.Length>index_limbaj+3)
												this.ProcessControls(this,sirs2[3],sirs2[3+index_limbaj]);
										}
										sr3.Close();
									}
								}
							}
						}
					}
					sr.Close();
				}
			}
			else
			{
				// Both language indexes must be found (0 is valid here). Example: old 1, new 2
				// replaces column 4 with column 5 on rows longer than five columns.
				if(oldL!=newL)
				{
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
					{
						StreamReader sr2=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
						string sirt2=null;
						string[] sirs2=null;
						int old_limba=-1;
						int new_limba=-1;
						while ((sirt2=sr2.ReadLine())!=null)
						{
							sirs2=sirt2.Split('\t');
							// The else-if means one line can set only one index; if oldL and newL
							// share a line only old_limba is set, but the oldL != newL check above
							// rules that case out.
							if(sirs2.Length>1 && sirs2[1]==oldL)
							{
								old_limba=int.Parse(sirs2[0]);
							}
							else if(sirs2.Length>1 && sirs2[1]==newL)
							{
								new_limba=int.Parse(sirs2[0]);
							}
						}
						sr2.Close();
						if(old_limba>=0 && new_limba>=0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
						{
							StreamReader sr3=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
							string sirt3=null;
							string[] sirs3=null;
							while ((sirt3=sr3.ReadLine())!=null)
							{
								sirs3=sirt3.Split('\t');
								if (sirs3.Length>Math.Max(old_limba,new_limba)+3)
									this.ProcessControls(this,sirs3[old_limba+3],sirs3[new_limba+3]);
							}
							sr3.Close();
						}
					}
				}
			}
		}
		private void button2_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Checks run in order and stop at the first failure with a message. Tabs and line breaks
		/// are rejected because each record is stored as one tab-separated line, and '#' is
		/// rejected in the address because county and address are joined with '#'.
		/// </summary>
		private void save_Click(object sender, System.EventArgs e)
		{
			if(nume.Text.Length<1)
			{
				MessageBox.Show("Name field is empty");
			}
			else if(nume.Text.IndexOf("\t")>=0)
			{
				MessageBox.Show("The name field cannot contain tabs");
			}
			else if(nume.Text.IndexOf("\n")>=0)
			{
				MessageBox.Show("The name field cannot contain enter");
			}
			else if(adresa.Text.Length<1)
			{
				MessageBox.Show("The address field is empty");
			}
			else if(adresa.Text.IndexOf("\t")>=0)
			{
				MessageBox.Show("The address field cannot contain tabs");
			}
			else if(adresa.Text.IndexOf("\n")>=0)
			{
				MessageBox.Show("The address field cannot contain enter");
			}
			else if(adresa.Text.IndexOf("#")>=0)
			{
				MessageBox.Show("The address field cannot contain #");
			}
			else if(distanta.Text.Length<1)
			{
				MessageBox.Show("The distance field is empty");
			}
			else
			{
				int tmp=0;
				try
				{
					// Distance and time must parse as whole numbers greater than zero; a parse
					// failure returns immediately, so no later check runs.
					tmp=int.Parse(distanta.Text);
				}
				catch
				{
					MessageBox.Show("The distance must be integer (in meters)!");
					return;
				}
				if(tmp<=0)
				{
					MessageBox.Show("The distance must be over zero!");
				}
				else if(timp.Text.Length<1)
				{
					MessageBox.Show("The time field is empty!");
				}
				else
				{
					int tmp2=0;
					try
					{
						tmp2=int.Parse(timp.Text);
					}
					catch
					{
						MessageBox.Show("The time must be integer (in seconds)!");
						return;
					}
					if(tmp2<=0)
					{
						MessageBox.Show("The time interval must be over zero!");
					}
					else if(detalii.Text.IndexOf("\t")>=0)
					{
						MessageBox.Show("The details field cannot contain tabs");
					}
					else if(detalii.Text.IndexOf("\n")>=0)
					{
						MessageBox.Show("The details field cannot contain enter");
					}
					else if(tippunct.Text.Length<1)
					{
						MessageBox.Show("You have no point type selected");
					}
					else
					{
						// Coordinates come from plat/plon when both are set, otherwise from
						// converting X/Y on the current map; on the "europa" map without plat/plon
						// they stay 0,0.
						double[] plat_plon={0.0,0.0};
						if(plat.Length>0 && plon.Length>0)
						{
							plat_plon[0]=double.Parse(plat);
							plat_plon[1]=double.Parse(plon);
						}
						else if(label9.Text.ToLower()!="europa")
						{
							plat_plon=parinte.latlon_from_xy(double.Parse(x.Text),double.Parse(y.Text),label9.Text);
						}
						//acum verificam daca punctul supraveghere sau il facem nesupravegheat
						if(dispecerat==1)
						{
							string codp="",telef="",superv="";
							if(itelefon>0)
							{
								switch (itelefon.ToString())
								{
									case "1":
										telef=p1.Text;
										break;
									case "2":
										telef=p2.Text;
										break;
									case "3":
										telef=p3.Text;
										break;
									case "4":
										telef=p4.Text;
										break;
									case "5":
										telef=p5.Text;
										break;
									case "6":
										telef=p6.Text;
										break;
									case "7":
										telef=p7.Text;
										break;
									case "8":
										telef=p8.Text;
										break;
									case "9":
										telef=p9.Text;
										break;
									case "10":
										telef=p10.Text;
										break;
								}
							}
							switch (isupravegheat.ToString())
							{
								case "1":
									superv=p1.Text;
									break;
								case "2":
									superv=p2.Text;
									break;
								case "3":
									superv=p3.Text;
									break;
								case "4":
									superv=p4.Text;
									break;
								case "5":
									superv=p5.Text;
									break;
								case "6":
									superv=p6.Text;
									break;
								case "7":
									superv=p7.Text;
									break;
								case "8":
									superv=p8.Text;
									break;
								case "9":
									superv=p9.Text;
									break;
								case "10":
									superv=p10.Text;
									break;
							}
							switch (icod.ToString())
							{
								case "1":
									codp=p1.Text;
									break;
								case "2":
									codp=p2.Text;
									break;
								case "3":
									codp=p3.Text;
									break;
								case "4":
									codp=p4.Text;
									break;
								case "5":
									codp=p5.Text;
									break;
								case "6":
									codp=p6.Text;
									break;
								case "7":
									codp=p7.Text;
									break;
								case "8":
									codp=p8.Text;
									break;
								case "9":
									codp=p9.Text;
									break;
								case "10":
									codp=p10.Text;
									break;
							}
							// Any flag text other than "1" counts as unsupervised. Example: "yes"
							// in the selected field becomes "0".
							superv=(superv=="1")?"1":"0";
							fost_supravegheat=(fost_supravegheat=="1")?"1":"0";
							if(superv=="1")
							{
								if(codp.Length<1)
								{
									MessageBox.Show("Un punct supravegheat nu poate avea codul fara nici un caracter!");
									return;
								}
							}
							// The server is contacted when the point is or was supervised.
							// Example: old "1", new "0" gives 1, so the removal is reported; old
							// and new "0" give 0 and skip the request.
							if((int.Parse(superv)+int.Parse(fost_supravegheat))>0)
							{
								WebClient wc101=new System.Net.WebClient();
								// The login string must split on tabs into at least three fields;
								// the first two are sent as user and pass and the third is the
								// host name.
								string[] razb386=(parinte.upsloggeofpuncte).Split('\t');
								if(razb386.Length<3)
								{
									MessageBox.Show("Nu aveti conexiune cu serverul\r\nUnui punct i se poate schimba regimul de supraveghere doar daca aveti conexiune.");
									return;
								}
								try
								{
									// Sends every value URL-escaped in one GET query, with lat/lon
									// rounded to three decimals and county~address; the reply is
									// saved to temp/uppc.txt. Any exception aborts the save.
									wc101.DownloadFile("http://"+razb386[2]+"/gps/dispoints.php?user="+Uri.EscapeDataString(razb386[0])+"&pass="+Uri.EscapeDataString(razb386[1])+"&fcod="+Uri.EscapeDataString(fost_cod)+"&cod="+Uri.EscapeDataString(codp)+"&fsup="+Uri.EscapeDataString(fost_supravegheat)+"&sup="+Uri.EscapeDataString(superv)+"&telef="+Uri.EscapeDataString(telef)+"&lat="+Uri.EscapeDataString(Math.Round((decimal)plat_plon[0],3).ToString())+"&lon="+Uri.EscapeDataString(Math.Round((decimal)plat_plon[1],3).ToString())+"&numep="+Uri.EscapeDataString(nume.Text)+"&harta="+Uri.EscapeDataString(label9.Text)+"&tipp="+Uri.EscapeDataString(tippunct.Text)+"&detalii="+Uri.EscapeDataString(detalii.Text)+"&adresa="+Uri.EscapeDataString(judet.Text+"~"+adresa.Text),Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"uppc.txt");
								}
								catch (Exception ppo)
								{
									MessageBox.Show("Server or address unavailable \n  Error:\r\n\r\n"+ppo.ToString());
									return;
								}
								container.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"uppc.txt",RichTextBoxStreamType.PlainText);
								// The HTML wrapper is stripped, and a reply that starts with "NU"
								// is treated as a refusal that aborts the save.
								string rasp110=container.Text.Replace("<html><body>","").Replace("</body></html>","");
								if(rasp110.Substring(0,2)=="NU")
								{
									MessageBox.Show("Nu aveti conexiune cu serverul sau nu v-ati conectat ca dispecer\r\nUnui punct i se poate schimba regimul de supraveghere doar de un dispecer daca are conexiune la internet.");
									return;
								}
							}
						}
						if(indexul>=0)
						{
							// edit_client gets the 21 new values plus the row's current name, so
							// it must be called before column 0 is overwritten below.
							string mess2=parinte.edit_client(new string[]{nume.Text,label9.Text,judet.Text+"#"+adresa.Text,x.Text,y.Text,distanta.Text,timp.Text,detalii.Text,tippunct.Text,Math.Round((decimal)plat_plon[0],3).ToString(),Math.Round((decimal)plat_plon[1],3).ToString(),p1.Text,p2.Text,p3.Text,p4.Text,p5.Text,p6.Text,p7.Text,p8.Text,p9.Text,p10.Text},parinte.listView1.Items[indexul].SubItems[0].Text);
							MessageBox.Show(mess2);
							parinte.listView1.Items[indexul].SubItems[0].Text=nume.Text;
							parinte.listView1.Items[indexul].SubItems[1].Text=label9.Text;
							parinte.listView1.Items[indexul].SubItems[2].Text=judet.Text+"#"+adresa.Text;
							parinte.listView1.Items[indexul].SubItems[3].Text=x.Text;
							parinte.listView1.Items[indexul].SubItems[4].Text=y.Text;
							parinte.listView1.Items[indexul].SubItems[5].Text=distanta.Text;
							parinte.listView1.Items[indexul].SubItems[6].Text=timp.Text;
							parinte.listView1.Items[indexul].SubItems[7].Text=detalii.Text;
							parinte.listView1.Items[indexul].SubItems[8].Text=tippunct.Text;
							parinte.listView1.Items[indexul].SubItems[9].Text=Math.Round((decimal)plat_plon[0],3).ToString();
							parinte.listView1.Items[indexul].SubItems[10].Text=Math.Round((decimal)plat_plon[1],3).ToString();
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
							// The new list row stores lat/lon unrounded, while adauga_client
							// receives them rounded to three decimals.
							parinte.listView1.Items.Add(new ListViewItem(new string[]{nume.Text,label9.Text,judet.Text+"#"+adresa.Text,x.Text,y.Text,distanta.Text,timp.Text,detalii.Text,tippunct.Text,plat_plon[0].ToString(),plat_plon[1].ToString(),p1.Text,p2.Text,p3.Text,p4.Text,p5.Text,p6.Text,p7.Text,p8.Text,p9.Text,p10.Text}));
							parinte.listView1.Refresh();
							string mess2=parinte.adauga_client(new string[]{nume.Text,label9.Text,judet.Text+"#"+adresa.Text,x.Text,y.Text,distanta.Text,timp.Text,detalii.Text,tippunct.Text,Math.Round((decimal)plat_plon[0],3).ToString(),Math.Round((decimal)plat_plon[1],3).ToString(),p1.Text,p2.Text,p3.Text,p4.Text,p5.Text,p6.Text,p7.Text,p8.Text,p9.Text,p10.Text});
						}
						// Rewrites the whole file from the list view in row order, 21
						// tab-separated columns per line, so the file mirrors the list after every
						// save.
						StreamWriter sw=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti_centrali.txt");
						for(int i=0;i<parinte.listView1.Items.Count;i++)
						{
							sw.WriteLine(parinte.listView1.Items[i].SubItems[0].Text+"\t"+parinte.listView1.Items[i].SubItems[1].Text+"\t"+parinte.listView1.Items[i].SubItems[2].Text+"\t"+parinte.listView1.Items[i].SubItems[3].Text+"\t"+parinte.listView1.Items[i].SubItems[4].Text+"\t"+parinte.listView1.Items[i].SubItems[5].Text+"\t"+parinte.listView1.Items[i].SubItems[6].Text+"\t"+parinte.listView1.Items[i].SubItems[7].Text+"\t"+parinte.listView1.Items[i].SubItems[8].Text+"\t"+parinte.listView1.Items[i].SubItems[9].Text+"\t"+parinte.listView1.Items[i].SubItems[10].Text+"\t"+parinte.listView1.Items[i].SubItems[11].Text+"\t"+parinte.listView1.Items[i].SubItems[12].Text+"\t"+parinte.listView1.Items[i].SubItems[13].Text+"\t"+parinte.listView1.Items[i].SubItems[14].Text+"\t"+parinte.listView1.Items[i].SubItems[15].Text+"\t"+parinte.listView1.Items[i].SubItems[16].Text+"\t"+parinte.listView1.Items[i].SubItems[17].Text+"\t"+parinte.listView1.Items[i].SubItems[18].Text+"\t"+parinte.listView1.Items[i].SubItems[19].Text+"\t"+parinte.listView1.Items[i].SubItems[20].Text);
							sw.Flush();
						}
						sw.Close();
						this.Close();
					}
				}
			}
		}
		/// <summary>
		/// Finds the first row of the parent's type list whose column 0 equals the selected type
		/// and shows image/GIF/&lt;column 1&gt;.gif stretched to 40×40; if no row matches, the
		/// previous image stays.
		/// </summary>
		private void tippunct_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(tippunct.Text.Length>0)
			{
				for(int i=0;i<parinte.lst_tip.Items.Count;i++)
				{
					if(parinte.lst_tip.Items[i].SubItems[0].Text==tippunct.Text)
					{
						photo.Image=Image.FromFile(Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"image"+System.IO.Path.DirectorySeparatorChar+"GIF"+System.IO.Path.DirectorySeparatorChar+parinte.lst_tip.Items[i].SubItems[1].Text+".gif");
						photo.Size=new Size(40,40);
						photo.SizeMode=PictureBoxSizeMode.StretchImage;
						break;
					}
				}
			}
		}
		/// <summary>
		/// LL2XY: each coordinate must be exactly three ':'-separated numbers. Degrees 0–89
		/// (latitude) or 0–179 (longitude), minutes 0–59 and seconds from 0 up to but not including
		/// 60 are checked by range only, so fractional values pass. Any other exception is caught
		/// by the outer catch.
		/// </summary>
		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			try
			{
				string[] lati=lat.Text.Split(':');
				string[] long1=lon.Text.Split(':');
				double latg=0;
				double latm=0;
				double lats=0;
				double lonvg=0;
				double lonvm=0;
				double lonvs=0;
				if(lati.Length!=3)
				{
					MessageBox.Show("Latitudinea nu are formatul corect. Respectati formatul descris sub aceasta");
					return;
				}
				if(long1.Length!=3)
				{
					MessageBox.Show("Longitudinea nu are formatul corect. Respectati formatul descris sub aceasta");
					return;
				}
				try
				{
					latg=double.Parse(lati[0]);
				}
				catch
				{
					MessageBox.Show("Latitudinea nu are formatul corect. Respectati formatul descris sub aceasta");
					return;
				}
				try
				{
					latm=double.Parse(lati[1]);
				}
				catch
				{
					MessageBox.Show("Latitudinea nu are formatul corect. Respectati formatul descris sub aceasta");
					return;
				}
				try
				{
					lats=double.Parse(lati[2]);
				}
				catch
				{
					MessageBox.Show("Latitudinea nu are formatul corect. Respectati formatul descris sub aceasta");
					return;
				}
				try
				{
					lonvg=double.Parse(long1[0]);
				}
				catch
				{
					MessageBox.Show("Longitudinea nu are formatul corect. Respectati formatul descris sub aceasta");
					return;
				}
				try
				{
					lonvm=double.Parse(long1[1]);
				}
				catch
				{
					MessageBox.Show("Longitudinea nu are formatul corect. Respectati formatul descris sub aceasta");
					return;
				}
				try
				{
					lonvs=double.Parse(long1[2]);
				}
				catch
				{
					MessageBox.Show("Longitudinea nu are formatul corect. Respectati formatul descris sub aceasta");
					return;
				}
				if(latg<0 || latg>89)
				{
					MessageBox.Show("Numarul de grade de la latitudine trebuie sa fie numar intreg cuprins intre 0 si 89 inclusiv");
					return;
				}
				if(latm<0 || latm>59)
				{
					MessageBox.Show("Numarul de minute de la latitudine trebuie sa fie numar intreg cuprins intre 0 si 59 inclusiv");
					return;
				}
				if(lats<0 || lats>=60)
				{
					MessageBox.Show("Numarul de secunde de la latitudine trebuie sa fie cuprins intre 0 si 60");
					return;
				}
				if(lonvg<0 || lonvg>179)
				{
					MessageBox.Show("Numarul de grade de la longitudine trebuie sa fie numar intreg cuprins intre 0 si 179 inclusiv");
					return;
				}
				if(lonvm<0 || lonvm>59)
				{
					MessageBox.Show("Numarul de minute de la longitudine trebuie sa fie numar intreg cuprins intre 0 si 59 inclusiv");
					return;
				}
				if(lonvs<0 || lonvs>=60)
				{
					MessageBox.Show("Numarul de secunde de la longitudine trebuie sa fie cuprins intre 0 si 60");
					return;
				}
				// Converts to signed total arc-seconds, negative for S or V. Example: 45:30:15.5 N
				// gives 3600·45 + 60·30 + 15.5 = 163815.5.
				double coord_lat=((SN.Text=="S")?(-1):(1))*(3600*latg+60*latm+lats);
				double coord_lon=((EV.Text=="V")?(-1):(1))*(3600*lonvg+60*lonvm+lonvs);
				double[] xcyc=parinte.xy_from_latlon(label9.Text,coord_lat,coord_lon);
				// A result outside ±76800 on either axis is rejected as off the current map;
				// otherwise X and Y are rounded to whole numbers.
				if(xcyc[0]<-76800 || xcyc[0]>76800 || xcyc[1]<-76800 || xcyc[1]>76800)
				{
					MessageBox.Show("Punctul cu aceste coordonate nu face parte din harta curenta! Verificati limitele din butonul `LIM`!");
				}
				else
				{
					x.Text=Math.Round(xcyc[0]).ToString();
					y.Text=Math.Round(xcyc[1]).ToString();
				}
			}
			catch{MessageBox.Show("Latitudinea sau longitudinea nu au formatul corect. Respectati formatul descris sub acestea");}
		}
		/// <summary>
		/// LIM: converts the corners (-76800,-76800) and (76800,76800) to lat/lon and shows them as
		/// bounds. The second corner's latitude is shown as the lower bound, and the first corner's
		/// longitude as the lower bound.
		/// </summary>
		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			if(label9.Text.ToLower()!="europa")
			{
				double[] limit1=parinte.latlon_from_xy(-76800,-76800,label9.Text);
				double[] limit2=parinte.latlon_from_xy(76800,76800,label9.Text);
				MessageBox.Show("Limitele acestei harti sunt:\r\n\r\n\t"+parinte.s_geo(limit2[0])+"<=LAT<="+parinte.s_geo(limit1[0])+"\r\n\t"+parinte.s_geo(limit1[1])+"<=LON<="+parinte.s_geo(limit2[1]));
			}
			else
			{
				MessageBox.Show("Limitele acestei harti nu sunt cunoscute");
			}
		}
		private void xpButton3_Click(object sender, System.EventArgs e)
		{
			if(label9.Text.ToLower()!="europa")
			{
				double[] limit1=parinte.latlon_from_xy(double.Parse(x.Text),double.Parse(y.Text),label9.Text);
				// The s_geo text has its g and m markers turned into ':' and s removed, giving the
				// g:m:s form that LL2XY parses back; the hemisphere lists are set from the sign.
				lat.Text=parinte.s_geo(limit1[0]).Replace("g",":").Replace("m",":").Replace("s","");
				lon.Text=parinte.s_geo(limit1[1]).Replace("g",":").Replace("m",":").Replace("s","");
				SN.Text=(limit1[0]<0)?("S"):("N");
				EV.Text=(limit1[1]<0)?("V"):("E");
			}
			else
			{
				MessageBox.Show("Formula nu se aplica acestei harti");
			}
		}
		/// <summary>
		/// Builds and opens the modal detail dialog for property index_prop. Rows come from
		/// det_struct only when '(' is at position 4 and ')' comes later. Example:
		/// "abcd(r1,c1;r2,c2)" adds rows r1/c1 and r2/c2 with defaults "0","0","".
		/// </summary>
		private void detalii_stoc(int index_prop,string det_struct,string valoare_prop)
		{
			detstoc_central fm=new detstoc_central(this);
			fm.proprietate=index_prop;
			if(det_struct.IndexOf("(")==4 && det_struct.IndexOf(")")>5)
			{
				string[] sir11=det_struct.Substring(5,det_struct.IndexOf(")")-5).Split(';');
				for(int i=0;i<sir11.Length;i++)
				{
					if(sir11[i].Length>0)
					{
						string[] sir12=sir11[i].Split(',');
						if(sir12.Length==2)
						{
							fm.listView1.Items.Add(new ListViewItem(new string[]{sir12[0],sir12[1],"0","0",""}));
						}
					}
				}
			}
			if(valoare_prop.Length>0)
			{
				// Saved values are '#'-separated entries of five '~' parts. Example: "r1~c1~3~4~x"
				// fills the r1/c1 row with 3, 4, x. Entries with another part count, or with no
				// matching row, are dropped.
				string[] sir21=valoare_prop.Split('#');
				for(int j=0;j<sir21.Length;j++)
				{
					if(sir21[j].Length>0)
					{
						string[] sir22=sir21[j].Split('~');
						if(sir22.Length==5)
						{
							for(int k=0;k<fm.listView1.Items.Count;k++)
							{
								if(fm.listView1.Items[k].SubItems[0].Text==sir22[0] && fm.listView1.Items[k].SubItems[1].Text==sir22[1])
								{
									fm.listView1.Items[k].SubItems[2].Text=sir22[2];
									fm.listView1.Items[k].SubItems[3].Text=sir22[3];
									fm.listView1.Items[k].SubItems[4].Text=sir22[4];
									break;
								}
							}
						}
					}
				}
			}
			fm.ShowDialog();
		}
		/// <summary>
		/// Each Detalii button passes its 1-based property number, its hidden structure text and
		/// the current value of the matching pN field.
		/// </summary>
		private void p1_det_Click(object sender, System.EventArgs e)
		{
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
		/// <summary>
		/// Requires a county, then downloads that county's locality list from the host in the login
		/// string. An index error from a short login string happens inside the try and is reported
		/// like a download failure.
		/// </summary>
		private void xpButton6_Click(object sender, System.EventArgs e)
		{
			if(judet.SelectedIndex<0)
			{
				MessageBox.Show("Alegeti mai intai judetul!");
			}
			else
			{
				string[] razb386=(parinte.upsloggeofpuncte).Split('\t');
				try
				{
					WebClient wc101=new System.Net.WebClient();
					wc101.DownloadFile("http://"+razb386[2]+"/gps/codloco.php?judet="+Uri.EscapeDataString(judet.Text),Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"codloco.txt");
					gtext.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"codloco.txt",RichTextBoxStreamType.PlainText);
				}
				catch (Exception ppo)
				{
					string err0=ppo.ToString();
					if(err0.LastIndexOf(" in ")>=0 && err0.LastIndexOf("\\")>=err0.LastIndexOf(" in ")+4)
						err0=err0.Remove(err0.LastIndexOf(" in ")+4,err0.LastIndexOf("\\")-err0.LastIndexOf(" in ")-3);
					MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n"+err0);
					return;
				}
				if(gtext.Text.IndexOf("Errors")>=0)
				{
					MessageBox.Show("Eroare de comunicare cu baza de date\r\n\tEroare:\r\n\r\n"+gtext.Text.Replace("Errors:",""));
					return;
				}
				// Localities are separated by "<>". Example: "A<>B<>" becomes "A\nB\n", is
				// trimmed, and yields A and B. They fill the address dialog, which also gets this
				// form, the host, the county and the current address as its title.
				string[] spargere7=gtext.Text.Replace("<>","\n").Trim('\n').Split('\n');
				adresa_centrala fm=new adresa_centrala(null,this);
				fm.server=razb386[2];
				fm.localitati.Items.Clear();
				for(int i=0;i<spargere7.Length;i++)
				{
					fm.localitati.Items.Add(spargere7[i]);
				}
				fm.judet.Text=judet.Text;
				fm.Text=adresa.Text;
				fm.cineeparinte="2";
				fm.ShowDialog();
			}
		}
		/// <summary>
		/// Opens the map chooser with the point's lat/lon, taken from plat/plon or from non-empty
		/// X/Y on a map other than "europa", else 0,0. It lists every map in limite.txt whose
		/// bounds strictly contain the point.
		/// </summary>
		private void xpButton4_Click(object sender, System.EventArgs e)
		{
			setmap_central fm=new setmap_central(this);
			double[] plat_plon={0.0,0.0};
			if(plat.Length>0 && plon.Length>0)
			{
				plat_plon[0]=double.Parse(plat);
				plat_plon[1]=double.Parse(plon);
			}
			else if(x.Text.Length>0 && y.Text.Length>0 && label9.Text.ToLower()!="europa")
			{
				plat_plon=parinte.latlon_from_xy(double.Parse(x.Text),double.Parse(y.Text),label9.Text);
			}
			fm.lat=plat_plon[0].ToString();
			fm.lon=plat_plon[1].ToString();
			string hartilim="";
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"limite.txt"))
			{
				StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"limite.txt");
				string sirt=null;
				while ((sirt=sr.ReadLine())!=null)
				{
					hartilim=hartilim+((hartilim.Length>0)?("\n"):(""))+sirt;
				}
				sr.Close();
			}
			string[] limitex=hartilim.Split('\n');
			string hartiact="";
			for(int i=0;i<limitex.Length;i++)
			{
				string[] limity=limitex[i].Split('\t');
				// Each limite.txt line needs at least five tab fields (name, then two latitude and
				// two longitude bounds parsed by ll_s); shorter lines are ignored.
				if(limity.Length>4 && parinte.ll_s(limity[1])<plat_plon[0] && plat_plon[0]<parinte.ll_s(limity[2]) &&
					parinte.ll_s(limity[3])<plat_plon[1] && plat_plon[1]<parinte.ll_s(limity[4]))
				{
					hartiact=hartiact+limity[0]+";";
				}
			}
			// The match is a substring test on the ';'-joined names. On a match, the zone name is
			// appended after the trailing ';'. Example: "A;B;" plus "Z" gives A, B, Z; without a
			// match "A;B;" is trimmed to "A;B".
			if(hartiact.IndexOf(parinte.parinte.zonazoster)>=0)
			{
				string cw100=parinte.zona_gauss(plat_plon[0],plat_plon[1]);
				hartiact+=cw100;
			}
			else
			{
				hartiact=hartiact.Trim(';');
			}
			string[] hartifin=hartiact.Split(';');
			fm.maps.Items.Clear();
			for(int i=0;i<hartifin.Length;i++)
			{
				if(hartifin[i].Length>0)
				{
					fm.maps.Items.Add(hartifin[i]);
				}
			}
			// Preselects the current map when it is listed, otherwise the first entry; an empty
			// list leaves nothing selected.
			for(int i=0;i<fm.maps.Items.Count;i++)
			{
				if(fm.maps.Items[i].ToString()==label9.Text)
				{
					fm.maps.Text=label9.Text;
					break;
				}
			}
			if(fm.maps.Items.Count>0 && fm.maps.SelectedIndex<0)
				fm.maps.SelectedIndex=0;
			fm.ShowDialog();
		}
	}
}
