/*
 * Manages the list of central point types shown in a sorted two-column list: a visible name and an
 * id column of zero width. The id names the preview image, which is loaded from
 * image/GIF/<id>.gif. Add and Edit open Add_tippunct_centrale with this form as owner. Delete
 * keeps the parent form in step: it first checks the parent's points, then updates the parent's
 * type lists and rewrites image/puncte_definite_centrale.txt. On construction, setlanguage reads
 * files under config and swaps control captions through ProcessControls. Imp-Exp copies this list
 * and the rows of image/puncte_definite.txt into an Import_Export_TipuriPuncte dialog.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Joaqs.UI;


namespace SELNODEX
{
    public class Tipuri_puncte_centrale : System.Windows.Forms.Form
    {
        private Joaqs.UI.XpComboBox xpComboBox1;
        /// <summary>
        /// Column 0 holds the type name and column 1 the id; the id column has width 0, so the id
        /// is hidden but is still used for image file names and for matching.
        /// </summary>
        internal System.Windows.Forms.ListView puncteexistente;
        private Joaqs.UI.XpButton xpButton1;
        private Joaqs.UI.XpButton xpButton2;
        private Joaqs.UI.XpButton xpButton3;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        internal System.Windows.Forms.PictureBox imagine;
        private Joaqs.UI.XpButton xpButton4;
        private Joaqs.UI.XpButton xpButton5;
        /// <summary>
        /// Holds the language name read from setari_curente.txt; "romana" is the value for which no
        /// caption replacement is done at startup.
        /// </summary>
        internal string limbaj = "romana";
        /// <summary>
        /// Column offset into meniu.txt for the startup language; while it stays 0, the startup
        /// pass skips meniu.txt entirely.
        /// </summary>
        internal int index_limbaj = 0;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Assigned after setlanguage in the constructor; the delete handler reads listView1,
        /// tippunct and lst_tip from it and calls deltip on it.
        /// </summary>
        internal geofpunctecentrale parinte = null;


        public Tipuri_puncte_centrale(geofpunctecentrale parinte)
        {
          //
          // Required for Windows Form Designer support
          //
          InitializeComponent();
          // Runs after InitializeComponent so that the captions to be replaced already exist; tip
          // 0 selects the startup path, which ignores the two strings.
          this.setlanguage(0, "", "");
          this.parinte = parinte;
        }


        protected override void Dispose( bool disposing )
        {
          if( disposing )
          {
            if( components != null )
            {
              components.Dispose();
            }
          }
          base.Dispose( disposing );
        }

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
            this.xpButton5 = new Joaqs.UI.XpButton();
            ((System.ComponentModel.ISupportInitialize)(this.imagine)).BeginInit();
            this.SuspendLayout();
            // 
            // xpComboBox1
            // 
            this.xpComboBox1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
            this.xpComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.xpComboBox1.Items.AddRange(new object[] {
                                                           "LargeIcon",
                                                           "SmallIcon",
                                                           "List",
                                                           "Details"});
            this.xpComboBox1.Location = new System.Drawing.Point(248, 204);
            this.xpComboBox1.Name = "xpComboBox1";
            this.xpComboBox1.Size = new System.Drawing.Size(100, 21);
            this.xpComboBox1.TabIndex = 1;
            this.xpComboBox1.Visible = false;
            this.xpComboBox1.SelectedIndexChanged += new System.EventHandler(this.xpComboBox1_SelectedIndexChanged);
            // 
            // puncteexistente
            // 
            this.puncteexistente.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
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
            this.imagine.Location = new System.Drawing.Point(248, 104);
            this.imagine.Name = "imagine";
            this.imagine.Size = new System.Drawing.Size(100, 100);
            this.imagine.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imagine.TabIndex = 3;
            this.imagine.TabStop = false;
            // 
            // xpButton1
            // 
            this.xpButton1.Location = new System.Drawing.Point(257, 6);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(86, 24);
            this.xpButton1.TabIndex = 4;
            this.xpButton1.Text = "Add";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // xpButton2
            // 
            this.xpButton2.Location = new System.Drawing.Point(257, 30);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(86, 24);
            this.xpButton2.TabIndex = 4;
            this.xpButton2.Text = "Edit";
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
            // 
            // xpButton3
            // 
            this.xpButton3.Location = new System.Drawing.Point(257, 54);
            this.xpButton3.Name = "xpButton3";
            this.xpButton3.Size = new System.Drawing.Size(86, 24);
            this.xpButton3.TabIndex = 4;
            this.xpButton3.Text = "Delete";
            this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
            // 
            // xpButton4
            // 
            this.xpButton4.Location = new System.Drawing.Point(257, 248);
            this.xpButton4.Name = "xpButton4";
            this.xpButton4.Size = new System.Drawing.Size(86, 24);
            this.xpButton4.TabIndex = 4;
            this.xpButton4.Text = "Close";
            this.xpButton4.Click += new System.EventHandler(this.xpButton4_Click);
            // 
            // xpButton5
            // 
            this.xpButton5.Location = new System.Drawing.Point(257, 78);
            this.xpButton5.Name = "xpButton5";
            this.xpButton5.Size = new System.Drawing.Size(86, 24);
            this.xpButton5.TabIndex = 5;
            this.xpButton5.Text = "Imp-Exp";
            this.xpButton5.Click += new System.EventHandler(this.xpButton5_Click);
            // 
            // Tipuri_puncte_centrale
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(360, 273);
            this.Controls.Add(this.xpButton5);
            this.Controls.Add(this.xpButton1);
            this.Controls.Add(this.imagine);
            this.Controls.Add(this.puncteexistente);
            this.Controls.Add(this.xpComboBox1);
            this.Controls.Add(this.xpButton2);
            this.Controls.Add(this.xpButton3);
            this.Controls.Add(this.xpButton4);
            this.Name = "Tipuri_puncte_centrale";
            this.Text = "Central point types";
            ((System.ComponentModel.ISupportInitialize)(this.imagine)).EndInit();
            this.ResumeLayout(false);

        }


        /// <summary>
        /// Replaces any caption exactly equal to oldt with newt on ctrl and its whole child tree,
        /// recursing through every child. Column headers and menu items are not in the Controls
        /// collection, so list views and menu strips are found by their lowercased type name and
        /// handled separately.
        /// </summary>
        public void ProcessControls(Control ctrl, string oldt, string newt)
        {
          //check the text of the control
          if(ctrl.Text == oldt)
            ctrl.Text = newt;

          //process all controls recursively
          foreach(Control c in ctrl.Controls)
          {
            if(c.Text == oldt)
            {
             c.Text = newt;
            }
            if(c.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
            {
              // Menu items live in a ToolStripItemCollection, not in Controls, so they need their
              // own recursive walk.
              SetToolStripItems(((MenuStrip)c).Items,oldt,newt);
            }
            if(c.GetType().ToString().ToLower().IndexOf("listview")>=0)
            {
              foreach(ColumnHeader cC in ((ListView)c).Columns)
              {
                if(cC.Text == oldt)
                {
                  cC.Text = newt;
                }
              }
            }
            ProcessControls(c, oldt, newt);
          }
        }


        /// <summary>
        /// Walks menu items depth first, renaming exact matches and descending into submenus. Items
        /// that are not ToolStripMenuItem, such as separators, are skipped. Any exception stops the
        /// walk and is shown in a message box instead of propagating.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
        {
          //process all items again recursively
          try
          {
            foreach (object dropDownItem in dropDownItems)
            {
              ToolStripMenuItem toolStripMenuItem = dropDownItem as ToolStripMenuItem;
              if (toolStripMenuItem != null)
              {
                 if(toolStripMenuItem.Text == oldt)
                 {
                  toolStripMenuItem.Text = newt;
                 }
                 if(toolStripMenuItem.HasDropDownItems)
                   SetToolStripItems(toolStripMenuItem.DropDownItems,oldt,newt);
              }
            }
          }
          catch(Exception q)
          {
            MessageBox.Show(q.Message, "SetToolStripItems",
              MessageBoxButtons.OK, MessageBoxIcon.Error); 
          }
        }


        internal void setlanguage(int tip, string oldL, string newL)
        {
          if(tip == 0)
          {
            // Startup path: it looks for a line beginning "Limbaj:". The check Length>8 needs at
            // least two characters after the colon, and the value is the rest trimmed. For
            // example, "Limbaj: english" gives Substring(7) = " english", which trims to
            // "english".
            if(File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
            {
              StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
              string input=null;
              while ((input = sr.ReadLine()) != null) 
              {
                if(input.IndexOf("Limbaj:")==0 && input.Length>8)
                {
                  limbaj = input.Substring(7).Trim().Trim('\t'); 
                  if(limbaj != "romana")
                  {
                    if(File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                    {
                      StreamReader sr2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                      string input2=null;
                      string[] words2 = null;
                      while ((input2 = sr2.ReadLine()) != null) 
                      {
                        words2 = input2.Split('\t');
                        // limbaje.txt rows are tab-separated: an integer index, then the language
                        // name. The first row whose name matches sets index_limbaj. int.Parse
                        // throws on a non-numeric index, and nothing here catches it.
                        if(words2.Length>1 && words2[1]==limbaj)
                        {
                          index_limbaj = int.Parse(words2[0]);
                          break;
                        }
                      }
                      sr2.Close();
                    }
                    if(index_limbaj>0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                    {
                      StreamReader sr2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                      string input2=null;
                      string[] words2 = null;
                      while ((input2 = sr2.ReadLine()) != null) 
                      {
                        words2 = input2.Split('\t');
                        // In meniu.txt, field 3 is the caption as built and field index+3 is its
                        // translation. For example, with index_limbaj 2, field 3 is replaced by
                        // field 5, and only on rows with at least 6 fields.
                        if (words2.Length>index_limbaj+3)
                            ProcessControls(this, words2[3], words2[index_limbaj+3]);
                      }
                      sr2.Close();
                    }
                  }
                }
              }
              sr.Close();
            }
          }
          else
          {
            //change the language from the tools/options screen
            if(oldL!=newL)
            {
              if(File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
              {
                StreamReader sr2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                string input2=null;
                string[] words2 = null;
                int index_limba_curenta = -1, index_limba_noua=-1;
                while ((input2 = sr2.ReadLine()) != null) 
                {
                  words2 = input2.Split('\t');
                  if(words2.Length>1 && words2[1] == oldL)
                  {
                    index_limba_curenta = int.Parse(words2[0]);
                  }
                  else
                    if(words2.Length>1 && words2[1] == newL)
                    {
                      index_limba_noua = int.Parse(words2[0]);
                    }
                }
                sr2.Close();
                if(index_limba_curenta>=0 && index_limba_noua>=0 &&
                  File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                {
                  StreamReader sr3 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                  string input3=null;
                  string[] words3 = null;
                  while ((input3 = sr3.ReadLine()) != null) 
                  {
                    words3 = input3.Split('\t');
                    // Texts go from the old language's column to the new one's. For example,
                    // indices 0 and 1 map field 3 to field 4 and need at least 5 fields per row.
                    if (words3.Length>Math.Max(index_limba_curenta,index_limba_noua)+3)
                        ProcessControls(this, words3[index_limba_curenta+3], words3[index_limba_noua+3]);
                  }
                  sr3.Close();
                }
              }
            }
          }
        }


        /// <summary>
        /// Changes the list view mode to the chosen item's text; text not among the four cases, or
        /// empty text, leaves the view as it is.
        /// </summary>
        private void xpComboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
          if(xpComboBox1.Text.Length>0)
          {
            switch(xpComboBox1.Text)
            {
              case "Details":
              {
                puncteexistente.View = View.Details;
                break;
              }
              case "LargeIcon":
              {
                puncteexistente.View = View.LargeIcon;
                break;
              }
              case "List":
              {
                puncteexistente.View = View.List;
                break;
              }
              case "SmallIcon":
              {
                puncteexistente.View = View.SmallIcon;
                break;
              }
            }
          }
        }

        /// <summary>
        /// Opens the add dialog modally; any exception while creating or showing it is swallowed.
        /// </summary>
        private void xpButton1_Click(object sender, System.EventArgs e)
        {
          try
          {
            Add_tippunct_centrale tip = new Add_tippunct_centrale(this);
            tip.tipecran = "add";
            tip.Text = "Tip nou de punct";
            tip.ShowDialog(this);
          }
          catch
          {}
        }

        private void puncteexistente_SelectedIndexChanged(object sender, System.EventArgs e)
        {
          if(puncteexistente.SelectedItems.Count>0)
          {
            // The preview file is image/GIF/<id>.gif taken from the hidden id column. A missing or
            // unreadable file makes Image.FromFile throw, and that is not caught here. When the
            // selection is cleared, the previous image stays.
            imagine.Image = Image.FromFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "GIF" + 
              Path.DirectorySeparatorChar + puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[1].Text + ".gif");
          }
        }

        private void xpButton2_Click(object sender, System.EventArgs e)
        {
          if(puncteexistente.SelectedItems.Count>0)
          {
            Add_tippunct_centrale tip = new Add_tippunct_centrale(this);
            tip.tipecran = "edit";
            tip.Text = "Editare tip punct";
            // Stores the original entry as "name<TAB>id", the same form the delete handler writes
            // per line to puncte_definite_centrale.txt.
            tip.fostadenumire = puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[0].Text + "\t" + 
              puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[1].Text;
            tip.denumire.Text = puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[0].Text;
            tip.cod.Text = puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[1].Text;
            // The image is loaded before the dialog is shown, so a missing GIF throws before the
            // edit dialog appears.
            tip.imagine.Image = Image.FromFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "GIF" +  
              Path.DirectorySeparatorChar + puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[1].Text + ".gif");
            tip.ShowDialog(this);
          }
          else
            MessageBox.Show("Nu ati selectat nici un tip de punct pentru a fi editat!");
        }

        /// <summary>
        /// Delete is blocked while any point in the parent uses the type. Otherwise the type is
        /// removed from the parent's combo box and type list and from the database via deltip, and
        /// then from this list. The stored file is rewritten last, from the rows that remain.
        /// </summary>
        private void xpButton3_Click(object sender, System.EventArgs e)
        {
          if(puncteexistente.SelectedItems.Count>0)
          {
            //check to see if there are points with this type
            for(int i=0;i<parinte.listView1.Items.Count;i++)
            {
              // Subitem 8 of each parent point row is compared to the type name only, not the id,
              // so another type with the same name also blocks the delete.
              if(parinte.listView1.Items[i].SubItems[8].Text == puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[0].Text)
              {
                MessageBox.Show("Mai exista inca puncte de acest tip. Nu puteti sterge acest tip de punct cat timp mai exista puncte de acest tip!");
                return;
              }
            }
            //remove the item from the combo box and the list view
            for(int i=0;i<parinte.tippunct.Items.Count;i++)
            {
              // Only the first combo entry whose text equals the name is removed.
              if(parinte.tippunct.Items[i].ToString() == puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[0].Text)
              {
                parinte.tippunct.Items.RemoveAt(i);
                break;
              }
            }
            for(int i=0;i<parinte.lst_tip.Items.Count;i++)
            {
              // lst_tip rows must match on both name and id; only the first match is removed.
              if(parinte.lst_tip.Items[i].SubItems[0].Text == puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[0].Text &&
                parinte.lst_tip.Items[i].SubItems[1].Text == puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[1].Text)
              {
                parinte.lst_tip.Items.RemoveAt(i);
                break;
              }
            }
            //remove the type from db
            parinte.deltip(puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[0].Text, puncteexistente.Items[puncteexistente.SelectedIndices[0]].SubItems[1].Text);
            //remove the items from the puncteexistente list
            puncteexistente.Items.RemoveAt(puncteexistente.SelectedIndices[0]);
            //rewrite the stored file with the remaining list
            using (StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "puncte_definite_centrale.txt"))
            {
              for(int i=0;i<puncteexistente.Items.Count;i++)
              {
                sw.WriteLine(puncteexistente.Items[i].SubItems[0].Text + "\t" + puncteexistente.Items[i].SubItems[1].Text );
                sw.Flush();
              }
            }
          }
          else
            MessageBox.Show("Nu ati selectat nici un tip punct pentru a fi sters!");
        }

        private void xpButton4_Click(object sender, System.EventArgs e)
        {
          this.Close();
        }

        /// <summary>
        /// Fills the dialog's ext list from this form's rows and its int list from
        /// image/puncte_definite.txt. Each file line must hold a tab between name and id, or
        /// wordsb[1] throws.
        /// </summary>
        private void xpButton5_Click(object sender, System.EventArgs e)
        {
          Import_Export_TipuriPuncte impex = new Import_Export_TipuriPuncte(this);
          impex.puncteexistente_ext.Items.Clear();
          for(int i=0;i<puncteexistente.Items.Count;i++)
          {
            impex.puncteexistente_ext.Items.Add(new ListViewItem(new string[2] {puncteexistente.Items[i].SubItems[0].Text, puncteexistente.Items[i].SubItems[1].Text}));
          }
          impex.puncteexistente_int.Items.Clear();
          if(File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "puncte_definite.txt"))
          {
            StreamReader obci = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "puncte_definite.txt");
            string inputb=null;
            string[] wordsb = null;
            while ((inputb = obci.ReadLine()) != null) 
            {
              wordsb = inputb.Split('\t');
              impex.puncteexistente_int.Items.Add(new ListViewItem(new string[2] {wordsb[0], wordsb[1]}));
            }
            obci.Close();
          }
          else
          {
            // When the file is absent this form is closed, but execution continues, so the
            // import/export dialog is still shown with an empty int list.
            MessageBox.Show("The puncte_definite.txt file was moved, removed or renamed unauthorised!");
            this.Close();
          }
          impex.ShowDialog();
        }
    }
}
