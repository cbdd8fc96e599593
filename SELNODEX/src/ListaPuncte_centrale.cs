/*
 * Shows every GIF in image/GIF as a row of PozaPunct_centrale tiles in a scrolling panel and
 * labels each tile from image/puncte_definite_centrale.txt. On OK, it writes the code and picture
 * of the one checked tile back into the Add_tippunct_centrale window that opened it. The
 * constructor runs translation first, through setlanguage and the config files, while only the
 * designer controls exist. It then fills pozele and nrpoze once, and the OK handler reads them
 * later. parinte is kept only so that handler has somewhere to write the result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Joaqs.UI;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for ListaPuncte.
	/// </summary>
	public class ListaPuncte_centrale : System.Windows.Forms.Form
	{
        /// <summary>
        /// Language name read from the "Limbaj:" line of setari_curente.txt; it stays "romana" when
        /// that line is absent.
        /// </summary>
        internal string limbaj = "romana";
        /// <summary>
        /// Number taken from column 0 of the matching limbaje.txt line; 0 leaves every text in
        /// Romanian.
        /// </summary>
        internal int index_limbaj = 0;

        /// <summary>
        /// Tile count, always equal to pozele.Length once the constructor finishes.
        /// </summary>
        internal int nrpoze = 0;
        internal PozaPunct_centrale[] pozele = null;
        private Panel panel1;
        private XpButton xpButton1;
        private XpButton xpButton2;
        /// <summary>
        /// Receives the chosen code and image in xpButton1_Click.
        /// </summary>
        private Add_tippunct_centrale parinte = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public ListaPuncte_centrale(Add_tippunct_centrale parinte)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Runs before the tiles exist, so only the panel, the buttons and the form caption can
            // be renamed.
            setlanguage(0, "", "");
            this.parinte = parinte;
            //defineste nr de poze
            DirectoryInfo d = new DirectoryInfo( Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "GIF");
            // File names are joined with tabs and then split back into allwords; for a.gif and
            // b.gif the joined string is "a.gif\tb.gif", which gives two entries.
            string afisare = "";
            FileInfo[] Files = d.GetFiles("*.gif");
            foreach (FileInfo file in Files)
            {
                afisare += (afisare.Length > 0 ? "\t" : "") + file.Name;
            }
            String[] allwords = afisare.Split(new Char[] { '\t' });
            nrpoze = allwords.Length;
            //crearea efectiva a vectorului de pozepuncte!!!!!
            pozele = new PozaPunct_centrale[nrpoze];
            // Layout is suspended while the tiles are added and resumed once after the loop.
            panel1.SuspendLayout();
            for (int k = 0; k < nrpoze; k++)
            {
                pozele[k] = new PozaPunct_centrale(this);
                // Tiles sit on one row in 100-pixel steps, so the third tile starts at x = 200;
                // panel1 has AutoScroll, so tiles past its 600-pixel width are reached by
                // scrolling.
                pozele[k].Location = new System.Drawing.Point(100 * k, 0);
                pozele[k].Name = "poza" + (k + 1);
                pozele[k].Size = new System.Drawing.Size(100, 140);
                pozele[k].imagine.Image = Image.FromFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "GIF" + Path.DirectorySeparatorChar + allwords[k]);
                // The code is the file name without ".gif", so "P12.gif" gives "P12"; the OK
                // handler rebuilds the path by appending ".gif" again.
                pozele[k].cod.Text = allwords[k].Replace(".gif", "");
                panel1.Controls.Add(pozele[k]);
            }
            panel1.ResumeLayout();
            StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "puncte_definite_centrale.txt");
            String sir = null;
            while ((sir = sr.ReadLine()) != null)
            {
                // Each line is "<label>\t<code>", and a line with no tab is skipped. When
                // a code appears more than once, the last matching line sets the label.
                string[] words = sir.Split(new Char[] { '\t' });
                if (words.Length < 2)
                    continue;
                for (int k = 0; k < nrpoze; k++)
                {
                    // The match is an exact, case-sensitive string comparison against column 1.
                    if (pozele[k].cod.Text == words[1])
                        pozele[k].denumire.Text = words[0];
                }
            }
            sr.Close();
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.xpButton1 = new Joaqs.UI.XpButton();
            this.xpButton2 = new Joaqs.UI.XpButton();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(600, 160);
            this.panel1.TabIndex = 0;
            // 
            // xpButton1
            // 
            this.xpButton1.Location = new System.Drawing.Point(210, 164);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(85, 24);
            this.xpButton1.TabIndex = 1;
            this.xpButton1.Text = "OK";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // xpButton2
            // 
            this.xpButton2.Location = new System.Drawing.Point(306, 164);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(85, 24);
            this.xpButton2.TabIndex = 1;
            this.xpButton2.Text = "Cancel";
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
            // 
            // ListaPuncte_centrale
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(600, 191);
            this.Controls.Add(this.xpButton1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.xpButton2);
            this.Name = "ListaPuncte_centrale";
            this.Text = "Central point list";
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Sets newt on ctrl and on every descendant whose Text equals oldt. It also covers menu
        /// items of MenuStrip children and column headers of ListView children, descending through
        /// nested controls by recursion.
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
                // The type is found by its lowercased full name containing "menustrip", so any
                // type whose name contains that text is cast to MenuStrip.
                if (ctrlChild.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
                {
                    SetToolStripItems(((MenuStrip)ctrlChild).Items, oldt, newt);
                }
                if (ctrlChild.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                {
                    // Column headers are not controls, so the recursion below would never reach
                    // them; they are renamed here instead.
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

            // An exception shows a message box and stops the walk, leaving the remaining items of
            // this collection unrenamed.
            try
            {
                foreach (Object obj in dropDownItems)
                {
                    // Items that are not ToolStripMenuItem, such as separators, are skipped.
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
                        // The line must start with "Limbaj:" and be longer than 8 characters. For
                        // "Limbaj: engleza", Substring(7) gives " engleza", and trimming gives
                        // "engleza".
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
                                        // The first line whose column 1 equals limbaj sets the
                                        // index, and the loop stops there.
                                        if (words.Length > 1 && words[1] == limbaj)
                                        {
                                            index_limbaj = Int32.Parse(words[0]);
                                            break;
                                        }
                                    }
                                    srl.Close();
                                }
                                // meniu.txt column 3 holds the Romanian text and column
                                // index_limbaj + 3 holds the translation; with index 1, column 3
                                // is replaced by column 4.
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
                // This branch switches directly from language oldL to language newL, using both
                // indices from limbaje.txt.
                if(oldL!=newL)
                {
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                    {
                        StreamReader srl = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                        String sirl = null;
                        string[] words = null;
                        // -1 means not found; if either name is missing, nothing is renamed.
                        int oldindex_limbaj=-1, newindex_limbaj=-1;
                        while ((sirl = srl.ReadLine()) != null)
                        {
                            words = sirl.Split(new Char[] { '\t' });
                            // Because of the else-if, a line matching oldL is never also tested
                            // against newL.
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
                                // The line must reach the larger of the two columns; with old 1
                                // and new 2, at least 6 columns are needed, and column 4 is
                                // replaced by column 5.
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
        /// Counts the checked tiles, gathering their codes joined by newlines and their 1-based
        /// positions joined by ';'. With exactly one checked tile, it fills the parent and closes;
        /// with none or several, it shows a message and the form stays open.
        /// </summary>
        private void xpButton1_Click(object sender, EventArgs e)
        {
            int nrselectate = 0;
            string seldenumire = "";
            string selcod = "";
            for (int i = 0; i < nrpoze; i++)
            {
                if (pozele[i].CheckBox.Checked)
                {
                    nrselectate++;
                    seldenumire += (seldenumire.Length > 0 ? "\n" : "") + pozele[i].cod.Text;
                    selcod += (selcod.Length > 0 ? ";" : "") + (i+1);
                }
            }
            if (nrselectate > 1)
            {
                // Positions are shown one per line, so "2;5" becomes "2\r\n5".
                MessageBox.Show("Ati selectat mai mult de o imagine, si anume pozitiile: \r\n" + selcod.Replace(";", "\r\n"));
            }
            else if(nrselectate==0)
            {
                MessageBox.Show("Nu ati selectat nici o imagine");
            }
            else
            {
                // With a single selection, seldenumire holds one code with no separator, so it is
                // also a valid file name stem.
                parinte.cod.Text = seldenumire;
                parinte.imagine.Image = Image.FromFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "GIF" + Path.DirectorySeparatorChar + seldenumire + ".gif");
                this.Close();
            }
        }

        /// <summary>
        /// Closes without touching parinte.
        /// </summary>
        private void xpButton2_Click(object sender, EventArgs e)
        {
            this.Close();
        }
	}
}
