/*
 * Lets a dispatcher choose a mobile point, load its details from a web server and raise an alarm
 * for it. The constructor takes the login and server host from the parent object and fills the
 * combo box with the list of points. SET loads one point's details by code, Search fills the list
 * view by a criterion, and selecting a row copies that row into the read-only fields. Each server
 * reply is saved as a text file under temp, read back through the hidden container box, stripped
 * of an html/body wrapper and split on tab, newline and tilde separators. Alarm relies on nume,
 * cod and det_tracker, which SET or a list selection must set first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace SELNODEX
{
	public class AlarmareTracker : System.Windows.Forms.Form
	{

        /// <summary>
        /// Language name read from setari_curente.txt by setlanguage; it stays "romana" when the
        /// file or its Limbaj: line is missing, and then no text is translated.
        /// </summary>
        internal string limbaj = "romana";
        /// <summary>
        /// Language number from limbaje.txt; setlanguage reads replacement texts from meniu.txt
        /// column index_limbaj + 3, and 0 means nothing is translated.
        /// </summary>
        internal int index_limbaj = 0;

        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
		private Joaqs.UI.InputTextBox inputTextBox8;
        private Joaqs.UI.InputTextBox inputTextBox10;
        private Joaqs.UI.InputTextBox inputTextBox11;
        private Joaqs.UI.InputTextBox inputTextBox12;
        private Joaqs.UI.InputTextBox inputTextBox3;
        private Joaqs.UI.InputTextBox inputTextBox7;
        private Joaqs.UI.InputTextBox inputTextBox9;
		private Joaqs.UI.XpButton xpButton1;
		private Joaqs.UI.XpButton xpButton2;
		private Joaqs.UI.XpButton xpButton3;
		private Joaqs.UI.XpComboBox cbx_nume_punct;
		private Joaqs.UI.InputTextBox txtcrit;
		private Joaqs.UI.InputTextBox cod;
		private Joaqs.UI.InputTextBox adresa;
		private Joaqs.UI.InputTextBox tippunct;
		private Joaqs.UI.InputTextBox telefon;
        private Joaqs.UI.XpComboBox criteriu;
        private Joaqs.UI.InputTextBox harta;
        private Joaqs.UI.InputTextBox inputTextBox2;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private Joaqs.UI.InputTextBox inputTextBox1;
        private Joaqs.UI.InputTextBox nume;
        private Joaqs.UI.InputTextBox codalarma;
        private Joaqs.UI.InputTextBox inputTextBox5;
        private Joaqs.UI.InputTextBox inputTextBox6;
        private Joaqs.UI.InputTextBox contact;
        private Joaqs.UI.InputTextBox echipaj;
        private Joaqs.UI.InputTextBox inputTextBox15;
        private Joaqs.UI.InputTextBox parola;
        private Joaqs.UI.InputTextBox inputTextBox17;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        /// <summary>
        /// Hidden box used only to read downloaded reply files into a string; every request reuses
        /// it, so its Text always holds the latest reply.
        /// </summary>
        private System.Windows.Forms.RichTextBox container;
        private System.Windows.Forms.ColumnHeader columnHeader13;

        /// <summary>
        /// Source of login, server and dispatcher id; cineeparinte == 1 selects parinte1, any other
        /// value selects parinte2.
        /// </summary>
        internal disper parinte = null;

        internal int idal = 0;
        internal int idcod = 0;
        internal int idtel = 0;
        internal int idcnt = 0;
        internal int idpss = 0;
        internal int idcal = 0;

        /// <summary>
        /// Copied from the parent in the constructor; SET and Search stop with a message while this
        /// or server is empty.
        /// </summary>
        internal string iddisp = "";

        internal string server = "";

        /// <summary>
        /// Raw tilde-separated detail field of the chosen point, set by SET or by a list selection;
        /// Alarm sends its elements 1 and 4.
        /// </summary>
        internal string det_tracker = "";
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        public AlarmareTracker(disper parinte)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Runs after InitializeComponent because translation finds controls by their designer
            // texts, so the controls must already exist with those texts.
            this.setlanguage(0, "", "");
            this.parinte = parinte;

            this.listView1.Items.Clear();
            this.cbx_nume_punct.Items.Clear();
            System.Net.WebClient wc = new System.Net.WebClient();
            string[] linieuser = null;
            if (this.parinte.cineeparinte == 1)
            {
                linieuser = parinte.parinte1.upslog.Split('\t');
                server = parinte.parinte1.server;
                iddisp = parinte.parinte1.iddisp;
            }
            else
            {
                linieuser = parinte.parinte2.upslog.Split('\t');
                server = parinte.parinte2.adresa.Substring(7);
                server = server.Substring(0, server.IndexOf("/"));
                iddisp = parinte.parinte2.iddisp;
            }
            // upslog must hold user and password separated by a tab; with fewer fields the form
            // stays open with an empty combo box, although server and iddisp are already set.
            if (linieuser.Length < 2)
            {
                MessageBox.Show("Nu aveti conexiune cu serverul\r\nUn punct mobil poate fi alarmat doar daca aveti conexiune la internet.");
                return;
            }
            try
            {
                // The reply overwrites temp/trackers.txt on each open; an unreachable host or a
                // failed write ends in the catch below, which also leaves the combo box empty.
                wc.DownloadFile("http://" + server + "/gps/gettrackers.php?user=" + Uri.EscapeDataString(linieuser[0]) + "&pass=" + Uri.EscapeDataString(linieuser[1]), Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "trackers.txt");
            }
            catch (Exception netex)
            {
                MessageBox.Show("Server or address unavailable \n  Error:\r\n\r\n" + netex.ToString());
                return;
            }
            wc.Dispose();
            // Reading the file as PlainText makes the reply available as a plain string in
            // container.Text.
            this.container.LoadFile(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "trackers.txt", System.Windows.Forms.RichTextBoxStreamType.PlainText);

            // Replies may be wrapped in <html><body>…</body></html>; removing both tags leaves the
            // payload, and a payload starting with "NU" means the user is not a dispatcher.
            string toatetrackerele = this.container.Text.Replace("<html><body>", "").Replace("</body></html>", "");
            if (toatetrackerele.Length > 1 && toatetrackerele.Substring(0, 2) == "NU")
            {
                MessageBox.Show("Nu sunteti dispecer\r\nUn punct mobil poate fi alarmat doar de catre un dispecer.");
                return;
            }
            // Points are separated by '~'; trimming '~' first avoids empty entries at the ends,
            // and the length check skips empty entries from doubled separators, e.g. "~A~B~~C~"
            // adds A, B and C.
            string[] linie = toatetrackerele.Trim('~').Split('~');
            if (linie.Length > 0)
            {
                for (int n = 0; n < linie.Length; n++)
                {
                    if (linie[n].Length > 0)
                    {
                        this.cbx_nume_punct.Items.Add(linie[n]);
                    }
                }
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbx_nume_punct = new Joaqs.UI.XpComboBox();
			this.txtcrit = new Joaqs.UI.InputTextBox();
			this.cod = new Joaqs.UI.InputTextBox();
			this.adresa = new Joaqs.UI.InputTextBox();
			this.tippunct = new Joaqs.UI.InputTextBox();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.telefon = new Joaqs.UI.InputTextBox();
			this.criteriu = new Joaqs.UI.XpComboBox();
			this.inputTextBox8 = new Joaqs.UI.InputTextBox();
			this.inputTextBox10 = new Joaqs.UI.InputTextBox();
			this.inputTextBox11 = new Joaqs.UI.InputTextBox();
			this.inputTextBox12 = new Joaqs.UI.InputTextBox();
			this.inputTextBox3 = new Joaqs.UI.InputTextBox();
			this.inputTextBox7 = new Joaqs.UI.InputTextBox();
			this.inputTextBox9 = new Joaqs.UI.InputTextBox();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.xpButton3 = new Joaqs.UI.XpButton();
			this.harta = new Joaqs.UI.InputTextBox();
			this.inputTextBox2 = new Joaqs.UI.InputTextBox();
			this.inputTextBox1 = new Joaqs.UI.InputTextBox();
			this.nume = new Joaqs.UI.InputTextBox();
			this.codalarma = new Joaqs.UI.InputTextBox();
			this.inputTextBox5 = new Joaqs.UI.InputTextBox();
			this.inputTextBox6 = new Joaqs.UI.InputTextBox();
			this.contact = new Joaqs.UI.InputTextBox();
			this.echipaj = new Joaqs.UI.InputTextBox();
			this.inputTextBox15 = new Joaqs.UI.InputTextBox();
			this.parola = new Joaqs.UI.InputTextBox();
			this.inputTextBox17 = new Joaqs.UI.InputTextBox();
			this.container = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// cbx_nume_punct
			// 
			this.cbx_nume_punct.Location = new System.Drawing.Point(99, 16);
			this.cbx_nume_punct.Name = "cbx_nume_punct";
			this.cbx_nume_punct.Size = new System.Drawing.Size(423, 21);
			this.cbx_nume_punct.TabIndex = 0;
			// 
			// txtcrit
			// 
			this.txtcrit.Location = new System.Drawing.Point(362, 172);
			this.txtcrit.Name = "txtcrit";
			this.txtcrit.Size = new System.Drawing.Size(160, 20);
			this.txtcrit.TabIndex = 1;
			// 
			// cod
			// 
			this.cod.Location = new System.Drawing.Point(99, 74);
			this.cod.Name = "cod";
			this.cod.ReadOnly = true;
			this.cod.Size = new System.Drawing.Size(160, 20);
			this.cod.TabIndex = 2;
			// 
			// adresa
			// 
			this.adresa.Location = new System.Drawing.Point(99, 96);
			this.adresa.Name = "adresa";
			this.adresa.ReadOnly = true;
			this.adresa.Size = new System.Drawing.Size(160, 20);
			this.adresa.TabIndex = 2;
			// 
			// tippunct
			// 
			this.tippunct.Location = new System.Drawing.Point(362, 74);
			this.tippunct.Name = "tippunct";
			this.tippunct.ReadOnly = true;
			this.tippunct.Size = new System.Drawing.Size(160, 20);
			this.tippunct.TabIndex = 2;
			// 
			// listView1
			// 
			this.listView1.CheckBoxes = true;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																																									this.columnHeader1,
																																									this.columnHeader2,
																																									this.columnHeader3,
																																									this.columnHeader4,
																																									this.columnHeader7,
																																									this.columnHeader5,
																																									this.columnHeader6,
																																									this.columnHeader9,
																																									this.columnHeader8,
																																									this.columnHeader10,
																																									this.columnHeader11,
																																									this.columnHeader12,
																																									this.columnHeader13});
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.Location = new System.Drawing.Point(2, 198);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(623, 190);
			this.listView1.TabIndex = 3;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 200;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Code";
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Adresa";
			this.columnHeader3.Width = 0;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Tip";
			this.columnHeader4.Width = 0;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Phone";
			this.columnHeader7.Width = 80;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "lat";
			this.columnHeader5.Width = 0;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "lon";
			this.columnHeader6.Width = 0;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "harta";
			this.columnHeader9.Width = 0;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "detalii";
			this.columnHeader8.Width = 0;
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "Contact";
			this.columnHeader10.Width = 140;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "Parola";
			this.columnHeader11.Width = 0;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "CodAlarma";
			this.columnHeader12.Width = 0;
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "detmobil";
			this.columnHeader13.Width = 0;
			// 
			// telefon
			// 
			this.telefon.Location = new System.Drawing.Point(362, 96);
			this.telefon.Name = "telefon";
			this.telefon.ReadOnly = true;
			this.telefon.Size = new System.Drawing.Size(160, 20);
			this.telefon.TabIndex = 2;
			// 
			// criteriu
			// 
			this.criteriu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.criteriu.Items.AddRange(new object[] {
																									"NUME",
																									"COD",
																									"ADRESA",
																									"HARTA",
																									"TIP",
																									"TELEFON",
																									"CONTACT"});
			this.criteriu.Location = new System.Drawing.Point(99, 172);
			this.criteriu.Name = "criteriu";
			this.criteriu.Size = new System.Drawing.Size(160, 21);
			this.criteriu.TabIndex = 4;
			// 
			// inputTextBox8
			// 
			this.inputTextBox8.Location = new System.Drawing.Point(0, 74);
			this.inputTextBox8.Name = "inputTextBox8";
			this.inputTextBox8.ReadOnly = true;
			this.inputTextBox8.Size = new System.Drawing.Size(97, 20);
			this.inputTextBox8.TabIndex = 2;
			this.inputTextBox8.Text = "Code";
			// 
			// inputTextBox10
			// 
			this.inputTextBox10.Location = new System.Drawing.Point(263, 74);
			this.inputTextBox10.Name = "inputTextBox10";
			this.inputTextBox10.ReadOnly = true;
			this.inputTextBox10.Size = new System.Drawing.Size(97, 20);
			this.inputTextBox10.TabIndex = 2;
			this.inputTextBox10.Text = "Type";
			// 
			// inputTextBox11
			// 
			this.inputTextBox11.Location = new System.Drawing.Point(0, 96);
			this.inputTextBox11.Name = "inputTextBox11";
			this.inputTextBox11.ReadOnly = true;
			this.inputTextBox11.Size = new System.Drawing.Size(97, 20);
			this.inputTextBox11.TabIndex = 2;
			this.inputTextBox11.Text = "Address";
			// 
			// inputTextBox12
			// 
			this.inputTextBox12.Location = new System.Drawing.Point(263, 96);
			this.inputTextBox12.Name = "inputTextBox12";
			this.inputTextBox12.ReadOnly = true;
			this.inputTextBox12.Size = new System.Drawing.Size(97, 20);
			this.inputTextBox12.TabIndex = 2;
			this.inputTextBox12.Text = "Phone";
			// 
			// inputTextBox3
			// 
			this.inputTextBox3.Location = new System.Drawing.Point(0, 172);
			this.inputTextBox3.Name = "inputTextBox3";
			this.inputTextBox3.ReadOnly = true;
			this.inputTextBox3.Size = new System.Drawing.Size(97, 20);
			this.inputTextBox3.TabIndex = 2;
			this.inputTextBox3.Text = "Criteria";
			// 
			// inputTextBox7
			// 
			this.inputTextBox7.Location = new System.Drawing.Point(0, 16);
			this.inputTextBox7.Name = "inputTextBox7";
			this.inputTextBox7.ReadOnly = true;
			this.inputTextBox7.Size = new System.Drawing.Size(97, 20);
			this.inputTextBox7.TabIndex = 2;
			this.inputTextBox7.Text = "Name";
			// 
			// inputTextBox9
			// 
			this.inputTextBox9.Location = new System.Drawing.Point(263, 172);
			this.inputTextBox9.Name = "inputTextBox9";
			this.inputTextBox9.ReadOnly = true;
			this.inputTextBox9.Size = new System.Drawing.Size(97, 20);
			this.inputTextBox9.TabIndex = 2;
			this.inputTextBox9.Text = "Like";
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(528, 170);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(97, 24);
			this.xpButton1.TabIndex = 5;
			this.xpButton1.Text = "Search";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// xpButton2
			// 
			this.xpButton2.Location = new System.Drawing.Point(528, 14);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(97, 24);
			this.xpButton2.TabIndex = 5;
			this.xpButton2.Text = "SET";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// xpButton3
			// 
			this.xpButton3.Location = new System.Drawing.Point(528, 50);
			this.xpButton3.Name = "xpButton3";
			this.xpButton3.Size = new System.Drawing.Size(97, 24);
			this.xpButton3.TabIndex = 5;
			this.xpButton3.Text = "Alarm";
			this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
			// 
			// harta
			// 
			this.harta.Location = new System.Drawing.Point(362, 52);
			this.harta.Name = "harta";
			this.harta.ReadOnly = true;
			this.harta.Size = new System.Drawing.Size(160, 20);
			this.harta.TabIndex = 2;
			// 
			// inputTextBox2
			// 
			this.inputTextBox2.Location = new System.Drawing.Point(263, 52);
			this.inputTextBox2.Name = "inputTextBox2";
			this.inputTextBox2.ReadOnly = true;
			this.inputTextBox2.Size = new System.Drawing.Size(97, 20);
			this.inputTextBox2.TabIndex = 2;
			this.inputTextBox2.Text = "Map";
			// 
			// inputTextBox1
			// 
			this.inputTextBox1.Location = new System.Drawing.Point(0, 52);
			this.inputTextBox1.Name = "inputTextBox1";
			this.inputTextBox1.ReadOnly = true;
			this.inputTextBox1.Size = new System.Drawing.Size(97, 20);
			this.inputTextBox1.TabIndex = 2;
			this.inputTextBox1.Text = "Name";
			// 
			// nume
			// 
			this.nume.Location = new System.Drawing.Point(99, 52);
			this.nume.Name = "nume";
			this.nume.ReadOnly = true;
			this.nume.Size = new System.Drawing.Size(160, 20);
			this.nume.TabIndex = 2;
			// 
			// codalarma
			// 
			this.codalarma.Location = new System.Drawing.Point(362, 118);
			this.codalarma.Name = "codalarma";
			this.codalarma.ReadOnly = true;
			this.codalarma.Size = new System.Drawing.Size(160, 20);
			this.codalarma.TabIndex = 2;
			// 
			// inputTextBox5
			// 
			this.inputTextBox5.Location = new System.Drawing.Point(0, 140);
			this.inputTextBox5.Name = "inputTextBox5";
			this.inputTextBox5.ReadOnly = true;
			this.inputTextBox5.Size = new System.Drawing.Size(97, 20);
			this.inputTextBox5.TabIndex = 2;
			this.inputTextBox5.Text = "Password";
			// 
			// inputTextBox6
			// 
			this.inputTextBox6.Location = new System.Drawing.Point(0, 118);
			this.inputTextBox6.Name = "inputTextBox6";
			this.inputTextBox6.ReadOnly = true;
			this.inputTextBox6.Size = new System.Drawing.Size(97, 20);
			this.inputTextBox6.TabIndex = 2;
			this.inputTextBox6.Text = "Contact";
			// 
			// contact
			// 
			this.contact.Location = new System.Drawing.Point(99, 118);
			this.contact.Name = "contact";
			this.contact.ReadOnly = true;
			this.contact.Size = new System.Drawing.Size(160, 20);
			this.contact.TabIndex = 2;
			// 
			// echipaj
			// 
			this.echipaj.Location = new System.Drawing.Point(362, 140);
			this.echipaj.Name = "echipaj";
			this.echipaj.ReadOnly = true;
			this.echipaj.Size = new System.Drawing.Size(160, 20);
			this.echipaj.TabIndex = 2;
			// 
			// inputTextBox15
			// 
			this.inputTextBox15.Location = new System.Drawing.Point(263, 140);
			this.inputTextBox15.Name = "inputTextBox15";
			this.inputTextBox15.ReadOnly = true;
			this.inputTextBox15.Size = new System.Drawing.Size(97, 20);
			this.inputTextBox15.TabIndex = 2;
			this.inputTextBox15.Text = "Crew";
			// 
			// parola
			// 
			this.parola.Location = new System.Drawing.Point(99, 140);
			this.parola.Name = "parola";
			this.parola.ReadOnly = true;
			this.parola.Size = new System.Drawing.Size(160, 20);
			this.parola.TabIndex = 2;
			// 
			// inputTextBox17
			// 
			this.inputTextBox17.Location = new System.Drawing.Point(263, 118);
			this.inputTextBox17.Name = "inputTextBox17";
			this.inputTextBox17.ReadOnly = true;
			this.inputTextBox17.Size = new System.Drawing.Size(97, 20);
			this.inputTextBox17.TabIndex = 2;
			this.inputTextBox17.Text = "Alarm code";
			// 
			// container
			// 
			this.container.Location = new System.Drawing.Point(542, 98);
			this.container.Name = "container";
			this.container.Size = new System.Drawing.Size(26, 16);
			this.container.TabIndex = 25;
			this.container.Text = "";
			this.container.Visible = false;
			// 
			// AlarmareTracker
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(627, 399);
			this.Controls.Add(this.container);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.criteriu);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.cod);
			this.Controls.Add(this.txtcrit);
			this.Controls.Add(this.cbx_nume_punct);
			this.Controls.Add(this.adresa);
			this.Controls.Add(this.tippunct);
			this.Controls.Add(this.telefon);
			this.Controls.Add(this.inputTextBox8);
			this.Controls.Add(this.inputTextBox10);
			this.Controls.Add(this.inputTextBox11);
			this.Controls.Add(this.inputTextBox12);
			this.Controls.Add(this.inputTextBox3);
			this.Controls.Add(this.inputTextBox7);
			this.Controls.Add(this.inputTextBox9);
			this.Controls.Add(this.xpButton2);
			this.Controls.Add(this.xpButton3);
			this.Controls.Add(this.harta);
			this.Controls.Add(this.inputTextBox2);
			this.Controls.Add(this.inputTextBox1);
			this.Controls.Add(this.nume);
			this.Controls.Add(this.codalarma);
			this.Controls.Add(this.inputTextBox5);
			this.Controls.Add(this.inputTextBox6);
			this.Controls.Add(this.contact);
			this.Controls.Add(this.echipaj);
			this.Controls.Add(this.inputTextBox15);
			this.Controls.Add(this.parola);
			this.Controls.Add(this.inputTextBox17);
			this.Name = "AlarmareTracker";
			this.Text = "Point alarm";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		// de aici se face setarea limbii
        // Un apel recursiv
        public void ProcessControls(Control ctrl, string oldt, string newt)
        {
            // Replaces any text equal to oldt with newt on ctrl and then, recursively, on every
            // child control, so a form-level call reaches nested controls too.
            if (ctrl.Text == oldt) ctrl.Text = newt;
            foreach (Control subC in ctrl.Controls)
            {
                if (subC.Text == oldt) subC.Text = newt;
                // set menustrip items
                if (subC.GetType().ToString().ToLower().IndexOf("menustrip") >= 0) SetToolStripItems(((MenuStrip)subC).Items,oldt,newt);

                // listview
                if (subC.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                {
                    // Column headers are not child controls either; this is how listView1's
                    // visible headers such as "Name" and "Phone" are renamed.
                    foreach (ColumnHeader cl in ((ListView)subC).Columns)
                    {
                        if (cl.Text == oldt) cl.Text = newt;

                    }
                }
                // do the same for subC
                ProcessControls(subC, oldt, newt);
            }
        }

        /// <summary>
        /// Walks the menu item tree depth-first; items that are not ToolStripMenuItem, such as
        /// separators, fail the as-cast and are skipped.
        /// </summary>
        private void SetToolStripItems(System.Windows.Forms.ToolStripItemCollection dropDownItems,string oldt,string newt)
        {
            try
            {
                foreach (object toolStripItem in dropDownItems)
                {
                    ToolStripMenuItem item = toolStripItem as ToolStripMenuItem;

                    if (item != null)
                    {
                        if (item.Text == oldt) item.Text = newt;
                        if (item.HasDropDownItems) SetToolStripItems(item.DropDownItems,oldt,newt);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // An error is shown instead of thrown, so ProcessControls goes on with the other
                // controls.
                MessageBox.Show(ex.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// tip 0 loads the saved language at startup and translates from column 3 of meniu.txt; any
        /// other tip translates from the oldL column to the newL column.
        /// </summary>
        internal void setlanguage(int tip,string oldL,string newL)
        {
            // se deschide fisierul de configurare
            if (tip == 0)
            {
                if (File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    System.IO.StreamReader sr = System.IO.File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt");
                    string linie = null;

                    while ((linie = sr.ReadLine()) != null)
                    {
                        // The line must start with "Limbaj:" and be longer than 8 characters; the
                        // text after the colon is trimmed, e.g. "Limbaj:\tenglish" gives
                        // "english".
                        if (linie.IndexOf("Limbaj:") == 0 && linie.Length > 8)
                        {
                            limbaj = linie.Substring(7).Trim().Trim('\t');
                            if (limbaj != "romana")
                            {
                                // zona de traducere
                                if (File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
                                {
                                    System.IO.StreamReader srl = System.IO.File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                                    string linielimba = null;
                                    string[] linie_limba = null;
                                    while ((linielimba = srl.ReadLine()) != null)
                                    {
                                        // Lines of limbaje.txt are "<number>\t<name>"; the first
                                        // line whose name matches sets index_limbaj, and a first
                                        // field that is not a number makes int.Parse throw.
                                        linie_limba = linielimba.Split('\t');
                                        if (linie_limba.Length > 1 && linie_limba[1] == limbaj)
                                        {
                                            index_limbaj = int.Parse(linie_limba[0]);
                                            break;
                                        }
                                    }
                                    srl.Close();
                                }

                                // Each meniu.txt row is tab-separated, with field 3 as the text to
                                // look for; e.g. index_limbaj 2 needs at least 6 fields and
                                // replaces field 3 with field 5 on every matching control.
                                if (index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
                                {
                                    System.IO.StreamReader srm = System.IO.File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                                    string liniemeniu = null;
                                    string[] linie_meniu = null;
                                    while ((liniemeniu = srm.ReadLine()) != null)
                                    {
                                        linie_meniu = liniemeniu.Split('\t');
                                        if (linie_meniu.Length>index_limbaj+3)
                                            ProcessControls(this, linie_meniu[3], linie_meniu[index_limbaj + 3]);

                                    }
                                    srm.Close();
                                }
                            }
                        }
                    }
                    sr.Close();
                }
            }
            else
            {
                // Switching to the same language would change nothing, so nothing is done.
                if (oldL != newL)
                {
                    if (File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
                    {
                        System.IO.StreamReader srl = System.IO.File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                        string linielimba = null;
                        string[] linie_limba = null;
                        int linia_curenta = -1;
                        int linia_noua = -1;
                        // No break here: both numbers are needed, and for repeated names the last
                        // matching line wins; the else-if is safe because oldL and newL differ.
                        while ((linielimba = srl.ReadLine()) != null)
                        {
                            linie_limba = linielimba.Split('\t');
                            if (linie_limba.Length > 1 && linie_limba[1] == oldL)
                            {
                                linia_curenta = int.Parse(linie_limba[0]);
                            }
                            else if (linie_limba.Length > 1 && linie_limba[1] == newL)
                            {
                                linia_noua = int.Parse(linie_limba[0]);
                            }
                        }
                        srl.Close();

                        // Both languages must be found; e.g. old 0 and new 2 replace field 3 with
                        // field 5 in every row that has more than 5 fields.
                        if (linia_curenta >= 0 && linia_noua >= 0 && File.Exists(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
                        {
                            System.IO.StreamReader srm = System.IO.File.OpenText(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                            string liniemeniu = null;
                            string[] linie_meniu = null;
                            while ((liniemeniu = srm.ReadLine()) != null)
                            {
                                linie_meniu = liniemeniu.Split('\t');
                                if (linie_meniu.Length>Math.Max(linia_curenta,linia_noua)+3)
                                    ProcessControls(this, linie_meniu[linia_curenta + 3], linie_meniu[linia_noua + 3]);

                            }
                            srm.Close();
                        }
                    }
                }
            }

        }

        private void xpButton2_Click(object sender, System.EventArgs e)
        {
            // The button text is also the mode flag: "SET" means fetch details, any other text
            // means clear the form.
            if (this.xpButton2.Text == "SET")
            {
                // se executa comanda in scopul preluarii datelor de tracker
                System.Net.WebClient wc = new System.Net.WebClient();
                // Empty when the constructor returned early, so no request is attempted.
                if (server == "" || iddisp == "")
                {
                    MessageBox.Show("Nu aveti conexiune cu serverul\r\nUn punct mobil poate fi alarmat doar daca aveti conexiune la internet.");
                    return;
                }
                try
                {
                    // The combo text, whether picked or typed, is sent as codp; the reply
                    // overwrites temp/dettrack.txt.
                    wc.DownloadFile("http://" + server + "/gps/getdettrack.php?idd=" + iddisp + "&codp=" + this.cbx_nume_punct.Text, Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "dettrack.txt");
                    
                }
                catch (Exception netex)
                {
                    MessageBox.Show("Server or address unavailable \n  Error:\r\n\r\n" + netex.ToString());
                    return;
                }
                wc.Dispose();
                this.container.LoadFile(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "dettrack.txt", System.Windows.Forms.RichTextBoxStreamType.PlainText);
                String locatie = this.container.Text.Replace("<html><body>", "").Replace("</body></html>", "");
                if (locatie.Length > 1 && locatie.Substring(0, 2) == "NU")
                {
                    MessageBox.Show("Nu sunteti dispecer\r\nUn punct mobil poate fi alarmat doar de catre un dispecer.");
                    return;
                }
                //interpretarea datelor
                string[] linie = locatie.Trim('\t').Split('\t');
                if (linie.Length > 6)
                {
                    // se concateneaza
                    this.nume.Text = linie[0];
                    this.cod.Text = linie[1];
                    this.telefon.Text = linie[2];
                    this.adresa.Text = linie[3];
                    this.harta.Text = linie[4];
                    this.tippunct.Text = linie[5];
                    this.det_tracker = linie[6];
                    string[] detaliimobil = linie[6].Split('~');
                    this.contact.Text = detaliimobil[4];
                    this.parola.Text = detaliimobil[5];
                    this.codalarma.Text = detaliimobil[6];

                    // After a successful load the combo is locked and the button shows ALT, so the
                    // next click clears the form.
                    this.xpButton2.Text = "ALT";
                    this.cbx_nume_punct.Enabled = false;
                }
                else
                {
                    MessageBox.Show("Punctul nu exista sau nu face parte din cele care pot fi alarmate!");
                }
            }
            else
            {
                // Clearing nume and cod also blocks Alarm, which checks both, until a point is
                // chosen again; det_tracker keeps its last value.
                this.xpButton2.Text = "SET";
                this.cbx_nume_punct.Enabled = true;
                this.cbx_nume_punct.Text = "";
                this.nume.Text = "";
                this.cod.Text = "";
                this.harta.Text = "";
                this.telefon.Text = "";
                this.tippunct.Text = "";
                this.adresa.Text = "";
                this.contact.Text = "";
                this.parola.Text = "";
                this.codalarma.Text = "";
            }
        }

        private void xpButton1_Click(object sender, System.EventArgs e)
        {
            // se executa comanda in scopul preluarii datelor de tracker
            if (this.criteriu.Text.Length < 2)
            {
                MessageBox.Show("Nu ati ales nimic la criteriul de cautare!");
                return;
            }
            else if (this.txtcrit.Text.Length < 3)
            {
                MessageBox.Show("Textul dupa care se cauta trebuie sa contina cel putin 3 caractere!");
                return;
            }
            // The list is cleared before any network check, so it stays empty when the request
            // fails.
            this.listView1.Items.Clear();
            string drf = "";
            // Maps the displayed criterion to the server field name; CONTACT searches
            // detalii_mobil because contact is stored in the detail field. A text not listed
            // leaves drf empty.
            switch (this.criteriu.Text.ToLower())
            {
                case "nume":
                    drf = "nume";
                    break;
                case "cod":
                    drf = "cod_punct";
                    break;
                case "adresa":
                    drf = "adresa";
                    break;
                case "harta":
                    drf = "harta";
                    break;
                case "tip":
                    drf = "tip_punct";
                    break;
                case "telefon":
                    drf = "telefon";
                    break;
                case "contact":
                    drf = "detalii_mobil";
                    break;
            }
            System.Net.WebClient wc = new System.Net.WebClient();
            if (server == "" || iddisp == "")
            {
                MessageBox.Show("Nu aveti conexiune cu serverul\r\nUn punct mobil poate fi alarmat doar daca aveti conexiune la internet.");
                return;
            }
            try
            {
                // The reply overwrites temp/trackcrit.txt; the search text is sent as casi.
                wc.DownloadFile("http://" + server + "/gps/gettrackcrit.php?idd=" + iddisp + "&crit=" + drf + "&casi=" + this.txtcrit.Text, Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "trackcrit.txt");
            }
            catch (Exception netex)
            {
                MessageBox.Show("Server or address unavailable \n  Error:\r\n\r\n" + netex.ToString());
                return;
            }
            wc.Dispose();
            this.container.LoadFile(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "trackcrit.txt", System.Windows.Forms.RichTextBoxStreamType.PlainText);
            String locatie = this.container.Text.Replace("<html><body>", "").Replace("</body></html>", "");
            if (locatie.Length > 1 && locatie.Substring(0, 2) == "NU")
            {
                MessageBox.Show("Nu sunteti dispecer\r\nCautarea poate fi facuta doar de catre un dispecer.");
                return;
            }
            //interpretarea datelor
            string[] linii = locatie.Trim('\n').Split('\n');
            for (int i = 0; i < linii.Length; i++)
            {
                string[] linie = linii[i].Trim('\t').Split('\t');
                if (linie.Length > 9)
                {
                    string[] detalii = linie[9].Split('~');
                    // The 13 values follow listView1's column order: fields 0–8, then detail parts
                    // 4, 5 and 6 (contact, password, alarm code), then the whole detail string for
                    // det_tracker. Columns of width 0 are hidden but still hold data.
                    this.listView1.Items.Add(new ListViewItem(new string[13] { linie[0], linie[1], linie[2], linie[3], linie[4], linie[5], linie[6], linie[7], linie[8], detalii[4], detalii[5], detalii[6], linie[9] }));
                }
            }
        }

        private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Also fires when the selection is cleared; the count is then 0 and the fields keep
            // their values. MultiSelect is off, so index 0 is the only selection.
            if (this.listView1.SelectedItems.Count > 0)
            {
                this.nume.Text = this.listView1.Items[this.listView1.SelectedIndices[0]].SubItems[0].Text;
                this.cod.Text = this.listView1.Items[this.listView1.SelectedIndices[0]].SubItems[1].Text;
                // Subitem indexes follow the column order in InitializeComponent: 2 address, 3
                // type, 4 phone, 7 map, 9 contact, 10 password, 11 alarm code, 12 raw detail.
                this.harta.Text = this.listView1.Items[this.listView1.SelectedIndices[0]].SubItems[7].Text;
                this.telefon.Text = this.listView1.Items[this.listView1.SelectedIndices[0]].SubItems[4].Text;
                this.tippunct.Text = this.listView1.Items[this.listView1.SelectedIndices[0]].SubItems[3].Text;
                this.adresa.Text = this.listView1.Items[this.listView1.SelectedIndices[0]].SubItems[2].Text;
                this.contact.Text = this.listView1.Items[this.listView1.SelectedIndices[0]].SubItems[9].Text;
                this.parola.Text = this.listView1.Items[this.listView1.SelectedIndices[0]].SubItems[10].Text;
                this.codalarma.Text = this.listView1.Items[this.listView1.SelectedIndices[0]].SubItems[11].Text;
                this.det_tracker = this.listView1.Items[this.listView1.SelectedIndices[0]].SubItems[12].Text;
            }
        }

        private void xpButton3_Click(object sender, System.EventArgs e)
        {
            // se executa comanda in scopul preluarii datelor de tracker
            if (this.nume.Text.Length > 0 && this.cod.Text.Length > 0)
            {
                // det_tracker must have at least five '~' parts, because elements 1 and 4 are sent
                // below.
                string[] datetracker = this.det_tracker.Split('~');

                //are loc cererea si preluarea datelor
                System.Net.WebClient wc = new System.Net.WebClient();

                string[] linieuser = null;
                // This local server hides the field and is worked out from the parent again, as in
                // the constructor.
                string server = "";
                if (this.parinte.cineeparinte == 1)
                {
                    linieuser = parinte.parinte1.upslog.Split('\t');
                    server = parinte.parinte1.server;
                }
                else
                {
                    linieuser = parinte.parinte2.upslog.Split('\t');
                    server = parinte.parinte2.adresa.Substring(7);
                    server = server.Substring(0, server.IndexOf("/"));
                }
                if (linieuser.Length < 2)
                {
                    MessageBox.Show("Nu aveti conexiune cu serverul\r\nUnui punct i se poate schimba regimul de supraveghere doar daca aveti conexiune.");
                    return;
                }
                try
                {
                    // Three requests run in order: bipmobil, then alpoints, whose reply decides
                    // the message, then the parent's getPage with tip=10. An exception in any of
                    // them skips the rest. DateTime.Now.Millisecond, 0 to 999, is sent as the
                    // random value.
                    wc.DownloadFile("http://" + server + "/gps/bipmobil.php?car=" + this.nume.Text + "&telcom=0700000000&semnif=100&tip=0&ippro=192.168.1.35&client=" + datetracker[4] + "&datella=" + datetracker[1] + "&ran_dom=" + System.DateTime.Now.Millisecond, Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "pentru_protel.txt");
                    wc.DownloadFile("http://" + server + "/gps/alpoints.php?user=" + Uri.EscapeDataString(linieuser[0]) + "&pass=" + Uri.EscapeDataString(linieuser[1]) + "&numep=" + this.nume.Text + "&cod=" + this.cod.Text, Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "alp.txt");
                    
                    if (this.parinte.cineeparinte == 1)
                    {
                        this.parinte.parinte1.getPage("http://" + parinte.parinte1.server + "/gps/actiune_dispecerat.php", "user=" + parinte.parinte1.user + "&pass=" + parinte.parinte1.pass + "&idd=" + parinte.parinte1.iddisp + "&tip=10&nume=" + this.nume.Text + "&cod=" + cod.Text + "&random=" + System.DateTime.Now.Millisecond + "&altedetalii=");
                    }
                    else
                    {
                        this.parinte.parinte2.getPage("http://" + parinte.parinte2.server + "/gps/actiune_dispecerat.php", "user=" + parinte.parinte2.user + "&pass=" + parinte.parinte2.pass + "&idd=" + parinte.parinte2.iddisp + "&tip=10&nume=" + this.nume.Text + "&cod=" + cod.Text + "&random=" + System.DateTime.Now.Millisecond + "&altedetalii=");
                    }
                }
                catch (Exception netex)
                {
                    MessageBox.Show("Server or address unavailable \n  Error:\r\n\r\n" + netex.ToString());
                    return;
                }
                // Only the alpoints reply is checked: "NU" means not a dispatcher and "DA" means
                // the alarm was raised. Any other reply shows nothing, and the getPage call has
                // already run by then.
                this.container.LoadFile(Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "alp.txt", System.Windows.Forms.RichTextBoxStreamType.PlainText);
                String locatie = this.container.Text.Replace("<html><body>", "").Replace("</body></html>", "");
                if (locatie.Length > 1 && locatie.Substring(0, 2) == "NU")
                {
                    MessageBox.Show("Nu sunteti dispecer\r\nUn punct poate fi alarmat doar de catre un dispecer.");
                    return;
                }
                else if (locatie.Length > 1 && locatie.Substring(0, 2) == "DA")
                {
                    MessageBox.Show("Punctul a fost alarmat.");
                    return;
                }
            }
            else
            {
                MessageBox.Show("Nu ati ales nici un punct spre a fi alarmat!");
                return;
            }
        }
	}
}
