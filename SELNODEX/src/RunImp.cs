/*
 * Builds candidate client records for one saved import file. The selected import file supplies
 * visit points, and a per-day stop report supplies stops; each point is paired with the stop whose
 * time span overlaps its visit the longest. The stop's coordinates are tested against the zone
 * bounds read into limite at construction, and a row holding the point's data, the stop's lat/lon
 * and the matching zone names is added to lista_clienti. The harti box then lists the distinct
 * zones. GET checks the rows that mention the chosen zone, and SET narrows checked rows to that
 * one zone. SAVE turns lat/lon into x/y through the parent's parent, adds the rows to its
 * listView1 and appends them to clienti.txt. Control texts are translated at construction by
 * setlanguage, which reads files under config.
 */
namespace SELNODEX
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Joaqs.UI;

    /// <summary>
    /// Descriere rezumata pentru RunImp.
    /// </summary>
    public class RunImp : System.Windows.Forms.Form
    {
        /// <summary>
        /// Language name read from setari_curente.txt; while it stays "romana" no translation is
        /// applied at construction.
        /// </summary>
        internal string limbaj = "romana";
        /// <summary>
        /// Index of the language in limbaje.txt; at construction the meniu.txt pass runs only when
        /// this is above 0.
        /// </summary>
        internal int index_limbaj = 0;
        /// <summary>
        /// Owner form; its own parinte supplies ll_s, zonazoster, zona_gauss, xy_from_latlon and
        /// listView1. It is assigned after setlanguage runs, which does not use it.
        /// </summary>
        internal Import parinte = null;

        /// <summary>
        /// Its Text names a file under import without the .txt ending and is split on '~'. Part 0
        /// is the vehicle and part 2 is a date written year-month-day.
        /// </summary>
        internal Joaqs.UI.XpComboBox fise;
        /// <summary>
        /// Columns are name, address, type, visit written as "from~to" times and other info. A row
        /// is checked when a stop is matched to it.
        /// </summary>
        internal System.Windows.Forms.ListView lista_puncte;

        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private Joaqs.UI.XpButton xpButton6;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Column 0 holds "start~end" times, 1 and 2 lat and lon, 3 the duration and 4 the report's
        /// time field. A row is checked when some point was paired with it.
        /// </summary>
        internal System.Windows.Forms.ListView lista_stationari;

        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.Label comentarii;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.ColumnHeader tip;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        private System.Windows.Forms.ColumnHeader columnHeader20;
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
        private Joaqs.UI.XpButton xpButton2;
        /// <summary>
        /// Its 21 columns are the layout copied to the parent's listView1 and to clienti.txt.
        /// Column 1 holds zone names joined by ';' until one is chosen, 3 and 4 get x/y on save,
        /// and 9 and 10 hold lat/lon.
        /// </summary>
        internal System.Windows.Forms.ListView lista_clienti;
        /// <summary>
        /// Hidden list of zones, each row holding a name, then the lat bounds, then the lon bounds,
        /// all kept as text.
        /// </summary>
        private System.Windows.Forms.ListView limite;
        private System.Windows.Forms.ColumnHeader columnHeader21;
        private System.Windows.Forms.ColumnHeader columnHeader22;
        private System.Windows.Forms.ColumnHeader columnHeader23;
        private System.Windows.Forms.ColumnHeader columnHeader24;
        private System.Windows.Forms.ColumnHeader columnHeader25;
        private Joaqs.UI.XpButton getm;
        private Joaqs.UI.XpButton getl;
        /// <summary>
        /// Holds the distinct zone names taken from lista_clienti after a load; GET and SET both
        /// read its Text.
        /// </summary>
        internal Joaqs.UI.XpComboBox harti;

        /// <summary>
        /// Variabila de proiectare necesara.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public RunImp(Import parinte)
        {
            //
            // Necesar pentru a suporta Windows Form Designer
            //
            InitializeComponent();
            // Must come after InitializeComponent, because translation replaces texts that equal
            // the designed ones.
            this.setlanguage(0, "", "");
            this.parinte = parinte;

            // Each line of limite.txt is a tab-separated zone: its name, then the two lat bounds,
            // then the two lon bounds, read with ll_s. A line with fewer than five fields is
            // skipped.
            limite.Items.Clear();
            // If the file is missing, limite stays empty and matched points get no zone from
            // bounds.
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "limite.txt"))
            {
                StreamReader fis = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "limite.txt");
                string linie = null;

                while ((linie = fis.ReadLine()) != null)
                {
                    string[] temp = linie.Split('\t');
                    // Fields after the fifth are ignored.
                    if (temp.Length > 4)
                        limite.Items.Add(new ListViewItem(new string[] { temp[0], temp[1], temp[2], temp[3], temp[4]}));
                }
                fis.Close();
            }
        }

        /// <summary>
        /// Curatati resursele care sunt utilizate.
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
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Metoda necesara pentru suportul Designerului - nu mo?ifica?i
        /// con?inutul aceste metode cu editorul de cod.
        /// </summary>
        private void InitializeComponent()
        {
            this.fise = new Joaqs.UI.XpComboBox();
            this.lista_puncte = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.xpButton6 = new Joaqs.UI.XpButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lista_stationari = new System.Windows.Forms.ListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.comentarii = new System.Windows.Forms.Label();
            this.lista_clienti = new System.Windows.Forms.ListView();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.tip = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.P1 = new System.Windows.Forms.ColumnHeader();
            this.P2 = new System.Windows.Forms.ColumnHeader();
            this.P3 = new System.Windows.Forms.ColumnHeader();
            this.P4 = new System.Windows.Forms.ColumnHeader();
            this.P5 = new System.Windows.Forms.ColumnHeader();
            this.P6 = new System.Windows.Forms.ColumnHeader();
            this.P7 = new System.Windows.Forms.ColumnHeader();
            this.P8 = new System.Windows.Forms.ColumnHeader();
            this.P9 = new System.Windows.Forms.ColumnHeader();
            this.P10 = new System.Windows.Forms.ColumnHeader();
            this.xpButton2 = new Joaqs.UI.XpButton();
            this.getm = new Joaqs.UI.XpButton();
            this.limite = new System.Windows.Forms.ListView();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader25 = new System.Windows.Forms.ColumnHeader();
            this.harti = new Joaqs.UI.XpComboBox();
            this.getl = new Joaqs.UI.XpButton();
            this.SuspendLayout();
            // 
            // fise
            // 
            this.fise.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fise.Location = new System.Drawing.Point(84, 2);
            this.fise.Name = "fise";
            this.fise.Size = new System.Drawing.Size(212, 21);
            this.fise.TabIndex = 12;
            // 
            // lista_puncte
            // 
            this.lista_puncte.CheckBoxes = true;
            this.lista_puncte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.lista_puncte.FullRowSelect = true;
            this.lista_puncte.GridLines = true;
            this.lista_puncte.Location = new System.Drawing.Point(2, 26);
            this.lista_puncte.MultiSelect = false;
            this.lista_puncte.Name = "lista_puncte";
            this.lista_puncte.Size = new System.Drawing.Size(454, 450);
            this.lista_puncte.TabIndex = 9;
            this.lista_puncte.UseCompatibleStateImageBehavior = false;
            this.lista_puncte.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Denumire Punct";
            this.columnHeader1.Width = 138;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Adresa";
            this.columnHeader2.Width = 40;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Tip Punct";
            this.columnHeader3.Width = 86;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Vizita";
            this.columnHeader4.Width = 162;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Alte Informatii";
            this.columnHeader5.Width = 90;
            // 
            // xpButton6
            // 
            this.xpButton6.Location = new System.Drawing.Point(853, 504);
            this.xpButton6.Name = "xpButton6";
            this.xpButton6.Size = new System.Drawing.Size(59, 20);
            this.xpButton6.TabIndex = 11;
            this.xpButton6.Text = "SET";
            this.xpButton6.Click += new System.EventHandler(this.xpButton6_Click_1);
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Location = new System.Drawing.Point(0, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 18);
            this.label1.TabIndex = 10;
            this.label1.Text = "Fisiere salvate";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Location = new System.Drawing.Point(460, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 18);
            this.label2.TabIndex = 10;
            this.label2.Text = "Stationari";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lista_stationari
            // 
            this.lista_stationari.CheckBoxes = true;
            this.lista_stationari.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10});
            this.lista_stationari.FullRowSelect = true;
            this.lista_stationari.GridLines = true;
            this.lista_stationari.Location = new System.Drawing.Point(458, 26);
            this.lista_stationari.MultiSelect = false;
            this.lista_stationari.Name = "lista_stationari";
            this.lista_stationari.Size = new System.Drawing.Size(454, 450);
            this.lista_stationari.TabIndex = 9;
            this.lista_stationari.UseCompatibleStateImageBehavior = false;
            this.lista_stationari.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Stationare";
            this.columnHeader6.Width = 162;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "latitudine";
            this.columnHeader7.Width = 86;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "longitudine";
            this.columnHeader8.Width = 86;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Durata(s)";
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Timp";
            this.columnHeader10.Width = 90;
            // 
            // comentarii
            // 
            this.comentarii.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.comentarii.Location = new System.Drawing.Point(556, 8);
            this.comentarii.Name = "comentarii";
            this.comentarii.Size = new System.Drawing.Size(356, 18);
            this.comentarii.TabIndex = 10;
            this.comentarii.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lista_clienti
            // 
            this.lista_clienti.BackColor = System.Drawing.Color.PapayaWhip;
            this.lista_clienti.CheckBoxes = true;
            this.lista_clienti.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader15,
            this.columnHeader16,
            this.columnHeader17,
            this.columnHeader18,
            this.tip,
            this.columnHeader19,
            this.columnHeader20,
            this.P1,
            this.P2,
            this.P3,
            this.P4,
            this.P5,
            this.P6,
            this.P7,
            this.P8,
            this.P9,
            this.P10});
            this.lista_clienti.ForeColor = System.Drawing.Color.Black;
            this.lista_clienti.FullRowSelect = true;
            this.lista_clienti.GridLines = true;
            this.lista_clienti.Location = new System.Drawing.Point(0, 478);
            this.lista_clienti.MultiSelect = false;
            this.lista_clienti.Name = "lista_clienti";
            this.lista_clienti.Size = new System.Drawing.Size(784, 204);
            this.lista_clienti.TabIndex = 13;
            this.lista_clienti.UseCompatibleStateImageBehavior = false;
            this.lista_clienti.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Name";
            this.columnHeader11.Width = 150;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Maps";
            this.columnHeader12.Width = 120;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Address";
            this.columnHeader13.Width = 250;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "X";
            this.columnHeader14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader14.Width = 0;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "Y";
            this.columnHeader15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader15.Width = 0;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "Distance";
            this.columnHeader16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader16.Width = 0;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "Time";
            this.columnHeader17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader17.Width = 0;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "Details";
            this.columnHeader18.Width = 0;
            // 
            // tip
            // 
            this.tip.Text = "type";
            this.tip.Width = 100;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "lat";
            this.columnHeader19.Width = 80;
            // 
            // columnHeader20
            // 
            this.columnHeader20.Text = "lon";
            this.columnHeader20.Width = 80;
            // 
            // P1
            // 
            this.P1.Text = "P1";
            this.P1.Width = 0;
            // 
            // P2
            // 
            this.P2.Text = "P2";
            this.P2.Width = 0;
            // 
            // P3
            // 
            this.P3.Text = "P3";
            this.P3.Width = 0;
            // 
            // P4
            // 
            this.P4.Text = "P4";
            this.P4.Width = 0;
            // 
            // P5
            // 
            this.P5.Text = "P5";
            this.P5.Width = 0;
            // 
            // P6
            // 
            this.P6.Text = "P6";
            this.P6.Width = 0;
            // 
            // P7
            // 
            this.P7.Text = "P7";
            this.P7.Width = 0;
            // 
            // P8
            // 
            this.P8.Text = "P8";
            this.P8.Width = 0;
            // 
            // P9
            // 
            this.P9.Text = "P9";
            this.P9.Width = 0;
            // 
            // P10
            // 
            this.P10.Text = "P10";
            this.P10.Width = 0;
            // 
            // xpButton2
            // 
            this.xpButton2.Location = new System.Drawing.Point(834, 660);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(78, 20);
            this.xpButton2.TabIndex = 11;
            this.xpButton2.Text = "SAVE";
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
            // 
            // getm
            // 
            this.getm.Location = new System.Drawing.Point(786, 504);
            this.getm.Name = "getm";
            this.getm.Size = new System.Drawing.Size(61, 20);
            this.getm.TabIndex = 11;
            this.getm.Text = "GET";
            this.getm.Click += new System.EventHandler(this.getm_Click);
            // 
            // limite
            // 
            this.limite.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader21,
            this.columnHeader22,
            this.columnHeader23,
            this.columnHeader24,
            this.columnHeader25});
            this.limite.FullRowSelect = true;
            this.limite.GridLines = true;
            this.limite.Location = new System.Drawing.Point(788, 526);
            this.limite.MultiSelect = false;
            this.limite.Name = "limite";
            this.limite.Size = new System.Drawing.Size(124, 92);
            this.limite.TabIndex = 14;
            this.limite.UseCompatibleStateImageBehavior = false;
            this.limite.View = System.Windows.Forms.View.Details;
            this.limite.Visible = false;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "H";
            this.columnHeader21.Width = 20;
            // 
            // columnHeader22
            // 
            this.columnHeader22.Text = "Lm";
            this.columnHeader22.Width = 26;
            // 
            // columnHeader23
            // 
            this.columnHeader23.Text = "LM";
            this.columnHeader23.Width = 27;
            // 
            // columnHeader24
            // 
            this.columnHeader24.Text = "lm";
            this.columnHeader24.Width = 23;
            // 
            // columnHeader25
            // 
            this.columnHeader25.Text = "lM";
            this.columnHeader25.Width = 23;
            // 
            // harti
            // 
            this.harti.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.harti.Location = new System.Drawing.Point(786, 480);
            this.harti.Name = "harti";
            this.harti.Size = new System.Drawing.Size(126, 21);
            this.harti.TabIndex = 12;
            // 
            // getl
            // 
            this.getl.Location = new System.Drawing.Point(296, 2);
            this.getl.Name = "getl";
            this.getl.Size = new System.Drawing.Size(92, 20);
            this.getl.TabIndex = 11;
            this.getl.Text = "GET";
            this.getl.Click += new System.EventHandler(this.xpButton6_Click);
            // 
            // RunImp
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(912, 681);
            this.Controls.Add(this.limite);
            this.Controls.Add(this.lista_clienti);
            this.Controls.Add(this.fise);
            this.Controls.Add(this.lista_puncte);
            this.Controls.Add(this.xpButton6);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lista_stationari);
            this.Controls.Add(this.comentarii);
            this.Controls.Add(this.xpButton2);
            this.Controls.Add(this.getm);
            this.Controls.Add(this.harti);
            this.Controls.Add(this.getl);
            this.Name = "RunImp";
            this.Text = "RunImp";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Sets newt on ctrl and on every nested control whose Text equals oldt exactly,
        /// case-sensitive. It also reaches menu strip items and list view column headers, which are
        /// not in the Controls tree.
        /// </summary>
        public void ProcessControls(Control ctrl, string oldt, string newt)
        {
            if (ctrl.Text == oldt) ctrl.Text = newt;
            foreach (Control c in ctrl.Controls)
            {
                if (c.Text == oldt) c.Text = newt;
                // Menu strips are found by a lowercase search in the type name, so subclasses
                // whose names contain "menustrip" are covered as well.
                if (c.GetType().ToString().ToLower().IndexOf("menustrip") >= 0) this.SetToolStripItems(((MenuStrip)c).Items, oldt, newt);
                if (c.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                    foreach (ColumnHeader ch in ((ListView)c).Columns) if (ch.Text == oldt) ch.Text = newt;
                ProcessControls(c, oldt, newt);
            }
        }
        /// <summary>
        /// Walks menu items depth-first; items that are not ToolStripMenuItem, such as separators,
        /// are skipped. An exception is shown in a message box and stops the walk of that
        /// collection.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
        {
            try
            {
                foreach (object item in dropDownItems)
                {
                    ToolStripMenuItem tsItem = item as ToolStripMenuItem;
                    if (tsItem != null)
                    {
                        if (tsItem.Text == oldt) tsItem.Text = newt;
                        if (tsItem.HasDropDownItems) this.SetToolStripItems(tsItem.DropDownItems, oldt, newt);
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// With tip 0 the current language is read and texts are translated from the designed
        /// column. Any other tip translates from language oldL to newL by looking up both indices.
        /// </summary>
        internal void setlanguage(int tip, string oldL, string newL)
        {

            if (tip == 0)
            {
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    StreamReader fis = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                    string linie = null;

                    while ((linie = fis.ReadLine()) != null)
                    {
                        // The value after "Limbaj:" is trimmed of spaces and tabs;
                        // "Limbaj:\tenglish" gives "english".
                        if (linie.IndexOf("Limbaj:") == 0 && linie.Length > 8)
                        {
                            limbaj = linie.Substring(7).Trim().Trim('\t');
                            if (limbaj != "romana")
                            {
                                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                                {
                                    StreamReader fisL = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                                    string linieL = null;
                                    string[] temp = null;
                                    while ((linieL = fisL.ReadLine()) != null)
                                    {
                                        temp = linieL.Split('\t');
                                        if (temp.Length > 1)
                                        {
                                            // The first line whose second field equals the
                                            // language sets the index. A non-numeric first field
                                            // makes int.Parse throw, and nothing in this method
                                            // catches it.
                                            if (temp[1] == limbaj)
                                            {
                                                index_limbaj = int.Parse(temp[0]);
                                                break;
                                            }
                                        }
                                    }
                                    fisL.Close();
                                }
                                // Column 3 of meniu.txt is the text as designed, and column
                                // index+3 is its translation. Lines without that many
                                // fields are skipped.
                                if ((index_limbaj > 0) && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                                {
                                    StreamReader fisL = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                                    string linieL = null;
                                    string[] temp = null;
                                    while ((linieL = fisL.ReadLine()) != null)
                                    {
                                        temp = linieL.Split('\t');
                                        if (temp.Length > index_limbaj + 3)
                                            this.ProcessControls(this, temp[3], temp[index_limbaj + 3]);
                                    }
                                    fisL.Close();
                                }
                            }

                        }
                    }
                    fis.Close();
                }
            }
            else
            {

                // Switching to the same language does nothing.
                if (oldL != newL)
                {
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                    {
                        StreamReader fisL = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                        string linieL = null;
                        string[] temp = null;
                        int old_index = -1, new_index = -1;
                        while ((linieL = fisL.ReadLine()) != null)
                        {
                            temp = linieL.Split('\t');
                            if (temp.Length > 1)
                            {
                                // Because of the else-if, a line that matched oldL is not tested
                                // against newL. Without a break, the last matching line sets each
                                // index.
                                if (temp[1] == oldL)
                                {
                                    old_index = int.Parse(temp[0]);
                                }
                                else if (temp[1] == newL)
                                {
                                    new_index = int.Parse(temp[0]);
                                }
                            }


                        }
                        fisL.Close();
                        // -1 means the language was not found, and both must be found. Index 0
                        // maps to column 3, the designed text, so switching back to that language
                        // works here.
                        if ((old_index >= 0) && (new_index >= 0) && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                        {
                            fisL = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                            linieL = null;
                            temp = null;
                            while ((linieL = fisL.ReadLine()) != null)
                            {
                                temp = linieL.Split('\t');
                                // The line must have enough fields for the larger of the two
                                // columns.
                                if (temp.Length > Math.Max(old_index, new_index) + 3)
                                    this.ProcessControls(this, temp[old_index + 3], temp[new_index + 3]);
                            }
                            fisL.Close();
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Returns how many seconds two "h:m:s" intervals within one day share. Example:
        /// 10:00:00–10:30:00 against 10:20:00–11:00:00 gives max start 37200 and min end 37800, so
        /// 600. It returns 0 if they only touch or do not meet, if any field is out of range or not
        /// a number, or if a string has fewer than three parts (the exception is caught). An
        /// interval whose end is before its start always gives 0.
        /// </summary>
        public int suprapunere(string dela1, string panala1, string dela2, string panala2)
        {
            try
            {
                string[] temp = dela1.Split(':');
                int ceas1 = int.Parse(temp[0]), minut1 = int.Parse(temp[1]), secunda1 = int.Parse(temp[2]);
                if ((ceas1 < 0) || (ceas1 > 23) || (minut1 < 0) || (minut1 > 59) || (secunda1 < 0) || (secunda1 > 59)) return 0;
                int de_la1 = ceas1 * 3600 + minut1 * 60 + secunda1;
                temp = panala1.Split(':');
                int ceas2 = int.Parse(temp[0]), minut2 = int.Parse(temp[1]), secunda2 = int.Parse(temp[2]);
                if ((ceas2 < 0) || (ceas2 > 23) || (minut2 < 0) || (minut2 > 59) || (secunda2 < 0) || (secunda2 > 59)) return 0;
                int pana_la1 = ceas2 * 3600 + minut2 * 60 + secunda2;

                temp = dela2.Split(':');
                int ceas3 = int.Parse(temp[0]), minut3 = int.Parse(temp[1]), secunda3 = int.Parse(temp[2]);
                if ((ceas3 < 0) || (ceas3 > 23) || (minut3 < 0) || (minut3 > 59) || (secunda3 < 0) || (secunda3 > 59)) return 0;
                int de_la2 = ceas3 * 3600 + minut3 * 60 + secunda3;
                temp = panala2.Split(':');
                int ceas4 = int.Parse(temp[0]), minut4 = int.Parse(temp[1]), secunda4 = int.Parse(temp[2]);
                if ((ceas4 < 0) || (ceas4 > 23) || (minut4 < 0) || (minut4 > 59) || (secunda4 < 0) || (secunda4 > 59)) return 0;
                int pana_la2 = ceas4 * 3600 + minut4 * 60 + secunda4;
                if (Math.Max(de_la1, de_la2) > Math.Min(pana_la1, pana_la2)) return 0;
                return Math.Min(pana_la1, pana_la2) - Math.Max(de_la1, de_la2);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Wired to getl. Clears all lists, then loads points from the import file and stops from
        /// the day's report, pairs them, builds client rows and fills harti. Any exception, such as
        /// a malformed line, aborts the rest of the load and is shown in a message box.
        /// </summary>
        private void xpButton6_Click(object sender, System.EventArgs e)
        {
            lista_puncte.Items.Clear();
            lista_stationari.Items.Clear();
            lista_clienti.Items.Clear();
            ((ComboBox)this.harti).Items.Clear();

            // Text shorter than two characters is treated as no file selected.
            if (((ComboBox)fise).Text.Length < 2) MessageBox.Show("Nu aveti nici un fisier salvat anterior selectat");
            else
            {
                // If there is no part 2, the index error is caught below and shown.
                string[] txt = ((ComboBox)fise).Text.Split('~');
                try
                {
                    string[] dataeste = txt[2].Split('-');
                    // The date parts are read in year, month, day order.
                    DateTime data = new DateTime(int.Parse(dataeste[0]), int.Parse(dataeste[1]), int.Parse(dataeste[2]));
                    StreamReader fis = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "import" + Path.DirectorySeparatorChar + ((ComboBox)fise).Text + ".txt");
                    string linie = null;

                    while ((linie = fis.ReadLine()) != null)
                    {
                        string[] temp = linie.Split('\t');
                        // Only lines with exactly five tab fields become points.
                        if (temp.Length == 5)
                        {
                            lista_puncte.Items.Add(new ListViewItem(new string[] { temp[0], temp[1], temp[2], temp[3], temp[4] }));
                        }
                    }
                    fis.Close();

                    // The report lies under conflicte/zile/year/month/day/temp. The month and day
                    // are written without leading zeros.
                    string raport = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + data.Year.ToString() + Path.DirectorySeparatorChar + data.Month.ToString() + Path.DirectorySeparatorChar + data.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_stationari.txt";
                    if (File.Exists(raport) == false)
                        comentarii.Text = "Nu exista raportul de stationari la masina " + txt[0] + " pe data de " + txt[2] + "!";
                    else
                    {
                        fis = File.OpenText(raport);
                        linie = null;
                        while ((linie = fis.ReadLine()) != null)
                        {
                            string[] temp = linie.Split('\t');
                            // Column 0 must equal the date text as written in the file name.
                            // Column 1 must equal the vehicle with hyphens removed and lowercased,
                            // so "AB-1" matches "ab1". Matching lines need at least eight fields.
                            if (temp[0] == txt[2] && temp[1] == txt[0].Replace("-", "").ToLower())
                            {
                                lista_stationari.Items.Add(new ListViewItem(new string[] { temp[3] + "~" + temp[4], temp[5], temp[6], temp[7], temp[2] }));
                            }
                        }
                        fis.Close();
                    }
                    // This also runs when the report is missing, so this message replaces the one
                    // set above.
                    if (lista_stationari.Items.Count < 1)
                    {
                        comentarii.Text = "Nu exista stationari in raportul de stationari ale masinii " + txt[0] + " pe data de " + txt[2] + "!";
                    }

                    // For each point the stop with the largest overlap wins. Ties keep the earlier
                    // stop because the comparison is strict.
                    for (int p = 0; p < lista_puncte.Items.Count; p++)
                    {
                        // Layout: stop index, lat, lon, overlap seconds.
                        double[] pereche = new double[] { 0, 0, 0, 0 }; // the pair of the location
                        // A visit text without '~' makes temp[1] throw, which aborts the whole
                        // load.
                        string[] temp = lista_puncte.Items[p].SubItems[3].Text.Split('~');
                        int span = 0;
                        for (int i = 0; i < lista_stationari.Items.Count; i++)
                        {
                            string[] st = lista_stationari.Items[i].SubItems[0].Text.Split('~');
                            int crt = suprapunere(temp[0], temp[1], st[0], st[1]);
                            if (crt > span)
                            {
                                pereche[0] = i;
                                pereche[1] = double.Parse(lista_stationari.Items[i].SubItems[1].Text);
                                pereche[2] = double.Parse(lista_stationari.Items[i].SubItems[2].Text);
                                pereche[3] = crt;
                                span = crt;
                            }
                        }
                        // Points with no overlap get no client row. One stop may be paired with
                        // several points.
                        if (span > 0)
                        {
                            lista_puncte.Items[p].Checked = true;
                            lista_stationari.Items[(int)pereche[0]].Checked = true;

                            string limita = "";
                            // Bounds are exclusive, so a point lying exactly on a bound is
                            // outside. Each matching zone name is followed by ';'.
                            for (int i = 0; i < limite.Items.Count; i++)
                                if (parinte.parinte.ll_s(limite.Items[i].SubItems[1].Text) < pereche[1] && pereche[1] < parinte.parinte.ll_s(limite.Items[i].SubItems[2].Text) &&
                                    parinte.parinte.ll_s(limite.Items[i].SubItems[3].Text) < pereche[2] && pereche[2] < parinte.parinte.ll_s(limite.Items[i].SubItems[4].Text))
                                    limita += limite.Items[i].SubItems[0].Text + ";";
                            // When the list contains zonazoster, the text from zona_gauss is
                            // appended after the trailing ';'. Otherwise the trailing ';' is
                            // removed, so a single zone "A;" becomes "A".
                            if (limita.IndexOf(parinte.parinte.zonazoster) >= 0)
                            {
                                string zg = parinte.parinte.zona_gauss(pereche[1], pereche[2]);
                                limita += zg;
                            }
                            else limita = limita.Trim(';');
                            // Address gets "Bucuresti#" in front, with outer '~' removed and inner
                            // '~' turned into spaces: "~Str~1~" becomes "Bucuresti#Str 1". X/Y
                            // start at "0", distance at "50" and time at "120". Details come from
                            // other info, type from the point's type and lat/lon from the stop;
                            // P1–P10 are left empty.
                            lista_clienti.Items.Add(new ListViewItem(new string[] { lista_puncte.Items[p].SubItems[0].Text, limita, "Bucuresti#" + lista_puncte.Items[p].SubItems[1].Text.Trim('~').Replace("~", " "), "0", "0", "50", "120", lista_puncte.Items[p].SubItems[4].Text, lista_puncte.Items[p].SubItems[2].Text, pereche[1].ToString(), pereche[2].ToString(), "", "", "", "", "", "", "", "", "", "" }));
                        }
                    }
                    // Builds the distinct zone names for the harti box. The list starts with "\n"
                    // and each added name is followed by "\n". An empty zone name is never added.
                    string lista_harti = "\n";
                    for (int i = 0; i < lista_clienti.Items.Count; i++)
                    {
                        // Splitting on ';' also yields the appended Gauss text as its own entry.
                        string[] zz = lista_clienti.Items[i].SubItems[1].Text.Split(';');
                        for (int z = 0; z < zz.Length; z++)
                            if (zz[z].Length > 0 && lista_harti.IndexOf("\n" + zz[z] + "\n") < 0) lista_harti += zz[z] + "\n";
                    }
                    // With no client rows the trimmed text splits into one empty string, so harti
                    // gets a single blank entry.
                    string[] toate = lista_harti.Trim('\n').Split('\n');
                    for (int i = 0; i < toate.Length; i++) ((ComboBox)this.harti).Items.Add(toate[i]);
                    if (((ComboBox)this.harti).Items.Count > 0) ((ComboBox)this.harti).SelectedIndex = 0;
                }
                catch (System.Exception ex) { MessageBox.Show(ex.ToString()); }
            }
        }

        /// <summary>
        /// Checks each row whose zone text contains the chosen harti text as a substring and
        /// unchecks the rest. A zone "A" therefore also matches "AB".
        /// </summary>
        private void getm_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < lista_clienti.Items.Count; i++) lista_clienti.Items[i].Checked = (lista_clienti.Items[i].SubItems[1].Text.IndexOf(((ComboBox)harti).Text) >= 0);
        }

        /// <summary>
        /// Unlike GET, this needs the chosen zone as a whole ';'-separated entry. Checked rows that
        /// pass keep only that zone.
        /// </summary>
        private void xpButton6_Click_1(object sender, System.EventArgs e)
        {
            for (int i = 0; i < lista_clienti.Items.Count; i++)
                if (lista_clienti.Items[i].Checked && Array.IndexOf(lista_clienti.Items[i].SubItems[1].Text.Split(';'), ((ComboBox)harti).Text) >= 0)
                    lista_clienti.Items[i].SubItems[1].Text = ((ComboBox)harti).Text;
        }

        /// <summary>
        /// SAVE refuses while any row still has a ';' after its first character. The message gives
        /// the row number counted from 1.
        /// </summary>
        private void xpButton2_Click(object sender, System.EventArgs e)
        {
            int i = 0;
            for (; i < lista_clienti.Items.Count; i++) if (lista_clienti.Items[i].SubItems[1].Text.IndexOf(";") > 0) { MessageBox.Show("La punctul " + (i + 1).ToString() + " nu i s-a lamurit inca harta!"); return; }

            // Opens clienti.txt for appending, creating it if it is missing.
            StreamWriter fis = File.AppendText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti.txt");
            try
            {
                for (i = 0; i < lista_clienti.Items.Count; i++)
                {
                    // lat/lon were written with the current culture's ToString, so double.Parse
                    // reads them back the same way. The rounded x/y are stored in columns 3 and 4
                    // before the copy, so both the parent's list and the file get them.
                    double[] temp = parinte.parinte.xy_from_latlon(lista_clienti.Items[i].SubItems[1].Text, double.Parse(lista_clienti.Items[i].SubItems[9].Text), double.Parse(lista_clienti.Items[i].SubItems[10].Text));

                    lista_clienti.Items[i].SubItems[3].Text = Math.Round(temp[0]).ToString();
                    lista_clienti.Items[i].SubItems[4].Text = Math.Round(temp[1]).ToString();

                    // Copies all 21 columns in the same order as lista_clienti.
                    parinte.parinte.listView1.Items.Add(new ListViewItem(new string[] { lista_clienti.Items[i].SubItems[0].Text, lista_clienti.Items[i].SubItems[1].Text, lista_clienti.Items[i].SubItems[2].Text, lista_clienti.Items[i].SubItems[3].Text, lista_clienti.Items[i].SubItems[4].Text, lista_clienti.Items[i].SubItems[5].Text, lista_clienti.Items[i].SubItems[6].Text, lista_clienti.Items[i].SubItems[7].Text, lista_clienti.Items[i].SubItems[8].Text, lista_clienti.Items[i].SubItems[9].Text, lista_clienti.Items[i].SubItems[10].Text, lista_clienti.Items[i].SubItems[11].Text, lista_clienti.Items[i].SubItems[12].Text, lista_clienti.Items[i].SubItems[13].Text, lista_clienti.Items[i].SubItems[14].Text, lista_clienti.Items[i].SubItems[15].Text, lista_clienti.Items[i].SubItems[16].Text, lista_clienti.Items[i].SubItems[17].Text, lista_clienti.Items[i].SubItems[18].Text, lista_clienti.Items[i].SubItems[19].Text, lista_clienti.Items[i].SubItems[20].Text }));
                    fis.WriteLine(lista_clienti.Items[i].SubItems[0].Text + "\t" + lista_clienti.Items[i].SubItems[1].Text + "\t" + lista_clienti.Items[i].SubItems[2].Text + "\t" + lista_clienti.Items[i].SubItems[3].Text + "\t" + lista_clienti.Items[i].SubItems[4].Text + "\t" + lista_clienti.Items[i].SubItems[5].Text + "\t" + lista_clienti.Items[i].SubItems[6].Text + "\t" + lista_clienti.Items[i].SubItems[7].Text + "\t" + lista_clienti.Items[i].SubItems[8].Text + "\t" + lista_clienti.Items[i].SubItems[9].Text + "\t" + lista_clienti.Items[i].SubItems[10].Text + "\t" + lista_clienti.Items[i].SubItems[11].Text + "\t" + lista_clienti.Items[i].SubItems[12].Text + "\t" + lista_clienti.Items[i].SubItems[13].Text + "\t" + lista_clienti.Items[i].SubItems[14].Text + "\t" + lista_clienti.Items[i].SubItems[15].Text + "\t" + lista_clienti.Items[i].SubItems[16].Text + "\t" + lista_clienti.Items[i].SubItems[17].Text + "\t" + lista_clienti.Items[i].SubItems[18].Text + "\t" + lista_clienti.Items[i].SubItems[19].Text + "\t" + lista_clienti.Items[i].SubItems[20].Text);
                    // Flushing after each row keeps rows already written if a later row throws. In
                    // that case the exception leaves the method and no success message is shown.
                    fis.Flush();
                }
            }
            finally
            {
                // Closes the file whether or not the loop completed.
                if (fis != null) ((IDisposable)fis).Dispose();
            }
            MessageBox.Show("Punctele au fost adaugate la fisierul clienti.txt");
        }
    }
}
