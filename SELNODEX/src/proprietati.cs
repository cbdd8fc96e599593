/*
 * A Windows Forms dialog that manages up to ten custom properties, coded P1 to P10, in a ListView
 * with number, name and type columns, and offers Add, Edit and Del buttons. It keeps a reference
 * to the parent geofpuncte form, and a deletion hides the matching column on that form and clears
 * its data. When the form is built, it translates its own texts. It reads the chosen language from
 * config files under the current directory and replaces control, menu and column texts with those
 * from a tab-separated table. Deleting a property rewrites clienti.txt from the parent's list and
 * proprietati.txt from this form's list.
 */
namespace SELNODEX
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using Joaqs.UI;
    using System.IO;

	/// <summary>
	/// Summary description for proprietati.
	/// </summary>
	public class proprietati : System.Windows.Forms.Form
	{

        #region Controale

        /// <summary>
        /// Each row holds the code (for example "P3") as item text, then the name, then the type,
        /// where a stock type is written as "Stoc(details)".
        /// </summary>
        internal System.Windows.Forms.ListView props;
        /// <summary>
        /// Language name read from setari_curente.txt. The default "romana" means the designer
        /// texts are kept as they are.
        /// </summary>
        internal string limbaj = "romana";
        /// <summary>
        /// Language index from limbaje.txt. It stays 0 when the language is romana or is not
        /// listed, and 0 stops the translation pass in setlanguage.
        /// </summary>
        internal int index_limbaj = 0;
        XpButton xpButton1;
        /// <summary>
        /// Parent form whose P1 to P10 column headers and listView1 rows are changed when a
        /// property is deleted.
        /// </summary>
        internal geofpuncte parinte = null;
        ColumnHeader columnHeader1;
        ColumnHeader columnHeader2;
        ColumnHeader columnHeader3;
        XpButton xpButton2;
        XpButton xpButton3;
        private System.ComponentModel.Container components = null;

		#endregion

        /// <summary>
        /// InitializeComponent must run before setlanguage, because the translation walks the
        /// controls it creates. A mode of 0 ignores the two language arguments.
        /// </summary>
        public proprietati(geofpuncte parinte)
        {
            InitializeComponent();
            this.parinte = parinte;
            setlanguage(0,"","");
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose call releases the component container. Finalizer calls skip
			// it and go straight to the base class.
			if( disposing )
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
            this.props = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.xpButton1 = new Joaqs.UI.XpButton();
            this.xpButton2 = new Joaqs.UI.XpButton();
            this.xpButton3 = new Joaqs.UI.XpButton();
            this.SuspendLayout();
            // 
            // props
            // 
            this.props.BackColor = System.Drawing.Color.PapayaWhip;
            this.props.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.props.FullRowSelect = true;
            this.props.GridLines = true;
            this.props.Location = new System.Drawing.Point(0, 16);
            this.props.MultiSelect = false;
            this.props.Name = "props";
            this.props.Size = new System.Drawing.Size(214, 182);
            this.props.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.props.TabIndex = 0;
            this.props.UseCompatibleStateImageBehavior = false;
            this.props.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Nr.";
            this.columnHeader1.Width = 30;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Name";
            this.columnHeader2.Width = 120;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Type";
            // 
            // xpButton1
            // 
            this.xpButton1.Location = new System.Drawing.Point(216, 34);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(77, 22);
            this.xpButton1.TabIndex = 1;
            this.xpButton1.Text = "Add";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // xpButton2
            // 
            this.xpButton2.Location = new System.Drawing.Point(216, 58);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(77, 22);
            this.xpButton2.TabIndex = 1;
            this.xpButton2.Text = "Edit";
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
            // 
            // xpButton3
            // 
            this.xpButton3.Location = new System.Drawing.Point(216, 82);
            this.xpButton3.Name = "xpButton3";
            this.xpButton3.Size = new System.Drawing.Size(77, 22);
            this.xpButton3.TabIndex = 1;
            this.xpButton3.Text = "Del";
            this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
            // 
            // proprietati
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(295, 199);
            this.Controls.Add(this.xpButton1);
            this.Controls.Add(this.props);
            this.Controls.Add(this.xpButton2);
            this.Controls.Add(this.xpButton3);
            this.Name = "proprietati";
            this.Text = "Properties";
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Replaces the text of every control equal to oldt with newt, depth first through the
        /// whole control tree. Matching is exact and case sensitive, so "Add" does not match "add
        /// ". It also descends into menu strip items and list view column headers, because those
        /// texts are not child controls.
        /// </summary>
        public void ProcessControls(System.Windows.Forms.Control ctrl, string oldt, string newt)
        {
            if (ctrl.Text == oldt) ctrl.Text = newt;
            foreach (System.Windows.Forms.Control ctl in ctrl.Controls)
            {
                if (ctl.Text == oldt) ctl.Text = newt;
                // The kind of control is found from the lowercased full type name. For example,
                // System.Windows.Forms.ListView becomes "system.windows.forms.listview", which
                // contains "listview".
                if (ctl.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
                    SetToolStripItems(((MenuStrip)ctl).Items, oldt, newt);
                if (ctl.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                    foreach (ColumnHeader sb in ((ListView)ctl).Columns)
                        if (sb.Text == oldt) sb.Text = newt;
                ProcessControls(ctl, oldt, newt);
            }
        }
        /// <summary>
        /// Walks a menu item collection recursively and renames each ToolStripMenuItem whose text
        /// equals oldt. Other item kinds, such as separators, are skipped along with any items
        /// beneath them.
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
                        if (menuItem.Text == oldt) menuItem.Text = newt;
                        if (menuItem.HasDropDownItems)
                        { //if the current menu item has dropdown menu iteem then add those as well.
                            SetToolStripItems(menuItem.DropDownItems, oldt, newt); //recurssion call itself until it find all the menu items.
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An error is shown to the user and not rethrown, so ProcessControls carries on
                // with the remaining controls.
                MessageBox.Show(e.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Mode 0 translates from the base texts into the language in the settings file. Any other
        /// mode translates from language oldL into newL. Both modes look files up under config in
        /// the working directory, not the executable's folder, and do nothing when a file is
        /// absent.
        /// </summary>
        internal void setlanguage(int tip, string oldL, string newL)
        {
            if (tip == 0)
            {
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    //Studiaza ce limba este blocata
                    StreamReader SR;
                    string S;
                    SR = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                    while ((S = SR.ReadLine()) != null)
                    {
                        // A line counts only if it starts with "Limbaj:" and is longer than 8
                        // characters. For example, "Limbaj:\tenglish" gives Substring(7) =
                        // "\tenglish", which trims to "english". Every such line in the file is
                        // handled, not just the first.
                        if (S.IndexOf("Limbaj:") == 0 && S.Length > 8)
                        {
                            limbaj = S.Substring(7).Trim().Trim('\t');
                            if (limbaj != "romana")
                            {
                                //aici studiaza codul limbii
                                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                                {
                                    StreamReader SR1;
                                    string S1; string[] l;
                                    SR1 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                                    while ((S1 = SR1.ReadLine()) != null)
                                    {
                                        // Each line of limbaje.txt is expected to hold
                                        // "index<TAB>name". The first line whose name matches
                                        // wins, and int.Parse throws if the index column is not
                                        // numeric.
                                        l = S1.Split('\t');
                                        if (l.Length > 1 && l[1] == limbaj)
                                        {
                                            index_limbaj = int.Parse(l[0]);
                                            break;
                                        }
                                    }
                                    // If no line matched, index_limbaj stays at its earlier value
                                    // (0 at first), and a 0 skips the replacement pass below.
                                    SR1.Close();
                                }
                                //apoi trece la modifiarea campurilor
                                if (index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                                {
                                    StreamReader SR1;
                                    string S1; string[] l;
                                    SR1 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                                    while ((S1 = SR1.ReadLine()) != null)
                                    {
                                        l = S1.Split('\t');
                                        // The column at index 3 of meniu.txt holds the text
                                        // currently on the controls, and column index_limbaj + 3
                                        // holds the translation. For example, index_limbaj 2 reads
                                        // column 5. A line with too few columns is skipped.
                                        if (l.Length>index_limbaj+3)
                                            ProcessControls(this, l[3], l[index_limbaj + 3]);
                                    }
                                    SR1.Close();
                                }


                            }
                        }
                    }
                    // The settings reader is closed only after the whole file, including any
                    // translation passes, has been processed.
                    SR.Close();
                }
            }
            else
            {
                // The same language on both sides needs no replacement, so the whole block is
                // skipped.
                if (oldL != newL)
                {
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                    {
                        StreamReader SR1;
                        string S1; string[] l;
                        SR1 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                        // The value -1 marks a language not found. Unlike mode 0, the loop does
                        // not break, so the last matching line wins for each name.
                        int new_index = -1;
                        int old_index = -1;
                        while ((S1 = SR1.ReadLine()) != null)
                        {
                            l = S1.Split('\t');
                            // The else-if means one line can set only one of the two indexes. This
                            // is enough because oldL and newL are known to differ here.
                            if (l.Length > 1 && l[1] == oldL)
                            {
                                old_index = int.Parse(l[0]);
                            }
                            else if (l.Length > 1 && l[1] == newL)
                            {
                                new_index = int.Parse(l[0]);
                            }
                        }
                        SR1.Close();
                        // Index 0 is accepted here (>= 0), unlike the > 0 test in mode 0. Language
                        // index 0 maps to column 3, the base-text column.
                        if (old_index >= 0 && new_index >= 0 &&
                            File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                        {
                            StreamReader SR;
                            string S; string[] l1;
                            SR = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                            while ((S = SR.ReadLine()) != null)
                            {
                                l1 = S.Split('\t');
                                // For example, with old_index 1 and new_index 2, a line needs at
                                // least 6 columns, and l1[4] is replaced by l1[5] throughout the
                                // form.
                                if (l1.Length>Math.Max(old_index,new_index)+3)
                                    ProcessControls(this, l1[old_index + 3], l1[new_index + 3]);
                            }
                            SR.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a property only while fewer than ten exist. It collects the codes P1 to P10 that no
        /// row uses yet and offers them in an adedprop dialog owned by this form.
        /// </summary>
        private void xpButton1_Click(object sender, System.EventArgs e)
        {
            if (props.Items.Count==10)
            {
                MessageBox.Show("Nu mai exista nici o proprietate nedefinita inca");
                return;
            }
            else
            {
                adedprop zz = new adedprop(this);
                for (int inx = 1; inx < 11; inx++)
                {
                    bool bln = true;
                    for (int inx1 = 0; inx1 < props.Items.Count; inx1++)
                    {
                        // The first subitem is the item text, so this compares the row's code
                        // exactly; "P1" does not match "P10".
                        if (props.Items[inx1].SubItems[0].Text == "P" + inx.ToString())
                        {
                            bln = false;
                            break;
                        }
                    }
                    if (bln) zz.cbx_cod.Items.Add("P" + inx.ToString());
                }
                // Index 0 always exists here. With at most 9 rows there are at most 9 codes in
                // use, so at least one of the ten codes is free.
                zz.cbx_cod.SelectedIndex = 0;
                zz.txt_name.Text = "";
                zz.cbx_type.SelectedIndex = 0;
                zz.ShowDialog();
            }
        }

        /// <summary>
        /// Opens adedprop for the first selected row. The code is locked as the only, disabled
        /// choice, so only the name and type can change.
        /// </summary>
        private void xpButton2_Click(object sender, System.EventArgs e)
        {
            if (props.SelectedItems.Count < 1)
            {
                MessageBox.Show("Nu ati selectat nici o proprietate spre a fi editata"); return;
            }
            else
            {
                adedprop zz = new adedprop(this);
                zz.cbx_cod.Items.Add(props.Items[props.SelectedIndices[0]].SubItems[0].Text);
                zz.cbx_cod.SelectedIndex = 0;
                zz.cbx_cod.Enabled = false;
                zz.txt_name.Text = props.Items[props.SelectedIndices[0]].SubItems[1].Text;
                // A type such as "Stoc(12)" has "(" at 4 and ")" at 7, so Substring(5, 7 - 5) puts
                // "12" into detalii. "Stoc()" has ")" at 5, which fails the > 5 test, so detalii
                // is left as it was.
                if (props.Items[props.SelectedIndices[0]].SubItems[2].Text.IndexOf("Stoc(") == 0)
                {
                    zz.cbx_type.Text = "Stoc";
                    if (props.Items[props.SelectedIndices[0]].SubItems[2].Text.IndexOf("(") == 4 &&
                        props.Items[props.SelectedIndices[0]].SubItems[2].Text.IndexOf(")") > 5)
                    {
                        zz.detalii.Text = props.Items[props.SelectedIndices[0]].SubItems[2].Text.Substring(5, props.Items[props.SelectedIndices[0]].SubItems[2].Text.IndexOf(")") - 5);
                    }
                }
                else
                {
                    zz.cbx_type.Text = props.Items[props.SelectedIndices[0]].SubItems[2].Text;
                }
                zz.ShowDialog();
            }

        }

        /// <summary>
        /// After a Yes confirmation, clears the property everywhere it appears. The parent column
        /// Pn gets its default text back and width 0, which hides it. Then subitem 10 + n is
        /// blanked in every parent row, and both text files are saved again.
        /// </summary>
        private void xpButton3_Click(object sender, System.EventArgs e)
        {
            if (props.SelectedItems.Count < 1)
            {
                MessageBox.Show("Nu ati selectat nici o proprietate spre a fi stearsa"); return;
            }
            else
            {
                if (MessageBox.Show("Vreti intr-adevar sa stergeti proprietatea selectata?", "My Application", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
                //proprietatea selectata va fi stearsa si in celelalte subferestre
                int inx;
                // Code Pn maps to header Pn and subitem index 10 + n; for example, P4 clears
                // subitem 14. A code outside P1 to P10 changes nothing on the parent, but the
                // files are still rewritten and the row is still removed.
                switch (props.Items[props.SelectedIndices[0]].SubItems[0].Text)
                {
                    case "P1":
                        parinte.P1.Text = "P1";
                        parinte.P1.Width = 0;
                        for (inx = 0; inx < parinte.listView1.Items.Count; inx++)
                            parinte.listView1.Items[inx].SubItems[11].Text = "";
                        break;
                    case "P2":
                        parinte.P2.Text = "P2";
                        parinte.P2.Width = 0;
                        for (inx = 0; inx < parinte.listView1.Items.Count; inx++)
                            parinte.listView1.Items[inx].SubItems[12].Text = "";
                        break;
                    case "P3":
                        parinte.P3.Text = "P3";
                        parinte.P3.Width = 0;
                        for (inx = 0; inx < parinte.listView1.Items.Count; inx++)
                            parinte.listView1.Items[inx].SubItems[13].Text = "";
                        break;
                    case "P4":
                        parinte.P4.Text = "P4";
                        parinte.P4.Width = 0;
                        for (inx = 0; inx < parinte.listView1.Items.Count; inx++)
                            parinte.listView1.Items[inx].SubItems[14].Text = "";
                        break;
                    case "P5":
                        parinte.P5.Text = "P5";
                        parinte.P5.Width = 0;
                        for (inx = 0; inx < parinte.listView1.Items.Count; inx++)
                            parinte.listView1.Items[inx].SubItems[15].Text = "";
                        break;
                    case "P6":
                        parinte.P6.Text = "P6";
                        parinte.P6.Width = 0;
                        for (inx = 0; inx < parinte.listView1.Items.Count; inx++)
                            parinte.listView1.Items[inx].SubItems[16].Text = "";
                        break;
                    case "P7":
                        parinte.P7.Text = "P7";
                        parinte.P7.Width = 0;
                        for (inx = 0; inx < parinte.listView1.Items.Count; inx++)
                            parinte.listView1.Items[inx].SubItems[17].Text = "";
                        break;
                    case "P8":
                        parinte.P8.Text = "P8";
                        parinte.P8.Width = 0;
                        for (inx = 0; inx < parinte.listView1.Items.Count; inx++)
                            parinte.listView1.Items[inx].SubItems[18].Text = "";
                        break;
                    case "P9":
                        parinte.P9.Text = "P9";
                        parinte.P9.Width = 0;
                        for (inx = 0; inx < parinte.listView1.Items.Count; inx++)
                            parinte.listView1.Items[inx].SubItems[19].Text = "";
                        break;
                    case "P10":
                        parinte.P10.Text = "P10";
                        parinte.P10.Width = 0;
                        for (inx = 0; inx < parinte.listView1.Items.Count; inx++)
                            parinte.listView1.Items[inx].SubItems[20].Text = "";
                        break;
                }

                // File.CreateText overwrites clienti.txt in the working directory, not in config.
                // It writes each parent row as subitems 0 to 20 joined by tabs, so every row must
                // have at least 21 subitems.
                StreamWriter SW = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti.txt");
                try
                {
                    for (inx = 0; inx < parinte.listView1.Items.Count; inx++)
                    {
                        SW.WriteLine(parinte.listView1.Items[inx].SubItems[0].Text + "\t" +
                            parinte.listView1.Items[inx].SubItems[1].Text + "\t" + parinte.listView1.Items[inx].SubItems[2].Text + "\t" +
                            parinte.listView1.Items[inx].SubItems[3].Text + "\t" + parinte.listView1.Items[inx].SubItems[4].Text + "\t" +
                            parinte.listView1.Items[inx].SubItems[5].Text + "\t" + parinte.listView1.Items[inx].SubItems[6].Text + "\t" +
                            parinte.listView1.Items[inx].SubItems[7].Text + "\t" + parinte.listView1.Items[inx].SubItems[8].Text + "\t" +
                            parinte.listView1.Items[inx].SubItems[9].Text + "\t" + parinte.listView1.Items[inx].SubItems[10].Text + "\t" +
                            parinte.listView1.Items[inx].SubItems[11].Text + "\t" + parinte.listView1.Items[inx].SubItems[12].Text + "\t" +
                            parinte.listView1.Items[inx].SubItems[13].Text + "\t" + parinte.listView1.Items[inx].SubItems[14].Text + "\t" +
                            parinte.listView1.Items[inx].SubItems[15].Text + "\t" + parinte.listView1.Items[inx].SubItems[16].Text + "\t" +
                            parinte.listView1.Items[inx].SubItems[17].Text + "\t" + parinte.listView1.Items[inx].SubItems[18].Text + "\t" +
                            parinte.listView1.Items[inx].SubItems[19].Text + "\t" + parinte.listView1.Items[inx].SubItems[20].Text);
                        SW.Flush();
                    }
                }
                finally
                {
                    // Disposing the writer closes the file even if building a line throws. SW is
                    // always set here, because a failing CreateText throws before the try block.
                    if (SW != null) ((System.IDisposable)SW).Dispose();
                }

                // The row is removed before proprietati.txt is written, so the saved list no
                // longer holds the deleted property. SelectedIndices[0] still points at that row,
                // because nothing has changed the selection since the switch.
                props.Items.RemoveAt(props.SelectedIndices[0]);
                // proprietati.txt is overwritten with one line per remaining row: code, name and
                // type, separated by tabs, in the list's sorted order.
                SW = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "proprietati.txt");
                try
                {
                    for (inx = 0; inx < props.Items.Count; inx++)
                    {
                        SW.WriteLine(props.Items[inx].SubItems[0].Text + "\t" +
                            props.Items[inx].SubItems[1].Text + "\t" +
                            props.Items[inx].SubItems[2].Text);
                        SW.Flush();
                    }
                }
                finally
                {
                    if (SW != null) ((System.IDisposable)SW).Dispose();
                }
            }
        }
    }
}
