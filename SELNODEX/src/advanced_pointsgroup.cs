/*
 * Shows a dialog that filters records from clienti.txt in the working directory by zone, point
 * type and map, and lists the matches in listView1. The constructor builds the controls, then
 * setlanguage(0,"","") rewrites their captions from the files in config, and only then stores the
 * parent FP form. The Found button runs the filters. ADD copies every listed row into
 * parinte.def_points or parinte.def_progs, depending on cinecere. cinecere starts empty, and while
 * it stays empty ADD does nothing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace SELNODEX
{
	public class advanced_pointsgroup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox zona;
		private System.Windows.Forms.CheckBox tippunct;
		private Joaqs.UI.XpButton xpButton1;
		internal System.Windows.Forms.ComboBox types;
		private System.Windows.Forms.CheckBox harta;
		internal System.Windows.Forms.ComboBox maps;
		/// <summary>
		/// Zone list. Found passes the selected row's first two cells (the Map and Name columns) to
		/// parinte.p_ingeof.
		/// </summary>
		internal System.Windows.Forms.ListView geof;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader23;
		private System.Windows.Forms.PictureBox photo;
		private Joaqs.UI.XpButton xpButton2;
		private Joaqs.UI.XpButton xpButton3;
		/// <summary>
		/// Its 21 columns take the first 21 tab-separated fields of a clienti.txt line in order.
		/// lat, lon and P1 to P10 have width 0, so they hold data but stay hidden.
		/// </summary>
		internal System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader tip;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		internal System.Windows.Forms.ColumnHeader P1;
		internal System.Windows.Forms.ColumnHeader P2;
		internal System.Windows.Forms.ColumnHeader P3;
		internal System.Windows.Forms.ColumnHeader P4;
		internal System.Windows.Forms.ColumnHeader P5;
		internal System.Windows.Forms.ColumnHeader P6;
		internal System.Windows.Forms.ColumnHeader P7;
		internal System.Windows.Forms.ColumnHeader P8;
		internal System.Windows.Forms.ColumnHeader P9;
		internal System.Windows.Forms.ColumnHeader P10;
		/// <summary>
		/// Language name read from setari_curente.txt. While it equals "romana", no translation is
		/// applied.
		/// </summary>
		internal string limbaj="romana";
		/// <summary>
		/// Column number of the current language in limbaje.txt. It stays 0 if no entry is found,
		/// and the tip 0 branch of setlanguage only translates when this is above 0.
		/// </summary>
		internal int index_limbaj=0;
		internal FP parinte=null;
		/// <summary>
		/// Chooses the target of ADD: "pointsgroup" fills parinte.def_points, "programe" fills
		/// parinte.def_progs, and any other value adds nothing.
		/// </summary>
		internal string cinecere="";
		private System.ComponentModel.Container components = null;

		public advanced_pointsgroup(FP parinte)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// This must follow InitializeComponent because it rewrites texts on controls that must
			// already exist. parinte is still null at this point.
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
			this.zona = new System.Windows.Forms.CheckBox();
			this.tippunct = new System.Windows.Forms.CheckBox();
			this.types = new System.Windows.Forms.ComboBox();
			this.harta = new System.Windows.Forms.CheckBox();
			this.maps = new System.Windows.Forms.ComboBox();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.xpButton3 = new Joaqs.UI.XpButton();
			this.geof = new System.Windows.Forms.ListView();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
			this.photo = new System.Windows.Forms.PictureBox();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.tip = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.P1 = new System.Windows.Forms.ColumnHeader();
			this.P2 = new System.Windows.Forms.ColumnHeader();
			this.P3 = new System.Windows.Forms.ColumnHeader();
			this.P4 = new System.Windows.Forms.ColumnHeader();
			this.P5 = new System.Windows.Forms.ColumnHeader();
			this.P6 = new System.Windows.Forms.ColumnHeader();
			this.P7 = new System.Windows.Forms.ColumnHeader();
			this.P8 = new System.Windows.Forms.ColumnHeader();
			this.P9 = new System.Windows.Forms.ColumnHeader();
			this.P10 = new System.Windows.Forms.ColumnHeader();
			((System.ComponentModel.ISupportInitialize)(this.photo)).BeginInit();
			this.SuspendLayout();
			// 
			// zona
			// 
			this.zona.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.zona.Location = new System.Drawing.Point(2, 2);
			this.zona.Name = "zona";
			this.zona.Size = new System.Drawing.Size(89, 24);
			this.zona.TabIndex = 43;
			this.zona.Text = "Zona";
			// 
			// tippunct
			// 
			this.tippunct.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tippunct.Location = new System.Drawing.Point(397, 2);
			this.tippunct.Name = "tippunct";
			this.tippunct.Size = new System.Drawing.Size(77, 24);
			this.tippunct.TabIndex = 44;
			this.tippunct.Text = "Tip";
			// 
			// types
			// 
			this.types.BackColor = System.Drawing.Color.PapayaWhip;
			this.types.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.types.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.types.ForeColor = System.Drawing.Color.Black;
			this.types.Location = new System.Drawing.Point(480, 2);
			this.types.Name = "types";
			this.types.Size = new System.Drawing.Size(148, 21);
			this.types.TabIndex = 2;
			this.types.SelectedIndexChanged += new System.EventHandler(this.types_SelectedIndexChanged);
			// 
			// harta
			// 
			this.harta.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.harta.Location = new System.Drawing.Point(399, 64);
			this.harta.Name = "harta";
			this.harta.Size = new System.Drawing.Size(79, 24);
			this.harta.TabIndex = 45;
			this.harta.Text = "Harta";
			// 
			// maps
			// 
			this.maps.BackColor = System.Drawing.Color.PapayaWhip;
			this.maps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.maps.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.maps.ForeColor = System.Drawing.Color.Black;
			this.maps.Location = new System.Drawing.Point(480, 66);
			this.maps.Name = "maps";
			this.maps.Size = new System.Drawing.Size(148, 21);
			this.maps.TabIndex = 2;
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(533, 88);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(95, 23);
			this.xpButton1.TabIndex = 4;
			this.xpButton1.Text = "Found";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// xpButton2
			// 
			this.xpButton2.Location = new System.Drawing.Point(308, 510);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(95, 23);
			this.xpButton2.TabIndex = 4;
			this.xpButton2.Text = "ADD";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// xpButton3
			// 
			this.xpButton3.Location = new System.Drawing.Point(534, 510);
			this.xpButton3.Name = "xpButton3";
			this.xpButton3.Size = new System.Drawing.Size(95, 23);
			this.xpButton3.TabIndex = 4;
			this.xpButton3.Text = "Close";
			this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
			// 
			// geof
			// 
			this.geof.BackColor = System.Drawing.Color.PapayaWhip;
			this.geof.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					this.columnHeader9,
																					this.columnHeader10,
																					this.columnHeader13,
																					this.columnHeader23});
			this.geof.ForeColor = System.Drawing.Color.Black;
			this.geof.FullRowSelect = true;
			this.geof.GridLines = true;
			this.geof.HideSelection = false;
			this.geof.Location = new System.Drawing.Point(91, 2);
			this.geof.MultiSelect = false;
			this.geof.Name = "geof";
			this.geof.Size = new System.Drawing.Size(304, 106);
			this.geof.TabIndex = 41;
			this.geof.UseCompatibleStateImageBehavior = false;
			this.geof.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Map";
			this.columnHeader9.Width = 80;
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "Name";
			this.columnHeader10.Width = 100;
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "Type";
			// 
			// columnHeader23
			// 
			this.columnHeader23.Text = "";
			// 
			// photo
			// 
			this.photo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.photo.Location = new System.Drawing.Point(538, 24);
			this.photo.Name = "photo";
			this.photo.Size = new System.Drawing.Size(40, 40);
			this.photo.TabIndex = 42;
			this.photo.TabStop = false;
			// 
			// listView1
			// 
			this.listView1.BackColor = System.Drawing.Color.PapayaWhip;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.columnHeader1,
																						 this.columnHeader8,
																						 this.columnHeader2,
																						 this.columnHeader3,
																						 this.columnHeader4,
																						 this.columnHeader5,
																						 this.columnHeader6,
																						 this.columnHeader7,
																						 this.tip,
																						 this.columnHeader11,
																						 this.columnHeader12,
																						 this.P1,
																						 this.P2,
																						 this.P3,
																						 this.P4,
																						 this.P5,
																						 this.P6,
																						 this.P7,
																						 this.P8,
																						 this.P9,
																						 this.P10});
			this.listView1.ForeColor = System.Drawing.Color.Black;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.Location = new System.Drawing.Point(0, 112);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(628, 396);
			this.listView1.TabIndex = 46;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Map";
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Address";
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "X";
			this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Y";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Distance";
			this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader5.Width = 58;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Time";
			this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Details";
			// 
			// tip
			// 
			this.tip.Text = "type";
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "lat";
			this.columnHeader11.Width = 0;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "lon";
			this.columnHeader12.Width = 0;
			// 
			// P1
			// 
			this.P1.Text = "P1";
			this.P1.Width = 0;
			// 
			// P2
			// 
			this.P2.Text = "P2";
			this.P2.Width = 0;
			// 
			// P3
			// 
			this.P3.Text = "P3";
			this.P3.Width = 0;
			// 
			// P4
			// 
			this.P4.Text = "P4";
			this.P4.Width = 0;
			// 
			// P5
			// 
			this.P5.Text = "P5";
			this.P5.Width = 0;
			// 
			// P6
			// 
			this.P6.Text = "P6";
			this.P6.Width = 0;
			// 
			// P7
			// 
			this.P7.Text = "P7";
			this.P7.Width = 0;
			// 
			// P8
			// 
			this.P8.Text = "P8";
			this.P8.Width = 0;
			// 
			// P9
			// 
			this.P9.Text = "P9";
			this.P9.Width = 0;
			// 
			// P10
			// 
			this.P10.Text = "P10";
			this.P10.Width = 0;
			// 
			// advanced_pointsgroup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.ClientSize = new System.Drawing.Size(629, 533);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.photo);
			this.Controls.Add(this.geof);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.zona);
			this.Controls.Add(this.tippunct);
			this.Controls.Add(this.types);
			this.Controls.Add(this.harta);
			this.Controls.Add(this.maps);
			this.Controls.Add(this.xpButton2);
			this.Controls.Add(this.xpButton3);
			this.Name = "advanced_pointsgroup";
			this.Text = "advanced_pointsgroup";
			((System.ComponentModel.ISupportInitialize)(this.photo)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void xpButton3_Click(object sender, System.EventArgs e)
		{
			Close();	
		}
		
		/// <summary>
		/// Walks the control tree recursively and replaces any text exactly equal to oldt with
		/// newt. This covers the control itself, its children, MenuStrip items and ListView column
		/// headers. A partial match is left unchanged.
		/// </summary>
		public void ProcessControls(Control ctrl, string oldt, string newt)
		{
			if (ctrl.Text==oldt) {ctrl.Text=newt;}
			foreach (Control c in ctrl.Controls)
			{
				if (c.Text==oldt) {c.Text=newt;}
				// Type checks compare the lowercased full type name by substring, so a subclass
				// whose name contains "menustrip" or "listview" also matches.
				if (c.GetType().ToString().ToLower().IndexOf("menustrip") >=0) { SetToolStripItems(((MenuStrip)c).Items,oldt,newt); }
				if (c.GetType().ToString().ToLower().IndexOf("listview") >=0) 
				{ 
					foreach (ColumnHeader ch in ((ListView)c).Columns) { if (ch.Text==oldt) {ch.Text=newt;}}
				}
				ProcessControls(c,oldt,newt);
			}
		}
		/// <summary>
		/// Descends through nested drop-down menus. Entries that are not ToolStripMenuItem, such as
		/// separators, are skipped. Any exception is shown in a message box and not rethrown.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt, string newt) 
		{
			try
			{
				foreach (object item in dropDownItems)
				{
					ToolStripMenuItem menuItem = item as ToolStripMenuItem;
					if (null != menuItem)
					{
						if (menuItem.Text==oldt) {menuItem.Text=newt;}
						if (menuItem.HasDropDownItems)
							SetToolStripItems(menuItem.DropDownItems,oldt,newt);
					}
				}
			}
			catch(System.Exception exception)
			{
				System.Windows.Forms.MessageBox.Show(exception.Message,"SetToolStripItems",MessageBoxButtons.OK,MessageBoxIcon.Hand);
			}
		}
		
		/// <summary>
		/// Translates captions using meniu.txt, whose lines hold texts in tab-separated columns,
		/// with language n in column n+3. With tip 0, the text in column 3 is replaced by the
		/// current language's column. Any other tip translates from column old+3 to column new+3.
		/// In both cases limbaje.txt maps a language name (column 1) to its number (column 0).
		/// </summary>
		internal void setlanguage(int tip,string oldL,string newL)
		{
			if(tip==0)
			{
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt"))
				{
					StreamReader file = System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt");
					string txt;
					while((txt=file.ReadLine()) != null)
					{
						// The line must start with "Limbaj:" and be longer than 8 characters. The
						// value is everything after the 7-character prefix, trimmed of spaces and
						// tabs.
						if(txt.IndexOf("Limbaj:")==0 & txt.Length>8)
						{
							limbaj=txt.Substring(7,txt.Length-7).Trim().Trim(new Char[] {'\t'});
							if(limbaj != "romana")
							{
								if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
								{
									StreamReader file_L = System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
									string txt_L;
									string[] strcfg_=null;
									while((txt_L=file_L.ReadLine()) != null)
									{
										strcfg_ =txt_L.Split(new Char [] {'\t'});
										// Takes the first matching line. A non-numeric column 0
										// makes int.Parse throw.
										if(strcfg_.Length>1 && strcfg_[1]==limbaj)
										{index_limbaj=int.Parse(strcfg_[0]);break;}
									}
									file_L.Close();
								}
								if(index_limbaj>0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
								{
									StreamReader file_M = System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
									string txt_M;
									string[] strcfg_=null;
									while((txt_M=file_M.ReadLine()) != null)
									{
										strcfg_ =txt_M.Split(new Char [] {'\t'});
										// Checks that the column exists before reading it. For
										// example, index_limbaj 2 reads column 5, so the line
										// needs at least 6 fields.
										if (strcfg_.Length>index_limbaj+3)
											ProcessControls(this,strcfg_[3],strcfg_[index_limbaj+3]);
									}
									file_M.Close();
								}
							}
						}
					}
					file.Close();
				}
			}
			else
			{
				if(oldL != newL)
				{
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
					{
						StreamReader file_L = System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
						string txt_L;
						string[] strcfg_=null;
						int old_index_limbaj=-1;int new_index_limbaj=-1;
						while((txt_L=file_L.ReadLine()) != null)
						{
							strcfg_ =txt_L.Split(new Char [] {'\t'});
							if(strcfg_.Length>1 && strcfg_[1]==oldL)
							{old_index_limbaj=int.Parse(strcfg_[0]);}
							else if(strcfg_.Length>1 && strcfg_[1]==newL)
							{new_index_limbaj=int.Parse(strcfg_[0]);}
						}
						file_L.Close();
						// Both languages must be found. Unlike the tip 0 branch, index 0 is
						// accepted here.
						if(old_index_limbaj>=0 && new_index_limbaj>=0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
						{
							StreamReader file_M = System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
							string txt_M;
							strcfg_=null;
							while((txt_M=file_M.ReadLine()) != null)
							{
								strcfg_ =txt_M.Split(new Char [] {'\t'});
								// Uses the larger index so both columns exist. For example,
								// indexes 0 and 2 need at least 6 fields and replace column 3
								// texts with column 5 texts.
								if (strcfg_.Length>Math.Max(old_index_limbaj,new_index_limbaj)+3)
									ProcessControls(this,strcfg_[old_index_limbaj+3],strcfg_[new_index_limbaj+3]);
							}
							file_M.Close();
						}
					}
				}
			}
		}

		/// <summary>
		/// Finds the first line of image/puncte_definite.txt whose column 0 equals the chosen type.
		/// It loads image/GIF/&lt;column 1&gt;.gif into photo, stretched to 40x40. If the file is
		/// missing, the old image stays.
		/// </summary>
		private void types_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(types.Text.Length>0)
			{
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite.txt"))
				{
					StreamReader file= System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite.txt");
					string txt;
					string[] strcfg_;
					while((txt=file.ReadLine()) != null)
					{
						strcfg_ =txt.Split(new Char [] {'\t'});
						if(strcfg_[0]==types.Text)
						{
							photo.Image=Image.FromFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"GIF"+Path.DirectorySeparatorChar+strcfg_[1]+".gif");
							photo.Size= new Size(40,40); photo.SizeMode=PictureBoxSizeMode.StretchImage;
							break;
						}
					}
					file.Close();
				}
			}
		}

		/// <summary>
		/// The list is cleared first, so each search replaces the previous results, including when
		/// a check below stops the search.
		/// </summary>
		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			listView1.Items.Clear();
			// Each checked filter needs a selection. The first unmet one shows a message, and
			// nothing is listed.
			if(zona.Checked && geof.SelectedItems.Count==0)
			{/// no geofence selected
				System.Windows.Forms.MessageBox.Show("Ati ales filtru dupa zona dar nu ati selectat nicio zona!");			
			}
			else if(zona.Checked && geof.SelectedItems.Count==0)
			{/// no geofence selected
				System.Windows.Forms.MessageBox.Show("Ati ales filtru dupa zona dar nu ati selectat zona!");			
			}
			else if(tippunct.Checked && types.SelectedIndex<0)
			{/// no type selected
				System.Windows.Forms.MessageBox.Show("Ati ales filtru dupa tip punct dar nu ati selectat tipul!");			
			}
			else if(harta.Checked && maps.SelectedIndex<0)
			{/// no map selected
				System.Windows.Forms.MessageBox.Show("Ati ales filtru dupa harta dar nu ati selectat harta!");			
			}
			else
			{
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt"))
				{
					StreamReader file = System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt");
					string txt;
					while((txt=file.ReadLine()) != null)
					{
						string[] strcfg_=null;
						strcfg_ =txt.Split(new Char [] {'\t'});
						// Lines with fewer than 21 fields are skipped silently. Column 1 is the
						// map, column 8 the type, and columns 9 and 10 the coordinates.
						if(strcfg_.Length>20)
						{
							// The filters combine as AND. Because each test first checks ok, the
							// Double.Parse calls and p_ingeof only run for lines that passed the
							// type and map filters. Double.Parse uses the current culture's number
							// format.
							int ok=1;
							if(ok==1 && tippunct.Checked && types.Text!=strcfg_[8])ok=0;
							if(ok==1 && harta.Checked && maps.Text!=strcfg_[1])ok=0;
							if(ok==1 && zona.Checked &&  !parinte.p_ingeof(System.Double.Parse(strcfg_[9]),System.Double.Parse(strcfg_[10]),geof.SelectedItems[0].SubItems[0].Text,geof.SelectedItems[0].SubItems[1].Text))ok=0;
							if(ok==1)
								listView1.Items.Add(new ListViewItem( new String[] { strcfg_[0],strcfg_[1],strcfg_[2],strcfg_[3],strcfg_[4],strcfg_[5],strcfg_[6],strcfg_[7],strcfg_[8],strcfg_[9],strcfg_[10],strcfg_[11],strcfg_[12],strcfg_[13],strcfg_[14],strcfg_[15],strcfg_[16],strcfg_[17],strcfg_[18],strcfg_[19],strcfg_[20]}));
						}
					}
					file.Close();
				}
				else
				{
					// A missing clienti.txt shows a message and closes the dialog.
					System.Windows.Forms.MessageBox.Show("The clienti.txt file was moved, removed or renamed unauthorised!");
					Close();	
				}
			}
		}

		/// <summary>
		/// Copies every row of listView1, not just the selected one, into the parent list chosen by
		/// cinecere.
		/// </summary>
		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			if(cinecere=="pointsgroup")
			{
				for(int i=0; i<listView1.Items.Count;i++)
				{
					bool add=true;
					for(int j=0; j<parinte.def_points.Items.Count;j++)
					{
						// A row counts as a duplicate when name and map (cells 0 and 1) match an
						// existing row. Rows added earlier in this loop are checked too, so
						// repeated rows in listView1 are added once.
						if(listView1.Items[i].SubItems[0].Text==parinte.def_points.Items[j].SubItems[0].Text && listView1.Items[i].SubItems[1].Text==parinte.def_points.Items[j].SubItems[1].Text )
						{add=false;break;}
					}
					if(add)
						parinte.def_points.Items.Add(new ListViewItem( new String[] { listView1.Items[i].SubItems[0].Text,listView1.Items[i].SubItems[1].Text,listView1.Items[i].SubItems[2].Text,listView1.Items[i].SubItems[3].Text,listView1.Items[i].SubItems[4].Text,listView1.Items[i].SubItems[5].Text,listView1.Items[i].SubItems[6].Text,listView1.Items[i].SubItems[7].Text,listView1.Items[i].SubItems[8].Text}));
				}

			}
			else if(cinecere=="programe")
			{
				for(int i=0; i<listView1.Items.Count;i++)
				{
					bool add=true;
					for(int j=0; j<parinte.def_progs.Items.Count;j++)
					{
						if(listView1.Items[i].SubItems[0].Text==parinte.def_progs.Items[j].SubItems[0].Text && listView1.Items[i].SubItems[1].Text==parinte.def_progs.Items[j].SubItems[1].Text )
						{add=false;break;}
					}
					// def_progs takes cells 0,1,2,9,10,5,6,7,8, so lat and lon go in place of X
					// and Y. For example, a row with X=10, Y=20, lat=45.1, lon=26.3 arrives with
					// 45.1 and 26.3 in positions 3 and 4.
					if(add)
						parinte.def_progs.Items.Add(new ListViewItem( new String[] { listView1.Items[i].SubItems[0].Text,listView1.Items[i].SubItems[1].Text,listView1.Items[i].SubItems[2].Text,listView1.Items[i].SubItems[9].Text,listView1.Items[i].SubItems[10].Text,listView1.Items[i].SubItems[5].Text,listView1.Items[i].SubItems[6].Text,listView1.Items[i].SubItems[7].Text,listView1.Items[i].SubItems[8].Text}));
				}

			}
		}
		

	}
}
