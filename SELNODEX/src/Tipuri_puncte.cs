/*
 * Shows a dialog listing point types by name, with the code kept in a zero-width second column,
 * and lets the user add, edit or delete them, preview each type's GIF and close. The constructor
 * builds the controls, translates their labels from text files under the config folder, then
 * stores the owning geofpuncte form. Translation walks the control tree and swaps exact label
 * matches using rows of meniu.txt, with the columns chosen by language indices read from
 * limbaje.txt. Deleting a type checks and prunes the owner's lists, then rewrites
 * puncte_definite.txt from the rows left in this list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using AxSHDocVw;
using mshtml;
using System.Security.Cryptography;
using System.Net.Mail;
using Joaqs.UI;


namespace SELNODEX
{
    public class Tipuri_puncte : System.Windows.Forms.Form
    {
        private Joaqs.UI.XpComboBox xpComboBox1;
        /// <summary>
        /// Each row holds the type name in sub-item 0 and its code in sub-item 1; the code also
        /// names the type's GIF file and is written to puncte_definite.txt.
        /// </summary>
        internal System.Windows.Forms.ListView puncteexistente;
        private Joaqs.UI.XpButton xpButton1;
        private Joaqs.UI.XpButton xpButton2;
        private Joaqs.UI.XpButton xpButton3;
        /// <summary>
        /// Headers are not child controls, so ProcessControls translates their texts in a separate
        /// loop over the ListView's columns.
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        internal System.Windows.Forms.PictureBox imagine;
        private Joaqs.UI.XpButton xpButton4;
        /// <summary>
        /// Language name read from setari_curente.txt; "romana" is the base language, and for it no
        /// translation is applied.
        /// </summary>
        internal System.String limbaj = "romana";
        /// <summary>
        /// Language column index from limbaje.txt; at 0 setlanguage applies no translation during
        /// startup.
        /// </summary>
        internal System.Int32 index_limbaj = 0;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Owning form whose listView1, tippunct and lst_tip are checked and pruned when a type is
        /// deleted.
        /// </summary>
        internal geofpuncte parinte = null;

        public Tipuri_puncte(geofpuncte parinte)
        {
            // The controls must exist with their designer texts before setlanguage runs, because
            // translation matches those texts exactly.
            InitializeComponent();

            this.setlanguage(0, "", "");
            this.parinte = parinte;
        }

        // <summary>
        // Clean up any resources being used.
        // </summary>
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
        // <summary>
        // Designer support - do not modify the contents of this method with the code editor.
        // </summary>
        private void InitializeComponent()
        {
            this.xpComboBox1 = new Joaqs.UI.XpComboBox();
            this.puncteexistente = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.imagine = new System.Windows.Forms.PictureBox();
            this.xpButton1 = new Joaqs.UI.XpButton();
            this.xpButton2 = new Joaqs.UI.XpButton();
            this.xpButton3 = new Joaqs.UI.XpButton();
            this.xpButton4 = new Joaqs.UI.XpButton();
            ((System.ComponentModel.ISupportInitialize)(this.imagine)).BeginInit();
            this.SuspendLayout();
            // 
            // xpComboBox1
            // 
            this.xpComboBox1.BackColor = System.Drawing.Color.PapayaWhip;
            this.xpComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.xpComboBox1.Items.AddRange(new object[] {
            "LargeIcon",
            "SmallIcon",
            "List",
            "Details"});
            this.xpComboBox1.Location = new System.Drawing.Point(248, 202);
            this.xpComboBox1.Name = "xpComboBox1";
            this.xpComboBox1.Size = new System.Drawing.Size(100, 21);
            this.xpComboBox1.TabIndex = 1;
            this.xpComboBox1.Visible = false;
            this.xpComboBox1.SelectedIndexChanged += new System.EventHandler(this.xpComboBox1_SelectedIndexChanged);
            // 
            // puncteexistente
            // 
            this.puncteexistente.BackColor = System.Drawing.Color.PapayaWhip;
            this.puncteexistente.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.puncteexistente.FullRowSelect = true;
            this.puncteexistente.GridLines = true;
            this.puncteexistente.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.puncteexistente.Location = new System.Drawing.Point(4, 6);
            this.puncteexistente.MultiSelect = false;
            this.puncteexistente.Name = "puncteexistente";
            this.puncteexistente.Size = new System.Drawing.Size(232, 264);
            this.puncteexistente.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.puncteexistente.TabIndex = 2;
            this.puncteexistente.UseCompatibleStateImageBehavior = false;
            this.puncteexistente.View = System.Windows.Forms.View.Details;
            this.puncteexistente.SelectedIndexChanged += new System.EventHandler(this.puncteexistente_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Denumire";
            this.columnHeader1.Width = 200;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Id";
            this.columnHeader2.Width = 0;
            // 
            // imagine
            // 
            this.imagine.BackColor = System.Drawing.Color.White;
            this.imagine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.imagine.Location = new System.Drawing.Point(248, 102);
            this.imagine.Name = "imagine";
            this.imagine.Size = new System.Drawing.Size(100, 100);
            this.imagine.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imagine.TabIndex = 3;
            this.imagine.TabStop = false;
            // 
            // xpButton1
            // 
            this.xpButton1.Location = new System.Drawing.Point(255, 6);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(86, 24);
            this.xpButton1.TabIndex = 4;
            this.xpButton1.Text = "Add";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // xpButton2
            // 
            this.xpButton2.Location = new System.Drawing.Point(255, 38);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(86, 24);
            this.xpButton2.TabIndex = 4;
            this.xpButton2.Text = "Edit";
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
            // 
            // xpButton3
            // 
            this.xpButton3.Location = new System.Drawing.Point(255, 70);
            this.xpButton3.Name = "xpButton3";
            this.xpButton3.Size = new System.Drawing.Size(86, 24);
            this.xpButton3.TabIndex = 4;
            this.xpButton3.Text = "Delete";
            this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
            // 
            // xpButton4
            // 
            this.xpButton4.Location = new System.Drawing.Point(255, 246);
            this.xpButton4.Name = "xpButton4";
            this.xpButton4.Size = new System.Drawing.Size(86, 24);
            this.xpButton4.TabIndex = 4;
            this.xpButton4.Text = "Close";
            this.xpButton4.Click += new System.EventHandler(this.xpButton4_Click);
            // 
            // Tipuri_puncte
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(360, 273);
            this.Controls.Add(this.xpButton1);
            this.Controls.Add(this.imagine);
            this.Controls.Add(this.puncteexistente);
            this.Controls.Add(this.xpComboBox1);
            this.Controls.Add(this.xpButton2);
            this.Controls.Add(this.xpButton3);
            this.Controls.Add(this.xpButton4);
            this.Name = "Tipuri_puncte";
            this.Text = "Point types";
            ((System.ComponentModel.ISupportInitialize)(this.imagine)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Replaces text only on an exact, whole match, and recurses depth-first through every
        /// nested control. A child is tested in the loop and again as the root of its own recursive
        /// call; the second test finds the new text and changes nothing unless oldt equals newt.
        /// </summary>
        public void ProcessControls(Control ctrl, String oldt, String newt)
        {
            if (ctrl.Text == oldt) ctrl.Text = newt;
            foreach (Control c in ctrl.Controls)
            {
                if (c.Text == oldt) c.Text = newt;
                // The type is matched by name rather than with an is-check, and the control is
                // then cast to MenuStrip so its items can be walked.
                if (c.GetType().ToString().ToLower().IndexOf("menustrip") > -1)
                {
                    SetToolStripItems(((MenuStrip)c).Items, oldt, newt);
                }
                if (c.GetType().ToString().ToLower().IndexOf("listview") > -1)
                {
                    foreach (ColumnHeader ch in ((ListView)c).Columns)
                    {
                        if (ch.Text == oldt) ch.Text = newt;
                    }
                }
                ProcessControls(c, oldt, newt);
            }
        }

        /// <summary>
        /// Recurses into submenus. Items that are not ToolStripMenuItem, such as separators, are
        /// skipped. Any exception stops the walk and is reported in a message box, so it does not
        /// reach the caller.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, String oldt, String newt)
        {
            try
            {
                foreach (Object item in dropDownItems)
                {
                    ToolStripMenuItem tsmenuItem = item as ToolStripMenuItem;
                    if (tsmenuItem != null)
                    {
                        if (tsmenuItem.Text == oldt) tsmenuItem.Text = newt;
                        if (tsmenuItem.HasDropDownItems)
                        {
                            this.SetToolStripItems(tsmenuItem.DropDownItems, oldt, newt);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// With tip 0, the language is read at startup and labels go from base text to that
        /// language. Any other tip switches directly from language oldL to newL, and nothing
        /// happens when the two are equal.
        /// </summary>
        internal void setlanguage(Int32 tip, String oldL, String newL)
        {
            if (tip == 0)
            {
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                    String strsr = null;
                    while ((strsr = sr.ReadLine()) != null)
                    {
                        // The length test needs at least one character after "Limbaj:". For
                        // example, "Limbaj: english" gives limbaj = "english" once spaces and tabs
                        // are trimmed.
                        if (strsr.IndexOf("Limbaj:") == 0 && strsr.Length > 8)
                        {
                            this.limbaj = strsr.Substring(7).Trim().Trim('\t');
                            if (limbaj != "romana")
                            {
                                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                                {
                                    StreamReader rs = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                                    String strrs = null;
                                    String[] mstrrs = null;
                                    while ((strrs = rs.ReadLine()) != null)
                                    {
                                        mstrrs = strrs.Split('\t');
                                        if (mstrrs.Length > 1 && mstrrs[1] == limbaj)
                                        {
                                            // The first field must be an integer, or Int32.Parse
                                            // throws. Only the first matching row counts.
                                            index_limbaj = Int32.Parse(mstrrs[0]);
                                            break;
                                        }
                                    }
                                    rs.Close();
                                }
                                // Missing or zero index, or no meniu.txt, leaves every label in
                                // its designer text.
                                if (index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                                {
                                    StreamReader rs = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                                    String strrs = null;
                                    String[] mstrrs = null;
                                    while ((strrs = rs.ReadLine()) != null)
                                    {
                                        mstrrs = strrs.Split('\t');

                                        // Each meniu.txt row maps one label across languages:
                                        // field 3 is matched against the current control text and
                                        // field index_limbaj + 3 replaces it. For example, index 2
                                        // swaps field 3 for field 5. Rows with fewer than
                                        // index_limbaj + 4 tab-separated fields are skipped.
                                        if (mstrrs.Length > index_limbaj + 3)
                                            ProcessControls(this, mstrrs[3], mstrrs[index_limbaj + 3]);
                                    }
                                    rs.Close();
                                }
                            }
                        }
                    }
                    sr.Close();
                }
            }
            else
            {
                if (oldL != newL)
                {
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                    {
                        StreamReader rs = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                        String strrs = null;
                        String[] mstrrs = null;
                        // -1 marks a language not found. Both must be found before meniu.txt is
                        // read.
                        Int32 oldind = -1, newind = -1;
                        while ((strrs = rs.ReadLine()) != null)
                        {
                            mstrrs = strrs.Split('\t');
                            // The else-if means a row naming oldL can never also set newind, and a
                            // later row with the same name overwrites the earlier index.
                            if (mstrrs.Length > 1 && mstrrs[1] == oldL)
                            {
                                oldind = Int32.Parse(mstrrs[0]);
                            }
                            else
                                if (mstrrs.Length > 1 && mstrrs[1] == newL)
                                {
                                    newind = Int32.Parse(mstrrs[0]);
                                }
                        }
                        rs.Close();
                        if (oldind >= 0 && newind >= 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                        {
                            StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                            String strsr = null;
                            String[] mstrsr = null;
                            while ((strsr = sr.ReadLine()) != null)
                            {
                                mstrsr = strsr.Split('\t');

                                // Rows too short for the larger of the two columns are skipped.
                                // For example, old index 0 and new index 2 need at least 6 fields,
                                // and field 3 is replaced by field 5.
                                if (mstrsr.Length > Math.Max(oldind, newind) + 3)
                                    ProcessControls(this, mstrsr[oldind + 3], mstrsr[newind + 3]);
                            }
                            sr.Close();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Maps the chosen item text to the list's View. An unknown text leaves the view unchanged.
        /// </summary>
        private void xpComboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (xpComboBox1.Text.Length > 0)
            {
                switch (xpComboBox1.Text)
                {
                    case "LargeIcon":
                        puncteexistente.View = System.Windows.Forms.View.LargeIcon;
                        break;
                    case "SmallIcon":
                        puncteexistente.View = System.Windows.Forms.View.SmallIcon;
                        break;
                    case "List":
                        puncteexistente.View = System.Windows.Forms.View.List;
                        break;
                    case "Details":
                        puncteexistente.View = System.Windows.Forms.View.Details;
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the add dialog modally, passing this form to its constructor. Any exception while
        /// creating or showing it is discarded without a message.
        /// </summary>
        private void xpButton1_Click(object sender, System.EventArgs e)
        {
            try
            {
                Add_tippunct ap = new Add_tippunct(this);
                ap.tipecran = "add";
                ap.Text = "Tip nou de punct";
                ap.ShowDialog(this);
            }
            catch { };
        }

        /// <summary>
        /// Loads the preview from image/GIF/&lt;code&gt;.gif under the current directory. For
        /// example, a code of A1 loads image/GIF/A1.gif. Nothing is cleared when the selection
        /// becomes empty.
        /// </summary>
        private void puncteexistente_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (puncteexistente.SelectedItems.Count > 0)
            {
                imagine.Image = Image.FromFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "GIF" + Path.DirectorySeparatorChar + puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[1].Text + ".gif");
            }
        }

      
        /// <summary>
        /// Prefills the edit dialog from the selected row, including its GIF loaded by the same
        /// path rule as the preview.
        /// </summary>
        private void xpButton2_Click(object sender, System.EventArgs e)
        {
            if (puncteexistente.SelectedItems.Count > 0)
            {
                Add_tippunct ap = new Add_tippunct(this);
                ap.tipecran = "edit";
                ap.Text = "Editare tip punct";
                // Built as name, a tab, then code, in the same layout that puncte_definite.txt
                // uses for each line.
                ap.fostadenumire = puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[0].Text + "\t" + puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[1].Text;
                ap.denumire.Text = puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[0].Text;
                ap.cod.Text = puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[1].Text;
                ap.imagine.Image = Image.FromFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "GIF" + Path.DirectorySeparatorChar + puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[1].Text + ".gif");
                ap.ShowDialog(this);
            }
            else
            {
                MessageBox.Show("Nu ati selectat nici un tip de punct pentru a fi editat!");
            }
        }
        /// <summary>
        /// Deletion is refused while any point in the owner's listView1 has this type name in
        /// column 8. Otherwise the type is removed from the owner's lists, then from this list, and
        /// the file is rewritten.
        /// </summary>
        private void xpButton3_Click(object sender, System.EventArgs e)
        {
            if (puncteexistente.SelectedItems.Count > 0)
            {
                for (Int32 i = 0; i < parinte.listView1.Items.Count; i++)
                {
                    if (parinte.listView1.Items[i].SubItems[8].Text == puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[0].Text)
                    {
                        MessageBox.Show("Mai exista inca puncte de acest tip. Nu puteti sterge acest tip de punct cat timp mai exista puncte de acest tip!");
                        return;
                    }
                }
                // Only the first tippunct entry whose text equals the name is removed.
                for (Int32 i = 0; i < parinte.tippunct.Items.Count; i++)
                {
                    if (parinte.tippunct.Items[i].ToString() == puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[0].Text)
                    {
                        parinte.tippunct.Items.RemoveAt(i);
                        break;
                    }
                }
                // lst_tip rows must match on both name and code, and only the first match is
                // removed.
                for (Int32 i = 0; i < parinte.lst_tip.Items.Count; i++)
                {
                    if (parinte.lst_tip.Items[i].SubItems[0].Text == puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[0].Text && parinte.lst_tip.Items[i].SubItems[1].Text == puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[1].Text)
                    {
                        parinte.lst_tip.Items.RemoveAt(i);
                        break;
                    }
                }
                // The row is removed before the file is written, so the rewritten file holds only
                // the types that remain.
                puncteexistente.Items.RemoveAt(puncteexistente.SelectedIndices[0]);
                // CreateText replaces the whole file. Each remaining row is written as name, a
                // tab, then code.
                StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "puncte_definite.txt");
                try
                {
                    for (Int32 i = 0; i < puncteexistente.Items.Count; i++)
                    {
                        sw.WriteLine(puncteexistente.Items[i].SubItems[0].Text + "\t" + puncteexistente.Items[i].SubItems[1].Text);
                        sw.Flush();
                    }

                }
                finally
                {
                    if (sw != null) ((IDisposable)sw).Dispose();
                }

            }
            else
            {
                MessageBox.Show("Nu ati selectat nici un tip punct pentru a fi sters!");
            }
        }

        /// <summary>
        /// Closes the dialog without saving anything further. Deletes have already rewritten the
        /// file.
        /// </summary>
        private void xpButton4_Click(object sender, System.EventArgs e)
        {
            this.Close();            
        }
	}
}
