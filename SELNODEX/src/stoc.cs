/*
 * A form for building a list of stored objects, each with a name and a unit of measure, which Save
 * joins into one text written to the parent's detalii control. The constructor translates every
 * control caption from tab-separated files in the config folder under the current directory,
 * matching each caption by its exact text. The limbaj and index_limbaj fields keep the language
 * found while reading those files. Add and Del only change the list view, and nothing reaches the
 * parent until Save is pressed.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using Joaqs.UI;

namespace SELNODEX
{
	public class stoc : System.Windows.Forms.Form
	{
		internal Joaqs.UI.InputTextBox denumire;
		private Joaqs.UI.InputTextBox inputTextBox2;
		private Joaqs.UI.InputTextBox inputTextBox4;
		private Joaqs.UI.XpButton xpButton1;
		private Joaqs.UI.XpButton xpButton3;
		internal System.Windows.Forms.ListView obiecte;
		internal System.Windows.Forms.ComboBox um;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		/// <summary>
		/// Starts as "romana", and control captions are only translated when the configured
		/// language differs from it.
		/// </summary>
		internal string limbaj = "romana";
		/// <summary>
		/// Holds the number from column 0 of the matching limbaje.txt line; while it stays 0, the
		/// startup translation is skipped.
		/// </summary>
		internal int index_limbaj = 0;
		/// <summary>
		/// Save writes to parinte.detalii, so the form needs a non-null parent before Save is
		/// clicked.
		/// </summary>
		internal adedprop parinte = null;
		private Joaqs.UI.XpButton xpButton2;
		private Joaqs.UI.XpButton xpButton4;
		private System.ComponentModel.Container components = null;

		public stoc(adedprop parinte)
		{
			InitializeComponent();
			// This runs after InitializeComponent so the controls and column headers already carry
			// the captions being matched.
			this.setlanguage(0, "", "");
			this.parinte = parinte;
		}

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
		private void InitializeComponent()
		{
            this.denumire = new Joaqs.UI.InputTextBox();
            this.inputTextBox2 = new Joaqs.UI.InputTextBox();
            this.inputTextBox4 = new Joaqs.UI.InputTextBox();
            this.xpButton1 = new Joaqs.UI.XpButton();
            this.xpButton3 = new Joaqs.UI.XpButton();
            this.obiecte = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.um = new System.Windows.Forms.ComboBox();
            this.xpButton2 = new Joaqs.UI.XpButton();
            this.xpButton4 = new Joaqs.UI.XpButton();
            this.SuspendLayout();
            // 
            // denumire
            // 
            this.denumire.BackColor = System.Drawing.Color.PapayaWhip;
            this.denumire.Location = new System.Drawing.Point(88, 32);
            this.denumire.Name = "denumire";
            this.denumire.Size = new System.Drawing.Size(112, 20);
            this.denumire.TabIndex = 0;
            // 
            // inputTextBox2
            // 
            this.inputTextBox2.Location = new System.Drawing.Point(88, 8);
            this.inputTextBox2.Name = "inputTextBox2";
            this.inputTextBox2.ReadOnly = true;
            this.inputTextBox2.Size = new System.Drawing.Size(112, 20);
            this.inputTextBox2.TabIndex = 0;
            this.inputTextBox2.Text = "Denumire";
            this.inputTextBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // inputTextBox4
            // 
            this.inputTextBox4.Location = new System.Drawing.Point(208, 8);
            this.inputTextBox4.Name = "inputTextBox4";
            this.inputTextBox4.ReadOnly = true;
            this.inputTextBox4.Size = new System.Drawing.Size(112, 20);
            this.inputTextBox4.TabIndex = 0;
            this.inputTextBox4.Text = "Unitate de masura";
            this.inputTextBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // xpButton1
            // 
            this.xpButton1.Location = new System.Drawing.Point(3, 32);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(81, 20);
            this.xpButton1.TabIndex = 1;
            this.xpButton1.Text = "Add";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // xpButton3
            // 
            this.xpButton3.Location = new System.Drawing.Point(3, 58);
            this.xpButton3.Name = "xpButton3";
            this.xpButton3.Size = new System.Drawing.Size(81, 20);
            this.xpButton3.TabIndex = 1;
            this.xpButton3.Text = "Del";
            this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
            // 
            // obiecte
            // 
            this.obiecte.BackColor = System.Drawing.Color.PapayaWhip;
            this.obiecte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.obiecte.FullRowSelect = true;
            this.obiecte.GridLines = true;
            this.obiecte.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.obiecte.Location = new System.Drawing.Point(88, 60);
            this.obiecte.MultiSelect = false;
            this.obiecte.Name = "obiecte";
            this.obiecte.Size = new System.Drawing.Size(256, 192);
            this.obiecte.TabIndex = 2;
            this.obiecte.UseCompatibleStateImageBehavior = false;
            this.obiecte.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Denumire";
            this.columnHeader1.Width = 114;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "UM";
            this.columnHeader2.Width = 114;
            // 
            // um
            // 
            this.um.BackColor = System.Drawing.Color.PapayaWhip;
            this.um.Items.AddRange(new object[] {
            "amper",
            "amper pe metru",
            "amper pe metru patrat",
            "becquerel",
            "bucati",
            "candela",
            "candela pe metru patrat",
            "coulomb",
            "coulomb pe kilogram",
            "coulomb pe metru cub",
            "coulomb pe metru patrat",
            "coulomb pe metru patrat",
            "farad",
            "farad pe metru",
            "grad Celsius",
            "gray",
            "gray pe secunda",
            "hectar",
            "henry",
            "henry pe metru",
            "hertz",
            "joule",
            "joule pe kelvin",
            "joule pe kilogram",
            "joule pe kilogram-kelvin",
            "joule pe metru cub",
            "joule pe mol",
            "joule pe mol-kelvin",
            "katal",
            "katal pe metru cub",
            "kelvin",
            "kilogram",
            "kilogram pe metru cub",
            "kilogram pe metru cub",
            "kilogram pe metru patrat",
            "kilometri e ora",
            "kilometru",
            "lumen",
            "lux",
            "metru",
            "metru cub",
            "metru cub pe kilogram",
            "metru la puterea minus unu",
            "metru patrat",
            "metru pe secunda",
            "metru pe secunda la patrat",
            "mol",
            "mol pe metru cub",
            "newton",
            "newton pe metru",
            "newton-metru",
            "ohm",
            "pascal",
            "pascal-secunda",
            "radian",
            "radian pe secunda",
            "radian pe secunda la patrat",
            "secunda",
            "siemens",
            "sievert",
            "steradian",
            "tesla",
            "volt",
            "volt pe metru",
            "watt",
            "watt pe metru patrat",
            "watt pe metru patrat-steradian",
            "watt pe steradian",
            "weber"});
            this.um.Location = new System.Drawing.Point(208, 32);
            this.um.Name = "um";
            this.um.Size = new System.Drawing.Size(112, 21);
            this.um.TabIndex = 3;
            this.um.Text = "bucati";
            // 
            // xpButton2
            // 
            this.xpButton2.Location = new System.Drawing.Point(153, 256);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(75, 22);
            this.xpButton2.TabIndex = 1;
            this.xpButton2.Text = "Save";
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
            // 
            // xpButton4
            // 
            this.xpButton4.Location = new System.Drawing.Point(269, 256);
            this.xpButton4.Name = "xpButton4";
            this.xpButton4.Size = new System.Drawing.Size(75, 22);
            this.xpButton4.TabIndex = 1;
            this.xpButton4.Text = "Close";
            this.xpButton4.Click += new System.EventHandler(this.xpButton4_Click);
            // 
            // stoc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(349, 279);
            this.Controls.Add(this.um);
            this.Controls.Add(this.obiecte);
            this.Controls.Add(this.xpButton1);
            this.Controls.Add(this.denumire);
            this.Controls.Add(this.inputTextBox2);
            this.Controls.Add(this.inputTextBox4);
            this.Controls.Add(this.xpButton3);
            this.Controls.Add(this.xpButton2);
            this.Controls.Add(this.xpButton4);
            this.Name = "stoc";
            this.Text = "Obiecte stocate";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		// schimba limba controalelor din starea oldt in starea newt
		public void ProcessControls(Control ctrl, string oldt, string newt)
		{
			// Only a caption equal to oldt in its entirety is replaced; partial matches are left
			// alone.
			if (ctrl.Text==oldt) ctrl.Text=newt;

			foreach (Control xctrl in ctrl.Controls)
			{
				if (xctrl.Text==oldt) xctrl.Text=newt;

				// This matches on the lowercased full type name, for example
				// "system.windows.forms.menustrip", because menu items are not child controls and
				// need their own walk.
				if (xctrl.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
					SetToolStripItems(((MenuStrip)xctrl).Items, oldt, newt);

				// Column headers are not controls, so the obiecte headers "Denumire" and "UM" are
				// translated only through this branch.
				if (xctrl.GetType().ToString().ToLower().IndexOf("listview")>=0)
					foreach(ColumnHeader ch in ((ListView)xctrl).Columns)
					    if (ch.Text==oldt) ch.Text=newt;

				// Recursing here reaches controls nested inside containers at any depth.
				ProcessControls(xctrl, oldt, newt);
			}
		}

		// schimba limba elementele de toolstrip
		private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
		{
			// An exception while walking the items is shown in a message box instead of being
			// passed to the caller.
			try 
			{
				foreach (object item in dropDownItems)
				{
					ToolStripMenuItem tsitem = item as ToolStripMenuItem;
					if (tsitem != null)
					{
						if (tsitem.Text==oldt) tsitem.Text=newt;
						// Submenus are handled by calling this method again on their drop-down
						// items.
						if (tsitem.HasDropDownItems) SetToolStripItems(tsitem.DropDownItems, oldt, newt);
					}
				}
			} 
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// schimba limba programului (pentru al doilea parametru egal cu string.empty)
		// in limba setata la pornire sau returneaza prin limbaj limba setata depinzand de tip
		// tipurile sunt 0 pentru a face refresh dupa setarile existente la prima lansare a ferestrei
		// si diferit de 0 (1) pentru modificarea limbii din nou intr-un program deja pornit 
		internal void setlanguage(int tip, string oldL, string newL)
		{
			if (tip==0)
			{
				// schimba limba programului la cea setata initial
				if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt"))
				{
					StreamReader f=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt");
					string str;
					while ((str=f.ReadLine())!=null) 
					{
						// The line must start with "Limbaj:" and be longer than 8 characters; for
						// example "Limbaj:\tengleza" gives Substring(7) "\tengleza", which trims
						// to "engleza".
						if (str.IndexOf("Limbaj:")==0 && str.Length>8)
						{
							limbaj=(str.Substring(7)).Trim().Trim(new char[]{'	'});

							// pentru limba insasi, se va seta doar daca este alta decat romana pentru ca asta e setarea initiala
							if (limbaj!="romana")
							{
								// aflu mai intai ce index difera
								if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
								{
									StreamReader fl=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
									string str2=null;
									string[] vstr2=null;
									while ((str2=fl.ReadLine())!=null) 
									{
										// Each limbaje.txt line is expected to hold a numeric
										// index, a tab, and then the language name; int.Parse
										// throws if the index is not a number.
										vstr2=str2.Split(new char[]{'	'});
										if (vstr2.Length>1 && vstr2[1]==this.limbaj)
										{
											index_limbaj=int.Parse(vstr2[0]);break;
										}
									}
									fl.Close();
								} // terminare gasire index limbaj specificat

								// daca am gasit indexul si exista meniu.txt, fac translatarea
								if (index_limbaj>0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
								{
									StreamReader fr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
									string strr=null;
									string[] vstrr=null;
									while ((strr=fr.ReadLine())!=null) 
									{
										vstrr=strr.Split(new char[]{'	'});
										// Column 3 of meniu.txt holds the Romanian caption and
										// column index+3 holds its translation, so index 2 reads
										// column 5 and needs at least 6 columns.
										if (vstrr.Length>index_limbaj+3)
											this.ProcessControls(this, vstrr[3], vstrr[index_limbaj+3]);
									}
									fr.Close();
								} // translatare limba specificata

							} // terminare setare limba in limba setata initial

						} // terminare gasire rand setare limba diferita de romana in setari_curente.txt

					}
					f.Close();
				} // terminare cautare setari_curente.txt pentru a afla limba setata initial
			} // terminare setare limba pentru tip=0
			else
			{
				// setare limba pentru ca deja programul a pornit si se schimba limba
				// pentru tip diferit de 0
				if (oldL!=newL)
				{
					// aflu indexul pentru limba curenta si pentru limba noua
					if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
					{
						StreamReader fl=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
						string str2=null;
						string[] vstr2=null;
						int index_limbaj1=-1, index_limbaj2=-1;
						while ((str2=fl.ReadLine())!=null) 
						{
							vstr2=str2.Split(new char[]{'	'});
							// Because of the else, a line that matches oldL is never also checked
							// against newL.
							if (vstr2.Length>1 && vstr2[1]==oldL) index_limbaj1=int.Parse(vstr2[0]); else
							if (vstr2.Length>1 && vstr2[1]==newL) index_limbaj2=int.Parse(vstr2[0]);
						}
						fl.Close();

						// cu indexul vechiu si cel nou al limbii, fac setarea
						if (index_limbaj1>=0 && index_limbaj2>=0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
						{
							StreamReader fr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
							string strr=null;
							string[] vstrr=null;
							while ((strr=fr.ReadLine())!=null) 
							{
								vstrr=strr.Split(new char[]{'	'});
								// For example, indexes 1 and 2 swap column 4 text for column 5
								// text, and any line with 5 columns or fewer is skipped.
								if (vstrr.Length>Math.Max(index_limbaj1, index_limbaj2)+3)
									this.ProcessControls(this, vstrr[index_limbaj1+3], vstrr[index_limbaj2+3]);
							}
							fr.Close();
						} // translatare limba specificata

					} // terminare cautare index pentru limbaje

				} // terminare conditie sa fie setate limbi diferite

			} // terminare setare limba pentru tip diferit de 0

		} // terminare setlimbaj

		/// <summary>
		/// The name is trimmed and then rejected if it is empty or contains "," or ";", because
		/// Save uses these characters as separators; the unit gets the same checks but is not
		/// trimmed.
		/// </summary>
		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			// mai intai le dau trim
			denumire.Text=denumire.Text.Trim();

			// nu avem voie sa avem obiecte cu acelasi nume
			if (denumire.Text.Length<1) 
			{
                MessageBox.Show("Nu ati introdus denumirea");
				return;
			}

			// denumirea nu trebuie sa contina "," ";"
			if (denumire.Text.IndexOf(",")>=0) 
			{
                MessageBox.Show("Denumirea nu trebuie sa contina virgule");
				return;
			}

			if (denumire.Text.IndexOf(";")>=0) 
			{
                MessageBox.Show("Denumirea nu trebuie sa contina caracterul `;`");
				return;
			}

			if (um.Text.Length<1) 
			{
                MessageBox.Show("Nu ati introdus unitatea de masura");
				return;
			}

			if (um.Text.IndexOf(",")>=0) 
			{
                MessageBox.Show("Unitatea de masura nu trebuie sa contina virgule");
				return;
			}

			if (um.Text.IndexOf(";")>=0) 
			{
                MessageBox.Show("Unitatea de masura nu trebuie sa contina caracterul `;`");
				return;
			}
					
			// Only names are compared, using an exact case-sensitive match, so the same name with
			// another unit is still rejected.
			for (int i=0; i<obiecte.Items.Count; i++)
				if (denumire.Text==obiecte.Items[i].SubItems[0].Text)
				{
					MessageBox.Show("Acest obiect exista deja in lista");
					return;
				}

			// The unit can be any text typed into the combo box, not only one of its listed items.
			obiecte.Items.Add(new ListViewItem(new string[]{denumire.Text, um.Text}));
		}

        private void xpButton3_Click(object sender, System.EventArgs e)
        {
            // MultiSelect is false, so at most one row can be selected, and clicking with nothing
            // selected does nothing.
            if (obiecte.SelectedItems.Count == 1)
            {
                obiecte.Items.RemoveAt(obiecte.SelectedIndices[0]);
            }
        }

		private void xpButton4_Click(object sender, System.EventArgs e)
		{
			// Closing the form does not save, so rows added since the last Save never reach the
			// parent.
			this.Close();
		}

		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			// For example, two rows produce "surub,bucati;cablu,metru", and an empty list produces
			// an empty string.
			string rezultat="";
			if (obiecte.Items.Count>0)
				rezultat=obiecte.Items[0].SubItems[0].Text+","+obiecte.Items[0].SubItems[1].Text;
			
			for (int i=1; i<obiecte.Items.Count; i++)
				rezultat+=";"+obiecte.Items[i].SubItems[0].Text+","+obiecte.Items[i].SubItems[1].Text;

			// This overwrites the parent's text each time; the form stays open afterward, so Save
			// can be pressed again.
			this.parinte.detalii.Text=rezultat;
			
			MessageBox.Show("Structura stocului a fost salvata");
		}
	}

}
