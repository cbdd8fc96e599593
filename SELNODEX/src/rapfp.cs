/*
 * Builds an HTML report that, for each row of def_fp (program, car, geofence, start time and end
 * time), compares one day's stop records of type "oprire" or "stationare" with the points listed
 * in that program's file and with a geofence in/out trace, then opens the file in a help form. The
 * def_stat and def_progs list views also serve as working tables. Hidden columns collect visit
 * counts, match details and nearest distances during the pairwise loop, and both lists are cleared
 * for every def_fp row. At construction, control texts are translated by swapping strings read
 * from tab-separated files in the config folder. Report labels then pass through setpagelang using
 * the language index stored at that time. Dates, times, distances and geofence traces all come
 * from the parent object given to the constructor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for rapfp.
	/// </summary>
	public class rapfp : System.Windows.Forms.Form
	{
		/// <summary>
		/// Rows read by xpButton1_Click. Column 0 names the points file under points/programe, 1 is
		/// the car, 2 is a geofence spec split on '~', and 3 and 4 bound the time window. Every row
		/// is processed; the check boxes are not read.
		/// </summary>
		internal System.Windows.Forms.ListView def_fp;
		private System.Windows.Forms.ColumnHeader columnHeader477;
		private System.Windows.Forms.ColumnHeader columnHeader478;
		private System.Windows.Forms.ColumnHeader columnHeader479;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private Joaqs.UI.InputTextBox inputTextBox1;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		/// <summary>
		/// Its text goes through parinte.StringMySQLToDate to get the report day, and it is also
		/// joined with the window times for the google geofence call.
		/// </summary>
		internal Joaqs.UI.InputTextBox day;
		/// <summary>
		/// Working table of program points for the current def_fp row. Columns 0-8 come from the
		/// points file, 9 and 10 collect the visit count and visit details, and 11 and 12 hold the
		/// nearest stop and its distance. Columns 5 and 6 hold the distance limit and minimum
		/// duration used in matching.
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
		private Joaqs.UI.InputTextBox inputTextBox3;
		private Joaqs.UI.InputTextBox inputTextBox4;
		internal Joaqs.UI.InputTextBox car;
		internal Joaqs.UI.InputTextBox program;
		/// <summary>
		/// Working table of stops for the current def_fp row. Columns 0-5 are type, duration,
		/// start, end, lat and lon; 6 and 7 hold the count and details of points in range, and 8
		/// and 9 hold the nearest point and its distance.
		/// </summary>
		internal System.Windows.Forms.ListView def_stat;
		private Joaqs.UI.XpButton xpButton1;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private System.Windows.Forms.ColumnHeader columnHeader16;
		/// <summary>
		/// When checked, three detail tables follow each summary table; otherwise only the summary
		/// is written.
		/// </summary>
		private Joaqs.UI.XpCheckBox detaliate;
		/// <summary>
		/// Language name read from setari_curente.txt at construction; the value "romana" skips
		/// every translation lookup.
		/// </summary>
		internal string limbaj="romana";
		/// <summary>
		/// Column index into webmen.txt used by setpagelang; 0 leaves labels as written. It is set
		/// only on the tip 0 path of setlanguage, so a language switch through the other path does
		/// not change it.
		/// </summary>
		internal int index_limbaj=0;
		/// <summary>
		/// Source of the date, time, distance and geofence helpers used by the report. It is
		/// assigned after setlanguage, which does not use it.
		/// </summary>
		internal FP parinte=null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        public rapfp(FP parinte)
        {
	        // The controls must exist before setlanguage walks them to replace their texts.
	        InitializeComponent();
			this.setlanguage(0,"","");
	        this.parinte=parinte;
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
		    this.def_fp = new System.Windows.Forms.ListView();
		    this.columnHeader477 = new System.Windows.Forms.ColumnHeader();
		    this.columnHeader478 = new System.Windows.Forms.ColumnHeader();
		    this.columnHeader479 = new System.Windows.Forms.ColumnHeader();
		    this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
		    this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
		    this.inputTextBox1 = new Joaqs.UI.InputTextBox();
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
		    this.inputTextBox3 = new Joaqs.UI.InputTextBox();
		    this.inputTextBox4 = new Joaqs.UI.InputTextBox();
		    this.car = new Joaqs.UI.InputTextBox();
		    this.program = new Joaqs.UI.InputTextBox();
		    this.xpButton1 = new Joaqs.UI.XpButton();
		    this.detaliate = new Joaqs.UI.XpCheckBox();
		    this.SuspendLayout();
		    // 
		    // def_fp
		    // 
		    this.def_fp.BackColor = System.Drawing.Color.PapayaWhip;
		    this.def_fp.CheckBoxes = true;
		    this.def_fp.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
		            this.columnHeader477,
		            this.columnHeader478,
		            this.columnHeader479,
		            this.columnHeader1,
		            this.columnHeader2});
		    this.def_fp.FullRowSelect = true;
		    this.def_fp.GridLines = true;
		    this.def_fp.Location = new System.Drawing.Point(0, 24);
		    this.def_fp.Name = "def_fp";
		    this.def_fp.Size = new System.Drawing.Size(418, 126);
		    this.def_fp.TabIndex = 16;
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
		    // inputTextBox1
		    // 
		    this.inputTextBox1.Location = new System.Drawing.Point(0, 2);
		    this.inputTextBox1.Name = "inputTextBox1";
		    this.inputTextBox1.ReadOnly = true;
		    this.inputTextBox1.Size = new System.Drawing.Size(140, 20);
		    this.inputTextBox1.TabIndex = 17;
		    this.inputTextBox1.Text = "Day";
		    // 
		    // day
		    // 
		    this.day.Location = new System.Drawing.Point(142, 2);
		    this.day.Name = "day";
		    this.day.ReadOnly = true;
		    this.day.Size = new System.Drawing.Size(108, 20);
		    this.day.TabIndex = 17;
		    // 
		    // def_stat
		    // 
		    this.def_stat.BackColor = System.Drawing.Color.PapayaWhip;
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
		    this.def_stat.Location = new System.Drawing.Point(0, 174);
		    this.def_stat.Name = "def_stat";
		    this.def_stat.Size = new System.Drawing.Size(418, 194);
		    this.def_stat.TabIndex = 16;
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
		    // def_progs
		    // 
		    this.def_progs.BackColor = System.Drawing.Color.PapayaWhip;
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
		    this.def_progs.Location = new System.Drawing.Point(0, 390);
		    this.def_progs.MultiSelect = false;
		    this.def_progs.Name = "def_progs";
		    this.def_progs.Size = new System.Drawing.Size(418, 270);
		    this.def_progs.TabIndex = 18;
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
		    // inputTextBox3
		    // 
		    this.inputTextBox3.Location = new System.Drawing.Point(0, 152);
		    this.inputTextBox3.Name = "inputTextBox3";
		    this.inputTextBox3.ReadOnly = true;
		    this.inputTextBox3.Size = new System.Drawing.Size(140, 20);
		    this.inputTextBox3.TabIndex = 17;
		    this.inputTextBox3.Text = "Opriri/stationari";
		    // 
		    // inputTextBox4
		    // 
		    this.inputTextBox4.Location = new System.Drawing.Point(0, 368);
		    this.inputTextBox4.Name = "inputTextBox4";
		    this.inputTextBox4.ReadOnly = true;
		    this.inputTextBox4.Size = new System.Drawing.Size(140, 20);
		    this.inputTextBox4.TabIndex = 17;
		    this.inputTextBox4.Text = "Program";
		    // 
		    // car
		    // 
		    this.car.Location = new System.Drawing.Point(142, 152);
		    this.car.Name = "car";
		    this.car.ReadOnly = true;
		    this.car.Size = new System.Drawing.Size(108, 20);
		    this.car.TabIndex = 17;
		    // 
		    // program
		    // 
		    this.program.Location = new System.Drawing.Point(142, 368);
		    this.program.Name = "program";
		    this.program.ReadOnly = true;
		    this.program.Size = new System.Drawing.Size(108, 20);
		    this.program.TabIndex = 17;
		    // 
		    // xpButton1
		    // 
		    this.xpButton1.Location = new System.Drawing.Point(767, 12);
		    this.xpButton1.Name = "xpButton1";
		    this.xpButton1.Size = new System.Drawing.Size(91, 22);
		    this.xpButton1.TabIndex = 19;
		    this.xpButton1.Text = "GO";
		    this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
		    // 
		    // detaliate
		    // 
		    this.detaliate.Location = new System.Drawing.Point(866, 14);
		    this.detaliate.Name = "detaliate";
		    this.detaliate.Size = new System.Drawing.Size(70, 18);
		    this.detaliate.TabIndex = 20;
		    this.detaliate.Text = "detaliate";
		    // 
		    // rapfp
		    // 
		    this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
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
		    this.Name = "rapfp";
		    this.Text = "rapfp";
		    this.ResumeLayout(false);
		    this.PerformLayout();
		    
		}
		#endregion
		/// <summary>
		/// Replaces the exact text oldt with newt on ctrl and on every descendant, including
		/// ListView column headers and menu strip items. A child's text is checked in this loop and
		/// again when the recursion reaches it. setlanguage calls this once per meniu.txt row, so a
		/// later row whose source text equals an earlier row's replacement changes that control a
		/// second time.
		/// </summary>
		public void ProcessControls(Control ctrl,string oldt,string newt)
		{
			if(ctrl.Text==oldt)
			{
				ctrl.Text=newt;
			}
			foreach(Control c in ctrl.Controls)
			{
				if(c.Text==oldt)
				{
					c.Text=newt;
				}
				// The type is matched by its lowercased full name, so any control whose type name
				// contains "menustrip" takes this branch.
				if(c.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
				{
					SetToolStripItems(((MenuStrip)c).Items,oldt,newt);
				    
				}
				// Column headers are not child controls, so their captions are swapped here
				// explicitly.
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
		/// Walks a ToolStrip item collection depth first, replacing exact matches of oldt in menu
		/// items and recursing into their drop-downs; items of other ToolStrip types are skipped.
		/// Any exception stops the walk and is shown in a message box captioned "SetToolStripItems"
		/// instead of propagating.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt,string newt) 
		{

	   		try 
			{

		        foreach (object item in dropDownItems) 
				{

			        ToolStripMenuItem MenuItem; //acts here as a local variable.
			        MenuItem = item as ToolStripMenuItem;
			        if (MenuItem != null) 
					{
				        
				        if (MenuItem.Text == oldt)
						{
					        MenuItem.Text = newt;
				        }
				        if (MenuItem.HasDropDownItems)
						{
					        this.SetToolStripItems(MenuItem.DropDownItems,oldt,newt);
				        }

			        }
		        }
	    	} 
			catch (Exception exc) 
			{
		        MessageBox.Show(exc.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
	    	}


		}//SetToolStripItems

		/// <summary>
		/// With indlim 0, returns textul without touching the disk. Otherwise it scans
		/// config/webmen.txt for the first tab-separated line whose first field equals textul,
		/// ignoring case, and returns field indlim. For example, with indlim 2 and the line
		/// "Raportare\tA\tB", "Raportare" becomes "B". A missing file or no matching line returns
		/// textul unchanged.
		/// </summary>
		internal string setpagelang(string textul,int indlim)
		{
			string rezultat=textul;
			if(indlim>0)
			{
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"webmen.txt"))
				{
					StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"webmen.txt");
					string buf;
					string[] wordss;
					while((buf = sr.ReadLine()) != null)
					{
						wordss=buf.Split('\t');
						// A matching line with fewer than indlim+1 fields makes wordss[indlim]
						// throw.
						if(textul.ToLower()==wordss[0].ToLower())
						{
							rezultat=wordss[indlim];
							break;
						}
					}
					sr.Close();
				}
			}
			return rezultat;
		}

		/// <summary>
		/// With tip 0, reads the saved language and translates from the base texts; any other tip
		/// translates the current texts from oldL to newL. Both paths read meniu.txt, where field 3
		/// holds the base text and field index+3 holds the text for the language with that index in
		/// limbaje.txt.
		/// </summary>
		internal void setlanguage(int tip,string oldL,string newL)
		{
			if(tip==0)
			{
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt"))
				{
					StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt");
					string buf;
					while((buf = sr.ReadLine()) != null)
					{
						// Length>8 needs at least two characters after "Limbaj:", so an empty or
						// one-character value leaves limbaj at its default.
						if(buf.IndexOf("Limbaj:")==0 && buf.Length>8)
						{
							limbaj=buf.Substring("Limbaj:".Length).Trim().Trim('\t');
							if(limbaj!="romana")
							{
								if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
								{
									StreamReader sr2=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
									string buf2;
									string[] words2=null;
									while((buf2 = sr2.ReadLine()) != null)
									{
										words2=buf2.Split('\t');
										// limbaje.txt lines pair an integer index in field 0 with
										// a language name in field 1, and the first line naming
										// limbaj wins. If none matches, index_limbaj stays 0 and
										// no menu text changes.
										if(words2.Length>1 && words2[1]==limbaj)
										{
											index_limbaj=int.Parse(words2[0]);
											break;
										}
									}
									sr2.Close();
								}
								if(index_limbaj>0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
								{
									StreamReader sr2=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
									string buf2;
									string[] words2=null;
									while((buf2 = sr2.ReadLine()) != null)
									{
										words2=buf2.Split('\t');
										// Rows too short for the chosen language are skipped; for
										// index 2 a row needs at least six fields.
										if (words2.Length>index_limbaj+3)
											ProcessControls(this,words2[3], words2[index_limbaj+3]);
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
				// Equal names leave nothing to do. This branch never updates limbaj or
				// index_limbaj.
				if(oldL!=newL)
				{
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
					{
						StreamReader sr2=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
						string buf2;
						string[] words2=null;
						int indoldlang=-1;
						int indnewlang=-1;
						// There is no break, so the last line naming each language sets its index.
						// Because of the else-if, one line can set only one of the two indices.
						while((buf2 = sr2.ReadLine()) != null)
						{
							words2=buf2.Split('\t');
							if(words2.Length>1 && words2[1]==oldL)
							{
								indoldlang=int.Parse(words2[0]);
							}
							else if(words2.Length>1 && words2[1]==newL)
							{
								indnewlang=int.Parse(words2[0]);
							}
						}
						sr2.Close();
						// Both languages must be listed in limbaje.txt. An index of 0 selects
						// field 3, the same base text the tip 0 path translates from.
						if(indoldlang>=0 && indnewlang>=0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
						{
							StreamReader sr3=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
							string buf3;
							string[] words3=null;
							while((buf3 = sr3.ReadLine()) != null)
							{
								words3=buf3.Split('\t');
								// Math.Max makes sure both fields exist before the swap.
								if (words3.Length>Math.Max(indoldlang,indnewlang)+3)
									ProcessControls(this,words3[indoldlang+3], words3[indnewlang+3]);
							}
							sr3.Close();
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes temp/raport_programe.html, replacing any earlier file, then shows it in a help
		/// form. For each def_fp row it fills def_progs from the points file and def_stat from the
		/// day's movement file, cross-matches them, fetches the geofence trace, and writes the
		/// tables. An exception from any step leaves the handler after the finally block closes the
		/// writer, and the help form is not shown.
		/// </summary>
		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			StreamWriter sw=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_programe.html");
			try
			{
				// The title and centred caption pass through setpagelang; the day is shown after
				// parinte parses and formats day.Text.
				sw.Write("<html><head><title>"+this.setpagelang("Raport programe",this.index_limbaj)+"</title></head><body><br><br><br><center>"+this.setpagelang("Raportare",this.index_limbaj)+"<br>"+parinte.DateToString(parinte.StringMySQLToDate(day.Text))+"</center>");
				sw.Flush();
				for(int i=0;i<def_fp.Items.Count;i++)
				{
					// Both working tables are cleared for each row because their extra columns
					// accumulate counts and text during matching.
					def_stat.Items.Clear();
					def_progs.Items.Clear();
					// page-break-before starts each program's section on a new printed page.
					sw.Write("<p style=\"text-align: 'center'; font: '16pt'; courier; color: 'blue';page-break-before: always\">Program:"+def_fp.Items[i].SubItems[0].Text+" din "+parinte.DateToString(parinte.StringMySQLToDate(day.Text))+"</p>Masina: "+def_fp.Items[i].SubItems[1].Text+"<br>"+this.setpagelang("Geofencing",this.index_limbaj)+": "+def_fp.Items[i].SubItems[2].Text+"<br>"+this.setpagelang("Interval orar",this.index_limbaj)+": "+def_fp.Items[i].SubItems[3].Text+" <-> "+def_fp.Items[i].SubItems[4].Text+"<br>");
					sw.Flush();
					// The file name is the program column text plus ".txt". Nothing checks that it
					// exists before it is opened.
					StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"+Path.DirectorySeparatorChar+"programe"+Path.DirectorySeparatorChar+def_fp.Items[i].SubItems[0].Text+".txt");
			        string buf;
			        string[] words=null;
			        while((buf = sr.ReadLine()) != null)
			        {
						words=buf.Split('\t');
						// Each line needs at least nine tab-separated fields. The four trailing
						// empty strings create columns 9-12, so the later SubItems[9..12] reads
						// have cells to read.
						def_progs.Items.Add(new ListViewItem(new string[]{words[0],words[1],words[2],words[3],words[4],words[5],words[6],words[7],words[8],"","","",""}));
			        }
			        sr.Close();
					DateTime dentru=parinte.StringMySQLToDate(day.Text);
					// Folder parts use unpadded numbers, so month 3 is "3", not "03". Without this
					// file def_stat stays empty, the matching loop does nothing, and every point
					// is reported as not visited.
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+dentru.Year.ToString()+Path.DirectorySeparatorChar+dentru.Month.ToString()+Path.DirectorySeparatorChar+dentru.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_deplasare.txt"))
					{
						sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+dentru.Year.ToString()+Path.DirectorySeparatorChar+dentru.Month.ToString()+Path.DirectorySeparatorChar+dentru.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_deplasare.txt");
						buf=null;
						while((buf = sr.ReadLine()) != null)
						{
							words=buf.Split('\t');
							// A record is kept when its car (field 1) equals the row's car,
							// ignoring case and hyphens, its type is "oprire" or "stationare", and
							// its span from field 4 to field 5 overlaps the window. For a window
							// from 100 s to 200 s, a record from 90 s to 110 s is kept and one
							// from 205 s to 230 s is dropped.
							if((words[1].Replace("-","").ToLower()==def_fp.Items[i].SubItems[1].Text.Replace("-","").ToLower()) && (words[2].ToLower()=="oprire" || words[2].ToLower()=="stationare") && parinte.TimeToSeconds(words[5])>=parinte.TimeToSeconds(def_fp.Items[i].SubItems[3].Text) && parinte.TimeToSeconds(words[4])<=parinte.TimeToSeconds(def_fp.Items[i].SubItems[4].Text))
							{
								// The columns are type, duration (field 8), start, end, lat and
								// lon, followed by four empty working columns, 6-9.
								def_stat.Items.Add(new ListViewItem(new string[]{words[2],words[8],words[4],words[5],words[6],words[7],"","","","",}));
							}
						}
						sr.Close();
					}
					// Every stop is paired with every point. The distance is rounded to a whole
					// number (Math.Round sends halves to the even neighbour) before it is compared
					// and displayed. double.Parse uses the current culture, so the coordinate text
					// must use its decimal separator.
					for(int indstat=0;indstat<def_stat.Items.Count;indstat++)
					{
						for(int indprog=0;indprog<def_progs.Items.Count;indprog++)
						{
							double dist=Math.Round(parinte.dis_2p(double.Parse(def_stat.Items[indstat].SubItems[4].Text),double.Parse(def_stat.Items[indstat].SubItems[5].Text),double.Parse(def_progs.Items[indprog].SubItems[3].Text),double.Parse(def_progs.Items[indprog].SubItems[4].Text)));
							// A match needs the distance within the point's column 5 value and the
							// stop's duration at least its column 6 value. With a 40 m distance
							// against 50 and a 300 duration against 120 it counts; the same stop
							// against a minimum of 600 does not.
							if(dist<=double.Parse(def_progs.Items[indprog].SubItems[5].Text))
							{
								if(double.Parse(def_stat.Items[indstat].SubItems[1].Text)>=double.Parse(def_progs.Items[indprog].SubItems[6].Text))
								{
									// The first match sets the count to "1" and starts the
									// details. Later matches increment the count and append after
									// "[]", with name, address, lat, lon and distance joined by
									// "<>".
									if(def_stat.Items[indstat].SubItems[6].Text=="")
									{
										def_stat.Items[indstat].SubItems[6].Text="1";
										def_stat.Items[indstat].SubItems[7].Text=def_progs.Items[indprog].SubItems[0].Text+"<>"+def_progs.Items[indprog].SubItems[2].Text+"<>"+def_progs.Items[indprog].SubItems[3].Text+"<>"+def_progs.Items[indprog].SubItems[4].Text+"<>"+dist.ToString();
									}
									else
									{
										def_stat.Items[indstat].SubItems[6].Text=(int.Parse(def_stat.Items[indstat].SubItems[6].Text)+1).ToString();
										def_stat.Items[indstat].SubItems[7].Text=def_stat.Items[indstat].SubItems[7].Text+"[]"+def_progs.Items[indprog].SubItems[0].Text+"<>"+def_progs.Items[indprog].SubItems[2].Text+"<>"+def_progs.Items[indprog].SubItems[3].Text+"<>"+def_progs.Items[indprog].SubItems[4].Text+"<>"+dist.ToString();
									}
									// The point side mirrors this, storing the stop's type,
									// duration, start, end, lat, lon and distance.
									if(def_progs.Items[indprog].SubItems[9].Text=="")
									{
										def_progs.Items[indprog].SubItems[9].Text="1";
										def_progs.Items[indprog].SubItems[10].Text=def_stat.Items[indstat].SubItems[0].Text+"<>"+def_stat.Items[indstat].SubItems[1].Text+"<>"+def_stat.Items[indstat].SubItems[2].Text+"<>"+def_stat.Items[indstat].SubItems[3].Text+"<>"+def_stat.Items[indstat].SubItems[4].Text+"<>"+def_stat.Items[indstat].SubItems[5].Text+"<>"+dist.ToString();
									}
									else
									{
										def_progs.Items[indprog].SubItems[9].Text=(int.Parse(def_progs.Items[indprog].SubItems[9].Text)+1).ToString();
										def_progs.Items[indprog].SubItems[10].Text=def_progs.Items[indprog].SubItems[10].Text+"[]"+def_stat.Items[indstat].SubItems[0].Text+"<>"+def_stat.Items[indstat].SubItems[1].Text+"<>"+def_stat.Items[indstat].SubItems[2].Text+"<>"+def_stat.Items[indstat].SubItems[3].Text+"<>"+def_stat.Items[indstat].SubItems[4].Text+"<>"+def_stat.Items[indstat].SubItems[5].Text+"<>"+dist.ToString();
									}
								}
							}
							// The nearest point is tracked for every pair, matched or not. The <=
							// comparison lets a later point at equal distance replace an earlier
							// one.
							if(def_stat.Items[indstat].SubItems[9].Text=="" || dist<=double.Parse(def_stat.Items[indstat].SubItems[9].Text))
							{
								def_stat.Items[indstat].SubItems[8].Text=def_progs.Items[indprog].SubItems[0].Text+"<>"+def_progs.Items[indprog].SubItems[2].Text+"<>"+def_progs.Items[indprog].SubItems[3].Text+"<>"+def_progs.Items[indprog].SubItems[4].Text;
								def_stat.Items[indstat].SubItems[9].Text=dist.ToString();
							}
							// The same tracking fills the point's nearest stop in columns 11 and
							// 12.
							if(def_progs.Items[indprog].SubItems[12].Text=="" || dist<=double.Parse(def_progs.Items[indprog].SubItems[12].Text))
							{
								def_progs.Items[indprog].SubItems[11].Text=def_stat.Items[indstat].SubItems[0].Text+"<>"+def_stat.Items[indstat].SubItems[1].Text+"<>"+def_stat.Items[indstat].SubItems[2].Text+"<>"+def_stat.Items[indstat].SubItems[3].Text+"<>"+def_stat.Items[indstat].SubItems[4].Text+"<>"+def_stat.Items[indstat].SubItems[5].Text;
								def_progs.Items[indprog].SubItems[12].Text=dist.ToString();
							}

						}
					}
					// indc and indcn count visited and unvisited points. indos and indo count
					// "oprire" stops with and without points in range; inds and ind do the same
					// for "stationare".
					int indc=0,indcn=0;
					int indo=0;
					int inds=0;
					int indos=0;
					int ind=0;
					double timeins=0,timeless=0,tiblindzone=0;
					double distancein=0,distanceless=0,distanceblindzone=0;
					string rezultat="",rezultat2="";
					string rezultat3="";

					// The geofence text must contain '~' so that wordsstring[1] exists; the part
					// before it chooses which parinte call builds the trace.
					string[] wordsstring=def_fp.Items[i].SubItems[2].Text.Split('~');
					string rapdeplasgoog="";
					// This path passes day-plus-time bounds and the argument "Area", takes the
					// first returned string, and removes every occurrence of the day text followed
					// by a space.
					if(wordsstring[0].ToLower()=="google")
					{
						rapdeplasgoog=parinte.carsvsgeofgoog(def_fp.Items[i].SubItems[1].Text,day.Text+" "+def_fp.Items[i].SubItems[3].Text,day.Text+" "+def_fp.Items[i].SubItems[4].Text,wordsstring[1],"Area")[0].Replace(day.Text+" ","");
					}
					else
					{
						// Here the day and times are passed separately, together with the part
						// before the '~'.
						rapdeplasgoog=parinte.carsvsgeofozi(def_fp.Items[i].SubItems[1].Text,day.Text,def_fp.Items[i].SubItems[3].Text,def_fp.Items[i].SubItems[4].Text,wordsstring[1],wordsstring[0]);
					}
					for(int indprog=0;indprog<def_progs.Items.Count;indprog++)
					{
						// Points with no visit count are listed as not visited together with their
						// nearest stop; a car with no stop in its window leaves field 11 empty and
						// the row goes without it.
						if(def_progs.Items[indprog].SubItems[9].Text=="" || def_progs.Items[indprog].SubItems[9].Text=="0")
						{
							string[] wordv=def_progs.Items[indprog].SubItems[11].Text.Replace("<>","\t").Split('\t');
							rezultat+="<tr><td>"+def_progs.Items[indprog].SubItems[0].Text+"</td><td>"+def_progs.Items[indprog].SubItems[2].Text+"</td><td>"+def_progs.Items[indprog].SubItems[8].Text+"</td><td>"+this.setpagelang("NEVIZITAT",this.index_limbaj)+"</td><td>"+(wordv.Length<4?"":this.setpagelang("Cea mai apropiata",this.index_limbaj)+":<br>"+wordv[0]+": "+wordv[1]+"sec("+wordv[2]+" <-> "+wordv[3]+") "+this.setpagelang("la",this.index_limbaj)+" "+def_progs.Items[indprog].SubItems[12].Text+" "+this.setpagelang("metri de punct",this.index_limbaj))+"</td></th>";
							indcn++;
						}
						else
						{
							string rezultatint="";
							string[] wordv=def_progs.Items[indprog].SubItems[10].Text.Replace("[]","\n").Split('\n');
							for(int indv=0;indv<wordv.Length;indv++)
							{
								string[] spl=wordv[indv].Replace("<>","\t").Split('\t');
								rezultatint+=(rezultatint.Length>0?"<br>":"")+spl[0]+": "+spl[1]+"sec("+spl[2]+" <-> "+spl[3]+") "+this.setpagelang("la",this.index_limbaj)+" "+spl[6]+" "+this.setpagelang("metri de punct",this.index_limbaj);
							}
							rezultat+="<tr><td>"+def_progs.Items[indprog].SubItems[0].Text+"</td><td>"+def_progs.Items[indprog].SubItems[2].Text+"</td><td>"+def_progs.Items[indprog].SubItems[8].Text+"</td><td>"+def_progs.Items[indprog].SubItems[9].Text+"</td><td>"+def_progs.Items[indprog].SubItems[10].Text.Replace("<>","<br>")+"</td></th>";
							indc++;
						}
					}
					for(int indstat=0;indstat<def_stat.Items.Count;indstat++)
					{
						// A stop with no point in range shows "ZERO" plus its nearest point from
						// column 8, but only when that column splits into at least two parts; an
						// empty column 8 leaves the cell blank.
						if(def_stat.Items[indstat].SubItems[6].Text=="" || def_stat.Items[indstat].SubItems[6].Text=="0")
						{
							string[] wordv=def_stat.Items[indstat].SubItems[8].Text.Replace("<>","\t").Split('\t');
							rezultat2+="<tr><td>"+def_stat.Items[indstat].SubItems[0].Text+"</td><td>"+def_stat.Items[indstat].SubItems[1].Text+"(s)</td><td>"+def_stat.Items[indstat].SubItems[2].Text+"<->"+def_stat.Items[indstat].SubItems[3].Text+"</td><td>"+this.setpagelang("ZERO",this.index_limbaj)+"</td><td>"+(wordv.Length<2?"":this.setpagelang("Cel mai apropiat",this.index_limbaj)+":<br>"+wordv[0]+"("+wordv[1]+") "+this.setpagelang("la",this.index_limbaj)+" "+def_stat.Items[indstat].SubItems[9].Text+"(m)")+"</td></th>";
							if(def_stat.Items[indstat].SubItems[0].Text.ToLower()=="oprire")indo++;
							if(def_stat.Items[indstat].SubItems[0].Text.ToLower()=="stationare")ind++;
						}
						else
						{
							string rezultatint="";
							string[] wordv=def_stat.Items[indstat].SubItems[7].Text.Replace("[]","\n").Split('\n');
							for(int indv=0;indv<wordv.Length;indv++)
							{
								string[] spl=wordv[indv].Replace("<>","\t").Split('\t');
								// Each entry shows the name, address and distance (field 4) of a
								// point in range.
								rezultatint+=(rezultatint.Length>0?"<br>":"")+spl[0]+"("+spl[1]+") "+this.setpagelang("la",this.index_limbaj)+" "+spl[4]+" metri";
							}
							rezultat2+="<tr><td>"+def_stat.Items[indstat].SubItems[0].Text+"</td><td>"+def_stat.Items[indstat].SubItems[1].Text+"(s)</td><td>"+def_stat.Items[indstat].SubItems[2].Text+"<->"+def_stat.Items[indstat].SubItems[3].Text+"</td><td>"+def_stat.Items[indstat].SubItems[6].Text+"</td><td>"+rezultatint+"</td></th>";
							if(def_stat.Items[indstat].SubItems[0].Text.ToLower()=="oprire")indos++;
							if(def_stat.Items[indstat].SubItems[0].Text.ToLower()=="stationare")inds++;
						}
					}
					// Only tab-separated lines with exactly four fields count: start, end, a flag
					// and a distance. Any other line, such as an empty last line, is ignored.
					string[] wlinebyline=rapdeplasgoog.Split('\n');
					for(int indll=0;indll<wlinebyline.Length;indll++)
					{
						string[] wll=wlinebyline[indll].Split('\t');
						if(wll.Length==4)
						{
							string rezdep="";
							// Flag "0" adds to the outside totals, "1" to the inside totals, and
							// any other value to the blind-zone totals. Each duration is the end
							// minus the start as converted by parinte.TimeToSeconds.
							if(wll[2]=="0")
							{
								rezdep="OUT";
								distanceless+=double.Parse(wll[3]);
								timeless=timeless+parinte.TimeToSeconds(wll[1])-parinte.TimeToSeconds(wll[0]);
							}
							else if(wll[2]=="1")
							{
								rezdep="IN";
								distancein+=double.Parse(wll[3]);
								timeins=timeins+parinte.TimeToSeconds(wll[1])-parinte.TimeToSeconds(wll[0]);
							}
							else 
							{
								rezdep="BLIND ZONE";
								distanceblindzone+=double.Parse(wll[3]);
								tiblindzone=tiblindzone+parinte.TimeToSeconds(wll[1])-parinte.TimeToSeconds(wll[0]);
							}
							rezultat3+="<tr><td>"+rezdep+"</td><td>"+(parinte.TimeToSeconds(wll[1])-parinte.TimeToSeconds(wll[0])).ToString()+"sec</td><td>"+wll[0]+"<->"+wll[1]+"</td><td>"+wll[3]+" metri</td></tr>";
						}
					}
					// The summary table is always written: visited and unvisited point counts,
					// then stop counts by type and by whether any point was in range, then
					// geofence time and distance totals.
					sw.Write("<br>"+this.setpagelang("Raport cumulat",this.index_limbaj)+"<br><table border='1'><tr><td rowspan='2'>Program</td><td>"+this.setpagelang("Vizitate",this.index_limbaj)+"</td><td>"+this.setpagelang("Nevizitate",this.index_limbaj)+"</td><td>Total</td></tr><tr><td>"+indc.ToString()+"</td><td>"+indcn.ToString()+"</td><td>"+(indc+indcn).ToString()+"</td></tr>");
					sw.Flush();
					sw.Write("<tr><td rowspan='4'>"+this.setpagelang("Deplasare",this.index_limbaj)+"</td><td>"+this.setpagelang("Opriri utile",this.index_limbaj)+"</td><td>"+this.setpagelang("Alte opriri",this.index_limbaj)+"</td><td>"+this.setpagelang("Total opriri",this.index_limbaj)+"</td></tr><tr><td>"+indos.ToString()+"</td><td>"+indo.ToString()+"</td><td>"+(indos+indo).ToString()+"</td></tr><tr><td>"+this.setpagelang("Stationari utile",this.index_limbaj)+"</td><td>"+this.setpagelang("Alte stationari",this.index_limbaj)+"</td><td>"+this.setpagelang("Total stationari",this.index_limbaj)+"</td></tr><tr><td>"+inds.ToString()+"</td><td>"+ind.ToString()+"</td><td>"+(inds+ind).ToString()+"</td></tr>");
					sw.Flush();
					sw.Write("<tr><td rowspan='4'>"+this.setpagelang("Geofencing",this.index_limbaj)+"</td><td>"+this.setpagelang("Timp inauntru",this.index_limbaj)+"</td><td>"+this.setpagelang("Timp in afara",this.index_limbaj)+"</td><td>"+this.setpagelang("Timp blind zone",this.index_limbaj)+"</td></tr><tr><td>"+timeins.ToString()+"(s)</td><td>"+timeless.ToString()+"(s)</td><td>"+tiblindzone.ToString()+"(s)</td></tr><tr><td>"+this.setpagelang("Distanta inauntru",this.index_limbaj)+"</td><td>"+this.setpagelang("Distanta inafara",this.index_limbaj)+"</td><td>"+this.setpagelang("Distanta blind zone",this.index_limbaj)+"</td></tr><tr>"+"<td>"+distancein.ToString()+" (m)</td><td>"+distanceless.ToString()+" (m)</td><td>"+distanceblindzone.ToString()+" (m)</td></tr></table><br>");
					sw.Flush();
					if(this.detaliate.Checked)
					{
					sw.Write("<br>"+this.setpagelang("Raport detaliat vizitare puncte program",this.index_limbaj)+"<br><table border='1'><tr><th>"+this.setpagelang("Denumire",this.index_limbaj)+"</th><th>"+this.setpagelang("Adresa",this.index_limbaj)+"</th><th>"+this.setpagelang("Tip",this.index_limbaj)+"</th><th>"+this.setpagelang("Numar vizite",this.index_limbaj)+"</th><th>"+this.setpagelang("Detalii vizite",this.index_limbaj)+"</th></tr>"+rezultat+"</table><br>");
					sw.Flush();
					sw.Write("<br>"+this.setpagelang("Raport detaliat opriri/stationari masina versus puncte program",this.index_limbaj)+"<br><table border='1'><tr><th>"+this.setpagelang("Tip",this.index_limbaj)+"</th><th>"+this.setpagelang("Durata",this.index_limbaj)+"</th><th>"+this.setpagelang("Interval",this.index_limbaj)+"</th><th>"+this.setpagelang("Puncte in zona",this.index_limbaj)+"</th><th>"+this.setpagelang("Detalii puncte",this.index_limbaj)+"</th></tr>"+rezultat2+"</table><br>");
					sw.Flush();
					sw.Write("<br>"+this.setpagelang("Raport detaliat deplasare masina versus geofencing",this.index_limbaj)+"<br><table border='1'><tr><th>"+this.setpagelang("Tip",this.index_limbaj)+"</th><th>"+this.setpagelang("Durata",this.index_limbaj)+"</th><th>"+this.setpagelang("Interval",this.index_limbaj)+"</th><th>"+this.setpagelang("Distanta parcursa",this.index_limbaj)+"</th></tr>"+rezultat3+"</table><br>");
					sw.Flush();
					}
				}
				// The closing tags follow the last row, so an empty def_fp still produces a page
				// with only the header.
				sw.Write("</body></html>");sw.Flush();
				sw.Close();
			}
			finally 
			{
				// Runs on success and on exceptions; disposing after Close has no further effect.
				if (sw!=null) ((IDisposable)sw).Dispose();
			}
			string fp=Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_programe.html";
			// The help form is given the report path, and its two buttons are hidden before it is
			// shown.
			help hp=new help(fp,null,null);
			hp.xpButton1.Visible=false;
			hp.xpButton2.Visible=false;
			hp.Show();
		}
	}
}
