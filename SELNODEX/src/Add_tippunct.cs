/*
 * Lets the user define a new point type, or edit an existing one, as a name paired with an image
 * code, and keeps the parent forms' lists and the backing text files in step. The constructor
 * first relabels the controls for the configured language: setlanguage reads the config files and
 * hands each text pair to ProcessControls and SetToolStripItems, which swap every matching text.
 * The OK handler reads tipecran to choose between add and edit mode, and fostadenumire to supply
 * the old values when editing; neither field is set by this form itself. The Select button opens
 * ListaPuncte, and OK validates, updates the lists in place and rewrites the text files.
 */
namespace SELNODEX {
	public class Add_tippunct : System.Windows.Forms.Form {
		// Fields
		private Joaqs.UI.XpButton xpButton1;
		private System.Windows.Forms.Label label1;
		private Joaqs.UI.XpButton xpButton2;
		private Joaqs.UI.XpButton xpButton3;
		internal System.Windows.Forms.PictureBox imagine;
		/// <summary>
		/// Hidden label whose text is the chosen image code; the OK handler refuses to continue
		/// while it is empty, and nothing in this form writes to it.
		/// </summary>
		internal System.Windows.Forms.Label cod;
		internal Joaqs.UI.InputTextBox denumire;
		/// <summary>
		/// Language name read from setari_curente.txt; "romana" is the base language, for which no
		/// relabelling is done.
		/// </summary>
		internal string limbaj = "romana";
		/// <summary>
		/// Column number of limbaj in limbaje.txt; 0 leaves the labels untouched, and a value of n
		/// makes meniu.txt field n + 3 the replacement text.
		/// </summary>
		internal int index_limbaj = 0;
		private Tipuri_puncte parinte = null;
		/// <summary>
		/// "add" or "edit" selects the OK handler's branch; any other value makes OK just close the
		/// form once name and code are filled in.
		/// </summary>
		internal string tipecran = "";
		/// <summary>
		/// Old name and code joined by a tab, as "name\tcode"; edit mode splits it, needs both
		/// parts, and uses them to find the row to change and to skip the duplicate check on
		/// unchanged values.
		/// </summary>
		internal string fostadenumire = "";
		/// <summary>
		///Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		// Methods
		public Add_tippunct(Tipuri_puncte parinte) {
			this.InitializeComponent();
			// Must run after InitializeComponent, since it walks this form's control tree to
			// relabel it.
			this.setlanguage(0, "", "");
			this.parinte = parinte;
		}

