/*
 * Lets the user pick one point image for the Add_tippunct form that opens it. The constructor
 * builds one PozaPunct tile per GIF file in image/GIF under the current directory. It labels each
 * tile with a name from image/puncte_definite.txt and translates the form's texts through
 * setlanguage and ProcessControls, using the files in config. OK writes the single checked tile's
 * code and image back to the parent and closes; any other selection count only shows a message.
 * Cancel closes without touching the parent.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for ListaPuncte.
	/// </summary>
	public class ListaPuncte : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Language name read from the settings file; it stays "romana" when no setting is found.
		/// </summary>
		internal string limbaj="romana";
		/// <summary>
		/// Number from the first column of limbaje.txt for limbaj; 0 means no match, so texts keep
		/// their designer values.
		/// </summary>
		internal int    index_limbaj=0;
		internal int    nrpoze=0;
		/// <summary>
		/// Tiles in file listing order; the OK message reports a tile's 1-based position in this
		/// array.
		/// </summary>
		internal PozaPunct[] pozele=null;
		/// <summary>
		/// Form that receives the chosen code and image on OK.
		/// </summary>
		private Add_tippunct parinte=null;
		private Joaqs.UI.XpButton xpButton1;
		private Joaqs.UI.XpButton xpButton2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ListaPuncte(Add_tippunct parinte)
		{
			InitializeComponent();
			// Runs after InitializeComponent so the designer texts exist to be replaced; the tiles
			// are added later, so their texts are not translated here.
			setlanguage(0, "", "");
			
			this.parinte=parinte;
			DirectoryInfo di = new DirectoryInfo(Directory.GetCurrentDirectory()+
							Path.DirectorySeparatorChar+"image"+
							Path.DirectorySeparatorChar+"GIF");
			string files="";
			foreach(FileInfo f in di.GetFiles("*.gif")){
				// Names are gathered into one tab-separated string and split back into an array
				// below.
				files+=(files.Length>0?"\t":"")+f.Name;
			}
			string[] g=files.Split("\t".ToCharArray());
			
			nrpoze=g.Length;
			pozele=new PozaPunct[nrpoze];
			panel1.SuspendLayout();
        	for(int poza=0;poza<nrpoze;poza++){
				pozele[poza]= new PozaPunct(this);
			    // 
			    // pozele[poza]
			    // 
			    pozele[poza].Location = new System.Drawing.Point(100*poza, 0);
			    pozele[poza].Name = "poza"+(poza+1).ToString();
			    pozele[poza].Size = new System.Drawing.Size(100, 140);
				pozele[poza].imagine.Image=
					Image.FromFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
								   "image"+Path.DirectorySeparatorChar+"GIF"+Path.DirectorySeparatorChar+
								   g[poza]);
				// The tile's code is the file name without its extension, e.g. "x.gif" gives "x";
				// OK later rebuilds the path from this code.
				pozele[poza].cod.Text=Path.GetFileNameWithoutExtension(g[poza]);
			    this.panel1.Controls.Add(pozele[poza]);
			}
			this.panel1.ResumeLayout();
        	
        	//citesc denumirile tipurilor de puncte
			StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
											  "image"+Path.DirectorySeparatorChar+
											  "puncte_definite.txt");
			String linie=null;
			while((linie=sr.ReadLine())!=null){
		    	// Each line is name, tab, code; a line without a tab is skipped.
		    	string[] endlin=linie.Split("\t".ToCharArray());
				for(int poza=0;poza<nrpoze;poza++){
					// Every tile is compared with every line, so when a code appears on several
					// lines the last name wins.
					if(endlin.Length>1 && pozele[poza].cod.Text==endlin[1]) pozele[poza].denumire.Text=endlin[0];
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
			this.xpButton1.Location = new System.Drawing.Point(211, 164);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(82, 24);
			this.xpButton1.TabIndex = 1;
			this.xpButton1.Text = "OK";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// xpButton2
			// 
			this.xpButton2.Location = new System.Drawing.Point(307, 164);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(82, 24);
			this.xpButton2.TabIndex = 1;
			this.xpButton2.Text = "Cancel";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// ListaPuncte
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.ClientSize = new System.Drawing.Size(600, 191);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.xpButton2);
			this.Name = "ListaPuncte";
			this.Text = "Point list";
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Recursively replaces any text equal to oldt with newt on ctrl and all its descendants,
		/// including menu items and list view column headers; texts that differ are left unchanged.
		/// </summary>
		public void ProcessControls(Control ctrl, string oldt, string newt)
		{ 
			if (ctrl.Text == oldt) 
				ctrl.Text = newt;
			
            foreach (Control locBufCtrl in ctrl.Controls)
            {
				if (locBufCtrl.Text == oldt) 
					locBufCtrl.Text = newt;

				// Menus and list views are recognised by a substring of the lowercase full type
				// name, then cast to MenuStrip or ListView.
				if (locBufCtrl.GetType().ToString().ToLower().IndexOf("menustrip") >= 0) 
					SetToolStripItems(((MenuStrip)locBufCtrl).Items, oldt, newt);

				if (locBufCtrl.GetType().ToString().ToLower().IndexOf("listview") >= 0) 
					foreach (ColumnHeader ch in ((ListView)locBufCtrl).Columns)
						if (ch.Text == oldt) 
							ch.Text = newt;

                ProcessControls(locBufCtrl, oldt, newt);
			}
		}

        /// <summary>
        /// Walks menu items and their dropdowns recursively; entries that are not ToolStripMenuItem
        /// are skipped, and any exception is shown in a message box rather than thrown.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
        {
            try
            {
                ToolStripMenuItem tsmiTool;
                foreach (Object tsiTool in dropDownItems)
                {
                    tsmiTool = tsiTool as ToolStripMenuItem;
                    if (tsmiTool != null)
                    {
						if (tsmiTool.Text == oldt) 
							tsmiTool.Text = newt;
						
						if (tsmiTool.HasDropDownItems)
                            SetToolStripItems(tsmiTool.DropDownItems, oldt, newt);
                    }
                }
            }
            catch (Exception Err)
            {
				MessageBox.Show(Err.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

		/// <summary>
		/// With tip 0, reads the saved language and translates from the base column; otherwise
		/// translates the texts from language oldL to newL, doing nothing when they are equal.
		/// </summary>
		internal void setlanguage(int tip, string oldL, string newL)
		{
			if(tip==0){
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
							   "config"+Path.DirectorySeparatorChar+"setari_curente.txt")){
					StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
					                              "config"+Path.DirectorySeparatorChar+
					                              "setari_curente.txt");
					String linie=null;
					while((linie=sr.ReadLine())!=null){
						// "Limbaj:" is 7 characters, so Substring(7) keeps the value; e.g.
						// "Limbaj:\tenglish" gives "english" after trimming.
						if(linie.IndexOf("Limbaj:")==0 && linie.Length>8){
							limbaj=linie.Substring(7).Trim().Trim("\t".ToCharArray());
							// For "romana" no lookup is made and index_limbaj stays 0.
							if(limbaj!="romana"){
								if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
											   "config"+Path.DirectorySeparatorChar+"limbaje.txt")){
									StreamReader sr2=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
									                               "config"+Path.DirectorySeparatorChar+"limbaje.txt");
									String linie2=null;
									string[] endlin2=null;
									while((linie2=sr2.ReadLine())!=null){
										endlin2=linie2.Split("\t".ToCharArray());
										if(endlin2.Length>1 && endlin2[1]==limbaj){
											// Takes the first matching line; a non-numeric first
											// column makes int.Parse throw.
											index_limbaj=int.Parse(endlin2[0]);
											break;
										}
									}
									sr2.Close();
								}
								if(index_limbaj>0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
											   					 "config"+Path.DirectorySeparatorChar+"meniu.txt")){
									StreamReader sr3=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
									                               "config"+Path.DirectorySeparatorChar+"meniu.txt");
									String linie3=null;
									string[] endlin3=null;
									while((linie3=sr3.ReadLine())!=null){
										endlin3=linie3.Split("\t".ToCharArray());
										// meniu.txt holds the base text in column 3 and language n
										// in column n+3; a short line is skipped.
										if(endlin3.Length>index_limbaj+3)
											ProcessControls(this, endlin3[3], endlin3[index_limbaj+3]);
									}
									sr3.Close();
								}
							}
						}
					}
					sr.Close();
				}     						
			}
			else{
				if(oldL!=newL){
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
								   "config"+Path.DirectorySeparatorChar+"limbaje.txt")){
						StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
						                              "config"+Path.DirectorySeparatorChar+"limbaje.txt");
						String linie=null;
						string[] endlin=null;
						// -1 marks a language not found; both must be found before meniu.txt is
						// read, and the last matching line wins for each.
						int oldindex=-1, newindex=-1;
						while((linie=sr.ReadLine())!=null){
							endlin=linie.Split("\t".ToCharArray());
							if(endlin.Length>1 && endlin[1]==oldL){
								oldindex=int.Parse(endlin[0]);
							}
							else if(endlin.Length>1 && endlin[1]==newL){
								newindex=int.Parse(endlin[0]);
							}
						}
						sr.Close();
						if(oldindex>=0 && newindex>=0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
									   "config"+Path.DirectorySeparatorChar+"meniu.txt")){
							StreamReader sr2=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
							                               "config"+Path.DirectorySeparatorChar+"meniu.txt");
							String linie2=null;
							string[] endlin2=null;
							while((linie2=sr2.ReadLine())!=null){
								endlin2=linie2.Split("\t".ToCharArray());
								// Both columns must exist, e.g. oldindex 1 and newindex 2 need at
								// least 6 fields.
								if(endlin2.Length>Math.Max(oldindex,newindex)+3)
									this.ProcessControls(this, endlin2[oldindex+3], endlin2[newindex+3]);
							}
							sr2.Close();
						}
					}     						
				}
			}
		}
	
		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			int selectate=0;
			string cod="";
			string tipuri="";
			for(int i=0; i<nrpoze;i++){
				if(pozele[i].CheckBox.Checked){
					selectate++;
					cod+=(cod.Length>0?"\n":"")+pozele[i].cod.Text;
					// Positions are 1-based and joined with ';', then shown one per line if
					// several are checked.
					tipuri+=(tipuri.Length>0?";":"")+(i+1).ToString();
				}
			}
			// Exactly one checked tile is required; more or none only shows a message and leaves
			// the form open.
			if(selectate>1){
				MessageBox.Show("Ati selectat mai mult de o imagine, si anume pozitiile: \r\n"+tipuri.Replace(";", "\r\n"));
			}
			else if(selectate==0){
				MessageBox.Show("Nu ati selectat nici o imagine");
			}
			else{
				this.parinte.cod.Text=cod;				
				// The image path is rebuilt from the code, so it matches the GIF the tile was
				// loaded from.
				this.parinte.imagine.Image=
					Image.FromFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+
								   "image"+Path.DirectorySeparatorChar+"GIF"+Path.DirectorySeparatorChar+
								   cod+".gif");
				this.Close();
			}
		}

		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			// Closes without changing the parent.
			this.Close();
		}
	}
}
