/*
 * A dialog that edits the name, first name and RFID of the row selected in the parent form's
 * drivers list view. Its constructor translates the captions from tab-separated files in the
 * config folder. Save checks the entries, writes them into the selected row and rewrites
 * soferi.txt in the working directory from every row of the list. Exit closes the dialog and
 * returns focus to the list. Both buttons read SelectedItems[0], so a row must stay selected while
 * the dialog is open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web;
using Joaqs.UI;


namespace SELNODEX
{
	/// <summary>
	/// Summary description for edit_driver.
	/// </summary>
	public class edit_driver : System.Windows.Forms.Form
	{
        private Joaqs.UI.XpButton button15;
        private Joaqs.UI.XpButton button16;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        internal System.Windows.Forms.TextBox nume;
        internal System.Windows.Forms.TextBox prenume;
        private System.Windows.Forms.Label label3;
        internal System.Windows.Forms.TextBox rfid;
        internal string limbaj = "romana";
        internal int index_limbaj = 0;
        /// <summary>
        /// The owner whose drivers list supplies and receives the edited values; it is assigned
        /// after setlanguage, so it is still null during translation.
        /// </summary>
        private FP parinte = null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public edit_driver(FP parinte)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The translation touches only this form's own controls, so it does not need parinte
			// yet.
			setlanguage(0,"","");

            this.parinte = parinte;
           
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
            this.button15 = new Joaqs.UI.XpButton();
            this.button16 = new Joaqs.UI.XpButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.nume = new System.Windows.Forms.TextBox();
            this.prenume = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.rfid = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // button15
            // 
            this.button15.BackColor = System.Drawing.Color.LightGray;
            this.button15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button15.ForeColor = System.Drawing.Color.Black;
            this.button15.Location = new System.Drawing.Point(68, 77);
            this.button15.Name = "button15";
            this.button15.Size = new System.Drawing.Size(84, 22);
            this.button15.TabIndex = 3;
            this.button15.Text = "Save";
            this.button15.UseVisualStyleBackColor = false;
            this.button15.Click += new System.EventHandler(this.button15_Click);
            // 
            // button16
            // 
            this.button16.BackColor = System.Drawing.Color.LightGray;
            this.button16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button16.ForeColor = System.Drawing.Color.Black;
            this.button16.Location = new System.Drawing.Point(152, 77);
            this.button16.Name = "button16";
            this.button16.Size = new System.Drawing.Size(84, 22);
            this.button16.TabIndex = 2;
            this.button16.Text = "Exit";
            this.button16.UseVisualStyleBackColor = false;
            this.button16.Click += new System.EventHandler(this.button16_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.LightGray;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "Name";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.LightGray;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(4, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(102, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "First name";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nume
            // 
            this.nume.BackColor = System.Drawing.Color.PapayaWhip;
            this.nume.ForeColor = System.Drawing.Color.Black;
            this.nume.Location = new System.Drawing.Point(112, 2);
            this.nume.Name = "nume";
            this.nume.Size = new System.Drawing.Size(190, 20);
            this.nume.TabIndex = 5;
            // 
            // prenume
            // 
            this.prenume.BackColor = System.Drawing.Color.PapayaWhip;
            this.prenume.ForeColor = System.Drawing.Color.Black;
            this.prenume.Location = new System.Drawing.Point(112, 24);
            this.prenume.Name = "prenume";
            this.prenume.Size = new System.Drawing.Size(190, 20);
            this.prenume.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.LightGray;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(4, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(102, 16);
            this.label3.TabIndex = 4;
            this.label3.Text = "RFID";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rfid
            // 
            this.rfid.BackColor = System.Drawing.Color.PapayaWhip;
            this.rfid.ForeColor = System.Drawing.Color.Black;
            this.rfid.Location = new System.Drawing.Point(112, 46);
            this.rfid.Name = "rfid";
            this.rfid.Size = new System.Drawing.Size(190, 20);
            this.rfid.TabIndex = 5;
            // 
            // edit_driver
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(304, 109);
            this.ControlBox = false;
            this.Controls.Add(this.nume);
            this.Controls.Add(this.rfid);
            this.Controls.Add(this.prenume);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button15);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button16);
            this.Controls.Add(this.label2);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "edit_driver";
            this.Text = "Edit driver";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        /// <summary>
        /// Replaces captions with an exact, case-sensitive whole-text match on the control, each
        /// descendant, the menu items of children whose type name contains menustrip, and the
        /// column headers of children whose type name contains listview.
        /// </summary>
        public void ProcessControls(Control ctrl, string oldt, string newt) {

            if (ctrl.Text == oldt)
                ctrl.Text = newt;
            foreach (Control c in ctrl.Controls) {
                if (c.Text == oldt)
                    c.Text = newt;
                if (c.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
                    SetToolStripItems(((MenuStrip)(object)c).Items, oldt, newt);
                if (c.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                    foreach (ColumnHeader col in ((ListView)(object)c).Columns) {
                        if (col.Text == oldt)
                            col.Text = newt;
                    }
                this.ProcessControls(c, oldt, newt);
            }
        }

        /// <summary>
        /// Visits ToolStripMenuItem entries depth first and skips other item kinds; an exception is
        /// caught and shown in a message box, so the caller carries on.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt) {
            try {
                foreach (System.Object obj in dropDownItems) {
                    ToolStripMenuItem tool_item = obj as ToolStripMenuItem;
                    if (tool_item != null) {
                        if (tool_item.Text == oldt)
                            tool_item.Text = newt;
                        if (tool_item.HasDropDownItems) {
                            SetToolStripItems(tool_item.DropDownItems, oldt, newt);
                        }
                    }
                }
            } catch (Exception err) {
                MessageBox.Show(err.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// tip 0 translates from field 3 of config/meniu.txt into the column of the language on the
        /// Limbaj: line of config/setari_curente.txt; any other tip moves from oldL's column to
        /// newL's. Numbers come from config/limbaje.txt (number first, name second), and field n +
        /// 3 of meniu.txt holds language n. A non-numeric number field makes int.Parse throw.
        /// </summary>
        internal void setlanguage(int tip, string oldL, string newL) {
            if (tip == 0) {

                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt")) {
                    System.IO.StreamReader str = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt");
                    string line = null;
                    while ((line = str.ReadLine()) != null) {
                        // At least two characters must follow the seven-character prefix; "Limbaj:
                        // xx" yields "xx" after trimming spaces and tabs.
                        if (line.IndexOf("Limbaj:") == 0 && line.Length > 8) {
                            limbaj = line.Substring(7).Trim().Trim('\t');
                            if (limbaj != "romana") {
                                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt")) {
                                    System.IO.StreamReader browse_;
                                    browse_ = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                                    string line_b = null;
                                    string[] vec_ = null;
                                    while ((line_b = browse_.ReadLine()) != null) {
                                        vec_ = line_b.Split("\t".ToCharArray());
                                        if (vec_.Length > 1 && vec_[1] == limbaj) {
                                            index_limbaj = int.Parse(vec_[0]);
                                            break;
                                        }
                                    }
                                    browse_.Close();
                                }
                                // index_limbaj stays 0 when the language is not listed, and the
                                // menu file is then skipped.
                                if (index_limbaj > 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt")) {
                                    System.IO.StreamReader browse_;
                                    browse_ = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                                    string line_b = null;
                                    string[] vec_ = null;
                                    while ((line_b = browse_.ReadLine()) != null) {
                                        vec_ = line_b.Split("\t".ToCharArray());
                                        // Lines with fewer than index_limbaj + 4 columns, blank
                                        // lines included, are skipped.
                                        if (vec_.Length > index_limbaj + 3)
                                            ProcessControls(this, vec_[3], vec_[index_limbaj + 3]);
                                    }
                                    browse_.Close();
                                }
                            }
                        }
                    }
                    str.Close();
                }
            } else {
                if (oldL != newL) {

                    if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt")) {
                        System.IO.StreamReader browse_;
                        browse_ = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                        string line_b = null;
                        string[] vec_ = null;
                        int oldinde = -1, newinde = -1;
                        while ((line_b = browse_.ReadLine()) != null) {
                            vec_ = line_b.Split("\t".ToCharArray());
                            // Without a break, the last matching row sets each number; a row that
                            // matches oldL is not also tested against newL.
                            if (vec_.Length > 1 && vec_[1] == oldL) {
                                oldinde = int.Parse(vec_[0]);
                            } else if (vec_.Length > 1 && vec_[1] == newL) {
                                newinde = int.Parse(vec_[0]);
                            }
                        }
                        browse_.Close();
                        if (oldinde >= 0 && newinde >= 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt")) {
                            System.IO.StreamReader browse_2;
                            browse_2 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                            string line_b_2 = null;
                            string[] vec_2 = null;
                            while ((line_b_2 = browse_2.ReadLine()) != null) {
                                vec_2 = line_b_2.Split("\t".ToCharArray());
                                // For example, oldinde 0 and newinde 2 need at least 6 fields, and
                                // field 3 is replaced by field 5.
                                if (vec_2.Length > Math.Max(oldinde, newinde) + 3)
                                    ProcessControls(this, vec_2[oldinde + 3], vec_2[newinde + 3]);
                            }
                            browse_2.Close();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Trims both names and writes them back to the boxes, refuses empty values, and refuses a
        /// name and first name pair that equals another row's. The Equals test skips the selected
        /// row itself, so saving unchanged values is allowed. Comparisons are case-sensitive, and
        /// the RFID is stored as typed without a check against other rows.
        /// </summary>
        private void button15_Click(object sender, System.EventArgs e) {
            nume.Text = nume.Text.Trim();
            prenume.Text = prenume.Text.Trim();
            if (nume.Text.Length < 1) {
                MessageBox.Show("Nu ati introdus nimic la nume");
                return;
            }
            if (prenume.Text.Length < 1) {
                MessageBox.Show("Nu ati introdus nimic la prenume");
                return;
            }
            int i;
            for (i = 0; i < parinte.drivers.Items.Count; i++) {
                if (!parinte.drivers.Items[i].Equals(parinte.drivers.SelectedItems[0]) && nume.Text == parinte.drivers.Items[i].SubItems[0].Text && prenume.Text == parinte.drivers.Items[i].SubItems[1].Text) {
                    MessageBox.Show("Exista deja un sofer cu acelasi nume si acelasi prenume");
                    return;
                }
            }
            // The list is updated before the file is written, so the file carries the new values;
            // sub-items 0, 1 and 2 hold name, first name and RFID.
            parinte.drivers.SelectedItems[0].SubItems[0].Text = nume.Text;
            parinte.drivers.SelectedItems[0].SubItems[1].Text = prenume.Text;
            parinte.drivers.SelectedItems[0].SubItems[2].Text = rfid.Text;
            // CreateText replaces the whole file with one line per row in list order, as name,
            // first name and RFID separated by tabs. The dialog stays open after saving.
            using (System.IO.StreamWriter file = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "soferi.txt")) {
                for (i = 0; i < parinte.drivers.Items.Count; i++) {
                    file.WriteLine(parinte.drivers.Items[i].SubItems[0].Text + "\t" + parinte.drivers.Items[i].SubItems[1].Text + "\t" + parinte.drivers.Items[i].SubItems[2].Text);
                    file.Flush();
                }
            }
        }
        /// <summary>
        /// Closes first, then focuses the parent list and scrolls the selected row into view, which
        /// needs a selected row to exist.
        /// </summary>
        private void button16_Click(object sender, System.EventArgs e) {
            Close();
            parinte.drivers.Focus();
            parinte.drivers.SelectedItems[0].EnsureVisible();
        }

	}
}
