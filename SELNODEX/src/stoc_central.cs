/*
 * Dialog for building a list of stored objects, each a name and a unit of measure, and writing
 * that list as text into the parent's detalii member. The Add handler checks the name and unit
 * before appending a row, Del removes the selected row, and Save joins all rows into one string.
 * The constructor calls setlanguage, which reads tab-separated files from the config folder under
 * the current directory. ProcessControls then relabels every control, list view column and menu
 * item whose text exactly matches a label. Save dereferences parinte, which the constructor sets
 * after relabeling.
 */
using System;
using Joaqs.UI;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SELNODEX
{
	public class stoc_central : System.Windows.Forms.Form
	{
		internal Joaqs.UI.InputTextBox denumire;
		private Joaqs.UI.InputTextBox inputTextBox2;
		private Joaqs.UI.InputTextBox inputTextBox4;
		private Joaqs.UI.XpButton xpButton1;
		private Joaqs.UI.XpButton xpButton3;
		/// <summary>
		/// Each row holds two subitems, the name at index 0 and the unit at index 1, and Save reads
		/// both.
		/// </summary>
		internal System.Windows.Forms.ListView obiecte;
		/// <summary>
		/// The combo box keeps the default editable style, so a unit outside the list can be typed;
		/// it starts as "bucati".
		/// </summary>
		internal System.Windows.Forms.ComboBox um;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private Joaqs.UI.XpButton xpButton2;
		private Joaqs.UI.XpButton xpButton4;

		internal string limbaj = "romana";
		/// <summary>
		/// Stays 0 unless limbaje.txt names the configured language, and 0 leaves the Romanian
		/// labels untouched.
		/// </summary>
		internal int index_limbaj = 0;
		internal adedprop_centrale parinte = null;

		private System.ComponentModel.Container components = null;

		public stoc_central(adedprop_centrale parinte)
		{
			InitializeComponent();
			// Relabeling runs after InitializeComponent because it matches the label texts that
			// method sets.
			setlanguage(0,"","");
			this.parinte = parinte;
		}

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

		private void InitializeComponent()
		{
			denumire = new Joaqs.UI.InputTextBox();
			inputTextBox2 = new Joaqs.UI.InputTextBox();
			inputTextBox4 = new Joaqs.UI.InputTextBox();
			xpButton1 = new Joaqs.UI.XpButton();
			xpButton3 = new Joaqs.UI.XpButton();
			obiecte = new System.Windows.Forms.ListView();
			columnHeader1 = new System.Windows.Forms.ColumnHeader();
			columnHeader2 = new System.Windows.Forms.ColumnHeader();
			um = new System.Windows.Forms.ComboBox();
			xpButton2 = new Joaqs.UI.XpButton();
			xpButton4 = new Joaqs.UI.XpButton();
			SuspendLayout();
			// 
			// denumire
			// 
			denumire.BackColor = System.Drawing.Color.Azure;
			denumire.Location = new System.Drawing.Point(80, 32);
			denumire.Name = "denumire";
			denumire.Size = new System.Drawing.Size(112, 20);
			denumire.TabIndex = 0;
			// 
			// inputTextBox2
			// 
			inputTextBox2.Location = new System.Drawing.Point(80, 8);
			inputTextBox2.Name = "inputTextBox2";
			inputTextBox2.ReadOnly = true;
			inputTextBox2.Size = new System.Drawing.Size(112, 20);
			inputTextBox2.TabIndex = 0;
			inputTextBox2.Text = "Denumire";
			inputTextBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// inputTextBox4
			// 
			inputTextBox4.Location = new System.Drawing.Point(200, 8);
			inputTextBox4.Name = "inputTextBox4";
			inputTextBox4.ReadOnly = true;
			inputTextBox4.Size = new System.Drawing.Size(112, 20);
			inputTextBox4.TabIndex = 0;
			inputTextBox4.Text = "Unitate de masura";
			inputTextBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// xpButton1
			// 
			xpButton1.Location = new System.Drawing.Point(-1, 32);
			xpButton1.Name = "xpButton1";
			xpButton1.Size = new System.Drawing.Size(81, 20);
			xpButton1.TabIndex = 1;
			xpButton1.Text = "Add";
			xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// xpButton3
			// 
			xpButton3.Location = new System.Drawing.Point(-1, 58);
			xpButton3.Name = "xpButton3";
			xpButton3.Size = new System.Drawing.Size(81, 20);
			xpButton3.TabIndex = 1;
			xpButton3.Text = "Del";
			xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
			// 
			// obiecte
			// 
			obiecte.BackColor = System.Drawing.Color.Azure;
			obiecte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				 columnHeader1,
																				 columnHeader2});
			obiecte.FullRowSelect = true;
			obiecte.GridLines = true;
			obiecte.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			obiecte.Location = new System.Drawing.Point(80, 60);
			obiecte.MultiSelect = false;
			obiecte.Name = "obiecte";
			obiecte.Size = new System.Drawing.Size(256, 192);
			obiecte.TabIndex = 2;
			obiecte.UseCompatibleStateImageBehavior = false;
			obiecte.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			columnHeader1.Text = "Denumire";
			columnHeader1.Width = 114;
			// 
			// columnHeader2
			// 
			columnHeader2.Text = "UM";
			columnHeader2.Width = 114;
			// 
			// um
			// 
			um.BackColor = System.Drawing.Color.Azure;
			um.Items.AddRange(new object[] {
											   "amper",
											   "amper pe metru",
											   "amper pe metru patrat",
											   "becquerel",
											   "bucati",
											   "candela",
											   "candela pe metru patrat",
											   "coulomb",
											   "coulomb pe kilogram",
											   "coulomb pe metru cub",
											   "coulomb pe metru patrat",
											   "coulomb pe metru patrat",
											   "farad",
											   "farad pe metru",
											   "grad Celsius",
											   "gray",
											   "gray pe secunda",
											   "hectar",
											   "henry",
											   "henry pe metru",
											   "hertz",
											   "joule",
											   "joule pe kelvin",
											   "joule pe kilogram",
											   "joule pe kilogram-kelvin",
											   "joule pe metru cub",
											   "joule pe mol",
											   "joule pe mol-kelvin",
											   "katal",
											   "katal pe metru cub",
											   "kelvin",
											   "kilogram",
											   "kilogram pe metru cub",
											   "kilogram pe metru cub",
											   "kilogram pe metru patrat",
											   "kilometri e ora",
											   "kilometru",
											   "lumen",
											   "lux",
											   "metru",
											   "metru cub",
											   "metru cub pe kilogram",
											   "metru la puterea minus unu",
											   "metru patrat",
											   "metru pe secunda",
											   "metru pe secunda la patrat",
											   "mol",
											   "mol pe metru cub",
											   "newton",
											   "newton pe metru",
											   "newton-metru",
											   "ohm",
											   "pascal",
											   "pascal-secunda",
											   "radian",
											   "radian pe secunda",
											   "radian pe secunda la patrat",
											   "secunda",
											   "siemens",
											   "sievert",
											   "steradian",
											   "tesla",
											   "volt",
											   "volt pe metru",
											   "watt",
											   "watt pe metru patrat",
											   "watt pe metru patrat-steradian",
											   "watt pe steradian",
											   "weber"});
			um.Location = new System.Drawing.Point(200, 32);
			um.Name = "um";
			um.Size = new System.Drawing.Size(112, 21);
			um.TabIndex = 3;
			um.Text = "bucati";
			// 
			// xpButton2
			// 
			xpButton2.Location = new System.Drawing.Point(137, 256);
			xpButton2.Name = "xpButton2";
			xpButton2.Size = new System.Drawing.Size(83, 22);
			xpButton2.TabIndex = 1;
			xpButton2.Text = "Save";
			xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// xpButton4
			// 
			xpButton4.Location = new System.Drawing.Point(253, 256);
			xpButton4.Name = "xpButton4";
			xpButton4.Size = new System.Drawing.Size(83, 22);
			xpButton4.TabIndex = 1;
			xpButton4.Text = "Close";
			xpButton4.Click += new System.EventHandler(this.xpButton4_Click);
			// 
			// stoc_central
			// 
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			BackColor = System.Drawing.Color.LightSkyBlue;
			ClientSize = new System.Drawing.Size(338, 279);
			Controls.Add(um);
			Controls.Add(obiecte);
			Controls.Add(xpButton1);
			Controls.Add(denumire);
			Controls.Add(inputTextBox2);
			Controls.Add(inputTextBox4);
			Controls.Add(xpButton3);
			Controls.Add(xpButton2);
			Controls.Add(xpButton4);
			Name = "stoc_central";
			Text = "Obiecte stocate";
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Changes only text exactly equal to oldt, including the root control. It recurses through
		/// child controls and finds menu strips and list views by their lower-cased type name.
		/// </summary>
		public void ProcessControls(Control ctrl, String oldt, String newt)
		{
			if(ctrl.Text == oldt)
				ctrl.Text = newt;
			foreach(Control kid in ctrl.Controls)
			{
				if(kid.Text == oldt)
					kid.Text = newt;
				if(kid.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
					SetToolStripItems(((MenuStrip)kid).Items ,oldt,  newt);
				if(kid.GetType().ToString().ToLower().IndexOf("listview") >= 0)
				{
					foreach(ColumnHeader kid2 in ((ListView)kid).Columns)
					{
						if(kid2.Text == oldt)
							kid2.Text = newt;
					}
				}
				ProcessControls(kid, oldt, newt);
			}
		}

		/// <summary>
		/// Walks menu items depth-first into their drop-downs, skipping items that are not
		/// ToolStripMenuItem; any exception is shown in a message box instead of being thrown.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems, String oldt, String newt) 
		{
			try
			{
				ToolStripMenuItem item;
				foreach(Object kid in dropDownItems)
				{
					item = kid as ToolStripMenuItem;
					if (item != null) 
					{
						if(item.Text == oldt)
							item.Text = newt;
						if(item.HasDropDownItems)
							SetToolStripItems(item.DropDownItems, oldt, newt);
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// With tip 0 the language comes from setari_curente.txt; any other tip translates labels
		/// from oldL to newL.
		/// </summary>
		internal void setlanguage(int tip, string oldL, string newL)
		{
			if(tip == 0)
			{
				if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt"))
				{
					System.IO.StreamReader sr = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt");
					String input = null;
					while ((input = sr.ReadLine()) != null)
					{
						// The length test needs at least two characters after "Limbaj:", and the
						// rest of the line is trimmed of spaces and tabs.
						if(input.IndexOf("Limbaj:") == 0 && input.Length > 8)
						{
							limbaj = input.Substring(7).Trim().Trim('\t');

							if(limbaj != "romana")
							{
								if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
								{
									System.IO.StreamReader sr2 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
									String input2 = null;
									String[] parts2 = null;
									while ((input2 = sr2.ReadLine()) != null)
									{
										// Each limbaje.txt line is "index<TAB>name"; the first
										// matching name wins, and a non-numeric index makes
										// int.Parse throw.
										parts2 = input2.Split('\t');
										if(parts2.Length > 1 && parts2[1] == limbaj)
										{
											index_limbaj = int.Parse(parts2[0]);
											break;
										}
									}
									sr2.Close();
								}

								// Index 0 is never applied, so a language listed with index 0
								// behaves like the untranslated default.
								if(index_limbaj > 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
								{
									System.IO.StreamReader sr2 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
									String input2 = null;
									String[] parts2 = null;
									while ((input2 = sr2.ReadLine()) != null)
									{
										parts2 = input2.Split('\t');
										// Column 3 of meniu.txt holds the Romanian label and
										// column index_limbaj + 3 the translated one; a line
										// with fewer tab-separated columns is skipped.
										if(parts2.Length > index_limbaj + 3)
											ProcessControls(this, parts2[3],parts2[index_limbaj + 3]);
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
				if(oldL != newL)
				{

					if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
					{
						System.IO.StreamReader sr2 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
						String input2 = null;
						String[] parts2 = null;
						// -1 marks a language not found; with no break, a later matching line
						// overrides an earlier one.
						int oldLindex = -1;
						int newLindex = -1;
						while ((input2 = sr2.ReadLine()) != null)
						{
							parts2 = input2.Split('\t');
							if(parts2.Length > 1 && parts2[1] == oldL)
							{
								oldLindex = int.Parse(parts2[0]);
							}
							else if(parts2.Length > 1 && parts2[1] == newL)
							{
								newLindex = int.Parse(parts2[0]);
							}
						}
						sr2.Close();

						if(oldLindex >= 0 && newLindex >= 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
						{
							System.IO.StreamReader sr = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
							String input = null;
							String[] parts = null;
							while ((input = sr.ReadLine()) != null)
							{
								parts = input.Split('\t');
								// Both columns must exist: with oldLindex 0 and newLindex 2 a line
								// needs at least 6 columns, and column 3 text becomes column 5
								// text.
								if(parts.Length > Math.Max(oldLindex, newLindex) + 3)
									ProcessControls(this, parts[oldLindex + 3],parts[newLindex + 3]);
							}
							sr.Close();
						}
					}
				}
			}
		}

		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			// The trimmed name is written back into the box, so the stored and displayed text
			// agree.
			denumire.Text = denumire.Text.Trim();
			if(denumire.Text.Length < 1)
			{
				MessageBox.Show("Nu ati introdus denumirea");
				return;
			}
			// Commas and semicolons are rejected because Save uses them as separators.
			if(denumire.Text.IndexOf(",") >= 0)
			{
				MessageBox.Show("Denumirea nu trebuie sa contina virgule");
				return;
			}
			if(denumire.Text.IndexOf(";") >= 0)
			{
				MessageBox.Show("Denumirea nu trebuie sa contina caracterul `;`");
				return;
			}
			if(um.Text.Length < 1)
			{
				MessageBox.Show("Nu ati introdus unitatea de masura");
				return;
			}
			if(um.Text.IndexOf(",") >= 0)
			{
				MessageBox.Show("Unitatea de masura nu trebuie sa contina virgule");
				return;
			}
			if(um.Text.IndexOf(";") >= 0)
			{
				MessageBox.Show("Unitatea de masura nu trebuie sa contina caracterul `;`");
				return;
			}

			// Duplicates are matched on the exact, case-sensitive name only; the same name with
			// another unit is still refused.
			for(int i=0;i<obiecte.Items.Count;i++)
			{
				if(denumire.Text == obiecte.Items[i].SubItems[0].Text)
				{
					MessageBox.Show("Acest obiect exista deja in lista");
					return;
				}
			}

			obiecte.Items.Add(new ListViewItem(new String[2]{denumire.Text, um.Text}));
		}

		private void xpButton3_Click(object sender, System.EventArgs e)
		{
			// MultiSelect is off, so at most one row can be selected.
			if(obiecte.SelectedItems.Count == 1)
			{
				obiecte.Items.RemoveAt(obiecte.SelectedIndices[0]);
			}
		}

		private void xpButton4_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Rows (surub, bucati) and (cablu, metru) give "surub,bucati;cablu,metru", and an empty
		/// list gives "". The form stays open after saving.
		/// </summary>
		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			String continut = "";
			if(obiecte.Items.Count > 0)
			{
				continut = obiecte.Items[0].SubItems[0].Text + "," + obiecte.Items[0].SubItems[1].Text;
			}
			for(int i=1;i<obiecte.Items.Count;i++)
			{
				continut += ";" + obiecte.Items[i].SubItems[0].Text + "," + obiecte.Items[i].SubItems[1].Text;
			}
			parinte.detalii.Text = continut;
			MessageBox.Show("Structura stocului a fost salvata");
		}
	}
}
