/*
 * Matches a vehicle's saved visit points against the sensor events of that day's report and turns
 * each matched point into a client row, then appends the rows to clienti.txt and to the owner's
 * list. The constructor loads zone bounds from limite.txt and applies the configured language. The
 * left GET button reads the selected saved file and raport_io.txt, pairs each point with the event
 * nearest the middle of its visit interval through centrat, and fills lista_clienti and the harti
 * combo. The right GET button checks rows that mention the chosen zone, and SET collapses checked
 * rows to that zone. SAVE refuses while any row still lists several zones, then computes X/Y
 * through the owner's helpers and writes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SELNODEX
{
	public class RunImpSz : System.Windows.Forms.Form
	{
		/// <summary>
		/// Saved-file selector whose text is split on '~': part 0 is the vehicle name and part 2 a
		/// date written as year-month-day.
		/// </summary>
		internal Joaqs.UI.XpComboBox fise;
		internal System.Windows.Forms.ListView lista_puncte;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private Joaqs.UI.XpButton xpButton6;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.Label comentarii;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private System.Windows.Forms.ColumnHeader columnHeader16;
		private System.Windows.Forms.ColumnHeader columnHeader17;
		private System.Windows.Forms.ColumnHeader columnHeader18;
		private System.Windows.Forms.ColumnHeader tip;
		private System.Windows.Forms.ColumnHeader columnHeader19;
		private System.Windows.Forms.ColumnHeader columnHeader20;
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
		internal System.Windows.Forms.ListView lista_clienti;
		/// <summary>
		/// Hidden list of zone boxes read from limite.txt: the columns are name, lat min, lat max,
		/// lon min, lon max, as used by the bounds test in the load handler.
		/// </summary>
		private System.Windows.Forms.ListView limite;
		private System.Windows.Forms.ColumnHeader columnHeader21;
		private System.Windows.Forms.ColumnHeader columnHeader22;
		private System.Windows.Forms.ColumnHeader columnHeader23;
		private System.Windows.Forms.ColumnHeader columnHeader24;
		private System.Windows.Forms.ColumnHeader columnHeader25;
		private Joaqs.UI.XpButton getm;
		private Joaqs.UI.XpButton getl;
		/// <summary>
		/// Holds the distinct zone names found for the loaded rows and drives the GET and SET
		/// buttons.
		/// </summary>
		internal Joaqs.UI.XpComboBox harti;
		internal System.Windows.Forms.ListView lista_senzori;
		/// <summary>
		/// Language name read from setari_curente.txt; "romana" is the base language, for which no
		/// texts are replaced.
		/// </summary>
		internal string limbaj="romana";
		/// <summary>
		/// Index of the configured language in limbaje.txt; it is an offset from column 3 of
		/// meniu.txt.
		/// </summary>
		internal int index_limbaj=0;
		/// <summary>
		/// Owning Import form: supplies gmstoseconds, and through its own parinte field the zone
		/// and coordinate helpers and the listView1 that SAVE fills.
		/// </summary>
		internal Import parinte=null;
		private System.ComponentModel.Container components = null;

		public RunImpSz(Import parinte)
		{
			//
			// Required for Windows Form Designer support
			//
			
			InitializeComponent();

			// Must run after InitializeComponent, because it rewrites the texts of controls that
			// already exist.
			setlanguage(0,"","");
			this.parinte=parinte;

			// limite.txt holds one zone per line with five tab-separated fields: name and four
			// bounds. A line with fewer fields is skipped.
			limite.Items.Clear();
			if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"limite.txt"))
			{
				System.IO.StreamReader sr=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"limite.txt");
				string linie=null;
				while((linie=sr.ReadLine())!=null)
				{
					string[] q=linie.Split('\t');
					// Fields after the fifth are dropped.
					if(q.Length>4)
						limite.Items.Add(new ListViewItem(new string[] {q[0],q[1],q[2],q[3],q[4]}));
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
			this.fise = new Joaqs.UI.XpComboBox();
			this.lista_puncte = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.xpButton6 = new Joaqs.UI.XpButton();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lista_senzori = new System.Windows.Forms.ListView();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.comentarii = new System.Windows.Forms.Label();
			this.lista_clienti = new System.Windows.Forms.ListView();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
			this.tip = new System.Windows.Forms.ColumnHeader();
			this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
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
			this.getm = new Joaqs.UI.XpButton();
			this.limite = new System.Windows.Forms.ListView();
			this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader25 = new System.Windows.Forms.ColumnHeader();
			this.harti = new Joaqs.UI.XpComboBox();
			this.getl = new Joaqs.UI.XpButton();
			this.SuspendLayout();
			// 
			// fise
			// 
			this.fise.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.fise.Location = new System.Drawing.Point(84, 2);
			this.fise.Name = "fise";
			this.fise.Size = new System.Drawing.Size(212, 21);
			this.fise.TabIndex = 12;
			// 
			// lista_puncte
			// 
			this.lista_puncte.CheckBoxes = true;
			this.lista_puncte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.columnHeader1,
																							this.columnHeader2,
																							this.columnHeader3,
																							this.columnHeader4,
																							this.columnHeader5});
			this.lista_puncte.FullRowSelect = true;
			this.lista_puncte.GridLines = true;
			this.lista_puncte.Location = new System.Drawing.Point(2, 26);
			this.lista_puncte.MultiSelect = false;
			this.lista_puncte.Name = "lista_puncte";
			this.lista_puncte.Size = new System.Drawing.Size(454, 450);
			this.lista_puncte.TabIndex = 9;
			this.lista_puncte.UseCompatibleStateImageBehavior = false;
			this.lista_puncte.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Denumire Punct";
			this.columnHeader1.Width = 138;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Adresa";
			this.columnHeader2.Width = 40;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Tip Punct";
			this.columnHeader3.Width = 86;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Vizita";
			this.columnHeader4.Width = 162;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Alte Informatii";
			this.columnHeader5.Width = 90;
			// 
			// xpButton6
			// 
			this.xpButton6.Location = new System.Drawing.Point(849, 504);
			this.xpButton6.Name = "xpButton6";
			this.xpButton6.Size = new System.Drawing.Size(63, 20);
			this.xpButton6.TabIndex = 11;
			this.xpButton6.Text = "SET";
			this.xpButton6.Click += new System.EventHandler(this.xpButton6_Click_1);
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.Location = new System.Drawing.Point(0, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(82, 18);
			this.label1.TabIndex = 10;
			this.label1.Text = "Fisiere salvate";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label2.Location = new System.Drawing.Point(460, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(90, 18);
			this.label2.TabIndex = 10;
			this.label2.Text = "Senzori";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lista_senzori
			// 
			this.lista_senzori.CheckBoxes = true;
			this.lista_senzori.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.columnHeader6,
																							this.columnHeader7,
																							this.columnHeader8,
																							this.columnHeader9,
																							this.columnHeader10});
			this.lista_senzori.FullRowSelect = true;
			this.lista_senzori.GridLines = true;
			this.lista_senzori.Location = new System.Drawing.Point(458, 26);
			this.lista_senzori.MultiSelect = false;
			this.lista_senzori.Name = "lista_senzori";
			this.lista_senzori.Size = new System.Drawing.Size(454, 450);
			this.lista_senzori.TabIndex = 9;
			this.lista_senzori.UseCompatibleStateImageBehavior = false;
			this.lista_senzori.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Senzor";
			this.columnHeader6.Width = 162;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "latitudine";
			this.columnHeader7.Width = 86;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "longitudine";
			this.columnHeader8.Width = 86;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Tip";
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "Moment";
			this.columnHeader10.Width = 90;
			// 
			// comentarii
			// 
			this.comentarii.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.comentarii.Location = new System.Drawing.Point(556, 8);
			this.comentarii.Name = "comentarii";
			this.comentarii.Size = new System.Drawing.Size(356, 18);
			this.comentarii.TabIndex = 10;
			this.comentarii.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lista_clienti
			// 
			this.lista_clienti.BackColor = System.Drawing.Color.PapayaWhip;
			this.lista_clienti.CheckBoxes = true;
			this.lista_clienti.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.columnHeader11,
																							this.columnHeader12,
																							this.columnHeader13,
																							this.columnHeader14,
																							this.columnHeader15,
																							this.columnHeader16,
																							this.columnHeader17,
																							this.columnHeader18,
																							this.tip,
																							this.columnHeader19,
																							this.columnHeader20,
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
			this.lista_clienti.ForeColor = System.Drawing.Color.Black;
			this.lista_clienti.FullRowSelect = true;
			this.lista_clienti.GridLines = true;
			this.lista_clienti.Location = new System.Drawing.Point(0, 478);
			this.lista_clienti.MultiSelect = false;
			this.lista_clienti.Name = "lista_clienti";
			this.lista_clienti.Size = new System.Drawing.Size(784, 204);
			this.lista_clienti.TabIndex = 13;
			this.lista_clienti.UseCompatibleStateImageBehavior = false;
			this.lista_clienti.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "Name";
			this.columnHeader11.Width = 150;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "Maps";
			this.columnHeader12.Width = 120;
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "Address";
			this.columnHeader13.Width = 250;
			// 
			// columnHeader14
			// 
			this.columnHeader14.Text = "X";
			this.columnHeader14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader14.Width = 0;
			// 
			// columnHeader15
			// 
			this.columnHeader15.Text = "Y";
			this.columnHeader15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader15.Width = 0;
			// 
			// columnHeader16
			// 
			this.columnHeader16.Text = "Distance";
			this.columnHeader16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader16.Width = 0;
			// 
			// columnHeader17
			// 
			this.columnHeader17.Text = "Time";
			this.columnHeader17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader17.Width = 0;
			// 
			// columnHeader18
			// 
			this.columnHeader18.Text = "Details";
			this.columnHeader18.Width = 0;
			// 
			// tip
			// 
			this.tip.Text = "type";
			this.tip.Width = 100;
			// 
			// columnHeader19
			// 
			this.columnHeader19.Text = "lat";
			this.columnHeader19.Width = 80;
			// 
			// columnHeader20
			// 
			this.columnHeader20.Text = "lon";
			this.columnHeader20.Width = 80;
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
			this.xpButton2.Location = new System.Drawing.Point(835, 660);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(77, 20);
			this.xpButton2.TabIndex = 11;
			this.xpButton2.Text = "SAVE";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// getm
			// 
			this.getm.Location = new System.Drawing.Point(786, 504);
			this.getm.Name = "getm";
			this.getm.Size = new System.Drawing.Size(57, 20);
			this.getm.TabIndex = 11;
			this.getm.Text = "GET";
			this.getm.Click += new System.EventHandler(this.getm_Click);
			// 
			// limite
			// 
			this.limite.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.columnHeader21,
																					 this.columnHeader22,
																					 this.columnHeader23,
																					 this.columnHeader24,
																					 this.columnHeader25});
			this.limite.FullRowSelect = true;
			this.limite.GridLines = true;
			this.limite.Location = new System.Drawing.Point(788, 526);
			this.limite.MultiSelect = false;
			this.limite.Name = "limite";
			this.limite.Size = new System.Drawing.Size(124, 92);
			this.limite.TabIndex = 14;
			this.limite.UseCompatibleStateImageBehavior = false;
			this.limite.View = System.Windows.Forms.View.Details;
			this.limite.Visible = false;
			// 
			// columnHeader21
			// 
			this.columnHeader21.Text = "H";
			this.columnHeader21.Width = 20;
			// 
			// columnHeader22
			// 
			this.columnHeader22.Text = "Lm";
			this.columnHeader22.Width = 26;
			// 
			// columnHeader23
			// 
			this.columnHeader23.Text = "LM";
			this.columnHeader23.Width = 27;
			// 
			// columnHeader24
			// 
			this.columnHeader24.Text = "lm";
			this.columnHeader24.Width = 23;
			// 
			// columnHeader25
			// 
			this.columnHeader25.Text = "lM";
			this.columnHeader25.Width = 23;
			// 
			// harti
			// 
			this.harti.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.harti.Location = new System.Drawing.Point(786, 480);
			this.harti.Name = "harti";
			this.harti.Size = new System.Drawing.Size(126, 21);
			this.harti.TabIndex = 12;
			// 
			// getl
			// 
			this.getl.Location = new System.Drawing.Point(296, 2);
			this.getl.Name = "getl";
			this.getl.Size = new System.Drawing.Size(78, 20);
			this.getl.TabIndex = 11;
			this.getl.Text = "GET";
			this.getl.Click += new System.EventHandler(this.xpButton6_Click);
			// 
			// RunImpSz
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(912, 681);
			this.Controls.Add(this.limite);
			this.Controls.Add(this.lista_clienti);
			this.Controls.Add(this.fise);
			this.Controls.Add(this.lista_puncte);
			this.Controls.Add(this.xpButton6);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lista_senzori);
			this.Controls.Add(this.comentarii);
			this.Controls.Add(this.xpButton2);
			this.Controls.Add(this.getm);
			this.Controls.Add(this.harti);
			this.Controls.Add(this.getl);
			this.Name = "RunImpSz";
			this.Text = "RunImp";
			this.ResumeLayout(false);

		}
		#endregion
		#region general - schimbare limba limbaj
		/// <summary>
		/// Walks the control tree depth first and replaces every text exactly equal to oldt
		/// (case-sensitive) with newt, covering control texts, ListView column headers and
		/// MenuStrip items. Replacements from meniu.txt are applied in file order, so a translated
		/// text that equals a later line's base text is replaced again.
		/// </summary>
		public void ProcessControls(Control ctrl, string oldt, string newt)
		{ 
			if(ctrl.Text==oldt)
			{
				ctrl.Text=newt;
			}
			foreach(Control ctl in ctrl.Controls)
			{
				if(ctl.Text==oldt)
				{
					ctl.Text=newt;
				}
				// Control types are detected by a substring of their lowercased full type name
				// rather than by a type test.
				if(ctl.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
				{
					SetToolStripItems(((MenuStrip)ctl).Items,oldt,newt);
				}
				if(ctl.GetType().ToString().ToLower().IndexOf("listview")>=0)
				{
					foreach(ColumnHeader ch in ((ListView)ctl).Columns)
					{
						if(ch.Text==oldt)
						{
							ch.Text=newt;
						}
					}
				}
				ProcessControls(ctl,oldt,newt);
			}
		} 
		/// <summary>
		/// Recurses into submenus of each ToolStripMenuItem; items of other ToolStrip types are
		/// skipped together with their children.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt, string newt) 
		{ 
			try
			{
				foreach(Object items in dropDownItems) 
				{ 
					ToolStripMenuItem dropDownItem = items as ToolStripMenuItem; 
					if (dropDownItem != null) 
					{
						if(dropDownItem.Text==oldt)
						{
							dropDownItem.Text=newt;
						}
						if (dropDownItem.HasDropDownItems) 
						{ 
							SetToolStripItems(dropDownItem.DropDownItems,oldt,newt); 
						} 
					} 
				}
			}
			catch(Exception e)
			{
				// An exception is shown and the rest of this collection is left untranslated.
				MessageBox.Show(e.Message,"SetToolStripItems",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}	
		/// <summary>
		/// tip 0 applies the configured language at startup; any other tip switches the texts from
		/// language oldL to language newL.
		/// </summary>
		internal void setlanguage(int tip,string oldL,string newL)
		{
			if(tip==0)
			{
				if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt"))
				{
					System.IO.StreamReader sr=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt");
					string linie=null;
					while((linie=sr.ReadLine())!=null)
					{
						// "Limbaj:" is 7 characters, so Length>8 requires at least two characters
						// after the colon; the trimmed rest becomes the language name.
						if(linie.IndexOf("Limbaj:")==0 && linie.Length>8)
						{
							limbaj=linie.Substring(7).Trim().Trim('\t');
							if(limbaj!="romana")
							{
								if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt"))
								{
									System.IO.StreamReader sr2=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
									string linie2=null;
									string[] s=null;
									while((linie2=sr2.ReadLine())!=null)
									{
										s=linie2.Split('\t');
										// limbaje.txt lines are "index<TAB>name"; the first
										// matching name wins.
										if(s.Length>1 && s[1]==limbaj)
										{
											index_limbaj=int.Parse(s[0]);
											break;
										}
									}
									sr2.Close();
								}
								// Index 0 would map column 3 onto itself, so only a positive index
								// triggers translation.
								if(index_limbaj>0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt")) 
								{
									System.IO.StreamReader sr2=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt");
									string linie2=null;
									string[] s=null;
									while((linie2=sr2.ReadLine())!=null)
									{
										s=linie2.Split('\t');
										// In meniu.txt, column 3 holds the base text and column
										// 3+index holds its translation. Lines with too few
										// columns are skipped.
										if(s.Length>index_limbaj+3)
											ProcessControls(this,s[3],s[index_limbaj+3]);
									}
									sr2.Close();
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
					if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt"))
					{
						System.IO.StreamReader sr2=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
						string linie2=null;
						string[] s=null;
						int x=-1;
						int y=-1;
						while((linie2=sr2.ReadLine())!=null)
						{
							s=linie2.Split('\t');
							// Unlike the startup branch there is no break, so the last line
							// matching each name decides x and y.
							if(s.Length>1 && s[1]==oldL)
							{
								x=int.Parse(s[0]);
							}
							else if(s.Length>1 && s[1]==newL)
							{
								y=int.Parse(s[0]);
							}
						}
						sr2.Close();
						// Both languages must be found; index 0 is allowed here and means the base
						// texts in column 3. Example: x=0 and y=2 replace s1[3] with s1[5], which
						// needs at least six columns.
						if(x>=0 && y>=0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt")) 
						{
							System.IO.StreamReader sr=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt");
							string linie=null;
							string[] s1=null;
							while((linie=sr.ReadLine())!=null)
							{
								s1=linie.Split('\t');
								if(s1.Length>Math.Max(x,y)+3)
									ProcessControls(this,s1[x+3],s1[y+3]);
							}
							sr.Close();
						}
					}
				}
			}
		}
		#endregion
		#region general - functii calcul timpi logistic - suprapunere
		/// <summary>
		/// Converts three "h:m:s" strings to seconds after midnight and, when moment lies inside
		/// the inclusive interval, returns its distance in seconds from the interval's integer
		/// midpoint. Example: 08:00:00 to 08:10:00 gives 28800 and 29400 with midpoint 29100, so
		/// moment 08:04:00 (29040) yields 60. A moment outside the interval, a parse failure, or
		/// fewer than three parts gives -1. An interval whose end is before its start contains no
		/// moment.
		/// </summary>
		public int centrat(string dela1,string panala1,string moment)
		{
			try
			{
				string[] beg1=dela1.Split(':');
				int h11=int.Parse(beg1[0]);
				int m11=int.Parse(beg1[1]);
				int s11=int.Parse(beg1[2]);
				if(h11<0 || h11>23 || m11<0 || m11>59 || s11<0 || s11>59) return -1;
				int b1=h11*3600+m11*60+s11;

				string[] beg2=panala1.Split(':');
				int h12=int.Parse(beg2[0]);
				int m12=int.Parse(beg2[1]);
				int s12=int.Parse(beg2[2]);
				if(h12<0 || h12>23 || m12<0 || m12>59 || s12<0 || s12>59) return -1;
				int e1=h12*3600+m12*60+s12;
				
				string[] beg3=moment.Split(':');
				int h13=int.Parse(beg3[0]);
				int m13=int.Parse(beg3[1]);
				int s13=int.Parse(beg3[2]);
				if(h13<0 || h13>23 || m13<0 || m13>59 || s13<0 || s13>59) return 0;
				int p=h13*3600+m13*60+s13;
				if(b1<=p && p<=e1)
				{
					// (b1+e1)/2 is integer division, so an odd sum drops the half second.
					return (int)Math.Round((decimal)Math.Abs((((b1+e1)/2-p))));
				}
				return -1;
			}
			catch
			{
				return -1;
			}
		}

		/// <summary>
		/// Returns the overlap in seconds of two "h:m:s" intervals. Example: 08:00:00–09:00:00 and
		/// 08:30:00–10:00:00 give 09:00 minus 08:30, which is 1800. Disjoint or merely touching
		/// intervals, out-of-range fields and parse failures all give 0.
		/// </summary>
		public int suprapunere(string dela1,string panala1,string dela2,string panala2)
		{
			try
			{
				string[] beg1=dela1.Split(':');
				int h11=int.Parse(beg1[0]);
				int m11=int.Parse(beg1[1]);
				int s11=int.Parse(beg1[2]);
				if(h11<0 || h11>23 || m11<0 || m11>59 || s11<0 || s11>59) return 0;
				int b1=h11*3600+m11*60+s11;

				string[] beg2=panala1.Split(':');
				int h12=int.Parse(beg2[0]);
				int m12=int.Parse(beg2[1]);
				int s12=int.Parse(beg2[2]);
				if(h12<0 || h12>23 || m12<0 || m12>59 || s12<0 || s12>59) return 0;
				int e1=h12*3600+m12*60+s12;
				
				string[] beg3=dela2.Split(':');
				int h13=int.Parse(beg3[0]);
				int m13=int.Parse(beg3[1]);
				int s13=int.Parse(beg3[2]);
				if(h13<0 || h13>23 || m13<0 || m13>59 || s13<0 || s13>59) return 0;
				int b2=h13*3600+m13*60+s13;
				
				string[] beg4=panala2.Split(':');
				int h14=int.Parse(beg4[0]);
				int m14=int.Parse(beg4[1]);
				int s14=int.Parse(beg4[2]);
				if(h14<0 || h14>23 || m14<0 || m14>59 || s14<0 || s14>59) return 0;
				int e2=h14*3600+m14*60+s14;

				if(Math.Max(b1,b2)>Math.Min(e1,e2))
				{
					return 0;
				}
				else
				{
					return Math.Min(e1,e2)-Math.Max(b1,b2);
				}
			}
			catch
			{
				return 0;
			}
		}

		
		#endregion
		#region Butoane
		/// <summary>
		/// Load handler wired to the GET button beside the file selector. All four outputs are
		/// cleared first, so a failed load leaves nothing from the previous file.
		/// </summary>
		private void xpButton6_Click(object sender, System.EventArgs e)
		{
			lista_puncte.Items.Clear();
			lista_senzori.Items.Clear();
			lista_clienti.Items.Clear();
			harti.Items.Clear();
			if(fise.Text.Length<2)
			{
				MessageBox.Show("Nu aveti nici un fisier salvat anterior selectat");
			}
			else
			{
				string[] q1,q2;
				DateTime data_fisier;
				q1=fise.Text.Split('~');
				q2=q1[2].Split('-');
				try
				{
					data_fisier=new DateTime(int.Parse(q2[0]),int.Parse(q2[1]),int.Parse(q2[2]));
				
					// Saved files live in import/<selected name>.txt; only lines with exactly five
					// fields are kept: name, address, type, visit "start~end", other info.
					System.IO.StreamReader sr=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"import"+System.IO.Path.DirectorySeparatorChar+fise.Text+".txt");
					string linie=null;
					string[] s;
					while((linie=sr.ReadLine())!=null)
					{
						s=linie.Split('\t');
						if(s.Length==5)
						{
							lista_puncte.Items.Add(new ListViewItem(new string[] {s[0],s[1],s[2],s[3],s[4]}));
						}
					}
					sr.Close();
					// The report path uses unpadded date parts, so month 3 and day 5 give the
					// folders "3" and "5", not "03" and "05".
					if(!System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"conflicte"+System.IO.Path.DirectorySeparatorChar+"zile"+System.IO.Path.DirectorySeparatorChar+data_fisier.Year.ToString()+System.IO.Path.DirectorySeparatorChar+data_fisier.Month.ToString()+System.IO.Path.DirectorySeparatorChar+data_fisier.Day.ToString()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"raport_io.txt"))
					{
						comentarii.Text="Nu exista raportul de senzori la masina "+q1[0]+" pe data de "+q1[2]+"!";
					}
					else
					{
						sr=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"conflicte"+System.IO.Path.DirectorySeparatorChar+"zile"+System.IO.Path.DirectorySeparatorChar+data_fisier.Year.ToString()+System.IO.Path.DirectorySeparatorChar+data_fisier.Month.ToString()+System.IO.Path.DirectorySeparatorChar+data_fisier.Day.ToString()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"raport_io.txt");
						linie=null;
						while((linie=sr.ReadLine())!=null)
						{
							s=linie.Split('\t');
							// A report row is kept when column 0 equals the date text and column 1
							// equals the vehicle name with dashes removed and lowercased, e.g.
							// "AB-12" becomes "ab12".
							if(s[0]==q1[2] && s[1]==q1[0].Replace("-","").ToLower())
							{
								// Sensor row columns: report field 3 as name, fields 5 and 6
								// passed through gmstoseconds as latitude and longitude, field 4
								// as type, field 2 as moment.
								lista_senzori.Items.Add(new ListViewItem(new string[] {s[3],parinte.gmstoseconds(s[5]).ToString(),parinte.gmstoseconds(s[6]).ToString(),s[4],s[2]}));
							}
						}
						sr.Close();
					}
					// This message also replaces the missing-report message, since a missing
					// report leaves the list empty.
					if(lista_senzori.Items.Count<1)
					{
						comentarii.Text="Nu exista evenimente in raportul de senzori al masinii "+q1[0]+" pe data de "+q1[2]+"!";
					}

					for(int i=0;i<lista_puncte.Items.Count;i++)
					{
						double[] d=new double[4];
						string[] perioada=lista_puncte.Items[i].SubItems[3].Text.Split('~');

						// 1000000 is a sentinel above any centrat result, which cannot exceed half
						// a day in seconds. The strict < keeps the earliest event on ties.
						int min=1000000;
						for(int j=0;j<lista_senzori.Items.Count;j++)
						{
							int cen=centrat(perioada[0],perioada[1],lista_senzori.Items[j].SubItems[4].Text);
							if(cen>=0 && cen<min)
							{	
								d[0]=j;
								d[1]=Double.Parse(lista_senzori.Items[j].SubItems[1].Text);
								d[2]=Double.Parse(lista_senzori.Items[j].SubItems[2].Text);
								d[3]=cen;
								min=cen;
							}
						}

						// Points with no event inside their visit interval stay unchecked and
						// produce no client row.
						if(min<1000000)
						{
							lista_puncte.Items[i].Checked=true;
							lista_senzori.Items[(int)d[0]].Checked=true;
							string lim="";
							for(int j=0;j<limite.Items.Count;j++)
							{
								// A zone qualifies when latitude and longitude lie strictly inside
								// its bounds, which pass through ll_s; the name is appended with a
								// trailing ';'.
								if(parinte.parinte.ll_s(limite.Items[j].SubItems[1].Text)<d[1] && d[1]<parinte.parinte.ll_s(limite.Items[j].SubItems[2].Text) && parinte.parinte.ll_s(limite.Items[j].SubItems[3].Text)<d[2] && d[2]<parinte.parinte.ll_s(limite.Items[j].SubItems[4].Text))
								{
									lim+=limite.Items[j].SubItems[0].Text+";";
								}
							}
							// When the matched names contain zonazoster, the result of zona_gauss
							// is appended after the trailing semicolon; otherwise the trailing ';'
							// is trimmed, so "A;B;" becomes "A;B".
							if(lim.IndexOf(parinte.parinte.zonazoster)>=0)
							{
                                string masinaZona = parinte.parinte.zona_gauss(d[1], d[2]);
								lim+=masinaZona;
							}
							else
							{
								lim=lim.Trim(';');
							}
							// Builds the 21 columns of lista_clienti: name, zones, "Bucuresti#"
							// plus the address with the outer '~' trimmed and the inner '~' turned
							// into spaces ("~Str~5~" gives "Bucuresti#Str 5"), X and Y
							// placeholders that SAVE overwrites, fixed 50 and 120, details from
							// other info, point type, lat, lon, and ten empty P columns.
							lista_clienti.Items.Add(new ListViewItem(new string[] {
																					  lista_puncte.Items[i].SubItems[0].Text,
																					  lim,
																					  "Bucuresti#"+lista_puncte.Items[i].SubItems[1].Text.Trim('~').Replace("~"," "),
																					  "0",
																					  "0",
																					  "50",
																					  "120",
																					  lista_puncte.Items[i].SubItems[4].Text,
																					  lista_puncte.Items[i].SubItems[2].Text,
																					  d[1].ToString(),
																					  d[2].ToString(),
																					  "",
																					  "",
																					  "",
																					  "",
																					  "",
																					  "",
																					  "",
																					  "",
																					  "",
																					  ""}));
						}
					}
					// Builds the distinct zone list for the harti combo. Duplicates are detected
					// as whole lines of a newline-joined string; an empty name is never
					// added.
					string zones="\n";
					for(int j=0;j<lista_clienti.Items.Count;j++)
					{
						string[] zoncic=lista_clienti.Items[j].SubItems[1].Text.Split(';');
						foreach(string z in zoncic) if(z.Length>0 && zones.IndexOf("\n"+z+"\n")<0) zones+=z+"\n";
					}
					// With no zones at all, splitting the trimmed empty string yields one empty
					// entry, so the combo gets a single blank item.
					string[] items=zones.Trim('\n').Split('\n');
					foreach(string item in items) harti.Items.Add(item);
					if(harti.Items.Count>0) harti.SelectedIndex=0;
				}
				catch(Exception ex)
				{
					// Any read or parse error is shown in full; lists may remain partly filled.
					MessageBox.Show(ex.ToString());
				}
			}

			
		}

		/// <summary>
		/// Checks each row whose zone text contains the selected name as a substring and unchecks
		/// all others, so "A" also matches a row "AB".
		/// </summary>
		private void getm_Click(object sender, System.EventArgs e)
		{
			for(int i=0;i<lista_clienti.Items.Count;i++)
				lista_clienti.Items[i].Checked=lista_clienti.Items[i].SubItems[1].Text.IndexOf(harti.Text)>=0;
		}

		/// <summary>
		/// SET: for checked rows whose ';'-separated zones include the selected name exactly,
		/// replaces the zone list with that single name; "A;B" with "B" selected becomes "B".
		/// </summary>
		private void xpButton6_Click_1(object sender, System.EventArgs e)
		{
			for(int i=0;i<lista_clienti.Items.Count;i++)
				if(lista_clienti.Items[i].Checked && Array.IndexOf(lista_clienti.Items[i].SubItems[1].Text.Split(';'),harti.Text)>=0)
					lista_clienti.Items[i].SubItems[1].Text=harti.Text;
		}

		/// <summary>
		/// SAVE: a ';' after the first character of a zone column means the map is still undecided;
		/// the message shows the 1-based row number and nothing is written.
		/// </summary>
		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			int i=0;
			for(;i<lista_clienti.Items.Count;i++)
				if(lista_clienti.Items[i].SubItems[1].Text.IndexOf(";")>0) {MessageBox.Show("La punctul "+(i+1).ToString()+" nu i s-a lamurit inca harta!"); return; }
			// AppendText creates clienti.txt if it is missing and keeps existing lines.
			System.IO.StreamWriter sw=System.IO.File.AppendText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"clienti.txt");
			try
			{
				for(i=0;i<lista_clienti.Items.Count;i++)
				{
                    // The zone name from column 1 is passed with lat and lon; X and Y are rounded
                    // with Math.Round's default to-even rule, so 2.5 gives 2 and 3.5 gives 4.
                    double[] xy = parinte.parinte.xy_from_latlon(lista_clienti.Items[i].SubItems[1].Text, Double.Parse(lista_clienti.Items[i].SubItems[9].Text), Double.Parse(lista_clienti.Items[i].SubItems[10].Text));
					lista_clienti.Items[i].SubItems[3].Text=Math.Round(xy[0]).ToString();
					lista_clienti.Items[i].SubItems[4].Text=Math.Round(xy[1]).ToString();
					parinte.parinte.listView1.Items.Add(new ListViewItem(new string[] {
																						  lista_clienti.Items[i].SubItems[0].Text,
																						  lista_clienti.Items[i].SubItems[1].Text,
																						  lista_clienti.Items[i].SubItems[2].Text,
																						  lista_clienti.Items[i].SubItems[3].Text,
																						  lista_clienti.Items[i].SubItems[4].Text,
																						  lista_clienti.Items[i].SubItems[5].Text,
																						  lista_clienti.Items[i].SubItems[6].Text,
																						  lista_clienti.Items[i].SubItems[7].Text,
																						  lista_clienti.Items[i].SubItems[8].Text,
																						  lista_clienti.Items[i].SubItems[9].Text,
																						  lista_clienti.Items[i].SubItems[10].Text,
																						  lista_clienti.Items[i].SubItems[11].Text,
																						  lista_clienti.Items[i].SubItems[12].Text,
																						  lista_clienti.Items[i].SubItems[13].Text,
																						  lista_clienti.Items[i].SubItems[14].Text,
																						  lista_clienti.Items[i].SubItems[15].Text,
																						  lista_clienti.Items[i].SubItems[16].Text,
																						  lista_clienti.Items[i].SubItems[17].Text,
																						  lista_clienti.Items[i].SubItems[18].Text,
																						  lista_clienti.Items[i].SubItems[19].Text,
																						  lista_clienti.Items[i].SubItems[20].Text
																					  }));
					// The line repeats the 21 columns tab-separated, in the same order as
					// lista_clienti and listView1.
					sw.WriteLine(lista_clienti.Items[i].SubItems[0].Text+"\t"+lista_clienti.Items[i].SubItems[1].Text+"\t"+lista_clienti.Items[i].SubItems[2].Text+"\t"+lista_clienti.Items[i].SubItems[3].Text+"\t"+lista_clienti.Items[i].SubItems[4].Text+"\t"+lista_clienti.Items[i].SubItems[5].Text+"\t"+lista_clienti.Items[i].SubItems[6].Text+"\t"+lista_clienti.Items[i].SubItems[7].Text+"\t"+lista_clienti.Items[i].SubItems[8].Text+"\t"+lista_clienti.Items[i].SubItems[9].Text+"\t"+lista_clienti.Items[i].SubItems[10].Text+"\t"+lista_clienti.Items[i].SubItems[11].Text+"\t"+lista_clienti.Items[i].SubItems[12].Text+"\t"+lista_clienti.Items[i].SubItems[13].Text+"\t"+lista_clienti.Items[i].SubItems[14].Text+"\t"+lista_clienti.Items[i].SubItems[15].Text+"\t"+lista_clienti.Items[i].SubItems[16].Text+"\t"+lista_clienti.Items[i].SubItems[17].Text+"\t"+lista_clienti.Items[i].SubItems[18].Text+"\t"+lista_clienti.Items[i].SubItems[19].Text+"\t"+lista_clienti.Items[i].SubItems[20].Text);		
					// Flushing per row keeps earlier rows in the file if a later row throws; the
					// exception then passes through finally and the success message is not shown.
					sw.Flush();
				}
			}
			finally
			{
				if(sw!=null) sw.Dispose();
			}
			MessageBox.Show("Punctele au fost adaugate la fisierul clienti.txt");

		}
		#endregion
	}
}
