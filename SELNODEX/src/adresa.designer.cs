namespace SELNODEX
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Net;
    using System.IO;
	using System.Windows.Forms;

    /// <summary>
    /// Summary description for adresa.
    /// </summary>
    public class adresa : System.Windows.Forms.Form
    {
		internal Joaqs.UI.XpComboBox localitati;
		internal Joaqs.UI.XpComboBox strazi;
		internal Joaqs.UI.InputTextBox numar;
		internal Joaqs.UI.InputTextBox detalii;
		internal Joaqs.UI.InputTextBox codpostal;
		private Joaqs.UI.InputTextBox inputTextBox1;
		private Joaqs.UI.InputTextBox inputTextBox2;
		private Joaqs.UI.InputTextBox inputTextBox3;
		private Joaqs.UI.InputTextBox inputTextBox4;
		private Joaqs.UI.InputTextBox inputTextBox5;
		private Joaqs.UI.XpButton xpButton3;
		private Joaqs.UI.XpButton save;
		private Joaqs.UI.InputTextBox inputTextBox6;
		private Joaqs.UI.InputTextBox inputTextBox7;
		internal Joaqs.UI.InputTextBox streetstring;
		private Joaqs.UI.XpButton xpsearch;
		internal System.Windows.Forms.ListView streetlist;
		private Joaqs.UI.XpButton getstrada;
		private Joaqs.UI.InputTextBox inputTextBox9;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		internal System.Windows.Forms.ListView codlist;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private Joaqs.UI.XpButton getcod;
		internal System.Windows.Forms.ListView allstreet;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private Joaqs.UI.InputTextBox inputTextBox8;
		internal Joaqs.UI.InputTextBox judet;
		private System.Windows.Forms.RichTextBox container;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		internal System.Windows.Forms.ListView streetlist2;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.Label label2;
		internal Joaqs.UI.InputTextBox judet2;
		private System.Windows.Forms.RichTextBox container2;
		private Joaqs.UI.InputTextBox inputTextBox11;
		internal System.Windows.Forms.ListView allstreet2;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private Joaqs.UI.XpButton save2;
		private Joaqs.UI.XpButton getcoord;
		private Joaqs.UI.InputTextBox inputTextBox12;
		internal System.Windows.Forms.ListView coordlist;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		internal Joaqs.UI.InputTextBox numar2;
		private Joaqs.UI.InputTextBox inputTextBox14;
		internal Joaqs.UI.XpComboBox localitati2;
		private Joaqs.UI.XpButton getstrada2;
		internal Joaqs.UI.XpComboBox strazi2;
		private Joaqs.UI.XpButton xpsearch2;
		internal Joaqs.UI.InputTextBox detalii2;
		internal Joaqs.UI.InputTextBox streetstring2;
		internal Joaqs.UI.InputTextBox coordonate;
		private Joaqs.UI.InputTextBox inputTextBox18;
		private Joaqs.UI.InputTextBox inputTextBox19;
		private Joaqs.UI.InputTextBox inputTextBox20;
		private Joaqs.UI.InputTextBox inputTextBox21;
		private Joaqs.UI.XpButton xpButton6;
		private Joaqs.UI.InputTextBox inputTextBox22;
		private Joaqs.UI.InputTextBox inputTextBox23;
		private Joaqs.UI.InputTextBox inputTextBox10;
		internal Joaqs.UI.XpComboBox maps;


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        internal string zonazoster = "Romania";
        internal string limbaj = "romana";
        internal int index_limbaj = 0;
        internal string server = "";
        internal string cineeparinte = "";
        private geofpuncte parinte1 = null;
        private Edit_puncte parinte2 = null;
        private newpoint parinte3 = null;

        public adresa(geofpuncte parinte1, Edit_puncte parinte2, newpoint parinte3)
        {
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();
			setlanguage(0,"","");
			this.parinte1 = parinte1;
			this.parinte2 = parinte2;
			this.parinte3 = parinte3;
			if(File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "harta.txt")) {
				StreamReader str=File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "harta.txt");
				string line;
				if((line=str.ReadLine())!=null) {
					try {
						zonazoster=line;
					}
					catch
					{}
				}
				str.Close();
			}
		}


        /// <summary>
        /// Clean up any resources being used.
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
		
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.localitati = new Joaqs.UI.XpComboBox();
			this.strazi = new Joaqs.UI.XpComboBox();
			this.numar = new Joaqs.UI.InputTextBox();
			this.detalii = new Joaqs.UI.InputTextBox();
			this.codpostal = new Joaqs.UI.InputTextBox();
			this.inputTextBox1 = new Joaqs.UI.InputTextBox();
			this.inputTextBox2 = new Joaqs.UI.InputTextBox();
			this.inputTextBox3 = new Joaqs.UI.InputTextBox();
			this.inputTextBox4 = new Joaqs.UI.InputTextBox();
			this.inputTextBox5 = new Joaqs.UI.InputTextBox();
			this.save = new Joaqs.UI.XpButton();
			this.xpButton3 = new Joaqs.UI.XpButton();
			this.inputTextBox6 = new Joaqs.UI.InputTextBox();
			this.inputTextBox7 = new Joaqs.UI.InputTextBox();
			this.streetstring = new Joaqs.UI.InputTextBox();
			this.xpsearch = new Joaqs.UI.XpButton();
			this.streetlist = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.getstrada = new Joaqs.UI.XpButton();
			this.inputTextBox9 = new Joaqs.UI.InputTextBox();
			this.codlist = new System.Windows.Forms.ListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.getcod = new Joaqs.UI.XpButton();
			this.allstreet = new System.Windows.Forms.ListView();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.inputTextBox8 = new Joaqs.UI.InputTextBox();
			this.judet = new Joaqs.UI.InputTextBox();
			this.container = new System.Windows.Forms.RichTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.inputTextBox10 = new Joaqs.UI.InputTextBox();
			this.maps = new Joaqs.UI.XpComboBox();
			this.streetlist2 = new System.Windows.Forms.ListView();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.label2 = new System.Windows.Forms.Label();
			this.judet2 = new Joaqs.UI.InputTextBox();
			this.container2 = new System.Windows.Forms.RichTextBox();
			this.inputTextBox11 = new Joaqs.UI.InputTextBox();
			this.allstreet2 = new System.Windows.Forms.ListView();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.save2 = new Joaqs.UI.XpButton();
			this.getcoord = new Joaqs.UI.XpButton();
			this.inputTextBox12 = new Joaqs.UI.InputTextBox();
			this.coordlist = new System.Windows.Forms.ListView();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.numar2 = new Joaqs.UI.InputTextBox();
			this.inputTextBox14 = new Joaqs.UI.InputTextBox();
			this.localitati2 = new Joaqs.UI.XpComboBox();
			this.getstrada2 = new Joaqs.UI.XpButton();
			this.strazi2 = new Joaqs.UI.XpComboBox();
			this.xpsearch2 = new Joaqs.UI.XpButton();
			this.detalii2 = new Joaqs.UI.InputTextBox();
			this.streetstring2 = new Joaqs.UI.InputTextBox();
			this.coordonate = new Joaqs.UI.InputTextBox();
			this.inputTextBox18 = new Joaqs.UI.InputTextBox();
			this.inputTextBox19 = new Joaqs.UI.InputTextBox();
			this.inputTextBox20 = new Joaqs.UI.InputTextBox();
			this.inputTextBox21 = new Joaqs.UI.InputTextBox();
			this.xpButton6 = new Joaqs.UI.XpButton();
			this.inputTextBox22 = new Joaqs.UI.InputTextBox();
			this.inputTextBox23 = new Joaqs.UI.InputTextBox();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.SuspendLayout();
			// 
			// localitati
			// 
			this.localitati.BackColor = System.Drawing.Color.PapayaWhip;
			this.localitati.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.localitati.Location = new System.Drawing.Point(82, 29);
			this.localitati.Name = "localitati";
			this.localitati.Size = new System.Drawing.Size(206, 21);
			this.localitati.TabIndex = 0;
			this.localitati.SelectedIndexChanged += new System.EventHandler(this.localitati_SelectedIndexChanged);
			// 
			// strazi
			// 
			this.strazi.BackColor = System.Drawing.Color.PapayaWhip;
			this.strazi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.strazi.Location = new System.Drawing.Point(82, 55);
			this.strazi.Name = "strazi";
			this.strazi.Size = new System.Drawing.Size(206, 21);
			this.strazi.TabIndex = 0;
			this.strazi.SelectedIndexChanged += new System.EventHandler(this.strazi_SelectedIndexChanged);
			// 
			// numar
			// 
			this.numar.BackColor = System.Drawing.Color.PapayaWhip;
			this.numar.Location = new System.Drawing.Point(82, 81);
			this.numar.Name = "numar";
			this.numar.Size = new System.Drawing.Size(206, 20);
			this.numar.TabIndex = 1;
			// 
			// detalii
			// 
			this.detalii.BackColor = System.Drawing.Color.PapayaWhip;
			this.detalii.Location = new System.Drawing.Point(82, 107);
			this.detalii.Name = "detalii";
			this.detalii.Size = new System.Drawing.Size(206, 20);
			this.detalii.TabIndex = 1;
			// 
			// codpostal
			// 
			this.codpostal.BackColor = System.Drawing.Color.PapayaWhip;
			this.codpostal.Location = new System.Drawing.Point(82, 133);
			this.codpostal.Name = "codpostal";
			this.codpostal.Size = new System.Drawing.Size(206, 20);
			this.codpostal.TabIndex = 1;
			// 
			// inputTextBox1
			// 
			this.inputTextBox1.Location = new System.Drawing.Point(4, 29);
			this.inputTextBox1.Name = "inputTextBox1";
			this.inputTextBox1.ReadOnly = true;
			this.inputTextBox1.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox1.TabIndex = 2;
			this.inputTextBox1.Text = "Localitate";
			// 
			// inputTextBox2
			// 
			this.inputTextBox2.Location = new System.Drawing.Point(4, 55);
			this.inputTextBox2.Name = "inputTextBox2";
			this.inputTextBox2.ReadOnly = true;
			this.inputTextBox2.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox2.TabIndex = 2;
			this.inputTextBox2.Text = "Strada";
			// 
			// inputTextBox3
			// 
			this.inputTextBox3.Location = new System.Drawing.Point(4, 81);
			this.inputTextBox3.Name = "inputTextBox3";
			this.inputTextBox3.ReadOnly = true;
			this.inputTextBox3.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox3.TabIndex = 2;
			this.inputTextBox3.Text = "Numar";
			// 
			// inputTextBox4
			// 
			this.inputTextBox4.Location = new System.Drawing.Point(4, 107);
			this.inputTextBox4.Name = "inputTextBox4";
			this.inputTextBox4.ReadOnly = true;
			this.inputTextBox4.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox4.TabIndex = 2;
			this.inputTextBox4.Text = "Detalii";
			// 
			// inputTextBox5
			// 
			this.inputTextBox5.Location = new System.Drawing.Point(4, 133);
			this.inputTextBox5.Name = "inputTextBox5";
			this.inputTextBox5.ReadOnly = true;
			this.inputTextBox5.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox5.TabIndex = 2;
			this.inputTextBox5.Text = "Cod Postal";
			// 
			// save
			// 
			this.save.Location = new System.Drawing.Point(74, 163);
			this.save.Name = "save";
			this.save.Size = new System.Drawing.Size(78, 22);
			this.save.TabIndex = 4;
			this.save.Text = "Save";
			this.save.Click += new System.EventHandler(this.save_Click);
			// 
			// xpButton3
			// 
			this.xpButton3.Location = new System.Drawing.Point(154, 163);
			this.xpButton3.Name = "xpButton3";
			this.xpButton3.Size = new System.Drawing.Size(78, 22);
			this.xpButton3.TabIndex = 4;
			this.xpButton3.Text = "Cancel";
			this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
			// 
			// inputTextBox6
			// 
			this.inputTextBox6.Location = new System.Drawing.Point(294, 3);
			this.inputTextBox6.Name = "inputTextBox6";
			this.inputTextBox6.ReadOnly = true;
			this.inputTextBox6.Size = new System.Drawing.Size(286, 20);
			this.inputTextBox6.TabIndex = 2;
			this.inputTextBox6.Text = "Search";
			this.inputTextBox6.TextAlign = HorizontalAlignment.Center;
			// 
			// inputTextBox7
			// 
			this.inputTextBox7.Location = new System.Drawing.Point(294, 25);
			this.inputTextBox7.Name = "inputTextBox7";
			this.inputTextBox7.ReadOnly = true;
			this.inputTextBox7.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox7.TabIndex = 2;
			this.inputTextBox7.Text = "Strada";
			// 
			// streetstring
			// 
			this.streetstring.BackColor = System.Drawing.Color.PapayaWhip;
			this.streetstring.Location = new System.Drawing.Point(372, 25);
			this.streetstring.Name = "streetstring";
			this.streetstring.Size = new System.Drawing.Size(208, 20);
			this.streetstring.TabIndex = 1;
			// 
			// xpsearch
			// 
			this.xpsearch.Location = new System.Drawing.Point(582, 25);
			this.xpsearch.Name = "xpsearch";
			this.xpsearch.Size = new System.Drawing.Size(76, 22);
			this.xpsearch.TabIndex = 3;
			this.xpsearch.Text = "Search";
			this.xpsearch.Click += new System.EventHandler(this.xpsearch_Click);
			// 
			// streetlist
			// 
			this.streetlist.BackColor = System.Drawing.Color.PapayaWhip;
			this.streetlist.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this.streetlist.FullRowSelect = true;
			this.streetlist.GridLines = true;
			this.streetlist.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.streetlist.Location = new System.Drawing.Point(294, 49);
			this.streetlist.Name = "streetlist";
			this.streetlist.Size = new System.Drawing.Size(286, 100);
			this.streetlist.TabIndex = 5;
			this.streetlist.UseCompatibleStateImageBehavior = false;
			this.streetlist.View = System.Windows.Forms.View.Details;
			this.streetlist.SelectedIndexChanged += new System.EventHandler(this.streetlist_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Width = 260;
			// 
			// getstrada
			// 
			this.getstrada.Location = new System.Drawing.Point(582, 49);
			this.getstrada.Name = "getstrada";
			this.getstrada.Size = new System.Drawing.Size(76, 22);
			this.getstrada.TabIndex = 3;
			this.getstrada.Text = "Get";
			this.getstrada.Click += new System.EventHandler(this.getstrada_Click);
			// 
			// inputTextBox9
			// 
			this.inputTextBox9.Location = new System.Drawing.Point(294, 151);
			this.inputTextBox9.Name = "inputTextBox9";
			this.inputTextBox9.ReadOnly = true;
			this.inputTextBox9.Size = new System.Drawing.Size(162, 20);
			this.inputTextBox9.TabIndex = 2;
			this.inputTextBox9.Text = "Coduri postale";
			// 
			// codlist
			// 
			this.codlist.BackColor = System.Drawing.Color.PapayaWhip;
			this.codlist.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader3});
			this.codlist.FullRowSelect = true;
			this.codlist.GridLines = true;
			this.codlist.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.codlist.Location = new System.Drawing.Point(294, 173);
			this.codlist.Name = "codlist";
			this.codlist.Size = new System.Drawing.Size(286, 104);
			this.codlist.TabIndex = 5;
			this.codlist.UseCompatibleStateImageBehavior = false;
			this.codlist.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Numere";
			this.columnHeader2.Width = 199;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "cod postal";
			this.columnHeader3.Width = 61;
			// 
			// getcod
			// 
			this.getcod.Location = new System.Drawing.Point(582, 193);
			this.getcod.Name = "getcod";
			this.getcod.Size = new System.Drawing.Size(76, 22);
			this.getcod.TabIndex = 3;
			this.getcod.Text = "Get";
			this.getcod.Click += new System.EventHandler(this.getcod_Click);
			// 
			// allstreet
			// 
			this.allstreet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5});
			this.allstreet.FullRowSelect = true;
			this.allstreet.GridLines = true;
			this.allstreet.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.allstreet.Location = new System.Drawing.Point(4, 185);
			this.allstreet.Name = "allstreet";
			this.allstreet.Size = new System.Drawing.Size(286, 92);
			this.allstreet.TabIndex = 5;
			this.allstreet.UseCompatibleStateImageBehavior = false;
			this.allstreet.View = System.Windows.Forms.View.Details;
			this.allstreet.Visible = false;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Strada";
			this.columnHeader4.Width = 200;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Cod";
			// 
			// inputTextBox8
			// 
			this.inputTextBox8.Location = new System.Drawing.Point(4, 3);
			this.inputTextBox8.Name = "inputTextBox8";
			this.inputTextBox8.ReadOnly = true;
			this.inputTextBox8.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox8.TabIndex = 2;
			this.inputTextBox8.Text = "Judet";
			// 
			// judet
			// 
			this.judet.Location = new System.Drawing.Point(82, 3);
			this.judet.Name = "judet";
			this.judet.ReadOnly = true;
			this.judet.Size = new System.Drawing.Size(206, 20);
			this.judet.TabIndex = 2;
			// 
			// container
			// 
			this.container.Location = new System.Drawing.Point(250, 159);
			this.container.Name = "container";
			this.container.Size = new System.Drawing.Size(40, 22);
			this.container.TabIndex = 6;
			this.container.Text = "";
			this.container.Visible = false;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Yellow;
			this.label1.Location = new System.Drawing.Point(291, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(1, 276);
			this.label1.TabIndex = 7;
			this.label1.Text = "label1";
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(669, 305);
			this.tabControl1.TabIndex = 8;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.streetlist);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.judet);
			this.tabPage1.Controls.Add(this.container);
			this.tabPage1.Controls.Add(this.inputTextBox8);
			this.tabPage1.Controls.Add(this.allstreet);
			this.tabPage1.Controls.Add(this.save);
			this.tabPage1.Controls.Add(this.getcod);
			this.tabPage1.Controls.Add(this.inputTextBox1);
			this.tabPage1.Controls.Add(this.codlist);
			this.tabPage1.Controls.Add(this.numar);
			this.tabPage1.Controls.Add(this.inputTextBox9);
			this.tabPage1.Controls.Add(this.localitati);
			this.tabPage1.Controls.Add(this.getstrada);
			this.tabPage1.Controls.Add(this.strazi);
			this.tabPage1.Controls.Add(this.xpsearch);
			this.tabPage1.Controls.Add(this.detalii);
			this.tabPage1.Controls.Add(this.streetstring);
			this.tabPage1.Controls.Add(this.codpostal);
			this.tabPage1.Controls.Add(this.inputTextBox7);
			this.tabPage1.Controls.Add(this.inputTextBox2);
			this.tabPage1.Controls.Add(this.inputTextBox6);
			this.tabPage1.Controls.Add(this.inputTextBox3);
			this.tabPage1.Controls.Add(this.xpButton3);
			this.tabPage1.Controls.Add(this.inputTextBox4);
			this.tabPage1.Controls.Add(this.inputTextBox5);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(661, 279);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Coduri postale";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.inputTextBox10);
			this.tabPage2.Controls.Add(this.maps);
			this.tabPage2.Controls.Add(this.streetlist2);
			this.tabPage2.Controls.Add(this.label2);
			this.tabPage2.Controls.Add(this.judet2);
			this.tabPage2.Controls.Add(this.container2);
			this.tabPage2.Controls.Add(this.inputTextBox11);
			this.tabPage2.Controls.Add(this.allstreet2);
			this.tabPage2.Controls.Add(this.save2);
			this.tabPage2.Controls.Add(this.getcoord);
			this.tabPage2.Controls.Add(this.inputTextBox12);
			this.tabPage2.Controls.Add(this.coordlist);
			this.tabPage2.Controls.Add(this.numar2);
			this.tabPage2.Controls.Add(this.inputTextBox14);
			this.tabPage2.Controls.Add(this.localitati2);
			this.tabPage2.Controls.Add(this.getstrada2);
			this.tabPage2.Controls.Add(this.strazi2);
			this.tabPage2.Controls.Add(this.xpsearch2);
			this.tabPage2.Controls.Add(this.detalii2);
			this.tabPage2.Controls.Add(this.streetstring2);
			this.tabPage2.Controls.Add(this.coordonate);
			this.tabPage2.Controls.Add(this.inputTextBox18);
			this.tabPage2.Controls.Add(this.inputTextBox19);
			this.tabPage2.Controls.Add(this.inputTextBox20);
			this.tabPage2.Controls.Add(this.inputTextBox21);
			this.tabPage2.Controls.Add(this.xpButton6);
			this.tabPage2.Controls.Add(this.inputTextBox22);
			this.tabPage2.Controls.Add(this.inputTextBox23);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(661, 279);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Coordonate";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// inputTextBox10
			// 
			this.inputTextBox10.Location = new System.Drawing.Point(4, 158);
			this.inputTextBox10.Name = "inputTextBox10";
			this.inputTextBox10.ReadOnly = true;
			this.inputTextBox10.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox10.TabIndex = 35;
			this.inputTextBox10.Text = "Map";
			// 
			// maps
			// 
			this.maps.BackColor = System.Drawing.Color.PapayaWhip;
			this.maps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.maps.Location = new System.Drawing.Point(82, 158);
			this.maps.Name = "maps";
			this.maps.Size = new System.Drawing.Size(206, 21);
			this.maps.TabIndex = 34;
			// 
			// streetlist2
			// 
			this.streetlist2.BackColor = System.Drawing.Color.PapayaWhip;
			this.streetlist2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6});
			this.streetlist2.FullRowSelect = true;
			this.streetlist2.GridLines = true;
			this.streetlist2.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.streetlist2.Location = new System.Drawing.Point(294, 48);
			this.streetlist2.Name = "streetlist2";
			this.streetlist2.Size = new System.Drawing.Size(286, 100);
			this.streetlist2.TabIndex = 30;
			this.streetlist2.UseCompatibleStateImageBehavior = false;
			this.streetlist2.View = System.Windows.Forms.View.Details;
			this.streetlist2.SelectedIndexChanged += new System.EventHandler(this.streetlist2_SelectedIndexChanged);
			// 
			// columnHeader6
			// 
			this.columnHeader6.Width = 260;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Yellow;
			this.label2.Location = new System.Drawing.Point(291, 2);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(1, 276);
			this.label2.TabIndex = 33;
			this.label2.Text = "label2";
			// 
			// judet2
			// 
			this.judet2.Location = new System.Drawing.Point(82, 2);
			this.judet2.Name = "judet2";
			this.judet2.ReadOnly = true;
			this.judet2.Size = new System.Drawing.Size(206, 20);
			this.judet2.TabIndex = 22;
			// 
			// container2
			// 
			this.container2.Location = new System.Drawing.Point(250, 181);
			this.container2.Name = "container2";
			this.container2.Size = new System.Drawing.Size(40, 22);
			this.container2.TabIndex = 32;
			this.container2.Text = "";
			this.container2.Visible = false;
			// 
			// inputTextBox11
			// 
			this.inputTextBox11.Location = new System.Drawing.Point(4, 2);
			this.inputTextBox11.Name = "inputTextBox11";
			this.inputTextBox11.ReadOnly = true;
			this.inputTextBox11.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox11.TabIndex = 20;
			this.inputTextBox11.Text = "Judet";
			// 
			// allstreet2
			// 
			this.allstreet2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader8});
			this.allstreet2.FullRowSelect = true;
			this.allstreet2.GridLines = true;
			this.allstreet2.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.allstreet2.Location = new System.Drawing.Point(4, 205);
			this.allstreet2.Name = "allstreet2";
			this.allstreet2.Size = new System.Drawing.Size(286, 71);
			this.allstreet2.TabIndex = 31;
			this.allstreet2.UseCompatibleStateImageBehavior = false;
			this.allstreet2.View = System.Windows.Forms.View.Details;
			this.allstreet2.Visible = false;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Strada";
			this.columnHeader7.Width = 260;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "indexi";
			this.columnHeader8.Width = 0;
			// 
			// save2
			// 
			this.save2.Location = new System.Drawing.Point(74, 182);
			this.save2.Name = "save2";
			this.save2.Size = new System.Drawing.Size(79, 22);
			this.save2.TabIndex = 28;
			this.save2.Text = "Save";
			this.save2.Click += new System.EventHandler(this.save2_Click);
			// 
			// getcoord
			// 
			this.getcoord.Location = new System.Drawing.Point(582, 192);
			this.getcoord.Name = "getcoord";
			this.getcoord.Size = new System.Drawing.Size(76, 22);
			this.getcoord.TabIndex = 25;
			this.getcoord.Text = "Get";
			this.getcoord.Click += new System.EventHandler(this.getcoord_Click);
			// 
			// inputTextBox12
			// 
			this.inputTextBox12.Location = new System.Drawing.Point(4, 28);
			this.inputTextBox12.Name = "inputTextBox12";
			this.inputTextBox12.ReadOnly = true;
			this.inputTextBox12.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox12.TabIndex = 21;
			this.inputTextBox12.Text = "Localitate";
			// 
			// coordlist
			// 
			this.coordlist.BackColor = System.Drawing.Color.PapayaWhip;
			this.coordlist.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11});
			this.coordlist.FullRowSelect = true;
			this.coordlist.GridLines = true;
			this.coordlist.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.coordlist.Location = new System.Drawing.Point(294, 172);
			this.coordlist.Name = "coordlist";
			this.coordlist.Size = new System.Drawing.Size(286, 104);
			this.coordlist.TabIndex = 29;
			this.coordlist.UseCompatibleStateImageBehavior = false;
			this.coordlist.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Numar";
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "Lat";
			this.columnHeader10.Width = 95;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "Lon";
			this.columnHeader11.Width = 95;
			// 
			// numar2
			// 
			this.numar2.BackColor = System.Drawing.Color.PapayaWhip;
			this.numar2.Location = new System.Drawing.Point(82, 80);
			this.numar2.Name = "numar2";
			this.numar2.Size = new System.Drawing.Size(206, 20);
			this.numar2.TabIndex = 12;
			// 
			// inputTextBox14
			// 
			this.inputTextBox14.Location = new System.Drawing.Point(294, 150);
			this.inputTextBox14.Name = "inputTextBox14";
			this.inputTextBox14.ReadOnly = true;
			this.inputTextBox14.Size = new System.Drawing.Size(125, 20);
			this.inputTextBox14.TabIndex = 23;
			this.inputTextBox14.Text = "Coordonate";
			// 
			// localitati2
			// 
			this.localitati2.BackColor = System.Drawing.Color.PapayaWhip;
			this.localitati2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.localitati2.Location = new System.Drawing.Point(82, 28);
			this.localitati2.Name = "localitati2";
			this.localitati2.Size = new System.Drawing.Size(206, 21);
			this.localitati2.TabIndex = 9;
			this.localitati2.SelectedIndexChanged += new System.EventHandler(this.localitati2_SelectedIndexChanged);
			// 
			// getstrada2
			// 
			this.getstrada2.Location = new System.Drawing.Point(582, 48);
			this.getstrada2.Name = "getstrada2";
			this.getstrada2.Size = new System.Drawing.Size(76, 22);
			this.getstrada2.TabIndex = 26;
			this.getstrada2.Text = "Get";
			this.getstrada2.Click += new System.EventHandler(this.getstrada2_Click);
			// 
			// strazi2
			// 
			this.strazi2.BackColor = System.Drawing.Color.PapayaWhip;
			this.strazi2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.strazi2.Location = new System.Drawing.Point(82, 54);
			this.strazi2.Name = "strazi2";
			this.strazi2.Size = new System.Drawing.Size(206, 21);
			this.strazi2.TabIndex = 8;
			this.strazi2.SelectedIndexChanged += new System.EventHandler(this.strazi2_SelectedIndexChanged);
			// 
			// xpsearch2
			// 
			this.xpsearch2.Location = new System.Drawing.Point(582, 24);
			this.xpsearch2.Name = "xpsearch2";
			this.xpsearch2.Size = new System.Drawing.Size(76, 22);
			this.xpsearch2.TabIndex = 24;
			this.xpsearch2.Text = "Search";
			this.xpsearch2.Click += new System.EventHandler(this.xpsearch2_Click);
			// 
			// detalii2
			// 
			this.detalii2.BackColor = System.Drawing.Color.PapayaWhip;
			this.detalii2.Location = new System.Drawing.Point(82, 106);
			this.detalii2.Name = "detalii2";
			this.detalii2.Size = new System.Drawing.Size(206, 20);
			this.detalii2.TabIndex = 10;
			// 
			// streetstring2
			// 
			this.streetstring2.BackColor = System.Drawing.Color.PapayaWhip;
			this.streetstring2.Location = new System.Drawing.Point(372, 24);
			this.streetstring2.Name = "streetstring2";
			this.streetstring2.Size = new System.Drawing.Size(208, 20);
			this.streetstring2.TabIndex = 11;
			// 
			// coordonate
			// 
			this.coordonate.BackColor = System.Drawing.Color.PapayaWhip;
			this.coordonate.Location = new System.Drawing.Point(82, 132);
			this.coordonate.Name = "coordonate";
			this.coordonate.Size = new System.Drawing.Size(206, 20);
			this.coordonate.TabIndex = 13;
			// 
			// inputTextBox18
			// 
			this.inputTextBox18.Location = new System.Drawing.Point(294, 24);
			this.inputTextBox18.Name = "inputTextBox18";
			this.inputTextBox18.ReadOnly = true;
			this.inputTextBox18.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox18.TabIndex = 18;
			this.inputTextBox18.Text = "Strada";
			// 
			// inputTextBox19
			// 
			this.inputTextBox19.Location = new System.Drawing.Point(4, 54);
			this.inputTextBox19.Name = "inputTextBox19";
			this.inputTextBox19.ReadOnly = true;
			this.inputTextBox19.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox19.TabIndex = 19;
			this.inputTextBox19.Text = "Strada";
			// 
			// inputTextBox20
			// 
			this.inputTextBox20.Location = new System.Drawing.Point(294, 2);
			this.inputTextBox20.Name = "inputTextBox20";
			this.inputTextBox20.ReadOnly = true;
			this.inputTextBox20.Size = new System.Drawing.Size(286, 20);
			this.inputTextBox20.TabIndex = 17;
			this.inputTextBox20.Text = "Search";
			this.inputTextBox20.TextAlign = HorizontalAlignment.Center;
			// 
			// inputTextBox21
			// 
			this.inputTextBox21.Location = new System.Drawing.Point(4, 80);
			this.inputTextBox21.Name = "inputTextBox21";
			this.inputTextBox21.ReadOnly = true;
			this.inputTextBox21.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox21.TabIndex = 15;
			this.inputTextBox21.Text = "Numar";
			// 
			// xpButton6
			// 
			this.xpButton6.Location = new System.Drawing.Point(154, 182);
			this.xpButton6.Name = "xpButton6";
			this.xpButton6.Size = new System.Drawing.Size(79, 22);
			this.xpButton6.TabIndex = 27;
			this.xpButton6.Text = "Cancel";
			// 
			// inputTextBox22
			// 
			this.inputTextBox22.Location = new System.Drawing.Point(4, 106);
			this.inputTextBox22.Name = "inputTextBox22";
			this.inputTextBox22.ReadOnly = true;
			this.inputTextBox22.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox22.TabIndex = 16;
			this.inputTextBox22.Text = "Detalii";
			// 
			// inputTextBox23
			// 
			this.inputTextBox23.Location = new System.Drawing.Point(4, 132);
			this.inputTextBox23.Name = "inputTextBox23";
			this.inputTextBox23.ReadOnly = true;
			this.inputTextBox23.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox23.TabIndex = 14;
			this.inputTextBox23.Text = "Coordonate";
			// 
			// adresa
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.ClientSize = new System.Drawing.Size(669, 305);
			this.Controls.Add(this.tabControl1);
			this.Name = "adresa";
			this.Text = "adresa";
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.ResumeLayout(false);

		}
        #endregion
		public void ProcessControls(Control ctrl, string oldt, string newt)
		{
			if (ctrl.Text == oldt) 
			{
				ctrl.Text = newt;
			}
			foreach (Control c in ctrl.Controls)
			{
				if (c.Text==oldt)
				{
					c.Text=newt;
				}
				if (c.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
				{
					SetToolStripItems(((MenuStrip) c).Items,oldt,newt);
				}

				if (c.GetType().ToString().ToLower().IndexOf("listview")>=0) 
				{
					foreach(ColumnHeader cl in ((ListView)c).Columns)
					{
						if (cl.Text==oldt) cl.Text=newt;
					}
				}
				ProcessControls(c,oldt,newt);
			} 
		}

		private void SetToolStripItems(System.Windows.Forms.ToolStripItemCollection dropDownItems, string oldt, string newt)
		{
			try
			{
				foreach (object item in dropDownItems)
				{
					ToolStripMenuItem tool = item as ToolStripMenuItem;
					if (tool != null)
					{
						if (tool.Text==oldt) tool.Text=newt;
						if (tool.HasDropDownItems)
						{
							SetToolStripItems(tool.DropDownItems, oldt, newt);//call methord recursively
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "SetToolStripItems",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		internal void setlanguage(int tip,string oldL,string newL) {
			if (tip==0) {
				if(File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar
					+ "setari_curente.txt"))
				{
					StreamReader str=File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar
						+ "setari_curente.txt");
					string line;
					while((line=str.ReadLine())!=null) {
						if(line.IndexOf("Limbaj:")==0 && line.Length>8) {
							limbaj=line.Substring(7).Trim().Trim('\t');
							if(limbaj!="romana") {
								if(File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + 
									Path.DirectorySeparatorChar + "limbaje.txt"))
								{
									StreamReader str2=File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + 
										Path.DirectorySeparatorChar + "limbaje.txt");
									string line2;
									string[] vect=null;
									while((line2=str2.ReadLine())!=null) {
										vect=line2.Split('\t');
										if(vect.Length>1 && vect[1]==limbaj) {
											index_limbaj=int.Parse(vect[0]);
											break;
										}
									}
									str2.Close();
								}
								if(index_limbaj>0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + 
									Path.DirectorySeparatorChar + "meniu.txt"))
								{
									StreamReader str3=File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + 
										Path.DirectorySeparatorChar + "meniu.txt");
									string line3;
									string[] vect=null;
									while((line3=str3.ReadLine())!=null) {
										vect=line3.Split('\t');
										if(vect.Length>index_limbaj+3)
											ProcessControls(this,vect[3],vect[index_limbaj+3]);
									}
									str3.Close();
								}
							}
						}
					}
					str.Close();
				}
			}
			else {
				if(oldL!=newL) {
					if(File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar
						+ "limbaje.txt"))
					{
						StreamReader str=File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + 
							Path.DirectorySeparatorChar + "limbaje.txt");
						string line;
						string[] vect=null;
						int oldi=-1,newi=-1;
						while((line=str.ReadLine())!=null) {
							vect=line.Split('\t');
							if(vect.Length>1 && vect[1]==oldL) {
								oldi=int.Parse(vect[0]);
							}
							else if(vect.Length>1 && vect[1]==newL) {
								newi=int.Parse(vect[0]);
							}
						}
						str.Close();
						if(oldi>=0 && newi>=0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + 
							Path.DirectorySeparatorChar + "meniu.txt"))
						{
							StreamReader str2=File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + 
								Path.DirectorySeparatorChar + "meniu.txt");
							string line2;
							string[] vect2=null;
							while((line2=str2.ReadLine())!=null) {
								vect2=line2.Split('\t');
								if(vect2.Length>Math.Max(oldi,newi)+3)
									ProcessControls(this,vect2[oldi+3],vect2[newi+3]);
							}
							str2.Close();
						}
					}
				}
			}
		}

		private void xpButton3_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

        internal double TRUN(double x)
        {
            double q;
            if (x >= 0)
            {
                q = Math.Floor(x);
            }
            else
            {
                q = -1 * Math.Floor(-1 * x);
            }
           
            return q;
        }

        // convertirea din radiani in seulde
        internal double rad_sec(double unghi)
        {
            return unghi * 180 * 3600 / Math.PI;
        }

        // primeste coordonatele en82 si determina in ce zona gauss sunt
        internal string zona_gauss(double lat, double lon)
        {
            double lat_gr = lat / 3600;
            double lon_gr = lon / 3600;

            return ((char)(TRUN(lat_gr / 4) + 65)).ToString() + "-" +
            (Math.Round(31 + TRUN(lon_gr / 6), 0)).ToString() + "-" +
            (Math.Round(12 * (11 - TRUN((lat_gr % 4) * 3)) + TRUN((lon_gr % 6) * 2) + 1, 0)).ToString();
        }

        internal double ll_s(string ll) {
            try {
                double val=double.Parse(ll);
                double semn=(val>=0 ? 1: -1);
                val=Math.Abs(val);
                double grade = Math.Floor(val / 1000000);
                double minute = (val - grade * 1000000) / 10000d;
                return (semn * (grade * 3600 + minute * 60));
            }
            catch(Exception e) {
                MessageBox.Show("Eroare " + e.ToString() + "\r\nLa valoarea " + ll);
                return 0;
            }
        }

		private void xpsearch_Click(object sender, System.EventArgs e)
		{

			if (localitati.SelectedIndex<0) 
			{
				MessageBox.Show("Nu ati ales localitatea");
				return;
			}

			streetlist.Items.Clear();

			if (streetstring.Text.Trim().Length>0) 
			{
				streetstring.Text=streetstring.Text.Trim();
			}
			for (int i=0;i<strazi.Items.Count;i++) 
			{
				if (strazi.Items[i].ToString().ToLower().IndexOf(streetstring.Text.ToLower())>=0) 
				{
					streetlist.Items.Add(new ListViewItem(new string[] {strazi.Items[i].ToString()}));
				}
			}
		}

		private void getstrada_Click(object sender, System.EventArgs e)
		{

			if (streetlist.SelectedIndices.Count<1) 
			{
				MessageBox.Show("Nu ati ales nici o strada");
				return;
			}

			strazi.Text=streetlist.SelectedItems[0].SubItems[0].Text;
		}

		private void localitati_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			if (localitati.SelectedIndex<0) return;
			try
			{
				WebClient webClient = new WebClient();
				webClient.DownloadFile("http://" + server + "/gps/codstreet.php?judet=" + judet.Text + "&localitate=" + localitati.Text, 
					Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "codstreet.txt");
				container.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "codstreet.txt"
					,RichTextBoxStreamType.PlainText);
			}
			catch (Exception exp)
			{
				string oldString=exp.ToString();
				string newString;
				int pIn=oldString.LastIndexOf(" in "), pSl=oldString.LastIndexOf("\\");
				newString=(pIn>=0 && pSl>pIn) ? oldString.Remove(pIn+4,pSl-pIn-3) : oldString;
				MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n" + newString);
				return;
			}
			if (container.Text.IndexOf("Errors")>=0) 
			{
				MessageBox.Show("Eroare de comunicare cu baza de date\r\n\tEroare:\r\n\r\n" + container.Text.Replace("Errors:",""));
				return;
			}

			string[] linii,vect;
			linii=container.Text.Replace("<>","\n").Trim('\n').Split('\n') ;
			allstreet.Items.Clear();
			strazi.Items.Clear();
			codlist.Items.Clear();
			numar.Text="";
			codpostal.Text="";
			detalii.Text="";
			streetlist.Items.Clear();
			if(linii.Length==1) 
			{
				vect=linii[0].Split('~');
				strazi.Items.Add(vect[0]);
				allstreet.Items.Add(new ListViewItem(new string[] {vect[0],vect[1]}));
				strazi.SelectedIndex=0;
				strazi.Enabled=false;
				xpsearch.Enabled=false;
				getstrada.Enabled=false;
				getcod.Enabled=false;
				codpostal.Text=vect[1];
			}
			else {
				string old="---",street;
				for(int i=0;i<linii.Length;i++) 
				{
					vect=linii[i].Split('~');
					allstreet.Items.Add(new ListViewItem(new string[] {vect[0],vect[1]}));
					street="";
					if(vect[0].ToLower().IndexOf("nr.")>=0) 
					{
						street=vect[0].Substring(0,vect[0].ToLower().IndexOf("nr.")).Trim();
					}
					else if(vect[0].ToLower().IndexOf("bl.")>=0) 
					{
						street=vect[0].Substring(0,vect[0].ToLower().IndexOf("bl.")).Trim();
					}
					else  
					{
						street=vect[0].Trim();
					}
					if(street!=old) 
					{
						strazi.Items.Add(street);
						old=street;
					}
				}
				strazi.Enabled=true;
				xpsearch.Enabled=true;
				getstrada.Enabled=true;
				getcod.Enabled=true;
			}
		}

		private void strazi_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (strazi.SelectedIndex<0) return;
			codlist.Items.Clear();
			for(int j=0;j<allstreet.Items.Count;j++) 
			{
				if(allstreet.Items[j].SubItems[0].Text.ToLower().IndexOf("nr.")>=0 && 
					allstreet.Items[j].SubItems[0].Text.Substring(0,allstreet.Items[j].SubItems[0].Text.ToLower().IndexOf("nr.")).Trim()==strazi.Text) 
				{
					codlist.Items.Add(new ListViewItem(new string[] {allstreet.Items[j].SubItems[0].Text,allstreet.Items[j].SubItems[1].Text}));
				}
				else if(allstreet.Items[j].SubItems[0].Text.ToLower().IndexOf("bl.")>=0 && 
					allstreet.Items[j].SubItems[0].Text.Substring(0,allstreet.Items[j].SubItems[0].Text.ToLower().IndexOf("bl.")).Trim()==strazi.Text) 
				{
					codlist.Items.Add(new ListViewItem(new string[] {allstreet.Items[j].SubItems[0].Text,allstreet.Items[j].SubItems[1].Text}));
				}
				else if (allstreet.Items[j].SubItems[0].Text.Trim()==strazi.Text) 
				{
					codlist.Items.Add(new ListViewItem(new string[] {allstreet.Items[j].SubItems[0].Text,allstreet.Items[j].SubItems[1].Text}));
				}
			}
		}

		private void streetlist_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (streetlist.SelectedIndices.Count<1) return;
			codlist.Items.Clear();
			for(int j=0;j<allstreet.Items.Count;j++) 
			{
				if(allstreet.Items[j].SubItems[0].Text.ToLower().IndexOf("nr.")>=0 && 
					allstreet.Items[j].SubItems[0].Text.Substring(0,allstreet.Items[j].SubItems[0].Text.ToLower().IndexOf("nr.")).Trim()==streetlist.SelectedItems[0].SubItems[0].Text) 
				{
					codlist.Items.Add(new ListViewItem(new string[] {allstreet.Items[j].SubItems[0].Text,allstreet.Items[j].SubItems[1].Text}));
				}
				else if(allstreet.Items[j].SubItems[0].Text.ToLower().IndexOf("bl.")>=0 && 
					allstreet.Items[j].SubItems[0].Text.Substring(0,allstreet.Items[j].SubItems[0].Text.ToLower().IndexOf("bl.")).Trim()==streetlist.SelectedItems[0].SubItems[0].Text) 
				{
					codlist.Items.Add(new ListViewItem(new string[] {allstreet.Items[j].SubItems[0].Text,allstreet.Items[j].SubItems[1].Text}));
				}
				else if (allstreet.Items[j].SubItems[0].Text.Trim()==streetlist.SelectedItems[0].SubItems[0].Text) 
				{
					codlist.Items.Add(new ListViewItem(new string[] {allstreet.Items[j].SubItems[0].Text,allstreet.Items[j].SubItems[1].Text}));
				}
			}
		}

		private void getcod_Click(object sender, System.EventArgs e)
		{

			if (codlist.SelectedIndices.Count<1) 
			{
				MessageBox.Show("Nu ati ales nici un cod postal");
				return;
			}

			codpostal.Text=codlist.SelectedItems[0].SubItems[1].Text;
		}

		private void save_Click(object sender, System.EventArgs e)
		{
			if (cineeparinte == "1") 
			{
				parinte1.adresa.Text=localitati.Text + "~" + strazi.Text + "~" + numar.Text + "~" + detalii.Text + "~" + codpostal.Text;
			}
			else if (cineeparinte == "2") 
			{
				parinte2.adresa.Text=localitati.Text + "~" + strazi.Text + "~" + numar.Text + "~" + detalii.Text + "~" + codpostal.Text;
			}
			else if (cineeparinte == "3") 
			{
				parinte3.adresa.Text=localitati.Text + "~" + strazi.Text + "~" + numar.Text + "~" + detalii.Text + "~" + codpostal.Text;
			}
			this.Text=localitati.Text + "~" + strazi.Text + "~" + numar.Text + "~" + detalii.Text + "~" + codpostal.Text;
		}

		private void localitati2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (localitati2.SelectedIndex<0) return;
			try
			{
				WebClient webClient = new WebClient();
				webClient.DownloadFile("http://www.gps-maps.example/demo/coordstreet.php?judet=" + judet.Text + "&localitate=" + localitati2.Text, 
					Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "coordstreet.txt");
				container2.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "coordstreet.txt"
					,RichTextBoxStreamType.PlainText);
			}
			catch (Exception exp)
			{
				string oldString=exp.ToString();
				string newString;
				int pIn=oldString.LastIndexOf(" in "), pSl=oldString.LastIndexOf("\\");
				newString=(pIn>=0 && pSl>pIn) ? oldString.Remove(pIn+4,pSl-pIn-3) : oldString;
				MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n" + newString);
				return;
			}

			if (container2.Text.IndexOf("Errors")>=0) 
			{
				MessageBox.Show("Eroare de comunicare cu baza de date\r\n\tEroare:\r\n\r\n" + container2.Text.Replace("Errors:",""));
				return;
			}

			string[] linii,vect;
			linii=container2.Text.Trim().Replace("\n","").Replace("<>","\n").Trim('\n').Split('\n') ;
			allstreet2.Items.Clear();
			strazi2.Items.Clear();
			coordlist.Items.Clear();
			numar2.Text="";
			coordonate.Text="";
			detalii2.Text="";
			streetlist2.Items.Clear();

			for(int i=0;i<linii.Length;i++) 
			{
				vect=linii[i].Split('~');
				allstreet2.Items.Add(new ListViewItem(new string[] {vect[0],vect[1]}));
				strazi2.Items.Add(vect[0]);
			}
			strazi2.Enabled=true;
			xpsearch2.Enabled=true;
			getstrada2.Enabled=true;
			getcoord.Enabled=true;
		}

		private void strazi2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (strazi2.SelectedIndex<0) return;
			coordlist.Items.Clear();

			for(int j=0;j<allstreet2.Items.Count;j++) 
			{
				if (allstreet2.Items[j].SubItems[0].Text.Trim()==strazi2.Text) 
				{
					string tmp=allstreet2.Items[j].SubItems[1].Text.Trim();
					string[] str=tmp.Split(',');
					try
					{
						WebClient webClient = new WebClient();
						webClient.DownloadFile("http://www.gps-maps.example/demo/coordnr.php?judet=" + judet.Text + "&localitate=" + localitati2.Text + "&strada=" + strazi2.Text + "&start=" + str[0] + "&final=" + str[1], 
							Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "coordnr.txt");
						container2.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "coordnr.txt"
							,RichTextBoxStreamType.PlainText);
					}
					catch (Exception exp)
					{
						string oldString=exp.ToString();
						string newString;
						int pIn=oldString.LastIndexOf(" in "), pSl=oldString.LastIndexOf("\\");
						newString=(pIn>=0 && pSl>pIn) ? oldString.Remove(pIn+4,pSl-pIn-3) : oldString;
						MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n" + newString);
						return;
					}

					if (container2.Text.IndexOf("Errors")>=0) 
					{
						MessageBox.Show("Eroare de comunicare cu baza de date\r\n\tEroare:\r\n\r\n" + container2.Text.Replace("Errors:",""));
						return;
					}

					string[] linii,vect;
					linii=container2.Text.Trim().Replace("\n","").Replace("<>","\n").Trim('\n').Split('\n') ;
					for(int i=0;i<linii.Length;i++) 
					{
						vect=linii[i].Split('~');
						coordlist.Items.Add(new ListViewItem(new string[] {vect[0],vect[1],vect[2]}));
					}
					return;
				}
			}
		}

		private void xpsearch2_Click(object sender, System.EventArgs e)
		{
			if (localitati2.SelectedIndex<0) 
			{
				MessageBox.Show("Nu ati ales localitatea");
				return;
			}

			streetlist2.Items.Clear();

			if (streetstring2.Text.Trim().Length>0) 
			{
				streetstring2.Text=streetstring2.Text.Trim();
			}
			for (int i=0;i<strazi2.Items.Count;i++) 
			{
				if (strazi2.Items[i].ToString().ToLower().IndexOf(streetstring2.Text.ToLower())>=0) 
				{
					streetlist2.Items.Add(new ListViewItem(new string[] {strazi2.Items[i].ToString()}));
				}
			}
		}

		private void streetlist2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (streetlist2.SelectedIndices.Count<1) return;

			coordlist.Items.Clear();
			for(int j=0;j<allstreet2.Items.Count;j++) 
			{
				if (allstreet2.Items[j].SubItems[0].Text.Trim()==streetlist2.SelectedItems[0].SubItems[0].Text) 
				{
					string tmp=allstreet2.Items[j].SubItems[1].Text.Trim();
					string[] str=tmp.Split(',');
					try
					{
						WebClient webClient = new WebClient();
						webClient.DownloadFile("http://www.gps-maps.example/demo/coordnr.php?judet=" + judet.Text + "&localitate=" + localitati2.Text + "&strada=" + streetlist2.SelectedItems[0].SubItems[0].Text + "&start=" + str[0] + "&final=" + str[1], 
							Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "coordnr.txt");
						container2.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "coordnr.txt"
							,RichTextBoxStreamType.PlainText);
					}
					catch (Exception exp)
					{
						string oldString=exp.ToString();
						string newString;
						int pIn=oldString.LastIndexOf(" in "), pSl=oldString.LastIndexOf("\\");
						newString=(pIn>=0 && pSl>pIn) ? oldString.Remove(pIn+4,pSl-pIn-3) : oldString;
						MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n" + newString);
						return;
					}

					if (container2.Text.IndexOf("Errors")>=0) 
					{
						MessageBox.Show("Eroare de comunicare cu baza de date\r\n\tEroare:\r\n\r\n" + container2.Text.Replace("Errors:",""));
						return;
					}

					string[] linii,vect;
					linii=container2.Text.Trim().Replace("\n","").Replace("<>","\n").Trim('\n').Split('\n') ;
					for(int i=0;i<linii.Length;i++) 
					{
						vect=linii[i].Split('~');
						coordlist.Items.Add(new ListViewItem(new string[] {vect[0],vect[1],vect[2]}));
					}
					return;
				}
			}
		}

		private void getstrada2_Click(object sender, System.EventArgs e)
		{
			if (streetlist2.SelectedIndices.Count<1) 
			{
				MessageBox.Show("Nu ati ales nici o strada");
				return;
			}

			strazi2.Text=streetlist2.SelectedItems[0].SubItems[0].Text;
		}

		private void getcoord_Click(object sender, System.EventArgs e)
		{
			if (coordlist.SelectedIndices.Count<1) 
			{
				MessageBox.Show("Nu ati ales nici o adresa");
				return;
			}

			numar2.Text=coordlist.SelectedItems[0].SubItems[0].Text;
			coordonate.Text=coordlist.SelectedItems[0].SubItems[1].Text + "," + coordlist.SelectedItems[0].SubItems[2].Text;
			double latitudine = double.Parse(coordlist.SelectedItems[0].SubItems[1].Text) / 10;
			double longitudine = double.Parse(coordlist.SelectedItems[0].SubItems[2].Text) / 10;
			string zone_gauss="";
			if(File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "limite.txt")) {
				StreamReader str=File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "limite.txt");
				string line;
				while((line=str.ReadLine())!=null) {
					zone_gauss+=(zone_gauss.Length>0 ? "\n" : "") + line;
				}
				str.Close();
			}
			string[] linii,vect;
			linii=zone_gauss.Split('\n');
			string str1="";
			for(int i=0;i<linii.Length;i++) 
			{
				vect=linii[i].Split('\t');
				if(vect.Length>4 && ll_s(vect[1])<latitudine && latitudine<ll_s(vect[2]) && ll_s(vect[3])<longitudine && longitudine<ll_s(vect[4])) 
				{
					str1+=vect[0]+";";
				}
			}
			if(str1.IndexOf(zonazoster)>=0) {
				str1+=zona_gauss(latitudine,longitudine);
			}
			else {
				str1=str1.Trim(';');
			}
			string[] vectz=str1.Split(';');
			maps.Items.Clear();
			for(int i=0;i<vectz.Length;i++) 
			{
				if(vectz[i].Length>0) 
				{
					maps.Items.Add(vectz[i]);
				}
			}
		}

		private void save2_Click(object sender, System.EventArgs e)
		{
			if (coordonate.Text.Length <1) 
			{
				MessageBox.Show("Nu ati ales nici o coordoanata!");
				return;
			}
			if (numar2.Text.Length <1) 
			{
				MessageBox.Show("Nu ati ales nici o adresa!");
				return;
			}
			if (maps.SelectedIndex <0) 
			{
				MessageBox.Show("Nu ati ales nici o harta pe care sa puneti punctul!");
				return;
			}
			string tmp=coordonate.Text;
			string[] strcoord=tmp.Split(',');
			if (cineeparinte=="1") 
			{
				parinte1.adresa.Text=localitati2.Text + "~" + strazi2.Text + "~" + numar2.Text + "~" + detalii2.Text + "~";
				double[] xy=parinte1.xy_from_latlon(maps.Text,double.Parse(strcoord[0]) / 10,double.Parse(strcoord[1]) / 10);
				parinte1.x.Text=Math.Round(xy[0]).ToString();
				parinte1.y.Text=Math.Round(xy[1]).ToString();
				parinte1.label11.Text=maps.Text;
			}
			else if (cineeparinte=="2") 
			{
				parinte2.adresa.Text=localitati2.Text + "~" + strazi2.Text + "~" + numar2.Text + "~" + detalii2.Text + "~";
				double[] xy=parinte2.parinte.xy_from_latlon(maps.Text,double.Parse(strcoord[0]) / 10,double.Parse(strcoord[1]) / 10);
				parinte2.x.Text=Math.Round(xy[0]).ToString();
				parinte2.y.Text=Math.Round(xy[1]).ToString();
				parinte2.label9.Text=maps.Text;
			}
			else if (cineeparinte=="3") 
			{
				parinte3.adresa.Text=localitati2.Text + "~" + strazi2.Text + "~" + numar2.Text + "~" + detalii2.Text + "~";
				double[] xy=parinte3.parinte.xy_from_latlon(maps.Text,double.Parse(strcoord[0]) / 10,double.Parse(strcoord[1]) / 10);
				parinte3.x.Text=Math.Round(xy[0]).ToString();
				parinte3.y.Text=Math.Round(xy[1]).ToString();
				parinte3.label9.Text=maps.Text;
			}
			this.Text=localitati2.Text + "~" + strazi2.Text + "~" + numar2.Text + "~" + detalii2.Text + "~";
		}
    }
}
