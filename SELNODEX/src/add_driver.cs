/*
 * Collects a surname, first name and RFID for a new driver. The two names are trimmed and checked
 * against the parent's drivers list. If they pass, the row is added to that list and appended to
 * soferi.txt in the current working directory. Exit closes the form without writing anything.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Joaqs.UI;

namespace SELNODEX
{
	/// <summary>
	/// Adds a driver to the parent's drivers list and appends it to soferi.txt as one
	/// "surname<TAB>first name<TAB>RFID" line, the layout edit_driver rewrites.
	/// </summary>
	public class add_driver : System.Windows.Forms.Form
	{
        private Joaqs.UI.XpButton button15;
        private Joaqs.UI.XpButton button16;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        internal System.Windows.Forms.TextBox nume;
        internal System.Windows.Forms.TextBox prenume;
        internal System.Windows.Forms.TextBox rfid;
        /// <summary>
        /// Owner of the drivers ListView that Save checks and extends; set only by the constructor,
        /// so Save needs a non-null parent.
        /// </summary>
        private FP parinte = null;
		private System.ComponentModel.Container components = null;

		public add_driver(FP parinte)
		{
			InitializeComponent();
            this.parinte = parinte;
		}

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
		private void InitializeComponent()
		{
            this.button15 = new Joaqs.UI.XpButton();
            this.button16 = new Joaqs.UI.XpButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.nume = new System.Windows.Forms.TextBox();
            this.prenume = new System.Windows.Forms.TextBox();
            this.rfid = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // button15
            // 
            this.button15.Location = new System.Drawing.Point(68, 77);
            this.button15.Name = "button15";
            this.button15.Size = new System.Drawing.Size(84, 22);
            this.button15.TabIndex = 3;
            this.button15.Text = "Save";
            this.button15.Click += new System.EventHandler(this.button15_Click);
            // 
            // button16
            // 
            this.button16.Location = new System.Drawing.Point(152, 77);
            this.button16.Name = "button16";
            this.button16.Size = new System.Drawing.Size(84, 22);
            this.button16.TabIndex = 4;
            this.button16.Text = "Exit";
            this.button16.Click += new System.EventHandler(this.button16_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 16);
            this.label1.Text = "Name";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(4, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(102, 16);
            this.label2.Text = "First name";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(4, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(102, 16);
            this.label3.Text = "RFID";
            // 
            // nume
            // 
            this.nume.Location = new System.Drawing.Point(112, 2);
            this.nume.Name = "nume";
            this.nume.Size = new System.Drawing.Size(190, 20);
            this.nume.TabIndex = 0;
            // 
            // prenume
            // 
            this.prenume.Location = new System.Drawing.Point(112, 24);
            this.prenume.Name = "prenume";
            this.prenume.Size = new System.Drawing.Size(190, 20);
            this.prenume.TabIndex = 1;
            // 
            // rfid
            // 
            this.rfid.Location = new System.Drawing.Point(112, 46);
            this.rfid.Name = "rfid";
            this.rfid.Size = new System.Drawing.Size(190, 20);
            this.rfid.TabIndex = 2;
            // 
            // add_driver
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(304, 109);
            this.ControlBox = false;
            this.Controls.Add(this.nume);
            this.Controls.Add(this.prenume);
            this.Controls.Add(this.rfid);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button15);
            this.Controls.Add(this.button16);
            this.Name = "add_driver";
            this.Text = "Add driver";
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

        private void button15_Click(object sender, System.EventArgs e) {
            // The trimmed text is written back to the boxes, so both the duplicate test and the
            // saved line use it; rfid is neither trimmed nor checked, so an empty RFID is stored
            // as an empty third field.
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
            // Compares surname and first name exactly, case included, with columns 0 and 1; RFID
            // is not compared, so two drivers may carry the same tag.
            for (int i = 0; i < parinte.drivers.Items.Count; i++) {
                if (nume.Text == parinte.drivers.Items[i].SubItems[0].Text && prenume.Text == parinte.drivers.Items[i].SubItems[1].Text) {
                    MessageBox.Show("Exista deja un sofer cu acelasi nume si acelasi prenume");
                    return;
                }
            }
            // The list row is added before the file line; AppendText creates soferi.txt if it is
            // absent, and the form stays open for further entries.
            parinte.drivers.Items.Add(new ListViewItem(new string[] { nume.Text, prenume.Text, rfid.Text }));
            using (System.IO.StreamWriter file = System.IO.File.AppendText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "soferi.txt")) {
                file.WriteLine(nume.Text + "\t" + prenume.Text + "\t" + rfid.Text);
            }
        }

        private void button16_Click(object sender, System.EventArgs e) {
            Close();
        }
	}
}
