/*
 * Lets the user copy point types between a local list and a central list, then save the changes.
 * Selecting an entry shows a GIF named after its hidden Id column. The > and < buttons copy the
 * selected entry to the other list, unless that list already has an entry with the same name
 * (ignoring case), and append a tab-separated name/Id line to a pending buffer. Save replays both
 * buffers into lists reached through the parent chain, rewrites the matching text file from the
 * full list, then empties the buffers. At construction, control texts are translated using
 * tab-separated tables in the config folder.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
namespace SELNODEX
{
	/// <summary>
	/// Summary description for Import_Export_TipuriPuncte.
	/// </summary>
	public class Import_Export_TipuriPuncte : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		internal System.Windows.Forms.PictureBox imagine_ext;
		/// <summary>
		/// Both lists have a Denumire column and an Id column of width 0, so the Id is hidden but
		/// is still read as SubItems[1] by the handlers below.
		/// </summary>
		internal System.Windows.Forms.ListView puncteexistente_ext;
		internal System.Windows.Forms.PictureBox imagine_int;
		internal System.Windows.Forms.ListView puncteexistente_int;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private Joaqs.UI.XpButton xpButton1;
		private Joaqs.UI.XpButton xpButton2;
		private Joaqs.UI.XpButton xpButton3;
		private Joaqs.UI.XpButton xpButton4;
		private Joaqs.UI.InputTextBox inputTextBox1;
		private Joaqs.UI.InputTextBox inputTextBox2;
		/// <summary>
		/// The pending buffers start as a single newline, so Save treats a length above 1 as having
		/// records. limbaj starts as romana, which needs no translation.
		/// </summary>
		internal string limbaj="romana",interne_noi="\n",externe_noi="\n";
		/// <summary>
		/// This is a column offset into meniu.txt; 0 means no translation was found at startup.
		/// </summary>
		internal int index_limbaj=0;
		internal Tipuri_puncte_centrale parinte=null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Sets the text to newt wherever it exactly equals oldt (case-sensitive), on ctrl and on
		/// every nested control, including menu items and ListView column headers. Each child is
		/// checked here and again when it becomes ctrl in the recursive call; the second check
		/// finds nothing, because the text now equals newt.
		/// </summary>
		public void ProcessControls(Control ctrl, string oldt, string newt)
		{
			if (ctrl.Text == oldt)
			{
				ctrl.Text = newt;
			}
			foreach (Control child in ctrl.Controls)
			{
				if (child.Text == oldt)
				{
					child.Text = newt;
				}
				if (child.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
				{
					SetToolStripItems(((MenuStrip)child).Items,oldt,newt);
				}
				if(child.GetType().ToString().ToLower().IndexOf("listview")>=0)
				{
					foreach (ColumnHeader ch in ((ListView)child).Columns)
					{
						if (ch.Text == oldt)
						{
							ch.Text = newt;
						}
					}
				}
				ProcessControls(child, oldt, newt);
			}
		}
		/// <summary>
		/// Walks menu items depth first and renames exact matches; items that are not
		/// ToolStripMenuItem are skipped. Any exception is shown in a message box and not passed
		/// on.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt,string newt)
		{
			try
			{
				foreach (Object obj in dropDownItems)
				{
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
			catch(Exception f)
			{
				MessageBox.Show(f.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#region Procese_manipulare_texte_in_diferite_limbi
		/// <summary>
		/// Functie folosita la setarea limbii selectate ca limba curenta de lucru!
		/// </summary>
		/// <param name="tip">
		/// tip=0 : se presupune pornirea programului
		/// tip!=0 :se presupune alegerea din meniu a unei alte limbi
		/// </param>
		/// <param name="oldL">
		/// Limba veche de lucru
		/// </param>
		/// <param name="newL">
		/// Limba noua de lucru!
		/// </param>
		internal void setlanguage(int tip,string oldL,string newL)
		{
			// Startup mode: reads the saved language and translates from the base column of
			// meniu.txt.
			if(tip==0)
			{
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt"))
				{
					StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt");
					string str=null;
					while((str=sr.ReadLine())!=null)
					{
						// The line must start with "Limbaj:" and be longer than 8 characters; the
						// 7-character prefix is removed and the rest trimmed, so "Limbaj:\tX"
						// gives "X".
						if(str.IndexOf("Limbaj:")==0 && str.Length>8)
						{
							limbaj=str.Substring(7).Trim().Trim('\t');
							if(limbaj!="romana")
							{
								if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
								{
									StreamReader sr1=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
									string str1=null;
									string[] cuv=null;
									while((str1=sr1.ReadLine())!=null)
									{
										cuv=str1.Split(new Char [] {'\t'});
										// Rows of limbaje.txt are index, tab, name; the first row
										// whose name matches sets the index, and int.Parse throws
										// if the index is not numeric.
										if(cuv.Length>1 && cuv[1]==limbaj)
										{
											index_limbaj=int.Parse(cuv[0]);
											break;
										}
									}
									sr1.Close();
								}
								// In meniu.txt, column 3 holds the base text and column
								// index_limbaj+3 holds its translation. For example, index 2 reads
								// column 5. Rows too short for that column are skipped.
								if(index_limbaj>0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
								{
									StreamReader sr1=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
									string str1=null;
									string[] cuv=null;
									while((str1=sr1.ReadLine())!=null)
									{
										cuv=str1.Split(new Char [] {'\t'});
										if(cuv.Length>index_limbaj+3)
											ProcessControls(this,cuv[3],cuv[index_limbaj+3]);
									}
									sr1.Close();
								}
							}
						}
					}
					sr.Close();
				}
			}
			else
			{
				// Runtime switch: both language indices are looked up and each text is mapped from
				// the old column to the new one. Here an index of 0 is accepted, and a later
				// matching row overrides an earlier one.
				if(oldL!=newL)
				{
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
					{
						StreamReader sr1=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
						string str1=null;
						string[] cuv=null;
						int oldlangindex=-1,newlangindex=-1;
						while((str1=sr1.ReadLine())!=null)
						{
							cuv=str1.Split(new Char [] {'\t'});
							if(cuv.Length>1 && cuv[1]==oldL )
							{
								oldlangindex=(int.Parse(cuv[0]));
							}
							else if(cuv.Length>1 && cuv[1]==newL)
							{
								newlangindex=(int.Parse(cuv[0]));
							}
						}
						sr1.Close();
						if(oldlangindex>=0 && newlangindex>=0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
						{
							StreamReader sr2=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
							string str2=null;
							string[] cuv1=null;
							while((str2=sr2.ReadLine())!=null)
							{
								cuv1=str2.Split(new Char [] {'\t'});
								// The row must reach the larger of the two columns, or it is
								// skipped.
								if(cuv1.Length>Math.Max(oldlangindex,newlangindex)+3)
									ProcessControls(this,cuv1[oldlangindex+3],cuv1[newlangindex+3]);
							}
							sr2.Close();
						}
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Translation runs before parinte is stored; setlanguage does not use it.
		/// </summary>
		public Import_Export_TipuriPuncte(Tipuri_puncte_centrale parinte)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			setlanguage(0,"","");
			this.parinte=parinte;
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.imagine_ext = new System.Windows.Forms.PictureBox();
			this.puncteexistente_ext = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.imagine_int = new System.Windows.Forms.PictureBox();
			this.puncteexistente_int = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.xpButton3 = new Joaqs.UI.XpButton();
			this.xpButton4 = new Joaqs.UI.XpButton();
			this.inputTextBox1 = new Joaqs.UI.InputTextBox();
			this.inputTextBox2 = new Joaqs.UI.InputTextBox();
			this.SuspendLayout();
			// 
			// imagine_ext
			// 
			this.imagine_ext.BackColor = System.Drawing.Color.White;
			this.imagine_ext.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.imagine_ext.Location = new System.Drawing.Point(330, 292);
			this.imagine_ext.Name = "imagine_ext";
			this.imagine_ext.Size = new System.Drawing.Size(100, 100);
			this.imagine_ext.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.imagine_ext.TabIndex = 5;
			this.imagine_ext.TabStop = false;
			// 
			// puncteexistente_ext
			// 
			this.puncteexistente_ext.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.puncteexistente_ext.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								   this.columnHeader1,
																								   this.columnHeader2});
			this.puncteexistente_ext.FullRowSelect = true;
			this.puncteexistente_ext.GridLines = true;
			this.puncteexistente_ext.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.puncteexistente_ext.Location = new System.Drawing.Point(264, 24);
			this.puncteexistente_ext.MultiSelect = false;
			this.puncteexistente_ext.Name = "puncteexistente_ext";
			this.puncteexistente_ext.Size = new System.Drawing.Size(232, 264);
			this.puncteexistente_ext.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.puncteexistente_ext.TabIndex = 4;
			this.puncteexistente_ext.View = System.Windows.Forms.View.Details;
			this.puncteexistente_ext.SelectedIndexChanged += new System.EventHandler(this.puncteexistente_ext_SelectedIndexChanged);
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
			// imagine_int
			// 
			this.imagine_int.BackColor = System.Drawing.Color.White;
			this.imagine_int.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.imagine_int.Location = new System.Drawing.Point(66, 292);
			this.imagine_int.Name = "imagine_int";
			this.imagine_int.Size = new System.Drawing.Size(100, 100);
			this.imagine_int.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.imagine_int.TabIndex = 7;
			this.imagine_int.TabStop = false;
			// 
			// puncteexistente_int
			// 
			this.puncteexistente_int.BackColor = System.Drawing.Color.PapayaWhip;
			this.puncteexistente_int.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								   this.columnHeader3,
																								   this.columnHeader4});
			this.puncteexistente_int.FullRowSelect = true;
			this.puncteexistente_int.GridLines = true;
			this.puncteexistente_int.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.puncteexistente_int.Location = new System.Drawing.Point(0, 24);
			this.puncteexistente_int.MultiSelect = false;
			this.puncteexistente_int.Name = "puncteexistente_int";
			this.puncteexistente_int.Size = new System.Drawing.Size(232, 264);
			this.puncteexistente_int.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.puncteexistente_int.TabIndex = 6;
			this.puncteexistente_int.View = System.Windows.Forms.View.Details;
			this.puncteexistente_int.SelectedIndexChanged += new System.EventHandler(this.puncteexistente_int_SelectedIndexChanged);
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Denumire";
			this.columnHeader3.Width = 200;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Id";
			this.columnHeader4.Width = 0;
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(208, 336);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(80, 24);
			this.xpButton1.TabIndex = 8;
			this.xpButton1.Text = "SAVE";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// xpButton2
			// 
			this.xpButton2.Location = new System.Drawing.Point(208, 368);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(80, 24);
			this.xpButton2.TabIndex = 8;
			this.xpButton2.Text = "Exit";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// xpButton3
			// 
			this.xpButton3.Location = new System.Drawing.Point(232, 24);
			this.xpButton3.Name = "xpButton3";
			this.xpButton3.Size = new System.Drawing.Size(32, 24);
			this.xpButton3.TabIndex = 9;
			this.xpButton3.Text = ">";
			this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
			// 
			// xpButton4
			// 
			this.xpButton4.Location = new System.Drawing.Point(232, 264);
			this.xpButton4.Name = "xpButton4";
			this.xpButton4.Size = new System.Drawing.Size(32, 24);
			this.xpButton4.TabIndex = 9;
			this.xpButton4.Text = "<";
			this.xpButton4.Click += new System.EventHandler(this.xpButton4_Click);
			// 
			// inputTextBox1
			// 
			this.inputTextBox1.Location = new System.Drawing.Point(32, 2);
			this.inputTextBox1.Name = "inputTextBox1";
			this.inputTextBox1.ReadOnly = true;
			this.inputTextBox1.Size = new System.Drawing.Size(168, 20);
			this.inputTextBox1.TabIndex = 10;
			this.inputTextBox1.Text = "Tipuri de puncte locale";
			this.inputTextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// inputTextBox2
			// 
			this.inputTextBox2.Location = new System.Drawing.Point(296, 2);
			this.inputTextBox2.Name = "inputTextBox2";
			this.inputTextBox2.ReadOnly = true;
			this.inputTextBox2.Size = new System.Drawing.Size(168, 20);
			this.inputTextBox2.TabIndex = 10;
			this.inputTextBox2.Text = "Tipuri de puncte centrale";
			this.inputTextBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// Import_Export_TipuriPuncte
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.ClientSize = new System.Drawing.Size(496, 393);
			this.Controls.Add(this.inputTextBox1);
			this.Controls.Add(this.xpButton3);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.imagine_int);
			this.Controls.Add(this.puncteexistente_int);
			this.Controls.Add(this.imagine_ext);
			this.Controls.Add(this.puncteexistente_ext);
			this.Controls.Add(this.xpButton2);
			this.Controls.Add(this.xpButton4);
			this.Controls.Add(this.inputTextBox2);
			this.Name = "Import_Export_TipuriPuncte";
			this.Text = "Import_Export_TipuriPuncte";
			this.ResumeLayout(false);

		}
		#endregion

		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void puncteexistente_int_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(puncteexistente_int.SelectedItems.Count>0)
			{
				// Loads image/GIF/<Id>.gif from the working directory, using the hidden Id of the
				// first selected item. Image.FromFile throws if the file is missing.
				imagine_int.Image=System.Drawing.Image.FromFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"GIF"+Path.DirectorySeparatorChar+puncteexistente_int.Items[puncteexistente_int.SelectedIndices[0]].SubItems[1].Text+".gif");
			}
		}

		private void puncteexistente_ext_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(puncteexistente_ext.SelectedItems.Count>0)
			{
				imagine_ext.Image=System.Drawing.Image.FromFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"GIF"+Path.DirectorySeparatorChar+puncteexistente_ext.Items[puncteexistente_ext.SelectedIndices[0]].SubItems[1].Text+".gif");
			}
		}

		/// <summary>
		/// The &gt; button copies the selected local type into the central list. Only names are
		/// compared, ignoring case, so "Pod" is rejected if "pod" is already there, whatever its
		/// Id.
		/// </summary>
		private void xpButton3_Click(object sender, System.EventArgs e)
		{
			if(puncteexistente_int.SelectedItems.Count>0)
			{
				for(int i=0;i<puncteexistente_ext.Items.Count;i++)
				{
					if(puncteexistente_ext.Items[i].SubItems[0].Text.ToLower()==puncteexistente_int.SelectedItems[0].SubItems[0].Text.ToLower())
					{
						MessageBox.Show("Acest tip de punct exista deja printre cele centrale!");
						return;
					}
				}
				puncteexistente_ext.Items.Add(new ListViewItem(new string [] {puncteexistente_int.SelectedItems[0].SubItems[0].Text, puncteexistente_int.SelectedItems[0].SubItems[1].Text}));
				// Nothing is written yet; Save reads this buffer. Because the item is added to the
				// list at once, copying the same type again is caught by the name check above.
				externe_noi+=""+puncteexistente_int.SelectedItems[0].SubItems[0].Text+"\t"+puncteexistente_int.SelectedItems[0].SubItems[1].Text+"\n";
				
			}
			else
			{
				MessageBox.Show("Nu ati selectat nici un tip de punct local pentru a fi facut central");
			}
		}

		/// <summary>
		/// The &lt; button mirrors the &gt; button, copying a central type into the local list and
		/// recording it in interne_noi.
		/// </summary>
		private void xpButton4_Click(object sender, System.EventArgs e)
		{
			if(puncteexistente_ext.SelectedItems.Count>0)
			{
				for(int i=0;i<puncteexistente_int.Items.Count;i++)
				{
					if(puncteexistente_int.Items[i].SubItems[0].Text.ToLower()==puncteexistente_ext.SelectedItems[0].SubItems[0].Text.ToLower())
					{
						MessageBox.Show("Acest tip de punct exista deja printre cele locale!");
						return;
					}
				}
				puncteexistente_int.Items.Add(new ListViewItem(new string [] {puncteexistente_ext.SelectedItems[0].SubItems[0].Text, puncteexistente_ext.SelectedItems[0].SubItems[1].Text}));
				interne_noi+=""+puncteexistente_ext.SelectedItems[0].SubItems[0].Text+"\t"+puncteexistente_ext.SelectedItems[0].SubItems[1].Text+"\n";
				
			}
			else
			{
				MessageBox.Show("Nu ati selectat nici un tip de punct central pentru a fi facut local");
			}
		}

		/// <summary>
		/// Applies both pending buffers. Each buffer updates lists through the parent chain, then
		/// the file is rebuilt from the whole list, not just from the new entries.
		/// </summary>
		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			if(interne_noi.Length>1)
			{
				// Trimming removes the leading seed newline and the trailing newline, so Split
				// gives one "name\tId" record per element; records without exactly one tab are
				// skipped.
				string[] linii=interne_noi.Trim('\n').Split('\n'),cuv;
				for(int i=0;i<linii.Length;i++)
				{
					cuv=linii[i].Split('\t');
					if(cuv.Length==2)
					{
						parinte.parinte.parinte.tippunct.Items.Add(cuv[0]);
						parinte.parinte.parinte.lst_tip.Items.Add(new ListViewItem(new string [] {cuv[0], cuv[1]}));
					}
				}
//Now create a new file .....
				StreamWriter sw=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite.txt");
				// File.CreateText has already emptied the file, so every row of the list,
				// including the new ones, is written as name, tab, Id, CRLF. The file then matches
				// the list.
				try
				{
					for(int i=0;i<parinte.parinte.parinte.lst_tip.Items.Count;i++)
					{
						sw.Write(parinte.parinte.parinte.lst_tip.Items[i].SubItems[0].Text+"\t"+parinte.parinte.parinte.lst_tip.Items[i].SubItems[1].Text+"\r\n");
						sw.Flush();
					}
				}
				finally
				{
					if(sw!=null)sw.Close();
				}
			}
			if(externe_noi.Length>1)
			{
				string[] linii=externe_noi.Trim('\n').Split('\n'),cuv;
				for(int i=0;i<linii.Length;i++)
				{
					cuv=linii[i].Split('\t');
					if(cuv.Length==2)
					{
						// Each central record is added to this window's list, two lists one level
						// up, and passed to addtip with its name and Id.
						parinte.puncteexistente.Items.Add(new ListViewItem(new string [] {cuv[0], cuv[1]}));
						parinte.parinte.tippunct.Items.Add(cuv[0]);
						parinte.parinte.lst_tip.Items.Add(new ListViewItem(new string [] {cuv[0], cuv[1]}));
						parinte.parinte.addtip(cuv[0],cuv[1]);
					}
				}
//Update the file .....
				StreamWriter sw=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite_centrale.txt");
				try
				{
					for(int i=0;i<parinte.parinte.lst_tip.Items.Count;i++)
					{
						sw.Write(parinte.parinte.lst_tip.Items[i].SubItems[0].Text+"\t"+parinte.parinte.lst_tip.Items[i].SubItems[1].Text+"\r\n");
						sw.Flush();
					}
				}
				finally
				{
					if(sw!=null)sw.Close();
				}
			}
			// The buffers are reset to the seed newline, so a second Save does not add the same
			// records again.
			interne_noi="\n";
			externe_noi="\n";
		}

	}
}
