/*
 * A small dialog lets the user pick a map name in the maps combo box and, on Set, recomputes the x
 * and y text of one of two parent forms for that map. The constructor translates the form's
 * captions through setlanguage and then keeps references to both parents. The caller sets
 * cineeparinte to "1" or "2", and optionally lat and lon, to choose which parent is updated and
 * where its starting coordinates come from. setlanguage reads tab-separated files in the config
 * folder under the current directory and passes each caption pair to ProcessControls, which walks
 * the control tree and menus replacing exact matches. Both buttons close the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;


using System.IO;

namespace SELNODEX
{
	public class setmap : System.Windows.Forms.Form
	{
		private Joaqs.UI.XpButton xpButton1;
		private Joaqs.UI.InputTextBox inputTextBox1;
		private Joaqs.UI.XpButton xpButton2;
		#region puncte

		/// <summary>
		/// Filled by the caller; its Text is the target map name passed to xy_from_latlon and then
		/// copied into the parent's label9.
		/// </summary>
		internal Joaqs.UI.XpComboBox maps;
		/// <summary>
		/// When both lat and lon are non-empty, the parent-1 path parses them as double and uses
		/// them instead of the parent's x and y; a value that does not parse makes Set throw.
		/// </summary>
		internal string lat = "";
		internal string lon = "";

		#endregion

		#region limba
		/// <summary>
		/// Replaced by the value after "Limbaj:" in setari_curente.txt; while it stays "romana", no
		/// caption is translated on startup.
		/// </summary>
		internal string limbaj = "romana";
		/// <summary>
		/// Language number read from limbaje.txt; translation on startup runs only when it is above
		/// 0, so 0 leaves the captions as designed.
		/// </summary>
		internal int index_limbaj = 0;
		#endregion
		#region parinti
		internal Edit_puncte parinte1 = null;
		internal newpoint parinte2 = null;
		/// <summary>
		/// Must be "1" or "2" before Set is clicked; with any other value Set only closes the form.
		/// </summary>
		internal string cineeparinte = "";
		#endregion
		private System.ComponentModel.Container components = null;

		public setmap(Edit_puncte parinte1,newpoint parinte2)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Runs before the parents are stored because translation only touches this form's own
			// controls.
			setlanguage(0,"","");
			this.parinte1=parinte1;
			this.parinte2=parinte2;
		}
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
         this.maps = new Joaqs.UI.XpComboBox();
         this.xpButton1 = new Joaqs.UI.XpButton();
         this.xpButton2 = new Joaqs.UI.XpButton();
         this.inputTextBox1 = new Joaqs.UI.InputTextBox();
         this.SuspendLayout();
         // 
         // maps
         // 
         this.maps.BackColor = System.Drawing.Color.PapayaWhip;
         this.maps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.maps.Location = new System.Drawing.Point(131, 8);
         this.maps.Name = "maps";
         this.maps.Size = new System.Drawing.Size(222, 21);
         this.maps.TabIndex = 0;
         // 
         // xpButton1
         // 
         this.xpButton1.Location = new System.Drawing.Point(178, 38);
         this.xpButton1.Name = "xpButton1";
         this.xpButton1.Size = new System.Drawing.Size(89, 22);
         this.xpButton1.TabIndex = 1;
         this.xpButton1.Text = "Cancel";
         this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
         // 
         // xpButton2
         // 
         this.xpButton2.Location = new System.Drawing.Point(88, 38);
         this.xpButton2.Name = "xpButton2";
         this.xpButton2.Size = new System.Drawing.Size(89, 22);
         this.xpButton2.TabIndex = 1;
         this.xpButton2.Text = "Set";
         this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
         // 
         // inputTextBox1
         // 
         this.inputTextBox1.Location = new System.Drawing.Point(5, 8);
         this.inputTextBox1.Name = "inputTextBox1";
         this.inputTextBox1.ReadOnly = true;
         this.inputTextBox1.Size = new System.Drawing.Size(123, 20);
         this.inputTextBox1.TabIndex = 2;
         this.inputTextBox1.Text = "Map";
         // 
         // setmap
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.BackColor = System.Drawing.Color.Gainsboro;
         this.ClientSize = new System.Drawing.Size(355, 61);
         this.Controls.Add(this.inputTextBox1);
         this.Controls.Add(this.xpButton1);
         this.Controls.Add(this.maps);
         this.Controls.Add(this.xpButton2);
         this.Name = "setmap";
         this.Text = "setmap";
         this.ResumeLayout(false);
         this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Schimba text in toate controalele
		/// </summary>
		public void ProcessControls(Control ctrl,string oldt,string newt) 
		{
			// Only exact, case-sensitive matches are replaced; the root is checked here, each
			// child below, and the recursive call then descends into each child's own controls, so
			// every nested control is visited.
			if(ctrl.Text==oldt)
			{
				ctrl.Text=newt;
			}
			foreach(Control c in ctrl.Controls)
			{
				if (c.Text == oldt)
				{
					c.Text = newt;
				}
				// Menu items are not part of Controls, so a control whose type name contains
				// "menustrip" is handled through SetToolStripItems.
				if(c.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
				{
					SetToolStripItems(((MenuStrip)c).Items,oldt,newt);
				}
				// ListView column headers are also outside Controls and are checked one by one.
				if(c.GetType().ToString().ToLower().IndexOf("listview")>=0)
				{
					foreach(ColumnHeader ch in ((ListView)c).Columns)
					{
						if(ch.Text==oldt)
						{
							ch.Text=newt;
						}
					}
				}
				ProcessControls(c,oldt,newt);
			}
		}

		/// <summary>
		/// Recursively replaces matching text in menu items and their drop-downs; entries that are
		/// not ToolStripMenuItem, such as separators, are skipped together with anything under
		/// them.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt,string newt)
		{
			try
			{
				foreach (object obj in dropDownItems)
				{
					ToolStripMenuItem toolStripMenuItem = obj as ToolStripMenuItem;
					if (toolStripMenuItem != null)
					{
						if (toolStripMenuItem.Text == oldt)
						{
							toolStripMenuItem.Text = newt;
						}
						if (toolStripMenuItem.HasDropDownItems)
						{
							SetToolStripItems(toolStripMenuItem.DropDownItems,oldt,newt);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// An exception stops the remaining items but is shown in a message box instead of
				// reaching the caller.
				MessageBox.Show(ex.Message,"SetToolStripItems",MessageBoxButtons.OK,MessageBoxIcon.Hand);
			}
		}
		/// <summary>
		/// Seteaza limba din care se ia mesajele
		/// </summary>
		internal void setlanguage(int tip,string oldL,string newL)
		{
			// tip 0 applies the saved language to the designed captions; any other tip switches
			// captions from language oldL to newL.
			if (tip == 0)
			{
					if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
					{
						StreamReader streamReader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
						string text;
						while ((text = streamReader.ReadLine()) != null)
						{
							// A line such as "Limbaj: xyz" yields "xyz": the first seven
							// characters are cut, then spaces and tabs are trimmed.
							if (text.IndexOf("Limbaj:") == 0 && text.Length > 8)
							{
                              this.limbaj = text.Substring(7).Trim().Trim(new char[]
								{
									'\t'
								});
								if (!(this.limbaj == "romana"))
								{
									if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
									{
										StreamReader streamReader2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
										string text2;
										string[] array = null;
										while ((text2 = streamReader2.ReadLine()) != null)
										{
											array = text2.Split(new char[]
											{
												'\t'
											});
											// Each limbaje.txt line holds a number and a language
											// name separated by a tab; the first matching line
											// ends the scan.
											if (array.Length > 1 && array[1] == this.limbaj)
											{
												this.index_limbaj = int.Parse(array[0]);
												break;
											}
										}
										streamReader2.Close();
									}
									if (this.index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
									{
										StreamReader streamReader3 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
										string text3;
										string[] array2 = null;
										while ((text3 = streamReader3.ReadLine()) != null)
										{
											array2 = text3.Split(new char[]
											{
												'\t'
											});
											// In meniu.txt column 3 holds the base caption and
											// column index+3 the translation; with index 2 a line
											// needs at least six columns (Length > 5), otherwise
											// it is skipped.
											if (array2.Length>this.index_limbaj+3)
												ProcessControls(this,array2[3],array2[this.index_limbaj + 3]);
										}
										streamReader3.Close();
									}
								}
							}
						}
						streamReader.Close();
					}
			}
			else
			{
				if (oldL != newL)
				{
					if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
					{
						StreamReader streamReader4 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
						string text4;
						string[] array3 = null;
						int num = -1;
						int num2 = -1;
						while ((text4 = streamReader4.ReadLine()) != null)
						{
							array3 = text4.Split(new char[]
							{
								'\t'
							});
							// Because of the else, a line matching oldL is never tested against
							// newL; if a name appears on several lines, the last match wins.
							if (array3.Length > 1 && array3[1] == oldL)
							{
								num = int.Parse(array3[0]);
							}
							else
							{
								if (array3.Length > 1 && array3[1] == newL)
								{
									num2 = int.Parse(array3[0]);
								}
							}
						}
						streamReader4.Close();
						// Both languages must be found; number 0 is accepted here and maps to the
						// base column 3.
						if (num >= 0 && num2 >= 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
						{
							StreamReader streamReader5 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
							string text5;
							string[] array4 = null;
							while ((text5 = streamReader5.ReadLine()) != null)
							{
								array4 = text5.Split(new char[]
								{
									'\t'
								});
								// Example: old 2 and new 0 replace the text from column 5 with the
								// text from column 3, and lines with fewer than six columns are
								// skipped.
								if (array4.Length>Math.Max(num,num2)+3)
									ProcessControls(this,array4[num + 3],array4[num2 + 3]);
							}
							streamReader5.Close();
						}
					}
				}
			}
		}

		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			// Nothing is recomputed when the parent already shows the chosen map, but the form
			// still closes.
			if (cineeparinte == "1" && parinte1.label9.Text != this.maps.Text)
			{
				double[] coord;
				double[] aux={0,0};
				coord=aux;
				// Starting coordinates come from lat and lon if both are set, otherwise from
				// latlon_from_xy on the parent's x and y with its current map unless that map is
				// "europa", otherwise from the pair {0,0}.
				if (lat.Length > 0 && lon.Length > 0)
				{
					double[] aux1={double.Parse(lat),double.Parse(lon)};
					coord=aux1;
				}
				else
				{
               if (parinte1.x.Text.Length > 0 && parinte1.y.Text.Length > 0 && parinte1.label9.Text.ToLower()!="europa")
               {
                  coord = parinte1.parinte.latlon_from_xy(double.Parse(parinte1.x.Text), double.Parse(parinte1.y.Text), parinte1.label9.Text);
                  
               }
				}
            // The result for the selected map is rounded to whole numbers before being written
            // back, and label9 is set last so it names the map the new x and y belong to.
            double[] coord_xy = parinte1.parinte.xy_from_latlon(this.maps.Text, coord[0], coord[1]);
            parinte1.x.Text = Math.Round(coord_xy[0]).ToString();
            parinte1.y.Text = Math.Round(coord_xy[1]).ToString();
            parinte1.label9.Text =this.maps.Text;
			}
			else if (cineeparinte == "2"&& parinte2.label9.Text != this.maps.Text)
			{
				// Parent 2 starts from its own lat and lon strings, which must parse as double
				// even when x and y are used instead.
				double[] aux={double.Parse(parinte2.lat),double.Parse(parinte2.lon)};
				double[] coord;
				coord=aux;
				if (parinte2.x.Text.Length > 0 &&parinte2.y.Text.Length > 0 && parinte2.label9.Text.ToLower()!="europa")
				{
					coord=parinte2.parinte.latlon_from_xy(double.Parse(parinte2.x.Text),double.Parse(parinte2.y.Text),parinte2.label9.Text);
				}
            double[] coord_xy = parinte2.parinte.xy_from_latlon(this.maps.Text, coord[0], coord[1]);
            parinte2.x.Text = Math.Round(coord_xy[0]).ToString();
            parinte2.y.Text = Math.Round(coord_xy[1]).ToString();
            parinte2.label9.Text = this.maps.Text;
			}
			this.Close();
		}
	}
}
