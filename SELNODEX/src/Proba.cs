/*
 * Lays out a form that hosts a Flash ActiveX control and relabels its controls from tab-separated
 * text files under the config folder of the current working directory. The constructor runs
 * setlanguage in startup mode: it reads the saved language name, looks up that language's column
 * number, and then walks the control tree through ProcessControls for each line of the menu file.
 * ProcessControls replaces any text that exactly equals a source string, descending into menu
 * strips through SetToolStripItems and into list view column headers. limbaj and index_limbaj hold
 * the state that this pass leaves behind.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for Proba.
	/// </summary>
	public class Proba : System.Windows.Forms.Form
	{
        /// <summary>
        /// Designer container; Dispose releases it only when it was created.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Language name read from the settings file; the default value means no relabeling is done
        /// at startup.
        /// </summary>
        internal string limbaj = "romana";
        /// <summary>
        /// Column offset of the current language in the menu file, where translated text sits at
        /// field index_limbaj + 3; 0 leaves the designer texts untouched.
        /// </summary>
        internal int index_limbaj = 0;

        /// <summary>
        /// Flash ActiveX host whose initial state is restored from the form's resources in
        /// InitializeComponent.
        /// </summary>
        private AxShockwaveFlashObjects.AxShockwaveFlash axShockwaveFlash1;

        public Proba()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Must run after InitializeComponent, because the lookup matches the texts the
            // designer has just assigned.
            setlanguage(0, "", "");
        }

        /// <summary>
        /// Replaces the text oldt with newt, matched exactly and case-sensitively, on ctrl and on
        /// every control nested under it, at any depth.
        /// </summary>
        public void ProcessControls(Control ctrl, string oldt, string newt)
        {
            // On the first call this renames the form's own caption, since ctrl is the form
            // itself.
            if(ctrl.Text == oldt) ctrl.Text = newt;

            foreach(Control item in ctrl.Controls)
            {
                //Each control can be handled here
                if(item.Text == oldt) item.Text = newt;
                // Chosen by the lowercased type name, so any control whose full type name contains
                // "menustrip" is cast to MenuStrip and its items are searched as well.
                if(item.GetType().ToString().ToLower().IndexOf("menustrip") >= 0) SetToolStripItems(((MenuStrip)item).Items, oldt, newt);
                // Column headers are not child controls, so they are matched here rather than by
                // the recursion.
                if(item.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                {
                    foreach(ColumnHeader cha in ((ListView)item).Columns)
                        if(cha.Text == oldt) cha.Text = newt;
                }
                // Each child is checked again at the top of the recursive call; after a
                // replacement its text is newt, so a second replacement only happens when newt
                // equals oldt.
                ProcessControls(item, oldt, newt);
            }
        }

        /// <summary>
        /// Renames menu items in a tool strip collection and in all their submenus.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
        {
            try
            {
                foreach(object item in dropDownItems)
                {
                    // Items that are not ToolStripMenuItem (for example separators) are skipped
                    // and their texts are left unchanged.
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
                // Any exception stops the walk over the rest of this collection and is shown in a
                // message box.
                MessageBox.Show(e.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// With tip 0 it applies the saved language at startup and ignores oldL and newL; with any
        /// other tip it relabels from language oldL to language newL.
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
                        // "Limbaj:" must start the line and be followed by at least two more
                        // characters; each line that matches is processed in turn.
                        if(something.IndexOf("Limbaj:") == 0 && something.Length > 8)
                        {
                            // Takes everything after the 7-character key and trims surrounding
                            // whitespace and tabs, e.g. "Limbaj: english" gives "english".
                            limbaj = something.Substring(7).Trim().Trim(new char[] {'\t'});

                            // Texts in the base language are the designer texts, so nothing needs
                            // replacing.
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
                                        // In the languages file, field 0 is the number and field 1
                                        // is the name; the first line with a matching name wins,
                                        // and a non-numeric number makes int.Parse throw.
                                        if(command2.Length > 1 && command2[1] == limbaj)
                                        {
                                            index_limbaj = int.Parse(command2[0]);
                                            break;
                                        }
                                    }
                                    linie2.Close();
                                }
                                // index_limbaj stays 0 when the name was not found, which skips
                                // the menu pass.
                                if(index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                                {
                                    StreamReader linie2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                                    string something2 = null;
                                    string[] command2 = null;
                                    while((something2 = linie2.ReadLine()) != null)
                                    {
                                        command2 = something2.Split(new char[] {'\t'});
                                        // Field 3 holds the source text. For example, with
                                        // index_limbaj 1 the line "a\tb\tc\tIesire\tExit" has 5
                                        // fields, which is more than 4, so "Iesire" becomes
                                        // "Exit".
                                        if(command2.Length > index_limbaj + 3)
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
                // When the two languages are equal there is nothing to swap.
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
                            // Uses else-if because oldL and newL differ at this point; if a name
                            // appears on several lines, its last line sets the index.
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
                        // Index 0 is allowed here and points at field 3, the base text, so it is
                        // possible to switch back to the base language.
                        if(vechi >= 0 && nou >= 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                        {
                            StreamReader linie = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                            string something;
                            string[] command = null;
                            while((something = linie.ReadLine()) != null)
                            {
                                command = something.Split(new char[] {'\t'});
                                // Both fields must exist. For example, vechi 0 and nou 2 need more
                                // than 5 fields and replace field 3 with field 5.
                                if(command.Length > Math.Max(vechi, nou) + 3)
                                    ProcessControls(this, command[vechi + 3], command[nou + 3]);
                            }
                            linie.Close();
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not during
			// finalization.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Proba));
			this.axShockwaveFlash1 = new AxShockwaveFlashObjects.AxShockwaveFlash();
			((System.ComponentModel.ISupportInitialize)(this.axShockwaveFlash1)).BeginInit();
			this.SuspendLayout();
			// 
			// axShockwaveFlash1
			// 
			this.axShockwaveFlash1.Enabled = true;
			this.axShockwaveFlash1.Location = new System.Drawing.Point(13, 13);
			this.axShockwaveFlash1.Name = "axShockwaveFlash1";
			this.axShockwaveFlash1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axShockwaveFlash1.OcxState")));
			this.axShockwaveFlash1.Size = new System.Drawing.Size(192, 192);
			this.axShockwaveFlash1.TabIndex = 0;
			// 
			// Proba
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 262);
			this.Controls.Add(this.axShockwaveFlash1);
			this.Name = "Proba";
			this.Text = "Proba";
			((System.ComponentModel.ISupportInitialize)(this.axShockwaveFlash1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
