/*
 * Collects one receipt entry (car, date, litres, amount, kilometres, full-tank flag, details) and
 * writes it as a row into the parent Bonuri window's listView1. It appends a row when tipforma is
 * "add" and overwrites the selected row when it is "edit". On construction it translates its own
 * control texts from tab-separated files in the config folder under the current directory:
 * setari_curente.txt names the language, limbaje.txt maps that name to a column index, and
 * meniu.txt holds the texts per language. ProcessControls does the replacing by walking the whole
 * control tree and swapping exact text matches.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace SELNODEX
{
	public partial class detalii_bon : Form
	{	
		internal string limbaj = "romana";
		/// <summary>
		/// Stays 0 when the language is "romana" or is not found in limbaje.txt, and 0 turns off
		/// translation at startup.
		/// </summary>
		internal int index_limbaj = 0;
		internal SELNODEX.Bonuri parinte = null;
		/// <summary>
		/// Only "add" and "edit" do anything on Save; with any other value the Save button neither
		/// writes nor closes.
		/// </summary>
		internal string tipforma = "add";

		public detalii_bon(SELNODEX.Bonuri parinte)
		{
			InitializeComponent();

			// Runs before parinte is assigned, which is fine because translation only touches this
			// form's own controls.
			this.setlanguage(0,"","");
			this.parinte = parinte;			
		}

		/// <summary>
		/// Matching is exact and whole-text, so "Car" is replaced but "Car:" is not. A child is
		/// tested once in this loop and again as ctrl in its recursive call.
		/// </summary>
		public void ProcessControls(Control ctrl, string oldt, string newt)
		{
			if (ctrl.Text == oldt) ctrl.Text = newt;
			foreach(Control c in ctrl.Controls)
			{
				if (c.Text == oldt) c.Text = newt;
				// Tests the lowercased full type name by substring, so any control type whose name
				// contains "menustrip" or "listview" is cast and handled.
				if (c.GetType().ToString().ToLower().IndexOf("menustrip") >=0)SetToolStripItems(((MenuStrip)c).Items, oldt, newt);
				if (c.GetType().ToString().ToLower().IndexOf("listview") >=0)
				{
					foreach(ColumnHeader ch in ((ListView)c).Columns)
					{
						if (ch.Text == oldt) ch.Text = newt;
					}
				}
				ProcessControls(c, oldt, newt);
			}
		}


		/// <summary>
		/// Only ToolStripMenuItem entries are renamed and recursed into; separators and other item
		/// kinds are skipped. Any exception is shown in a message box instead of being thrown.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
		{
			try
			{
				foreach(var newItem in dropDownItems)
				{
		
					ToolStripMenuItem newItem2 = newItem as ToolStripMenuItem;
			
					if ( newItem2 != null )
					{
						if (newItem2.Text == oldt) newItem2.Text = newt;
						if (newItem2.HasDropDownItems == true) SetToolStripItems(newItem2.DropDownItems, oldt, newt);
					}
				}
			}
			catch(Exception es)
			{
				MessageBox.Show(es.Message, "SetToolStripItems",MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		/// <summary>
		/// With tip 0 it reads the saved language at startup; any other tip switches the texts from
		/// language oldL to newL.
		/// </summary>
		internal void setlanguage(int tip, string oldL, string newL)
		{
			if (tip == 0)
			{
				if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() +System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar +  "setari_curente.txt"))
				{
					StreamReader Fiserr = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() +System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt");
					string input0 = null;
					string[] linie0;
					while ((input0 = Fiserr.ReadLine()) != null)
					{
						// Substring(7) drops "Limbaj:", then spaces and tabs are trimmed, e.g.
						// "Limbaj:\tenglish" gives "english".
						if (input0.IndexOf("Limbaj:") == 0 && input0.Length > 8)
						{
							limbaj = input0.Substring(7).Trim().Trim('\t');
							if (limbaj != "romana")
							{
								if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() +System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar +  "limbaje.txt"))
								{
									StreamReader fis = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() +System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
									string input = null;
									string[] linie = null;
									while ((input = fis.ReadLine()) != null)
									{
										linie = input.Split('\t');
										if (linie.Length > 1)
										{
											if (linie[1] == limbaj)
											{
												// The first matching line wins; a non-numeric first
												// column makes int.Parse throw.
												index_limbaj = int.Parse(linie[0]);
												break;
											}
										}
									}
									fis.Close();		
								}
		
								if (index_limbaj > 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() +System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar +  "meniu.txt"))
								{
									StreamReader fis = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() +System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
									string input = null;
									string[] linie = null;
									while ((input = fis.ReadLine()) != null)
									{
										linie = input.Split('\t');
										// Each meniu.txt line needs at least index_limbaj + 4
										// tab-separated columns: column 3 holds the text the
										// designer set, and column index_limbaj + 3 holds its
										// translation. A shorter line is skipped here.
										if (linie.Length>index_limbaj+3)
											ProcessControls(this, linie[3], linie[index_limbaj+3]);
									}
									fis.Close();		
								}
							}
						}
					}
					Fiserr.Close();
				}
			}
			else
			{
				if (oldL != newL)
				{
					if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() +System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
					{
						StreamReader fis = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() +System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
						string input = null;
						string[] linie = null;
						int oldIndex = -1;
						int newIndex = -1;
						while ((input = fis.ReadLine()) != null)
						{
							linie = input.Split('\t');
							if (linie.Length > 1)
							{
								// Because of the else, a line matching oldL is never tested
								// against newL. There is no break, so the last matching line sets
								// each index.
								if (linie[1] == oldL)
								{
									oldIndex = int.Parse(linie[0]);
								}
								else
								if (linie[1] == newL)
								{
									newIndex = int.Parse(linie[0]);
								}
							}
						}
						fis.Close();		

						// Here index 0 is accepted, so switching back to the column-3 texts works.
						// For example, oldIndex 0 and newIndex 2 need more than 5 columns per
						// line.
						if (oldIndex >=0 && newIndex >=0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() +System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
						{
							StreamReader fis2 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() +System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
							string input2 = null;
							string[] linie2 = null;
							while ((input2 = fis2.ReadLine()) != null)
							{
								linie2 = input2.Split('\t');
								if (linie2.Length>Math.Max(oldIndex,newIndex)+3)
									ProcessControls(this, linie2[oldIndex+3], linie2[newIndex+3]);
							}
							fis2.Close();		
						}
					}
				}
			}
		}
		private void xpButton2_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void xpButton1_Click(object sender, EventArgs e)
		{
			// Rejects a new row when an existing row has both the same MySQL-formatted date string
			// in column 0 and the same car text in column 1.
			if (tipforma == "add")
			{
				for (int i=0;i<parinte.listView1.Items.Count;i++)
				{
					if (parinte.parinte.parinte.DateTimeToStringMySQL(datainreg.Value) == parinte.listView1.Items[i].SubItems[0].Text && masina.Text == parinte.listView1.Items[i].SubItems[1].Text)
					{
						MessageBox.Show("Exista deja un bon la aceeasi data si la aceeasi masina!");
						return;
					}
				}
				// Column order is date, car, litres, amount, km, full flag ("1"/"0"), details; an
				// unchecked box stores "-" in place of its number.
				parinte.listView1.Items.Add(
					new ListViewItem(
					new string[]{
							parinte.parinte.parinte.DateTimeToStringMySQL(datainreg.Value),
							masina.Text, 
							alimentare.Checked == true ? cantitate.Value.ToString() : "-",
							valoarebon.Checked == true ? sumabon.Value.ToString() : "-",
							kilometraj.Checked == true ? valoare.Value.ToString() : "-",	
							plin.Checked == true ? "1":"0", 
							detalii.Text}
					));
				this.Close();
			}
		
			// Needs at least one selected row in the parent list, since SelectedItems[0] throws
			// when none is selected. Edit skips the duplicate check, so it can create a
			// date-and-car pair that add would reject.
			if (tipforma == "edit")
			{
				parinte.listView1.SelectedItems[0].SubItems[0].Text = parinte.parinte.parinte.DateTimeToStringMySQL(datainreg.Value);
				parinte.listView1.SelectedItems[0].SubItems[1].Text = masina.Text;
				parinte.listView1.SelectedItems[0].SubItems[2].Text = alimentare.Checked == true ? cantitate.Value.ToString() :"-";
				parinte.listView1.SelectedItems[0].SubItems[3].Text = valoarebon.Checked == true ? sumabon.Value.ToString() :"-";
				parinte.listView1.SelectedItems[0].SubItems[4].Text = kilometraj.Checked == true ? valoare.Value.ToString() : "-";
				parinte.listView1.SelectedItems[0].SubItems[5].Text = plin.Checked == true ? "1":"0";		
				parinte.listView1.SelectedItems[0].SubItems[6].Text = detalii.Text;
				this.Close();
			}
		}

		private void xpButton3_Click(object sender, EventArgs e)
		{
			// Opens the detdetbon dialog modally with this form passed in, after selecting the
			// first entry of its cbx_tipdet combo.
			SELNODEX.detdetbon aForm = new detdetbon(this); 
			aForm.cbx_tipdet.SelectedIndex = 0;
			aForm.ShowDialog();
		}
	}
}
