/*
 * Deletes client points from the list view of a parent geofpuncte form, then rewrites clienti.txt
 * in the current working directory with the rows that remain, one tab-separated line per row. The
 * Delete button acts on whichever radio button is checked: the first selected row, every row, rows
 * whose subitem 8 equals the type chosen in tipuri, or rows whose subitem 1 equals the map chosen
 * in harti. Checking type or map shows its combo box. At construction, setlanguage reads text
 * files under config and relabels the controls through ProcessControls, which walks the control
 * tree and swaps exact text matches.
 */
#region using
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Joaqs.UI;
#endregion

namespace SELNODEX
{
	public class delpuncte : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		internal Joaqs.UI.XpButton xpButton1;
		/// <summary>
		/// Checked in the designer, so a fresh dialog deletes the selected row unless the user
		/// picks another mode.
		/// </summary>
		internal Joaqs.UI.XpRadioButton selected;
		internal Joaqs.UI.XpRadioButton all;
		internal Joaqs.UI.XpRadioButton type;
		internal Joaqs.UI.XpComboBox tipuri;
		internal Joaqs.UI.XpRadioButton map;
		internal Joaqs.UI.XpComboBox harti;
		/// <summary>
		/// Language name read from setari_curente.txt. It stays "romana" when no Limbaj line is
		/// found, and that value skips translation entirely.
		/// </summary>
		internal string limbaj = "romana";
		/// <summary>
		/// Language number looked up in limbaje.txt. meniu.txt holds this language's text in column
		/// index_limbaj+3, and 0 means no lookup succeeded, so no translation runs.
		/// </summary>
		internal int index_limbaj = 0;
		/// <summary>
		/// Parent form whose listView1 rows are deleted and then saved. The constructor sets it,
		/// and every delete mode uses it.
		/// </summary>
		private geofpuncte parinte = null;
		private System.ComponentModel.Container components = null;

		#region RegionInit
		public delpuncte(geofpuncte parinte)
		{
			InitializeComponent();
			// setlanguage runs before parinte is stored, which is harmless because translation
			// only touches this form's own controls.
			setlanguage(0,"","");
			this.parinte = parinte;
		}
		#endregion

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

