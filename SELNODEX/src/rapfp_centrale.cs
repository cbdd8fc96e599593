/*
 * Builds an HTML report, one section per row of def_fp, that checks a car's day against a
 * program's points and a geofence zone, then shows the report in a help window. For each row, the
 * click handler loads the program's points into def_progs and the car's overlapping stops and
 * stations into def_stat. It matches them by distance and minimum duration, keeping counts and
 * match lists in hidden list columns, and asks carsvsgeofozi for time segments inside, outside or
 * unobserved relative to the zone. At construction, setlanguage renames control captions from
 * tab-separated tables under config, and setpagelang translates report strings using the
 * index_limbaj that setlanguage chose.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for rapfp_centrale.
	/// </summary>
	public class rapfp_centrale : System.Windows.Forms.Form
	{
		/// <summary>
		/// When checked, the three detailed tables (points, stops/stations, geofence segments) are
		/// written after each program's summary table.
		/// </summary>
		private Joaqs.UI.XpCheckBox detaliate;
		private Joaqs.UI.XpButton xpButton1;
		/// <summary>
		/// One row per point of the current program, in 13 columns. Columns 0..8 come from the
		/// points file (name, map, address, lat, lon, maximum match distance d, minimum duration t,
		/// details, type). Column 9 is the visit count, 10 the matched events, 11 the nearest event
		/// and 12 its distance.
		/// </summary>
		internal System.Windows.Forms.ListView def_progs;
		private System.Windows.Forms.ColumnHeader columnHeader465;
		private System.Windows.Forms.ColumnHeader columnHeader466;
		private System.Windows.Forms.ColumnHeader columnHeader467;
		private System.Windows.Forms.ColumnHeader columnHeader468;
		private System.Windows.Forms.ColumnHeader columnHeader469;
		private System.Windows.Forms.ColumnHeader columnHeader470;
		private System.Windows.Forms.ColumnHeader columnHeader471;
		private System.Windows.Forms.ColumnHeader columnHeader472;
		private System.Windows.Forms.ColumnHeader columnHeader473;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private System.Windows.Forms.ColumnHeader columnHeader16;
		private Joaqs.UI.InputTextBox inputTextBox1;
		/// <summary>
		/// Program rows read by the GO handler: column 0 is the program name and also the points
		/// file name, 1 the car, 2 the geofencing as map~zone, and 3 and 4 the From and To times of
		/// the window.
		/// </summary>
		internal System.Windows.Forms.ListView def_fp;
		private System.Windows.Forms.ColumnHeader columnHeader477;
		private System.Windows.Forms.ColumnHeader columnHeader478;
		private System.Windows.Forms.ColumnHeader columnHeader479;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		/// <summary>
		/// Report day, parsed with StringMySQLToDate both for the report header and for the
		/// year/month/day folders of the data files.
		/// </summary>
		internal Joaqs.UI.InputTextBox day;
		/// <summary>
		/// Stops and stations of the current car inside the program window, in 10 columns: type,
		/// duration in seconds, from, to, lat, lon, matched point count, matched point list,
		/// nearest point and its distance.
		/// </summary>
		internal System.Windows.Forms.ListView def_stat;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private Joaqs.UI.InputTextBox inputTextBox3;
		private Joaqs.UI.InputTextBox inputTextBox4;
		internal Joaqs.UI.InputTextBox car;
		internal Joaqs.UI.InputTextBox program;
		/// <summary>
		/// Language name taken from the Limbaj: line of setari_curente.txt; the value romana skips
		/// all caption renaming.
		/// </summary>
		internal string limbaj="romana";
		/// <summary>
		/// Language index from limbaje.txt. At 0, setpagelang returns its input untouched; a larger
		/// value selects column index+3 in meniu.txt and column index in webmen.txt.
		/// </summary>
		internal int index_limbaj=0;

		/// <summary>
		/// Owner form; its own parinte supplies every date, time, distance and projection helper
		/// the report code calls, so it must be set before GO is clicked.
		/// </summary>
		internal Programe_centrale parinte=null;

		private System.ComponentModel.Container components = null;

		public rapfp_centrale(Programe_centrale parinte)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// setez limba
			setlanguage(0,"","");

			// setlanguage runs before this assignment, which works because it touches only
			// controls and config files, not parinte.
			this.parinte=parinte;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.detaliate = new Joaqs.UI.XpCheckBox();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.def_progs = new System.Windows.Forms.ListView();
			this.columnHeader465 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader466 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader467 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader468 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader469 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader470 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader471 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader472 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader473 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.inputTextBox1 = new Joaqs.UI.InputTextBox();
			this.def_fp = new System.Windows.Forms.ListView();
			this.columnHeader477 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader478 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader479 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.day = new Joaqs.UI.InputTextBox();
			this.def_stat = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.inputTextBox3 = new Joaqs.UI.InputTextBox();
			this.inputTextBox4 = new Joaqs.UI.InputTextBox();
			this.car = new Joaqs.UI.InputTextBox();
			this.program = new Joaqs.UI.InputTextBox();
			this.SuspendLayout();
			// 
			// detaliate
			// 
			this.detaliate.Location = new System.Drawing.Point(868, 13);
			this.detaliate.Name = "detaliate";
			this.detaliate.Size = new System.Drawing.Size(112, 18);
			this.detaliate.TabIndex = 31;
			this.detaliate.Text = "detaliate";
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(761, 11);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(99, 22);
			this.xpButton1.TabIndex = 30;
			this.xpButton1.Text = "GO";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// def_progs
			// 
			this.def_progs.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.def_progs.CheckBoxes = true;
			this.def_progs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader465,
																						this.columnHeader466,
																						this.columnHeader467,
																						this.columnHeader468,
																						this.columnHeader469,
																						this.columnHeader470,
																						this.columnHeader471,
																						this.columnHeader472,
																						this.columnHeader473,
																						this.columnHeader9,
																						this.columnHeader10,
																						this.columnHeader15,
																						this.columnHeader16});
			this.def_progs.FullRowSelect = true;
			this.def_progs.GridLines = true;
			this.def_progs.Location = new System.Drawing.Point(2, 389);
			this.def_progs.MultiSelect = false;
			this.def_progs.Name = "def_progs";
			this.def_progs.Size = new System.Drawing.Size(418, 270);
			this.def_progs.TabIndex = 29;
			this.def_progs.UseCompatibleStateImageBehavior = false;
			this.def_progs.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader465
			// 
			this.columnHeader465.Text = "Name";
			// 
			// columnHeader466
			// 
			this.columnHeader466.Text = "Map";
			// 
			// columnHeader467
			// 
			this.columnHeader467.Text = "Address";
			this.columnHeader467.Width = 150;
			// 
			// columnHeader468
			// 
			this.columnHeader468.Text = "lat";
			this.columnHeader468.Width = 0;
			// 
			// columnHeader469
			// 
			this.columnHeader469.Text = "lon";
			this.columnHeader469.Width = 0;
			// 
			// columnHeader470
			// 
			this.columnHeader470.Text = "d";
			this.columnHeader470.Width = 0;
			// 
			// columnHeader471
			// 
			this.columnHeader471.Text = "t";
			this.columnHeader471.Width = 0;
			// 
			// columnHeader472
			// 
			this.columnHeader472.Text = "Details";
			// 
			// columnHeader473
			// 
			this.columnHeader473.Text = "Type";
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Nr. vis";
			this.columnHeader9.Width = 0;
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "Detalii";
			this.columnHeader10.Width = 0;
			// 
			// columnHeader15
			// 
			this.columnHeader15.Text = "ceamaiapstat";
			this.columnHeader15.Width = 0;
			// 
			// columnHeader16
			// 
			this.columnHeader16.Text = "dceamapstat";
			this.columnHeader16.Width = 0;
			// 
			// inputTextBox1
			// 
			this.inputTextBox1.Location = new System.Drawing.Point(2, 1);
			this.inputTextBox1.Name = "inputTextBox1";
			this.inputTextBox1.ReadOnly = true;
			this.inputTextBox1.Size = new System.Drawing.Size(140, 20);
			this.inputTextBox1.TabIndex = 27;
			this.inputTextBox1.Text = "Day";
			// 
			// def_fp
			// 
			this.def_fp.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.def_fp.CheckBoxes = true;
			this.def_fp.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.columnHeader477,
																					  this.columnHeader478,
																					  this.columnHeader479,
																					  this.columnHeader1,
																					  this.columnHeader2});
			this.def_fp.FullRowSelect = true;
			this.def_fp.GridLines = true;
			this.def_fp.Location = new System.Drawing.Point(2, 23);
			this.def_fp.Name = "def_fp";
			this.def_fp.Size = new System.Drawing.Size(418, 126);
			this.def_fp.TabIndex = 21;
			this.def_fp.UseCompatibleStateImageBehavior = false;
			this.def_fp.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader477
			// 
			this.columnHeader477.Text = "Program";
			this.columnHeader477.Width = 78;
			// 
			// columnHeader478
			// 
			this.columnHeader478.Text = "Car";
			this.columnHeader478.Width = 78;
			// 
			// columnHeader479
			// 
			this.columnHeader479.Text = "Geofencing";
			this.columnHeader479.Width = 78;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "From";
			this.columnHeader1.Width = 78;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "To";
			this.columnHeader2.Width = 78;
			// 
			// day
			// 
			this.day.Location = new System.Drawing.Point(146, 1);
			this.day.Name = "day";
			this.day.ReadOnly = true;
			this.day.Size = new System.Drawing.Size(108, 20);
			this.day.TabIndex = 28;
			// 
			// def_stat
			// 
			this.def_stat.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.def_stat.CheckBoxes = true;
			this.def_stat.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.columnHeader3,
																					   this.columnHeader4,
																					   this.columnHeader5,
																					   this.columnHeader6,
																					   this.columnHeader7,
																					   this.columnHeader8,
																					   this.columnHeader11,
																					   this.columnHeader12,
																					   this.columnHeader13,
																					   this.columnHeader14});
			this.def_stat.FullRowSelect = true;
			this.def_stat.GridLines = true;
			this.def_stat.Location = new System.Drawing.Point(2, 173);
			this.def_stat.Name = "def_stat";
			this.def_stat.Size = new System.Drawing.Size(418, 194);
			this.def_stat.TabIndex = 22;
			this.def_stat.UseCompatibleStateImageBehavior = false;
			this.def_stat.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Tip";
			this.columnHeader3.Width = 65;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Durata(s)";
			this.columnHeader4.Width = 65;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "From";
			this.columnHeader5.Width = 65;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "To";
			this.columnHeader6.Width = 65;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Lat";
			this.columnHeader7.Width = 65;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Lon";
			this.columnHeader8.Width = 65;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "nrpvizitate";
			this.columnHeader11.Width = 0;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "punctevizitate";
			this.columnHeader12.Width = 0;
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "cmapp";
			this.columnHeader13.Width = 0;
			// 
			// columnHeader14
			// 
			this.columnHeader14.Text = "dcmapp";
			this.columnHeader14.Width = 0;
			// 
			// inputTextBox3
			// 
			this.inputTextBox3.Location = new System.Drawing.Point(2, 151);
			this.inputTextBox3.Name = "inputTextBox3";
			this.inputTextBox3.ReadOnly = true;
			this.inputTextBox3.Size = new System.Drawing.Size(140, 20);
			this.inputTextBox3.TabIndex = 23;
			this.inputTextBox3.Text = "Opriri/stationari";
			// 
			// inputTextBox4
			// 
			this.inputTextBox4.Location = new System.Drawing.Point(2, 367);
			this.inputTextBox4.Name = "inputTextBox4";
			this.inputTextBox4.ReadOnly = true;
			this.inputTextBox4.Size = new System.Drawing.Size(140, 20);
			this.inputTextBox4.TabIndex = 26;
			this.inputTextBox4.Text = "Program";
			// 
			// car
			// 
			this.car.Location = new System.Drawing.Point(146, 151);
			this.car.Name = "car";
			this.car.ReadOnly = true;
			this.car.Size = new System.Drawing.Size(108, 20);
			this.car.TabIndex = 25;
			// 
			// program
			// 
			this.program.Location = new System.Drawing.Point(146, 367);
			this.program.Name = "program";
			this.program.ReadOnly = true;
			this.program.Size = new System.Drawing.Size(108, 20);
			this.program.TabIndex = 24;
			// 
			// rapfp_centrale
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(992, 661);
			this.Controls.Add(this.detaliate);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.def_progs);
			this.Controls.Add(this.inputTextBox1);
			this.Controls.Add(this.def_fp);
			this.Controls.Add(this.day);
			this.Controls.Add(this.def_stat);
			this.Controls.Add(this.inputTextBox3);
			this.Controls.Add(this.inputTextBox4);
			this.Controls.Add(this.car);
			this.Controls.Add(this.program);
			this.Name = "rapfp_centrale";
			this.Text = "rapfp_centrale";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Recursively replaces every caption exactly equal to oldt with newt: on ctrl, on each
		/// child, on the items of any MenuStrip child and on the column headers of any ListView
		/// child. Matching is whole-string and case-sensitive, so "Day" changes but "Day 1" does
		/// not. setlanguage calls this once per meniu.txt line, so each line costs a full walk of
		/// the form.
		/// </summary>
		public void ProcessControls(Control ctrl, string oldt, string newt)
		{
			if (ctrl.Text==oldt)
				ctrl.Text=newt;

			foreach (Control c in ctrl.Controls)
			{
				if(c.Text==oldt)
					c.Text=newt;

				// daca exista un meniu ii modific si itemurile
				if (c.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
				{
					// Menu items are not in Controls, so the walk would miss them without this
					// separate descent.
					SetToolStripItems(((MenuStrip)c).Items,oldt,newt);
				}

				// daca exista un listview ii modific si coloanele
				if (c.GetType().ToString().ToLower().IndexOf("listview") >= 0)
				{
					// Column headers are not child controls either; without this loop, list
					// captions such as From or To would never be renamed.
					foreach (ColumnHeader ch in ((ListView)c).Columns)
					{
						if(ch.Text==oldt)
							ch.Text=newt;
					}
				}

				// Recursion reaches controls nested in containers at any depth.
				ProcessControls(c, oldt, newt);
			}
		}

		/// <summary>
		/// Walks a menu tree depth first and renames ToolStripMenuItem texts equal to oldt;
		/// separators and other item kinds are skipped because the as cast gives null. An exception
		/// stops the remaining items at that level and is shown in a message box, not rethrown.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt) 
		{
			// se modifica textul itemurilor de meniu

			try
			{
				foreach (Object o in dropDownItems) 
				{
					ToolStripMenuItem item = o as ToolStripMenuItem;
					if (item != null) 
					{
						if(item.Text==oldt)
							item.Text=newt;
						if (item.HasDropDownItems) 
						{
							SetToolStripItems(item.DropDownItems,oldt,newt);
						}
					}
				}
			} 
			catch	(Exception ee) 
			{
				MessageBox.Show(ee.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Translates one report string. When indlim is above 0 and config/webmen.txt exists, it
		/// returns column indlim of the first tab-separated line whose column 0 equals textul,
		/// ignoring case; otherwise it returns textul. Example: indlim 2 and the line
		/// "Program\tA\tB" give "B". The file is reopened and scanned on every call.
		/// </summary>
		internal string setpagelang(string textul, int indlim)
		{
			// se traduce textul

			string returnare=textul;

			// Index 0 would only return the key column itself, so the file is not read.
			if(indlim>0)
			{

				if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"webmen.txt"))
				{
					System.IO.StreamReader f=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"webmen.txt");

					string p=null;
					string[] toatetraducerile=null;
					while((p=f.ReadLine())!=null)
					{
						toatetraducerile=p.Split('\t');
						if(textul.ToLower()==toatetraducerile[0].ToLower())
						{
							// break keeps the first line when a key appears on several lines.
							returnare=toatetraducerile[indlim];
							break;
						}
					}

					f.Close();
				}
			}

			return returnare;
		}

		/// <summary>
		/// tip 0 applies the saved language at startup: it reads its name from setari_curente.txt,
		/// finds its index in limbaje.txt and renames captions from meniu.txt column 3 to column
		/// index+3. Any other tip switches between two named languages, renaming from column
		/// oldIndex+3 to column newIndex+3. A missing file leaves the captions as they are.
		/// </summary>
		internal void setlanguage(int tip,string oldL, string newL)
		{
			if(tip==0)
			{
				// setez limba in functie de optiunea curenta

				if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt"))
				{
					System.IO.StreamReader f=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt");

					string sir=null;
					while ((sir=f.ReadLine())!=null)
					{

						// "Limbaj:" is 7 characters, and the length test needs at least two more
						// before trimming; "Limbaj: lang2" yields limbaj "lang2".
						if(sir.IndexOf("Limbaj:")==0 && sir.Length>8)
						{
							this.limbaj=sir.Substring(7).Trim().Trim('\t');

							// For romana the designer captions stay and index_limbaj stays 0, so
							// setpagelang also leaves report text unchanged.
							if(limbaj!="romana")
							{
								if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt"))
								{
									System.IO.StreamReader o=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt");

									string o2=null;
									string[] o3=null;

									while ((o2=o.ReadLine())!=null)
									{
										o3=o2.Split('\t');

										// Lines are index<TAB>name; the first line whose name
										// equals limbaj sets index_limbaj, so "3\tlang2" gives 3.
										if(o3.Length>1 && o3[1]==limbaj)
										{
											index_limbaj=int.Parse(o3[0]);
											break;
										}
									}

									o.Close();
								}

								// If limbaje.txt lacks the language, index_limbaj stays 0 and no
								// caption is renamed.
								if(index_limbaj>0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt"))
								{
									System.IO.StreamReader of=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt");

									string p=null;
									string[] toatetraducerile=null;
									while((p=of.ReadLine())!=null)
									{
										toatetraducerile=p.Split('\t');
										// Column 3 holds the caption as designed and column
										// index_limbaj+3 holds its translation. Index 2 reads
										// column 5, so a line needs at least 6 fields; shorter
										// lines are skipped.
										if (toatetraducerile.Length>index_limbaj+3)
											ProcessControls(this,toatetraducerile[3],toatetraducerile[index_limbaj+3]);

									}

									of.Close();
								}

							}

						}
					}

					f.Close();

				}
			}
			else
			{
				// se schimba limba

				if(oldL!=newL)
					if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt"))
				{
					System.IO.StreamReader o=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt");

					string o2=null;
					string[] o3=null;
					// -1 marks a language not found; both must be found before any caption
					// changes.
					int index_oldlimb=-1;
					int index_newlimb=-1;

					// Unlike the tip 0 scan, this loop does not stop early, so a later line with
					// the same name overrides an earlier one.
					while ((o2=o.ReadLine())!=null)
					{
						o3=o2.Split('\t');

						if(o3.Length>1 && o3[1]==oldL)
						{
							index_oldlimb=int.Parse(o3[0]);
						}
							else
							if(o3.Length>1 && o3[1]==newL)
						{
							index_newlimb=int.Parse(o3[0]);
						}
					}

					o.Close();

					if(index_oldlimb>=0 && index_newlimb>=0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt"))
					{
						System.IO.StreamReader of=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt");

						string p=null;
						string[] toatetraducerile=null;
						while((p=of.ReadLine())!=null)
						{
							toatetraducerile=p.Split('\t');
							// Both columns must exist: indices 1 and 4 need more than 7 fields.
							// Only controls whose caption equals the old-language text change.
							if (toatetraducerile.Length>Math.Max(index_oldlimb,index_newlimb)+3)
								ProcessControls(this,toatetraducerile[index_oldlimb+3],toatetraducerile[index_newlimb+3]);
						}

						of.Close();
					}
				}
			}
		}

		/// <summary>
		/// Splits the window dela..panala of one car's day log into runs inside the zone (state 1),
		/// outside it (0) and unobserved gaps (-1). Each run becomes a line
		/// "from\tto\tstate\tdistance", and the lines are joined by newlines. A sample counts as
		/// inside only when it projects into the zone's bounding box and lands on a pixel whose R,
		/// G and B are all 0 in the zone's .tif mask. Distances are sums of dis_2p between
		/// consecutive samples. The result is empty when either input file is missing.
		/// </summary>
		internal string carsvsgeofozi(string car, string zi, string dela, string panala, string numegeof, string harta)
		{
			string returnare="";

			// caut geofencing (trebuie sa existe si sa fie .tif)
			DateTime dzi=parinte.parinte.StringMySQLToDate(zi);

			if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"date"+System.IO.Path.DirectorySeparatorChar+dzi.Year.ToString()+System.IO.Path.DirectorySeparatorChar+dzi.Month.ToString()+System.IO.Path.DirectorySeparatorChar+dzi.Day.ToString()+System.IO.Path.DirectorySeparatorChar+car.Replace("-","").ToLower()+".txt") &&
				System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing_centrale"+System.IO.Path.DirectorySeparatorChar+harta+System.IO.Path.DirectorySeparatorChar+numegeof+".txt"))
			{
				Bitmap img=null;

				System.IO.StreamReader w=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing_centrale"+System.IO.Path.DirectorySeparatorChar+harta+System.IO.Path.DirectorySeparatorChar+numegeof+".txt");
				string wl=w.ReadLine();
				w.Close();


				// Only the first line of the zone file is used; the text after its last semicolon
				// must hold three comma-separated numbers.
				string[] infogeof=wl.Substring(wl.LastIndexOf(";")+1).Split(',');

				// Bounding box: each center coordinate ±300, multiplied by 256/2^((v-100)/2),
				// where v is the third number. With v 100 the factor is 256, so x 1000 gives left
				// 700*256 = 179200 and right 1300*256 = 332800; v 102 halves the factor to 128.
				// Samples projected by xy_from_latlon are compared against these bounds.
				double lgeof2=((double.Parse(infogeof[0])-300)*(256/Math.Pow(2,(((double)(decimal.Parse(infogeof[2])-100))/2))));
				double rgeof2=((double.Parse(infogeof[0])+300)*(256/Math.Pow(2,(((double)(decimal.Parse(infogeof[2])-100))/2))));
				double jgeof2=((double.Parse(infogeof[1])-300)*(256/Math.Pow(2,(((double)(decimal.Parse(infogeof[2])-100))/2))));
				double ugeof2=((double.Parse(infogeof[1])+300)*(256/Math.Pow(2,(((double)(decimal.Parse(infogeof[2])-100))/2))));


				// stabilesc intervalul
				int starea=-1; // 1 inauntru, 0 in afara, -1 neinceput
				// pl is the start time of the open outside run and pl2 that of the open inside
				// run. Each stays empty until its first run begins and is never cleared
				// afterwards.
				string pl="";
				string pl2="";

				// ldinista accumulates the distance of the open inside run, ldirezultat that of
				// the open outside run.
				double ldinista=0;
				double ldirezultat=0;

				// ultimatime starts at dela, so the first sample's gap test measures from the
				// window start. ultimalatlon stays empty until a sample is seen, which gives a
				// leading gap distance 0.
				string ultimatime=dela;

				string ultimalatlon="";
				string ultimalonlon="";

				System.IO.StreamReader t=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"date"+System.IO.Path.DirectorySeparatorChar+dzi.Year.ToString()+System.IO.Path.DirectorySeparatorChar+dzi.Month.ToString()+System.IO.Path.DirectorySeparatorChar+dzi.Day.ToString()+System.IO.Path.DirectorySeparatorChar+car.Replace("-","").ToLower()+".txt");
				string yl=null;
				while ((yl=t.ReadLine())!=null)
				{
					string[] tl=yl.Split('\t');

					// Samples outside dela..panala (inclusive at both ends) are skipped and leave
					// the previous-sample values untouched.
					if(parinte.parinte.TimeToSeconds(dela)<=parinte.parinte.TimeToSeconds(tl[1]) && parinte.parinte.TimeToSeconds(tl[1])<=parinte.parinte.TimeToSeconds(panala))
					{
						double[] j=parinte.parinte.xy_from_latlon(harta,parinte.parinte.ll_s(tl[2]),parinte.parinte.ll_s(tl[3]));
	

						// The box test is half-open: a point on the right or bottom edge counts as
						// outside without reading the mask.
						if(j[0]>=lgeof2 && j[0]<rgeof2 && j[1]>=jgeof2 && j[1]<ugeof2)
						{
							// The mask is loaded only when a sample first falls in the box, and at
							// most once per call.
							if(img==null)
								img=new Bitmap(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing_centrale"+System.IO.Path.DirectorySeparatorChar+harta+System.IO.Path.DirectorySeparatorChar+numegeof+".tif");


							// Pixel indices scale the box to 0..1199 on each axis: a point a
							// quarter of the way across reads column floor(0.25*1200) = 300. The
							// mask must therefore be at least 1200x1200, or GetPixel throws.
							if(img.GetPixel((int)Math.Floor(((j[0]-lgeof2)*1200)/(rgeof2-lgeof2)),(int)Math.Floor(((j[1]-jgeof2)*1200)/(ugeof2-jgeof2))).B==0 &&
								img.GetPixel((int)Math.Floor(((j[0]-lgeof2)*1200)/(rgeof2-lgeof2)),(int)Math.Floor(((j[1]-jgeof2)*1200)/(ugeof2-jgeof2))).G==0 &&
								img.GetPixel((int)Math.Floor(((j[0]-lgeof2)*1200)/(rgeof2-lgeof2)),(int)Math.Floor(((j[1]-jgeof2)*1200)/(ugeof2-jgeof2))).R==0)
							{

								if(starea!=1)
								{

									// Consecutive log points more than 300 seconds apart count as
									// a blind gap rather than a zone change. The open outside run
									// is closed at the last point, and the gap is reported as its
									// own -1 line carrying the straight-line distance across it
									// (0 when no earlier sample in the window gives its start).
									if(parinte.parinte.TimeToSeconds(tl[1])-parinte.parinte.TimeToSeconds(ultimatime)>300)
									{
										if(pl!="")
											returnare+="\n"+pl+"\t"+ultimatime+"\t0\t"+Math.Round(ldirezultat);

										returnare+="\n"+ultimatime+"\t"+tl[1]+"\t-1\t"+(ultimalatlon==""?0:Math.Round(parinte.parinte.dis_2p(parinte.parinte.ll_s(tl[2]),parinte.parinte.ll_s(tl[3]),parinte.parinte.ll_s(ultimalatlon),parinte.parinte.ll_s(ultimalonlon))));
										pl2=tl[1];
									}
										else
									{
										// Without a gap, the boundary time is the average of the
										// two samples' seconds, and the step between them is split
										// in half. Samples at 36000 s (outside) and 36040 s
										// (inside), 200 apart, end the outside run at
										// SecondsToTime(36020) with its total plus 100, and start
										// the inside run there with 100.
										if(pl!="")
										{
											pl2=parinte.parinte.SecondsToTime((parinte.parinte.TimeToSeconds(tl[1])+parinte.parinte.TimeToSeconds(ultimatime))/2);
											ldinista=(((double)1)/2)*parinte.parinte.dis_2p(parinte.parinte.ll_s(tl[2]),parinte.parinte.ll_s(tl[3]),parinte.parinte.ll_s(ultimalatlon),parinte.parinte.ll_s(ultimalonlon));

											returnare+="\n"+pl+"\t"+pl2+"\t0\t"+Math.Round(ldirezultat+(((double)1)/2)*parinte.parinte.dis_2p(parinte.parinte.ll_s(tl[2]),parinte.parinte.ll_s(tl[3]),parinte.parinte.ll_s(ultimalatlon),parinte.parinte.ll_s(ultimalonlon)));
										}else
										{
											// The first in-window sample is inside: the inside run
											// starts at ultimatime, which is still dela, with no
											// distance.
											ldinista=0;
											pl2=ultimatime;
										}
									}
									starea=1;


								}
								else
								{
									// Still inside: add the step from the previous sample.
									ldinista+=parinte.parinte.dis_2p(parinte.parinte.ll_s(tl[2]),parinte.parinte.ll_s(tl[3]),parinte.parinte.ll_s(ultimalatlon),parinte.parinte.ll_s(ultimalonlon));
								}

							}
							else
							{
								// Mirror of the entering branch with the roles swapped: a gap
								// closes the open inside run and starts the outside run at this
								// sample; otherwise the midpoint split closes the inside run and
								// opens the outside one.
								if(starea!=0)
								{

									if(parinte.parinte.TimeToSeconds(tl[1])-parinte.parinte.TimeToSeconds(ultimatime)>300)
									{
										if(pl2!="")
											returnare+="\n"+pl2+"\t"+ultimatime+"\t1\t"+Math.Round(ldinista);

										returnare+="\n"+ultimatime+"\t"+tl[1]+"\t-1\t"+(ultimalatlon==""?0:Math.Round(parinte.parinte.dis_2p(parinte.parinte.ll_s(tl[2]),parinte.parinte.ll_s(tl[3]),parinte.parinte.ll_s(ultimalatlon),parinte.parinte.ll_s(ultimalonlon))));
										pl=tl[1];
									}
										else
									{
										if(pl2!="")
										{
											pl=parinte.parinte.SecondsToTime((parinte.parinte.TimeToSeconds(tl[1])+parinte.parinte.TimeToSeconds(ultimatime))/2);
											ldirezultat=(((double)1)/2)*parinte.parinte.dis_2p(parinte.parinte.ll_s(tl[2]),parinte.parinte.ll_s(tl[3]),parinte.parinte.ll_s(ultimalatlon),parinte.parinte.ll_s(ultimalonlon));

											returnare+="\n"+pl2+"\t"+pl+"\t1\t"+Math.Round(ldinista+(((double)1)/2)*parinte.parinte.dis_2p(parinte.parinte.ll_s(tl[2]),parinte.parinte.ll_s(tl[3]),parinte.parinte.ll_s(ultimalatlon),parinte.parinte.ll_s(ultimalonlon)));
										}else
										{
											ldirezultat=0;
											pl=ultimatime;
										}
									}
										

									starea=0;
								}
								else
								{
									ldirezultat+=parinte.parinte.dis_2p(parinte.parinte.ll_s(tl[2]),parinte.parinte.ll_s(tl[3]),parinte.parinte.ll_s(ultimalatlon),parinte.parinte.ll_s(ultimalonlon));
								}

							}
						}
						else
						{
							// A sample outside the bounding box is handled exactly like a
							// non-black mask pixel, without loading the mask.
							if(starea!=0)
							{

								if(parinte.parinte.TimeToSeconds(tl[1])-parinte.parinte.TimeToSeconds(ultimatime)>300)
								{
									if(pl2!="")
										returnare+="\n"+pl2+"\t"+ultimatime+"\t1\t"+Math.Round(ldinista);

									returnare+="\n"+ultimatime+"\t"+tl[1]+"\t-1\t"+(ultimalatlon==""?0:Math.Round(parinte.parinte.dis_2p(parinte.parinte.ll_s(tl[2]),parinte.parinte.ll_s(tl[3]),parinte.parinte.ll_s(ultimalatlon),parinte.parinte.ll_s(ultimalonlon))));
									pl=tl[1];
								}
								else
								{
									if(pl2!="")
									{
										pl=parinte.parinte.SecondsToTime((parinte.parinte.TimeToSeconds(tl[1])+parinte.parinte.TimeToSeconds(ultimatime))/2);
										ldirezultat=(((double)1)/2)*parinte.parinte.dis_2p(parinte.parinte.ll_s(tl[2]),parinte.parinte.ll_s(tl[3]),parinte.parinte.ll_s(ultimalatlon),parinte.parinte.ll_s(ultimalonlon));
											
										returnare+="\n"+pl2+"\t"+pl+"\t1\t"+Math.Round(ldinista+(((double)1)/2)*parinte.parinte.dis_2p(parinte.parinte.ll_s(tl[2]),parinte.parinte.ll_s(tl[3]),parinte.parinte.ll_s(ultimalatlon),parinte.parinte.ll_s(ultimalonlon)));
									}else
									{
										ldirezultat=0;
										pl=ultimatime;
									}
								}


								starea=0;
							}
							else
							{
								ldirezultat+=parinte.parinte.dis_2p(parinte.parinte.ll_s(tl[2]),parinte.parinte.ll_s(tl[3]),parinte.parinte.ll_s(ultimalatlon),parinte.parinte.ll_s(ultimalonlon));
							}

						}

						// Only in-window samples update the values used for gaps, midpoints and
						// step distances.
						ultimatime=tl[1];
						ultimalatlon=tl[2];
						ultimalonlon=tl[3];

					

					}
				}

				t.Close();

				// If the last sample is more than 300 s before panala, the open run ends at that
				// sample and a final -1 line with distance 0 covers the rest; otherwise the run is
				// stretched to panala. With no in-window samples the whole window becomes one line
				// "dela\tpanala\t-1\t0".
				if(parinte.parinte.TimeToSeconds(panala)-parinte.parinte.TimeToSeconds(ultimatime)>300)
				{
					if(starea==1)
						returnare+="\n"+pl2+"\t"+ultimatime+"\t1\t"+Math.Round(ldinista)+"\n"+ultimatime+"\t"+panala+"\t-1\t0";
						else
						if(starea==0)
						returnare+="\n"+pl+"\t"+ultimatime+"\t0\t"+Math.Round(ldirezultat)+"\n"+ultimatime+"\t"+panala+"\t-1\t0";
					else
						returnare+="\n"+dela+"\t"+panala+"\t-1\t0";
				}
				else
				{
					if(starea==1)
						returnare+="\n"+pl2+"\t"+panala+"\t1\t"+Math.Round(ldinista);
						else
						if(starea==0)
						returnare+="\n"+pl+"\t"+panala+"\t0\t"+Math.Round(ldirezultat);
					else
						returnare+="\n"+dela+"\t"+panala+"\t-1\t0";

				}

				img=null;

			}

			// Every line was appended with a leading newline, so the trim removes the one before
			// the first line.
			return returnare.Trim('\n');

		}

		/// <summary>
		/// Writes temp/raport_programe.html, replacing any earlier report, then opens it in a help
		/// window. The temp folder must already exist, since CreateText does not create
		/// directories. Because def_progs and def_stat are rebuilt per row, after the click they
		/// show the last program's data.
		/// </summary>
		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			// generare raport html
			System.IO.StreamWriter sw = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"raport_programe.html");
			try
			{
				sw.Write("<html><head><title>"+setpagelang("Raport programe",index_limbaj)+"</title></head><body><br><br><br><center>"+setpagelang("Raportare",index_limbaj)+"<br>"+parinte.parinte.DateToString(parinte.parinte.StringMySQLToDate(this.day.Text))+"</center>");
				sw.Flush();

				int i=0;

				for(;i<def_fp.Items.Count;i++)
				{
					// Both lists are scratch tables for the current row; clearing them stops
					// counts and matches from the previous program carrying over.
					def_stat.Items.Clear();
					def_progs.Items.Clear();
					sw.Write("<p style=\"text-align: 'center'; font: '16pt'; courier; color: 'blue';page-break-before: always\">"+setpagelang("Program",index_limbaj)+":"+def_fp.Items[i].SubItems[0].Text+" "+setpagelang("din",index_limbaj)+" "+parinte.parinte.DateToString(parinte.parinte.StringMySQLToDate(this.day.Text))+"</p>"+
						setpagelang("Masina",index_limbaj)+": "+def_fp.Items[i].SubItems[1].Text+"<br>"+
						setpagelang("Geofencing",index_limbaj)+": "+def_fp.Items[i].SubItems[2].Text+"<br>"+
						setpagelang("Interval orar",index_limbaj)+": "+def_fp.Items[i].SubItems[3].Text+" <-> "+def_fp.Items[i].SubItems[4].Text+"<br>");
					sw.Flush();

					// obtin detaliile despre program
					System.IO.StreamReader f=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"points"+System.IO.Path.DirectorySeparatorChar+"programe_centrale"+System.IO.Path.DirectorySeparatorChar+def_fp.Items[i].SubItems[0].Text+".txt");

					string g=null;
					string[] h=null;

					while ((g=f.ReadLine())!=null)
					{
						h=g.Split('\t');
						// The points file points/programe_centrale/<program>.txt must exist, and
						// each of its lines needs at least 9 tab fields. Columns 9..12 start empty
						// for the matching loop.
						def_progs.Items.Add(new System.Windows.Forms.ListViewItem(new string[13] {h[0],h[1],h[2],h[3],h[4],h[5],h[6],h[7],h[8],"","","",""}));
					}

					f.Close();

					// obtin rapoartul de conflicte disponibile pt zi
					DateTime ziua=parinte.parinte.StringMySQLToDate(this.day.Text);
	
					// If the day's raport_deplasare.txt is missing, def_stat stays empty, every
					// point is reported unvisited and no nearest-event text is shown.
					if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"conflicte"+System.IO.Path.DirectorySeparatorChar+"zile"+System.IO.Path.DirectorySeparatorChar+ziua.Year.ToString()+System.IO.Path.DirectorySeparatorChar+ziua.Month.ToString()+System.IO.Path.DirectorySeparatorChar+ziua.Day.ToString()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"raport_deplasare.txt"))
					{
						// analizez intervalul asta si aduc toate opririle si stationarile

						System.IO.StreamReader sr = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"conflicte"+System.IO.Path.DirectorySeparatorChar+"zile"+System.IO.Path.DirectorySeparatorChar+ziua.Year.ToString()+System.IO.Path.DirectorySeparatorChar+ziua.Month.ToString()+System.IO.Path.DirectorySeparatorChar+ziua.Day.ToString()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"raport_deplasare.txt");
						string s=null;
						string[] s3=null;
						while((s=sr.ReadLine())!=null)
						{
							s3=s.Split('\t');
							// Rows are kept for the same car (ignoring dashes and case), of type
							// oprire or stationare, whose interval overlaps the window: they end
							// at or after From and start at or before To. A stop ending just after
							// From is kept even though it began earlier.
							if(s3[1].Replace("-","").ToLower()==def_fp.Items[i].SubItems[1].Text.Replace("-","").ToLower() && (s3[2].ToLower()=="oprire" || s3[2].ToLower()=="stationare") && parinte.parinte.TimeToSeconds(s3[5])>=parinte.parinte.TimeToSeconds(def_fp.Items[i].SubItems[3].Text) && parinte.parinte.TimeToSeconds(s3[4])<=parinte.parinte.TimeToSeconds(def_fp.Items[i].SubItems[4].Text))
							{
								// postul e bun
								def_stat.Items.Add(new System.Windows.Forms.ListViewItem(new string[10] {s3[2],s3[8],s3[4],s3[5],s3[6],s3[7],"","","",""}));
							}
						}


						sr.Close();

					}

					// aleg sa vad daca se potriveste ceva
					int o,j;

					double qa=0;

					// Every stop or station is compared with every point. A match needs the
					// rounded distance qa within the point's d and a duration at least its t. With
					// d 100 and t 60, a stop 80 away lasting 90 s matches, while one lasting 30 s
					// does not but can still be the nearest.
					for(o=0;o<def_stat.Items.Count;o++)
					{
						for(j=0;j<def_progs.Items.Count;j++)
						{
							qa=Math.Round(parinte.parinte.dis_2p(double.Parse(def_stat.Items[o].SubItems[4].Text),double.Parse(def_stat.Items[o].SubItems[5].Text),double.Parse(def_progs.Items[j].SubItems[3].Text),double.Parse(def_progs.Items[j].SubItems[4].Text)));
							if(qa<=double.Parse(def_progs.Items[j].SubItems[5].Text))
							{
								// suntem in panseu, verific durata

								if(double.Parse(def_stat.Items[o].SubItems[1].Text)>=double.Parse(def_progs.Items[j].SubItems[6].Text))
								{
									// ce era inainte si se updateaza
									if(def_stat.Items[o].SubItems[6].Text=="")
									{
										// The first match sets count 1; later ones increment it
										// and append "[]" plus name<>address<>lat<>lon<>qa.
										def_stat.Items[o].SubItems[6].Text="1";
										def_stat.Items[o].SubItems[7].Text=def_progs.Items[j].SubItems[0].Text+"<>"+def_progs.Items[j].SubItems[2].Text+"<>"+def_progs.Items[j].SubItems[3].Text+"<>"+def_progs.Items[j].SubItems[4].Text+"<>"+qa.ToString();
									}
									else
									{
										def_stat.Items[o].SubItems[6].Text=(int.Parse(def_stat.Items[o].SubItems[6].Text)+1).ToString();
										def_stat.Items[o].SubItems[7].Text+="[]"+def_progs.Items[j].SubItems[0].Text+"<>"+def_progs.Items[j].SubItems[2].Text+"<>"+def_progs.Items[j].SubItems[3].Text+"<>"+def_progs.Items[j].SubItems[4].Text+"<>"+qa.ToString();
									}


									// ce era inainte si se updateaza
									if(def_progs.Items[j].SubItems[9].Text=="")
									{
										// The point side keeps the same bookkeeping, with event
										// entries type<>duration<>from<>to<>lat<>lon<>qa.
										def_progs.Items[j].SubItems[9].Text="1";
										def_progs.Items[j].SubItems[10].Text=def_stat.Items[o].SubItems[0].Text+"<>"+def_stat.Items[o].SubItems[1].Text+"<>"+def_stat.Items[o].SubItems[2].Text+"<>"+def_stat.Items[o].SubItems[3].Text+"<>"+def_stat.Items[o].SubItems[4].Text+"<>"+def_stat.Items[o].SubItems[5].Text+"<>"+qa.ToString();
									}
									else
									{
										def_progs.Items[j].SubItems[9].Text=(int.Parse(def_progs.Items[j].SubItems[9].Text)+1).ToString();
										def_progs.Items[j].SubItems[10].Text+="[]"+def_stat.Items[o].SubItems[0].Text+"<>"+def_stat.Items[o].SubItems[1].Text+"<>"+def_stat.Items[o].SubItems[2].Text+"<>"+def_stat.Items[o].SubItems[3].Text+"<>"+def_stat.Items[o].SubItems[4].Text+"<>"+def_stat.Items[o].SubItems[5].Text+"<>"+qa.ToString();
									}

									
								}
							}

							// se verifica totusi daca e cel mai apropiat de program sau nu
							if(def_stat.Items[o].SubItems[9].Text=="" || qa<=double.Parse(def_stat.Items[o].SubItems[9].Text))
							{
								// calc alternativa    ceamaiapstat
								def_stat.Items[o].SubItems[8].Text=def_progs.Items[j].SubItems[0].Text+"<>"+def_progs.Items[j].SubItems[2].Text+"<>"+def_progs.Items[j].SubItems[3].Text+"<>"+def_progs.Items[j].SubItems[4].Text;
								// Nearest point so far for this event, with its distance kept as
								// text and parsed back on the next comparison; because the test is
								// <=, a later point at an equal distance replaces the earlier one.
								def_stat.Items[o].SubItems[9].Text=qa.ToString();
							}

							// Nearest event for this point, kept the same way in columns 11 and 12
							// for the unvisited rows.
							if(def_progs.Items[j].SubItems[12].Text=="" || qa<=double.Parse(def_progs.Items[j].SubItems[12].Text))
							{
								// calc alternativa    ceamaiapstat
								def_progs.Items[j].SubItems[11].Text=def_stat.Items[o].SubItems[0].Text+"<>"+def_stat.Items[o].SubItems[1].Text+"<>"+def_stat.Items[o].SubItems[2].Text+"<>"+def_stat.Items[o].SubItems[3].Text+"<>"+def_stat.Items[o].SubItems[4].Text+"<>"+def_stat.Items[o].SubItems[5].Text;
								def_progs.Items[j].SubItems[12].Text=qa.ToString();
							}
						}
					}


					// opriri and stationari count unmatched stops and stations, the *utile
					// counters count matched ones, and opririparcurse and nevizitate count visited
					// and unvisited points. The timp* values are seconds, and dist_* are summed
					// distances per geofence state.
					int opriri=0;
					int stationari=0;
					int opririutile=0;
					int stationariutile=0;
					int opririparcurse=0;
					int nevizitate=0;

					int timpindist=0;
					int timpoutdist=0;
					int timpblind=0;

					double dist_in=0;
					double dist_out=0;
					double dist_blind=0;

					string sstr="";
					string sstr2="";
					string sstr3="";

					// acum rapoartele per zone
					string[] zonele=def_fp.Items[i].SubItems[2].Text.Split('~');


					// The Geofencing column must read map~zone: zonele[0] selects the folder under
					// geofencing_centrale and zonele[1] the zone file; a value without ~ throws
					// when zonele[1] is read.
					string geoftable=this.carsvsgeofozi(def_fp.Items[i].SubItems[1].Text,this.day.Text,def_fp.Items[i].SubItems[3].Text,def_fp.Items[i].SubItems[4].Text,zonele[1],zonele[0]);


					

					// acum raportez programele cu informatiile disponibile
					for(j=0;j<def_progs.Items.Count;j++)
					{
						// Visited and unvisited points are counted here for the summary even when
						// the detailed table is not written.
						if(def_progs.Items[j].SubItems[9].Text=="" || def_progs.Items[j].SubItems[9].Text=="0")
						{
							// Unvisited points show their closest event; when no events exist,
							// column 11 is empty and the row goes without it.
							string[] infos=def_progs.Items[j].SubItems[11].Text.Replace("<>","\t").Split('\t');
							sstr+="<tr><td>"+def_progs.Items[j].SubItems[0].Text+"</td><td>"+def_progs.Items[j].SubItems[2].Text+"</td><td>"+def_progs.Items[j].SubItems[8].Text+"</td><td>NEVIZITAT</td><td>"+(infos.Length<4?"":"Cea mai apropiata:<br>"+infos[0]+": "+infos[1]+"sec("+infos[2]+" <-> "+infos[3]+") "
								+"la "+def_progs.Items[j].SubItems[12].Text+" metri de punct")+"</td></th>";
							nevizitate++;
						}
						else
						{
							string detalii="";

							string[] infos=def_progs.Items[j].SubItems[10].Text.Replace("[]","\n").Split('\n');
							for(int k=0;k<infos.Length;k++)
							{
								string[] infos2=infos[k].Replace("<>","\t").Split('\t');
								detalii+=(detalii.Length>0?"<br>":"")+infos2[0]+": "+infos2[1]+"sec("+infos2[2]+" <-> "+infos2[3]+") la "+infos2[6]+" metri de punct";
							}

							// Visited rows list every matching event, with "<>" turned into line
							// breaks and "[]" left as written.
							sstr+="<tr><td>"+def_progs.Items[j].SubItems[0].Text+"</td><td>"+def_progs.Items[j].SubItems[2].Text+"</td><td>"+def_progs.Items[j].SubItems[8].Text+"</td>"+
								"<td>"+def_progs.Items[j].SubItems[9].Text+"</td><td>"+def_progs.Items[j].SubItems[10].Text.Replace("<>","<br>")+"</td></th>";

							opririparcurse++;
						}
					}

					// acum stationarile si opririle
					for(o=0;o<def_stat.Items.Count;o++)
					{
						// Unmatched stops and stations go to the other-stop counters and show
						// their nearest point's name and address with distance; matched ones count
						// as useful.
						if(def_stat.Items[o].SubItems[6].Text=="" || def_stat.Items[o].SubItems[6].Text=="0")
						{
							// raportez ca nebifate
							string[] infoss=def_stat.Items[o].SubItems[8].Text.Replace("<>","\t").Split('\t');
							sstr2+="<tr><td>"+def_stat.Items[o].SubItems[0].Text+"</td><td>"+def_stat.Items[o].SubItems[1].Text+"(s)</td><td>"+def_stat.Items[o].SubItems[2].Text+"<->"+def_stat.Items[o].SubItems[3].Text+"</td><td>ZERO</td><td>"
								+(infoss.Length<2?"":"Cel mai apropiat:<br>"+infoss[0]+"("+infoss[1]+") la "+def_stat.Items[o].SubItems[9].Text+"(m)")+"</td></th>";

							if(def_stat.Items[o].SubItems[0].Text.ToLower()=="oprire") opriri++;
							if(def_stat.Items[o].SubItems[0].Text.ToLower()=="stationare") stationari++;
						}
						else
						{
							// stationarea sau oprirea e ok si obtin mai multe informatii
							string detaliu="";
							string[] infosss=def_stat.Items[o].SubItems[7].Text.Replace("[]","\n").Split('\n');
							for(int k2=0;k2<infosss.Length;k2++)
							{
								string[] infosss2=infosss[k2].Replace("<>","\t").Split('\t');
								// Each matched point shows name(address) and its qa, which is
								// field 4 of the entry.
								detaliu+=(detaliu.Length>0?"<br>":"")+infosss2[0]+"("+infosss2[1]+") la "+infosss2[4]+"(m)";
							}

							sstr2+="<tr><td>"+def_stat.Items[o].SubItems[0].Text+"</td><td>"+def_stat.Items[o].SubItems[1].Text+"sec</td><td>"+def_stat.Items[o].SubItems[2].Text+"<->"+
								def_stat.Items[o].SubItems[3].Text+"</td><td>"+def_stat.Items[o].SubItems[6].Text+"</td><td>"+detaliu+"</td></th>";

							if(def_stat.Items[o].SubItems[0].Text.ToLower()=="oprire") opririutile++;
							if(def_stat.Items[o].SubItems[0].Text.ToLower()=="stationare") stationariutile++;
						}
					}

					


					// geofencing
					string[] astatus=geoftable.Split('\n');
					// Lines without exactly four fields are skipped, such as the single empty line
					// returned when carsvsgeofozi found no files. State 0 adds to the outside
					// totals, 1 to the inside totals, and anything else (the -1 gaps) to the
					// blind-zone totals. A state-1 line from 36000 s to 36300 s with distance 850
					// adds 300 s and 850 to the inside totals.
					for(int astz=0;astz<astatus.Length;astz++)
					{
						string[] astgoff=astatus[astz].Split('\t');
						if(astgoff.Length==4)
						{
							string dir="";
							if(astgoff[2]=="0")
							{
								dir="OUT";
								dist_out+=double.Parse(astgoff[3]);
								timpoutdist=timpoutdist+parinte.parinte.TimeToSeconds(astgoff[1])-parinte.parinte.TimeToSeconds(astgoff[0]);
							}
							else
								if(astgoff[2]=="1")
							{
								dir="IN";
								dist_in+=double.Parse(astgoff[3]);
								timpindist=timpindist+parinte.parinte.TimeToSeconds(astgoff[1])-parinte.parinte.TimeToSeconds(astgoff[0]);
							}
							else
							{
								dir="BLIND ZONE";
								dist_blind+=double.Parse(astgoff[3]);
								timpblind=timpblind+parinte.parinte.TimeToSeconds(astgoff[1])-parinte.parinte.TimeToSeconds(astgoff[0]);
							}

							

							sstr3+="<tr><td>"+dir+"</td><td>"+(parinte.parinte.TimeToSeconds(astgoff[1])-parinte.parinte.TimeToSeconds(astgoff[0]))+"sec</td><td>"+astgoff[0]+"<->"+astgoff[1]+"</td><td>"+astgoff[3]+" metri</td></tr>";
						
						}
					}



				


					// acum scriu scarpinaturile finale


					sw.Write("<br>Raport cumulat<br><table border='1'><tr><td rowspan='2'>"+setpagelang("Program", index_limbaj)+"</td><td>"+setpagelang("Vizitate", index_limbaj)+"</td><td>"+setpagelang("Nevizitate", index_limbaj)+"</td><td>"+setpagelang("TOTAL", index_limbaj)+"</td></tr><tr><td>"+
						opririparcurse.ToString()+"</td><td>"+nevizitate.ToString()+"</td><td>"+(opririparcurse+nevizitate).ToString()+"</td></tr>");
					sw.Flush();

					// Totals add useful and other counts. Some labels in these rows bypass
					// setpagelang and stay untranslated.
					sw.Write("<tr><td rowspan='4'>"+setpagelang("Deplasare", index_limbaj)+"</td><td>"+setpagelang("Opriri utile", index_limbaj)+"</td><td>"+setpagelang("Alte opriri", index_limbaj)+"</td><td>"+setpagelang("Total opriri", index_limbaj)+"</td></tr><tr><td>"+
						opririutile.ToString()+"</td><td>"+opriri.ToString()+"</td><td>"+(opriri+opririutile).ToString()+"</td></tr>"+
						"<tr><td>Stationari utile</td><td>Alte stationari</td><td>Total stationari</td></tr><tr><td>"+
						stationariutile.ToString()+"</td><td>"+stationari.ToString()+"</td><td>"+(stationari+stationariutile).ToString()+"</td></tr>");
					sw.Flush();

					sw.Write("<tr><td rowspan='4'>"+setpagelang("Geofencing", index_limbaj)+"</td><td>"+setpagelang("Timp inauntru", index_limbaj)+"</td><td>"+setpagelang("Timp in afara", index_limbaj)+
						"</td><td>"+setpagelang("Timp blind zone", index_limbaj)+"</td></tr><tr><td>"+timpindist.ToString()+"sec</td><td>"+timpoutdist.ToString()+
						"sec</td><td>"+timpblind.ToString()+"sec</td></tr><tr><td>Distanta inauntru</td><td>Distanta inafara</td><td>Distanta blind zone"
						+"</td></tr><tr><td>"+dist_in.ToString()+" metri</td><td>"+dist_out.ToString()+" metri</td><td>"+dist_blind.ToString()+" metri</td></tr></table><br>");
					sw.Flush();

					// daca e detaliat inserez si raportul detaliat
					if(detaliate.Checked)
					{
						// The detailed tables reuse the row strings built above; checking
						// detaliate only decides whether they are written.
						sw.Write("<br>"+setpagelang("Raport detaliat vizitare puncte program", index_limbaj)+"<br><table border='1'><tr><th>"+setpagelang("Denumire", index_limbaj)+"</th><th>"+
							setpagelang("Adresa", index_limbaj)+"</th><th>"+setpagelang("Tip", index_limbaj)+"</th><th>"+setpagelang("Numar vizite", index_limbaj)+"</th><th>"+setpagelang("Detalii vizite", index_limbaj)+"</th></tr>"
							+sstr+"</table><br>");
						sw.Flush();

						sw.Write("<br>"+setpagelang("Raport detaliat opriri/stationari masina versus puncte program", index_limbaj)+"<br><table border='1'><tr><th>"+
							setpagelang("Tip", index_limbaj)+"</th><th>"+setpagelang("Durata", index_limbaj)+"</th><th>"+
							setpagelang("Interval", index_limbaj)+"</th><th>"+setpagelang("Puncte in zona", index_limbaj)+"</th><th>"+setpagelang("Detalii puncte", index_limbaj)+"</th></tr>"+sstr2+"</table><br>");
						sw.Flush();

						// scriu detaliul geofencingului
						sw.Write("<br>"+setpagelang("Raport detaliat deplasare masina versus geofencing", index_limbaj)+"<br><table border='1'><tr><th>"+
							setpagelang("Tip", index_limbaj)+"</th><th>"+setpagelang("Durata", index_limbaj)+"</th><th>"+
							setpagelang("Interval", index_limbaj)+"</th><th>"+setpagelang("Distanta parcursa", index_limbaj)+"</th></tr>"+sstr3+"</table><br>");
						sw.Flush();

					}

				}

				// With no def_fp rows, the page holds only the title block.
				sw.Write("</body></html>");
				sw.Flush();

				sw.Close();
			}
			finally
			{
				// The finally releases the report file even when a read or parse in the loop
				// throws; the exception then propagates, and the help window is not opened.
				if (sw != null) ((System.IDisposable)sw).Dispose();

			}

			// afisez raportul
			string filepathis=System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"raport_programe.html";

			// The help form receives the report path; its xpButton1 and xpButton2 are hidden for
			// this view.
			help f4 = new help(filepathis, null, null);
			f4.xpButton1.Visible=false;
			f4.xpButton2.Visible=false;
			f4.Show();

		}
	}
}
