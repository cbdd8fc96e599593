/*
 * Builds a new geofencing image for one map by merging the black pixels of several existing
 * geofencing TIFF files. The constructor fills the map list from harti.txt, reads the only map
 * that may be saved into from harta.txt, and replaces control texts by calling setlanguage.
 * Picking a map lists its .tif files. Selecting one loads it into pictureBox1. ADD then merges
 * pictureBox1's image into the composite in pictureBox2, and DEL rebuilds the composite from the
 * pieces that remain. Save writes the composite and two companion files into the map's folder.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Joaqs.UI;

namespace SELNODEX
{
	public class Concatenate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cbx_harta;
		private System.Windows.Forms.ListView lst_geof;
		private System.Windows.Forms.ListView lst_geofsel;
		private Joaqs.UI.XpButton ADD;
		private Joaqs.UI.XpButton DEL;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private Joaqs.UI.XpButton xpButton1;
		private Joaqs.UI.XpButton xpButton2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private Joaqs.UI.InputTextBox geofname;

		/// <summary>
		/// Defaults to "Romania" and is replaced by the first line of harta.txt; xpButton1_Click
		/// refuses to save unless the chosen map equals this value.
		/// </summary>
		internal string harta="Romania";
		internal string limbaj="romana";
		internal int index_limbaj=0;

		private System.ComponentModel.Container components = null;

		public Concatenate()
		{

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// Runs after InitializeComponent because it matches and replaces the texts that
			// InitializeComponent has just set.
			setlanguage(0,"","");

			cbx_harta.Items.Clear();

			 
			// Each line of harti.txt becomes one map entry. Nothing is selected here, so both
			// lists stay empty until the user picks a map.
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"harti.txt"))
			{	
				StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"harti.txt");
				string input;
			
				while ((input=sr.ReadLine())!=null)
					cbx_harta.Items.Add(input);

				sr.Close();
			}
			else
			{
				MessageBox.Show("Fisierul harti.txt fost mutat din directorul aplicatiei sau a fost redenumit."+
								"\nPana la remedierea acestui fapt nu puteti folosi geofencing-ul");
				// The form is closed once it loads; the code that follows still runs against an
				// empty map list.
				this.Load += delegate { this.Close(); };
			}

			// Only the first line of harta.txt is used; an empty file leaves the default.
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"harta.txt"))
			{	
				StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"harta.txt");
				string input;
			
				if ((input=sr.ReadLine())!=null)
				{
					try
					{
						harta=input;
					}
					catch
					{}
				}

				sr.Close();
			}
			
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.cbx_harta = new System.Windows.Forms.ComboBox();
			this.lst_geof = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.lst_geofsel = new System.Windows.Forms.ListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.ADD = new Joaqs.UI.XpButton();
			this.DEL = new Joaqs.UI.XpButton();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.label4 = new System.Windows.Forms.Label();
			this.geofname = new Joaqs.UI.InputTextBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(106, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(71, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Map";
			// 
			// cbx_harta
			// 
			this.cbx_harta.BackColor = System.Drawing.Color.PapayaWhip;
			this.cbx_harta.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbx_harta.ForeColor = System.Drawing.Color.Black;
			this.cbx_harta.Location = new System.Drawing.Point(183, 6);
			this.cbx_harta.Name = "cbx_harta";
			this.cbx_harta.Size = new System.Drawing.Size(157, 21);
			this.cbx_harta.TabIndex = 2;
			this.cbx_harta.SelectedIndexChanged += new System.EventHandler(this.cbx_harta_SelectedIndexChanged);
			// 
			// lst_geof
			// 
			this.lst_geof.BackColor = System.Drawing.Color.PapayaWhip;
			this.lst_geof.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.columnHeader1});
			this.lst_geof.FullRowSelect = true;
			this.lst_geof.GridLines = true;
			this.lst_geof.Location = new System.Drawing.Point(106, 30);
			this.lst_geof.MultiSelect = false;
			this.lst_geof.Name = "lst_geof";
			this.lst_geof.Size = new System.Drawing.Size(234, 182);
			this.lst_geof.TabIndex = 4;
			this.lst_geof.UseCompatibleStateImageBehavior = false;
			this.lst_geof.View = System.Windows.Forms.View.Details;
			this.lst_geof.SelectedIndexChanged += new System.EventHandler(this.lst_geof_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Geofencing";
			this.columnHeader1.Width = 180;
			// 
			// lst_geofsel
			// 
			this.lst_geofsel.BackColor = System.Drawing.Color.PapayaWhip;
			this.lst_geofsel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.columnHeader2});
			this.lst_geofsel.FullRowSelect = true;
			this.lst_geofsel.GridLines = true;
			this.lst_geofsel.Location = new System.Drawing.Point(520, 30);
			this.lst_geofsel.MultiSelect = false;
			this.lst_geofsel.Name = "lst_geofsel";
			this.lst_geofsel.Size = new System.Drawing.Size(202, 182);
			this.lst_geofsel.TabIndex = 4;
			this.lst_geofsel.UseCompatibleStateImageBehavior = false;
			this.lst_geofsel.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Geofencing";
			this.columnHeader2.Width = 180;
			// 
			// ADD
			// 
			this.ADD.Location = new System.Drawing.Point(390, 88);
			this.ADD.Name = "ADD";
			this.ADD.Size = new System.Drawing.Size(50, 24);
			this.ADD.TabIndex = 5;
			this.ADD.Text = ">>>";
			this.ADD.Click += new System.EventHandler(this.ADD_Click);
			// 
			// DEL
			// 
			this.DEL.Location = new System.Drawing.Point(390, 120);
			this.DEL.Name = "DEL";
			this.DEL.Size = new System.Drawing.Size(50, 24);
			this.DEL.TabIndex = 5;
			this.DEL.Text = "<<<";
			this.DEL.Click += new System.EventHandler(this.DEL_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(180, 218);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(97, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Preview";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(596, 218);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(97, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "Preview";
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(654, 646);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(80, 24);
			this.xpButton1.TabIndex = 5;
			this.xpButton1.Text = "Save";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// xpButton2
			// 
			this.xpButton2.Location = new System.Drawing.Point(736, 646);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(84, 24);
			this.xpButton2.TabIndex = 5;
			this.xpButton2.Text = "Exit";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(287, 650);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(102, 16);
			this.label4.TabIndex = 3;
			this.label4.Text = "Name";
			// 
			// geofname
			// 
			this.geofname.Location = new System.Drawing.Point(391, 648);
			this.geofname.Name = "geofname";
			this.geofname.Size = new System.Drawing.Size(254, 20);
			this.geofname.TabIndex = 6;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Location = new System.Drawing.Point(6, 236);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(400, 400);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 7;
			this.pictureBox1.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = System.Drawing.Color.White;
			this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox2.Location = new System.Drawing.Point(420, 236);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(400, 400);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox2.TabIndex = 7;
			this.pictureBox2.TabStop = false;
			// 
			// Concatenate
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(826, 673);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.geofname);
			this.Controls.Add(this.ADD);
			this.Controls.Add(this.lst_geof);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cbx_harta);
			this.Controls.Add(this.lst_geofsel);
			this.Controls.Add(this.DEL);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.xpButton2);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.pictureBox2);
			this.Name = "Concatenate";
			this.Text = "Concatenate";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		/// <summary>
		/// Recursively replaces every text exactly equal to oldt with newt, on the control itself,
		/// its children, ListView column headers and MenuStrip items. Controls are recognised by
		/// their type name text. Child texts are checked here and again inside the recursive call;
		/// the second check finds nothing more to change.
		/// </summary>
		public void ProcessControls(Control ctrl,string oldt,string newt)
		{
			if(ctrl.Text==oldt)
			{
				ctrl.Text=newt;
			}

			foreach(Control childctrl in ctrl.Controls)
			{
				if(childctrl.Text==oldt)
				{
					childctrl.Text=newt;
				}

				if(childctrl.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
				{
					SetToolStripItems(((MenuStrip)childctrl).Items,oldt,newt);
				}

				if(childctrl.GetType().ToString().ToLower().IndexOf("listview")>=0)
				{
					foreach(ColumnHeader column in ((ListView)childctrl).Columns)
					{
						if(column.Text==oldt)
						{
							column.Text=newt;
						}
					}
				}

				ProcessControls(childctrl,oldt,newt);
			}
			
		}

		/// <summary>
		/// Uses an "as" cast, so entries that are not ToolStripMenuItem, such as separators, are
		/// skipped. Nested drop-down menus are handled by recursion, and any exception is shown in
		/// a message box rather than thrown.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt,string newt)
		{
			try
			{
				foreach(object var in dropDownItems)
				{
					System.Windows.Forms.ToolStripMenuItem childctrl = var as System.Windows.Forms.ToolStripMenuItem;
					if (childctrl != null) 
					{
						if(childctrl.Text==oldt)
						{
							childctrl.Text=newt;
						}
						
						if(childctrl.HasDropDownItems)
						{
							SetToolStripItems(childctrl.DropDownItems,oldt,newt);
						}
					}
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message,"SetToolStripItems",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

		}


		/// <summary>
		/// With tip 0, applies the language set in config/setari_curente.txt to this form. With any
		/// other tip, it retranslates texts from language oldL to newL. Both paths take column
		/// indexes from config/limbaje.txt, where each line is "index&lt;TAB&gt;name", and texts
		/// from config/meniu.txt.
		/// </summary>
		internal void setlanguage(int tip,string oldL,string newL)
		{
			if(tip==0)
			{
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt"))
				{	
					StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt");
					string input;
			
					while ((input=sr.ReadLine())!=null)
					{
						// "Limbaj:" is 7 characters, so Substring(7) holds the value: "Limbaj:
						// english" gives "english". The Length>8 test needs at least two
						// characters after the colon.
						if(input.IndexOf("Limbaj:")==0 && input.Length>8)
						{
							limbaj=input.Substring(7).Trim().Trim('\t');

							// For "romana" nothing is replaced, because the designer texts are
							// kept as they stand.
							if(limbaj!="romana")
							{ 
								if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
								{	
									StreamReader srl=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
									string inputl;
									string[] inputl_split=null;
			
									while ((inputl=srl.ReadLine())!=null)
									{
										inputl_split=inputl.Split('\t');
										
										if(inputl_split.Length>1 && inputl_split[1]==limbaj)
										{
											// int.Parse throws on a non-numeric first column.
											// Index 0 is treated as no translation by the test
											// below.
											index_limbaj=int.Parse(inputl_split[0]);
											break;
										}
									}

									srl.Close();
								}

								if(index_limbaj>0 &&  File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
								{	
									StreamReader srl=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
									string inputl;
									string[] inputl_split=null;

									while ((inputl=srl.ReadLine())!=null)
									{
										inputl_split=inputl.Split('\t');
										// Each meniu.txt line holds the base text in column 3 and
										// one column per language after it. Language index n reads
										// column n+3, so with index 2 the text comes from column
										// 5. A line with too few tab-separated columns is skipped.
										if(inputl_split.Length>index_limbaj+3)
											ProcessControls(this,inputl_split[3],inputl_split[index_limbaj+3]);
									}

									srl.Close();
								}
							}
						}
					}
						
					sr.Close();
				}
			}
			else
			{
				if(oldL!=newL)
				{
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
					{	
						StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
						string input;
						string[] input_split=null;
						// -1 means the language was not found; both must be found before meniu.txt
						// is read.
						int oldi=-1;
						int newi=-1;

						while ((input=sr.ReadLine())!=null)
						{
							input_split=input.Split('\t');
										
							// The else-if means one line can set only one of the two indexes.
							if(input_split.Length>1 && input_split[1]==oldL)
							{
								oldi=int.Parse(input_split[0]);
							}
							else if(input_split.Length>1 && input_split[1]==newL)
							{
								newi=int.Parse(input_split[0]);
							}
						}

						sr.Close();

						if(oldi>=0 && newi>=0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
						{	
							StreamReader srl=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
							string inputl;
							string[] inputl_split=null;

							while ((inputl=srl.ReadLine())!=null)
							{
								inputl_split=inputl.Split('\t');
								// Skips lines too short for either column: with oldi 1 and newi 2,
								// a line needs more than 5 columns.
								if(inputl_split.Length>Math.Max(oldi,newi)+3)
									ProcessControls(this,inputl_split[oldi+3],inputl_split[newi+3]);
							}

							srl.Close();
						}
					}
				}
			}
		}

		private void lst_geof_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( lst_geof.SelectedItems.Count>0)
			{
				// Loads geofencing/<map>/<name>.tif. ADD_Click merges whatever this preview holds.
				pictureBox1.Image=new Bitmap(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+lst_geof.Items[lst_geof.SelectedIndices[0]].SubItems[0].Text+".tif");
			}
		}

		/// <summary>
		/// Switching maps clears both lists and the composite, because pieces from different maps
		/// are never merged.
		/// </summary>
		private void cbx_harta_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cbx_harta.Text.Length>0)
			{
				if(Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text))
				{
					lst_geof.Items.Clear();
					lst_geofsel.Items.Clear();
					pictureBox2.Image=null;

					string[] poze= Directory.GetFiles(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text);

					for(int i=0;i<poze.Length;i++)
					{
						// The extension check is case-sensitive, so ".TIF" files are not listed.
						if(poze[i].Substring(poze[i].Length-4)==".tif")
						{
							// Strips the folder and the ".tif" extension: for
							// ".../geofencing/X/zona.tif" the length is total minus the separator
							// position minus 5 (1 for the separator, 4 for ".tif"), which gives
							// "zona".
							lst_geof.Items.Add(new ListViewItem(poze[i].Substring(poze[i].LastIndexOf(Path.DirectorySeparatorChar)+1,poze[i].Length-poze[i].LastIndexOf(Path.DirectorySeparatorChar)-5)));
						}
					}
				}
				else
				{
					MessageBox.Show("Directorul "+ cbx_harta.Text +" fost mutat din subdirectorul geofencing aflat in directorul aplicatiei sau a fost redenumit."+
						"\nPana la remedierea acestui fapt nu puteti folosi geofencing-ul");
				}
			}
		}

		private void ADD_Click(object sender, System.EventArgs e)
		{
			if(lst_geof.SelectedItems.Count>0)
			{
				// A piece already in the selected list is ignored without a message.
				for(int i=0;i<lst_geofsel.Items.Count;i++)
					if(lst_geof.SelectedItems[0].SubItems[0].Text==lst_geofsel.Items[i].SubItems[0].Text)
						return;

				lst_geofsel.Items.Add(new ListViewItem(lst_geof.SelectedItems[0].SubItems[0].Text));

				// The first piece becomes the composite directly from its file; later pieces are
				// merged into a copy.
				if(lst_geofsel.Items.Count==1)
				{
					pictureBox2.Image=new Bitmap(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+lst_geofsel.Items[0].SubItems[0].Text+".tif");
				}
				else
				{
					Bitmap bm=new Bitmap(pictureBox2.Image);
					Bitmap bm_new=new Bitmap(pictureBox1.Image);
						
					// Only the top-left 1200 x 1200 pixels are merged. GetPixel throws
					// ArgumentOutOfRangeException on a smaller image.
					for(int i=0;i<1200;i++)
					{
						for(int j=0;j<1200;j++)
						{
							// A pixel counts as drawn when its red channel is 0, whatever its
							// other channels are. Such pixels become pure black in the composite,
							// and all other pixels keep the composite's value.
							if(bm_new.GetPixel(i,j).R==0)
							{
								bm.SetPixel(i,j,Color.FromArgb(0,0,0));
							}
						}
					}

					pictureBox2.Image=bm;

				}
			}
		}

		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Saving requires a non-empty trimmed name that is not yet listed, the map named in harta,
		/// and at least one selected piece.
		/// </summary>
		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			geofname.Text=geofname.Text.Trim();

			if(geofname.Text.Length<1)
			{
				MessageBox.Show("The geofencing name is empty");
			}
			else
			{
				for(int i=0;i<lst_geof.Items.Count;i++)
					if(geofname.Text==lst_geof.Items[i].SubItems[0].Text)
					{
						MessageBox.Show("This geofencing name already exist!");
						return;
					}

				if(cbx_harta.Text!=harta)
				{
					MessageBox.Show("You can do this kind of geofencing only for "+harta+" map!"); 
				}
				else if(lst_geofsel.Items.Count<1)
				{
					MessageBox.Show("You have no piece for concat operation!");
				}
				else
				{
					// Image.Save without a format argument writes in the image's own format, which
					// is not chosen from the .tif extension.
					pictureBox2.Image.Save(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+geofname.Text+".tif");
					// Creates an empty .mas file next to the image.
					File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+geofname.Text+".mas").Close();
					
					using (StreamWriter sw=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+geofname.Text+".txt"))
					{
						// With harta "Romania" the file contains exactly "Romania;;;0,0,100".
						sw.Write(harta+";;;0,0,100");
						sw.Flush();
						sw.Close();
					}

					// Adding the name to the list makes the duplicate-name check refuse it on the
					// next save.
					lst_geof.Items.Add(new ListViewItem(geofname.Text));

				}
			}
		}

		/// <summary>
		/// Removes the selected piece from the composite list.
		/// </summary>
		private void DEL_Click(object sender, System.EventArgs e)
		{
			if(lst_geofsel.SelectedItems.Count>0)
			{
				lst_geofsel.Items.RemoveAt(lst_geofsel.SelectedIndices[0]);

				if(lst_geofsel.Items.Count==0)
				{
					// Refresh repaints the box at once so the cleared composite disappears.
					pictureBox2.Image=null;
					pictureBox2.Refresh();
				}
				else
				{
					// After a removal the image is rebuilt from the files of every remaining
					// piece, because black pixels already merged in cannot be taken back out. The
					// new 1200 x 1200 bitmap is first filled white, and then only the black pixels
					// are set.
					Bitmap bm=new Bitmap(1200,1200);
					using(Graphics g=Graphics.FromImage(bm))
						g.Clear(Color.White);

					for(int i=0;i<lst_geofsel.Items.Count;i++)
					{
						// Each remaining piece is reloaded from its file, so the result matches
						// repeated ADD merges onto a white 1200 x 1200 canvas.
						Bitmap bm_new=new Bitmap(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+cbx_harta.Text+Path.DirectorySeparatorChar+lst_geofsel.Items[i].SubItems[0].Text+".tif");
						
						for(int j=0;j<1200;j++)
						{
							for(int k=0;k<1200;k++)
							{
								if(bm_new.GetPixel(j,k).R==0)
								{
									bm.SetPixel(j,k,Color.FromArgb(0,0,0));
								}
							}
						}
					}

					pictureBox2.Image=bm;

				}
			}
			else
			{
				MessageBox.Show("You have no geofencing selected to delete!");
			}
		}

	}
}