		#region RegionWindowsFormDesigner
		/// <summary>
		/// Designer layout: the four radio buttons sit in panel1, and both combo boxes start hidden
		/// until type or map is checked.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.selected = new Joaqs.UI.XpRadioButton();
			this.all = new Joaqs.UI.XpRadioButton();
			this.type = new Joaqs.UI.XpRadioButton();
			this.map = new Joaqs.UI.XpRadioButton();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.tipuri = new Joaqs.UI.XpComboBox();
			this.harti = new Joaqs.UI.XpComboBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.selected);
			this.panel1.Controls.Add(this.all);
			this.panel1.Controls.Add(this.type);
			this.panel1.Controls.Add(this.map);
			this.panel1.Location = new System.Drawing.Point(6, 10);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(104, 98);
			this.panel1.TabIndex = 0;
			// 
			// selected
			// 
			this.selected.Checked = true;
			this.selected.Location = new System.Drawing.Point(4, 4);
			this.selected.Name = "selected";
			this.selected.Size = new System.Drawing.Size(98, 24);
			this.selected.TabIndex = 0;
			this.selected.TabStop = true;
			this.selected.Text = "Selected";
			// 
			// all
			// 
			this.all.Location = new System.Drawing.Point(4, 26);
			this.all.Name = "all";
			this.all.Size = new System.Drawing.Size(98, 24);
			this.all.TabIndex = 0;
			this.all.Text = "All";
			// 
			// type
			// 
			this.type.Location = new System.Drawing.Point(4, 50);
			this.type.Name = "type";
			this.type.Size = new System.Drawing.Size(98, 24);
			this.type.TabIndex = 0;
			this.type.Text = "Type";
			this.type.CheckedChanged += new System.EventHandler(this.type_CheckedChanged);
			// 
			// map
			// 
			this.map.Location = new System.Drawing.Point(4, 74);
			this.map.Name = "map";
			this.map.Size = new System.Drawing.Size(98, 24);
			this.map.TabIndex = 0;
			this.map.Text = "Map";
			this.map.CheckedChanged += new System.EventHandler(this.map_CheckedChanged);
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(98, 126);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(97, 24);
			this.xpButton1.TabIndex = 2;
			this.xpButton1.Text = "Delete";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// tipuri
			// 
			this.tipuri.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tipuri.Location = new System.Drawing.Point(116, 64);
			this.tipuri.Name = "tipuri";
			this.tipuri.Size = new System.Drawing.Size(170, 21);
			this.tipuri.TabIndex = 3;
			this.tipuri.Visible = false;
			// 
			// harti
			// 
			this.harti.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.harti.Location = new System.Drawing.Point(116, 88);
			this.harti.Name = "harti";
			this.harti.Size = new System.Drawing.Size(170, 21);
			this.harti.TabIndex = 3;
			this.harti.Visible = false;
			// 
			// delpuncte
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 151);
			this.Controls.Add(this.tipuri);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.harti);
			this.Name = "delpuncte";
			this.Text = "delpuncte";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		#region RegionBaleIncBaius
		/// <summary>
		/// Replaces the text of ctrl, and of every descendant whose Text equals oldt exactly and
		/// case-sensitively, with newt, recursing into each child. Menu strips and list views are
		/// recognised by their lower-cased type name, and they get extra passes because menu items
		/// and column headers are not in Controls.
		/// </summary>
		public  void ProcessControls(Control ctrl, string oldt,string newt)
		{	
			if(ctrl.Text == oldt)
				ctrl.Text = newt;
		
			foreach (Control c in ctrl.Controls)
			{
				if(c.Text == oldt)
					c.Text = newt;
				//MENU
				if (c.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
				{
					// Menu items form their own tree, which SetToolStripItems handles.
					SetToolStripItems(((MenuStrip)(object)c).Items,oldt,newt);
				}
				//LISTVIEW
				if (c.GetType().ToString().ToLower().IndexOf("listview") >= 0)
				{
					// Column header captions are not child controls, so they are compared here.
					foreach (ColumnHeader col in ((ListView)(object)c).Columns)
					{
						if(col.Text == oldt)
							col.Text = newt;
					}
				}
				// The recursive call rechecks c's own text, but after a replacement that text
				// equals newt, so it only matches again when newt equals oldt, which changes
				// nothing.
				ProcessControls(c,oldt,newt);
			}
		}

		/// <summary>
		/// Recursively renames menu items whose text equals oldt, descending into each item's
		/// drop-down items. Entries that are not ToolStripMenuItem, such as separators, are skipped
		/// along with anything beneath them.
		/// </summary>
		private void SetToolStripItems(
			System.Windows.Forms.ToolStripItemCollection	dropDownItems,
			string													oldt,
			string													newt)
		{
			// Any exception is shown in a message box instead of reaching the caller.
			try {
			foreach (object item in dropDownItems) 
			{
				ToolStripMenuItem dropDownItem = item as ToolStripMenuItem;
				if (dropDownItem != null) 
				{
					if(dropDownItem.Text == oldt)
						dropDownItem.Text = newt;
					if (dropDownItem.HasDropDownItems) 
					{
						SetToolStripItems(dropDownItem.DropDownItems,oldt,newt);
					}
				}
			}
			} catch(Exception ex) {MessageBox.Show(ex.Message,"SetToolStripItems",MessageBoxButtons.OK,MessageBoxIcon.Hand);}		
		}

		/// <summary>
		/// With tip 0, translates from the built-in captions to the language named in
		/// setari_curente.txt. With any other tip, translates from language oldL to newL. Both
		/// paths map a language name to a number through limbaje.txt lines of the form number, tab,
		/// name, then apply each meniu.txt row as an old-to-new text pair through ProcessControls.
		/// </summary>
		internal void setlanguage(int tip, string oldL, string newL)
		{	if (tip == 0)
			{
				if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt"))
				{
					System.IO.StreamReader SR;
					string S;
					SR=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt");
					S=null;
					while((S=SR.ReadLine()) != null)
					{
						// The line must start with "Limbaj:" and be longer than 8 characters, so a
						// bare "Limbaj:" or one with a single trailing character is ignored.
						if(S.IndexOf("Limbaj:")==0 && S.Length > 8)
						{
							// Takes everything after the 7-character prefix, so "Limbaj: english"
							// becomes "english" once spaces and tabs are trimmed.
							limbaj=S.Substring(7).Trim().Trim('\t');
							if(limbaj != "romana")
							{
								if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"config" + System.IO.Path.DirectorySeparatorChar+ "limbaje.txt"))
								{
									System.IO.StreamReader SR2;
									string S2; string[] A2;
									SR2=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"config" + System.IO.Path.DirectorySeparatorChar+ "limbaje.txt");
									S2=null; A2=null;
									while((S2=SR2.ReadLine()) != null)
									{
										A2=S2.Split('\t');
										// The first row whose second column equals the language
										// name wins. int.Parse throws if that row's first column
										// is not a number.
										if(A2.Length > 1 && A2[1]==limbaj)
										{
											index_limbaj=int.Parse(A2[0]);
											break;
										}
									}
									SR2.Close();
								}
								// index_limbaj stays 0 when limbaje.txt is absent or lacks the
								// language, and then no captions change.
								if(index_limbaj > 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"config" + System.IO.Path.DirectorySeparatorChar +"meniu.txt"))
								{
									System.IO.StreamReader SR2;
									string S2; string[] A2;
									SR2=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar +"meniu.txt");
									S2=null; A2=null;
									while((S2=SR2.ReadLine()) != null)
									{
										A2=S2.Split('\t');
										// Column 3 is the source text and column index_limbaj+3 is
										// the target; for example, index 2 maps column 3 to column
										// 5. Rows too short to reach the target are skipped.
										if(A2.Length > index_limbaj+3)
											ProcessControls(this,A2[3],A2[index_limbaj+3]);
									}
									SR2.Close();
								}
							}
						}
					}
					SR.Close();
				}
			}
			else
			{
				// Equal language names leave nothing to change, so no file is read.
				if(oldL!=newL)
				{
					
					if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"config" + System.IO.Path.DirectorySeparatorChar+ "limbaje.txt"))
					{
						System.IO.StreamReader SR;
						string S; string[] A;
						SR=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"config" + System.IO.Path.DirectorySeparatorChar+ "limbaje.txt");
						S=null; A=null; int IOld=-1; int INew=-1;
						while((S=SR.ReadLine()) != null)
						{
							A=S.Split('\t');
							// Both numbers are searched over the whole file, and for each the last
							// matching row wins. The else-if cannot hide a match because the two
							// names differ.
							if(A.Length > 1 && A[1]==oldL)
							{
								IOld=int.Parse(A[0]);
							}
							else if(A.Length > 1 && A[1]==newL)
							{
								INew=int.Parse(A[0]);
							}
						}
						SR.Close();
						// Unlike the tip 0 path, language number 0 is accepted here, since -1
						// marks a name that was not found.
						if(IOld>=0 && INew>=0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"config" + System.IO.Path.DirectorySeparatorChar +"meniu.txt"))
						{
							System.IO.StreamReader SR2;
							string S2; string[] A2;
							SR2=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar +"meniu.txt");
							S2=null; A2=null;
							while((S2=SR2.ReadLine()) != null)
							{
								A2=S2.Split('\t');
								// Rows must reach the larger of the two columns; for example, IOld
								// 0 and INew 2 replace text matching column 3 with the text in
								// column 5.
								if(A2.Length > Math.Max(IOld,INew)+3)
									ProcessControls(this,A2[IOld+3],A2[INew+3]);
							}
							SR2.Close();
						}
					}
				}
			}
		}

		/// <summary>
		/// Each branch first edits parinte.listView1 and then overwrites clienti.txt with every
		/// remaining row, so after a completed delete the file matches the list. Declining a
		/// confirmation leaves both untouched.
		/// </summary>
		private void xpButton1_Click(object sender, System.EventArgs e)
		{
            //selected
			if(selected.Checked) 
			{
				if(parinte.listView1.SelectedItems.Count < 1) 
				{
					MessageBox.Show("You have no item selected");
				}
				else
				{ 
					// Only the first selected index is removed, even when several rows are
					// selected.
					parinte.listView1.Items.RemoveAt(parinte.listView1.SelectedIndices[0]);
					StreamWriter rw;
					// CreateText creates or truncates the file, so it is rewritten from scratch
					// rather than edited.
					rw=System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"clienti.txt");
					using(rw)
					{
					for(int i=0; i<parinte.listView1.Items.Count; i++)
					{
						// Writes subitems 0 to 20 joined by tabs, so every row must have at least
						// 21 subitems or the indexer throws.
						rw.WriteLine(parinte.listView1.Items[i].SubItems[0].Text+'\t'+parinte.listView1.Items[i].SubItems[1].Text+'\t'+parinte.listView1.Items[i].SubItems[2].Text+'\t'+parinte.listView1.Items[i].SubItems[3].Text+'\t'+parinte.listView1.Items[i].SubItems[4].Text+'\t'+
							parinte.listView1.Items[i].SubItems[5].Text+'\t'+parinte.listView1.Items[i].SubItems[6].Text+'\t'+parinte.listView1.Items[i].SubItems[7].Text+'\t'+parinte.listView1.Items[i].SubItems[8].Text+'\t'+parinte.listView1.Items[i].SubItems[9].Text+'\t'+
							parinte.listView1.Items[i].SubItems[10].Text+'\t'+parinte.listView1.Items[i].SubItems[11].Text+'\t'+parinte.listView1.Items[i].SubItems[12].Text+'\t'+parinte.listView1.Items[i].SubItems[13].Text+'\t'+parinte.listView1.Items[i].SubItems[14].Text+'\t'+
							parinte.listView1.Items[i].SubItems[15].Text+'\t'+parinte.listView1.Items[i].SubItems[16].Text+'\t'+parinte.listView1.Items[i].SubItems[17].Text+'\t'+parinte.listView1.Items[i].SubItems[18].Text+'\t'+parinte.listView1.Items[i].SubItems[19].Text+'\t'+
                            parinte.listView1.Items[i].SubItems[20].Text);
						// Flushes after each row, pushing every line to the file as it is written.
						rw.Flush();	
					}
					}
					MessageBox.Show("The point was deleted");
				}
			}
            //all
			else if(all.Checked) 
			{
				if(MessageBox.Show("You really want to delete all points?","My Application",  MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.Yes)
				{
					// The list is cleared first, so the loop below writes nothing and clienti.txt
					// ends up empty.
					parinte.listView1.Items.Clear();
					StreamWriter rw;
					rw=System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"clienti.txt");
					using(rw)
					{
					for(int i=0; i<parinte.listView1.Items.Count; i++)
					{
						rw.WriteLine(parinte.listView1.Items[i].SubItems[0].Text+'\t'+parinte.listView1.Items[i].SubItems[1].Text+'\t'+parinte.listView1.Items[i].SubItems[2].Text+'\t'+parinte.listView1.Items[i].SubItems[3].Text+'\t'+parinte.listView1.Items[i].SubItems[4].Text+'\t'+
							parinte.listView1.Items[i].SubItems[5].Text+'\t'+parinte.listView1.Items[i].SubItems[6].Text+'\t'+parinte.listView1.Items[i].SubItems[7].Text+'\t'+parinte.listView1.Items[i].SubItems[8].Text+'\t'+parinte.listView1.Items[i].SubItems[9].Text+'\t'+
							parinte.listView1.Items[i].SubItems[10].Text+'\t'+parinte.listView1.Items[i].SubItems[11].Text+'\t'+parinte.listView1.Items[i].SubItems[12].Text+'\t'+parinte.listView1.Items[i].SubItems[13].Text+'\t'+parinte.listView1.Items[i].SubItems[14].Text+'\t'+
							parinte.listView1.Items[i].SubItems[15].Text+'\t'+parinte.listView1.Items[i].SubItems[16].Text+'\t'+parinte.listView1.Items[i].SubItems[17].Text+'\t'+parinte.listView1.Items[i].SubItems[18].Text+'\t'+parinte.listView1.Items[i].SubItems[19].Text+'\t'+
                            parinte.listView1.Items[i].SubItems[20].Text);
						rw.Flush();	
					}
					}
						MessageBox.Show("All points was deleted");
				}
			}
            //type
			else if(type.Checked)
			{
				// SelectedIndex is -1 when no type has been picked, so the delete is refused with
				// a message.
				if(tipuri.SelectedIndex < 0)
				{
					MessageBox.Show("Nu aveti nici un tip de punct selectat!");
				}
				else
				{
					if(MessageBox.Show("You really want to delete all points of "+tipuri.Text+" type?","My Application",  MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.Yes)
					{
						// Walks from the last row down so that RemoveAt does not shift rows not
						// yet visited. For example, with rows 0 to 3 where rows 1 and 2 match,
						// removing row 2 and then row 1 leaves rows 0 and 3 intact.
						for(int i=parinte.listView1.Items.Count-1; i>=0;i--)
						{ 
							// Subitem 8 holds the type, and lower-casing both sides makes the
							// match case-insensitive.
							if(parinte.listView1.Items[i].SubItems[8].Text.ToLower()==tipuri.Text.ToLower())
							{
								parinte.listView1.Items.RemoveAt(i);
							}
						}
						StreamWriter rw;
						rw=System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"clienti.txt");
						using(rw)
						{
						for(int i=0; i<parinte.listView1.Items.Count; i++)
						{
							rw.WriteLine(parinte.listView1.Items[i].SubItems[0].Text+'\t'+parinte.listView1.Items[i].SubItems[1].Text+'\t'+parinte.listView1.Items[i].SubItems[2].Text+'\t'+parinte.listView1.Items[i].SubItems[3].Text+'\t'+parinte.listView1.Items[i].SubItems[4].Text+'\t'+
								parinte.listView1.Items[i].SubItems[5].Text+'\t'+parinte.listView1.Items[i].SubItems[6].Text+'\t'+parinte.listView1.Items[i].SubItems[7].Text+'\t'+parinte.listView1.Items[i].SubItems[8].Text+'\t'+parinte.listView1.Items[i].SubItems[9].Text+'\t'+
								parinte.listView1.Items[i].SubItems[10].Text+'\t'+parinte.listView1.Items[i].SubItems[11].Text+'\t'+parinte.listView1.Items[i].SubItems[12].Text+'\t'+parinte.listView1.Items[i].SubItems[13].Text+'\t'+parinte.listView1.Items[i].SubItems[14].Text+'\t'+
								parinte.listView1.Items[i].SubItems[15].Text+'\t'+parinte.listView1.Items[i].SubItems[16].Text+'\t'+parinte.listView1.Items[i].SubItems[17].Text+'\t'+parinte.listView1.Items[i].SubItems[18].Text+'\t'+parinte.listView1.Items[i].SubItems[19].Text+'\t'+
                                parinte.listView1.Items[i].SubItems[20].Text);
							rw.Flush();	
						}
						}
						MessageBox.Show("All points of "+tipuri.Text+" type was deleted");
					}
				}
			}
            //harta
			else if(map.Checked)
			{
				// Same refusal as for types when no map is chosen.
				if(harti.SelectedIndex < 0)
				{
					MessageBox.Show("Nu aveti nici harta selectata!");
				}
				else
				{
					if(MessageBox.Show("You really want to delete all points from "+harti.Text+" map?","My Application",  MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.Yes)
					{
						for(int i=parinte.listView1.Items.Count-1; i>=0;i--)
						{
							// Subitem 1 holds the map name, compared without regard to case.
							if(parinte.listView1.Items[i].SubItems[1].Text.ToLower()==harti.Text.ToLower())
							{
								parinte.listView1.Items.RemoveAt(i);
							}
						}
						StreamWriter rw;
						rw=System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"clienti.txt");
						using(rw)
						{
						for(int i=0; i<parinte.listView1.Items.Count; i++)
						{
							rw.WriteLine(parinte.listView1.Items[i].SubItems[0].Text+'\t'+parinte.listView1.Items[i].SubItems[1].Text+'\t'+parinte.listView1.Items[i].SubItems[2].Text+'\t'+parinte.listView1.Items[i].SubItems[3].Text+'\t'+parinte.listView1.Items[i].SubItems[4].Text+'\t'+
								parinte.listView1.Items[i].SubItems[5].Text+'\t'+parinte.listView1.Items[i].SubItems[6].Text+'\t'+parinte.listView1.Items[i].SubItems[7].Text+'\t'+parinte.listView1.Items[i].SubItems[8].Text+'\t'+parinte.listView1.Items[i].SubItems[9].Text+'\t'+
								parinte.listView1.Items[i].SubItems[10].Text+'\t'+parinte.listView1.Items[i].SubItems[11].Text+'\t'+parinte.listView1.Items[i].SubItems[12].Text+'\t'+parinte.listView1.Items[i].SubItems[13].Text+'\t'+parinte.listView1.Items[i].SubItems[14].Text+'\t'+
								parinte.listView1.Items[i].SubItems[15].Text+'\t'+parinte.listView1.Items[i].SubItems[16].Text+'\t'+parinte.listView1.Items[i].SubItems[17].Text+'\t'+parinte.listView1.Items[i].SubItems[18].Text+'\t'+parinte.listView1.Items[i].SubItems[19].Text+'\t'+
                                parinte.listView1.Items[i].SubItems[20].Text);
							rw.Flush();	
						}
						}
						MessageBox.Show("All points from "+harti.Text+" type was deleted");
					}
				}
			} 
			else
			{
				// Reached only when none of the four mode buttons is checked.
				MessageBox.Show("Nu ati bifat nici un tip de stergere");
			}
		}

		/// <summary>
		/// Shows tipuri while type is checked and hides it again when type is unchecked.
		/// </summary>
		private void type_CheckedChanged(object sender, System.EventArgs e)
		{
			if(type.Checked)
			{
				tipuri.Visible=true;
			}
			else
				tipuri.Visible=false;
		}

		/// <summary>
		/// Same toggling for harti, tied to the map option.
		/// </summary>
		private void map_CheckedChanged(object sender, System.EventArgs e)
		{
			if(map.Checked)
			{
				harti.Visible=true;
			}
			else
				harti.Visible=false;
		}
		#endregion
	}
}