		///<summary>
		///Clean up any resources being used.
		///</summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (this.components != null) 
					this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.imagine = new System.Windows.Forms.PictureBox();
            this.xpButton1 = new Joaqs.UI.XpButton();
            this.denumire = new Joaqs.UI.InputTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.xpButton2 = new Joaqs.UI.XpButton();
            this.xpButton3 = new Joaqs.UI.XpButton();
            this.cod = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.imagine)).BeginInit();
            this.SuspendLayout();
            // 
            // imagine
            // 
            this.imagine.BackColor = System.Drawing.Color.White;
            this.imagine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.imagine.Location = new System.Drawing.Point(99, 0);
            this.imagine.Name = "imagine";
            this.imagine.Size = new System.Drawing.Size(228, 200);
            this.imagine.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imagine.TabIndex = 0;
            this.imagine.TabStop = false;
            // 
            // xpButton1
            // 
            this.xpButton1.Location = new System.Drawing.Point(2, 6);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(91, 24);
            this.xpButton1.TabIndex = 1;
            this.xpButton1.Text = "Select";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // denumire
            // 
            this.denumire.AllowPaste = true;
            this.denumire.BackColor = System.Drawing.Color.PapayaWhip;
            this.denumire.Location = new System.Drawing.Point(99, 202);
            this.denumire.Name = "denumire";
            this.denumire.Size = new System.Drawing.Size(228, 20);
            this.denumire.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 204);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 16);
            this.label1.TabIndex = 3;
            this.label1.Text = "Name";
            // 
            // xpButton2
            // 
            this.xpButton2.Location = new System.Drawing.Point(79, 226);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(86, 24);
            this.xpButton2.TabIndex = 1;
            this.xpButton2.Text = "OK";
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
            // 
            // xpButton3
            // 
            this.xpButton3.Location = new System.Drawing.Point(167, 226);
            this.xpButton3.Name = "xpButton3";
            this.xpButton3.Size = new System.Drawing.Size(86, 24);
            this.xpButton3.TabIndex = 1;
            this.xpButton3.Text = "Cancel";
            this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
            // 
            // cod
            // 
            this.cod.Location = new System.Drawing.Point(214, 36);
            this.cod.Name = "cod";
            this.cod.Size = new System.Drawing.Size(66, 16);
            this.cod.TabIndex = 4;
            this.cod.Visible = false;
            // 
            // Add_tippunct
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(332, 253);
            this.Controls.Add(this.imagine);
            this.Controls.Add(this.denumire);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.xpButton1);
            this.Controls.Add(this.xpButton2);
            this.Controls.Add(this.xpButton3);
            this.Controls.Add(this.cod);
            this.Name = "Add_tippunct";
            this.Text = "Add point type";
            ((System.ComponentModel.ISupportInitialize)(this.imagine)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		/// <summary>
		/// Walks ctrl and all its descendants depth-first, replacing any Text equal to oldt with
		/// newt; menu strips and list view column headers are handled separately because their
		/// items are not child controls. Matching is exact and case-sensitive, so text with extra
		/// spaces is left alone.
		/// </summary>
		public void ProcessControls(System.Windows.Forms.Control ctrl, string oldt, string newt) {
			if (ctrl.Text == oldt)
				ctrl.Text = newt;
			foreach (System.Windows.Forms.Control control in ctrl.Controls) {
				if (control.Text == oldt) 
					control.Text = newt;
				if (control.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
					this.SetToolStripItems(((System.Windows.Forms.MenuStrip) control).Items, oldt, newt);
				if (control.GetType().ToString().ToLower().IndexOf("listview") >= 0)
					foreach (System.Windows.Forms.ColumnHeader header in ((System.Windows.Forms.ListView) control).Columns) {
						if (header.Text == oldt)
							header.Text = newt;
					}
				this.ProcessControls(control, oldt, newt);
			}
		}

		/// <summary>
		/// Renames matching menu items at every depth of drop-down nesting; items that are not
		/// ToolStripMenuItem, such as separators, are skipped along with any children. Any
		/// exception ends the walk and is shown in a message box instead of propagating.
		/// </summary>
		private void SetToolStripItems(System.Windows.Forms.ToolStripItemCollection dropDownItems, string oldt, string newt) {
			try {
				System.Windows.Forms.ToolStripMenuItem item;
				foreach (object obj2 in dropDownItems) {
					item = obj2 as System.Windows.Forms.ToolStripMenuItem;
					if (item != null) {
						if (item.Text == oldt)
							item.Text = newt;
						if (item.HasDropDownItems)
							this.SetToolStripItems(item.DropDownItems, oldt, newt);
					}
				}
			} catch (System.Exception exception) {
				System.Windows.Forms.MessageBox.Show(exception.Message, "SetToolStripItems", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// With tip 0, relabels from the base language to the one saved in the settings file; with
		/// any other tip, relabels from language oldL to newL. meniu.txt rows are tab-separated,
		/// with the base text in field 3 and the text for language index n in field n + 3.
		/// </summary>
		internal void setlanguage(int tip, string oldL, string newL) {
			string str;
			string[] strArray;
			if (tip == 0) {
				if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar.ToString() + "config" + System.IO.Path.DirectorySeparatorChar.ToString() + "setari_curente.txt")) {
					System.IO.StreamReader textReader = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar.ToString() + "config" + System.IO.Path.DirectorySeparatorChar.ToString() + "setari_curente.txt");
					string str2 = null;
					while ((str2 = textReader.ReadLine()) != null) {
						// Needs more than eight characters so at least two characters follow the
						// "Limbaj:" prefix; e.g. "Limbaj: english" gives Substring(7) = "
						// english", trimmed to "english".
						if ((str2.IndexOf("Limbaj:") == 0) && (str2.Length > 8)) {
							this.limbaj = str2.Substring(7).Trim().Trim(new char[] { '\t' });
							if (this.limbaj != "romana") {
								if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar.ToString() + "config" + System.IO.Path.DirectorySeparatorChar.ToString() + "limbaje.txt")) {
									System.IO.StreamReader reader2 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar.ToString() + "config" + System.IO.Path.DirectorySeparatorChar.ToString() + "limbaje.txt");
									str = null;
									strArray = null;
									while ((str = reader2.ReadLine()) != null) {
										strArray = str.Split(new char[] { '\t' });
										// limbaje.txt rows are "index\tname" and the first row
										// whose name matches wins, e.g. "2\tenglish" sets
										// index_limbaj to 2. A non-numeric index makes int.Parse
										// throw.
										if ((strArray.Length > 1) && (strArray[1] == this.limbaj)) {
											this.index_limbaj = int.Parse(strArray[0]);
											break;
										}
									}
									reader2.Close();
								}
								// If no row matched, index_limbaj keeps its previous value, 0 on a
								// new form, and no relabelling happens.
								if ((this.index_limbaj > 0) && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar.ToString() + "config" + System.IO.Path.DirectorySeparatorChar.ToString() + "meniu.txt")) {
									System.IO.StreamReader reader3 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar.ToString() + "config" + System.IO.Path.DirectorySeparatorChar.ToString() + "meniu.txt");
									str = null;
									strArray = null;
									while ((str = reader3.ReadLine()) != null) {
										strArray = str.Split(new char[] { '\t' });
										// Each meniu.txt line needs at least index_limbaj + 4
										// tab-separated fields, or it is skipped.
										if (strArray.Length>this.index_limbaj+3)
											this.ProcessControls(this, strArray[3], strArray[this.index_limbaj + 3]);
									}
									reader3.Close();
								}
							}
						}
					}
					textReader.Close();
				}
			} else if ((oldL != newL) && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar.ToString() + "config" + System.IO.Path.DirectorySeparatorChar.ToString() + "limbaje.txt")) {
				System.IO.StreamReader reader = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar.ToString() + "config" + System.IO.Path.DirectorySeparatorChar.ToString() + "limbaje.txt");
				str = null;
				strArray = null;
				int index = -1;
				int num2 = -1;
				while ((str = reader.ReadLine()) != null) {
					strArray = str.Split(new char[] { '\t' });
					// A later row with the same name overwrites an earlier one's index, unlike the
					// tip 0 lookup, which stops at the first match.
					if ((strArray.Length > 1) && (strArray[1] == oldL)) {
						index = int.Parse(strArray[0]);
					} else if ((strArray.Length > 1) && (strArray[1] == newL)) {
						num2 = int.Parse(strArray[0]);
					}
				}
				reader.Close();
				if (((index >= 0) && (num2 >= 0)) && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar.ToString() + "config" + System.IO.Path.DirectorySeparatorChar.ToString() + "meniu.txt")) {
					System.IO.StreamReader reader4 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar.ToString() + "config" + System.IO.Path.DirectorySeparatorChar.ToString() + "meniu.txt");
					str = null;
					strArray = null;
					while ((str = reader4.ReadLine()) != null) {
						strArray = str.Split(new char[] { '\t' });
						// The row must hold both columns; e.g. with index 1 and num2 2 it needs at
						// least six fields, and text equal to field 4 is replaced by field 5.
						if (strArray.Length>System.Math.Max(index,num2)+3)
							this.ProcessControls(this, strArray[index + 3], strArray[num2 + 3]);
					}
					reader4.Close();
				}
			}
		}

		/// <summary>
		/// Opens the picker modally, passing this form; any exception from constructing or showing
		/// it is silently ignored.
		/// </summary>
		private void xpButton1_Click(object sender, System.EventArgs e) {
			try {
				ListaPuncte form = new ListaPuncte(this);
				form.ShowDialog(this);
			} catch {
			}
		}

		/// <summary>
		/// Validates, then adds or edits a point type in every list that shows it and rewrites the
		/// backing files; each failed check shows a message and returns with the form still open.
		/// </summary>
		private void xpButton2_Click(object sender, System.EventArgs e) {
			if (this.cod.Text.Length < 1)
				System.Windows.Forms.MessageBox.Show("Nu ati selectat nici o imagine");
			else {
				// The trimmed name is written back to the box so the duplicate checks and all
				// saved copies use the same text.
				this.denumire.Text = this.denumire.Text.Trim();
				if (this.denumire.Text.Length < 1)
					System.Windows.Forms.MessageBox.Show("Nu ati ales nici o denumire pentru acest punct");
				else {
					int num5;
					if (this.tipecran == "add") {
						num5 = 0;
						// Rejects the new entry if any existing row shares its name (column 0) or
						// its code (column 1); the name test runs first for each row, so a row
						// matching both reports the name.
						while (num5 < this.parinte.puncteexistente.Items.Count) {
							if (this.parinte.puncteexistente.Items[num5].SubItems[0].Text == this.denumire.Text) {
								System.Windows.Forms.MessageBox.Show("Exista deja un tip de punct cu aceasta denumire!");
								return;
							}
							if (this.parinte.puncteexistente.Items[num5].SubItems[1].Text == this.cod.Text) {
								System.Windows.Forms.MessageBox.Show("Exista deja un tip de punct cu aceasta imagine atasata:\r\n\r\n\t" + this.parinte.puncteexistente.Items[num5].SubItems[0].Text);
								return;
							}
							num5++;
						}
						// The entry goes into three lists: the parent's puncteexistente, and the
						// grandparent's tippunct items and lst_tip list view.
						this.parinte.puncteexistente.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { this.denumire.Text, this.cod.Text }));
						this.parinte.parinte.tippunct.Items.Add(this.denumire.Text);
						this.parinte.parinte.lst_tip.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { this.denumire.Text, this.cod.Text }));
						// File.CreateText truncates the file, so it is rebuilt from lst_tip as one
						// "name\tcode" row per entry.
						System.IO.StreamWriter writer = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar.ToString() + "image" + System.IO.Path.DirectorySeparatorChar.ToString() + "puncte_definite.txt");
						try {
							num5 = 0;
							while (num5 < this.parinte.parinte.lst_tip.Items.Count) {
								writer.Write(this.parinte.parinte.lst_tip.Items[num5].SubItems[0].Text + "\t" + this.parinte.parinte.lst_tip.Items[num5].SubItems[1].Text + "\r\n");
								writer.Flush();
								num5++;
							}
						} finally {
							if (writer != null)
								((System.IDisposable) writer).Dispose();
						}
					} else if (this.tipecran == "edit") {
						// strArray[0] is the old name and strArray[1] the old code.
						string[] strArray = this.fostadenumire.Split(new char[] { '\t' });
						num5 = 0;
						while (num5 < this.parinte.puncteexistente.Items.Count) {
							// A clash is ignored when that value is unchanged, so the row being
							// edited does not clash with itself; e.g. keeping the name but
							// changing the code tests only the code against the other rows.
							if ((strArray[0] != this.denumire.Text) && (this.parinte.puncteexistente.Items[num5].SubItems[0].Text == this.denumire.Text)) {
								System.Windows.Forms.MessageBox.Show("Exista deja un tip de punct cu aceasta denumire!");
								return;
							}
							if ((strArray[1] != this.cod.Text) && (this.parinte.puncteexistente.Items[num5].SubItems[1].Text == this.cod.Text)) {
								System.Windows.Forms.MessageBox.Show("Exista deja un tip de punct cu aceasta imagine atasata:\r\n\r\n\t" + this.parinte.puncteexistente.Items[num5].SubItems[0].Text);
								return;
							}
							num5++;
						}
						num5 = 0;
						// Only the first row matching both old name and old code is updated, here
						// and in lst_tip below.
						while (num5 < this.parinte.puncteexistente.Items.Count) {
							if ((this.parinte.puncteexistente.Items[num5].SubItems[0].Text == strArray[0]) && (this.parinte.puncteexistente.Items[num5].SubItems[1].Text == strArray[1])) {
								this.parinte.puncteexistente.Items[num5].SubItems[0].Text = this.denumire.Text;
								this.parinte.puncteexistente.Items[num5].SubItems[1].Text = this.cod.Text;
								break;
							}
							num5++;
						}
						num5 = 0;
						while (num5 < this.parinte.parinte.lst_tip.Items.Count) {
							if ((this.parinte.parinte.lst_tip.Items[num5].SubItems[0].Text == strArray[0]) && (this.parinte.parinte.lst_tip.Items[num5].SubItems[1].Text == strArray[1])) {
								this.parinte.parinte.lst_tip.Items[num5].SubItems[0].Text = this.denumire.Text;
								this.parinte.parinte.lst_tip.Items[num5].SubItems[1].Text = this.cod.Text;
								break;
							}
							num5++;
						}
						// tippunct holds names only, so it is touched only when the name changed.
						if (strArray[0] != this.denumire.Text) {
							num5 = 0;
							while (num5 < this.parinte.parinte.tippunct.Items.Count) {
								if (this.parinte.parinte.tippunct.Items[num5].ToString() == strArray[0]) {
									this.parinte.parinte.tippunct.Items[num5] = this.denumire.Text;
									break;
								}
								num5++;
							}
						}
						// Here the file is rebuilt from puncteexistente, one "name\tcode" line per
						// row.
						System.IO.StreamWriter writer2 = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar.ToString() + "image" + System.IO.Path.DirectorySeparatorChar.ToString() + "puncte_definite.txt");
						try {
							num5 = 0;
							while (num5 < this.parinte.puncteexistente.Items.Count) {
								writer2.WriteLine(this.parinte.puncteexistente.Items[num5].SubItems[0].Text + "\t" + this.parinte.puncteexistente.Items[num5].SubItems[1].Text);
								writer2.Flush();
								num5++;
							}
						} finally {
							if (writer2 != null)
								((System.IDisposable) writer2).Dispose();
						}
						// A renamed point type is also renamed in column 8 of every listView1 row
						// that used the old name, and clienti.txt is then rewritten with all 21
						// columns, 0 to 20, tab-separated.
						if (strArray[0] != this.denumire.Text) {
							num5 = 0;
							while (num5 < this.parinte.parinte.listView1.Items.Count) {
								if (this.parinte.parinte.listView1.Items[num5].SubItems[8].Text == strArray[0])
									this.parinte.parinte.listView1.Items[num5].SubItems[8].Text = this.denumire.Text;
								num5++;
							}
							System.IO.StreamWriter writer3 = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar.ToString() + "clienti.txt");
							try {
								num5 = 0;
								while (num5 < this.parinte.parinte.listView1.Items.Count) {
									writer3.WriteLine(this.parinte.parinte.listView1.Items[num5].SubItems[0].Text + "\t" + this.parinte.parinte.listView1.Items[num5].SubItems[1].Text + "\t" + this.parinte.parinte.listView1.Items[num5].SubItems[2].Text + "\t" + this.parinte.parinte.listView1.Items[num5].SubItems[3].Text + "\t" + this.parinte.parinte.listView1.Items[num5].SubItems[4].Text + "\t" + this.parinte.parinte.listView1.Items[num5].SubItems[5].Text + "\t" + this.parinte.parinte.listView1.Items[num5].SubItems[6].Text + "\t" + this.parinte.parinte.listView1.Items[num5].SubItems[7].Text + "\t" + this.parinte.parinte.listView1.Items[num5].SubItems[8].Text + "\t" + this.parinte.parinte.listView1.Items[num5].SubItems[9].Text + "\t" + this.parinte.parinte.listView1.Items[num5].SubItems[10].Text + "\t" + this.parinte.parinte.listView1.Items[num5].SubItems[11].Text + "\t" + this.parinte.parinte.listView1.Items[num5].SubItems[12].Text + "\t" + this.parinte.parinte.listView1.Items[num5].SubItems[13].Text + "\t" + this.parinte.parinte.listView1.Items[num5].SubItems[14].Text + "\t" + this.parinte.parinte.listView1.Items[num5].SubItems[15].Text + "\t" + this.parinte.parinte.listView1.Items[num5].SubItems[16].Text + "\t" + this.parinte.parinte.listView1.Items[num5].SubItems[17].Text + "\t" + this.parinte.parinte.listView1.Items[num5].SubItems[18].Text + "\t" + this.parinte.parinte.listView1.Items[num5].SubItems[19].Text + "\t" + this.parinte.parinte.listView1.Items[num5].SubItems[20].Text);
									writer3.Flush();
									num5++;
								}
							} finally {
								if (writer3 != null)
									((System.IDisposable) writer3).Dispose();
							}
						}
					}
					// Reached after a successful add or edit, or directly when tipecran is neither
					// mode.
					this.Close();
				}
			}
		}

		/// <summary>
		/// Closes without saving; lists and files change only through OK.
		/// </summary>
		private void xpButton3_Click(object sender, System.EventArgs e) {
			this.Close();
		}
	}
}
