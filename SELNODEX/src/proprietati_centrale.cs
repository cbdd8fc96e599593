/*
 * Shows the properties coded P1 to P10 in the props list and lets the user add, edit or delete one
 * through buttons. On construction it reads config/setari_curente.txt. When the stored language is
 * not "romana", it finds that language's column in limbaje.txt and rewrites every matching caption
 * on the form from the rows of meniu.txt. Deleting a property clears its column in the parinte
 * form's listView1 and rewrites clienti_centrali.txt from that list. It then calls
 * parinte.delprop, removes the row and rewrites proprietati_centrale.txt from the rows left in
 * props.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Joaqs.UI;
namespace SELNODEX
{
	/// <summary>
	/// Summary description for proprietati_centrale.
	/// </summary>
	public class proprietati_centrale : System.Windows.Forms.Form
	{   
        private Joaqs.UI.XpButton xpButton1;
        private Joaqs.UI.XpButton xpButton2;
        private Joaqs.UI.XpButton xpButton3;
        /// <summary>
        /// Language name read from the settings file; it stays "romana" when the file or a usable
        /// Limbaj: line is missing.
        /// </summary>
        internal string limbaj="romana";
        /// <summary>
        /// Column number of limbaj in limbaje.txt. The start-up path of setlanguage only reads
        /// meniu.txt when this is above 0, so 0 means no captions are replaced.
        /// </summary>
        internal int index_limbaj=0;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        /// <summary>
        /// Each row holds three subitems: the P code, the name and the type. Ascending sort orders
        /// rows by the code text, so "P10" comes before "P2". The Del handler reads subitem 0 as
        /// the code and saves all three subitems.
        /// </summary>
        internal System.Windows.Forms.ListView props;
        /// <summary>
        /// Set by the constructor; only the Del handler uses it, for its P1 to P10 column headers,
        /// listView1 and delprop.
        /// </summary>
        internal geofpunctecentrale parinte=null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run before setlanguage, because setlanguage walks the controls
		/// it creates and replaces their captions.
		/// </summary>
		public proprietati_centrale(geofpunctecentrale parinte)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            this.parinte = parinte;
            setlanguage(0,"","");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
            this.props.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(221)))), ((int)(((byte)(229)))));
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
            this.xpButton1.Location = new System.Drawing.Point(218, 34);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(76, 22);
            this.xpButton1.TabIndex = 1;
            this.xpButton1.Text = "Add";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // xpButton2
            // 
            this.xpButton2.Location = new System.Drawing.Point(218, 58);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(76, 22);
            this.xpButton2.TabIndex = 1;
            this.xpButton2.Text = "Edit";
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
            // 
            // xpButton3
            // 
            this.xpButton3.Location = new System.Drawing.Point(218, 82);
            this.xpButton3.Name = "xpButton3";
            this.xpButton3.Size = new System.Drawing.Size(76, 22);
            this.xpButton3.TabIndex = 1;
            this.xpButton3.Text = "Del";
            this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
            // 
            // proprietati_centrale
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(297, 199);
            this.Controls.Add(this.xpButton1);
            this.Controls.Add(this.props);
            this.Controls.Add(this.xpButton2);
            this.Controls.Add(this.xpButton3);
            this.Name = "proprietati_centrale";
            this.Text = "Central properties";
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Replaces Text equal to oldt with newt on ctrl and, through recursion, on every
        /// descendant control. It also updates menu strip items and list view column headers.
        /// Matching is exact and case-sensitive, so a caption that differs only in spaces or case
        /// is left unchanged.
        /// </summary>
        public void ProcessControls(Control ctrl,string oldt,string newt)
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
                // The control's type is detected from its lowercased full type name. For example,
                // System.Windows.Forms.MenuStrip becomes "system.windows.forms.menustrip", which
                // contains "menustrip", so the control is cast and its items are walked.
                if (c.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
                {
                    SetToolStripItems(((MenuStrip)c).Items, oldt, newt);
                }
                // Column headers are not controls, so the recursion never reaches them; they are
                // handled here. On this form that covers the "Nr.", "Name" and "Type" headers of
                // props.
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
                // Recursing into c also checks c's own Text again as ctrl. By then it already
                // holds newt unless it did not match.
                ProcessControls(c, oldt, newt);
            }
        }
        /// <summary>
        /// Walks ToolStripMenuItem entries depth-first through their drop-downs. Items of other
        /// kinds fail the as-cast and are skipped together with anything below them. An exception
        /// shows a message box and stops processing of the current collection.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt,string newt)
        {
            try
            {
                ToolStripMenuItem t;
                foreach (object item in dropDownItems)
                {
                    t = item as ToolStripMenuItem;
                    if (t != null)
                    {
                        if (t.Text == oldt)
                        {
                            t.Text = newt;
                        }
                        if (t.HasDropDownItems)
                        {
                            SetToolStripItems(t.DropDownItems,oldt,newt);
                        }
                    }
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// When tip is 0, the language is loaded from the settings at start-up. Any other tip
        /// switches the captions from oldL to newL. Every path reads its files under a config
        /// folder in the current working directory.
        /// </summary>
        internal void setlanguage(int tip, string oldL, string newL)
        {//curata alegerile anterioare de limba
            if (tip==0)
            {//initializare 
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    StreamReader s = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                    string line = null;
                    while ((line = s.ReadLine()) != null)
                    {
                        //limba
                        if (line.IndexOf("Limbaj:") == 0 && line.Length > 8)
                        {
                            // The line must start with the 7-character prefix and be longer than 8
                            // characters. Substring(7) removes the prefix and the trims strip
                            // spaces and tabs, so "Limbaj:\tab" gives "ab".
                            limbaj = line.Substring(7).Trim().Trim('\t');
                            // With "romana", nothing is translated and index_limbaj stays 0.
                            if (limbaj != "romana")
                            {//romana e default
                                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                                {
                                    StreamReader s1 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                                    string line1 = null;
                                    string[] limbv;
                                    while ((line1 = s1.ReadLine()) != null)
                                    {
                                        // limbaje.txt lines are tab-separated, with the numeric
                                        // index in field 0 and the language name in field 1. The
                                        // first line whose name matches limbaj sets the index.
                                        limbv = line1.Split('\t');
                                        if (limbv.Length > 1 && limbv[1] == limbaj)
                                        {
                                            index_limbaj = int.Parse(limbv[0]);
                                            break;
                                        }
                                    }
                                    s1.Close();
                                }
                                // When the language was not found, or its index is 0, the menu
                                // file is not read. Each meniu.txt row passes over the whole
                                // control tree once.
                                if (index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                                {
                                    StreamReader s1 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                                    string line1 = null;
                                    string[] limbv;
                                    while ((line1 = s1.ReadLine()) != null)
                                    {
                                        limbv = line1.Split('\t');
                                        // In the menu file, column 3 holds the Romanian text and
                                        // column index_limbaj+3 holds its translation. Lines with
                                        // fewer than index_limbaj+4 tab-separated fields are
                                        // skipped.
                                        if (limbv.Length > index_limbaj + 3)
                                        ProcessControls(this, limbv[3], limbv[index_limbaj + 3]);
                                    }
                                    s1.Close();
                                }
                            }
                        }
                    }
                    s.Close();
                }
            }
            else
            {//modificare in meniu
                // Identical names would map each caption to itself, so nothing is done.
                if (oldL != newL)
                {
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                    {
                        StreamReader s = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                        string line = null;
                        string[] limbv;
                        // -1 means a language was not found in limbaje.txt. Both languages must be
                        // found before meniu.txt is read.
                        int oL = -1, nL = -1;
                        while ((line = s.ReadLine()) != null)
                        {
                            limbv = line.Split('\t');
                            // Because of the else-if, a line that matches oldL is never checked
                            // against newL. The two names can only coincide when oldL equals newL,
                            // and that case is excluded above.
                            if (limbv.Length > 1 && limbv[1] == oldL)
                            {
                                oL = int.Parse(limbv[0]);
                            }
                            else if (limbv.Length > 1 && limbv[1] == newL)
                            {
                                nL = int.Parse(limbv[0]);
                            }
                        }
                        s.Close();
                        if (oL >= 0 && nL >= 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                        {
                            StreamReader s1 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                            string line1 = null;
                            string[] limbv1;
                            while ((line1 = s1.ReadLine()) != null)
                            {
                                limbv1 = line1.Split('\t');
                                // The row needs enough fields for the larger column. For example,
                                // oL=0 and nL=2 require more than 5 fields, so limbv1[3] and
                                // limbv1[5] exist. Unlike start-up, index 0 is accepted here and
                                // reads column 3 itself.
                                if (limbv1.Length > Math.Max(oL, nL) + 3)
                                ProcessControls(this, limbv1[oL + 3], limbv1[nL + 3]);
                            }
                            s1.Close();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Offers only the codes from P1 to P10 that are not used yet in the cbx_cod of a new
        /// adedprop_centrale. It then clears the name, selects the first type and opens the form
        /// modally.
        /// </summary>
        private void xpButton1_Click(object sender, System.EventArgs e)
        {
            // Ten rows with distinct codes means every code is taken, and in that case the loop
            // below would fill cbx_cod with nothing.
            if (props.Items.Count == 10)
            {
                MessageBox.Show("Nu mai exista nici o proprietate nedefinita inca");
                return;
            }
            adedprop_centrale frm = new adedprop_centrale(this);
            bool ok;
            // For example, with P1 and P3 already in props, cbx_cod receives P2 and P4 to P10, and
            // SelectedIndex 0 below selects P2.
            for (int i = 1; i < 11; i++)
            {
                ok=true;
                for (int j = 0; j < props.Items.Count; j++)
                {
                    if (props.Items[j].SubItems[0].Text == "P" + i.ToString())
                    {
                        ok = false;
                        break;
                    }
                }
                if(ok)
                frm.cbx_cod.Items.Add("P" + i.ToString());
            }
            frm.cbx_cod.SelectedIndex = 0;
            frm.txt_name.Text = "";
            frm.cbx_type.SelectedIndex = 0;   
            frm.ShowDialog();
        }

        /// <summary>
        /// Fills the form from the selected row and disables cbx_cod so the code cannot be changed.
        /// MultiSelect is false, so SelectedIndices[0] is the only selected row.
        /// </summary>
        private void xpButton2_Click(object sender, System.EventArgs e)
        {
            if (props.SelectedItems.Count < 1)
            {
                MessageBox.Show("Nu ati selectat nici o proprietate spre a fi editata");
                return;
            }
            adedprop_centrale frm = new adedprop_centrale(this);
            frm.cbx_cod.Items.Add(props.Items[props.SelectedIndices[0]].SubItems[0].Text);
            frm.cbx_cod.SelectedIndex = 0;
            frm.cbx_cod.Enabled = false;
            frm.txt_name.Text = props.Items[props.SelectedIndices[0]].SubItems[1].Text;
            // A type of the form "Stoc(x)" is split. cbx_type gets "Stoc" and detalii gets the
            // text between the parentheses. For example, with "Stoc(12)", IndexOf(")") is 7 and
            // Substring(5, 2) gives "12". "Stoc()" has ")" at index 5, so detalii keeps its
            // current text.
            if (props.Items[props.SelectedIndices[0]].SubItems[2].Text.IndexOf("Stoc(") == 0)
            {
                frm.cbx_type.Text = "Stoc";
                if (props.Items[props.SelectedIndices[0]].SubItems[2].Text.IndexOf("(") == 4 && props.Items[props.SelectedIndices[0]].SubItems[2].Text.IndexOf(")") > 5)
                {
                    frm.detalii.Text = props.Items[props.SelectedIndices[0]].SubItems[2].Text.Substring(5, props.Items[props.SelectedIndices[0]].SubItems[2].Text.IndexOf(")") - 5);
                }
            }
            else
            {
                // Any other type is copied unchanged into cbx_type.Text.
                frm.cbx_type.Text = props.Items[props.SelectedIndices[0]].SubItems[2].Text;
            }
            frm.ShowDialog();
        }

        /// <summary>
        /// After the user confirms, hides the property's column in parinte and blanks its values.
        /// It then saves both lists and removes the row from props.
        /// </summary>
        private void xpButton3_Click(object sender, System.EventArgs e)
        {
            if (props.SelectedItems.Count < 1)
            {
                MessageBox.Show("Nu ati selectat nici o proprietate spre a fi stearsa");
                return;
            }
            if (MessageBox.Show("Vreti intr-adevar sa stergeti proprietatea selectata?", "My Application", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            StreamWriter sw;

            // Code Pn maps to the column Pn of parinte and to listView1 subitem 10+n, so P1 uses
            // 11 and P10 uses 20. The header text returns to the code, and width 0 hides the
            // column. A code that matches no case clears nothing, but the files are still
            // rewritten and the row is still removed.
            switch (props.Items[props.SelectedIndices[0]].SubItems[0].Text)
            {
                case "P1":
                    parinte.P1.Text = "P1";
                    parinte.P1.Width = 0;
                    for (int i = 0; i < parinte.listView1.Items.Count; i++)
                    {
                        parinte.listView1.Items[i].SubItems[11].Text = "";
                    }
                    break;
                case "P2":
                    parinte.P2.Text = "P2";
                    parinte.P2.Width = 0;
                    for (int i = 0; i < parinte.listView1.Items.Count; i++)
                    {
                        parinte.listView1.Items[i].SubItems[12].Text = "";
                    }
                    break;
                case "P3":
                    parinte.P3.Text = "P3";
                    parinte.P3.Width = 0;
                    for (int i = 0; i < parinte.listView1.Items.Count; i++)
                    {
                        parinte.listView1.Items[i].SubItems[13].Text = "";
                    }
                    break;
                case "P4":
                    parinte.P4.Text = "P4";
                    parinte.P4.Width = 0;
                    for (int i = 0; i < parinte.listView1.Items.Count; i++)
                    {
                        parinte.listView1.Items[i].SubItems[14].Text = "";
                    }
                    break;
                case "P5":
                    parinte.P5.Text = "P5";
                    parinte.P5.Width = 0;
                    for (int i = 0; i < parinte.listView1.Items.Count; i++)
                    {
                        parinte.listView1.Items[i].SubItems[15].Text = "";
                    }
                    break;
                case "P6":
                    parinte.P6.Text = "P6";
                    parinte.P6.Width = 0;
                    for (int i = 0; i < parinte.listView1.Items.Count; i++)
                    {
                        parinte.listView1.Items[i].SubItems[16].Text = "";
                    }
                    break;
                case "P7":
                    parinte.P7.Text = "P7";
                    parinte.P7.Width = 0;
                    for (int i = 0; i < parinte.listView1.Items.Count; i++)
                    {
                        parinte.listView1.Items[i].SubItems[17].Text = "";
                    }
                    break;
                case "P8":
                    parinte.P8.Text = "P8";
                    parinte.P8.Width = 0;
                    for (int i = 0; i < parinte.listView1.Items.Count; i++)
                    {
                        parinte.listView1.Items[i].SubItems[18].Text = "";
                    }
                    break;
                case "P9":
                    parinte.P9.Text = "P9";
                    parinte.P9.Width = 0;
                    for (int i = 0; i < parinte.listView1.Items.Count; i++)
                    {
                        parinte.listView1.Items[i].SubItems[19].Text = "";
                    }
                    break;
                case "P10":
                    parinte.P10.Text = "P10";
                    parinte.P10.Width = 0;
                    for (int i = 0; i < parinte.listView1.Items.Count; i++)
                    {
                        parinte.listView1.Items[i].SubItems[20].Text = "";
                    }
                    break;
            }
            // CreateText replaces clienti_centrali.txt in the current directory. It writes one
            // tab-separated line per listView1 row, with subitems 0 to 20, so each row needs at
            // least 21 subitems. This runs after the blanking above, so the deleted property's
            // values are not saved.
            using (sw = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti_centrali.txt"))
            {
                for (int i = 0; i < parinte.listView1.Items.Count; i++)
                {
                    sw.WriteLine(
                  parinte.listView1.Items[i].SubItems[0].Text + "\t" +
                  parinte.listView1.Items[i].SubItems[1].Text + "\t" +
                  parinte.listView1.Items[i].SubItems[2].Text + "\t" +
                  parinte.listView1.Items[i].SubItems[3].Text + "\t" +
                  parinte.listView1.Items[i].SubItems[4].Text + "\t" +
                  parinte.listView1.Items[i].SubItems[5].Text + "\t" +
                  parinte.listView1.Items[i].SubItems[6].Text + "\t" +
                  parinte.listView1.Items[i].SubItems[7].Text + "\t" +
                  parinte.listView1.Items[i].SubItems[8].Text + "\t" +
                  parinte.listView1.Items[i].SubItems[9].Text + "\t" +
                  parinte.listView1.Items[i].SubItems[10].Text + "\t" +
                  parinte.listView1.Items[i].SubItems[11].Text + "\t" +
                  parinte.listView1.Items[i].SubItems[12].Text + "\t" +
                  parinte.listView1.Items[i].SubItems[13].Text + "\t" +
                  parinte.listView1.Items[i].SubItems[14].Text + "\t" +
                  parinte.listView1.Items[i].SubItems[15].Text + "\t" +
                  parinte.listView1.Items[i].SubItems[16].Text + "\t" +
                  parinte.listView1.Items[i].SubItems[17].Text + "\t" +
                  parinte.listView1.Items[i].SubItems[18].Text + "\t" +
                  parinte.listView1.Items[i].SubItems[19].Text + "\t" +
                  parinte.listView1.Items[i].SubItems[20].Text);
                    sw.Flush();
                }
            }
            // delprop receives the code while the row still exists. RemoveAt comes after it
            // because SelectedIndices is read again in that call, and the selection disappears
            // with the row.
            parinte.delprop(props.Items[props.SelectedIndices[0]].SubItems[0].Text);
            props.Items.RemoveAt(props.SelectedIndices[0]);
            // CreateText replaces proprietati_centrale.txt with the remaining props rows, in their
            // sorted display order, one line per row as code, name and type separated by tabs.
            using (sw = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "proprietati_centrale.txt"))
            {
                for (int i = 0; i < props.Items.Count; i++)
                {
                    sw.WriteLine(props.Items[i].SubItems[0].Text + "\t" +
                  props.Items[i].SubItems[1].Text + "\t" +
                  props.Items[i].SubItems[2].Text);
                    sw.Flush();
                }
            }
        }
    }
}
