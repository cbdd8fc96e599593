/*
 * Shows a small dialog that removes central points from the parent geofpunctecentrale form's list
 * and keeps clienti_centrali.txt in the working directory in step with that list. The Delete
 * button acts in one of four modes chosen by radio buttons: the first selected row, every row,
 * rows whose ninth column matches the chosen type, or rows whose second column matches the chosen
 * map. Each removal first passes the row's first column to the parent's del_client, and then the
 * whole file is rewritten from the rows left in the list. At construction, setlanguage reads
 * config files under the working directory and swaps control captions by exact text match through
 * ProcessControls and SetToolStripItems.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for delpuncte_centrale.
	/// </summary>
	public class delpuncte_centrale : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Delete button, wired to xpButton1_Click.
		/// </summary>
		internal Joaqs.UI.XpButton xpButton1;
		internal Joaqs.UI.XpRadioButton selected;
		internal Joaqs.UI.XpRadioButton all;
		internal Joaqs.UI.XpRadioButton type;
		/// <summary>
		/// Point types offered in Type mode; its displayed text is what rows are matched against.
		/// </summary>
		internal Joaqs.UI.XpComboBox tipuri;
		internal Joaqs.UI.XpRadioButton map;
		/// <summary>
		/// Maps offered in Map mode; its displayed text is matched against each row's second
		/// column.
		/// </summary>
		internal Joaqs.UI.XpComboBox harti;
		/// <summary>
		/// Current language name; it stays "romana" unless setari_curente.txt names another, and
		/// "romana" skips all translation.
		/// </summary>
		internal string limbaj="romana";
		/// <summary>
		/// Column offset of the current language in limbaje.txt; setlanguage reads meniu.txt only
		/// when this is above 0, so 0 means captions stay as designed.
		/// </summary>
		internal int index_limbaj=0;
		/// <summary>
		/// Owning form whose listView1 rows and del_client the Delete button works on, so it must
		/// be set before any click.
		/// </summary>
		private geofpunctecentrale parinte=null;
		private System.ComponentModel.Container components = null;

		public delpuncte_centrale(geofpunctecentrale parinte)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs before parinte is stored; that order works because setlanguage touches only
			// this form's own controls.
			this.setlanguage(0,"","");

			this.parinte=parinte;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on a call from Dispose(), not from the
			// finalizer.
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
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.selected,
																				 this.all,
																				 this.type,
																				 this.map});
			this.panel1.Location = new System.Drawing.Point(6, 10);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(104, 98);
			this.panel1.TabIndex = 0;
			// 
			// selected
			// 
			this.selected.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.selected.Checked = true;
			this.selected.Location = new System.Drawing.Point(4, 4);
			this.selected.Name = "selected";
			this.selected.Size = new System.Drawing.Size(98, 24);
			this.selected.TabIndex = 0;
			this.selected.TabStop = true;
			this.selected.Text = "Selected";
			this.selected.UseVisualStyleBackColor = false;
			// 
			// all
			// 
			this.all.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.all.Location = new System.Drawing.Point(4, 26);
			this.all.Name = "all";
			this.all.Size = new System.Drawing.Size(98, 24);
			this.all.TabIndex = 0;
			this.all.Text = "All";
			this.all.UseVisualStyleBackColor = false;
			// 
			// type
			// 
			this.type.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.type.Location = new System.Drawing.Point(4, 50);
			this.type.Name = "type";
			this.type.Size = new System.Drawing.Size(98, 24);
			this.type.TabIndex = 0;
			this.type.Text = "Type";
			this.type.UseVisualStyleBackColor = false;
			this.type.CheckedChanged += new System.EventHandler(this.type_CheckedChanged);
			// 
			// map
			// 
			this.map.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.map.Location = new System.Drawing.Point(4, 74);
			this.map.Name = "map";
			this.map.Size = new System.Drawing.Size(98, 24);
			this.map.TabIndex = 0;
			this.map.Text = "Map";
			this.map.UseVisualStyleBackColor = false;
			this.map.CheckedChanged += new System.EventHandler(this.map_CheckedChanged);
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(96, 126);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(101, 24);
			this.xpButton1.TabIndex = 2;
			this.xpButton1.Text = "Delete";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// tipuri
			// 
			this.tipuri.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.tipuri.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tipuri.Location = new System.Drawing.Point(116, 62);
			this.tipuri.Name = "tipuri";
			this.tipuri.Size = new System.Drawing.Size(170, 21);
			this.tipuri.TabIndex = 3;
			this.tipuri.Visible = false;
			// 
			// harti
			// 
			this.harti.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.harti.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.harti.Location = new System.Drawing.Point(116, 86);
			this.harti.Name = "harti";
			this.harti.Size = new System.Drawing.Size(170, 21);
			this.harti.TabIndex = 3;
			this.harti.Visible = false;
			// 
			// delpuncte_centrale
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(292, 151);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.tipuri,
																		  this.xpButton1,
																		  this.panel1,
																		  this.harti});
			this.Name = "delpuncte_centrale";
			this.Text = "Delete central points";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Replaces caption oldt with newt on ctrl and, recursively, on every child, on the items
		/// of any MenuStrip and on ListView column headers. Matching is exact and case-sensitive,
		/// so a caption that differs by a space or by letter case is left alone.
		/// </summary>
		public void ProcessControls(System.Windows.Forms.Control ctrl, string oldt,string newt)
		{
			if (ctrl.Text==oldt) ctrl.Text=newt;
			foreach (System.Windows.Forms.Control c in ctrl.Controls)
			{
				if (c.Text==oldt) 
					c.Text=newt;
				// Control kinds are recognised by a lowercase search in the full type name, so any
				// control whose type name contains "menustrip" is cast to MenuStrip.
				if (c.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
					SetToolStripItems(((System.Windows.Forms.MenuStrip)c).Items, oldt, newt);
				if (c.GetType().ToString().ToLower().IndexOf("listview")>=0)
				{
					foreach (System.Windows.Forms.ColumnHeader col in ((System.Windows.Forms.ListView)c).Columns)
					{
						if (col.Text==oldt) 
							col.Text=newt;
					} 
				}
				// Descends into c so nested panels are translated too; c's own text is checked
				// again at the top of that call, which cannot change it a second time.
				ProcessControls(c, oldt, newt);
			}
		}
		/// <summary>
		/// Walks a menu collection depth first and renames each ToolStripMenuItem whose text equals
		/// oldt. The as-cast skips other item kinds such as separators, and any exception stops the
		/// walk and appears in a message box.
		/// </summary>
		private void SetToolStripItems(System.Windows.Forms.ToolStripItemCollection dropDownItems, string oldt, string newt)
		{
			try
			{
				foreach (object o in dropDownItems)
				{
					System.Windows.Forms.ToolStripMenuItem menuItem = o as System.Windows.Forms.ToolStripMenuItem;
					if (menuItem != null)
					{
						if (menuItem.Text==oldt) menuItem.Text=newt;
						if (menuItem.HasDropDownItems)
						{
							SetToolStripItems( menuItem.DropDownItems, oldt, newt);
						} //  of  if
					} //  of  if
				} //  of  foreach
			} //  of  try
			catch ( Exception ex )
			{
				MessageBox.Show(ex.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);

			} //  of  catch
		}
		

		/// <summary>
		/// With tip 0 it reads the saved language and translates from column 3 of meniu.txt; with
		/// any other tip it switches captions straight from language oldL to newL. Missing config
		/// files leave captions unchanged, while a non-numeric index in limbaje.txt makes
		/// Int32.Parse throw.
		/// </summary>
		internal void setlanguage(int tip, string oldL, string newL)
		{
			if (tip==0)
			{
				if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt"))
				{
					System.IO.StreamReader dr=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt");
					string line;
					while ((line=dr.ReadLine())!=null)
					{
						// "Limbaj:" is 7 characters, so Substring(7) takes the value after the
						// colon, and the length check requires at least two characters there.
						// Example: "Limbaj:\tenglish" yields "english" after trimming.
						if (line.IndexOf("Limbaj:")==0 && line.Length>8)
						{
							limbaj=line.Substring(7).Trim().Trim('\t');
							if (limbaj!="romana")
							{
								if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt"))
								{
									System.IO.StreamReader dr1=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
									string line1;
									string[] sset=null;
									while ((line1=dr1.ReadLine())!=null)
									{
										sset=line1.Split('\t');
										if (sset.Length>1)
										{
											// limbaje.txt lines are index, tab, name; the first
											// line whose name equals limbaj sets index_limbaj and
											// ends the search.
											if (sset[1]==limbaj)
											{
												index_limbaj=Int32.Parse(sset[0]);
												break;
											}
										}
									}
									dr1.Close();
								}
								if (index_limbaj>0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt"))
								{
									// Column 3 of each meniu.txt line holds the caption the form
									// shows by default, and column index_limbaj+3 holds its
									// translation. With index_limbaj 2, a line "a, b, c, A, x, B"
									// split on tabs renames every caption "A" to "B".
									System.IO.StreamReader dr1=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt");
									string line1;
									string[] sset=null;
									while ((line1=dr1.ReadLine())!=null)
									{
										sset=line1.Split('\t');
										// Each meniu.txt line must have at least index_limbaj+4
										// tab-separated fields, or it is skipped.
										if (sset.Length>index_limbaj+3)
											ProcessControls(this, sset[3],sset[index_limbaj+3]);
									}
									dr1.Close();
								}
							}
						}
					}

					dr.Close();
				}
			}
			else
			{
				// Equal names mean there is nothing to switch.
				if (oldL!=newL)
				{
					if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt"))
					{
						System.IO.StreamReader dr1=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
						string line1;
						string[] sset=null;
						// -1 marks a name that was not found, and both names must be found before
						// meniu.txt is read; because of the else-if, one line sets at most one of
						// the two indexes.
						int oldindex=-1, newindex=-1;
						while ((line1=dr1.ReadLine())!=null)
						{
							sset=line1.Split('\t');
							if (sset.Length>1)
								if (sset[1]==oldL) 
								{
									oldindex=Int32.Parse(sset[0]);
									continue;
								}
								else if (sset[1]==newL) 
								{
									newindex=Int32.Parse(sset[0]);
									continue;
								}
						}
						dr1.Close();
						if (newindex>=0 && oldindex>=0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt"))
						{
							dr1=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt");
							while ((line1=dr1.ReadLine())!=null)
							{
								sset=line1.Split('\t');
								// Each line must reach the larger of the two columns. Example:
								// oldindex 0 and newindex 2 need at least 6 fields, and the text
								// in column 3 is replaced with the text in column 5.
								if (sset.Length>Math.Max(oldindex,newindex)+3)
									ProcessControls(this, sset[oldindex+3],sset[newindex+3]);
							}
							dr1.Close();
						}
					}
				}
			}
		}

		/// <summary>
		/// Deletes according to whichever radio button is checked, then rewrites
		/// clienti_centrali.txt from the rows left in parinte.listView1. Every row written needs
		/// subitems 0 to 20, giving 21 tab-separated fields per line.
		/// </summary>
		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			if (selected.Checked)
			{
				if (parinte.listView1.SelectedItems.Count<1)
					MessageBox.Show("You have no item selected");
				else
				{
					// Only the first selected row is removed even when several are selected;
					// del_client gets that row's first column before the row leaves the list.
					parinte.del_client(parinte.listView1.SelectedItems[0].SubItems[0].Text);
					parinte.listView1.Items.RemoveAt(parinte.listView1.SelectedIndices[0]);
				
					// CreateText overwrites the file, so it ends up holding exactly the remaining
					// rows. The finally disposes the writer even if a row lacks a subitem, which
					// leaves the file cut short at that row.
					System.IO.StreamWriter sw=System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"clienti_centrali.txt");
					try
					{
						for (int i=0; i<parinte.listView1.Items.Count; i++)
						{
							sw.WriteLine(parinte.listView1.Items[i].SubItems[0].Text+"\t"+parinte.listView1.Items[i].SubItems[1].Text+"\t"+parinte.listView1.Items[i].SubItems[2].Text+"\t"+parinte.listView1.Items[i].SubItems[3].Text+"\t"+parinte.listView1.Items[i].SubItems[4].Text+"\t"+parinte.listView1.Items[i].SubItems[5].Text+"\t"+parinte.listView1.Items[i].SubItems[6].Text+"\t"+parinte.listView1.Items[i].SubItems[7].Text+"\t"+parinte.listView1.Items[i].SubItems[8].Text+"\t"+parinte.listView1.Items[i].SubItems[9].Text+"\t"+parinte.listView1.Items[i].SubItems[10].Text+"\t"+parinte.listView1.Items[i].SubItems[11].Text+"\t"+parinte.listView1.Items[i].SubItems[12].Text+"\t"+parinte.listView1.Items[i].SubItems[13].Text+"\t"+parinte.listView1.Items[i].SubItems[14].Text+"\t"+parinte.listView1.Items[i].SubItems[15].Text+"\t"+parinte.listView1.Items[i].SubItems[16].Text+"\t"+parinte.listView1.Items[i].SubItems[17].Text+"\t"+parinte.listView1.Items[i].SubItems[18].Text+"\t"+parinte.listView1.Items[i].SubItems[19].Text+"\t"+parinte.listView1.Items[i].SubItems[20].Text);
							sw.Flush();
						}
					}
					finally
					{
						if (sw!=null) sw.Dispose ();
					}
					MessageBox.Show("The point was deleted");
				}
			}
			else if (all.Checked)
			{
				if (MessageBox.Show("You really want to delete all central points?", "My Application", MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.Yes)
				{
					// del_client runs for every row before Clear, because the ids are read from
					// the rows themselves.
					for (int i=0; i<parinte.listView1.Items.Count; i++)
					{
						parinte.del_client(parinte.listView1.Items[i].SubItems[0].Text);
					}
					parinte.listView1.Items.Clear();
				
					// The list is already empty here, so the loop writes nothing and the file is
					// left empty.
					System.IO.StreamWriter sw=System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"clienti_centrali.txt");
					try
					{
						for (int i=0; i<parinte.listView1.Items.Count; i++)
						{
							sw.WriteLine(parinte.listView1.Items[i].SubItems[0].Text+"\t"+parinte.listView1.Items[i].SubItems[1].Text+"\t"+parinte.listView1.Items[i].SubItems[2].Text+"\t"+parinte.listView1.Items[i].SubItems[3].Text+"\t"+parinte.listView1.Items[i].SubItems[4].Text+"\t"+parinte.listView1.Items[i].SubItems[5].Text+"\t"+parinte.listView1.Items[i].SubItems[6].Text+"\t"+parinte.listView1.Items[i].SubItems[7].Text+"\t"+parinte.listView1.Items[i].SubItems[8].Text+"\t"+parinte.listView1.Items[i].SubItems[9].Text+"\t"+parinte.listView1.Items[i].SubItems[10].Text+"\t"+parinte.listView1.Items[i].SubItems[11].Text+"\t"+parinte.listView1.Items[i].SubItems[12].Text+"\t"+parinte.listView1.Items[i].SubItems[13].Text+"\t"+parinte.listView1.Items[i].SubItems[14].Text+"\t"+parinte.listView1.Items[i].SubItems[15].Text+"\t"+parinte.listView1.Items[i].SubItems[16].Text+"\t"+parinte.listView1.Items[i].SubItems[17].Text+"\t"+parinte.listView1.Items[i].SubItems[18].Text+"\t"+parinte.listView1.Items[i].SubItems[19].Text+"\t"+parinte.listView1.Items[i].SubItems[20].Text);
							sw.Flush();
						}
					}
					finally
					{
						if (sw!=null) sw.Dispose ();
					}
					MessageBox.Show("All points was deleted");
				}

			}
			else if (type.Checked)
			{
				// No type chosen means nothing is deleted and the file is left untouched.
				if (tipuri.SelectedIndex<0)
					MessageBox.Show("Nu aveti nici un tip de punct selectat!");
				else if (MessageBox.Show("You really want to delete all points of "+ tipuri.Text +" type?", "My Application", MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.Yes)
				{
					// Walks backwards so RemoveAt never shifts a row that has not been visited
					// yet. With matches at 3 and 4, going down removes 4 and then 3, while going
					// up would remove 3 and then skip the row moved into index 3.
					for (int i=parinte.listView1.Items.Count-1; i>=0; i--)
					{
						// Type is compared case-insensitively between the ninth column (subitem 8)
						// and the combo's displayed text.
						if (parinte.listView1.Items[i].SubItems[8].Text.ToLower()==tipuri.Text.ToLower())
						{
							parinte.del_client(parinte.listView1.Items[i].SubItems[0].Text);
							parinte.listView1.Items.RemoveAt(i);
						}
					}
					System.IO.StreamWriter sw=System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"clienti_centrali.txt");
					try
					{
						for (int i=0; i<parinte.listView1.Items.Count; i++)
						{
							sw.WriteLine(parinte.listView1.Items[i].SubItems[0].Text+"\t"+parinte.listView1.Items[i].SubItems[1].Text+"\t"+parinte.listView1.Items[i].SubItems[2].Text+"\t"+parinte.listView1.Items[i].SubItems[3].Text+"\t"+parinte.listView1.Items[i].SubItems[4].Text+"\t"+parinte.listView1.Items[i].SubItems[5].Text+"\t"+parinte.listView1.Items[i].SubItems[6].Text+"\t"+parinte.listView1.Items[i].SubItems[7].Text+"\t"+parinte.listView1.Items[i].SubItems[8].Text+"\t"+parinte.listView1.Items[i].SubItems[9].Text+"\t"+parinte.listView1.Items[i].SubItems[10].Text+"\t"+parinte.listView1.Items[i].SubItems[11].Text+"\t"+parinte.listView1.Items[i].SubItems[12].Text+"\t"+parinte.listView1.Items[i].SubItems[13].Text+"\t"+parinte.listView1.Items[i].SubItems[14].Text+"\t"+parinte.listView1.Items[i].SubItems[15].Text+"\t"+parinte.listView1.Items[i].SubItems[16].Text+"\t"+parinte.listView1.Items[i].SubItems[17].Text+"\t"+parinte.listView1.Items[i].SubItems[18].Text+"\t"+parinte.listView1.Items[i].SubItems[19].Text+"\t"+parinte.listView1.Items[i].SubItems[20].Text);
							sw.Flush();
						}
					}
					finally
					{
						if (sw!=null) sw.Dispose ();
					}
					MessageBox.Show("All points of "+tipuri.Text +" type was deleted");
				}

			}
			else if (map.Checked)
			{
				// No map chosen means nothing is deleted and the file is left untouched.
				if (harti.SelectedIndex<0)
					MessageBox.Show("Nu aveti nici harta selectata!");
				else if (MessageBox.Show("You really want to delete all points from "+ harti.Text +" map?", "My Application", MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.Yes)
				{
					for (int i=parinte.listView1.Items.Count-1; i>=0; i--)
					{
						// The map is matched case-insensitively against the second column (subitem
						// 1); the backward walk keeps RemoveAt from skipping rows, as in Type
						// mode.
						if (parinte.listView1.Items[i].SubItems[1].Text.ToLower()==harti.Text.ToLower())
						{
							parinte.del_client(parinte.listView1.Items[i].SubItems[0].Text);
							parinte.listView1.Items.RemoveAt(i);
						}
					}
					System.IO.StreamWriter sw=System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"clienti_centrali.txt");
					try
					{
						for (int i=0; i<parinte.listView1.Items.Count; i++)
						{
							sw.WriteLine(parinte.listView1.Items[i].SubItems[0].Text+"\t"+parinte.listView1.Items[i].SubItems[1].Text+"\t"+parinte.listView1.Items[i].SubItems[2].Text+"\t"+parinte.listView1.Items[i].SubItems[3].Text+"\t"+parinte.listView1.Items[i].SubItems[4].Text+"\t"+parinte.listView1.Items[i].SubItems[5].Text+"\t"+parinte.listView1.Items[i].SubItems[6].Text+"\t"+parinte.listView1.Items[i].SubItems[7].Text+"\t"+parinte.listView1.Items[i].SubItems[8].Text+"\t"+parinte.listView1.Items[i].SubItems[9].Text+"\t"+parinte.listView1.Items[i].SubItems[10].Text+"\t"+parinte.listView1.Items[i].SubItems[11].Text+"\t"+parinte.listView1.Items[i].SubItems[12].Text+"\t"+parinte.listView1.Items[i].SubItems[13].Text+"\t"+parinte.listView1.Items[i].SubItems[14].Text+"\t"+parinte.listView1.Items[i].SubItems[15].Text+"\t"+parinte.listView1.Items[i].SubItems[16].Text+"\t"+parinte.listView1.Items[i].SubItems[17].Text+"\t"+parinte.listView1.Items[i].SubItems[18].Text+"\t"+parinte.listView1.Items[i].SubItems[19].Text+"\t"+parinte.listView1.Items[i].SubItems[20].Text);
							sw.Flush();
						}
					}
					finally
					{
						if (sw!=null) sw.Dispose ();
					}
					MessageBox.Show("All central points from "+harti.Text +" type was deleted");
				}

			}
			else
			{
				// Reached only when none of the four mode buttons is checked.
				MessageBox.Show("Nu ati bifat nici un tip de stergere");
			}
		}

		/// <summary>
		/// Shows the type list only while Type mode is checked, so it hides again when the button
		/// is unchecked.
		/// </summary>
		private void type_CheckedChanged(object sender, System.EventArgs e)
		{
			if (type.Checked) tipuri.Visible=true; else tipuri.Visible=false;
		}

		/// <summary>
		/// Shows the map list only while Map mode is checked, in the same way as the type list.
		/// </summary>
		private void map_CheckedChanged(object sender, System.EventArgs e)
		{
			if (map.Checked) harti.Visible=true; else harti.Visible=false;
		}
	}
}
