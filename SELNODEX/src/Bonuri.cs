/*
 * Manages a list of fuel receipts for the cars held by the parent Consum form. Rows are added or
 * edited through a detalii_bon dialog, removed directly, imported from station report text files,
 * and written back to bonuri.txt whenever the form closes. Import and the Car-Oil dialog both send
 * the parent's car names to a web service and turn its reply into (car, card) pairs; import uses
 * these pairs to turn card numbers in a report into car names. The consumption check reads the
 * same rows to write an HTML report that sets receipt litres beside a figure from the parent
 * chain. Visible texts are translated at construction by walking the control tree with values from
 * the config files.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace SELNODEX
{
	/// <summary>
	/// Form listing fuel receipts. Each listView1 row holds seven columns in a fixed order: date
	/// (yyyy-MM-dd HH:mm:ss), car, quantity, amount, odometer, full-tank flag ("1" or "0"),
	/// details. Import, edit, save and the consumption check all read these by index, so the column
	/// order must not change.
	/// </summary>
	public class Bonuri : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private Joaqs.UI.XpButton xpButton1;
		private Joaqs.UI.XpButton xpButton2;
		private Joaqs.UI.XpButton xpButton3;
		internal System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private Joaqs.UI.XpButton xpButton4;
		private Joaqs.UI.XpButton xpButton5;
		/// <summary>
		/// Hidden lookup table (Visible is false) with the car name in column 0 and the card number
		/// in column 1. Import clears and refills it, then searches it row by row for each report
		/// line.
		/// </summary>
		internal System.Windows.Forms.ListView listView2;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private Joaqs.UI.XpButton xpButton6;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Name of the active language as read from setari_curente.txt. While it stays "romana", no
		/// translation file is read and the designer texts remain.
		/// </summary>
		internal string limbaj="romana";
		/// <summary>
		/// Language index from limbaje.txt. At 0, setlanguage skips meniu.txt and setpagelang
		/// returns its input unchanged.
		/// </summary>
		internal int index_limbaj=0;

		/// <summary>
		/// Owning form. Its masina list supplies the car names used everywhere here, and its own
		/// parinte provides getPage, StringMySQLToDateTime and supra_consum.
		/// </summary>
		internal Consum parinte=null;

		/// <summary>
		/// setlanguage only reads config files and walks this form's controls, so it can run before
		/// parinte is stored. The handlers that need parinte can only run after construction.
		/// </summary>
		public Bonuri(Consum parinte)
		{
			InitializeComponent();

			setlanguage(0,"","");

			this.parinte=parinte;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Replaces an exact text match on the control, its children, menu items and list column
		/// headers, recursing through nested controls.
		/// </summary>
		public void ProcessControls(Control ctrl, string oldt, string newt)
		{
			// The root is tested here because the loop below only visits children. Each child is
			// tested again as root by the recursive call, but once replaced its text equals newt,
			// so that second test changes nothing further.
			if(ctrl.Text==oldt)
			{
				ctrl.Text=newt;
			}

			foreach(Control ctrl2 in ctrl.Controls) 
			{
				if(ctrl2.Text==oldt)
				{
					ctrl2.Text=newt;
				}

				// Menu items and column headers are not child controls, so they need these
				// separate passes. The type is matched by its lowercased full name, so any control
				// type whose name contains the text is cast and searched.
				if(ctrl2.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
				{
					SetToolStripItems(((MenuStrip)ctrl2).Items, oldt, newt);
				}
				if(ctrl2.GetType().ToString().ToLower().IndexOf("listview")>=0)
				{
					foreach(ColumnHeader ctrl3 in ((ListView)ctrl2).Columns)
					{
						if(ctrl3.Text==oldt)
						{
							ctrl3.Text=newt;
						}
					}
				}
				
				ProcessControls(ctrl2, oldt, newt);
			}
		}

		/// <summary>
		/// Replaces matching menu item texts and recurses into each item's drop-down. Items that
		/// are not ToolStripMenuItem, such as separators, are skipped. An exception ends this
		/// collection's loop and is shown in a message box, while a caller one level up continues
		/// with its own remaining items.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
		{
			try
			{
				foreach(object o in dropDownItems)
				{
					ToolStripMenuItem tsmi = o as ToolStripMenuItem;
					if(tsmi != null)
					{
						if(tsmi.Text==oldt)
						{
							tsmi.Text=newt;
						}

						if (tsmi.HasDropDownItems)
							SetToolStripItems(tsmi.DropDownItems, oldt, newt);
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Looks up textul (case-insensitive) in the first column of webmen.txt and returns column
		/// indlim. Index 0 or a missing file returns the text unchanged.
		/// </summary>
		internal string setpagelang(string textul, int indlim)
		{
			// If nothing matches, indlim is 0 or less, or the file is missing, the input comes
			// back. The config file is opened and read from its start on every call.
			string nouul=textul;

			if(indlim>0)
			{
				if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"webmen.txt"))
				{
					System.IO.StreamReader file1=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"webmen.txt");
					string line0=null;
					string[] vline0=null;

					while((line0=file1.ReadLine())!=null)
					{
						vline0=line0.Split('\t');
						// Matching ignores case, and the first matching line wins. For example,
						// with indlim 2 the line "A\tB\tC" turns "a" into "C". A matching line
						// must have at least indlim+1 tab-separated fields.
						if(textul.ToLower()==vline0[0].ToLower())
						{
							nouul=vline0[indlim];
							break;
						}
					}

					file1.Close();
				}
			}

			return nouul;
		}

		/// <summary>
		/// tip 0 applies the language saved in setari_curente.txt. Any other tip retranslates from
		/// oldL to newL. The language index n maps to column n+3 of meniu.txt.
		/// </summary>
		internal void setlanguage(int tip, string oldL, string newL)
		{
			if(tip==0)//setup
			{
				if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt"))
				{
					System.IO.StreamReader file=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt");
					string line=null;

					while((line=file.ReadLine())!=null)
					{
						// Only a line that starts with "Limbaj:" and has at least two more
						// characters counts. The rest is trimmed of spaces and tabs, so
						// "Limbaj:\tenglish" gives "english". Every such line in the file is
						// applied in turn.
						if(line.IndexOf("Limbaj:")==0 && line.Length>8)
						{
							limbaj=line.Substring(7).Trim().Trim('\t');
							if(limbaj!="romana")
							{
								if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt"))
								{
									System.IO.StreamReader file2=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
									string line2=null;
									string[] vline2=null;

									while((line2=file2.ReadLine())!=null)
									{
										vline2=line2.Split('\t');
										// limbaje.txt lines are "index<TAB>name". The first line
										// whose name equals limbaj sets index_limbaj, and a
										// non-numeric index makes int.Parse throw.
										if(vline2.Length>1 && vline2[1]==limbaj)
										{
											index_limbaj=int.Parse(vline2[0]);
											break;
										}
									}

									file2.Close();
								}

								// Column 3 of meniu.txt holds the text the controls start with,
								// and column index_limbaj+3 holds its translation, so index 2
								// reads column 5. Lines too short for that column are skipped, and
								// each remaining line walks the whole control tree once.
								if(index_limbaj>0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt"))
								{
									System.IO.StreamReader file3=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt");
									string line3=null;
									string[] vline3=null;

									while((line3=file3.ReadLine())!=null)
									{
										vline3=line3.Split('\t');

										if (vline3.Length>index_limbaj+3)
											ProcessControls(this, vline3[3], vline3[index_limbaj+3]);
									}

									file3.Close();
								}
							}
						}
					}

					file.Close();
				}
			}
			else//dynamic shoot
			{
				// Both names are looked up in one pass of limbaje.txt, and the last matching line
				// for each wins. Both must be found. Translation then replaces the text in column
				// old_index+3 with column new_index+3, so it only works when the controls
				// currently show the oldL texts.
				if(oldL!=newL)
				{
					if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt"))
					{
						System.IO.StreamReader file2=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
						string line2=null;
						string[] vline2=null;
						int old_index=-1;
						int new_index=-1;

						while((line2=file2.ReadLine())!=null)
						{
							vline2=line2.Split('\t');
							if(vline2.Length>1 && vline2[1]==oldL)
							{
								old_index=int.Parse(vline2[0]);
							}
							else if(vline2.Length>1 && vline2[1]==newL)
							{
								new_index=int.Parse(vline2[0]);
							}
						}

						file2.Close();

						if(old_index>=0 && new_index>=0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt"))
						{
							System.IO.StreamReader file3=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt");
							string line3=null;
							string[] vline3=null;
							
							while((line3=file3.ReadLine())!=null)
							{
								vline3=line3.Split('\t');

								// A line must reach the larger of the two columns; shorter lines
								// are skipped.
								if (vline3.Length>Math.Max(old_index,new_index)+3)
									ProcessControls(this, vline3[old_index+3], vline3[new_index+3]);
							}

							file3.Close();
						}
					}
				}
			}
		}


		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			// Opens the dialog in add mode, with the car list copied from the parent and all four
			// optional checkboxes off. SelectedIndex 0 needs at least one car in that list.
			// ShowDialog is modal, so the handler returns only after the dialog closes.
			detalii_bon dforma_bon=new detalii_bon(this);

			for(int m=0; m<parinte.masina.Items.Count; m++)
			{
				dforma_bon.masina.Items.Add(parinte.masina.Items[m].ToString());
			}
			dforma_bon.masina.SelectedIndex=0;

			dforma_bon.alimentare.Checked=false;
			dforma_bon.valoarebon.Checked=false;
			dforma_bon.kilometraj.Checked=false;
			dforma_bon.plin.Checked=false;

			dforma_bon.tipforma="add";

			dforma_bon.ShowDialog();
		}

		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			if(listView1.SelectedItems.Count<1)
			{
				MessageBox.Show("Nu ati selectat nici o intrare pentru a fi editata");
			}
			else
			{
				// The first selected row fills the dialog. Cells 2, 3 and 4 become quantity,
				// amount and odometer, cell 0 the date, cell 5 the full-tank box and cell 6 the
				// details. decimal.Parse uses the current culture, so numeric cells must be
				// written in its format.
				detalii_bon dforma_bon=new detalii_bon(this);

				for(int m=0; m<parinte.masina.Items.Count; m++)
				{
					dforma_bon.masina.Items.Add(parinte.masina.Items[m].ToString());
				}

				// Setting Text selects the matching car only if it is still in the parent's list.
				// Cells holding "-" leave the related checkbox off, and any other text must parse
				// as a decimal.
				dforma_bon.masina.Text=listView1.SelectedItems[0].SubItems[1].Text;
					
				if(listView1.SelectedItems[0].SubItems[2].Text!="-")
				{
					dforma_bon.alimentare.Checked=true;
					dforma_bon.cantitate.Value=decimal.Parse(listView1.SelectedItems[0].SubItems[2].Text);
				}
				else
				{
					dforma_bon.alimentare.Checked=false;
				}

				// The date cell must be in the form StringMySQLToDateTime accepts. Imports that
				// returned "" break editing here.
				dforma_bon.datainreg.Value=parinte.parinte.StringMySQLToDateTime(listView1.SelectedItems[0].SubItems[0].Text);
					
				if(listView1.SelectedItems[0].SubItems[3].Text!="-")
				{
					dforma_bon.valoarebon.Checked=true;
					dforma_bon.sumabon.Value=decimal.Parse(listView1.SelectedItems[0].SubItems[3].Text);
				}
				else
				{
					dforma_bon.valoarebon.Checked=false;
				}
					
				if(listView1.SelectedItems[0].SubItems[4].Text!="-")
				{
					dforma_bon.kilometraj.Checked=true;
					dforma_bon.valoare.Value=decimal.Parse(listView1.SelectedItems[0].SubItems[4].Text);
				}
				else
				{
					dforma_bon.kilometraj.Checked=false;
				}

				// Only the exact text "1" ticks the full-tank box; "0" or any other text leaves it
				// off.
				if(listView1.SelectedItems[0].SubItems[5].Text=="1")
				{
					dforma_bon.plin.Checked=true;
				}
				else
				{
					dforma_bon.plin.Checked=false;
				}

				dforma_bon.detalii.Text=listView1.SelectedItems[0].SubItems[6].Text;

				// tipforma is set last, after all fields are filled and before the modal dialog
				// opens.
				dforma_bon.tipforma="edit";

				dforma_bon.ShowDialog();
			}
		}

		/// <summary>
		/// Repeats the Edit button's steps cell for cell. A change to how one of them reads a row
		/// must be made in both.
		/// </summary>
		private void listView1_DoubleClick(object sender, System.EventArgs e)
		{
			if(listView1.SelectedItems.Count<1)
			{
				MessageBox.Show("Nu ati selectat nici o intrare pentru a fi editata");
			}
			else
			{
				detalii_bon dforma_bon=new detalii_bon(this);

				for(int m=0; m<parinte.masina.Items.Count; m++)
				{
					dforma_bon.masina.Items.Add(parinte.masina.Items[m].ToString());
				}

				dforma_bon.masina.Text=listView1.SelectedItems[0].SubItems[1].Text;
					
				if(listView1.SelectedItems[0].SubItems[2].Text!="-")
				{
					dforma_bon.alimentare.Checked=true;
					dforma_bon.cantitate.Value=decimal.Parse(listView1.SelectedItems[0].SubItems[2].Text);
				}
				else
				{
					dforma_bon.alimentare.Checked=false;
				}

				dforma_bon.datainreg.Value=parinte.parinte.StringMySQLToDateTime(listView1.SelectedItems[0].SubItems[0].Text);
					
				if(listView1.SelectedItems[0].SubItems[3].Text!="-")
				{
					dforma_bon.valoarebon.Checked=true;
					dforma_bon.sumabon.Value=decimal.Parse(listView1.SelectedItems[0].SubItems[3].Text);
				}
				else
				{
					dforma_bon.valoarebon.Checked=false;
				}
					
				if(listView1.SelectedItems[0].SubItems[4].Text!="-")
				{
					dforma_bon.kilometraj.Checked=true;
					dforma_bon.valoare.Value=decimal.Parse(listView1.SelectedItems[0].SubItems[4].Text);
				}
				else
				{
					dforma_bon.kilometraj.Checked=false;
				}

				if(listView1.SelectedItems[0].SubItems[5].Text=="1")
				{
					dforma_bon.plin.Checked=true;
				}
				else
				{
					dforma_bon.plin.Checked=false;
				}

				dforma_bon.detalii.Text=listView1.SelectedItems[0].SubItems[6].Text;
				dforma_bon.tipforma="edit";

				dforma_bon.ShowDialog();
			}
		}

		/// <summary>
		/// Only the first selected row is removed, and listView1 allows a single selection anyway.
		/// </summary>
		private void xpButton3_Click(object sender, System.EventArgs e)
		{
			// There is no confirmation, and the removal reaches disk only when the form closes and
			// bonuri.txt is rewritten.
			if(listView1.SelectedItems.Count<1)
			{
				MessageBox.Show("Nu ati selectat nici o intrare pentru a fi stearsa");
			}
			else
				listView1.Items.RemoveAt(listView1.SelectedIndices[0]);
		}

		/// <summary>
		/// Overwrites bonuri.txt with every row, tab-separated, in column order. If the list is
		/// empty, the file is left empty.
		/// </summary>
		private void Bonuri_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// CreateText creates or truncates bonuri.txt in the current directory, so the file is
			// rewritten on every close whether or not anything changed. Each row becomes one line
			// of seven cells joined by tabs, in the order the import and edit code read.
			using (System.IO.StreamWriter sw = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"bonuri.txt"))
			{
				for(int k=0; k<listView1.Items.Count; k++)
				{
					sw.WriteLine(listView1.Items[k].SubItems[0].Text+"\t"+listView1.Items[k].SubItems[1].Text+"\t"+listView1.Items[k].SubItems[2].Text+"\t"+listView1.Items[k].SubItems[3].Text+"\t"+listView1.Items[k].SubItems[4].Text+"\t"+listView1.Items[k].SubItems[5].Text+"\t"+listView1.Items[k].SubItems[6].Text);
					// The writer is flushed after each row, and the using block disposes it even
					// if building a line throws.
					sw.Flush();
				}

				sw.Close();
			}
		}

		/// <summary>
		/// Converts "D/M/YYYY H:mm" to "YYYY-MM-DD HH:mm:00", padding day, month and hour. For
		/// example, "7/3/2023 9:05" gives "2023-03-07 09:05:00". Any other shape returns "", which
		/// never matches an existing date.
		/// </summary>
		public string lukoilDatetoMysql(string dd)
		{
			string ffdd=dd.Trim();
			string[] dd1=ffdd.Split(' ');
			// A single space must separate date and time; two spaces give three parts and the ""
			// result.
			if(dd1.Length==2)
			{
				string[] dd2=dd1[0].Split('/');
				string[] dd3=dd1[1].Split(':');

				if(dd2.Length==3)
				{
					if(dd3.Length==2)
					{
						// Parts are read as day, month, year and written year first, then padded
						// month and day. Minutes are copied as given, so "9:5" gives "09:5:00".
						return dd2[2]+"-"+(dd2[1].Length==1?"0":"")+dd2[1]+"-"+(dd2[0].Length==1?"0":"")+dd2[0]+" "+(dd3[0].Length==1?"0":"")+dd3[0]+":"+dd3[1]+":00";
					}
					else
					{
						return "";
					}
				}
				else
				{
					return "";
				}
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Converts "YYYYMMDD Hmm" or "YYYYMMDD HHmm". For example, "20230307 905" gives
		/// "2023-03-07 09:05:00". Other lengths return "".
		/// </summary>
		public string molDatetoMysql(string dd)
		{
			string ffdd=dd.Trim();
			string[] dd1=ffdd.Split(' ');
			if(dd1.Length==2)
			{
				// Only lengths are checked, not digits. The day is everything after the sixth
				// character, which is two characters because the part has exactly eight.
				if(dd1[0].Length==8)
				{
					if(dd1[1].Length==3)
					{
						return dd1[0].Substring(0,4)+"-"+dd1[0].Substring(4,2)+"-"+dd1[0].Substring(6)+" 0"+dd1[1].Substring(0,1)+":"+dd1[1].Substring(1)+":00";
					}
					else if(dd1[1].Length==4)
					{
						// A four-digit time splits in the middle, so "1430" becomes "14:30:00".
						return dd1[0].Substring(0,4)+"-"+dd1[0].Substring(4,2)+"-"+dd1[0].Substring(6)+" "+dd1[1].Substring(0,2)+":"+dd1[1].Substring(2)+":00";
					}
					else
					{
						return "";
					}
				}
				else
				{
					return "";
				}
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Converts M/D/YYYY with either H:mm or H:mm:ss. Only the H:mm:ss form pads the hour, so
		/// "3/7/2023 9:05" gives "2023-03-07 9:05:00".
		/// </summary>
		public string patipanDatetoMysql(string dd)
		{
			string ffdd=dd.Trim();
			string[] dd1=ffdd.Split(' ');
			if(dd1.Length==2)
			{
				// Unlike lukoilDatetoMysql, the date parts are read month, day, year: dd2[0] is
				// the month and dd2[1] the day.
				string[] dd2=dd1[0].Split('/');
				string[] dd3=dd1[1].Split(':');

				if(dd2.Length==3)
				{
					if(dd3.Length==2)
					{
						return dd2[2]+"-"+(dd2[0].Length==1?"0":"")+dd2[0]+"-"+(dd2[1].Length==1?"0":"")+dd2[1]+" "+dd3[0]+":"+dd3[1]+":00";
					}
					else if(dd3.Length==3)
					{
						// When seconds are present they are kept as given and only the hour is
						// padded, so "9:05:07" gives "09:05:07".
						return dd2[2]+"-"+(dd2[0].Length==1?"0":"")+dd2[0]+"-"+(dd2[1].Length==1?"0":"")+dd2[1]+" "+(dd3[0].Length==1?"0":"")+dd3[0]+":"+dd3[1]+":"+dd3[2];
					}
					else
					{
						return "";
					}
				}
				else
				{
					return "";
				}
			}
			else
			{
				return "";
			}
		}

		private void xpButton4_Click(object sender, System.EventArgs e)
		{
			// The import folder is created if missing so the file dialog can open there.
			if(!System.IO.Directory.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"import"))
				System.IO.Directory.CreateDirectory(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"import");

			OpenFileDialog ooo=new OpenFileDialog();

			ooo.InitialDirectory=System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"import";
			// The pattern "*.txt*" also lists names with more text after ".txt".
			ooo.Filter="txt files (*.txt*)|*.txt*";

			// detectie holds the format chosen from the file's first recognised line and stays
			// fixed for the rest of the file. estedeja is reset at the start of every data row.
			string detectie="";
			bool estedeja=true;

			if(ooo.ShowDialog()==DialogResult.OK)
			{
				// Car names are joined with "~", for example "B1~B2", and sent as the cars
				// parameter.
				string masinione="";
				// The card map is rebuilt on every import from the cars currently in the parent's
				// list.
				listView2.Items.Clear();
				for(int m=0; m<parinte.masina.Items.Count; m++)
				{
					masinione+=(masinione.Length>0?"~":"")+parinte.masina.Items[m].ToString();
				}

				if(masinione.Length>0)
				{
					// The service reply is parsed as "car,card1~card2;car2,..." and only entries
					// with exactly one comma are used. For example, "B1,11~22;" gives the rows
					// (B1,11) and (B1,22).
					string veaic_sauat=parinte.parinte.getPage("http://fleet.example/demo/get_oil.php", "cars="+masinione);
					// Outer ';' characters are trimmed first so that a leading or trailing
					// separator does not yield an entry. An empty entry in the middle has no comma
					// and is dropped by the comma-count check.
					string veaic_sauat_trim=veaic_sauat.Trim(';');

					if(veaic_sauat_trim.Length>0)
					{
						string[] veaic_sauat_trim_split=veaic_sauat_trim.Split(';');

						for(int q=0; q<veaic_sauat_trim_split.Length; q++)
						{
							string[] veaic_sauat_kt=veaic_sauat_trim_split[q].Split(',');

							if(veaic_sauat_kt.Length==2)
							{
								string[] veaic_sauat_kt2=veaic_sauat_kt[1].Split('~');

								for(int r=0; r<veaic_sauat_kt2.Length; r++)
								{
									// Empty card numbers, as from "B1," or "~~", are skipped.
									if(veaic_sauat_kt2[r].Length>0)
									{
										listView2.Items.Add(new ListViewItem(new string[]{veaic_sauat_kt[0], veaic_sauat_kt2[r]}));
									}
								}
							}
						}
					}
				}

				// The file is read line by line to the end, and every line is checked, including
				// those before the format is known.
				System.IO.StreamReader file=System.IO.File.OpenText(ooo.FileName);
				string line=null;
				string autoPETROM="";

				while((line=file.ReadLine())!=null)
				{
					// Double tabs are collapsed once before splitting, so column indexes below
					// assume at most one empty field in a row. A run of three or more tabs still
					// leaves empty entries and shifts every later index.
					string[] veget=(line.Replace("\t\t", "\t")).Split('\t');

					// Lines with six or more fields are data or header lines. Shorter lines are
					// only checked for the Petrom marker and the "Nr auto:" car line in the else
					// branch.
					if(veget.Length>5)
					{
						// The first long line decides the report format for the whole file. If
						// nothing matches, detectie stays empty, the empty result is shown, and
						// the next long line is tested again.
						if(detectie=="")
						{
							// The detection tests run in this order and the first match wins.
							// Moving the Lukoil test after the Petrom one, for example, changes
							// how a line that fits both is read.
							if(veget.Length>10 && veget[0].IndexOf("/")>0 && veget[1].IndexOf(":")>0 && veget[2].ToLower().IndexOf("rompetrol")>=0)
							{
								detectie="rompetrol";
							}
							else if(veget.Length>8 && veget[4].IndexOf("/")>0 && veget[4].IndexOf(" ")>0 && veget[4].IndexOf(":")>0 && veget[4].IndexOf(":")>veget[4].IndexOf(" ") && veget[4].IndexOf(" ")>veget[4].IndexOf("/"))
							{
								detectie="lukoil";
							}
							else if(line.ToLower().IndexOf("petromcard")>0)
							{
								detectie="petrom";
							}
							else if(veget.Length>8 && veget[0].IndexOf("card")>=0 && veget[2].IndexOf("data")>=0 && veget[3].ToLower().IndexOf("ora")>=0)
							{
								detectie="mol";
							}
							else if(veget.Length>0 && veget[0].ToLower().IndexOf("selfservice")>=0)
							{
								detectie="patipan_motorina";
							}
							else if(veget.Length>0 && veget[0].ToLower().IndexOf("nr_factura")>=0 && veget[1].ToLower().IndexOf("data_tranz")>=0)
							{
								detectie="patipan_benzina";
							}

							MessageBox.Show("Format fisier bonuri: "+detectie);
						}
						else if(detectie=="petrom" && line.ToLower().IndexOf("nr auto: ")>=0)
						{
							string linieauto=(line.Trim()).Trim('\t');
							autoPETROM=linieauto.Substring(linieauto.IndexOf(": ")+2);
						}

						// This branch runs on the same line that set detectie, so a header line
						// that also carries data is imported as well.
						if(detectie=="rompetrol" && veget.Length>10 && veget[0].IndexOf("/")>0 && veget[1].IndexOf(":")>0 && veget[2].ToLower().IndexOf("rompetrol")>=0)
						{
							estedeja=true;
							// Spaces are removed from field 0 before splitting on '/'. The
							// duplicate test checks for three parts, but the insert below uses
							// dd[2] without that check, so field 0 must hold three parts.
							string[] dd=veget[0].Replace(" ", "").Split('/');
							string nronline="";

							// listView2 maps card numbers (column 1) to car names (column 0),
							// filled from the web service above. A card with no entry is reported
							// and its row is skipped.
							for(int m=0; m<listView2.Items.Count; m++)
							{
								// Card numbers are compared exactly, with no trimming, so spaces
								// around field 3 prevent a match.
								if(veget[3]==listView2.Items[m].SubItems[1].Text)
								{
									nronline=listView2.Items[m].SubItems[0].Text;
									break;
								}
							}

							// A duplicate is a row with the same date string and car as an
							// existing row. Despite its name, estedeja is true when the receipt is
							// new and false when it is already listed.
							if(nronline.Length>0)
							{
								for(int c=0; c<listView1.Items.Count; c++)
								{
									// Rompetrol dates are M/D/Y and become Y-MM-DD. The time field
									// gets ":00" appended, so "3/7/2023" and "9:05" give
									// "2023-03-07 9:05:00". The hour is not zero-padded.
									if(dd.Length==3 
										&& (dd[2]+"-"+(dd[0].Length==1?"0":"")+dd[0]+"-"+(dd[1].Length==1?"0":"")+dd[1]+" "+veget[1]+":00")==listView1.Items[c].SubItems[0].Text 
										&& nronline==listView1.Items[c].SubItems[1].Text)
									{
										estedeja=false;
										break;
									}
								}

								if(estedeja)
								{
									// New rows map fields 5, 7 and 10 to quantity, amount and
									// odometer, mark the tank as not full ("0"), and keep fields
									// 4, 8 and 9 in the details.
									listView1.Items.Add(new ListViewItem(new string[]{(dd[2]+"-"+(dd[0].Length==1?"0":"")+dd[0]+"-"+(dd[1].Length==1?"0":"")+dd[1]+" "+veget[1]+":00"), nronline, veget[5], veget[7], veget[10], "0", "Rompetrol["+veget[4]+" ~ "+veget[8]+"~"+veget[9]+"]"}));
								}
							}
							else
							{
								// The message appears once per unmatched row, so a report with
								// many rows for one unknown card shows it many times.
								MessageBox.Show("Masina `"+veget[3]+"` din raportul de alimentari nu are corespondent in baza!");
							}
						}
						else if(detectie=="petrom" && autoPETROM.Length>0 && veget.Length>10 && veget[0].IndexOf("-")>0 && veget[0].IndexOf(" ")>0)
						{
							estedeja=true;
							string nronline="";

							for(int m=0; m<listView2.Items.Count; m++)
							{
								// The card comes from the last car line, not from a field of the
								// row, so every row in that block gets the same car.
								if(autoPETROM==listView2.Items[m].SubItems[1].Text)
								{
									nronline=listView2.Items[m].SubItems[0].Text;
									break;
								}
							}

							if(nronline.Length>0)
							{
								for(int c=0; c<listView1.Items.Count; c++)
								{
									// Petrom dates look like "yyyy-MM-dd HH-mm-ss". The first 10
									// characters are kept and the dashes in the time part become
									// colons.
									if( (veget[0].Substring(0, 10)+" "+veget[0].Substring(11).Replace("-", ":"))==listView1.Items[c].SubItems[0].Text 
										&& nronline==listView1.Items[c].SubItems[1].Text)
									{
										estedeja=false;
										break;
									}
								}

								// Fields 3 and 5 give quantity and amount, the tank is marked not
								// full, and fields 2, 9 and 1 go into the details.
								if(estedeja)
								{
									// Commas and quotes are stripped from the odometer field, so
									// "12,345" is stored as 12345.
									listView1.Items.Add(new ListViewItem(new string[]{(veget[0].Substring(0, 10)+" "+veget[0].Substring(11).Replace("-", ":")), nronline, veget[3], veget[5], veget[10].Replace("\"", "").Replace(",", ""), "0", "Petrom["+veget[2]+" ~ "+veget[9].Replace("\"", "")+"~"+veget[1]+"]"}));
								}
							}
							else
							{
								MessageBox.Show("Masina `"+autoPETROM+"` din raportul de alimentari nu are corespondent in baza!");
							}
						}
						else if(detectie=="petrom" && line.IndexOf("\t\tTotal ")==0)
						{
							autoPETROM="";
						}
						else if(detectie=="lukoil" && veget.Length>8 && veget[4].IndexOf("/")>0 && veget[4].IndexOf(" ")>0 && veget[4].IndexOf(":")>0 && veget[4].IndexOf(":")>veget[4].IndexOf(" ") && veget[4].IndexOf(" ")>veget[4].IndexOf("/"))
						{
							estedeja=true;
							string nronline="";

							for(int m=0; m<listView2.Items.Count; m++)
							{
								if(veget[2]==listView2.Items[m].SubItems[1].Text)
								{
									nronline=listView2.Items[m].SubItems[0].Text;
									break;
								}
							}

							if(nronline.Length>0)
							{
								for(int c=0; c<listView1.Items.Count; c++)
								{
									if(lukoilDatetoMysql(veget[4])==listView1.Items[c].SubItems[0].Text && nronline==listView1.Items[c].SubItems[1].Text)
									{
										estedeja=false;
										break;
									}
								}

								if(estedeja)
								{
									// Fields 8, 7 and 3 become quantity, amount and odometer, in
									// that order, and the tank is marked not full.
									listView1.Items.Add(new ListViewItem(new string[]{lukoilDatetoMysql(veget[4]), nronline, veget[8], veget[7], veget[3], "0", "Lukoil["+veget[6]+" ~ "+veget[5]+"~"+veget[0]+"]"}));
								}
							}
							else
							{
								MessageBox.Show("Masina `"+veget[2]+"` din raportul de alimentari nu are corespondent in baza!");
							}
						}
						else if(detectie=="mol" && veget[1].ToLower().IndexOf("card")<0)
						{
							// Field 1 replaces the current card only when it is longer than three
							// characters, so a row with a short or empty card field reuses the
							// card of the row before it. The variable is shared with the marker
							// format, which cannot be active in the same file because detectie is
							// fixed once set.
							if(veget[1].Length>3) autoPETROM=veget[1];
							estedeja=true;
							string nronline="";

							for(int m=0; m<listView2.Items.Count; m++)
							{
								if(autoPETROM==listView2.Items[m].SubItems[1].Text)
								{
									nronline=listView2.Items[m].SubItems[0].Text;
									break;
								}
							}

							if(nronline.Length>0)
							{
								for(int c=0; c<listView1.Items.Count; c++)
								{
									// The date joins field 2 and field 3 with a space before
									// conversion, so these fields need 8 and then 3 or 4
									// characters to give a non-empty date.
									if(molDatetoMysql(veget[2]+" "+veget[3])==listView1.Items[c].SubItems[0].Text && nronline==listView1.Items[c].SubItems[1].Text)
									{
										estedeja=false;
										break;
									}
								}

								if(estedeja)
								{
									// MOL reports have no odometer, so "-" is stored, which the
									// consumption check cannot parse.
									listView1.Items.Add(new ListViewItem(new string[]{molDatetoMysql(veget[2]+" "+veget[3]), nronline, veget[5], veget[7], "-", "0", "MOL["+veget[0]+" ~ "+veget[4]+"~"+veget[6]+"~"+veget[8]+"]"}));
								}
							}
							else
							{
								MessageBox.Show("Masina `"+autoPETROM+"` din raportul de alimentari nu are corespondent in baza!");
							}
						}
						else if(detectie=="patipan_motorina" && veget.Length>7 && veget[0].IndexOf("/")>0)
						{
							estedeja=true;
							string nronline="";

							for(int m=0; m<listView2.Items.Count; m++)
							{
								if(veget[5]==listView2.Items[m].SubItems[1].Text)
								{
									nronline=listView2.Items[m].SubItems[0].Text;
									break;
								}
							}

							if(nronline.Length>0)
							{
								for(int c=0; c<listView1.Items.Count; c++)
								{
									if(patipanDatetoMysql(veget[0]+" "+veget[1])==listView1.Items[c].SubItems[0].Text && nronline==listView1.Items[c].SubItems[1].Text)
									{
										estedeja=false;
										break;
									}
								}

								if(estedeja)
								{
									// Every row is stored with amount "-" and full-tank flag "1",
									// so the consumption check tries the second figure between any
									// two of its rows. The odometer comes from field 4 with quotes
									// and commas removed.
									listView1.Items.Add(new ListViewItem(new string[]{patipanDatetoMysql(veget[0]+" "+veget[1]), nronline, veget[7], "-", veget[4].Replace("\"", "").Replace(",", ""), "1", "Patipan["+veget[2]+" ~ "+veget[3]+"~"+veget[6]+"]"}));
								}
							}
							else
							{
								MessageBox.Show("Masina `"+veget[5]+"` din raportul de alimentari nu are corespondent in baza!");
							}
						}
						else if(detectie=="patipan_benzina" && veget.Length>12 && veget[1].IndexOf("/")>0)
						{
							estedeja=true;
							string nronline="";

							// Field 6 is trimmed in place before the lookup, so padded card
							// numbers still match and the trimmed value appears in the message
							// below.
							veget[6]=veget[6].Trim();
							for(int m=0; m<listView2.Items.Count; m++)
							{
								if(veget[6]==listView2.Items[m].SubItems[1].Text)
								{
									nronline=listView2.Items[m].SubItems[0].Text;
									break;
								}
							}

							if(nronline.Length>0)
							{
								for(int c=0; c<listView1.Items.Count; c++)
								{
									if(patipanDatetoMysql(veget[1].Trim()+" "+veget[3].Trim())==listView1.Items[c].SubItems[0].Text && nronline==listView1.Items[c].SubItems[1].Text)
									{
										estedeja=false;
										break;
									}
								}

								if(estedeja)
								{
									// Quantity, amount and odometer come from fields 13, 15 and 7,
									// trimmed. Rows are marked full ("1"), and field 5 loses its
									// apostrophes and spaces in the details.
									listView1.Items.Add(new ListViewItem(new string[]{patipanDatetoMysql(veget[1].Trim()+" "+veget[3].Trim()), nronline, veget[13].Trim(), veget[15].Trim(), veget[7].Trim(), "1", "Patipan["+veget[0]+" ~ "+veget[2]+" ~ "+veget[4]+"~"+veget[5].Replace("'","").Replace(" ","")+" ~ "+veget[9]+" ~ [Carburant("+veget[11].Trim()+")]]"}));
								}
							}
							else
							{
								MessageBox.Show("Masina `"+veget[6]+"` din raportul de alimentari nu are corespondent in baza!");
							}
						}
					}
					else
					{
						if(detectie=="" && line.ToLower().IndexOf("petromcard")>0)
						{
							detectie="petrom";
						}
						else if(detectie=="petrom" && line.ToLower().IndexOf("nr auto: ")>=0)
						{
							string linieauto=(line.Trim()).Trim('\t');
							// A line that ends right after ": " yields an empty card, which the
							// row test then rejects until the next car line.
							autoPETROM=linieauto.Substring(linieauto.IndexOf(": ")+2);
						}
					}
				}

				file.Close();
			}
		}

		private void xpButton5_Click(object sender, System.EventArgs e)
		{
			string listacalutza="";
			// Builds the same car list as the import, fills the caroil dialog's car box and its
			// listView1 with (car, card) pairs, then opens it modally. The pairs go into the
			// dialog's own list, not into listView2.
			caroil dcaroil=new caroil(this);

			for(int m=0; m<parinte.masina.Items.Count; m++)
			{
				listacalutza+=(listacalutza.Length>0?"~":"")+parinte.masina.Items[m].ToString();

				dcaroil.masina.Items.Add(parinte.masina.Items[m].ToString());
			}

			try
			{
				if(listacalutza.Length>0)
				{
					string veaic_sauat=parinte.parinte.getPage("http://fleet.example/demo/get_oil.php", "cars="+listacalutza);
					string veaic_sauat_trim=veaic_sauat.Trim(';');

					if(veaic_sauat_trim.Length>0)
					{
						string[] veaic_sauat_trim_split=veaic_sauat_trim.Split(';');

						for(int q=0; q<veaic_sauat_trim_split.Length; q++)
						{
							string[] veaic_sauat_kt=veaic_sauat_trim_split[q].Split(',');

							if(veaic_sauat_kt.Length==2)
							{
								string[] veaic_sauat_kt2=veaic_sauat_kt[1].Split('~');

								for(int r=0; r<veaic_sauat_kt2.Length; r++)
								{
									if(veaic_sauat_kt2[r].Length>0)
									{
										dcaroil.listView1.Items.Add(new ListViewItem(new string[]{veaic_sauat_kt[0], veaic_sauat_kt2[r]}));
									}
								}
							}
						}
					}
				}
			}
			catch(System.Exception a5)
			{
				// Any failure from the request or the parsing is shown with its full text, and the
				// dialog still opens with whatever pairs were already added.
				MessageBox.Show(a5.ToString());
			}

			dcaroil.ShowDialog();
		}

		private void xpButton6_Click(object sender, System.EventArgs e)
		{
			// The car list is wrapped in newlines so that IndexOf matches whole names only. With
			// "\nB1\n" present, "B" is not taken as a duplicate.
			string masinione="\n";
			int m=0;
			for(; m<listView1.Items.Count; m++)
			{
				if(masinione.IndexOf("\n"+listView1.Items[m].SubItems[1].Text+"\n")<0)
				{
					masinione+=listView1.Items[m].SubItems[1].Text+"\n";
				}
			}

			// masini holds each car once, in first-seen order. With no rows it holds one empty
			// name, so the report shows one heading and no intervals.
			string[] masini=masinione.Trim('\n').Split('\n');

			string dd="\n";
			string[] plinuri=null;
			string[] urmatoarea=null;

			string nalf="";
			string[] alimentari=null;

			string km1="-";
			string km2="-";

			// The temp folder must already exist, because CreateText does not create folders. The
			// file is overwritten on each run.
			System.IO.StreamWriter rap2=System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"verbon.html");

			try
			{
				rap2.WriteLine("<html><body>");
				rap2.Flush();

				for(m=0; m<masini.Length; m++)
				{
					// Column headings pass through setpagelang, which rereads webmen.txt three
					// times per car.
					rap2.WriteLine("<font size='5' color='red'><b>"+masini[m]+"</b></font><br><table border='1'><tr><th>"+this.setpagelang("Interval", this.index_limbaj)+"</th><th>"+this.setpagelang("Consum conform bon", this.index_limbaj)+"</th><th>"+this.setpagelang("Consum conform gps", this.index_limbaj)+"</th></tr>");
					rap2.Flush();

					dd="\n";
					for(int c=0; c<listView1.Items.Count; c++)
					{
						if(masini[m]==listView1.Items[c].SubItems[1].Text)
						{
							// Each of the car's rows becomes "date TAB quantity TAB full flag TAB
							// odometer". Below, index 0 is the date, 1 the quantity, 2 the flag
							// and 3 the odometer.
							dd+=listView1.Items[c].SubItems[0].Text+"\t"+listView1.Items[c].SubItems[2].Text+"\t"+listView1.Items[c].SubItems[5].Text+"\t"+listView1.Items[c].SubItems[4].Text+"\n";
						}
					}

					// With no rows for a car, Split yields one empty entry and no intervals are
					// written.
					alimentari=dd.Trim('\n').Split('\n');

					// Rows are sorted as whole strings, which puts them in date order only while
					// every date has the same padded form. Unpadded import hours sort out of
					// place.
					for(int t=0; t<alimentari.Length-1; t++)
					{
						for(int r=t+1; r<alimentari.Length; r++)
						{
							if(alimentari[t].CompareTo(alimentari[r])>0)
							{
								nalf=alimentari[t];
								alimentari[t]=alimentari[r];
								alimentari[r]=nalf;
							}
						}
					}

					// Adjacent receipts after sorting form the intervals, so n receipts give n-1
					// table rows, and the last receipt only closes an interval.
					for(int t=0; t<alimentari.Length-1; t++)
					{
						plinuri=alimentari[t].Split('\t');
						urmatoarea=alimentari[t+1].Split('\t');
						km1="-";
						km2="-";

						try
						{
							// Litres of the later receipt per 100 km driven since the earlier one.
							// For example, 40 L over 500 km gives 8. A missing or unparsable
							// odometer leaves "-".
							km1=(double.Parse(urmatoarea[1]) * 100 / (double.Parse(urmatoarea[3]) - double.Parse(plinuri[3]))).ToString();
						}
						catch{}
						
						try
						{
							// The GPS figure is only computed between two full-tank receipts. The
							// factor 100000 suggests that supra_consum's fourth value is a
							// distance in metres.
							if(plinuri[2]=="1" && urmatoarea[2]=="1")
							{
								// supra_consum gets the car name and the two date cells as written
								// in the list. Any exception, including a failed parse, leaves
								// "-".
								km2=(double.Parse(urmatoarea[1]) * 100000 / parinte.parinte.supra_consum(masini[m], plinuri[0], urmatoarea[0])[3]).ToString();
							}
						}
						catch{}

						// Each interval always gets a row, with "-" in whichever cell could not be
						// computed.
						rap2.WriteLine("<tr><td>"+plinuri[0]+" <-> "+urmatoarea[0]+"</td><td>"+km1+"</td><td>"+km2+"</td></tr>");
						rap2.Flush();
					}

					rap2.WriteLine("</table><br><br>");
					rap2.Flush();
				}

				rap2.WriteLine("</body></html>");
				rap2.Flush();

				rap2.Close();
			}
			finally
			{
				// The finally disposes the writer even if writing throws outside the inner
				// catches. The exception then passes on, and the viewer is not opened.
				if(rap2!=null)((IDisposable)rap2).Dispose();
			}

			// The report path goes to a new help2 instance, opened with Show rather than
			// ShowDialog, so this handler returns at once.
			help2 no=new help2(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"verbon.html");
			no.Show();
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Columns are added to listView1 in the order header 1, 2, 3, 7, 4, 6, 5. That order, not
		/// the header numbers, gives cell indexes 0 to 6. listView2 has CheckBoxes on but is
		/// hidden, and listView1 allows only one selected row.
		/// </summary>
		private void InitializeComponent()
		{
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.xpButton3 = new Joaqs.UI.XpButton();
			this.xpButton4 = new Joaqs.UI.XpButton();
			this.xpButton5 = new Joaqs.UI.XpButton();
			this.listView2 = new System.Windows.Forms.ListView();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.xpButton6 = new Joaqs.UI.XpButton();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
														this.columnHeader1,
														this.columnHeader2,
														this.columnHeader3,
														this.columnHeader7,
														this.columnHeader4,
														this.columnHeader6,
														this.columnHeader5});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(0, 27);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(738, 238);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Data";
			this.columnHeader1.Width = 120;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Masina";
			this.columnHeader2.Width = 120;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Alimentare";
			this.columnHeader3.Width = 120;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Suma";
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Kilometraj";
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Plin";
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Alte informatii";
			this.columnHeader5.Width = 200;
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(0, 2);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(77, 22);
			this.xpButton1.TabIndex = 1;
			this.xpButton1.Text = "Add";
			this.xpButton1.UseVisualStyleBackColor = true;
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// xpButton2
			// 
			this.xpButton2.Location = new System.Drawing.Point(80, 2);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(77, 22);
			this.xpButton2.TabIndex = 1;
			this.xpButton2.Text = "Edit";
			this.xpButton2.UseVisualStyleBackColor = true;
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// xpButton3
			// 
			this.xpButton3.Location = new System.Drawing.Point(160, 2);
			this.xpButton3.Name = "xpButton3";
			this.xpButton3.Size = new System.Drawing.Size(77, 22);
			this.xpButton3.TabIndex = 1;
			this.xpButton3.Text = "Del";
			this.xpButton3.UseVisualStyleBackColor = true;
			this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
			// 
			// xpButton4
			// 
			this.xpButton4.Location = new System.Drawing.Point(643, 2);
			this.xpButton4.Name = "xpButton4";
			this.xpButton4.Size = new System.Drawing.Size(94, 22);
			this.xpButton4.TabIndex = 2;
			this.xpButton4.Text = "Import";
			this.xpButton4.UseVisualStyleBackColor = true;
			this.xpButton4.Click += new System.EventHandler(this.xpButton4_Click);
			// 
			// xpButton5
			// 
			this.xpButton5.Location = new System.Drawing.Point(549, 2);
			this.xpButton5.Name = "xpButton5";
			this.xpButton5.Size = new System.Drawing.Size(94, 22);
			this.xpButton5.TabIndex = 3;
			this.xpButton5.Text = "Car-Oil";
			this.xpButton5.UseVisualStyleBackColor = true;
			this.xpButton5.Click += new System.EventHandler(this.xpButton5_Click);
			// 
			// listView2
			// 
			this.listView2.BackColor = System.Drawing.Color.PapayaWhip;
			this.listView2.CheckBoxes = true;
			this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
														this.columnHeader8,
														this.columnHeader9});
			this.listView2.FullRowSelect = true;
			this.listView2.GridLines = true;
			this.listView2.Location = new System.Drawing.Point(451, 2);
			this.listView2.Name = "listView2";
			this.listView2.Size = new System.Drawing.Size(91, 22);
			this.listView2.TabIndex = 26;
			this.listView2.UseCompatibleStateImageBehavior = false;
			this.listView2.View = System.Windows.Forms.View.Details;
			this.listView2.Visible = false;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Car";
			this.columnHeader8.Width = 150;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Oil-car";
			this.columnHeader9.Width = 150;
			// 
			// xpButton6
			// 
			this.xpButton6.Location = new System.Drawing.Point(243, 2);
			this.xpButton6.Name = "xpButton6";
			this.xpButton6.Size = new System.Drawing.Size(168, 22);
			this.xpButton6.TabIndex = 27;
			this.xpButton6.Text = "Verificare bonuri";
			this.xpButton6.UseVisualStyleBackColor = true;
			this.xpButton6.Click += new System.EventHandler(this.xpButton6_Click);
			// 
			// Bonuri
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(738, 265);
			this.Controls.Add(this.xpButton6);
			this.Controls.Add(this.listView2);
			this.Controls.Add(this.xpButton5);
			this.Controls.Add(this.xpButton4);
			this.Controls.Add(this.xpButton3);
			this.Controls.Add(this.xpButton2);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.listView1);
			this.Name = "Bonuri";
			this.Text = "Bonuri";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Bonuri_FormClosing);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
