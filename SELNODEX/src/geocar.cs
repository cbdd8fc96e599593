/*
 * A Windows Forms dialog that builds an ordered list of geofences for one row of the parent form's
 * car list or dispatch list. The user picks a map from harti.txt, then a geofence image from
 * geofencing/<map>/, and edits the list with Add, Del, Up and Down. At construction, setlanguage
 * reads the language settings and calls ProcessControls to rewrite matching control and column
 * texts. Save joins the list into the selected parent row, rewrites geocar.txt or geodisp.txt, and
 * rebuilds the gecar grid. That grid shows, for each geofence, which rows hold it at each list
 * position.
 */
namespace SELNODEX
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	public class GeoCar : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox cbx_geof;
		private System.Windows.Forms.ComboBox cbx_harta;
		private System.Windows.Forms.Label label11;
		private Joaqs.UI.XpButton add;
		private Joaqs.UI.XpButton del;
		private Joaqs.UI.XpButton xpButton3;
		private Joaqs.UI.XpButton xpButton4;
		internal System.Windows.Forms.ListBox lst_geof;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		internal System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		internal Joaqs.UI.XpButton save;
		private Joaqs.UI.XpButton exit;
		internal System.Windows.Forms.ListView gecar;
		internal System.Windows.Forms.ColumnHeader pos1;
		internal System.Windows.Forms.ColumnHeader pos2;
		internal System.Windows.Forms.ColumnHeader pos3;
		internal System.Windows.Forms.ColumnHeader pos4;
        internal System.Windows.Forms.ColumnHeader pos5;
		internal System.Windows.Forms.ColumnHeader pos6;
		internal System.Windows.Forms.ColumnHeader pos7;
		internal System.Windows.Forms.ColumnHeader pos8;
		internal System.Windows.Forms.ColumnHeader pos9;
		internal System.Windows.Forms.ColumnHeader pos10;

		/// <summary>
		/// Language name read from setari_curente.txt; while it stays "romana", no translation pass
		/// runs at startup.
		/// </summary>
		internal string limbaj="romana";
		/// <summary>
		/// Number taken from the first column of limbaje.txt; the translated text for this language
		/// is read from column index_limbaj+3 of meniu.txt.
		/// </summary>
		internal int index_limbaj=0;
		/// <summary>
		/// Sort state for gecar: "0" means never sorted, "1" means last sorted ascending, "2" means
		/// last sorted descending; gecar_ColumnClick reads and advances it.
		/// </summary>
		internal string sortare="0";
		/// <summary>
		/// Parent form whose lst_ourcars or lstdisp row receives the list when Save is clicked.
		/// </summary>
		private geof parinte=null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public GeoCar(geof parinte)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Runs after InitializeComponent because translation works by matching the texts the
			// designer code set, such as "Map" or "Add".
			this.setlanguage(0,"","");
			this.parinte=parinte;
			this.cbx_harta.Items.Clear();
			// Each line of harti.txt becomes one map entry; the map name is also used as a
			// subfolder of geofencing when listing geofences.
			if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"harti.txt"))
			{
				System.IO.StreamReader reader=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"harti.txt");
				string buf=null;
				while((buf=reader.ReadLine())!=null)
					this.cbx_harta.Items.Add(buf);
				reader.Close();
			}
			else
			{
				MessageBox.Show("The harti.txt file was moved, removed or renamed unauthorised!");
				// The form is closed from its own Load event, so it goes away as soon as it is
				// shown after the message.
				this.Load += delegate { this.Close(); };
				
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
            this.label10 = new System.Windows.Forms.Label();
            this.cbx_geof = new System.Windows.Forms.ComboBox();
            this.cbx_harta = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.add = new Joaqs.UI.XpButton();
            this.del = new Joaqs.UI.XpButton();
            this.save = new Joaqs.UI.XpButton();
            this.exit = new Joaqs.UI.XpButton();
            this.xpButton3 = new Joaqs.UI.XpButton();
            this.xpButton4 = new Joaqs.UI.XpButton();
            this.lst_geof = new System.Windows.Forms.ListBox();
            this.gecar = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.pos1 = new System.Windows.Forms.ColumnHeader();
            this.pos2 = new System.Windows.Forms.ColumnHeader();
            this.pos3 = new System.Windows.Forms.ColumnHeader();
            this.pos4 = new System.Windows.Forms.ColumnHeader();
            this.pos5 = new System.Windows.Forms.ColumnHeader();
            this.pos6 = new System.Windows.Forms.ColumnHeader();
            this.pos7 = new System.Windows.Forms.ColumnHeader();
            this.pos8 = new System.Windows.Forms.ColumnHeader();
            this.pos9 = new System.Windows.Forms.ColumnHeader();
            this.pos10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(5, 8);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(95, 16);
            this.label10.TabIndex = 5;
            this.label10.Text = "Map";
            // 
            // cbx_geof
            // 
            this.cbx_geof.BackColor = System.Drawing.Color.PapayaWhip;
            this.cbx_geof.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbx_geof.ForeColor = System.Drawing.Color.Black;
            this.cbx_geof.Location = new System.Drawing.Point(103, 30);
            this.cbx_geof.Name = "cbx_geof";
            this.cbx_geof.Size = new System.Drawing.Size(304, 21);
            this.cbx_geof.TabIndex = 3;
            this.cbx_geof.SelectedIndexChanged += new System.EventHandler(this.cbx_geof_SelectedIndexChanged);
            // 
            // cbx_harta
            // 
            this.cbx_harta.BackColor = System.Drawing.Color.PapayaWhip;
            this.cbx_harta.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbx_harta.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbx_harta.ForeColor = System.Drawing.Color.Black;
            this.cbx_harta.Location = new System.Drawing.Point(103, 6);
            this.cbx_harta.Name = "cbx_harta";
            this.cbx_harta.Size = new System.Drawing.Size(304, 21);
            this.cbx_harta.TabIndex = 2;
            this.cbx_harta.SelectedIndexChanged += new System.EventHandler(this.cbx_harta_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(5, 32);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(97, 16);
            this.label11.TabIndex = 4;
            this.label11.Text = "Geof.";
            // 
            // add
            // 
            this.add.Enabled = false;
            this.add.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.add.Location = new System.Drawing.Point(2, 56);
            this.add.Name = "add";
            this.add.Size = new System.Drawing.Size(101, 24);
            this.add.TabIndex = 8;
            this.add.Text = "Add";
            this.add.Click += new System.EventHandler(this.add_Click);
            // 
            // del
            // 
            this.del.Enabled = false;
            this.del.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.del.Location = new System.Drawing.Point(2, 80);
            this.del.Name = "del";
            this.del.Size = new System.Drawing.Size(101, 24);
            this.del.TabIndex = 7;
            this.del.Text = "Del";
            this.del.Click += new System.EventHandler(this.del_Click);
            // 
            // save
            // 
            this.save.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.save.Location = new System.Drawing.Point(323, 336);
            this.save.Name = "save";
            this.save.Size = new System.Drawing.Size(85, 24);
            this.save.TabIndex = 6;
            this.save.Text = "Save";
            this.save.Click += new System.EventHandler(this.save_Click);
            // 
            // exit
            // 
            this.exit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.exit.Location = new System.Drawing.Point(667, 336);
            this.exit.Name = "exit";
            this.exit.Size = new System.Drawing.Size(85, 24);
            this.exit.TabIndex = 7;
            this.exit.Text = "Exit";
            this.exit.Click += new System.EventHandler(this.exit_Click);
            // 
            // xpButton3
            // 
            this.xpButton3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xpButton3.Location = new System.Drawing.Point(16, 134);
            this.xpButton3.Name = "xpButton3";
            this.xpButton3.Size = new System.Drawing.Size(87, 24);
            this.xpButton3.TabIndex = 7;
            this.xpButton3.Text = "Down";
            this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
            // 
            // xpButton4
            // 
            this.xpButton4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xpButton4.Location = new System.Drawing.Point(16, 108);
            this.xpButton4.Name = "xpButton4";
            this.xpButton4.Size = new System.Drawing.Size(87, 24);
            this.xpButton4.TabIndex = 8;
            this.xpButton4.Text = "Up";
            this.xpButton4.Click += new System.EventHandler(this.xpButton4_Click);
            // 
            // lst_geof
            // 
            this.lst_geof.BackColor = System.Drawing.Color.PapayaWhip;
            this.lst_geof.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lst_geof.ForeColor = System.Drawing.Color.Black;
            this.lst_geof.Location = new System.Drawing.Point(103, 58);
            this.lst_geof.Name = "lst_geof";
            this.lst_geof.Size = new System.Drawing.Size(304, 277);
            this.lst_geof.TabIndex = 9;
            this.lst_geof.SelectedIndexChanged += new System.EventHandler(this.lst_geof_SelectedIndexChanged);
            // 
            // gecar
            // 
            this.gecar.BackColor = System.Drawing.Color.PapayaWhip;
            this.gecar.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.pos1,
            this.pos2,
            this.pos3,
            this.pos4,
            this.pos5,
            this.pos6,
            this.pos7,
            this.pos8,
            this.pos9,
            this.pos10,
            this.columnHeader12});
            this.gecar.FullRowSelect = true;
            this.gecar.GridLines = true;
            this.gecar.Location = new System.Drawing.Point(0, 362);
            this.gecar.MultiSelect = false;
            this.gecar.Name = "gecar";
            this.gecar.Size = new System.Drawing.Size(751, 146);
            this.gecar.TabIndex = 10;
            this.gecar.UseCompatibleStateImageBehavior = false;
            this.gecar.View = System.Windows.Forms.View.Details;
            this.gecar.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.gecar_ColumnClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "GEO";
            this.columnHeader1.Width = 80;
            // 
            // pos1
            // 
            this.pos1.Text = "CAR1";
            // 
            // pos2
            // 
            this.pos2.Text = "CAR2";
            // 
            // pos3
            // 
            this.pos3.Text = "CAR3";
            // 
            // pos4
            // 
            this.pos4.Text = "CAR4";
            // 
            // pos5
            // 
            this.pos5.Text = "CAR5";
            // 
            // pos6
            // 
            this.pos6.Text = "CAR6";
            // 
            // pos7
            // 
            this.pos7.Text = "CAR7";
            // 
            // pos8
            // 
            this.pos8.Text = "CAR8";
            // 
            // pos9
            // 
            this.pos9.Text = "CAR9";
            // 
            // pos10
            // 
            this.pos10.Text = "CAR10";
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "map";
            this.columnHeader12.Width = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(421, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(330, 330);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 11;
            this.pictureBox1.TabStop = false;
            // 
            // GeoCar
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(753, 507);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.gecar);
            this.Controls.Add(this.lst_geof);
            this.Controls.Add(this.add);
            this.Controls.Add(this.del);
            this.Controls.Add(this.save);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.cbx_geof);
            this.Controls.Add(this.cbx_harta);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.exit);
            this.Controls.Add(this.xpButton3);
            this.Controls.Add(this.xpButton4);
            this.Name = "GeoCar";
            this.Text = "Car geofencing";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Walks the control tree depth first. Any control text, menu item text or ListView column
		/// header exactly equal to oldt is replaced by newt; partial matches are left alone.
		/// </summary>
		public void ProcessControls(Control ctrl,string oldt,string newt) 
		{
			// use recursion and loop through all controls; if the control text
			// is found, set it to the new text.

			if (ctrl.Text == oldt) 
			{
				ctrl.Text = newt;
			}

			foreach (Control ctrl_sub in ctrl.Controls) 
			{

				if (ctrl_sub.Text == oldt) 
				{  // keep in mind that this is more a general
					// purpose routine; a combobox, for instance
					// may not have anything to be translated and
					// if let alone, should simply not have a
					// match.  You can add more later.
					ctrl_sub.Text = newt;
				}

				// The type is recognised by a substring of its full type name, so a subclass whose
				// name contains "menustrip" is also treated as a MenuStrip.
				if (ctrl_sub.GetType().ToString().ToLower().IndexOf( "menustrip" ) >= 0) 
				{
					SetToolStripItems(((MenuStrip)ctrl_sub).Items,oldt,newt);
				}
				if (ctrl_sub.GetType().ToString().ToLower().IndexOf( "listview" ) >= 0) 
				{
					// Column headers are not in the Controls collection, so the headers of gecar
					// ("GEO", "CAR1" and so on) are only translated through this separate pass.
					foreach(ColumnHeader kk in ((ListView)ctrl_sub).Columns)
					{
						if(kk.Text == oldt)
							kk.Text=newt;
					}
				}
				ProcessControls(ctrl_sub,oldt,newt);
		   }
		}

		// need this little routine to process menu items
		// (since they work a little different internally
		//  than the little menu text.
		private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt,string newt)
		{
			// An exception reports its message in a box and skips the rest of this collection
			// instead of stopping the whole translation.
			try
			{
				// cycle through all our items, text is the captual menu text
				foreach (object thing in dropDownItems) 
				{
					// Items that are not ToolStripMenuItem, such as separators, give null here and
					// are skipped.
					ToolStripMenuItem item = thing as ToolStripMenuItem;
					if (item != null)
					{
						if (item.Text == oldt) 
						{
							item.Text = newt;
						}
						// if we need to, we can get the nested drop down
						// items.
						if (item.HasDropDownItems) 
						{
							SetToolStripItems(item.DropDownItems,oldt,newt);
						}
					}  
				}
			}
			catch(Exception err)
			{
				MessageBox.Show( err.Message, "SetToolStripItems", 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// With tip 0 the language comes from the config file and Romanian texts are replaced; with
		/// any other tip the texts of oldL are swapped for those of newL.
		/// </summary>
		internal void setlanguage(int tip,string oldL,string newL)
		{
			if(tip==0)
			{
				
				if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt"))
				{
					System.IO.StreamReader reader=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt");
					string buf=null;
					while((buf=reader.ReadLine())!=null)
					{
						// A line qualifies only if it starts with "Limbaj:" and is longer than 8
						// characters; "Limbaj: english" yields "english" after the substring from
						// index 7 and the trims.
						if(buf.IndexOf("Limbaj:")==0 && buf.Length>8)
						{
							this.limbaj=buf.Substring(7).Trim().Trim('\t');
							if(this.limbaj!="romana")
							{
								if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt"))
								{
									System.IO.StreamReader reader2=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
									string buf2=null;
									string[] buf3=null;
									while((buf2=reader2.ReadLine())!=null)
									{
										// Rows of limbaje.txt are number TAB name; the first row
										// whose name matches sets the index, and a non-numeric
										// number makes int.Parse throw.
										buf3=buf2.Split('\t');
										if(buf3.Length>1 && buf3[1]==this.limbaj)
										{
											this.index_limbaj=int.Parse(buf3[0]);
											break;
										}
									}
									reader2.Close();
								}
								// An index of 0 is treated as no translation, so meniu.txt is only
								// read for a language found with a positive number.
								if(this.index_limbaj>0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt"))
								{
									System.IO.StreamReader reader3=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt");
									string buf3=null;
									string[] buf4=null;
									while((buf3=reader3.ReadLine())!=null)
									{
										buf4=buf3.Split('\t');
										// Column 3 holds the text to search for. For example,
										// index 2 replaces column 3 by column 5 and needs at least
										// 6 columns, hence the Length check.
										if(buf4.Length>index_limbaj+3)
											this.ProcessControls(this,buf4[3],buf4[index_limbaj+3]);
									}
									reader3.Close();
								}
							}
						}
					}
					reader.Close();
				}
			}
			else
			{
				// Equal names do nothing, and each name is looked up once in limbaje.txt.
				if(oldL!=newL)
				{
					if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt"))
					{
						System.IO.StreamReader reader2=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
						string buf2=null;
						string[] buf3=null;
						int index_oldL=-1,index_newL=-1;
						while((buf2=reader2.ReadLine())!=null)
						{
							buf3=buf2.Split('\t');
							if(buf3.Length>1 && buf3[1]==oldL)
							{
								index_oldL=int.Parse(buf3[0]);
							}
							else
								if(buf3.Length>1 && buf3[1]==newL)
							{
								index_newL=int.Parse(buf3[0]);
							}
						}
						reader2.Close();
						// Both languages must be found; unlike the startup path, an index of 0 is
						// accepted here.
						if(index_oldL>=0 && index_newL>=0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt"))
						{
							System.IO.StreamReader reader3=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt");
							string buf5=null;
							string[] buf4=null;
							while((buf5=reader3.ReadLine())!=null)
							{
								buf4=buf5.Split('\t');
								// For example, old 0 and new 2 need more than 5 columns and
								// replace the text in column 3 by the one in column 5.
								if(buf4.Length>Math.Max(index_oldL,index_newL)+3)
									this.ProcessControls(this,buf4[index_oldL+3],buf4[index_newL+3]);
							}
							reader3.Close();
						}
					}
			
				}
			}
		}

		private void cbx_geof_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.cbx_geof.Text.Length>0 && this.cbx_geof.SelectedIndex>=0)
			{
				// Loads geofencing/<map>/<geofence>.tif into the preview; the map name comes from
				// the current cbx_harta text.
				this.pictureBox1.Image=new Bitmap(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing"+System.IO.Path.DirectorySeparatorChar+this.cbx_harta.Text+System.IO.Path.DirectorySeparatorChar+this.cbx_geof.Text+".tif");
			}
			// Add is enabled whenever any geofence is listed, even if the selected text is empty.
			this.add.Enabled=cbx_geof.Items.Count>0;
		}

		private void cbx_harta_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.cbx_harta.Text.Length>0)
			{
				// Clearing the geofence entries and text stops a geofence of the previous map from
				// being added under the new map name.
				this.cbx_geof.Items.Clear();
				this.cbx_geof.Text="";
				if(System.IO.Directory.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing"+System.IO.Path.DirectorySeparatorChar+this.cbx_harta.Text))
				{
					string[] files=System.IO.Directory.GetFiles(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing"+System.IO.Path.DirectorySeparatorChar+this.cbx_harta.Text);
					for(int i=0;i<files.Length;i++)
					{
						// Only names ending exactly in ".tif" are listed. The name is cut after
						// the last separator and the 4-character extension is dropped, so
						// ".../City/zone1.tif" gives "zone1".
						if(files[i].Substring(files[i].Length-4)==".tif")
							this.cbx_geof.Items.Add(files[i].Substring(files[i].LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1,files[i].Length-files[i].LastIndexOf(System.IO.Path.DirectorySeparatorChar)-5));
					}
				}
				else
				{
					MessageBox.Show("The "+this.cbx_harta.Text+" directory was moved, removed or renamed unauthorised.");
				}
			}
		}

		private void add_Click(object sender, System.EventArgs e)
		{
			// cbx_geof is not a drop-down list, so typed text can be added here as well.
			if(this.cbx_geof.Text.Length==0)
				return;
			// Entries are stored as "geofence/map", and an identical entry already in the list
			// stops the add.
			foreach(object oo in this.lst_geof.Items)
				if(oo.Equals(this.cbx_geof.Text+"/"+this.cbx_harta.Text))
					return;
			this.lst_geof.Items.Add(this.cbx_geof.Text+"/"+this.cbx_harta.Text);
		}

		private void del_Click(object sender, System.EventArgs e)
		{
			if(this.lst_geof.SelectedIndex>-1)
			{
				this.lst_geof.Items.RemoveAt(this.lst_geof.SelectedIndex);
				// Del stays enabled only if an item is still selected after the removal.
				this.del.Enabled=this.lst_geof.SelectedIndex>-1;
			}
		}

		private void lst_geof_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.del.Enabled=this.lst_geof.SelectedItems.Count>0;
		}

		private void xpButton4_Click(object sender, System.EventArgs e)
		{
			// Index 0 cannot move up. Remove by value takes the first equal item, which is the
			// selected one because add_Click rejects duplicates.
			if(this.lst_geof.SelectedIndex>0)
			{
				int index=this.lst_geof.SelectedIndex;
				object candidat=this.lst_geof.Items[this.lst_geof.SelectedIndex];
				this.lst_geof.Items.Remove(candidat);
				this.lst_geof.Items.Insert(index-1,candidat);
				this.lst_geof.SelectedIndex=index-1;
			}
		}

		private void xpButton3_Click(object sender, System.EventArgs e)
		{
			// The last item cannot move down; the same remove and insert swap is used with
			// index+1.
			if(this.lst_geof.SelectedIndex>=0 && this.lst_geof.SelectedIndex<this.lst_geof.Items.Count-1)
			{
				int index=this.lst_geof.SelectedIndex;
				object candidat=this.lst_geof.Items[this.lst_geof.SelectedIndex];
				this.lst_geof.Items.Remove(candidat);
				this.lst_geof.Items.Insert(index+1,candidat);
				this.lst_geof.SelectedIndex=index+1;
			}
		}

		private void exit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void save_Click(object sender, System.EventArgs e)
		{
			string update="";
			// Items are joined in list order with ";", so ["z1/City","z2/City"] becomes
			// "z1/City;z2/City". The order gives the position used by the grid.
			for(int i=0;i<this.lst_geof.Items.Count;i++)
			{
				update=update+(update.Length>0?";":"")+this.lst_geof.Items[i].ToString();
			}
			// The caption picks the target list. SelectedIndices[0] needs a selected row in the
			// parent list, and a caption containing both markers runs both blocks.
			if(this.Text.IndexOf("Car: ")>=0)
			{
				parinte.lst_ourcars.Items[parinte.lst_ourcars.SelectedIndices[0]].SubItems[1].Text=update;

				// The whole file is rewritten with one line per parent row: the name, a tab, then
				// its geofence list.
				using(System.IO.StreamWriter writer=System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing"+System.IO.Path.DirectorySeparatorChar+"geocar.txt"))
				{
					for(int i=0;i<parinte.lst_ourcars.Items.Count;i++)
					{
						writer.WriteLine(parinte.lst_ourcars.Items[i].SubItems[0].Text+"\t"+parinte.lst_ourcars.Items[i].SubItems[1].Text);
						writer.Flush();
					}
					writer.Close();
				}

				this.gecar.Items.Clear();
				// Collects each distinct non-empty geofence once, tab-separated, in the order
				// first seen across all rows.
				string foldere="";
				for(int i=0;i<parinte.lst_ourcars.Items.Count;i++)
				{
					string[] atribs=parinte.lst_ourcars.Items[i].SubItems[1].Text.Split(';');
					for(int k=0;k<atribs.Length;k++)
						if(atribs[k].Length>0 && Array.IndexOf(foldere.Split('\t'),atribs[k])<0)
					{
						foldere=foldere+(foldere.Length>0?"\t":"")+atribs[k];
					}
				}
				if(foldere.Length>0)
				{
					string[] atribs=foldere.Split('\t');
					for(int i=0;i<atribs.Length;i++)
					{
						// Eleven texts fill GEO and CAR1 to CAR10; the hidden zero-width "map"
						// column gets no sub item.
						this.gecar.Items.Add(new ListViewItem(new string[]{atribs[i],"","","","","","","","","",""}));
						this.gecar.Items[this.gecar.Items.Count-1].Text=atribs[i];
						for(int j=0;j<parinte.lst_ourcars.Items.Count;j++)
						{
							// The substring test only filters rows; the exact match is checked on
							// the split entries below.
							if(parinte.lst_ourcars.Items[j].SubItems[1].Text.IndexOf(atribs[i])>=0)
							{
								string[] geofs=parinte.lst_ourcars.Items[j].SubItems[1].Text.Split(';');
								for(int k=0;k<geofs.Length;k++)
								{
									// A geofence at position k of a row's list goes to column
									// CAR(k+1); positions beyond 10 are dropped. For example, if
									// row "Car7" holds "z2/City;z1/City", "Car7" is added to the
									// CAR2 cell of z1/City. Several names in one cell are joined
									// by ";".
									if(geofs[k]==atribs[i] && k+1<this.gecar.Items[this.gecar.Items.Count-1].SubItems.Count)
									{
										this.gecar.Items[this.gecar.Items.Count-1].SubItems[k+1].Text=
											this.gecar.Items[this.gecar.Items.Count-1].SubItems[k+1].Text+(
											this.gecar.Items[this.gecar.Items.Count-1].SubItems[k+1].Text.Length>0?";":"")+parinte.lst_ourcars.Items[j].SubItems[0].Text;
										break;
									}
								}
							}
						}
					}
				}
			}
			// Same steps for the dispatch list, using sub item 3 and geodisp.txt.
			if(this.Text.IndexOf("Dispatch: ")>=0)
			{
				parinte.lstdisp.Items[parinte.lstdisp.SelectedIndices[0]].SubItems[3].Text=update;

				using(System.IO.StreamWriter writer=System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"geofencing"+System.IO.Path.DirectorySeparatorChar+"geodisp.txt"))
				{
					for(int i=0;i<parinte.lstdisp.Items.Count;i++)
					{
						writer.WriteLine(parinte.lstdisp.Items[i].SubItems[0].Text+"\t"+parinte.lstdisp.Items[i].SubItems[3].Text);
						writer.Flush();
					}
					writer.Close();
				}

				this.gecar.Items.Clear();
				string foldere="";
				for(int i=0;i<parinte.lstdisp.Items.Count;i++)
				{
					string[] atribs=parinte.lstdisp.Items[i].SubItems[3].Text.Split(';');
					for(int k=0;k<atribs.Length;k++)
						if(atribs[k].Length>0 && Array.IndexOf(foldere.Split('\t'),atribs[k])<0)
					{
						foldere=foldere+(foldere.Length>0?"\t":"")+atribs[k];
					}
				}
				if(foldere.Length>0)
				{
					string[] atribs=foldere.Split('\t');
					for(int i=0;i<atribs.Length;i++)
					{
						this.gecar.Items.Add(new ListViewItem(new string[]{atribs[i],"","","","","","","","","",""}));
						this.gecar.Items[this.gecar.Items.Count-1].Text=atribs[i];
						for(int j=0;j<parinte.lstdisp.Items.Count;j++)
						{
							if(parinte.lstdisp.Items[j].SubItems[3].Text.IndexOf(atribs[i])>=0)
							{
								string[] geofs=parinte.lstdisp.Items[j].SubItems[3].Text.Split(';');
								for(int k=0;k<geofs.Length;k++)
								{
									if(geofs[k]==atribs[i] && k+1<this.gecar.Items[this.gecar.Items.Count-1].SubItems.Count)
									{
										this.gecar.Items[this.gecar.Items.Count-1].SubItems[k+1].Text=
											this.gecar.Items[this.gecar.Items.Count-1].SubItems[k+1].Text+(
											this.gecar.Items[this.gecar.Items.Count-1].SubItems[k+1].Text.Length>0?";":"")+parinte.lstdisp.Items[j].SubItems[0].Text;
										break;
									}
								}
							}
						}
					}
				}
			}
			// This message is shown even when the caption matched neither list and nothing was
			// written.
			MessageBox.Show("The date was successfully saved");
		}

		/// <summary>
		/// The clicked column is not used. Each click sorts the whole grid, alternating ascending
		/// and descending, and Sorting is reset to None so that items added later keep their
		/// insertion order.
		/// </summary>
		private void gecar_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			if(this.sortare=="0" || this.sortare=="2")
			{
				this.gecar.Sorting = System.Windows.Forms.SortOrder.Ascending;
				this.gecar.Sort();
				this.gecar.Sorting=System.Windows.Forms.SortOrder.None;
				this.sortare="1";
			}
			else
				if(this.sortare=="1")
			{
				this.gecar.Sorting = System.Windows.Forms.SortOrder.Descending;
				this.gecar.Sort();
				this.gecar.Sorting=System.Windows.Forms.SortOrder.None;
				this.sortare="2";
			}
		}
	}
}
