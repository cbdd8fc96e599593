/*
 * The constructor copies the car names from the parent's points_car2 and its date range into the
 * filters. Get runs adule, which downloads tab-separated rows and reorders their fields into
 * lst_rez. Add opens adedalim with the car list and tip 0, and Edit fills adedalim from the
 * selected row with tip 1. Both pass this form to the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SELNODEX
{
    /// <summary>
    /// Refuellings of one car between two days, from /gps/rutare/dakml.php (rows "id km litres
    /// car moment fuel price position details"), listed in lst_rez as id, car, moment, km,
    /// litres, fuel, price, position, details; adedalim adds one or edits the selected row.
    /// </summary>
    public class alimentari : Form
    {
        internal Joaqs.UI.XpComboBox masina;
        internal Joaqs.UI.XpDateTimePicker dela;
        internal Joaqs.UI.XpDateTimePicker panala;
        internal System.Windows.Forms.ListView lst_rez;
        private Joaqs.UI.XpButton xpButton1;
        private Joaqs.UI.XpButton xpButton2;
        private Joaqs.UI.XpButton xpButton3;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Its parinte, a Form1, supplies server, getPage and the date conversions used here.
        /// </summary>
        internal FoiFiscale parinte = null;

        public alimentari(FoiFiscale parinte)
        {
            InitializeComponent();
            this.parinte = parinte;
            for (int i = 0; i < parinte.points_car2.Items.Count; i++) masina.Items.Add(parinte.points_car2.Items[i].SubItems[0].Text);
            dela.Value = parinte.pozstatfrom.Value;
            panala.Value = parinte.pozstatto.Value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.masina = new Joaqs.UI.XpComboBox();
            this.dela = new Joaqs.UI.XpDateTimePicker();
            this.panala = new Joaqs.UI.XpDateTimePicker();
            this.lst_rez = new System.Windows.Forms.ListView();
            this.xpButton1 = new Joaqs.UI.XpButton();
            this.xpButton2 = new Joaqs.UI.XpButton();
            this.xpButton3 = new Joaqs.UI.XpButton();
            this.SuspendLayout();
            // 
            // masina
            // 
            this.masina.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.masina.Location = new System.Drawing.Point(6, 6);
            this.masina.Name = "masina";
            this.masina.Size = new System.Drawing.Size(150, 21);
            this.masina.TabIndex = 0;
            // 
            // dela
            // 
            this.dela.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dela.Location = new System.Drawing.Point(162, 6);
            this.dela.Name = "dela";
            this.dela.Size = new System.Drawing.Size(100, 20);
            this.dela.TabIndex = 1;
            // 
            // panala
            // 
            this.panala.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.panala.Location = new System.Drawing.Point(268, 6);
            this.panala.Name = "panala";
            this.panala.Size = new System.Drawing.Size(100, 20);
            this.panala.TabIndex = 2;
            // 
            // xpButton1
            // 
            this.xpButton1.Location = new System.Drawing.Point(374, 5);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(70, 22);
            this.xpButton1.TabIndex = 3;
            this.xpButton1.Text = "Get";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // lst_rez
            // 
            this.lst_rez.Columns.Add("Id", 40);
            this.lst_rez.Columns.Add("Masina", 80);
            this.lst_rez.Columns.Add("Moment", 120);
            this.lst_rez.Columns.Add("Kilometraj", 70);
            this.lst_rez.Columns.Add("Alimentare", 70);
            this.lst_rez.Columns.Add("Combustibil", 70);
            this.lst_rez.Columns.Add("Pret", 50);
            this.lst_rez.Columns.Add("Pozitie", 80);
            this.lst_rez.Columns.Add("Detalii", 120);
            this.lst_rez.FullRowSelect = true;
            this.lst_rez.MultiSelect = false;
            this.lst_rez.Location = new System.Drawing.Point(6, 33);
            this.lst_rez.Name = "lst_rez";
            this.lst_rez.Size = new System.Drawing.Size(700, 300);
            this.lst_rez.TabIndex = 4;
            this.lst_rez.View = System.Windows.Forms.View.Details;
            // 
            // xpButton2
            // 
            this.xpButton2.Location = new System.Drawing.Point(6, 339);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(70, 22);
            this.xpButton2.TabIndex = 5;
            this.xpButton2.Text = "Add";
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
            // 
            // xpButton3
            // 
            this.xpButton3.Location = new System.Drawing.Point(82, 339);
            this.xpButton3.Name = "xpButton3";
            this.xpButton3.Size = new System.Drawing.Size(70, 22);
            this.xpButton3.TabIndex = 6;
            this.xpButton3.Text = "Edit";
            this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
            // 
            // alimentari
            // 
            this.ClientSize = new System.Drawing.Size(712, 367);
            this.Controls.Add(this.masina);
            this.Controls.Add(this.dela);
            this.Controls.Add(this.panala);
            this.Controls.Add(this.xpButton1);
            this.Controls.Add(this.lst_rez);
            this.Controls.Add(this.xpButton2);
            this.Controls.Add(this.xpButton3);
            this.Name = "alimentari";
            this.Text = "Alimentari";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Reloads lst_rez for the chosen car, from the first day at 000000 to the day after the
        /// last one at 000000.
        /// </summary>
        internal void adule()
        {
            Form1 f = parinte.parinte;
            lst_rez.Items.Clear();
            // Dashes are removed from each DateToStringMySQL result and 000000 is appended; panala
            // is moved one day forward so the whole last day falls inside the range. Trim('\n')
            // drops a trailing newline so Split gives no empty last line.
            string raspuns = f.getPage("http://" + f.server + "/gps/rutare/dakml.php?car=" + masina.Text + "&dela=" + f.DateToStringMySQL(dela.Value).Replace("-", "") + "000000&panala=" + f.DateToStringMySQL(panala.Value.AddDays(1)).Replace("-", "") + "000000", "").Trim('\n');
            // An empty answer leaves the list cleared.
            if (raspuns.Length < 1) return;
            string[] linii = raspuns.Split('\n');
            for (int i = 0; i < linii.Length; i++)
            {
                string[] r = linii[i].Split('\t');
                // Lines with fewer than nine fields are skipped silently; the server order is
                // rearranged, e.g. r[3] (car) goes to column 1 and r[1] (km) to column 3.
                if (r.Length > 8) lst_rez.Items.Add(new ListViewItem(new string[] { r[0], r[3], r[4], r[1], r[2], r[5], r[6], r[7], r[8] }));
            }
        }

        private void xpButton1_Click(object sender, EventArgs e)
        {
            adule();
        }

        private void xpButton2_Click(object sender, EventArgs e)
        {
            adedalim a = new adedalim(this);
            // The dialog gets the same car list, with the filter's current car preselected.
            for (int i = 0; i < masina.Items.Count; i++) a.analogcar.Items.Add(masina.Items[i]);
            a.analogcar.Text = masina.Text;
            a.tip = 0;
            a.ShowDialog();
        }

        private void xpButton3_Click(object sender, EventArgs e)
        {
            if (lst_rez.SelectedItems.Count < 1)
            {
                MessageBox.Show("Nu ati selectat nici o alimentare");
                return;
            }
            ListViewItem r = lst_rez.SelectedItems[0];
            adedalim a = new adedalim(this);
            for (int i = 0; i < masina.Items.Count; i++) a.analogcar.Items.Add(masina.Items[i]);
            a.analogcar.Text = r.SubItems[1].Text;
            // The moment string is converted back to a DateTime through Form1's
            // StringMySQLToDateTime.
            a.moment.Value = parinte.parinte.StringMySQLToDateTime(r.SubItems[2].Text);
            // decimal.Parse uses the current culture and throws on text that is not a number, such
            // as an empty km field; the position column 7 is not copied into the dialog.
            a.kilometraj.Value = decimal.Parse(r.SubItems[3].Text);
            a.alimentare.Value = decimal.Parse(r.SubItems[4].Text);
            a.combustibil.Text = r.SubItems[5].Text;
            a.pret.Value = decimal.Parse(r.SubItems[6].Text);
            a.detalii.Text = r.SubItems[8].Text;
            a.tip = 1;
            a.ShowDialog();
        }
    }
}
