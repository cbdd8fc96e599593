/*
 * Dialog that takes the name of a new geofence and adds it to a combo box owned by the window that
 * opened it. The public constructor passes the cbx_geof of a geof window to the protected one,
 * which builds the controls, translates them and keeps the combo box. On Add, the name is trimmed
 * and rejected if it is empty or already listed. It is then passed to the overridable verificare
 * hook before it is appended and selected. Cancel closes the form and leaves the combo box
 * unchanged.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Joaqs.UI;


namespace SELNODEX
{
	/// <summary>
	/// Summary description for newgeof.
	/// </summary>
	public class newgeof : System.Windows.Forms.Form
	{
        /// <summary>
        /// Language name from setari_curente.txt; it stays "romana" when no "Limbaj:" line is
        /// found.
        /// </summary>
        internal string limbaj = "romana";
        /// <summary>
        /// Column number of the current language from limbaje.txt; 0 means no translation is
        /// applied.
        /// </summary>
        internal int index_limbaj = 0;
        /// <summary>
        /// Set only by the public constructor; it stays null when a derived form uses the protected
        /// constructor.
        /// </summary>
        internal geof parinte = null;
        /// <summary>
        /// The list that duplicate names are checked against and that the accepted name is added
        /// to.
        /// </summary>
        protected ComboBox geofuri = null;
        private InputTextBox inputTextBox2;
        private XpButton xpButton1;
        private XpButton xpButton2;
        /// <summary>
        /// Internal so other code in the assembly can read or preset the typed name.
        /// </summary>
        internal InputTextBox nume;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// The chained constructor runs first, so the controls are built and translated before
		/// parinte is assigned.
		/// </summary>
		public newgeof(geof parinte) : this(parinte.cbx_geof)
		{
            this.parinte = parinte;
		}

		/// <summary>
		/// Translation runs right after InitializeComponent, because it matches the Romanian texts
		/// that the designer sets on the controls. geofuri is the list of geofences of the window
		/// that opens this one.
		/// </summary>
		protected newgeof(ComboBox geofuri)
		{
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();
            setlanguage(0, "", "");
            // setlanguage does not use geofuri, so assigning it after translation is harmless.
            this.geofuri = geofuri;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
            this.nume = new Joaqs.UI.InputTextBox();
            this.inputTextBox2 = new Joaqs.UI.InputTextBox();
            this.xpButton1 = new Joaqs.UI.XpButton();
            this.xpButton2 = new Joaqs.UI.XpButton();
            this.SuspendLayout();
            // 
            // nume
            // 
            this.nume.BackColor = System.Drawing.Color.PapayaWhip;
            this.nume.Location = new System.Drawing.Point(88, 4);
            this.nume.Name = "nume";
            this.nume.Size = new System.Drawing.Size(232, 20);
            this.nume.TabIndex = 0;
            // 
            // inputTextBox2
            // 
            this.inputTextBox2.Location = new System.Drawing.Point(2, 4);
            this.inputTextBox2.Name = "inputTextBox2";
            this.inputTextBox2.ReadOnly = true;
            this.inputTextBox2.Size = new System.Drawing.Size(84, 20);
            this.inputTextBox2.TabIndex = 1;
            this.inputTextBox2.Text = "Name";
            // 
            // xpButton1
            // 
            this.xpButton1.Location = new System.Drawing.Point(161, 26);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(79, 24);
            this.xpButton1.TabIndex = 2;
            this.xpButton1.Text = "Cancel";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // xpButton2
            // 
            this.xpButton2.Location = new System.Drawing.Point(82, 26);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(79, 24);
            this.xpButton2.TabIndex = 2;
            this.xpButton2.Text = "Add";
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
            // 
            // newgeof
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(322, 55);
            this.Controls.Add(this.xpButton1);
            this.Controls.Add(this.inputTextBox2);
            this.Controls.Add(this.nume);
            this.Controls.Add(this.xpButton2);
            this.Name = "newgeof";
            this.Text = "Add geofence";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        /// <summary>
        /// Replaces oldt with newt on ctrl and on every nested control with that exact text, and
        /// also on MenuStrip items and ListView column headers found along the way.
        /// </summary>
        public void ProcessControls(Control ctrl, string oldt, string newt)
        {
            if (ctrl.Text == oldt)
            {
                ctrl.Text = newt;
            }

            foreach (Control ctrlChild in ctrl.Controls)
            {
                if (ctrlChild.Text == oldt)
                {
                    ctrlChild.Text = newt;
                }
                // The MenuStrip check matches on the lowercased type name, not on the type itself.
                if (ctrlChild.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
                {
                    SetToolStripItems(((MenuStrip)ctrlChild).Items, oldt, newt);
                }
                if (ctrlChild.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                {
                    // Headers live in the Columns collection rather than in Controls, so they are
                    // handled here.
                    foreach (ColumnHeader ch in ((ListView)ctrlChild).Columns)
                    {
                        if (ch.Text == oldt)
                        {
                            ch.Text = newt;
                        }
                    }
                }
                //recursive call to process child controls.
                ProcessControls(ctrlChild, oldt, newt);
            }
        }

        // set the language  of the menu items
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
        {

            // Any exception inside the walk is reported in a message box and ends the walk for
            // this collection.
            try
            {
                foreach (Object obj in dropDownItems)
                {
                    // Non-menu entries are skipped, and only submenus with items are descended
                    // into.
                    ToolStripMenuItem item = obj as ToolStripMenuItem;
                    if (item != null)
                    {
                        if (item.Text == oldt)
                        {
                            item.Text = newt;
                        }

                        if (item.HasDropDownItems)
                        {
                            SetToolStripItems(item.DropDownItems, oldt, newt);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        // set the page language
        internal void setlanguage(int tip, string oldL, string newL)
        {
            /*
            tip=0 -> actualizeaza valorile la initializarea aplicatiei in functie de valorile in limba romana si de datele 
            incarcate din setari curente si fisierul de meniu relativ la index_limbaj
            tip!=0 -> actualizeaza valorile la schimbarea setarilor de limba
            */
            if (tip == 0)
            {
                //actualizez valorile la "load"
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                    String sir = null;
                    while ((sir = sr.ReadLine()) != null)
                    {
                        // For "Limbaj:\tfrancais", Substring(7) gives "\tfrancais", and the trims
                        // yield "francais".
                        if (sir.IndexOf("Limbaj:") == 0 && sir.Length > 8)
                        {
                            this.limbaj = sir.Substring(7).Trim().Trim(new Char[] { '\t' });
                            if (limbaj != "romana")
                            {
                                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                                {
                                    StreamReader srl = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                                    String sirl = null;
                                    string[] words = null;
                                    while ((sirl = srl.ReadLine()) != null)
                                    {
                                        words = sirl.Split(new Char[] { '\t' });
                                        if (words.Length > 1 && words[1] == limbaj)
                                        {
                                            // The first matching line wins, and Int32.Parse reads
                                            // its column 0.
                                            index_limbaj = Int32.Parse(words[0]);
                                            break;
                                        }
                                    }
                                    srl.Close();
                                }
                                // meniu.txt column 3 holds the Romanian text, and the column for
                                // language n is n + 3. With index 2, column 3 maps to column 5.
                                // Lines with fewer than index_limbaj + 4 columns are skipped.
                                if (index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                                {
                                    StreamReader srl = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                                    String sirl = null;
                                    string[] words = null;
                                    while ((sirl = srl.ReadLine()) != null)
                                    {
                                        words = sirl.Split(new Char[] { '\t' });
                                        if (words.Length > index_limbaj + 3)
                                            ProcessControls(this, words[3], words[index_limbaj + 3]);
                                    }
                                    srl.Close();
                                }
                            }
                        }
                    }
                    sr.Close();

                }
            }// end of tip==0
            else
            {
                // Switching between two languages looks up both indices in one pass over
                // limbaje.txt.
                if(oldL!=newL)
                {
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                    {
                        StreamReader srl = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                        String sirl = null;
                        string[] words = null;
                        // -1 marks a language not found; both must be found before meniu.txt is
                        // read.
                        int oldindex_limbaj=-1, newindex_limbaj=-1;
                        while ((sirl = srl.ReadLine()) != null)
                        {
                            words = sirl.Split(new Char[] { '\t' });
                            // The else-if means a line naming oldL is not checked against newL.
                            if (words.Length > 1 && words[1] == oldL)
                            {
                                oldindex_limbaj = Int32.Parse(words[0]);
                            }
                            else if (words.Length > 1 && words[1] == newL)
                            {
                                newindex_limbaj = Int32.Parse(words[0]);
                            }
                        }
                        srl.Close();
                        if (oldindex_limbaj >= 0 && newindex_limbaj >= 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                        {
                            StreamReader srlm = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                            String sirlm = null;
                            string[] wordsm = null;
                            while ((sirlm = srlm.ReadLine()) != null)
                            {
                                wordsm = sirlm.Split(new Char[] { '\t' });
                                // With old 2 and new 0, a line needs at least 6 columns, and
                                // column 5 text is turned back into column 3 text.
                                if (wordsm.Length > Math.Max(oldindex_limbaj, newindex_limbaj) + 3)
                                    ProcessControls(this, wordsm[oldindex_limbaj + 3], wordsm[newindex_limbaj + 3]);
                            }//end for each part of lines readed from meniu file
                            srlm.Close();
                        }//end if meniu file exists && both old and new index_limbaj >=0 
                    }//end if limbaje file exists
                }//end if oldL!=newL
            }//end if tip!=0
        }//end setlanguage method
        /// <summary>
        /// xpButton1 carries the Cancel text, so this only closes the form.
        /// </summary>
        private void xpButton1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A check of the new name beyond the list; newgeof_central asks the central servers.
        /// False keeps the form open.
        /// </summary>
        protected virtual bool verificare()
        {
            // The base form accepts every name that passed the local checks.
            return true;
        }

        private void xpButton2_Click(object sender, EventArgs e)
        {
            // The trimmed text is written back, so "  Zona A " is checked and stored as "Zona A".
            nume.Text = nume.Text.Trim();
            if (nume.Text.Length < 1)
            {
                MessageBox.Show("Nu ati introdus nimic la numele noului geofence");
            }
            else
            {
                // The comparison uses each item's ToString and is case-sensitive, so "zona" is
                // accepted when "Zona" is listed.
                for (int i = 0; i < geofuri.Items.Count; i++)
                {
                    if (geofuri.Items[i].ToString() == nume.Text)
                    {
                        MessageBox.Show("Exista deja un geofence cu acest nume");
                        return;
                    }
                }
                // The hook runs only after the empty and duplicate checks pass; a false result
                // leaves the form open with the typed name.
                if (!verificare())
                    return;
                // The name is appended at the end of the list and then shown as the current text
                // of the combo box.
                geofuri.Items.Add(nume.Text);
                geofuri.Text = nume.Text;
                this.Close();
            }
        }

    }
}
