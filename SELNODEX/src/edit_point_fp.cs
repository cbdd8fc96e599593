/*
 * Dialog that reassigns a point in the parent FP form's list to another map, point and address
 * taken from clienti.txt. Picking a map fills the point list, and picking a point fills the
 * address list. Save copies the matching clienti.txt record into the parent's selected row, then
 * copies every row of smK_EditListView1 back into listView2. At construction, control captions are
 * translated through the config files setari_curente.txt, limbaje.txt and meniu.txt.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web;

using System.Xml.Serialization;




namespace SELNODEX
{
	public class edit_point_fp : System.Windows.Forms.Form
	{
		
		
		/// <summary>
		/// Parent form whose smK_EditListView1, listView2 and indici are read and written by Save.
		/// </summary>
		internal FP parinte;
		private Joaqs.UI.XpButton alege;
		
		private Joaqs.UI.XpButton save1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		internal System.Windows.Forms.ComboBox punct;
		internal System.Windows.Forms.ComboBox harta;
		internal System.Windows.Forms.ComboBox adresa;
		
		/// <summary>
		/// Current language name; "romana" means the captions stay as designed.
		/// </summary>
		internal string limbaj = "romana";
		/// <summary>
		/// Column number of the current language in limbaje.txt; 0 means no translation was
		/// applied.
		/// </summary>
		internal int index_limbaj = 0;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		#region oooooo
		public edit_point_fp(FP parinte)
		{
			
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Translation runs before parinte is set; this works because setlanguage never uses
			// parinte.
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
			this.alege = new Joaqs.UI.XpButton();
			this.punct = new System.Windows.Forms.ComboBox();
			this.save1 = new Joaqs.UI.XpButton();
			this.harta = new System.Windows.Forms.ComboBox();
			this.adresa = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// alege
			// 
			this.alege.BackColor = System.Drawing.Color.LightGray;
			this.alege.Location = new System.Drawing.Point(187, 88);
			this.alege.Name = "alege";
			this.alege.Size = new System.Drawing.Size(102, 22);
			this.alege.TabIndex = 8;
			this.alege.Text = "Exit";
			this.alege.UseVisualStyleBackColor = false;
			this.alege.Click += new System.EventHandler(this.alege_Click);
			// 
			// punct
			// 
			this.punct.BackColor = System.Drawing.Color.PapayaWhip;
			this.punct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.punct.DropDownWidth = 300;
			this.punct.Location = new System.Drawing.Point(133, 30);
			this.punct.Name = "punct";
			this.punct.Size = new System.Drawing.Size(238, 21);
			this.punct.Sorted = true;
			this.punct.TabIndex = 6;
			this.punct.SelectedIndexChanged += new System.EventHandler(this.punct_SelectedIndexChanged);
			// 
			// save1
			// 
			this.save1.BackColor = System.Drawing.Color.LightGray;
			this.save1.Location = new System.Drawing.Point(84, 88);
			this.save1.Name = "save1";
			this.save1.Size = new System.Drawing.Size(102, 22);
			this.save1.TabIndex = 7;
			this.save1.Text = "Save";
			this.save1.UseVisualStyleBackColor = false;
			this.save1.Click += new System.EventHandler(this.save1_Click);
			// 
			// harta
			// 
			this.harta.BackColor = System.Drawing.Color.PapayaWhip;
			this.harta.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.harta.DropDownWidth = 300;
			this.harta.Location = new System.Drawing.Point(133, 6);
			this.harta.Name = "harta";
			this.harta.Size = new System.Drawing.Size(238, 21);
			this.harta.Sorted = true;
			this.harta.TabIndex = 6;
			this.harta.SelectedIndexChanged += new System.EventHandler(this.harta_SelectedIndexChanged);
			// 
			// adresa
			// 
			this.adresa.BackColor = System.Drawing.Color.PapayaWhip;
			this.adresa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.adresa.DropDownWidth = 300;
			this.adresa.Location = new System.Drawing.Point(133, 54);
			this.adresa.Name = "adresa";
			this.adresa.Size = new System.Drawing.Size(238, 21);
			this.adresa.Sorted = true;
			this.adresa.TabIndex = 6;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(119, 16);
			this.label1.TabIndex = 9;
			this.label1.Text = "Point";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(119, 16);
			this.label2.TabIndex = 9;
			this.label2.Text = "Map";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(119, 16);
			this.label3.TabIndex = 9;
			this.label3.Text = "Address";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edit_point_fp
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(373, 113);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.alege,
				this.punct,
				this.save1,
				this.harta,
				this.adresa,
				this.label2,
				this.label3,
				this.label1});
			this.Name = "edit_point_fp";
			this.Text = "Edit points";
			this.ResumeLayout(false);
		}
		#endregion
		
		/// <summary>
		/// Replaces the caption oldt with newt on ctrl and on every nested child, on menu strip
		/// items, and on list view column headers, by recursing down the control tree.
		/// </summary>
		public void ProcessControls(System.Windows.Forms.Control ctrl, string oldt, string newt)
		{
			if (ctrl.Text == oldt)
			{
				ctrl.Text = newt;
			}
			foreach (System.Windows.Forms.Control cTemp in ctrl.Controls)
			{
				if (cTemp.Text == oldt)
				{
					cTemp.Text = newt;
				}
				// The type is matched by name, and its menu items are then walked by
				// SetToolStripItems.
				if (cTemp.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
				{
					SetToolStripItems(((MenuStrip)cTemp).Items, oldt, newt);
				}
				if (cTemp.GetType().ToString().ToLower().IndexOf("listview") >= 0)
				{
					foreach (ColumnHeader ch in ((ListView)cTemp).Columns)
					{
						if (ch.Text == oldt)
						{
							ch.Text = newt;
						}
					}
				}
				ProcessControls(cTemp, oldt, newt);
			}
		}
		/// <summary>
		/// Recursively renames ToolStripMenuItem entries and their drop-down children; other item
		/// types are skipped, and any exception is shown in a message box instead of being
		/// rethrown.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
		{
			try {
				foreach (object item in dropDownItems)
				{
					ToolStripMenuItem itemAsMenu = item as ToolStripMenuItem;
					if (itemAsMenu != null)
					{
						if (itemAsMenu.Text == oldt)
						{
							itemAsMenu.Text = newt;
						}
						if (itemAsMenu.HasDropDownItems)
						{
							SetToolStripItems(itemAsMenu.DropDownItems, oldt, newt);
						}
					}
				}
			} catch (Exception e) {
				MessageBox.Show(e.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// With tip 0, reads the saved language and translates from the designed captions. With any
		/// other tip, translates from language oldL to newL. In meniu.txt, a language with index n
		/// takes its text from tab column n+3, and column 3 holds the designer captions.
		/// </summary>
		internal void setlanguage(int tip, string oldL, string newL)
		{
			if (tip == 0)
			{
				if (File.Exists(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt"))
				{
					StreamReader f = File.OpenText(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt");
					string linie = null;
					while ((linie = f.ReadLine()) != null)
					{
						if ((linie.IndexOf("Limbaj:") == 0) && (linie.Length > 8))
						{
							// "Limbaj:" is 7 characters long, so Substring(7) keeps the value. For
							// example, "Limbaj:\tenglish" gives "english".
							limbaj = linie.Substring(7).Trim().Trim('\t');
							if (limbaj != "romana")
							{
								if (File.Exists(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
								{
									StreamReader fr = File.OpenText(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
									string linieX = null;
									string[] linieS = null;
									while ((linieX = fr.ReadLine()) != null)
									{
										linieS = linieX.Split('\t');
										if ((linieS.Length > 1) && (linieS[1] == limbaj))
										{
											// limbaje.txt lines are "index<TAB>name"; the first
											// line whose name matches supplies the index.
											index_limbaj = int.Parse(linieS[0]);
											break;
										}
									}
									fr.Close();
								}
								if ((index_limbaj > 0) && File.Exists(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
								{
									StreamReader fr = File.OpenText(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
									string linieX = null;
									string[] linieS = null;
									while ((linieX = fr.ReadLine()) != null)
									{
										linieS = linieX.Split('\t');
										// Rows too short to hold the language's column are
										// skipped. For example, index 2 needs at least 6 fields
										// and maps column 3 to column 5.
										if (linieS.Length > index_limbaj + 3)
											ProcessControls(this, linieS[3], linieS[index_limbaj + 3]);
									}
									fr.Close();
								}
							}
						}
					}
					f.Close();
				}
			}
			else
			{
				// Nothing happens when the two languages are equal.
				if (oldL != newL)
				{
					if (File.Exists(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
					{
						StreamReader fr = File.OpenText(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
						string linieX = null;
						string[] linieS = null;
						int oldIndex = -1, newIndex = -1;
						while ((linieX = fr.ReadLine()) != null)
						{
							linieS = linieX.Split('\t');
							// Both indexes start at -1 and must both be found before meniu.txt is
							// read.
							if ((linieS.Length > 1) && (linieS[1] == oldL))
							{
								oldIndex = int.Parse(linieS[0]);
							}
							else if ((linieS.Length > 1) && (linieS[1] == newL))
							{
								newIndex = int.Parse(linieS[0]);
							}
						}
						fr.Close();
						if ((oldIndex >= 0) && (newIndex >= 0) && File.Exists(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
						{
							fr = File.OpenText(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
							string linieX_meniu = null;
							string[] linieS_meniu = null;
							while ((linieX_meniu = fr.ReadLine()) != null)
							{
								linieS_meniu = linieX_meniu.Split('\t');
								// A row must reach the higher of the two columns. For example,
								// indexes 1 and 3 need more than 6 fields and translate column 4
								// to column 6.
								if (linieS_meniu.Length > Math.Max(oldIndex, newIndex) + 3)
									ProcessControls(this, linieS_meniu[oldIndex + 3], linieS_meniu[newIndex + 3]);
							}
							fr.Close();
						}
					}
				}
			}
		}
		#endregion
		#region modific_adresa
		/// <summary>
		/// Lists the addresses of clienti.txt records whose map and point both match the current
		/// selections. Records use tab-separated fields: point, map, address, then four more
		/// values.
		/// </summary>
		private void punct_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (punct.SelectedItem.ToString().Length>0)
			{
				if (File.Exists(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt"))
				{
					
					// Cleared only when the file exists, so a missing file keeps the old
					// addresses.
					this.adresa.Items.Clear();
					StreamReader file = File.OpenText(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt");
					string linie=null;
					while ((linie=file.ReadLine())!=null)
					{
						String[] splituri=linie.Split('\t');
						if ((splituri[1]==harta.Text) && (splituri[0]==punct.Text))
							this.adresa.Items.Add(splituri[2]);
						
					}
					file.Close();
				}
				else
				{
					MessageBox.Show("Fisierul clienti.txt a fost sters neautorizat. Contactati furnizorul programului");
				}
			}
			
			
		}
		/// <summary>
		/// Refills the point list with field 0 of every clienti.txt record on the selected map;
		/// duplicate points are added once per record.
		/// </summary>
		private void harta_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (harta.SelectedItem.ToString().Length>0)
			{
				if	(File.Exists(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt"))
				{
					punct.Items.Clear();
					StreamReader file=File.OpenText(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt");
					string linie=null;
					while ((linie=file.ReadLine())!=null)
					{
						String[] splituri=linie.Split('\t');
						if (splituri[1]==harta.Text)
						{
							this.punct.Items.Add(splituri[0]);
							
						}
					}
					file.Close();
				}
				else
				{
					MessageBox.Show("Fisierul clienti.txt a fost sters neautorizat. Contactati furnizorul programului");
				}
				
				
			}
		}
		#endregion
		/// <summary>
		/// Requires all three selections to be non-empty. It then uses the first clienti.txt record
		/// matching map, point and address, and the parent must have a row selected in
		/// smK_EditListView1.
		/// </summary>
		private void save1_Click(object sender, System.EventArgs e)
		{
			if (harta.Text.Length<1)
			{
				MessageBox.Show("Nu ati selectat nici o harta");
				return;
			}
			if (punct.Text.Length<1)
			{
				MessageBox.Show("Nu ati selectat nici o punct");
				return;
			}
			if (adresa.Text.Length<1)
			{
				MessageBox.Show("Nu ati selectat nici o adresa");
				return;
			}
			if (	File.Exists(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt"))
			{
				StreamReader file=File.OpenText(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt");
				string linie=null;
				while ((linie=file.ReadLine())!=null)
				{
					string[] splituri=linie.Split('\t');
					if ((splituri[1]==harta.Text) && (splituri[0]==punct.Text) && (splituri[2]==adresa.Text))
					{
						
						// Fields 0 to 2 go to sub-items 0 to 2, and fields 3 to 6 go to sub-items
						// 11 to 14; the other sub-items are kept.
						parinte.smK_EditListView1.SelectedItems[0].SubItems[0].Text=splituri[0];
						parinte.smK_EditListView1.SelectedItems[0].SubItems[1].Text=splituri[1];
						parinte.smK_EditListView1.SelectedItems[0].SubItems[2].Text=splituri[2];
						parinte.smK_EditListView1.SelectedItems[0].SubItems[11].Text=splituri[3];
						parinte.smK_EditListView1.SelectedItems[0].SubItems[12].Text=splituri[4];
						parinte.smK_EditListView1.SelectedItems[0].SubItems[13].Text=splituri[5];
						parinte.smK_EditListView1.SelectedItems[0].SubItems[14].Text=splituri[6];
						
						break;
					}
				}
				file.Close();
			}
			else
			{
				MessageBox.Show("Fisierul clienti.txt a fost sters neautorizat. Contactati furnizorul programului");
				return;
			}
			// indici maps row i of smK_EditListView1 to a listView2 row. For example, "4~7" copies
			// row 0 to row 4 and row 1 to row 7, over all listView2 columns. This runs even when
			// no record matched.
			string[] s=parinte.indici.Split('~');
			for (int i=0;i<s.Length;i++)
				for (int j=0;j<parinte.listView2.Columns.Count;j++)
					parinte.listView2.Items[int.Parse(s[i])].SubItems[j].Text=parinte.smK_EditListView1.Items[i].SubItems[j].Text;
		}
		
		/// <summary>
		/// Closes without saving; edits already made by Save remain in the parent.
		/// </summary>
		private void alege_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		
		
		
		
	}
}
