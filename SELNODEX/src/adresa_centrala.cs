/*
 * A dialog for building one address string from a locality, street, number, details and postal
 * code. Choosing a locality downloads that locality's street and postal-code records from
 * `server`. The records are parsed into a hidden list (`allstreet`) and a combo of street names.
 * Searching narrows the street names, and choosing a street lists its number ranges with their
 * codes. Save joins the five fields with '~' and writes the result to the parent form selected by
 * `cineeparinte` and to the form title. At startup, and on request, the visible texts are
 * translated through tab-separated tables in the `config` folder.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SELNODEX {
	/// <summary>
	/// Summary description for adresa_centrala.
	/// </summary>
	public class adresa_centrala : System.Windows.Forms.Form {
		/// <summary>
		/// Changing the selection here starts the download and rebuilds every street list below.
		/// </summary>
		internal Joaqs.UI.XpComboBox localitati;
		internal Joaqs.UI.XpComboBox strazi;
		internal Joaqs.UI.InputTextBox numar;
		internal Joaqs.UI.InputTextBox detalii;
		internal Joaqs.UI.InputTextBox codpostal;
		private Joaqs.UI.InputTextBox inputTextBox1;
		private Joaqs.UI.InputTextBox inputTextBox2;
		private Joaqs.UI.InputTextBox inputTextBox3;
		private Joaqs.UI.InputTextBox inputTextBox4;
		private Joaqs.UI.InputTextBox inputTextBox5;
		private Joaqs.UI.XpButton xpButton3;
		private Joaqs.UI.XpButton save;
		private Joaqs.UI.InputTextBox inputTextBox6;
		private Joaqs.UI.InputTextBox inputTextBox7;
		internal Joaqs.UI.InputTextBox streetstring;
		private Joaqs.UI.XpButton xpsearch;
		/// <summary>
		/// Holds the street names from `strazi` that contain the search text.
		/// </summary>
		internal System.Windows.Forms.ListView streetlist;
		private Joaqs.UI.XpButton getstrada;
		private Joaqs.UI.InputTextBox inputTextBox9;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		/// <summary>
		/// Rows of house numbers for one street; column 1 holds the postal code that `getcod`
		/// copies.
		/// </summary>
		internal System.Windows.Forms.ListView codlist;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private Joaqs.UI.XpButton getcod;
		/// <summary>
		/// Hidden list of every downloaded record as full street text plus code; both street
		/// filters read from this list, not from the server.
		/// </summary>
		internal System.Windows.Forms.ListView allstreet;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private Joaqs.UI.InputTextBox inputTextBox8;
		internal Joaqs.UI.InputTextBox judet;
		/// <summary>
		/// Hidden box used only to read the downloaded file back as text.
		/// </summary>
		private System.Windows.Forms.RichTextBox container;
		private System.Windows.Forms.ColumnHeader columnHeader5;

		/// <summary>
		/// Language name read at startup; "romana" skips the translation pass.
		/// </summary>
		internal string limbaj="romana";
		/// <summary>
		/// Numeric id of `limbaj` from limbaje.txt; it stays 0 when the name is not found, and 0
		/// also skips translation.
		/// </summary>
		internal int index_limbaj=0;
		/// <summary>
		/// Host part of the lookup URL; the lookup request cannot succeed while this is empty.
		/// </summary>
		internal string server="";
		/// <summary>
		/// "1" or "2" picks which parent receives the saved address; any other value updates only
		/// the title.
		/// </summary>
		internal string cineeparinte="";
		private System.Windows.Forms.Label label1;

		private geofpunctecentrale parinte1=null;
		private Edit_puncte_centrale parinte2=null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public adresa_centrala(geofpunctecentrale parinte1, Edit_puncte_centrale parinte2) {
			InitializeComponent();
		    // Translation runs after InitializeComponent because it only rewrites texts that
		    // already exist.
		    setlanguage(0,"","");
			this.parinte1=parinte1;
			this.parinte2=parinte2;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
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
		private void InitializeComponent() {
			this.localitati = new Joaqs.UI.XpComboBox();
			this.strazi = new Joaqs.UI.XpComboBox();
			this.numar = new Joaqs.UI.InputTextBox();
			this.detalii = new Joaqs.UI.InputTextBox();
			this.codpostal = new Joaqs.UI.InputTextBox();
			this.inputTextBox1 = new Joaqs.UI.InputTextBox();
			this.inputTextBox2 = new Joaqs.UI.InputTextBox();
			this.inputTextBox3 = new Joaqs.UI.InputTextBox();
			this.inputTextBox4 = new Joaqs.UI.InputTextBox();
			this.inputTextBox5 = new Joaqs.UI.InputTextBox();
			this.save = new Joaqs.UI.XpButton();
			this.xpButton3 = new Joaqs.UI.XpButton();
			this.inputTextBox6 = new Joaqs.UI.InputTextBox();
			this.inputTextBox7 = new Joaqs.UI.InputTextBox();
			this.streetstring = new Joaqs.UI.InputTextBox();
			this.xpsearch = new Joaqs.UI.XpButton();
			this.streetlist = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.getstrada = new Joaqs.UI.XpButton();
			this.inputTextBox9 = new Joaqs.UI.InputTextBox();
			this.codlist = new System.Windows.Forms.ListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.getcod = new Joaqs.UI.XpButton();
			this.allstreet = new System.Windows.Forms.ListView();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.inputTextBox8 = new Joaqs.UI.InputTextBox();
			this.judet = new Joaqs.UI.InputTextBox();
			this.container = new System.Windows.Forms.RichTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// localitati
			// 
			this.localitati.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.localitati.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.localitati.Location = new System.Drawing.Point(80, 26);
			this.localitati.Name = "localitati";
			this.localitati.Size = new System.Drawing.Size(206, 21);
			this.localitati.TabIndex = 0;
			this.localitati.SelectedIndexChanged += new System.EventHandler(this.localitati_SelectedIndexChanged);
			// 
			// strazi
			// 
			this.strazi.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.strazi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.strazi.Location = new System.Drawing.Point(80, 52);
			this.strazi.Name = "strazi";
			this.strazi.Size = new System.Drawing.Size(206, 21);
			this.strazi.TabIndex = 0;
			this.strazi.SelectedIndexChanged += new System.EventHandler(this.strazi_SelectedIndexChanged);
			// 
			// numar
			// 
			this.numar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.numar.Location = new System.Drawing.Point(80, 78);
			this.numar.Name = "numar";
			this.numar.Size = new System.Drawing.Size(206, 20);
			this.numar.TabIndex = 1;
			// 
			// detalii
			// 
			this.detalii.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.detalii.Location = new System.Drawing.Point(80, 104);
			this.detalii.Name = "detalii";
			this.detalii.Size = new System.Drawing.Size(206, 20);
			this.detalii.TabIndex = 1;
			// 
			// codpostal
			// 
			this.codpostal.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.codpostal.Location = new System.Drawing.Point(80, 130);
			this.codpostal.Name = "codpostal";
			this.codpostal.Size = new System.Drawing.Size(206, 20);
			this.codpostal.TabIndex = 1;
			// 
			// inputTextBox1
			// 
			this.inputTextBox1.Location = new System.Drawing.Point(2, 26);
			this.inputTextBox1.Name = "inputTextBox1";
			this.inputTextBox1.ReadOnly = true;
			this.inputTextBox1.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox1.TabIndex = 2;
			this.inputTextBox1.Text = "Localitate";
			// 
			// inputTextBox2
			// 
			this.inputTextBox2.Location = new System.Drawing.Point(2, 52);
			this.inputTextBox2.Name = "inputTextBox2";
			this.inputTextBox2.ReadOnly = true;
			this.inputTextBox2.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox2.TabIndex = 2;
			this.inputTextBox2.Text = "Strada";
			// 
			// inputTextBox3
			// 
			this.inputTextBox3.Location = new System.Drawing.Point(2, 78);
			this.inputTextBox3.Name = "inputTextBox3";
			this.inputTextBox3.ReadOnly = true;
			this.inputTextBox3.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox3.TabIndex = 2;
			this.inputTextBox3.Text = "Numar";
			// 
			// inputTextBox4
			// 
			this.inputTextBox4.Location = new System.Drawing.Point(2, 104);
			this.inputTextBox4.Name = "inputTextBox4";
			this.inputTextBox4.ReadOnly = true;
			this.inputTextBox4.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox4.TabIndex = 2;
			this.inputTextBox4.Text = "Detalii";
			// 
			// inputTextBox5
			// 
			this.inputTextBox5.Location = new System.Drawing.Point(2, 130);
			this.inputTextBox5.Name = "inputTextBox5";
			this.inputTextBox5.ReadOnly = true;
			this.inputTextBox5.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox5.TabIndex = 2;
			this.inputTextBox5.Text = "Cod Postal";
			// 
			// save
			// 
			this.save.Location = new System.Drawing.Point(72, 160);
			this.save.Name = "save";
			this.save.Size = new System.Drawing.Size(79, 22);
			this.save.TabIndex = 4;
			this.save.Text = "Save";
			this.save.Click += new System.EventHandler(this.save_Click);
			// 
			// xpButton3
			// 
			this.xpButton3.Location = new System.Drawing.Point(152, 160);
			this.xpButton3.Name = "xpButton3";
			this.xpButton3.Size = new System.Drawing.Size(79, 22);
			this.xpButton3.TabIndex = 4;
			this.xpButton3.Text = "Cancel";
			this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
			// 
			// inputTextBox6
			// 
			this.inputTextBox6.Location = new System.Drawing.Point(292, 0);
			this.inputTextBox6.Name = "inputTextBox6";
			this.inputTextBox6.ReadOnly = true;
			this.inputTextBox6.Size = new System.Drawing.Size(286, 20);
			this.inputTextBox6.TabIndex = 2;
			this.inputTextBox6.Text = "Search";
			this.inputTextBox6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// inputTextBox7
			// 
			this.inputTextBox7.Location = new System.Drawing.Point(292, 22);
			this.inputTextBox7.Name = "inputTextBox7";
			this.inputTextBox7.ReadOnly = true;
			this.inputTextBox7.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox7.TabIndex = 2;
			this.inputTextBox7.Text = "Strada";
			// 
			// streetstring
			// 
			this.streetstring.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.streetstring.Location = new System.Drawing.Point(370, 22);
			this.streetstring.Name = "streetstring";
			this.streetstring.Size = new System.Drawing.Size(208, 20);
			this.streetstring.TabIndex = 1;
			// 
			// xpsearch
			// 
			this.xpsearch.Location = new System.Drawing.Point(580, 22);
			this.xpsearch.Name = "xpsearch";
			this.xpsearch.Size = new System.Drawing.Size(74, 22);
			this.xpsearch.TabIndex = 3;
			this.xpsearch.Text = "Search";
			this.xpsearch.Click += new System.EventHandler(this.xpsearch_Click);
			// 
			// streetlist
			// 
			this.streetlist.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.streetlist.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.columnHeader1});
			this.streetlist.FullRowSelect = true;
			this.streetlist.GridLines = true;
			this.streetlist.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.streetlist.Location = new System.Drawing.Point(292, 46);
			this.streetlist.Name = "streetlist";
			this.streetlist.Size = new System.Drawing.Size(286, 100);
			this.streetlist.TabIndex = 5;
			this.streetlist.UseCompatibleStateImageBehavior = false;
			this.streetlist.View = System.Windows.Forms.View.Details;
			this.streetlist.SelectedIndexChanged += new System.EventHandler(this.streetlist_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Width = 260;
			// 
			// getstrada
			// 
			this.getstrada.Location = new System.Drawing.Point(580, 46);
			this.getstrada.Name = "getstrada";
			this.getstrada.Size = new System.Drawing.Size(74, 22);
			this.getstrada.TabIndex = 3;
			this.getstrada.Text = "Get";
			this.getstrada.Click += new System.EventHandler(this.getstrada_Click);
			// 
			// inputTextBox9
			// 
			this.inputTextBox9.Location = new System.Drawing.Point(292, 150);
			this.inputTextBox9.Name = "inputTextBox9";
			this.inputTextBox9.ReadOnly = true;
			this.inputTextBox9.Size = new System.Drawing.Size(146, 20);
			this.inputTextBox9.TabIndex = 2;
			this.inputTextBox9.Text = "Coduri postale";
			// 
			// codlist
			// 
			this.codlist.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.codlist.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.columnHeader2,
																					  this.columnHeader3});
			this.codlist.FullRowSelect = true;
			this.codlist.GridLines = true;
			this.codlist.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.codlist.Location = new System.Drawing.Point(292, 172);
			this.codlist.Name = "codlist";
			this.codlist.Size = new System.Drawing.Size(286, 104);
			this.codlist.TabIndex = 5;
			this.codlist.UseCompatibleStateImageBehavior = false;
			this.codlist.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Numere";
			this.columnHeader2.Width = 199;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "cod postal";
			this.columnHeader3.Width = 61;
			// 
			// getcod
			// 
			this.getcod.Location = new System.Drawing.Point(580, 190);
			this.getcod.Name = "getcod";
			this.getcod.Size = new System.Drawing.Size(74, 22);
			this.getcod.TabIndex = 3;
			this.getcod.Text = "Get";
			this.getcod.Click += new System.EventHandler(this.getcod_Click);
			// 
			// allstreet
			// 
			this.allstreet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader4,
																						this.columnHeader5});
			this.allstreet.FullRowSelect = true;
			this.allstreet.GridLines = true;
			this.allstreet.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.allstreet.Location = new System.Drawing.Point(2, 182);
			this.allstreet.Name = "allstreet";
			this.allstreet.Size = new System.Drawing.Size(286, 92);
			this.allstreet.TabIndex = 5;
			this.allstreet.UseCompatibleStateImageBehavior = false;
			this.allstreet.View = System.Windows.Forms.View.Details;
			this.allstreet.Visible = false;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Strada";
			this.columnHeader4.Width = 200;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Cod";
			// 
			// inputTextBox8
			// 
			this.inputTextBox8.Location = new System.Drawing.Point(2, 0);
			this.inputTextBox8.Name = "inputTextBox8";
			this.inputTextBox8.ReadOnly = true;
			this.inputTextBox8.Size = new System.Drawing.Size(76, 20);
			this.inputTextBox8.TabIndex = 2;
			this.inputTextBox8.Text = "Judet";
			// 
			// judet
			// 
			this.judet.Location = new System.Drawing.Point(80, 0);
			this.judet.Name = "judet";
			this.judet.ReadOnly = true;
			this.judet.Size = new System.Drawing.Size(206, 20);
			this.judet.TabIndex = 2;
			// 
			// container
			// 
			this.container.Location = new System.Drawing.Point(248, 156);
			this.container.Name = "container";
			this.container.Size = new System.Drawing.Size(40, 22);
			this.container.TabIndex = 6;
			this.container.Text = "";
			this.container.Visible = false;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Yellow;
			this.label1.Location = new System.Drawing.Point(289, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(1, 276);
			this.label1.TabIndex = 7;
			// 
			// adresa_centrala
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(654, 279);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.container);
			this.Controls.Add(this.streetlist);
			this.Controls.Add(this.save);
			this.Controls.Add(this.inputTextBox1);
			this.Controls.Add(this.numar);
			this.Controls.Add(this.localitati);
			this.Controls.Add(this.strazi);
			this.Controls.Add(this.detalii);
			this.Controls.Add(this.codpostal);
			this.Controls.Add(this.inputTextBox2);
			this.Controls.Add(this.inputTextBox3);
			this.Controls.Add(this.inputTextBox4);
			this.Controls.Add(this.inputTextBox5);
			this.Controls.Add(this.xpButton3);
			this.Controls.Add(this.inputTextBox6);
			this.Controls.Add(this.inputTextBox7);
			this.Controls.Add(this.streetstring);
			this.Controls.Add(this.xpsearch);
			this.Controls.Add(this.getstrada);
			this.Controls.Add(this.inputTextBox9);
			this.Controls.Add(this.codlist);
			this.Controls.Add(this.getcod);
			this.Controls.Add(this.allstreet);
			this.Controls.Add(this.inputTextBox8);
			this.Controls.Add(this.judet);
			this.Name = "adresa_centrala";
			this.Text = "adresa";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Replaces a text only on an exact match with oldt, walking the whole control tree depth
		/// first, so a partial match is left unchanged.
		/// </summary>
		public void ProcessControls(Control ctrl,string oldt,string newt) {
			if (ctrl.Text == oldt) ctrl.Text = newt;

			foreach (Control c in ctrl.Controls) {
				if (c.Text == oldt) c.Text = newt;

				if (c.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
					SetToolStripItems(((MenuStrip)c).Items, oldt, newt);

				// Column headers are not child controls, so the recursive walk would miss them
				// without this step.
				if (c.GetType().ToString().ToLower().IndexOf("listview") >= 0)
					foreach (ColumnHeader ch in ((ListView)c).Columns) {
						if (ch.Text == oldt) ch.Text = newt;
					}

				ProcessControls(c,oldt,newt);
			}
		}

		/// <summary>
		/// Walks nested menu items; entries that are not ToolStripMenuItem, such as separators, are
		/// skipped. Any exception is shown to the user and stops the walk for this collection only.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt,string newt) {
			try {
				foreach (object item in dropDownItems) {
					ToolStripMenuItem tsmi = item as ToolStripMenuItem;
					if (tsmi != null) {
						if (tsmi.Text == oldt) tsmi.Text = newt;
						if (tsmi.HasDropDownItems)
							SetToolStripItems(tsmi.DropDownItems,oldt,newt);
					}
				}
			} catch (Exception ex) {
				MessageBox.Show(ex.Message,"SetToolStripItems",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// With tip 0, reads the current language and translates from Romanian; with any other tip,
		/// translates from language oldL to newL. All paths are relative to the current working
		/// directory.
		/// </summary>
		internal void setlanguage(int tip,string oldL,string newL) {
			if (tip==0) {
//** citirea limbii curente
				if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt")) {
					System.IO.StreamReader SR=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt");
					string line;
					while((line=SR.ReadLine())!=null) {
						// "Limbaj:" has 7 characters, so Length>8 requires at least two more. For
						// example, "Limbaj:\tenglish" gives Substring(7) = "\tenglish", and Trim
						// reduces it to "english".
						if (line.IndexOf("Limbaj:")==0 && line.Length>8) {
							limbaj=line.Substring(7).Trim().Trim('\t');
							if (limbaj!="romana") {
								if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt")) {
									System.IO.StreamReader SR1=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
									string line1;
									string[] w=null;
									while((line1=SR1.ReadLine())!=null) {
										w=line1.Split('\t');
										// limbaje.txt lines are "id<TAB>name"; the first matching
										// name wins, and a non-numeric id makes int.Parse throw.
										if (w.Length>1 && w[1]==limbaj) {
											index_limbaj=int.Parse(w[0]);
											break;
										}
									}
									SR1.Close();
								}
								if (index_limbaj>0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt")) {
									System.IO.StreamReader SR2=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt");
									string line2;
									string[] o=null;
									while((line2=SR2.ReadLine())!=null) {
										o=line2.Split('\t');
										// Each line of meniu.txt holds the Romanian text in column
										// 3 and the text for language n in column n+3. A line with
										// too few columns is skipped here.
										if (o.Length>index_limbaj+3)
											ProcessControls(this,o[3],o[index_limbaj+3]);
									}
									SR2.Close();
								}
							}
						}
					}
					SR.Close();
				}
			} else {
				// Nothing happens when both names are equal.
				if (oldL!=newL) {
					if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt")) {
						System.IO.StreamReader SR=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
						string line;
						string[] w=null;
						int old_l=-1,new_l=-1;
						while((line=SR.ReadLine())!=null) {
							w=line.Split('\t');
							// Because of the else, one line can set only one of the two ids; an id
							// that is never found stays -1 and cancels the pass.
							if (w.Length>1 && w[1]==oldL) {
								old_l=int.Parse(w[0]);
							}
							else
								if (w.Length>1 && w[1]==newL) {
									new_l=int.Parse(w[0]);
								}
						}
						SR.Close();
						if (old_l>=0 && new_l>=0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt")) {
							System.IO.StreamReader SR1=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt");
							string line1;
							string[] o=null;
							while((line1=SR1.ReadLine())!=null) {
								o=line1.Split('\t');
								// Both columns must exist. For example, old_l 0 and new_l 2 need
								// at least 6 columns, because the code reads o[3] and o[5].
								if (o.Length>Math.Max(old_l,new_l)+3)
									ProcessControls(this,o[old_l+3],o[new_l+3]);
							}
							SR1.Close();
						}
					}
				}
			}
		}

		/// <summary>
		/// Closes without writing anything to the parent.
		/// </summary>
		private void xpButton3_Click(object sender, System.EventArgs e) {
			this.Close();
		}

		/// <summary>
		/// A locality must be chosen first, because the street combo is only filled after one is
		/// loaded.
		/// </summary>
		private void xpsearch_Click(object sender, System.EventArgs e) {
			if (localitati.SelectedIndex<0) {
				MessageBox.Show("Nu ati ales localitatea");
				return;
			}

			streetlist.Items.Clear();
			// Trimmed text is written back only if something remains, so a search of only spaces
			// looks for those spaces.
			if (streetstring.Text.Trim().Length>0) streetstring.Text=streetstring.Text.Trim();
			for (int i=0;i<strazi.Items.Count;i++){
				// The match is a case-insensitive substring test; empty search text matches every
				// street.
				if (strazi.Items[i].ToString().ToLower().IndexOf(streetstring.Text.ToLower())>=0) {
					streetlist.Items.Add(new ListViewItem(new string[]{strazi.Items[i].ToString()}));
				}
			}
		}

		private void getstrada_Click(object sender, System.EventArgs e) {
			if (streetlist.SelectedIndices.Count<1) {
				MessageBox.Show("Nu ati ales nici o strada");
				return;
			}

			// Copies the highlighted search result into the street combo.
			strazi.Text=streetlist.SelectedItems[0].SubItems[0].Text;
		}

		private void localitati_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (localitati.SelectedIndex<0) {
				return;
			}

			string comanda;
			try {  
				// Builds the URL from the county and locality texts exactly as shown, then saves
				// the reply to temp/codstreet.txt before loading it.
				comanda="http://"+server+"/gps/codstreet.php?judet="+judet.Text+"&localitate="+localitati.Text;
				System.Net.WebClient webClient=new System.Net.WebClient();
				webClient.DownloadFile(comanda,System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"codstreet.txt");
				container.LoadFile(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"codstreet.txt",RichTextBoxStreamType.PlainText);
			} catch(Exception c) {
				string s=c.ToString();
				// Cuts the folder part out of the last source path in the exception text. For
				// example, " in C:\src\a.cs" has " in " at 0 and its last backslash at 10, so
				// count = 10-0-3 = 7, and Remove(4,7) leaves " in a.cs".
				int count=s.LastIndexOf("\\")-s.LastIndexOf(" in ")-3;
				if (s.LastIndexOf(" in ")>=0 && count>0)
					s=s.Remove(s.LastIndexOf(" in ")+4,count);
				MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n"+s);
				return;
			}

			// A database failure comes back as normal text containing "Errors", not as an HTTP
			// error.
			if (container.Text.IndexOf("Errors")>=0) {
				MessageBox.Show("Eroare de comunicare cu baza de date\r\n\tEroare:\r\n\r\n"+container.Text.Replace("Errors:",""));
				return;
			}

			string[] line;
			// Records are separated by "<>" and fields by '~', as "street text~postal code".
			// Trimming '\n' drops the empty records left at either end.
			line=container.Text.Replace("<>","\n").Trim('\n').Split('\n');
			allstreet.Items.Clear();
			strazi.Items.Clear();
			codlist.Items.Clear();
			numar.Text="";
			codpostal.Text="";
			detalii.Text="";
			streetlist.Items.Clear();
			// A single record means the locality has one code. That code is filled in directly,
			// and the street and lookup controls are locked.
			if (line.Length==1) {
				string[]t=line[0].Split('~');
				strazi.Items.Add(t[0]);
				allstreet.Items.Add(new ListViewItem(new string[]{t[0],t[1]}));
				strazi.SelectedIndex=0;
				strazi.Enabled=false;
				xpsearch.Enabled=false;
				getstrada.Enabled=false;
				getcod.Enabled=false;
				codpostal.Text=t[1];
			}
			else {
				// The street name is the text before "nr." or "bl.", or else the whole text. For
				// example, "Str. Mare nr. 1-15" gives "Str. Mare". Only consecutive repeats are
				// merged through `prev`, so records of one street must arrive together.
				string prev="---";
				string[]t;
				string sab="";
				for (int i=0;i<line.Length;i++){
					t=line[i].Split('~');
					allstreet.Items.Add(new ListViewItem(new string[]{t[0],t[1]}));
					if (t[0].ToLower().IndexOf("nr.")>=0) {
						sab=t[0].Substring(0,t[0].ToLower().IndexOf("nr.")).Trim();
					} 
					else 
						if (t[0].ToLower().IndexOf("bl.")>=0) {
							sab=t[0].Substring(0,t[0].ToLower().IndexOf("bl.")).Trim();
						}
						else {
							sab=t[0].Trim();
						}
					if (sab!=prev) {
						strazi.Items.Add(sab);
						prev=sab;
					}
				}
				// Re-enables the controls that the single-record case may have disabled.
				strazi.Enabled=true;
				xpsearch.Enabled=true;
				getstrada.Enabled=true;
				getcod.Enabled=true;
			}
		}

		/// <summary>
		/// Lists every stored record whose street name, derived by the same "nr."/"bl." rule,
		/// equals the selected street.
		/// </summary>
		private void strazi_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (strazi.SelectedIndex<0) return;

			codlist.Items.Clear();
			for (int k=0;k<allstreet.Items.Count;k++) {
				if (allstreet.Items[k].SubItems[0].Text.ToLower().IndexOf("nr.")>=0 && allstreet.Items[k].SubItems[0].Text.Substring(0,allstreet.Items[k].SubItems[0].Text.ToLower().IndexOf("nr.")).Trim()==strazi.Text) {
					codlist.Items.Add(new ListViewItem(new string[]{allstreet.Items[k].SubItems[0].Text,allstreet.Items[k].SubItems[1].Text}));
				}
				else 
					if (allstreet.Items[k].SubItems[0].Text.ToLower().IndexOf("bl.")>=0 && allstreet.Items[k].SubItems[0].Text.Substring(0,allstreet.Items[k].SubItems[0].Text.ToLower().IndexOf("bl.")).Trim()==strazi.Text) {
						codlist.Items.Add(new ListViewItem(new string[]{allstreet.Items[k].SubItems[0].Text,allstreet.Items[k].SubItems[1].Text}));
					}
					else 
						if (allstreet.Items[k].SubItems[0].Text.Trim()==strazi.Text) {
							codlist.Items.Add(new ListViewItem(new string[]{allstreet.Items[k].SubItems[0].Text,allstreet.Items[k].SubItems[1].Text}));
						}
			}
		}

		/// <summary>
		/// Same filter as for the combo, but keyed by the chosen search result; those results come
		/// from `strazi`, so the names match the derived ones.
		/// </summary>
		private void streetlist_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (streetlist.SelectedIndices.Count<1) return;

			codlist.Items.Clear();
			for (int k=0;k<allstreet.Items.Count;k++) {
				if (allstreet.Items[k].SubItems[0].Text.ToLower().IndexOf("nr.")>=0 && allstreet.Items[k].SubItems[0].Text.Substring(0,allstreet.Items[k].SubItems[0].Text.ToLower().IndexOf("nr.")).Trim()==streetlist.SelectedItems[0].SubItems[0].Text) {
					codlist.Items.Add(new ListViewItem(new string[]{allstreet.Items[k].SubItems[0].Text,allstreet.Items[k].SubItems[1].Text}));
				}
				else 
					if (allstreet.Items[k].SubItems[0].Text.ToLower().IndexOf("bl.")>=0 && allstreet.Items[k].SubItems[0].Text.Substring(0,allstreet.Items[k].SubItems[0].Text.ToLower().IndexOf("bl.")).Trim()==streetlist.SelectedItems[0].SubItems[0].Text) {
						codlist.Items.Add(new ListViewItem(new string[]{allstreet.Items[k].SubItems[0].Text,allstreet.Items[k].SubItems[1].Text}));
					}
					else 
						if (allstreet.Items[k].SubItems[0].Text.Trim()==streetlist.SelectedItems[0].SubItems[0].Text) {
							codlist.Items.Add(new ListViewItem(new string[]{allstreet.Items[k].SubItems[0].Text,allstreet.Items[k].SubItems[1].Text}));
						}
			}
		}

		/// <summary>
		/// Only the postal code column is copied; the number text is not.
		/// </summary>
		private void getcod_Click(object sender, System.EventArgs e) {
			if (codlist.SelectedIndices.Count<1) {
				MessageBox.Show("Nu ati ales nici un cod postal");
				return;
			}

			codpostal.Text=codlist.SelectedItems[0].SubItems[1].Text;
		}

		/// <summary>
		/// Joins locality, street, number, details and code with '~' in that order. For example,
		/// empty details give "A~B~5~~123". The form stays open after saving.
		/// </summary>
		private void save_Click(object sender, System.EventArgs e) {

			if (cineeparinte=="1")
				parinte1.adresa.Text=localitati.Text+"~"+strazi.Text+"~"+numar.Text+"~"+detalii.Text+"~"+codpostal.Text;
			else
				if (cineeparinte=="2")
					parinte2.adresa.Text=localitati.Text+"~"+strazi.Text+"~"+numar.Text+"~"+detalii.Text+"~"+codpostal.Text;

			this.Text=localitati.Text+"~"+strazi.Text+"~"+numar.Text+"~"+detalii.Text+"~"+codpostal.Text;
		}
	} // class
} // namespace
