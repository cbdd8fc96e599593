/*
 * Dialog that either adds a new property row or edits an existing one in the owning form's props
 * list view, renames the matching member P1 to P10 of that form's own parinte, and then rewrites
 * proprietati.txt from the whole list. The enabled state of cbx_cod chooses the mode: enabled
 * means add, disabled means edit the row whose code equals cbx_cod. At construction it translates
 * its own control texts through setlanguage, which reads three tab-separated files under config
 * and hands each old/new text pair to ProcessControls. For the "Stoc" type, extra details are kept
 * in the hidden detalii box, and stoc_Click parses them into a stoc dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Joaqs.UI;
using System.IO;

using Microsoft.Win32;
using MySQLDriverCS;

namespace SELNODEX
{
    /// <summary>
    /// Form for adding or editing a property.
    /// </summary>
    public class adedprop : System.Windows.Forms.Form
    {
        /// <summary>
        /// Its Enabled flag selects add mode (enabled) or edit mode (disabled) in xpButton1_Click.
        /// In edit mode its text is the key used to find the row to update.
        /// </summary>
        internal Joaqs.UI.XpComboBox cbx_cod;
        internal Joaqs.UI.InputTextBox txt_name;
        internal Joaqs.UI.XpComboBox cbx_type;
        private Joaqs.UI.XpButton xpButton1;
        private Joaqs.UI.XpButton xpButton2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private Joaqs.UI.XpButton stoc;
        /// <summary>
        /// Hidden holder for stock details in the form "name,value;name,value". It is read only
        /// when the type is "Stoc" and is parsed back into pairs by stoc_Click.
        /// </summary>
        internal System.Windows.Forms.TextBox detalii;
        /// <summary>
        /// Language name taken from the "Limbaj:" line of setari_curente.txt. If it stays "romana",
        /// no translation is attempted at startup.
        /// </summary>
        internal string limbaj = "romana";
        /// <summary>
        /// Index looked up in limbaje.txt for limbaj. It stays 0 when the language is not found,
        /// and 0 also disables translation at startup.
        /// </summary>
        internal int index_limbaj = 0;

        //Parintele formularului
        proprietati parinte = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The parent is stored before anything else because the Save handler dereferences it.
        /// setlanguage runs after InitializeComponent because it rewrites texts of controls that
        /// must already exist.
        /// </summary>
        public adedprop(proprietati parinte)
        {
            this.parinte = parinte;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Mode 0 reads the language from the config files, so the two name arguments are
            // ignored.
            setlanguage(0, "", "");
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
            this.cbx_cod = new Joaqs.UI.XpComboBox();
            this.txt_name = new Joaqs.UI.InputTextBox();
            this.cbx_type = new Joaqs.UI.XpComboBox();
            this.xpButton1 = new Joaqs.UI.XpButton();
            this.xpButton2 = new Joaqs.UI.XpButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.stoc = new Joaqs.UI.XpButton();
            this.detalii = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // cbx_cod
            // 
            this.cbx_cod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbx_cod.Location = new System.Drawing.Point(79, 4);
            this.cbx_cod.Name = "cbx_cod";
            this.cbx_cod.Size = new System.Drawing.Size(136, 21);
            this.cbx_cod.TabIndex = 0;
            // 
            // txt_name
            // 
            this.txt_name.Location = new System.Drawing.Point(79, 32);
            this.txt_name.Name = "txt_name";
            this.txt_name.Size = new System.Drawing.Size(136, 20);
            this.txt_name.TabIndex = 1;
            // 
            // cbx_type
            // 
            this.cbx_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbx_type.Items.AddRange(new object[] {
            "Number",
            "Text",
            "Stoc"});
            this.cbx_type.Location = new System.Drawing.Point(79, 58);
            this.cbx_type.Name = "cbx_type";
            this.cbx_type.Size = new System.Drawing.Size(136, 21);
            this.cbx_type.TabIndex = 0;
            this.cbx_type.SelectedIndexChanged += new System.EventHandler(this.cbx_type_SelectedIndexChanged);
            // 
            // xpButton1
            // 
            this.xpButton1.Location = new System.Drawing.Point(27, 84);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(83, 22);
            this.xpButton1.TabIndex = 2;
            this.xpButton1.Text = "Save";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // xpButton2
            // 
            this.xpButton2.Location = new System.Drawing.Point(109, 84);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(83, 22);
            this.xpButton2.TabIndex = 2;
            this.xpButton2.Text = "Cancel";
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(2, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 14);
            this.label1.TabIndex = 3;
            this.label1.Text = "Code";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(2, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 14);
            this.label2.TabIndex = 3;
            this.label2.Text = "Name";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(2, 62);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 14);
            this.label3.TabIndex = 3;
            this.label3.Text = "Type";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // stoc
            // 
            this.stoc.Location = new System.Drawing.Point(175, 58);
            this.stoc.Name = "stoc";
            this.stoc.Size = new System.Drawing.Size(40, 22);
            this.stoc.TabIndex = 4;
            this.stoc.Text = "Detalii";
            this.stoc.Click += new System.EventHandler(this.stoc_Click);
            // 
            // detalii
            // 
            this.detalii.Location = new System.Drawing.Point(193, 86);
            this.detalii.Name = "detalii";
            this.detalii.Size = new System.Drawing.Size(20, 20);
            this.detalii.TabIndex = 5;
            this.detalii.Visible = false;
            // 
            // adedprop
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(218, 109);
            this.Controls.Add(this.detalii);
            this.Controls.Add(this.cbx_type);
            this.Controls.Add(this.stoc);
            this.Controls.Add(this.txt_name);
            this.Controls.Add(this.cbx_cod);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.xpButton1);
            this.Controls.Add(this.xpButton2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Name = "adedprop";
            this.Text = "Add attribute";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Replaces every text exactly equal to oldt with newt, case-sensitive. It covers ctrl
        /// itself, every nested child control, menu strip items at any depth and list view column
        /// headers. Because each child is visited both in this loop and by its own recursive call,
        /// a text is compared twice, which has no further effect once it has been replaced.
        /// </summary>
        public void ProcessControls(Control ctrl, string oldt, string newt)
        {
            if (ctrl.Text == oldt)
            {
                ctrl.Text = newt;
            }

            foreach (Control c in ctrl.Controls)
            {
                if (c.Text == oldt)
                {
                    c.Text = newt;
                }

                // The control kind is detected by its full type name in lower case, for example
                // "system.windows.forms.menustrip". A derived class whose name lacks that text
                // gets no menu handling.
                if (c.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
                {
                    SetToolStripItems(((MenuStrip)c).Items, oldt, newt);
                }

                if (c.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                {
                    foreach (ColumnHeader ch in ((ListView)c).Columns)
                    {
                        if (ch.Text == oldt)
                        {
                            ch.Text = newt;
                        }
                    }
                }

                ProcessControls(c, oldt, newt);
            }
        }

        /// <summary>
        /// Walks a tool strip collection and renames only ToolStripMenuItem entries, descending
        /// into their drop-downs. Separators and other item types are skipped. Any exception is
        /// shown in a message box instead of being passed to the caller.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
        {
            try
            {
                ToolStripMenuItem mnuItem;
                foreach (object item in dropDownItems)
                {

                    mnuItem = item as ToolStripMenuItem;

                    if (mnuItem != null)
                    {
                        if (mnuItem.Text == oldt)
                        {
                            mnuItem.Text = newt;
                        }

                        if (mnuItem.HasDropDownItems)
                        {
                            SetToolStripItems(mnuItem.DropDownItems, oldt, newt);
                        }
                    }

                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// tip 0 applies the language saved in the settings file, starting from the column-3 texts.
        /// Any other tip switches the texts from the language named oldL to the one named newL.
        /// </summary>
        internal void setlanguage(int tip, string oldL, string newL)
        {
            if (tip == 0)
            {
                // All config paths are built from the current working directory, so they depend on
                // where the program was started.
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    StreamReader SR1 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                    String q;
                    while ((q = SR1.ReadLine()) != null)
                    {
                        // The line must start with "Limbaj:" and be longer than 8 characters. For
                        // "Limbaj: english", Substring(7) gives " english", which trims to
                        // "english". "Limbaj:x" (8 chars) is ignored.
                        if ((q.IndexOf("Limbaj:") == 0) && (q.Length > 8))
                        {
                            limbaj = q.Substring(7).Trim().Trim('\t');
                            if (limbaj != "romana")
                            {
                                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                                {
                                    StreamReader SR2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                                    String q2;
                                    String[] w2 = null;
                                    while ((q2 = SR2.ReadLine()) != null)
                                    {
                                        w2 = q2.Split('\t');
                                        // limbaje.txt lines have the form index<TAB>name. The
                                        // first line whose name matches wins, and int.Parse throws
                                        // if the index field is not numeric.
                                        if ((w2.Length > 1) && (w2[1] == limbaj))
                                        {
                                            index_limbaj = int.Parse(w2[0]);
                                            break;
                                        }
                                    }
                                    SR2.Close();
                                }
                                // An index of 0 skips translation here, whether the language was
                                // missing from limbaje.txt or explicitly mapped to 0.
                                if ((index_limbaj > 0) && (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt") == true))
                                {
                                    StreamReader SR3 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                                    String q3;
                                    String[] w3 = null;
                                    while ((q3 = SR3.ReadLine()) != null)
                                    {
                                        w3 = q3.Split('\t');
                                        // meniu.txt columns from index 3 onward hold one text per
                                        // language. With index_limbaj 2, column 3 is replaced by
                                        // column 5. A line with too few tab-separated fields
                                        // is skipped.
                                        if (w3.Length>index_limbaj+3)
                                            ProcessControls(this, w3[3], w3[index_limbaj + 3]);
                                    }
                                    SR3.Close();
                                }
                            }
                        }
                    }
                    SR1.Close();
                }
            }
            else
            {
                // Identical names mean nothing to change, so no file is read.
                if (oldL != newL)
                {
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                    {
                        StreamReader SR2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                        String q2;
                        String[] w2 = null;
                        // -1 marks "not found". Unlike startup, index 0 is valid here.
                        int index_oldL = -1, index_newL = -1;
                        while ((q2 = SR2.ReadLine()) != null)
                        {
                            w2 = q2.Split('\t');
                            // Because of the else-if, a line matching oldL is never also tested
                            // against newL. No break is used, so the last matching line for each
                            // name wins.
                            if ((w2.Length > 1) && (w2[1] == oldL))
                            {
                                index_oldL = int.Parse(w2[0]);
                            }
                            else
                                if ((w2.Length > 1) && (w2[1] == newL))
                            {
                                index_newL = int.Parse(w2[0]);
                            }
                        }
                        SR2.Close();
                        // Both languages must be found, otherwise no text changes.
                        if ((index_oldL >= 0) && (index_newL >= 0) && (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt") == true))
                        {
                            StreamReader SR3 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                            String q3;
                            String[] w3 = null;
                            while ((q3 = SR3.ReadLine()) != null)
                            {
                                w3 = q3.Split('\t');
                                // Example: with old index 0 and new index 2, a line needs at least
                                // 6 fields, and column 3 text is replaced by column 5 text.
                                if (w3.Length>Math.Max(index_oldL,index_newL)+3)
                                    ProcessControls(this, w3[index_oldL + 3], w3[index_newL + 3]);
                            }
                            SR3.Close();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Save handler. Any failed check returns before proprietati.txt is written. A successful
        /// add or edit closes the form and then rewrites the file.
        /// </summary>
        private void xpButton1_Click(object sender, System.EventArgs e)
        {

            string type = this.cbx_type.Text;
            if (this.cbx_cod.Enabled == true)
            {
                // A code shorter than 2 characters counts as "nothing chosen". "P1" is the
                // shortest code handled below.
                if (this.cbx_cod.Text.Length < 2)
                {
                    MessageBox.Show("Nu ati ales nici o proprietate spre a fi adaugata!");
                    return;
                }
                this.txt_name.Text = this.txt_name.Text.Trim();
                if (this.txt_name.Text.Length < 1)
                {
                    MessageBox.Show("Nu ati ales nici o denumire pentru aceasta proprietate!");
                    return;
                }
                // Every item in the type list ("Number", "Text", "Stoc") passes this length check,
                // so it only rejects an empty selection.
                if (this.cbx_type.Text.Length < 2)
                {
                    MessageBox.Show("Nu ati ales tipul proprietatii!");
                    return;
                }
                // The details are embedded in the stored type. For example, detalii "a,1;b,2"
                // gives "Stoc(a,1;b,2)".
                if (cbx_type.Text == "Stoc")
                {
                    type = "Stoc(" + detalii.Text + ")";
                }


                // The new row holds code, name and type, in the column order that the file writer
                // below relies on. This form does not check for an existing row with the same
                // code.
                this.parinte.props.Items.Add(new ListViewItem(new string[] { this.cbx_cod.Text, this.txt_name.Text, type }));

                // Only codes P1 to P10 update the parent's parinte. Each gets the new name and a
                // width of 60, and other codes change only the list.
                switch (this.cbx_cod.Text)
                {
                    case "P1":
                        this.parinte.parinte.P1.Text = this.txt_name.Text;
                        this.parinte.parinte.P1.Width = 60;
                        break;
                    case "P2":
                        this.parinte.parinte.P2.Text = this.txt_name.Text;
                        this.parinte.parinte.P2.Width = 60;
                        break;
                    case "P3":
                        this.parinte.parinte.P3.Text = this.txt_name.Text;
                        this.parinte.parinte.P3.Width = 60;
                        break;
                    case "P4":
                        this.parinte.parinte.P4.Text = this.txt_name.Text;
                        this.parinte.parinte.P4.Width = 60;
                        break;
                    case "P5":
                        this.parinte.parinte.P5.Text = this.txt_name.Text;
                        this.parinte.parinte.P5.Width = 60;
                        break;
                    case "P6":
                        this.parinte.parinte.P6.Text = this.txt_name.Text;
                        this.parinte.parinte.P6.Width = 60;
                        break;
                    case "P7":
                        this.parinte.parinte.P7.Text = this.txt_name.Text;
                        this.parinte.parinte.P7.Width = 60;
                        break;
                    case "P8":
                        this.parinte.parinte.P8.Text = this.txt_name.Text;
                        this.parinte.parinte.P8.Width = 60;
                        break;
                    case "P9":
                        this.parinte.parinte.P9.Text = this.txt_name.Text;
                        this.parinte.parinte.P9.Width = 60;
                        break;
                    case "P10":
                        this.parinte.parinte.P10.Text = this.txt_name.Text;
                        this.parinte.parinte.P10.Width = 60;
                        break;
                }
                // Close does not leave the method, so execution continues to the file rewrite
                // below.
                this.Close();
            }
            else
            {
                // Edit mode does not validate the code. Whatever cbx_cod holds is used as the
                // lookup key.
                this.txt_name.Text = this.txt_name.Text.Trim();
                if (this.txt_name.Text.Length < 1)
                {
                    MessageBox.Show("Nu ati ales nici o denumire pentru aceasta proprietate!");
                    return;
                }
                if (this.cbx_type.Text.Length < 2)
                {
                    MessageBox.Show("Nu ati ales tipul proprietatii!");
                    return;
                }
                if (cbx_type.Text == "Stoc")
                {
                    type = "Stoc(" + detalii.Text + ")";
                }
                int i;
                // There is no break, so every row with the matching code is updated. If no row
                // matches, only the file is rewritten. Widths are left unchanged in edit mode.
                for (i = 0; i < this.parinte.props.Items.Count; i++)
                {
                    if (this.parinte.props.Items[i].SubItems[0].Text == this.cbx_cod.Text)
                    {
                        this.parinte.props.Items[i].SubItems[1].Text = this.txt_name.Text;
                        this.parinte.props.Items[i].SubItems[2].Text = type;
                        switch (this.cbx_cod.Text)
                        {
                            case "P1":
                                this.parinte.parinte.P1.Text = this.txt_name.Text;
                                break;
                            case "P2":
                                this.parinte.parinte.P2.Text = this.txt_name.Text;
                                break;
                            case "P3":
                                this.parinte.parinte.P3.Text = this.txt_name.Text;
                                break;
                            case "P4":
                                this.parinte.parinte.P4.Text = this.txt_name.Text;
                                break;
                            case "P5":
                                this.parinte.parinte.P5.Text = this.txt_name.Text;
                                break;
                            case "P6":
                                this.parinte.parinte.P6.Text = this.txt_name.Text;
                                break;
                            case "P7":
                                this.parinte.parinte.P7.Text = this.txt_name.Text;
                                break;
                            case "P8":
                                this.parinte.parinte.P8.Text = this.txt_name.Text;
                                break;
                            case "P9":
                                this.parinte.parinte.P9.Text = this.txt_name.Text;
                                break;
                            case "P10":
                                this.parinte.parinte.P10.Text = this.txt_name.Text;
                                break;
                        }
                    }
                }
                this.Close();
            }

            //actualizarea fisierului props
            StreamWriter writer = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "proprietati.txt");
            try
            {
                for (int i = 0; i < this.parinte.props.Items.Count; i++)
                {
                    writer.WriteLine(this.parinte.props.Items[i].SubItems[0].Text +
                    "\t" + this.parinte.props.Items[i].SubItems[1].Text +
                    "\t" + this.parinte.props.Items[i].SubItems[2].Text);
                    // Flushing after each line pushes rows to disk as they are written, not only
                    // at dispose.
                    writer.Flush();
                }
            }
            finally
            {
                if (writer != null)
                    writer.Dispose();
            }
        }

        /// <summary>
        /// "Stoc" narrows the combo from 136 to 94 pixels. Starting at x=79, it then ends at 173,
        /// just left of the Detalii button at x=175. At full width it ends at 215 and overlaps the
        /// button.
        /// </summary>
        private void cbx_type_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.cbx_type.Text == "Stoc")
            {
                this.cbx_type.Size = new System.Drawing.Size(94, 21);
            }
            else
            {
                this.cbx_type.Size = new System.Drawing.Size(136, 21);
            }
        }

        /// <summary>
        /// Opens the stoc dialog modally, pre-filled from detalii. The text is split on ';', and
        /// each non-empty piece is kept only if splitting on ',' gives exactly two parts. For
        /// example, "a,1;b;c,2,3" adds only the row (a, 1).
        /// </summary>
        private void stoc_Click(object sender, System.EventArgs e)
        {
            stoc _stoc = new stoc(this);
            if (detalii.Text.Length > 0)
            {
                string[] splits=detalii.Text.Split(';');
                for (int i=0; i<splits.Length; i++)
                    if (splits[i].Length > 0)
                    {
                        string[] inters = splits[i].Split(',');
                        if (inters.Length == 2)
                        {
                            _stoc.obiecte.Items.Add(new ListViewItem(new string[] { inters[0], inters[1] }));
                        }
                    }
            }
            _stoc.ShowDialog();
        }

        /// <summary>
        /// Cancel closes the dialog without touching the list or proprietati.txt.
        /// </summary>
        private void xpButton2_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
