/*
 * A small dialog for adding one car and driver time slot to the orare list view on the parent FP
 * form. The constructor builds the controls, then setlanguage reads the chosen language from
 * config/setari_curente.txt, finds its column index in config/limbaje.txt and walks
 * config/meniu.txt, with ProcessControls swapping each matching caption for its translation. Save
 * checks the selection and the from/to times through the parent's TimeToStringMySQL and
 * TimeToSeconds helpers. It then rejects a slot that overlaps an existing row for the same car and
 * driver, or else appends a four-column row to the parent's list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data.Odbc;
using System.Linq;
using Joaqs.UI;

namespace SELNODEX
{
    /// <summary>
    /// The dialog stays open after a successful Save, so several slots can be added in turn; only
    /// the Close button dismisses it.
    /// </summary>
    public class add_orar : System.Windows.Forms.Form
    {
        private Joaqs.UI.XpButton button1;
        private Joaqs.UI.XpButton button2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// These fields are internal so code elsewhere in the assembly can fill the lists and
        /// preset the times; nothing in this class adds items to either combo box.
        /// </summary>
        internal System.Windows.Forms.ComboBox car;
        internal System.Windows.Forms.ComboBox driver;
        internal System.Windows.Forms.DateTimePicker from;
        internal System.Windows.Forms.DateTimePicker to;
        /// <summary>
        /// "romana" is the base language whose text is already in the designer captions, so while
        /// limbaj keeps this value no translation is applied.
        /// </summary>
        internal string limbaj = "romana";
        /// <summary>
        /// Zero means no translation column was found; the startup path in setlanguage only
        /// translates when this is greater than zero.
        /// </summary>
        internal int index_limbaj = 0;
        
        /// <summary>
        /// Assigned in the constructor and dereferenced by Save without a check, so a null parent
        /// makes Save throw.
        /// </summary>
        FP parinte = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        public add_orar(FP parinte)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // This has to follow InitializeComponent, because translation works by matching the
            // captions the designer code just set, such as "Save" or "Car".
            setlanguage(0, "", "");

            this.parinte = parinte;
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
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new Joaqs.UI.XpButton();
            this.button2 = new Joaqs.UI.XpButton();
            this.label1 = new System.Windows.Forms.Label();
            this.car = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.driver = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.from = new System.Windows.Forms.DateTimePicker();
            this.to = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(169, 52);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(71, 22);
            this.button1.TabIndex = 0;
            this.button1.Text = "Save";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(169, 74);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(71, 22);
            this.button2.TabIndex = 0;
            this.button2.Text = "Close";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(1, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 14);
            this.label1.TabIndex = 1;
            this.label1.Text = "Car";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // car
            // 
            this.car.BackColor = System.Drawing.Color.PapayaWhip;
            this.car.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.car.ForeColor = System.Drawing.Color.Black;
            this.car.Location = new System.Drawing.Point(80, 4);
            this.car.Name = "car";
            this.car.Size = new System.Drawing.Size(160, 21);
            this.car.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(1, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 18);
            this.label2.TabIndex = 1;
            this.label2.Text = "Driver";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // driver
            // 
            this.driver.BackColor = System.Drawing.Color.PapayaWhip;
            this.driver.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.driver.ForeColor = System.Drawing.Color.Black;
            this.driver.Location = new System.Drawing.Point(80, 28);
            this.driver.Name = "driver";
            this.driver.Size = new System.Drawing.Size(160, 21);
            this.driver.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(1, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 18);
            this.label3.TabIndex = 1;
            this.label3.Text = "To";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(1, 54);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(73, 18);
            this.label4.TabIndex = 1;
            this.label4.Text = "From";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // from
            // 
            this.from.CustomFormat = "HH:mm:ss";
            this.from.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.from.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.from.Location = new System.Drawing.Point(80, 53);
            this.from.Name = "from";
            this.from.ShowUpDown = true;
            this.from.Size = new System.Drawing.Size(66, 20);
            this.from.TabIndex = 45;
            // 
            // to
            // 
            this.to.CustomFormat = "HH:mm:ss";
            this.to.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.to.Location = new System.Drawing.Point(80, 75);
            this.to.Name = "to";
            this.to.ShowUpDown = true;
            this.to.Size = new System.Drawing.Size(66, 20);
            this.to.TabIndex = 44;

            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(241, 97);
            this.Controls.Add(this.from);
            this.Controls.Add(this.to);
            this.Controls.Add(this.car);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.driver);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.ForeColor = System.Drawing.Color.Black;
            
            this.Name = "add_orar";
            this.Text = "Add template";
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Walks ctrl and all its descendants, and replaces any Text exactly equal to oldt
        /// (case-sensitive) with newt. MenuStrip items and ListView column headers are not in
        /// Controls, so they are handled separately here.
        /// </summary>
        public void ProcessControls(Control ctrl,string oldt,string newt)
        {
            if (ctrl.Text == oldt)
                ctrl.Text = newt;
            foreach (Control ctrls in ctrl.Controls)
            {
                if (ctrls.Text == oldt)
                    ctrls.Text = newt;
                // The control kind is detected by its lower-cased full type name rather than by a
                // type test.
                if (ctrls.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
                {
                    SetToolStripItems(((MenuStrip)ctrls).Items, oldt, newt);
                }

                if (ctrls.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                {
                    foreach (ColumnHeader lv in ((ListView)ctrls).Columns)
                    {
                        if (lv.Text == oldt)
                            lv.Text = newt;
                    }
                }
                ProcessControls(ctrls, oldt, newt);
            }
        }

        /// <summary>
        /// Recurses through menu items and their drop-downs; items that are not ToolStripMenuItem,
        /// such as separators, are skipped, and any exception is shown in a message box instead of
        /// being thrown.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
        {
            try
            {
                foreach (object item in dropDownItems)
                {
                    ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                    if (menuItem != null)
                    {
                        if (menuItem.Text == oldt)
                            menuItem.Text = newt;
                        if (menuItem.HasDropDownItems == true)
                        {
                            SetToolStripItems(menuItem.DropDownItems, oldt, newt);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "SetToolStripItems", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }

        }

        /// <summary>
        /// With tip 0 it reads the current language from the config files; with any other tip it
        /// re-translates from language oldL to newL. All paths are relative to the current
        /// directory.
        /// </summary>
        internal void setlanguage(int tip, string oldL, string newL)
        {
            if (tip == 0)
            {
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    StreamReader sr =
                    File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                    string line = null;
                    while ((line = sr.ReadLine()) != null)
                    {
                        // The line must start with "Limbaj:" and have more than one character
                        // after it; Substring(7) drops the prefix, so "Limbaj:\tenglish" gives
                        // "english".
                        if (line.IndexOf("Limbaj:") == 0 && line.Length > 8)
                        {
                            limbaj = line.Substring(7).Trim().Trim('\t');

                            if (limbaj != "romana")
                            {
                                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                                {
                                    StreamReader sr2 =
                                    File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                                    string line2 = null;
                                    string[] parts = null;
                                    while ((line2 = sr2.ReadLine()) != null)
                                    {
                                        parts = line2.Split('\t');
                                        // Each limbaje.txt line is index, tab, name; the first
                                        // matching name wins because of the break, and int.Parse
                                        // throws if the index field is not a number.
                                        if (parts.Length > 1 && parts[1] == limbaj)
                                        {
                                            index_limbaj = int.Parse(parts[0]);
                                            break;
                                        }
                                    }
                                    sr2.Close();
                                }

                                // If the language was not found, index_limbaj stays 0 and nothing
                                // is translated.
                                if (index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                                {

                                    StreamReader sr2 =
                                    File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                                    string line2 = null;
                                    string[] parts = null;
                                    while ((line2 = sr2.ReadLine()) != null)
                                    {

                                        parts = line2.Split('\t');
                                        // Column 3 holds the base-language text and column
                                        // index_limbaj+3 holds the translation. Lines with
                                        // fewer tab-separated fields are skipped.
                                        if (parts.Length > index_limbaj + 3)
                                            ProcessControls(this,  parts[3], parts[index_limbaj + 3]);
                                    }
                                    sr2.Close();
                                }

                            }
                        }
                    }
                    sr.Close();
                }
            }
            else if (oldL != newL && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
            {

                // Both names are looked up in one pass; if a name appears more than once, the
                // later line overrides the earlier one.
                StreamReader sr2 =
                File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                string line2 = null;
                string[] parts = null;
                int oldindex = -1, newindex = -1;
                while ((line2 = sr2.ReadLine()) != null)
                {
                    parts = line2.Split('\t');
                    if (parts.Length > 1 && parts[1] == oldL)
                    {
                        oldindex = int.Parse(parts[0]);
                    }
                    else if (parts.Length > 1 && parts[1] == newL)
                    {
                        newindex = int.Parse(parts[0]);
                    }
                }
                sr2.Close();

                // Both indexes start at -1, so here index 0, the base-language column, is a valid
                // source or target. The column used is index + 3, so index 0 maps to column 3 and
                // index 2 to column 5.
                if (oldindex >= 0 && newindex >= 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                {

                    StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                    string line = null;
                    string[] parts2 = null;
                    while ((line = sr.ReadLine()) != null)
                    {
                        parts2 = line.Split('\t');
                        // Math.Max makes sure both columns exist; for example, old 0 and new 2
                        // need at least 6 fields.
                        if (parts2.Length > Math.Max(oldindex, newindex) + 3)
                            ProcessControls(this, parts2[oldindex + 3], parts2[newindex + 3]);
                    }
                    sr.Close();
                }
            }
        }




        private void button1_Click(object sender, System.EventArgs e)
        {
            // With DropDownList style, empty Text means nothing has been chosen; the driver is
            // checked before the car.
            if (driver.Text.Length < 1)
            {
                MessageBox.Show("Nu ati selectat nici un sofer");
                return;
            }
            if (car.Text.Length < 1)
            {
                MessageBox.Show("Nu ati selectat nici o masina");
                return;
            }
            // Both times are converted by the parent's helpers before comparing; because the test
            // is >=, a slot whose start equals its end is rejected.
            if (parinte.TimeToSeconds(parinte.TimeToStringMySQL(from.Value)) >= parinte.TimeToSeconds(parinte.TimeToStringMySQL(to.Value)))
            {
                MessageBox.Show("Inceputul intervalului de timp trebuie sa fie strict mai mic decat finalul acestuia");
                return;
            }
            // Only existing rows with the same car text (column 0) and the same driver text
            // (column 1) are checked for clashes.
            for (int i = 0; i < parinte.orare.Items.Count; i++)
                if (car.Text == parinte.orare.Items[i].SubItems[0].Text && driver.Text == parinte.orare.Items[i].SubItems[1].Text)
                {
                    // Two intervals overlap when the later start is before the earlier end. For
                    // example, new 08:00–10:00 against 09:00–12:00 gives 09:00 < 10:00 and is
                    // rejected, while new 10:00–11:00 against 08:00–10:00 gives 10:00 < 10:00,
                    // which is false, so touching slots are allowed.
                    if (Math.Max(parinte.TimeToSeconds(parinte.TimeToStringMySQL(from.Value)), parinte.TimeToSeconds(parinte.orare.Items[i].SubItems[2].Text)) < Math.Min(parinte.TimeToSeconds(parinte.TimeToStringMySQL(to.Value)), parinte.TimeToSeconds(parinte.orare.Items[i].SubItems[3].Text)))
                    {
                        MessageBox.Show("Noua alocare este in contradictie cu alocarea:\r\n" + parinte.orare.Items[i].SubItems[0].Text + "\t" + parinte.orare.Items[i].SubItems[1].Text + "\t" + parinte.orare.Items[i].SubItems[2].Text + "\t" + parinte.orare.Items[i].SubItems[3].Text);
                        return;
                    }
                }
            // The column order car, driver, from, to is the same order the overlap check reads,
            // and the times are stored in the string form that TimeToSeconds parses back on later
            // saves.
            parinte.orare.Items.Add(new ListViewItem(new string[] { car.Text, driver.Text, parinte.TimeToStringMySQL(from.Value), parinte.TimeToStringMySQL(to.Value) }));
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            Close();
        }
    }
}
