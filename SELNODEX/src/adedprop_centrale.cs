/*
 * A dialog that adds or edits one central property (a code, a name and a type) owned by a
 * proprietati_centrale window. On Save it checks the input, then updates the parent's props list,
 * calls the grandparent's addprop or editprop, and sets the text of the matching P1–P10 member.
 * Whether it adds or edits depends on whether cbx_cod is enabled. After either branch it rewrites
 * proprietati_centrale.txt in the current directory from the list contents. When built, it
 * translates its own control texts from tab-separated files under config.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using Joaqs.UI;
using System.IO;
using SELNODEX;
namespace SELNODEX
{
	/// <summary>
	/// Summary description for adedprop.
	/// </summary>
	public class adedprop_centrale : System.Windows.Forms.Form
	{
		internal Joaqs.UI.XpComboBox cbx_cod;
		internal Joaqs.UI.InputTextBox txt_name;
		internal Joaqs.UI.XpComboBox cbx_type;
		private Joaqs.UI.XpButton xpButton1;
		private Joaqs.UI.XpButton xpButton2;
		private Label label1;
		private Label label2;
		private Label label3;
		///<summary>
		///Required designer variable.
		///</summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The default language name is "romana"; while index_limbaj stays 0, setlanguage leaves
		/// the texts untranslated.
		/// </summary>
		internal string limbaj="romana";
		internal int index_limbaj=0;
		/// <summary>
		/// A hidden box holding stock details as "a,b;c,d" pairs; stoc_Click reads it, and Save
		/// wraps it as "Stoc(...)".
		/// </summary>
		internal TextBox detalii;
		/// <summary>
		/// The parent must not be null, because Save reads parinte.props and parinte.parinte
		/// without checks.
		/// </summary>
		private proprietati_centrale parinte=null;
		private XpButton stoc;
		public adedprop_centrale(proprietati_centrale parinte)
		{
			//
			// Required for Windows Form Designer support
			//
			this.parinte=parinte;
			InitializeComponent();
			// This must run after InitializeComponent, since it replaces texts of controls that
			// must already exist.
			setlanguage(0,"","");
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
			this.cbx_cod = new Joaqs.UI.XpComboBox();
			this.txt_name = new Joaqs.UI.InputTextBox();
			this.cbx_type = new Joaqs.UI.XpComboBox();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.detalii = new System.Windows.Forms.TextBox();
			this.stoc = new Joaqs.UI.XpButton();
			this.SuspendLayout();
			// 
			// cbx_cod
			// 
			this.cbx_cod.BackColor = System.Drawing.Color.FromArgb(((System.Byte) (208)), ((System.Byte) (221)), ((System.Byte) (229)));
			this.cbx_cod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbx_cod.Location = new System.Drawing.Point(88, 4);
			this.cbx_cod.Name = "cbx_cod";
			this.cbx_cod.Size = new System.Drawing.Size(154, 21);
			this.cbx_cod.TabIndex = 0;
			// 
			// txt_name
			// 
			this.txt_name.BackColor = System.Drawing.Color.FromArgb(((System.Byte) (208)), ((System.Byte) (221)), ((System.Byte) (229)));
			this.txt_name.Location = new System.Drawing.Point(88, 32);
			this.txt_name.Name = "txt_name";
			this.txt_name.Size = new System.Drawing.Size(154, 20);
			this.txt_name.TabIndex = 1;
			// 
			// cbx_type
			// 
			this.cbx_type.BackColor = System.Drawing.Color.FromArgb(((System.Byte) (208)), ((System.Byte) (221)), ((System.Byte) (229)));
			this.cbx_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbx_type.Items.AddRange(new object[] {
															"Number",
															"Text",
															"Stoc"});
			this.cbx_type.Location = new System.Drawing.Point(88, 58);
			this.cbx_type.Name = "cbx_type";
			this.cbx_type.Size = new System.Drawing.Size(154, 21);
			this.cbx_type.TabIndex = 0;
			this.cbx_type.SelectedIndexChanged += new System.EventHandler(this.cbx_type_SelectedIndexChanged);
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(33, 84);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(87, 22);
			this.xpButton1.TabIndex = 2;
			this.xpButton1.Text = "Save";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// xpButton2
			// 
			this.xpButton2.Location = new System.Drawing.Point(124, 84);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(87, 22);
			this.xpButton2.TabIndex = 2;
			this.xpButton2.Text = "Cancel";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(2, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 14);
			this.label1.TabIndex = 3;
			this.label1.Text = "Code";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(2, 36);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 14);
			this.label2.TabIndex = 3;
			this.label2.Text = "Name";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(2, 62);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 14);
			this.label3.TabIndex = 3;
			this.label3.Text = "Type";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// detalii
			// 
			this.detalii.Location = new System.Drawing.Point(220, 86);
			this.detalii.Name = "detalii";
			this.detalii.Size = new System.Drawing.Size(20, 20);
			this.detalii.TabIndex = 7;
			this.detalii.Visible = false;
			// 
			// stoc
			// 
			this.stoc.Location = new System.Drawing.Point(202, 58);
			this.stoc.Name = "stoc";
			this.stoc.Size = new System.Drawing.Size(40, 22);
			this.stoc.TabIndex = 6;
			this.stoc.Text = "Detalii";
			this.stoc.Click += new System.EventHandler(this.stoc_Click);
			// 
			// adedprop_centrale
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(245, 109);
			this.Controls.Add(this.cbx_type);
			this.Controls.Add(this.detalii);
			this.Controls.Add(this.txt_name);
			this.Controls.Add(this.stoc);
			this.Controls.Add(this.cbx_cod);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.xpButton2);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Name = "adedprop_centrale";
			this.Text = "Add central attribute";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		

		/// <summary>
		/// Recursively replaces any text exactly equal to oldt on this control and every
		/// descendant. Menu strips are handled through SetToolStripItems, and list view column
		/// headers are also checked; the control kind is found by matching the lowercased type
		/// name.
		/// </summary>
		public void ProcessControls(Control ctrl, String oldt, String newt)
		{
			if (ctrl.Text==oldt) 
			{
				ctrl.Text=newt;
			}
			foreach (Control crl in ctrl.Controls)
			{
				if (crl.Text==oldt) 
				{
					crl.Text=newt;
				}
				if(crl.GetType().ToString().ToLower().IndexOf("menustrip")>=0) 
				{
					SetToolStripItems(((MenuStrip)crl).Items,oldt,newt);
				}
				if(crl.GetType().ToString().ToLower().IndexOf("listview")>=0) 
				{
					foreach(ColumnHeader col in ((ListView)crl).Columns) 
					{
						if(col.Text==oldt) 
						{
							col.Text=newt;
						}
					}
				}
				ProcessControls(crl, oldt,newt);
			}
		}

		/// <summary>
		/// Only ToolStripMenuItem entries are renamed and descended into; other item kinds are
		/// skipped. An error is shown in a message box instead of being thrown.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems, String oldt, String newt) 
		{
			try
			{
				foreach (Object crl in dropDownItems) 
				{
					ToolStripMenuItem tsi = crl as ToolStripMenuItem;
					if (tsi != null) 
					{
						if(tsi.Text==oldt) 
						{
							tsi.Text=newt;
						}
						if (tsi.HasDropDownItems) 
						{
							this.SetToolStripItems(tsi.DropDownItems, oldt, newt);
						}
					}
				}
			}
			catch(Exception er) 
			{
				MessageBox.Show(er.Message,"SetToolStripItems",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// If tip is 0, the current language comes from config files; any other tip translates from
		/// oldL to newL. Both paths map a language name to a numeric index through limbaje.txt,
		/// which holds "index&lt;TAB&gt;name" lines. They then swap texts column by column using
		/// meniu.txt.
		/// </summary>
		internal void setlanguage(int tip, String oldL, String newL)
		{
			if(tip==0) // La incarcarea aplicatiei
			{
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config" +Path.DirectorySeparatorChar +"setari_curente.txt"))
				{
					StreamReader masina = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config" +Path.DirectorySeparatorChar +"setari_curente.txt");
					String linie_curenta=null;
					while ((linie_curenta=masina.ReadLine())!=null) 
					{
						// "Limbaj:" is 7 characters, so Length>8 requires at least two characters
						// after it. For example, "Limbaj: english" gives "english" after
						// Substring(7) and the trims.
						if(linie_curenta.IndexOf("Limbaj:")==0 && linie_curenta.Length>8) 
						{
							limbaj=linie_curenta.Substring(7).Trim().Trim('\t');
							if(limbaj !="romana") 
							{
								if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config" +Path.DirectorySeparatorChar +"limbaje.txt"))
								{
									StreamReader masinaS = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config" +Path.DirectorySeparatorChar +"limbaje.txt");
									String linie_curentaS=null;
									String[] linieS=null;
									while ((linie_curentaS=masinaS.ReadLine())!=null) 
									{
										linieS=linie_curentaS.Split('\t');
										// The first matching line wins. int.Parse throws if the
										// first column is not a number.
										if(linieS.Length>1 && linieS[1]==limbaj) 
										{
											index_limbaj=int.Parse(linieS[0]);
											break;
										}
									}
									masinaS.Close();
								}
								// An index of 0 would map column 3 onto itself, so translation
								// only runs for positive indexes.
								if(index_limbaj>0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config" +Path.DirectorySeparatorChar +"meniu.txt"))
								{
									StreamReader masinaS = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config" +Path.DirectorySeparatorChar +"meniu.txt");
									String linie_curentaS=null;
									String[] linieS=null;
									while ((linie_curentaS=masinaS.ReadLine())!=null) 
									{
										linieS=linie_curentaS.Split('\t');
										// meniu.txt columns are offset by 3: for language index n,
										// the text is in column n+3. A line with too few columns
										// is skipped.
										if (linieS.Length>index_limbaj+3)
											ProcessControls(this, linieS[3], linieS[index_limbaj+3]);
									}
									masinaS.Close();
								}
							}
						}
					}
					masina.Close();
				}

			}
			else //Schimbarea din limba veche in limba noua
			{
				if(oldL!=newL)
				{
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config" +Path.DirectorySeparatorChar +"limbaje.txt"))
					{
						StreamReader masinaS = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config" +Path.DirectorySeparatorChar +"limbaje.txt");
						String linie_curentaS=null;
						String[] linieS=null;
						int index_limbaj1=-1;
						int index_limbaj2=-1;
						// Unlike the load path this loop has no break, so if a name appears more
						// than once, the last match sets the index.
						while ((linie_curentaS=masinaS.ReadLine())!=null) 
						{
							linieS=linie_curentaS.Split('\t');
							if(linieS.Length>1 && linieS[1]==oldL) 
							{
								index_limbaj1=int.Parse(linieS[0]);
							}
							else if (linieS.Length>1 && linieS[1]==newL) 
							{
								index_limbaj2=int.Parse(linieS[0]);
							}
						}
						masinaS.Close();
						if(index_limbaj1>=0 && index_limbaj2>=0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config" +Path.DirectorySeparatorChar +"meniu.txt"))
						{
							StreamReader masinaS2 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config" +Path.DirectorySeparatorChar +"meniu.txt");
							String linie_curenta2=null;
							String[] linie2=null;
							while ((linie_curenta2=masinaS2.ReadLine())!=null) 
							{
								linie2=linie_curenta2.Split('\t');
								// Both columns must exist. For indexes 1 and 2, the line needs
								// more than 5 fields so that columns 4 and 5 can be read.
								if (linie2.Length>Math.Max(index_limbaj1,index_limbaj2)+3)
									ProcessControls(this, linie2[index_limbaj1+3], linie2[index_limbaj2+3]);
							}
							masinaS2.Close();
						}
					}
				}
			}
		}

		/// <summary>
		/// Add path (cbx_cod enabled) versus edit path (disabled). Each validation failure shows a
		/// message and returns before anything is changed or written.
		/// </summary>
		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			String props=cbx_type.Text;
			if(cbx_cod.Enabled) 
			{
				// A code shorter than two characters counts as not chosen; "P1" passes.
				if(cbx_cod.Text.Length<2) 
				{
					MessageBox.Show("Nu ati ales nici o proprietate spre a fi adaugata!");
					return;
				}
				txt_name.Text=txt_name.Text.Trim();
				if(txt_name.Text.Length<1) 
				{
					MessageBox.Show("Nu ati ales nici o denumire pentru aceasta proprietate!");
					return;
				}
				if(cbx_type.Text.Length<2) 
				{
					MessageBox.Show("Nu ati ales tipul proprietatii!");
					return;
				}
				if(cbx_type.Text=="Stoc") 
				{
					// The list shows "Stoc(details)", but addprop and editprop receive the plain
					// type text "Stoc".
					props="Stoc("+detalii.Text+")";
				}
				parinte.props.Items.Add(new ListViewItem(new String[] {cbx_cod.Text,txt_name.Text,props}));
				parinte.parinte.addprop(cbx_cod.Text,txt_name.Text,cbx_type.Text);
				// Codes other than P1–P10 leave those members untouched. On add, the width is also
				// set to 60.
				switch(cbx_cod.Text) 
				{
					case "P1":
						parinte.parinte.P1.Text=txt_name.Text;
						parinte.parinte.P1.Width=60;
						break;
					case "P2":
						parinte.parinte.P2.Text=txt_name.Text;
						parinte.parinte.P2.Width=60;
						break;
					case "P3":
						parinte.parinte.P3.Text=txt_name.Text;
						parinte.parinte.P3.Width=60;
						break;
					case "P4":
						parinte.parinte.P4.Text=txt_name.Text;
						parinte.parinte.P4.Width=60;
						break;
					case "P5":
						parinte.parinte.P5.Text=txt_name.Text;
						parinte.parinte.P5.Width=60;
						break;
					case "P6":
						parinte.parinte.P6.Text=txt_name.Text;
						parinte.parinte.P6.Width=60;
						break;
					case "P7":
						parinte.parinte.P7.Text=txt_name.Text;
						parinte.parinte.P7.Width=60;
						break;
					case "P8":
						parinte.parinte.P8.Text=txt_name.Text;
						parinte.parinte.P8.Width=60;
						break;
					case "P9":
						parinte.parinte.P9.Text=txt_name.Text;
						parinte.parinte.P9.Width=60;
						break;
					case "P10":
						parinte.parinte.P10.Text=txt_name.Text;
						parinte.parinte.P10.Width=60;
						break;
				}
				Close();
			}
			else 
			{
				txt_name.Text=txt_name.Text.Trim();
				if(txt_name.Text.Length<1) 
				{
					MessageBox.Show("Nu ati ales nici o denumire pentru aceasta proprietate!");
					return;
				}
				if(cbx_type.Text.Length<2) 
				{
					MessageBox.Show("Nu ati ales tipul proprietatii!");
					return;
				}
				if(cbx_type.Text=="Stoc") 
				{
					props="Stoc("+detalii.Text+")";
				}
				// Every row whose first column equals the code is updated, not only the first. If
				// no row matches, only the file rewrite below takes effect.
				for(int i=0;i<parinte.props.Items.Count;i++) 
				{
					if(parinte.props.Items[i].SubItems[0].Text==cbx_cod.Text) 
					{
						parinte.parinte.editprop(cbx_cod.Text,txt_name.Text,cbx_type.Text);
						parinte.props.Items[i].SubItems[1].Text=txt_name.Text;
						parinte.props.Items[i].SubItems[2].Text=props;
						switch(cbx_cod.Text) 
						{
							case "P1":
								parinte.parinte.P1.Text=txt_name.Text;
								break;
							case "P2":
								parinte.parinte.P2.Text=txt_name.Text;
								break;
							case "P3":
								parinte.parinte.P3.Text=txt_name.Text;
								break;
							case "P4":
								parinte.parinte.P4.Text=txt_name.Text;
								break;
							case "P5":
								parinte.parinte.P5.Text=txt_name.Text;
								break;
							case "P6":
								parinte.parinte.P6.Text=txt_name.Text;
								break;
							case "P7":
								parinte.parinte.P7.Text=txt_name.Text;
								break;
							case "P8":
								parinte.parinte.P8.Text=txt_name.Text;
								break;
							case "P9":
								parinte.parinte.P9.Text=txt_name.Text;
								break;
							case "P10":
								parinte.parinte.P10.Text=txt_name.Text;
								break;
						}
					}
				}
				Close();
			}
			
			// This runs after Close in both branches and uses File.CreateText, which overwrites
			// the file. It writes one "code<TAB>name<TAB>type" line per list row.
			StreamWriter save=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"proprietati_centrale.txt");
			
			try
			{
				for(int i=0;i<parinte.props.Items.Count;i++) 
				{
					save.WriteLine(parinte.props.Items[i].SubItems[0].Text+"\t"+parinte.props.Items[i].SubItems[1].Text+"\t"+parinte.props.Items[i].SubItems[2].Text);
					save.Flush();
				}
			}
			finally
			{
				if(save!=null) save.Dispose();
			}
		}

		/// <summary>
		/// With "Stoc" selected, the combo narrows so it does not cover the stoc button. At x=88, a
		/// width of 154 reaches 242, past the button at 202; a width of 112 stops at 200.
		/// </summary>
		private void cbx_type_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cbx_type.Text=="Stoc") 
			{
				cbx_type.Size=new Size(112,21);
			}
			else 
			{
				cbx_type.Size=new Size(154,21);
			}
		}

		/// <summary>
		/// Fills the stoc_central list from detalii before showing it modally. Empty segments and
		/// segments that do not split into exactly two comma parts are skipped. For example,
		/// "a,1;;b" adds only the row (a,1).
		/// </summary>
		private void stoc_Click(object sender, System.EventArgs e)
		{
			stoc_central ad=new stoc_central(this);
			if(detalii.Text.Length>0) 
			{
				String[] obiecte=detalii.Text.Split(';');
				for(int i=0;i<obiecte.Length;i++) 
				{
					if(obiecte[i].Length>0) 
					{
						String[] tmp=obiecte[i].Split(',');
						if(tmp.Length==2) 
						{
							ad.obiecte.Items.Add(new ListViewItem(new string[] {tmp[0],tmp[1]}));
						}
					}
				}
			}
			ad.ShowDialog();
		}

		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
