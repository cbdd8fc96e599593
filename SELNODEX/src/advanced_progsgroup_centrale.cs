/*
 * Lets the user filter records from clienti_centrali.txt by zone, point type and map, shows the
 * matches in listView1, and copies chosen rows into the owner form's def_progs list. On
 * construction it translates its own captions from files under config, using setlanguage, which
 * walks the control tree through ProcessControls and SetToolStripItems. The Found button reads the
 * records file line by line and applies each checked filter in turn. The zone filter calls
 * p_ingeof, which tests a point against a geofence bitmap. The ADD button then appends the rows
 * whose name and map are not already in the owner's list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for advanced_pointsgroup.
	/// </summary>
	public class advanced_progsgroup_centrale : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox zona;
		private System.Windows.Forms.CheckBox tippunct;
		/// <summary>
		/// Its text is compared with column 8 of each record, and changing the selection loads that
		/// type's icon into photo.
		/// </summary>
		internal System.Windows.Forms.ComboBox types;
		private System.Windows.Forms.CheckBox harta;
		/// <summary>
		/// Its text is compared with column 1 of each record when the harta filter is checked.
		/// </summary>
		internal System.Windows.Forms.ComboBox maps;
		private Joaqs.UI.XpButton xpButton1;
		/// <summary>
		/// The selected row gives p_ingeof the map (first cell) and the geofence name (second
		/// cell).
		/// </summary>
		internal System.Windows.Forms.ListView geof;
		internal System.Windows.Forms.ColumnHeader columnHeader9;
		internal System.Windows.Forms.ColumnHeader columnHeader10;
		internal System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader23;
		private System.Windows.Forms.PictureBox photo;
		/// <summary>
		/// Has 21 columns, one per record field 0 to 20. The lat, lon and P1 to P10 columns have
		/// zero width, so they are hidden but still carried for the ADD copy.
		/// </summary>
		internal System.Windows.Forms.ListView listView1;
		internal System.Windows.Forms.ColumnHeader columnHeader1;
		internal System.Windows.Forms.ColumnHeader columnHeader8;
		internal System.Windows.Forms.ColumnHeader columnHeader2;
		internal System.Windows.Forms.ColumnHeader columnHeader3;
		internal System.Windows.Forms.ColumnHeader columnHeader4;
		internal System.Windows.Forms.ColumnHeader columnHeader5;
		internal System.Windows.Forms.ColumnHeader columnHeader6;
		internal System.Windows.Forms.ColumnHeader columnHeader7;
		internal System.Windows.Forms.ColumnHeader tip;
		internal System.Windows.Forms.ColumnHeader columnHeader11;
		internal System.Windows.Forms.ColumnHeader columnHeader12;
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
		private Joaqs.UI.XpButton xpButton2;
		private Joaqs.UI.XpButton xpButton3;
		/// <summary>
		/// Language name read from setari_curente.txt. While it stays "romana", the captions are
		/// left as designed.
		/// </summary>
		internal string limbaj = "romana";
		/// <summary>
		/// Column offset of the current language in meniu.txt. It stays 0 when the language is not
		/// found, and then no translation is done.
		/// </summary>
		internal int index_limbaj = 0;
		/// <summary>
		/// Owner form. It supplies def_progs for ADD, and its own parent supplies xy_from_latlon
		/// for the zone test.
		/// </summary>
		internal Programe_centrale parinte = null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        public advanced_progsgroup_centrale(Programe_centrale parinte)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Runs before parinte is assigned. That is fine because the startup branch of
            // setlanguage only reads config files and changes control texts.
            this.setlanguage(0, "", "");
            this.parinte = parinte;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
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
            this.xpButton2 = new Joaqs.UI.XpButton();
            this.xpButton3 = new Joaqs.UI.XpButton();
            ((System.ComponentModel.ISupportInitialize)(this.photo)).BeginInit();
            this.SuspendLayout();
            // 
            // zona
            // 
            this.zona.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.zona.Location = new System.Drawing.Point(2, 2);
            this.zona.Name = "zona";
            this.zona.Size = new System.Drawing.Size(94, 24);
            this.zona.TabIndex = 43;
            this.zona.Text = "Zona";
            // 
            // tippunct
            // 
            this.tippunct.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.tippunct.Location = new System.Drawing.Point(408, 2);
            this.tippunct.Name = "tippunct";
            this.tippunct.Size = new System.Drawing.Size(116, 24);
            this.tippunct.TabIndex = 44;
            this.tippunct.Text = "Tip";
            // 
            // types
            // 
            this.types.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
            this.types.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.types.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.types.ForeColor = System.Drawing.Color.Black;
            this.types.Location = new System.Drawing.Point(530, 2);
            this.types.Name = "types";
            this.types.Size = new System.Drawing.Size(148, 21);
            this.types.TabIndex = 2;
            this.types.SelectedIndexChanged += new System.EventHandler(this.types_SelectedIndexChanged);
            // 
            // harta
            // 
            this.harta.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.harta.Location = new System.Drawing.Point(410, 64);
            this.harta.Name = "harta";
            this.harta.Size = new System.Drawing.Size(118, 24);
            this.harta.TabIndex = 45;
            this.harta.Text = "Harta";
            // 
            // maps
            // 
            this.maps.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
            this.maps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.maps.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.maps.ForeColor = System.Drawing.Color.Black;
            this.maps.Location = new System.Drawing.Point(530, 66);
            this.maps.Name = "maps";
            this.maps.Size = new System.Drawing.Size(148, 21);
            this.maps.TabIndex = 2;
            // 
            // xpButton1
            // 
            this.xpButton1.Location = new System.Drawing.Point(570, 88);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(107, 23);
            this.xpButton1.TabIndex = 4;
            this.xpButton1.Text = "Found";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // geof
            // 
            this.geof.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
            this.geof.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader13,
            this.columnHeader23});
            this.geof.ForeColor = System.Drawing.Color.Black;
            this.geof.FullRowSelect = true;
            this.geof.GridLines = true;
            this.geof.HideSelection = false;
            this.geof.Location = new System.Drawing.Point(102, 2);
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
            this.photo.Location = new System.Drawing.Point(588, 24);
            this.photo.Name = "photo";
            this.photo.Size = new System.Drawing.Size(40, 40);
            this.photo.TabIndex = 42;
            this.photo.TabStop = false;
            // 
            // listView1
            // 
            this.listView1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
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
            this.listView1.Size = new System.Drawing.Size(677, 396);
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
            // xpButton2
            // 
            this.xpButton2.Location = new System.Drawing.Point(322, 510);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(107, 23);
            this.xpButton2.TabIndex = 4;
            this.xpButton2.Text = "ADD";
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
            // 
            // xpButton3
            // 
            this.xpButton3.Location = new System.Drawing.Point(570, 510);
            this.xpButton3.Name = "xpButton3";
            this.xpButton3.Size = new System.Drawing.Size(107, 23);
            this.xpButton3.TabIndex = 4;
            this.xpButton3.Text = "Close";
            this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
            // 
            // advanced_progsgroup_centrale
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(680, 533);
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
            this.Name = "advanced_progsgroup_centrale";
            this.Text = "advanced_pointsgroup";
            ((System.ComponentModel.ISupportInitialize)(this.photo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
		/// <summary>
		/// Replaces every text equal to oldt with newt on ctrl and on all its descendants,
		/// including ListView column headers and MenuStrip items, by recursing once per child
		/// control.
		/// </summary>
		public void ProcessControls(Control ctrl, string oldt, string newt)
		{
			if(ctrl.Text == oldt)
			{
				ctrl.Text = newt;
			}
			foreach (Control t in ctrl.Controls)
			{
				if(t.Text == oldt)
				{
					t.Text = newt;
				}
				// Detection goes by the lowercased full type name, so any control whose type name
				// contains this word is cast to MenuStrip.
				if(t.GetType().ToString().ToLower().IndexOf("menustrip")>-1)
				{
					SetToolStripItems(((MenuStrip)t).Items, oldt, newt);
				}
				if(t.GetType().ToString().ToLower().IndexOf("listview")>-1)
				{
					ListView.ColumnHeaderCollection hc = ((ListView)t).Columns;
					foreach(ColumnHeader tempColumnHeader in hc)
					{
						if(tempColumnHeader.Text == oldt)
						{
							tempColumnHeader.Text = newt;
						}
					}
				}
				ProcessControls(t, oldt, newt);
			}
		}
		/// <summary>
		/// Walks a menu item collection depth first and skips entries that are not
		/// ToolStripMenuItem, such as separators. An exception is shown in a message box and ends
		/// the walk of that collection.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
		{
			try
			{
				foreach (object Item in dropDownItems)
				{
					ToolStripMenuItem item = Item as ToolStripMenuItem;
					//Nothing to do with Separator...
					if (item != null)
					{
						if(item.Text == oldt)
						{
							item.Text = newt;
						}
						if (item.HasDropDownItems)
						{
							//Items with children so go recursive...
							SetToolStripItems(item.DropDownItems, oldt, newt);
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// With tip 0 it reads the current language at startup. Any other tip switches the captions
		/// from oldL to newL. limbaje.txt maps "index&lt;TAB&gt;name", and meniu.txt is tab
		/// separated with one column per language, starting at column 3.
		/// </summary>
		internal void setlanguage(int tip, string oldL, string newL)
		{
			if(tip == 0)// initial ii 0
			{
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt"))// <---citesc de aici limba curenta
				{
					StreamReader f = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt");
					string temp1;
					while((temp1 = f.ReadLine()) != null)
					{
						// "Limbaj:" is 7 characters, so at least two more are required. For
						// "Limbaj: english", Substring(7) gives " english", which is trimmed to
						// "english".
						if(temp1.IndexOf("Limbaj:") == 0 && temp1.Length>8)
						{
							this.limbaj = temp1.Substring(7).Trim().Trim('\t');
							if(this.limbaj != "romana")
							{
								if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))// <--- iau index-ul limbii
								{
									StreamReader f1 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
									string temp2;
									string[] parts = null;
									while((temp2 = f1.ReadLine()) != null)
									{
										parts = temp2.Split('\t');
										if(parts.Length>1 && parts[1] == this.limbaj)
										{
											// The first match wins. A non-numeric index column
											// makes int.Parse throw.
											index_limbaj = int.Parse(parts[0]);
											break;
										}
									}
									f1.Close();
								}
								if(index_limbaj>0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))// <--- traduc controalele
								{
									StreamReader f1 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
									string temp2;
									string[] parts = null;
									while((temp2 = f1.ReadLine()) != null)
									{
										parts = temp2.Split('\t');
										// In meniu.txt, column 3 holds the Romanian text and
										// column 3+index holds the translation. A line with fewer
										// columns is skipped.
										if(parts.Length>3+index_limbaj)
											ProcessControls(this, parts[3], parts[3+index_limbaj]);
									}
									f1.Close();
								}
							}
						}
					}
					f.Close();
				}
			}
			else
			{
				// Both indices come from limbaje.txt. If oldin is 1 and newin is 2, every caption
				// equal to column 4 of a meniu.txt line becomes column 5 of that line. If either
				// language is missing, nothing changes.
				if(oldL!=newL)
				{
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))// <--- iau indexul pentru vechea si noua limba
					{
						StreamReader f1 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
						string temp2;
						string[] parts = null;
						int oldin=-1, newin=-1;
						while((temp2 = f1.ReadLine()) != null)
						{
							parts = temp2.Split('\t');
							if(parts.Length>1 && parts[1] == oldL)
							{
								oldin = int.Parse(parts[0]);
							}
							else
								if(parts.Length>1 && parts[1] == newL)
								{
									newin = int.Parse(parts[0]);
								}
						}
						f1.Close();
						if(oldin>=0 && newin>=0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))// <--- traduc controalele
						{
							StreamReader f2 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
							string temp3;
							string[] parts1 = null;
							while((temp3 = f2.ReadLine()) != null)
							{
								parts1 = temp3.Split('\t');
								// Lines that lack the higher of the two columns are skipped, so
								// both indexes stay in range.
								if(parts1.Length>Math.Max(oldin,newin)+3)
									ProcessControls(this, parts1[oldin+3], parts1[newin+3]);
							}
							f2.Close();
						}
					}
				}
			}
		}

		private void xpButton3_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Looks up the chosen type in column 0 of image/puncte_definite_centrale.txt. It then
		/// loads image/GIF/&lt;column 1&gt;.gif, stretched to 40x40, and stops at the first match.
		/// If no line matches, the previous image stays.
		/// </summary>
		private void types_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(types.Text.Length>0)
			{
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite_centrale.txt"))
				{
					StreamReader f = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite_centrale.txt");
					string temp;
					string[] parts =null;
					while((temp =f.ReadLine())!=null)
					{
						parts = temp.Split('\t');
						if(parts[0] == types.Text)
						{
							photo.Image = System.Drawing.Image.FromFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"GIF"+Path.DirectorySeparatorChar+parts[1]+".gif");
							photo.Size = new Size(40,40);
							photo.SizeMode = PictureBoxSizeMode.StretchImage;
							break;
						}
					}
					f.Close();
				}
			}
		}
		/// <summary>
		/// Reads the first line of geofencing_centrale/&lt;map&gt;/&lt;name&gt;.txt. After its last
		/// ';' that line holds "x,y,zoom". The method builds a window of ±300 around (x, y), scaled
		/// by 256/2^((zoom-100)/2). The point is converted with xy_from_latlon and counts as inside
		/// only if it falls within the window and the matching pixel of the .tif is pure black.
		/// </summary>
		internal bool p_ingeof(double lati, double longi, string harta, string numegeof)
		{
			bool ok = false;
			Bitmap map_geof=null;
			StreamReader f = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing_centrale"+
				Path.DirectorySeparatorChar+harta+Path.DirectorySeparatorChar+numegeof+
				".txt");
			string temp = f.ReadLine();
			f.Close();
			string[] dx = temp.Substring(temp.LastIndexOf(";")+1).Split(',');
			// With zoom 100 the factor is 256/2^0 = 256, so a centre x of 1000 gives xmin =
			// 700*256 = 179200 and xmax = 1300*256 = 332800.
			Double xmin = (double.Parse(dx[0])-300) * (256/(Math.Pow(2,(double)(decimal.Parse(dx[2])-100)/2))); 
			Double xmax =(double.Parse(dx[0])+300) * (256/(Math.Pow(2,(double)(decimal.Parse(dx[2])-100)/2))); 
			Double ymin = (double.Parse(dx[1])-300)*(256/(Math.Pow(2,(double)(decimal.Parse(dx[2])-100)/2))); 
			Double ymax = (double.Parse(dx[1])+300)*(256/(Math.Pow(2,(double)(decimal.Parse(dx[2])-100)/2))); 
			double[] coord = parinte.parinte.xy_from_latlon(harta, lati, longi);
			// The window is half open, and points outside it return false without opening the
			// .tif.
			if(coord[0]>=xmin && coord[0]<xmax && coord[1]>=ymin && coord[1]<ymax)
			{
				map_geof = new Bitmap(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing_centrale"+Path.DirectorySeparatorChar+harta+Path.DirectorySeparatorChar+numegeof+".tif");
				// The window is mapped onto 1200 pixels, so a point inside it gives indices 0 to
				// 1199 on each axis, and the bitmap must be at least that large.
				if(map_geof.GetPixel((int)Math.Floor((coord[0]-xmin)*1200/(xmax-xmin)), (int)Math.Floor((coord[1]-ymin)*1200/(ymax-ymin))).R==0
					&& map_geof.GetPixel((int)Math.Floor((coord[0]-xmin)*1200/(xmax-xmin)), (int)Math.Floor((coord[1]-ymin)*1200/(ymax-ymin))).G==0
					&& map_geof.GetPixel((int)Math.Floor((coord[0]-xmin)*1200/(xmax-xmin)), (int)Math.Floor((coord[1]-ymin)*1200/(ymax-ymin))).B==0)
				{
					ok = true;
				}
				map_geof.Dispose();
				map_geof = null;
			}
			
			return ok;
		}

		private void xpButton1_Click(object sender, System.EventArgs e)
		{	
			// The list is cleared first, so a failed validation leaves it empty.
			listView1.Items.Clear();
			if(zona.Checked && this.geof.SelectedItems.Count == 0)
			{
				MessageBox.Show("Ati ales filtru dupa zona dar nu ati selectat nicio zona!");
			}
			else
				if(zona.Checked && this.geof.SelectedItems.Count == 0)
			{
				MessageBox.Show("Ati ales filtru dupa zona dar nu ati selectat zona!");
			}
			else
				if(tippunct.Checked && types.SelectedIndex<0)
			{
				MessageBox.Show("Ati ales filtru dupa tip punct dar nu ati selectat tipul!");
			}
			else
				if(harta.Checked && maps.SelectedIndex<0)
			{
				MessageBox.Show("Ati ales filtru dupa harta dar nu ati selectat harta!");
			}
			else
			{
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti_centrali.txt"))
				{
					StreamReader f = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti_centrali.txt");
					string temp;
					string[] parts;
					int ok;
					while((temp = f.ReadLine())!=null)
					{
						parts = temp.Split('\t');
						// Records with fewer than 21 fields are ignored. Fields 9 and 10 are read
						// as latitude and longitude for the zone test, which runs last because it
						// opens files.
						if(parts.Length>20)
						{
							ok = 1;
							if(ok==1 && tippunct.Checked && types.Text!=parts[8])
								ok=0;
							if(ok==1 && harta.Checked && maps.Text!=parts[1])
								ok=0;
							if(ok==1 && zona.Checked && !this.p_ingeof(double.Parse(parts[9]), double.Parse(parts[10]), this.geof.SelectedItems[0].SubItems[0].Text, this.geof.SelectedItems[0].SubItems[1].Text))
							{
								ok=0;
							}
							if(ok==1)
							{
								listView1.Items.Add(new ListViewItem(new string[]{parts[0], parts[1], parts[2], parts[3], parts[4], parts[5], parts[6], parts[7], parts[8], parts[9], parts[10], parts[11], parts[12], parts[13], parts[14], parts[15], parts[16], parts[17], parts[18], parts[19], parts[20]}));
							}
						}
					}
					f.Close();
				}
				else
				{
					// Without the records file the dialog closes itself.
					MessageBox.Show("The clienti_centrali.txt file was moved, removed or renamed unauthorised!");
					this.Close();
				}
			}
			
		}

		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			// Each row is checked against def_progs as it grows, so two rows in listView1 with the
			// same name and map add only one entry.
			for(int i=0;i<listView1.Items.Count;i++)
			{
				bool ok=true;
				for(int j=0;j<parinte.def_progs.Items.Count;j++)
				{
					// A row counts as a duplicate when both name and map match an existing
					// program. Nine columns are copied to the parent list, lat/lon (9, 10) in
					// the place of X/Y.
					if(listView1.Items[i].SubItems[0].Text == parinte.def_progs.Items[j].SubItems[0].Text && listView1.Items[i].SubItems[1].Text == parinte.def_progs.Items[j].SubItems[1].Text)
					{
						ok = false;
						break;
					}
				}
				if(ok)
				{
					parinte.def_progs.Items.Add(new ListViewItem(new string[]{listView1.Items[i].SubItems[0].Text, listView1.Items[i].SubItems[1].Text, listView1.Items[i].SubItems[2].Text, listView1.Items[i].SubItems[9].Text, listView1.Items[i].SubItems[10].Text, listView1.Items[i].SubItems[5].Text, listView1.Items[i].SubItems[6].Text, listView1.Items[i].SubItems[7].Text, listView1.Items[i].SubItems[8].Text}));
				}
			}
		}
	}
}
