/*
 * Edits the car, driver and time interval of the row selected in the parent form's sablons list
 * view. The constructor first relabels the controls through setlanguage, which uses the same
 * config-file lookup as the other forms, and then stores the parent FP. On Save, the values are
 * checked and compared with every other row for a time overlap before they are written back into
 * the selected row's subitems. Time values are converted through the parent's TimeToStringMySQL
 * and TimeToSeconds methods, so the pickers and the stored row texts are compared on the same
 * basis.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Joaqs.UI;
using System.IO;


namespace SELNODEX
{
	/// <summary>
	/// Summary description for edit_sablon.
	/// </summary>
	public class edit_sablon : System.Windows.Forms.Form
	{
		private Joaqs.UI.XpButton button1;
		private Joaqs.UI.XpButton button2;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Internal, like driver, from and to, so other classes in the assembly can fill and preset
		/// the form before showing it.
		/// </summary>
		internal System.Windows.Forms.ComboBox car;
		private System.Windows.Forms.Label label2;
		internal System.Windows.Forms.ComboBox driver;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// from and to show only a time of day (HH:mm:ss) with up/down spinners, so the date part
		/// does not appear in the text written back.
		/// </summary>
		internal System.Windows.Forms.DateTimePicker from;
		internal System.Windows.Forms.DateTimePicker to;
        /// <summary>
        /// Saved language name; keeping the default means the designer texts stay as they are.
        /// </summary>
        internal string limbaj = "romana";
        /// <summary>
        /// Column offset of the saved language in the menu file; 0 means no translation was
        /// applied.
        /// </summary>
        internal int index_limbaj = 0;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Owning form, supplying the list view and the time conversion helpers that Save depends
		/// on.
		/// </summary>
		private FP parinte = null;
		/// <summary>
		/// Default constructor
		/// </summary>
		public edit_sablon(FP parinte)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Runs before parinte is set; the relabeling pass only touches this form's controls.
			setlanguage(0, "", "");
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
            this.button1.Location = new System.Drawing.Point(181, 48);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(88, 22);
            this.button1.TabIndex = 0;
            this.button1.Text = "SAVE";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(181, 70);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(88, 22);
            this.button2.TabIndex = 0;
            this.button2.Text = "CLOSE";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 18);
            this.label1.TabIndex = 1;
            this.label1.Text = "Car";
            // 
            // car
            // 
            this.car.BackColor = System.Drawing.Color.PapayaWhip;
            this.car.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.car.ForeColor = System.Drawing.Color.Black;
            this.car.Location = new System.Drawing.Point(109, 2);
            this.car.Name = "car";
            this.car.Size = new System.Drawing.Size(160, 21);
            this.car.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 18);
            this.label2.TabIndex = 1;
            this.label2.Text = "Driver";
            // 
            // driver
            // 
            this.driver.BackColor = System.Drawing.Color.PapayaWhip;
            this.driver.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.driver.ForeColor = System.Drawing.Color.Black;
            this.driver.Location = new System.Drawing.Point(109, 24);
            this.driver.Name = "driver";
            this.driver.Size = new System.Drawing.Size(160, 21);
            this.driver.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 18);
            this.label3.TabIndex = 1;
            this.label3.Text = "To";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(6, 50);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(97, 18);
            this.label4.TabIndex = 1;
            this.label4.Text = "From";
            // 
            // from
            // 
            this.from.CustomFormat = "HH:mm:ss";
            this.from.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.from.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.from.Location = new System.Drawing.Point(109, 48);
            this.from.Name = "from";
            this.from.ShowUpDown = true;
            this.from.Size = new System.Drawing.Size(66, 20);
            this.from.TabIndex = 45;
            // 
            // to
            // 
            this.to.CustomFormat = "HH:mm:ss";
            this.to.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.to.Location = new System.Drawing.Point(109, 70);
            this.to.Name = "to";
            this.to.ShowUpDown = true;
            this.to.Size = new System.Drawing.Size(66, 20);
            this.to.TabIndex = 44;
            // 
            // edit_sablon
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(273, 91);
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
            this.Name = "edit_sablon";
            this.Text = "add_sablon";
            this.ResumeLayout(false);
        }
		#endregion

        /// <summary>
        /// Walks the control tree recursively and swaps any text exactly equal to oldt for newt,
        /// starting with this form's caption.
        /// </summary>
        public void ProcessControls(Control ctrl, string oldt, string newt)
        {
            if(ctrl.Text == oldt) ctrl.Text = newt;

            foreach(Control item in ctrl.Controls)
            {
                //Each control can be handled here
                if(item.Text == oldt) item.Text = newt;
                // The control type is detected by a substring of its lowercased type name, and the
                // control is then cast to MenuStrip so that nested menu items can be reached.
                if(item.GetType().ToString().ToLower().IndexOf("menustrip") >= 0) SetToolStripItems(((MenuStrip)item).Items, oldt, newt);
                // ListView column headers are not in Controls, so they need their own loop.
                if(item.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                {
                    foreach(ColumnHeader cha in ((ListView)item).Columns)
                        if(cha.Text == oldt) cha.Text = newt;
                }
                ProcessControls(item, oldt, newt);
            }
        }
        /// <summary>
        /// Recurses through ToolStripMenuItem entries and their dropdowns; other item kinds are
        /// passed over.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
        {
            try
            {
                foreach(object item in dropDownItems)
                {
                    ToolStripMenuItem Item = item as ToolStripMenuItem;
                    if(Item != null)
                    {
                        if(Item.Text == oldt) Item.Text = newt; 
                        if(Item.HasDropDownItems)
                            SetToolStripItems(Item.DropDownItems, oldt, newt);
                    }
                }
            }
            catch(Exception e) 
            {
                // An exception ends the walk over this collection and is reported in a message
                // box.
                MessageBox.Show(e.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// tip 0 reapplies the language saved in the settings file; any other tip swaps the texts
        /// of language oldL for those of language newL.
        /// </summary>
        internal void setlanguage(int tip, string oldL, string newL)
        {
            //Citim limba setata ultima oara
            if(tip == 0)
            {
                //Citim setarile curente
                if(File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    StreamReader linie = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                    string something;
                    while((something = linie.ReadLine()) != null)
                    {
                        // Requires the line to begin with "Limbaj:" and to have more than 8
                        // characters, i.e. at least two after the key.
                        if(something.IndexOf("Limbaj:") == 0 && something.Length > 8)
                        {
                            limbaj = something.Substring(7).Trim().Trim(new char[] {'\t'});

                            if(limbaj != "romana")
                            {
                                //Extragem indexul la limba
                                if(File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                                {
                                    StreamReader linie2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                                    string something2 = null;
                                    string[] command2 = null;
                                    while((something2 = linie2.ReadLine()) != null)
                                    {
                                        command2 = something2.Split(new char[] {'\t'});
                                        // Field 1 is the language name and field 0 its number; the
                                        // loop stops at the first match.
                                        if(command2.Length > 1 && command2[1] == limbaj)
                                        {
                                            index_limbaj = int.Parse(command2[0]);
                                            break;
                                        }
                                    }
                                    linie2.Close();
                                }
                                // The menu pass runs only when a positive index was found.
                                if(index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                                {
                                    StreamReader linie2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                                    string something2 = null;
                                    string[] command2 = null;
                                    while((something2 = linie2.ReadLine()) != null)
                                    {
                                        command2 = something2.Split(new char[] {'\t'});
                                        // For example, with index_limbaj 2 a line needs at least 6
                                        // fields, and field 3 is replaced by field 5.
                                        if (command2.Length>index_limbaj+3)
                                            ProcessControls(this, command2[3], command2[index_limbaj+3]);
                                    }
                                    linie2.Close();
                                }
                            }
                            
                        }
                    }
                    linie.Close();
                }
            }
            else
            {
                if(oldL != newL)
                {
                    if(File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                    {
                        StreamReader linie2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                        string something2 = null;
                        string[] command2 = null;
                        int vechi = -1;
                        int nou = -1;
                        while((something2 = linie2.ReadLine()) != null)
                        {
                            command2 = something2.Split(new char[] {'\t'});
                            // Both indexes are found in a single pass; the last line with a
                            // matching name decides each one.
                            if(command2.Length > 1 && command2[1] == oldL)
                            {
                                vechi = int.Parse(command2[0]);
                            }
                            else if(command2.Length > 1 && command2[1] == newL)
                            {
                                nou = int.Parse(command2[0]);
                            }
                        }
                        linie2.Close();
                        // -1 means a name was missing, in which case nothing is relabeled; 0 is
                        // valid and points at the base text in field 3.
                        if(vechi >= 0 && nou >= 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                        {
                            StreamReader linie = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                            string something;
                            string[] command = null;
                            while((something = linie.ReadLine()) != null)
                            {
                                command = something.Split(new char[] {'\t'});
                                if (command.Length>Math.Max(vechi,nou)+3)
                                    ProcessControls(this, command[vechi + 3], command[nou + 3]);
                            }
                            linie.Close();
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Save: checks the inputs, rejects a conflicting allocation, and then overwrites the
		/// selected row's four subitems. The form stays open afterwards.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			// An empty driver or car selection stops Save with a message, and nothing is written.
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
			// The interval must be strictly increasing, so equal start and end times are rejected
			// as well.
			if(!(parinte.TimeToSeconds(parinte.TimeToStringMySQL(from.Value)) <parinte.TimeToSeconds(parinte.TimeToStringMySQL(to.Value))))
			{
				MessageBox.Show("Inceputul intervalului de timp trebuie sa fie strict mai mic decat finalul acestuia");
				return;
			}
			// Compares the new values with every row except the selected one; SelectedItems[0] is
			// indexed, so a row must be selected when Save is clicked.
			for(int i=0; i<parinte.sablons.Items.Count;i++)
				if(!parinte.sablons.Items[i].Equals(parinte.sablons.SelectedItems[0]) && car.Text== parinte.sablons.Items[i].SubItems[0].Text && driver.Text == parinte.sablons.Items[i].SubItems[1].Text && Math.Max(parinte.TimeToSeconds(parinte.TimeToStringMySQL(from.Value)), parinte.TimeToSeconds(parinte.sablons.Items[i].SubItems[2].Text))<Math.Min(parinte.TimeToSeconds(parinte.TimeToStringMySQL(to.Value)), parinte.TimeToSeconds(parinte.sablons.Items[i].SubItems[3].Text)))
				{
					// Only rows with the same car and the same driver are compared. Two intervals
					// conflict when the later start is before the earlier end. For example,
					// existing 08:00–10:00 and new 10:00–12:00 give a later start of 10:00 and an
					// earlier end of 10:00, which is not strictly less, so the change is accepted;
					// new 09:00–11:00 gives 09:00 < 10:00 and is rejected with the row shown.
					MessageBox.Show("Noua alocare este in contradictie cu alocarea:\r\n"+parinte.sablons.Items[i].SubItems[0].Text+"\t"+parinte.sablons.Items[i].SubItems[1].Text+"\t"+parinte.sablons.Items[i].SubItems[2].Text+"\t"+parinte.sablons.Items[i].SubItems[3].Text);
					return;
				}

			// Subitems 0 to 3 hold car, driver, start and end; the same order is read by the
			// overlap check above.
			parinte.sablons.SelectedItems[0].SubItems[0].Text = car.Text;
			parinte.sablons.SelectedItems[0].SubItems[1].Text = driver.Text;
			// Times are stored in the text form produced by TimeToStringMySQL, which is the form
			// the check parses back from rows through TimeToSeconds.
			parinte.sablons.SelectedItems[0].SubItems[2].Text = parinte.TimeToStringMySQL(from.Value);
			parinte.sablons.SelectedItems[0].SubItems[3].Text = parinte.TimeToStringMySQL(to.Value);
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			// Closes without saving; changes already made by Save remain in the parent's list.
			Close();
		}
	}
}
