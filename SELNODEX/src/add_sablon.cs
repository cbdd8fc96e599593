/*
 * Lets the user pick a car, a driver and a from/to time of day, and adds that allocation as a row
 * to the parent form's sablons list view. While the form is being built, it reads text files under
 * the working directory's config folder to translate its own control texts: setari_curente.txt
 * names the language, limbaje.txt maps language names to column indexes, and meniu.txt holds rows
 * of translations. ProcessControls walks the control tree, menus and list view columns, replacing
 * exact text matches. Save rejects an empty car or driver, a start not before the end, or an
 * overlap with an existing row for the same car and driver.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace SELNODEX
{
	/// <summary>
	/// Description résumée de add_sablon.
	/// </summary>
	public class add_sablon : System.Windows.Forms.Form
	{
		private Joaqs.UI.XpButton button1;
		private Joaqs.UI.XpButton button2;
		private System.Windows.Forms.Label label1;
		internal System.Windows.Forms.ComboBox car;
		internal System.Windows.Forms.ComboBox driver;
		private System.Windows.Forms.Label label2;
		internal System.Windows.Forms.DateTimePicker from;
		internal System.Windows.Forms.DateTimePicker to;
		/// <summary>
		/// Any value other than "romana" triggers the meniu.txt pass in setlanguage(0,...).
		/// </summary>
		internal string limbaj="romana";
		/// <summary>
		/// Stays 0 unless limbaje.txt lists the configured language, and 0 skips the meniu.txt
		/// pass.
		/// </summary>
		internal int index_limbaj=0;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Supplies the time helpers and the sablons list view used by Save.
		/// </summary>
		private FP parinte=null;

		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public add_sablon(FP parinte)
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
			// Runs before parinte is assigned; setlanguage only touches this form's own controls.
			setlanguage(0,"","");
			this.parinte=parinte;
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Forms
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.button1 = new Joaqs.UI.XpButton();
			this.button2 = new Joaqs.UI.XpButton();
			this.label1 = new System.Windows.Forms.Label();
			this.car = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.driver = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.from = new System.Windows.Forms.DateTimePicker();
			this.to = new System.Windows.Forms.DateTimePicker();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(154, 52);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(88, 22);
			this.button1.TabIndex = 0;
			this.button1.Text = "Save";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(154, 74);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(88, 22);
			this.button2.TabIndex = 0;
			this.button2.Text = "Close";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(73, 18);
			this.label1.TabIndex = 1;
			this.label1.Text = "Car";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// car
			// 
			this.car.BackColor = System.Drawing.Color.PapayaWhip;
			this.car.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.car.ForeColor = System.Drawing.Color.Black;
			this.car.Location = new System.Drawing.Point(82, 4);
			this.car.Name = "car";
			this.car.Size = new System.Drawing.Size(160, 21);
			this.car.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(3, 29);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(73, 18);
			this.label2.TabIndex = 1;
			this.label2.Text = "Driver";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// driver
			// 
			this.driver.BackColor = System.Drawing.Color.PapayaWhip;
			this.driver.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.driver.ForeColor = System.Drawing.Color.Black;
			this.driver.Location = new System.Drawing.Point(82, 28);
			this.driver.Name = "driver";
			this.driver.Size = new System.Drawing.Size(160, 21);
			this.driver.TabIndex = 2;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(3, 76);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(73, 18);
			this.label3.TabIndex = 1;
			this.label3.Text = "To";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(3, 54);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(73, 18);
			this.label4.TabIndex = 1;
			this.label4.Text = "From";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// from
			// 
			this.from.CustomFormat = "HH:mm:ss";
			this.from.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.from.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.from.Location = new System.Drawing.Point(82, 53);
			this.from.Name = "from";
			this.from.ShowUpDown = true;
			this.from.Size = new System.Drawing.Size(66, 20);
			this.from.TabIndex = 45;
			// 
			// to
			// 
			this.to.CustomFormat = "HH:mm:ss";
			this.to.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.to.Location = new System.Drawing.Point(82, 75);
			this.to.Name = "to";
			this.to.ShowUpDown = true;
			this.to.Size = new System.Drawing.Size(66, 20);
			this.to.TabIndex = 44;
			// 
			// add_sablon
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(244, 101);
			this.Controls.Add(this.from);
			this.Controls.Add(this.to);
			this.Controls.Add(this.car);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.driver);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.ForeColor = System.Drawing.Color.Black;
			this.Name = "add_sablon";
			this.Text = "Add template";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Only whole-text equality counts, so a partial match is left alone. Each child is checked
		/// here and again by the recursive call, which changes nothing the second time unless its
		/// new text is still equal to oldt.
		/// </summary>
		public void ProcessControls(Control ctrl, String oldt, String newt)
		{
			if(ctrl.Text==oldt)
			{
				ctrl.Text=newt;
			}
			foreach (Control childCtrl in ctrl.Controls)
			{
				if(childCtrl.Text==oldt)
				{
					childCtrl.Text=newt;
				}
				// Menus and list views are recognised by a substring of the type's full name,
				// since their item texts and column headers are not child controls.
				if(childCtrl.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
				{
					SetToolStripItems(((MenuStrip) childCtrl).Items, oldt, newt);
				}
				if(childCtrl.GetType().ToString().ToLower().IndexOf("listview")>=0)
				{
					foreach (ColumnHeader ch in (((ListView) childCtrl).Columns))
					{
						if(ch.Text==oldt)
						{
							ch.Text=newt;
						}
					}
				}
				ProcessControls(childCtrl, oldt, newt);
			}
		}

		/// <summary>
		/// Items that are not ToolStripMenuItem, such as separators, are skipped; an exception is
		/// shown and ends the walk of this collection.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems,String oldt, String newt){
			try{
				foreach (System.Object dropDownItem in dropDownItems)
				{
					ToolStripMenuItem currentStripMenuItem = dropDownItem as ToolStripMenuItem;
					if (currentStripMenuItem != null){
						if(currentStripMenuItem.Text==oldt)
						{
							currentStripMenuItem.Text=newt;
						}
						if (currentStripMenuItem.HasDropDownItems){
							SetToolStripItems(currentStripMenuItem.DropDownItems, oldt, newt);}
					}
				}
			}
			catch(Exception x) {
				MessageBox.Show(x.Message,"SetToolStripItems",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		internal void setlanguage(int tip, String oldL, String newL)
		{
			if(tip==0)
			{
				// The path is taken from the current working directory, so it depends on where the
				// process was started.
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt"))
				{
					StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt");
					String s = null;
					while ((s = sr.ReadLine()) != null) 
					{
						// "Limbaj:" is seven characters and the length must exceed 8, so at least
						// two characters must follow; for "Limbaj:\t franceza", Substring(7) and
						// the trims give "franceza".
						if(s.IndexOf("Limbaj:")==0 && s.Length>8)
						{
							limbaj=s.Substring(7).Trim().Trim('\t');
							if(limbaj!="romana")
							{
								//determinare cod limba
								if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
								{
									StreamReader srl = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
									String sl = null;
									String[] vals = null;
									while ((sl = srl.ReadLine()) != null) 
									{
										// Each line is index, tab, name; int.Parse throws if a
										// matching line has a non-numeric first field.
										vals=sl.Split('\t');
										if(vals.Length>1 && vals[1]==limbaj)
										{
											index_limbaj=int.Parse(vals[0]);
											break;
										}
									}
									srl.Close();
								}
								//determinare intrare in fisier
								if(index_limbaj>0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
								{
									StreamReader srm = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
									String sl = null;
									String[] vals = null;
									while ((sl = srm.ReadLine()) != null) 
									{
										vals=sl.Split('\t');
										// Column 3 holds the text now on the controls and column
										// index+3 the translation, so index 2 reads column 5;
										// shorter rows are skipped.
										if(vals.Length>index_limbaj+3)
											ProcessControls(this,vals[3],vals[index_limbaj+3]);
									}
									srm.Close();
								}
							}
						}
					}
					sr.Close();
				}
			}
			else
				if(oldL!=newL)
				{
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
					{
						StreamReader srl = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
						String sl = null;
						String[] vals = null;
						int old_index=-1;
						int new_index=-1;
						while ((sl = srl.ReadLine()) != null) 
						{
							vals=sl.Split('\t');
							// Either index stays -1 if its language is missing, which skips the
							// meniu.txt pass; unlike the tip 0 path, index 0 is accepted here.
							if(vals.Length>1 && vals[1]==oldL)
							{
								old_index=int.Parse(vals[0]);
							}
							else
								if(vals.Length>1 && vals[1]==newL)
								{
									new_index=int.Parse(vals[0]);
								}
						}
						srl.Close();

						//determinare intrare in fisier
						if(old_index>=0 && new_index>=0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
						{
							StreamReader srm = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
							String s = null;
							vals = null;
							while ((s = srm.ReadLine()) != null) 
							{
								vals=s.Split('\t');
								if(vals.Length>Math.Max(old_index,new_index)+3)
									ProcessControls(this,vals[old_index+3],vals[new_index+3]);
							}
							srm.Close();
						}
					}
				}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Checks run in this order, and the first failure shows a message and keeps the form
			// open.
			if(driver.Text.Length<1)
			{
				MessageBox.Show("Nu ati selectat nici un sofer");
				return;
			}
			if(car.Text.Length<1)
			{
				MessageBox.Show("Nu ati selectat nici o masina");
				return;
			}
			// Equal times are rejected too, so every saved interval has positive length.
			if(parinte.TimeToSeconds(parinte.TimeToStringMySQL(from.Value))>=parinte.TimeToSeconds(parinte.TimeToStringMySQL(to.Value)))
			{
				MessageBox.Show("Inceputul intervalului de timp trebuie sa fie strict mai mic decat finalul acestuia");
				return;
			}
			for(int i=0;i<parinte.sablons.Items.Count;i++)
			{
				// Rows store car, driver, start and end in sub-items 0 to 3, and only rows with
				// the same car and driver are compared.
				if(car.Text==parinte.sablons.Items[i].SubItems[0].Text && driver.Text==parinte.sablons.Items[i].SubItems[1].Text)
				{
					// Intervals overlap when the later start is before the earlier end: existing
					// 08:00:00-12:00:00 and new 11:00:00-14:00:00 give 11h < 12h, a conflict,
					// while new 12:00:00-14:00:00 gives 12h < 12h, false, so touching intervals
					// are allowed.
					if(Math.Max(parinte.TimeToSeconds(parinte.TimeToStringMySQL(from.Value)),parinte.TimeToSeconds(parinte.sablons.Items[i].SubItems[2].Text))<Math.Min(parinte.TimeToSeconds(parinte.TimeToStringMySQL(to.Value)),parinte.TimeToSeconds(parinte.sablons.Items[i].SubItems[3].Text)))
					{
						MessageBox.Show("Noua alocare este in contradictie cu alocarea:\r\n"+parinte.sablons.Items[i].SubItems[0].Text+"\t"+parinte.sablons.Items[i].SubItems[1].Text+"\t"+parinte.sablons.Items[i].SubItems[2].Text+"\t"+parinte.sablons.Items[i].SubItems[3].Text);
						return;
					}
				}
			}
			// The row uses the same column order as the check above, and the form stays open for
			// further entries.
			parinte.sablons.Items.Add(new ListViewItem(new string[]{car.Text,driver.Text,parinte.TimeToStringMySQL(from.Value),parinte.TimeToStringMySQL(to.Value)}));
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
