/*
 * Lets the user create or edit a central point type, which is a name paired with an image code,
 * and saves the result to text files. The caller must set tipecran to "add" or "edit" and, for
 * edit, set fostadenumire to the old name and code separated by a tab. The OK handler reads the
 * hidden cod label, which this form never writes. It checks both values against the parent's list,
 * then updates the parent's list and its grandparent's lists, calls addtip or edittip, and
 * rewrites the definition file. At construction, control texts are translated from tab-separated
 * files in the config folder.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Joaqs.UI;
namespace SELNODEX
{
	public class Add_tippunct_centrale : System.Windows.Forms.Form
	{
		private Joaqs.UI.XpButton xpButton1;
		private System.Windows.Forms.Label label1;
        private Joaqs.UI.XpButton xpButton2;
        private Joaqs.UI.XpButton xpButton3;
        internal System.Windows.Forms.PictureBox imagine;
		internal System.Windows.Forms.Label cod;
		internal Joaqs.UI.InputTextBox denumire;

		/// <summary>
		/// Language name read from setari_curente.txt; while it stays "romana", the designer texts
		/// are left untranslated.
		/// </summary>
		internal string limbaj="romana";
		/// <summary>
		/// Column offset into meniu.txt, taken from limbaje.txt; it stays 0 when the language is
		/// not found, and 0 skips translation.
		/// </summary>
		internal int index_limbaj=0;
		/// <summary>
		/// Owning window; the OK handler reads its puncteexistente list and, through its own
		/// parinte, the tippunct, lst_tip and listView1 controls and the addtip and edittip
		/// methods.
		/// </summary>
		private Tipuri_puncte_centrale parinte=null;
		/// <summary>
		/// Selects the OK branch: "add" or "edit"; any other value closes the form without saving.
		/// </summary>
		internal string tipecran="";
		/// <summary>
		/// The edit branch splits this on a tab and reads parts [0] and [1], so it must contain a
		/// tab.
		/// </summary>
		internal string fostadenumire="";
		private System.ComponentModel.Container components = null;

		public Add_tippunct_centrale(Tipuri_puncte_centrale parinte)
		{
			InitializeComponent();
			// Runs after InitializeComponent because translation rewrites the texts of controls
			// that must already exist.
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
			this.imagine.Location = new System.Drawing.Point(95, 0);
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
			this.xpButton1.Size = new System.Drawing.Size(87, 24);
			this.xpButton1.TabIndex = 1;
			this.xpButton1.Text = "Select";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// denumire
			// 
			this.denumire.AllowPaste = true;
			this.denumire.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(208)), ((System.Byte)(221)), ((System.Byte)(229)));
			this.denumire.Location = new System.Drawing.Point(95, 202);
			this.denumire.Name = "denumire";
			this.denumire.Size = new System.Drawing.Size(228, 20);
			this.denumire.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 204);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(86, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Name";
			// 
			// xpButton2
			// 
			this.xpButton2.Location = new System.Drawing.Point(84, 226);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(79, 24);
			this.xpButton2.TabIndex = 1;
			this.xpButton2.Text = "OK";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// xpButton3
			// 
			this.xpButton3.Location = new System.Drawing.Point(164, 226);
			this.xpButton3.Name = "xpButton3";
			this.xpButton3.Size = new System.Drawing.Size(79, 24);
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
			// Add_tippunct_centrale
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(326, 253);
			this.Controls.Add(this.imagine);
			this.Controls.Add(this.denumire);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.xpButton2);
			this.Controls.Add(this.xpButton3);
			this.Controls.Add(this.cod);
			this.Name = "Add_tippunct_centrale";
			this.Text = "Add central point type";
			((System.ComponentModel.ISupportInitialize)(this.imagine)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Replaces text exactly equal to oldt with newt on ctrl and, recursively, on every
		/// descendant, MenuStrip item and ListView column header. For example, "Name" matches
		/// label1 but "Name:" would not. Direct children are tested both here and again as ctrl in
		/// the recursive call; the second test is a no-op once their text has changed.
		/// </summary>
		public void ProcessControls(Control ctrl,string oldt,string newt)
		{
			if (ctrl.Text==oldt)
			{
				ctrl.Text=newt;
			}
			foreach(Control ct1 in ctrl.Controls)
			{
				if (ct1.Text==oldt)
				{
					ct1.Text=newt;
				}
				// Matches on the lowercased type name, so any control whose type name contains
				// "menustrip" is cast to MenuStrip.
				if (ct1.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
				{
					SetToolStripItems(((MenuStrip)ct1).Items,oldt,newt);
				}
				if (ct1.GetType().ToString().ToLower().IndexOf("listview")>=0)
				{
					foreach(ColumnHeader ch in ((ListView)ct1).Columns)
					{
						if (ch.Text==oldt)
						{
							ch.Text=newt;
						}
					}
				}
				ProcessControls(ct1,oldt,newt);
			}
		}
		/// <summary>
		/// Walks menu items depth-first through their drop-downs; items that are not
		/// ToolStripMenuItem, such as separators, are skipped. An exception is shown in a message
		/// box, and the remaining items are left unchanged.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt,string newt)
		{
			try
			{
				foreach(object item in dropDownItems)
				{
                    ToolStripMenuItem tsmi = item as ToolStripMenuItem;

					if (tsmi != null)
					{
						if (tsmi.Text == oldt)
						{
							tsmi.Text = newt;
						}
						if(tsmi.HasDropDownItems)
						{
							SetToolStripItems(tsmi.DropDownItems,oldt,newt);
						}
              
					}
				}
			}
			catch(Exception argh)
			{
				MessageBox.Show(argh.Message,"SetToolStripItems",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// With tip 0, reads the saved language and translates from column 3 of meniu.txt to that
		/// language's column; any other tip translates from oldL's column to newL's column. In
		/// limbaje.txt each line is "index&lt;TAB&gt;name"; meniu.txt lines are tab-separated texts
		/// per language.
		/// </summary>
		internal void setlanguage(int tip,string oldL,string newL)
		{
			StreamReader fis; 
			StreamReader fisaux;
			string linie;
			if (tip==0)
			{
				if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt"))
				{
					fis=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt"); 
					linie=null;            
					while ((linie=fis.ReadLine())!=null)
					{
							// The line must start with "Limbaj:" and be longer than 8 characters,
							// so "Limbaj:x" is ignored; Substring(7) removes the prefix before
							// spaces and then tabs are trimmed.
							if (linie.IndexOf("Limbaj:")==0 && linie.Length>8)
							{
								this.limbaj=linie.Substring(7).Trim().Trim('	');
								if (limbaj!="romana")
								{
									if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
									{
										fisaux=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"); 
										linie=null;
										string[] vallimba=null;            
										while ((linie=fisaux.ReadLine())!=null)
										{
											vallimba=linie.Split('	');
											if (vallimba.Length>1 && vallimba[1]==limbaj)
											{
												// A non-numeric first field throws out of
												// setlanguage, and so out of the constructor.
												index_limbaj=int.Parse(vallimba[0]);
												break;
											}
										}
										fisaux.Close();
									}
									if (index_limbaj>0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
									{
										fisaux=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
										linie=null;
										string[] valori=null;            
										while ((linie=fisaux.ReadLine())!=null)
										{
											valori=linie.Split('	');
											// Example: index_limbaj 2 replaces valori[3] with
											// valori[5], so the line needs at least 6 fields.
											if (valori.Length>this.index_limbaj+3)
												ProcessControls(this,valori[3],valori[this.index_limbaj+3]);
										}
										fisaux.Close();
									}
								}
							}
					}
					fis.Close();
				}
			}
			else
			{
				// Same language means nothing to translate.
				if (oldL!=newL)
				{
					if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
					{
						fis=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"); 
						linie=null;
						string[] vallimba=null;
						int indxold=-1,inndxnew=-1;
						while ((linie=fis.ReadLine())!=null)
						{
							vallimba=linie.Split('	');
							if (vallimba.Length>1 && vallimba[1]==oldL)
							{
								indxold=int.Parse(vallimba[0]);
							}
							else
								if (vallimba.Length>1 && vallimba[1]==newL)
							{
								inndxnew=int.Parse(vallimba[0]);
							}
						}
						fis.Close();
						if (indxold>=0 && inndxnew>=0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
						{
							fis=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"); 
							linie=null;
							string[] valori=null;            
							while ((linie=fis.ReadLine())!=null)
							{
								valori=linie.Split('	');
								// Example: indxold 1 and inndxnew 2 replace valori[4] with
								// valori[5], so the line needs more than 5 fields.
								if (valori.Length>indxold+3 && valori.Length>inndxnew+3)
									ProcessControls(this,valori[indxold+3],valori[inndxnew+3]);
							}
							fis.Close();
						}
					}
				}
			}
		}

		private void xpButton3_Click(object sender, System.EventArgs e)
		{
           // Cancel closes without touching any list or file.
           this.Close();
		}

		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Opens the selection list modally with this form as its argument; any exception
				// it throws is swallowed without a message.
				ListaPuncte_centrale lp=new ListaPuncte_centrale(this);
				lp.ShowDialog(this);
			}
			catch
			{}
		}

		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			// The image code is checked first, then the name; the trimmed name is written back to
			// the box before it is checked.
			if (this.cod.Text.Length<1)
			{
				MessageBox.Show("Nu ati selectat nici o imagine");
			}
			else
			{
				this.denumire.Text = this.denumire.Text.Trim();
				if (this.denumire.Text.Length==0)
				{
					MessageBox.Show("Nu ati ales nici o denumire pentru acest punct");
				}
				else
				{
					if (this.tipecran=="add")
					{
						// For each row, a name match is reported before a code match; a row whose
						// name matches is not also checked for its code.
						for(int i=0;i<this.parinte.puncteexistente.Items.Count;i++)
						{
							if (this.parinte.puncteexistente.Items[i].SubItems[0].Text==this.denumire.Text)
							{
								MessageBox.Show("Exista deja un tip de punct cu aceasta denumire!");
								return;
							}
							else
							if (this.parinte.puncteexistente.Items[i].SubItems[1].Text==this.cod.Text)
							{
								MessageBox.Show("Exista deja un tip de punct cu aceasta imagine atasata:\r\n\r\n\t"+this.parinte.puncteexistente.Items[i].SubItems[0].Text);
								return;
							}			
						}
						// The new type is added to four places: the parent list, the combobox,
						// lst_tip and addtip.
						this.parinte.puncteexistente.Items.Add(new ListViewItem(new string[]{this.denumire.Text,this.cod.Text})); 
						this.parinte.parinte.tippunct.Items.Add(this.denumire.Text);
						this.parinte.parinte.lst_tip.Items.Add(new ListViewItem(new string[]{this.denumire.Text,this.cod.Text})); 
						this.parinte.parinte.addtip(this.denumire.Text,this.cod.Text);

						// Overwrites the file with one "name<TAB>code" line per lst_tip row.
						StreamWriter fis = File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite_centrale.txt");
						try 
						{
							for(int i=0;i<this.parinte.parinte.lst_tip.Items.Count;i++)
							{
								fis.Write(this.parinte.parinte.lst_tip.Items[i].SubItems[0].Text+"	"+this.parinte.parinte.lst_tip.Items[i].SubItems[1].Text+"\r\n");
								fis.Flush();
							}
						} 
						finally 
						{
							if (fis != null) ((IDisposable)fis).Dispose();
						}
					}
					else
						if (this.tipecran=="edit")
					{
						// Duplicate checks skip a value that did not change. Example: old
						// "A<TAB>B" renamed to "C" with code B checks only the name C.
						string[] ceeavechie=this.fostadenumire.Split('	');
						for(int i=0;i<this.parinte.puncteexistente.Items.Count;i++)
						{
							if (ceeavechie[0]!=this.denumire.Text && this.parinte.puncteexistente.Items[i].SubItems[0].Text==this.denumire.Text)
							{
								MessageBox.Show("Exista deja un tip de punct cu aceasta denumire!");
								return;
							}
							else
							if (ceeavechie[1]!=this.cod.Text && this.parinte.puncteexistente.Items[i].SubItems[1].Text==this.cod.Text)
							{
								MessageBox.Show("Exista deja un tip de punct cu aceasta imagine atasata:\r\n\r\n\t"+this.parinte.puncteexistente.Items[i].SubItems[0].Text);
								return;
							}			
						}
						//canta in tabele
						for(int i=0;i<this.parinte.puncteexistente.Items.Count;i++)
						{
							// Only the first row matching both the old name and the old code is
							// updated, here and in lst_tip.
							if (this.parinte.puncteexistente.Items[i].SubItems[0].Text==ceeavechie[0] && this.parinte.puncteexistente.Items[i].SubItems[1].Text==ceeavechie[1])
							{
								this.parinte.puncteexistente.Items[i].SubItems[0].Text=this.denumire.Text;
								this.parinte.puncteexistente.Items[i].SubItems[1].Text=this.cod.Text;
								break;
							}
						}
						for(int i=0;i<this.parinte.parinte.lst_tip.Items.Count;i++)
						{
							if (this.parinte.parinte.lst_tip.Items[i].SubItems[0].Text==ceeavechie[0] && this.parinte.parinte.lst_tip.Items[i].SubItems[1].Text==ceeavechie[1])
							{
								this.parinte.parinte.lst_tip.Items[i].SubItems[0].Text=this.denumire.Text;
								this.parinte.parinte.lst_tip.Items[i].SubItems[1].Text=this.cod.Text;
								break;
							}
						}
						// The combobox holds names only, so it changes only on a rename.
						if (ceeavechie[0]!=this.denumire.Text)
						{
							//schimba denun in combobox
							for(int i=0;i<this.parinte.parinte.tippunct.Items.Count;i++)
							{
								if (this.parinte.parinte.tippunct.Items[i].ToString()==ceeavechie[0])
								{
									this.parinte.parinte.tippunct.Items[i]=this.denumire.Text;
									break;
								}
							}

						}
						this.parinte.parinte.edittip(ceeavechie[0],ceeavechie[1],this.denumire.Text,this.cod.Text);

						// Unlike the add branch, this rewrite is built from the parent's
						// puncteexistente list rather than lst_tip.
						StreamWriter fis = File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"image"+Path.DirectorySeparatorChar+"puncte_definite_centrale.txt");
						try 
						{
							for(int i=0;i<this.parinte.puncteexistente.Items.Count;i++)
							{
								fis.WriteLine(this.parinte.puncteexistente.Items[i].SubItems[0].Text+"	"+this.parinte.puncteexistente.Items[i].SubItems[1].Text);
								fis.Flush();
							}
						} 
						finally 
						{
							if (fis != null) ((IDisposable)fis).Dispose();
						}
						// in fisierul text
						if (ceeavechie[0]!=this.denumire.Text)
						{
							//schimb in lista de la ade adaugat client
							for(int i=0;i<this.parinte.parinte.listView1.Items.Count;i++)
							{
								if (this.parinte.parinte.listView1.Items[i].SubItems[8].Text==ceeavechie[0])
								{
									this.parinte.parinte.listView1.Items[i].SubItems[8].Text=this.denumire.Text;
								}
							}
							fis = File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti_centrali.txt");
							try 
							{
								for(int i=0;i<this.parinte.parinte.listView1.Items.Count;i++)
								{
									fis.WriteLine(this.parinte.parinte.listView1.Items[i].SubItems[0].Text+"	"+
										this.parinte.parinte.listView1.Items[i].SubItems[1].Text+"	"+
										this.parinte.parinte.listView1.Items[i].SubItems[2].Text+"	"+
										this.parinte.parinte.listView1.Items[i].SubItems[3].Text+"	"+
										this.parinte.parinte.listView1.Items[i].SubItems[4].Text+"	"+
										this.parinte.parinte.listView1.Items[i].SubItems[5].Text+"	"+
										this.parinte.parinte.listView1.Items[i].SubItems[6].Text+"	"+
										this.parinte.parinte.listView1.Items[i].SubItems[7].Text+"	"+
										this.parinte.parinte.listView1.Items[i].SubItems[8].Text+"	"+
										this.parinte.parinte.listView1.Items[i].SubItems[9].Text+"	"+
										this.parinte.parinte.listView1.Items[i].SubItems[10].Text+"	"+
										this.parinte.parinte.listView1.Items[i].SubItems[11].Text+"	"+
										this.parinte.parinte.listView1.Items[i].SubItems[12].Text+"	"+
										this.parinte.parinte.listView1.Items[i].SubItems[13].Text+"	"+
										this.parinte.parinte.listView1.Items[i].SubItems[14].Text+"	"+
										this.parinte.parinte.listView1.Items[i].SubItems[15].Text+"	"+
										this.parinte.parinte.listView1.Items[i].SubItems[16].Text+"	"+
										this.parinte.parinte.listView1.Items[i].SubItems[17].Text+"	"+
										this.parinte.parinte.listView1.Items[i].SubItems[18].Text+"	"+
										this.parinte.parinte.listView1.Items[i].SubItems[19].Text+"	"+
										this.parinte.parinte.listView1.Items[i].SubItems[20].Text);
									fis.Flush();
								}
							} 
							finally 
							{
								if (fis != null) ((IDisposable)fis).Dispose();
							}
						}

					}
					// Reached after a successful add or edit, or when tipecran is neither value;
					// failed checks return earlier and leave the form open.
					this.Close();
				}
			}
		}
	}
}
