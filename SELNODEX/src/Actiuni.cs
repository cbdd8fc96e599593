/*
 * A form, built around a detdisper parent, that shows one alarm's read-only details above a
 * checkbox list of vehicles and lets the operator assign, unassign, resolve or forward the alarm.
 * The assign, unassign, resolve and send buttons first test parinte.alocate.Text, where "-" means
 * no vehicle holds the alarm. Server actions then go through the grandparent disper: its
 * cineeparinte value picks parinte1 or parinte2, and that object's getPage posts a tip-coded
 * request to actiune_dispecerat.php. On the parinte2 path, variables are also written into its
 * Flash control, and when gmap is 1 the dgmap view is updated as well. At construction, captions
 * are translated through tab-separated files in the config folder, and a sort manager is attached
 * to the vehicle list.
 */
using System;
using System.IO;
using System.Net;
using System.Drawing;
using System.Windows.Forms;
using AxShockwaveFlashObjects;
using Joaqs.UI;

namespace SELNODEX
{
	public class Actiuni : System.Windows.Forms.Form
	{
		private Joaqs.UI.XpButton rezolvata;
		private Joaqs.UI.XpButton alocare;
		/// <summary>
		/// Columns in order are Car, Geo, D(m), Last Position and Alocate to; the code reads
		/// SubItems[4] as the assignment cell, and "-" there marks a free vehicle.
		/// </summary>
		internal System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		/// <summary>
		/// Sort types are given per column, so only the third column, D(m), sorts numerically; the
		/// other columns sort as text.
		/// </summary>
		ListViewSortManager m_sortMgr;
		internal Joaqs.UI.InputTextBox informatii;
		/// <summary>
		/// A hidden label whose text is split on '#'. Assigning reads fields 0, 1, 2, 3 and either
		/// 5 or 7, and the whole text is handed to CD.
		/// </summary>
		internal System.Windows.Forms.Label detal;
		private XpButton xpButton1;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		internal InputTextBox cod;
		internal InputTextBox adresa;
		internal InputTextBox tippunct;
		internal InputTextBox telefon;
		private InputTextBox inputTextBox8;
		private InputTextBox inputTextBox10;
		private InputTextBox inputTextBox11;
		private InputTextBox inputTextBox12;
		internal InputTextBox harta;
		private InputTextBox inputTextBox2;
		private InputTextBox inputTextBox1;
		internal InputTextBox nume;
		internal InputTextBox codalarma;
		private InputTextBox inputTextBox5;
		private InputTextBox inputTextBox6;
		internal InputTextBox contact;
		internal InputTextBox echipaj;
		private InputTextBox inputTextBox15;
		internal InputTextBox parola;
		private InputTextBox inputTextBox17;
		private XpButton xpButton2;
		internal ComboBox geofs;
		/// <summary>
		/// With the value "romana", setlanguage leaves the captions as built; index_limbaj stays 0
		/// unless limbaje.txt supplies a row for another language.
		/// </summary>
		internal string limbaj = "romana";
		internal int index_limbaj = 0;
		internal detdisper parinte=null;
		/// <summary>
		/// Rows separated by '\n', each holding a vehicle name, a tab, then ';'-separated names;
		/// geofs_SelectedIndexChanged parses it.
		/// </summary>
		internal string geocar = "";
		private XpButton xpButton9;
		/// <summary>
		/// After the MR dialog closes, only a non-empty value here lets rezolvata_Click send the
		/// resolution; it is cleared again once sent.
		/// </summary>
		internal string motiv_rezolvare = "";
		/// <summary>
		/// A hidden RichTextBox, used only to load the downloaded camere.txt as plain text.
		/// </summary>
		private RichTextBox container;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Actiuni(detdisper parinte)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must run after InitializeComponent, because it rewrites captions of controls that
			// exist only once that call is done.
			setlanguage(0, "", "");
			this.parinte = parinte;
			// Starts sorted by the first column in ascending order.
			m_sortMgr = new ListViewSortManager(
				listView1,
				new Type[] { 
							   typeof(ListViewTextSort), typeof(ListViewTextSort), 
							   typeof(ListViewInt32Sort), typeof(ListViewTextSort),typeof(ListViewTextSort)},
				0,
				SortOrder.Ascending);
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
			this.rezolvata = new Joaqs.UI.XpButton();
			this.alocare = new Joaqs.UI.XpButton();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.informatii = new Joaqs.UI.InputTextBox();
			this.detal = new System.Windows.Forms.Label();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.cod = new Joaqs.UI.InputTextBox();
			this.adresa = new Joaqs.UI.InputTextBox();
			this.tippunct = new Joaqs.UI.InputTextBox();
			this.telefon = new Joaqs.UI.InputTextBox();
			this.inputTextBox8 = new Joaqs.UI.InputTextBox();
			this.inputTextBox10 = new Joaqs.UI.InputTextBox();
			this.inputTextBox11 = new Joaqs.UI.InputTextBox();
			this.inputTextBox12 = new Joaqs.UI.InputTextBox();
			this.harta = new Joaqs.UI.InputTextBox();
			this.inputTextBox2 = new Joaqs.UI.InputTextBox();
			this.inputTextBox1 = new Joaqs.UI.InputTextBox();
			this.nume = new Joaqs.UI.InputTextBox();
			this.codalarma = new Joaqs.UI.InputTextBox();
			this.inputTextBox5 = new Joaqs.UI.InputTextBox();
			this.inputTextBox6 = new Joaqs.UI.InputTextBox();
			this.contact = new Joaqs.UI.InputTextBox();
			this.echipaj = new Joaqs.UI.InputTextBox();
			this.inputTextBox15 = new Joaqs.UI.InputTextBox();
			this.parola = new Joaqs.UI.InputTextBox();
			this.inputTextBox17 = new Joaqs.UI.InputTextBox();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.geofs = new System.Windows.Forms.ComboBox();
			this.xpButton9 = new Joaqs.UI.XpButton();
			this.container = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// rezolvata
			// 
			this.rezolvata.ForeColor = System.Drawing.Color.Black;
			this.rezolvata.Location = new System.Drawing.Point(510, 86);
			this.rezolvata.Name = "rezolvata";
			this.rezolvata.Size = new System.Drawing.Size(68, 24);
			this.rezolvata.TabIndex = 0;
			this.rezolvata.Text = "Solve";
			this.rezolvata.Click += new System.EventHandler(this.rezolvata_Click);
			// 
			// alocare
			// 
			this.alocare.ForeColor = System.Drawing.Color.Black;
			this.alocare.Location = new System.Drawing.Point(510, 34);
			this.alocare.Name = "alocare";
			this.alocare.Size = new System.Drawing.Size(68, 24);
			this.alocare.TabIndex = 0;
			this.alocare.Text = "Assign to";
			this.alocare.Click += new System.EventHandler(this.alocare_Click);
			// 
			// listView1
			// 
			this.listView1.CheckBoxes = true;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader1,
																						this.columnHeader5,
																						this.columnHeader4,
																						this.columnHeader2,
																						this.columnHeader3});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.listView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listView1.ForeColor = System.Drawing.Color.Black;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.Location = new System.Drawing.Point(0, 170);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(582, 219);
			this.listView1.TabIndex = 1;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Car";
			this.columnHeader1.Width = 80;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Geo";
			this.columnHeader5.Width = 80;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "D(m)";
			this.columnHeader4.Width = 50;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Last Position";
			this.columnHeader2.Width = 130;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Alocate to";
			this.columnHeader3.Width = 200;
			// 
			// informatii
			// 
			this.informatii.Location = new System.Drawing.Point(2, 8);
			this.informatii.Name = "informatii";
			this.informatii.Size = new System.Drawing.Size(576, 20);
			this.informatii.TabIndex = 2;
			// 
			// detal
			// 
			this.detal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.detal.Location = new System.Drawing.Point(552, 140);
			this.detal.Name = "detal";
			this.detal.Size = new System.Drawing.Size(26, 18);
			this.detal.TabIndex = 3;
			this.detal.Visible = false;
			// 
			// xpButton1
			// 
			this.xpButton1.ForeColor = System.Drawing.Color.Black;
			this.xpButton1.Location = new System.Drawing.Point(510, 60);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(68, 24);
			this.xpButton1.TabIndex = 0;
			this.xpButton1.Text = "Disjoin";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// cod
			// 
			this.cod.Location = new System.Drawing.Point(92, 56);
			this.cod.Name = "cod";
			this.cod.ReadOnly = true;
			this.cod.Size = new System.Drawing.Size(160, 20);
			this.cod.TabIndex = 17;
			// 
			// adresa
			// 
			this.adresa.Location = new System.Drawing.Point(92, 78);
			this.adresa.Name = "adresa";
			this.adresa.ReadOnly = true;
			this.adresa.Size = new System.Drawing.Size(160, 20);
			this.adresa.TabIndex = 18;
			// 
			// tippunct
			// 
			this.tippunct.Location = new System.Drawing.Point(346, 56);
			this.tippunct.Name = "tippunct";
			this.tippunct.ReadOnly = true;
			this.tippunct.Size = new System.Drawing.Size(160, 20);
			this.tippunct.TabIndex = 16;
			// 
			// telefon
			// 
			this.telefon.Location = new System.Drawing.Point(346, 78);
			this.telefon.Name = "telefon";
			this.telefon.ReadOnly = true;
			this.telefon.Size = new System.Drawing.Size(160, 20);
			this.telefon.TabIndex = 14;
			// 
			// inputTextBox8
			// 
			this.inputTextBox8.Location = new System.Drawing.Point(2, 56);
			this.inputTextBox8.Name = "inputTextBox8";
			this.inputTextBox8.ReadOnly = true;
			this.inputTextBox8.Size = new System.Drawing.Size(90, 20);
			this.inputTextBox8.TabIndex = 15;
			this.inputTextBox8.Text = "Code";
			// 
			// inputTextBox10
			// 
			this.inputTextBox10.Location = new System.Drawing.Point(256, 56);
			this.inputTextBox10.Name = "inputTextBox10";
			this.inputTextBox10.ReadOnly = true;
			this.inputTextBox10.Size = new System.Drawing.Size(90, 20);
			this.inputTextBox10.TabIndex = 22;
			this.inputTextBox10.Text = "Type";
			// 
			// inputTextBox11
			// 
			this.inputTextBox11.Location = new System.Drawing.Point(2, 78);
			this.inputTextBox11.Name = "inputTextBox11";
			this.inputTextBox11.ReadOnly = true;
			this.inputTextBox11.Size = new System.Drawing.Size(90, 20);
			this.inputTextBox11.TabIndex = 23;
			this.inputTextBox11.Text = "Address";
			// 
			// inputTextBox12
			// 
			this.inputTextBox12.Location = new System.Drawing.Point(256, 78);
			this.inputTextBox12.Name = "inputTextBox12";
			this.inputTextBox12.ReadOnly = true;
			this.inputTextBox12.Size = new System.Drawing.Size(90, 20);
			this.inputTextBox12.TabIndex = 21;
			this.inputTextBox12.Text = "Phone";
			// 
			// harta
			// 
			this.harta.Location = new System.Drawing.Point(346, 34);
			this.harta.Name = "harta";
			this.harta.ReadOnly = true;
			this.harta.Size = new System.Drawing.Size(160, 20);
			this.harta.TabIndex = 19;
			// 
			// inputTextBox2
			// 
			this.inputTextBox2.Location = new System.Drawing.Point(256, 34);
			this.inputTextBox2.Name = "inputTextBox2";
			this.inputTextBox2.ReadOnly = true;
			this.inputTextBox2.Size = new System.Drawing.Size(90, 20);
			this.inputTextBox2.TabIndex = 20;
			this.inputTextBox2.Text = "Map";
			// 
			// inputTextBox1
			// 
			this.inputTextBox1.Location = new System.Drawing.Point(2, 34);
			this.inputTextBox1.Name = "inputTextBox1";
			this.inputTextBox1.ReadOnly = true;
			this.inputTextBox1.Size = new System.Drawing.Size(90, 20);
			this.inputTextBox1.TabIndex = 7;
			this.inputTextBox1.Text = "Name";
			// 
			// nume
			// 
			this.nume.Location = new System.Drawing.Point(92, 34);
			this.nume.Name = "nume";
			this.nume.ReadOnly = true;
			this.nume.Size = new System.Drawing.Size(160, 20);
			this.nume.TabIndex = 8;
			// 
			// codalarma
			// 
			this.codalarma.Location = new System.Drawing.Point(346, 100);
			this.codalarma.Name = "codalarma";
			this.codalarma.ReadOnly = true;
			this.codalarma.Size = new System.Drawing.Size(160, 20);
			this.codalarma.TabIndex = 6;
			// 
			// inputTextBox5
			// 
			this.inputTextBox5.Location = new System.Drawing.Point(2, 122);
			this.inputTextBox5.Name = "inputTextBox5";
			this.inputTextBox5.ReadOnly = true;
			this.inputTextBox5.Size = new System.Drawing.Size(90, 20);
			this.inputTextBox5.TabIndex = 4;
			this.inputTextBox5.Text = "Password";
			// 
			// inputTextBox6
			// 
			this.inputTextBox6.Location = new System.Drawing.Point(2, 100);
			this.inputTextBox6.Name = "inputTextBox6";
			this.inputTextBox6.ReadOnly = true;
			this.inputTextBox6.Size = new System.Drawing.Size(90, 20);
			this.inputTextBox6.TabIndex = 5;
			this.inputTextBox6.Text = "Contact";
			// 
			// contact
			// 
			this.contact.Location = new System.Drawing.Point(92, 100);
			this.contact.Name = "contact";
			this.contact.ReadOnly = true;
			this.contact.Size = new System.Drawing.Size(160, 20);
			this.contact.TabIndex = 12;
			// 
			// echipaj
			// 
			this.echipaj.Location = new System.Drawing.Point(346, 122);
			this.echipaj.Name = "echipaj";
			this.echipaj.ReadOnly = true;
			this.echipaj.Size = new System.Drawing.Size(160, 20);
			this.echipaj.TabIndex = 13;
			// 
			// inputTextBox15
			// 
			this.inputTextBox15.Location = new System.Drawing.Point(256, 122);
			this.inputTextBox15.Name = "inputTextBox15";
			this.inputTextBox15.ReadOnly = true;
			this.inputTextBox15.Size = new System.Drawing.Size(90, 20);
			this.inputTextBox15.TabIndex = 11;
			this.inputTextBox15.Text = "Crew";
			// 
			// parola
			// 
			this.parola.Location = new System.Drawing.Point(92, 122);
			this.parola.Name = "parola";
			this.parola.ReadOnly = true;
			this.parola.Size = new System.Drawing.Size(160, 20);
			this.parola.TabIndex = 9;
			// 
			// inputTextBox17
			// 
			this.inputTextBox17.Location = new System.Drawing.Point(256, 100);
			this.inputTextBox17.Name = "inputTextBox17";
			this.inputTextBox17.ReadOnly = true;
			this.inputTextBox17.Size = new System.Drawing.Size(90, 20);
			this.inputTextBox17.TabIndex = 10;
			this.inputTextBox17.Text = "Alarm code";
			// 
			// xpButton2
			// 
			this.xpButton2.ForeColor = System.Drawing.Color.Black;
			this.xpButton2.Location = new System.Drawing.Point(510, 112);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(68, 24);
			this.xpButton2.TabIndex = 0;
			this.xpButton2.Text = "Send to";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// geofs
			// 
			this.geofs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.geofs.DropDownWidth = 152;
			this.geofs.Location = new System.Drawing.Point(82, 148);
			this.geofs.Name = "geofs";
			this.geofs.Size = new System.Drawing.Size(98, 21);
			this.geofs.TabIndex = 24;
			this.geofs.SelectedIndexChanged += new System.EventHandler(this.geofs_SelectedIndexChanged);
			// 
			// xpButton9
			// 
			this.xpButton9.ForeColor = System.Drawing.Color.Black;
			this.xpButton9.Location = new System.Drawing.Point(256, 146);
			this.xpButton9.Name = "xpButton9";
			this.xpButton9.Size = new System.Drawing.Size(190, 23);
			this.xpButton9.TabIndex = 30;
			this.xpButton9.Text = "Vizualizare camere";
			this.xpButton9.UseVisualStyleBackColor=true;
			this.xpButton9.Click += new System.EventHandler(this.xpButton9_Click);
			// 
			// container
			// 
			this.container.Location = new System.Drawing.Point(510, 140);
			this.container.Name = "container";
			this.container.Size = new System.Drawing.Size(26, 16);
			this.container.TabIndex = 31;
			this.container.Text = "";
			this.container.Visible = false;
			// 
			// Actiuni
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(582, 389);
			this.Controls.Add(this.container);
			this.Controls.Add(this.xpButton9);
			this.Controls.Add(this.geofs);
			this.Controls.Add(this.cod);
			this.Controls.Add(this.adresa);
			this.Controls.Add(this.tippunct);
			this.Controls.Add(this.telefon);
			this.Controls.Add(this.inputTextBox8);
			this.Controls.Add(this.inputTextBox10);
			this.Controls.Add(this.inputTextBox11);
			this.Controls.Add(this.inputTextBox12);
			this.Controls.Add(this.harta);
			this.Controls.Add(this.inputTextBox2);
			this.Controls.Add(this.inputTextBox1);
			this.Controls.Add(this.nume);
			this.Controls.Add(this.codalarma);
			this.Controls.Add(this.inputTextBox5);
			this.Controls.Add(this.inputTextBox6);
			this.Controls.Add(this.contact);
			this.Controls.Add(this.echipaj);
			this.Controls.Add(this.inputTextBox15);
			this.Controls.Add(this.parola);
			this.Controls.Add(this.inputTextBox17);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.detal);
			this.Controls.Add(this.informatii);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.rezolvata);
			this.Controls.Add(this.alocare);
			this.Controls.Add(this.xpButton2);
			this.ForeColor = System.Drawing.Color.Gainsboro;
			this.Name = "Actiuni";
			this.Text = "Features";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		/// <summary>
		/// Replaces every caption exactly equal to oldt with newt, on ctrl and then depth-first
		/// through all child controls. Menu items and list-view column headers are not in Controls,
		/// so they are handled separately. Those controls are recognised by searching the
		/// lowercased type name for "menustrip" or "listview".
		/// </summary>
		public void ProcessControls(Control ctrl,string oldt,string newt) 
		{ 
			if (ctrl.Text==oldt)
			{
				ctrl.Text=newt;
			}
			foreach ( Control c in ctrl.Controls ) 
			{ 
				if (c.Text==oldt)
				{
					c.Text=newt;
				}
				if (c.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
				{
					SetToolStripItems(((MenuStrip)c).Items,oldt,newt);
				} 
				if (c.GetType().ToString().ToLower().IndexOf("listview")>=0)
				{
					foreach( ColumnHeader ch in ((ListView)c).Columns)
					{
						if (ch.Text==oldt)
						{
							ch.Text=newt;
						};
					};
				};
				// Recursion re-tests the child's own text, which has no effect once it has been
				// replaced, unless oldt equals newt.
				ProcessControls( c,oldt,newt ); 
			}
		}
		/// <summary>
		/// Walks menu items recursively through their drop-downs. Entries that are not
		/// ToolStripMenuItem, such as separators, fail the as-cast and are skipped. Any exception
		/// is shown in a message box and not rethrown.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt,string newt)
		{
			try
			{
				foreach(object obj in dropDownItems)
				{
					ToolStripMenuItem menuItem = obj as ToolStripMenuItem;
					if (menuItem != null)
					{
						if (menuItem.Text==oldt)
						{
							menuItem.Text=newt;
						};
						if (menuItem.HasDropDownItems)
						{
							SetToolStripItems(menuItem.DropDownItems,oldt,newt);
						}
					}
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// With tip 0, the target language is read from setari_curente.txt. With any other tip,
		/// captions are translated directly from language oldL to newL. Each mode maps a language
		/// name to a column number through limbaje.txt, then applies the rows of meniu.txt through
		/// ProcessControls.
		/// </summary>
		internal void setlanguage(int tip,string oldL,string newL)
		{
			StreamReader sr;
			string s;
			StreamReader sr1;
			string s1;
			string[] parti1;
			StreamReader sr2;
			string s2;
			string[] parti2;
			int index_old;
			int index_new;
			if (tip == 0)
			{
				if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt"))
				{
					sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt");
					while ((s = sr.ReadLine()) != null)
					{
						// Example: the line "Limbaj:\txyz" is longer than 8 characters, so
						// Substring(7) gives "\txyz", and trimming spaces and tabs leaves "xyz".
						// Every matching line in the file is processed in turn.
						if (s.IndexOf("Limbaj:")==0)
						{
							if (s.Length>8)
							{
								limbaj = s.Substring(7).Trim().Trim('\t');
								if (limbaj != "romana")
								{
									if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
									{
										sr1 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
										s1 = null;
										parti1 = null;
										// Each row of limbaje.txt is "number\tname". The first row
										// whose name matches stops the scan. int.Parse throws if
										// the number field is not an integer.
										while ((s1 = sr1.ReadLine()) != null)
										{
											parti1=s1.Split('\t');
											if (parti1.Length>1 && parti1[1]== limbaj)
											{
												index_limbaj=int.Parse(parti1[0]);
												break;
											}
										}
										sr1.Close();
									}
									// If no row matched, index_limbaj keeps its earlier value,
									// which is 0 on a new form, so no translation is applied.
									if (index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
									{
										sr2 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
										s2 = null;
										parti2 = null;
										while ((s2 = sr2.ReadLine()) != null)
										{
											parti2=s2.Split('\t');
											// Column 3 holds the text to find and column
											// index_limbaj+3 the replacement. For example, with
											// index_limbaj 2, parti2[3] becomes parti2[5], and the
											// row needs at least 6 fields. Shorter rows are
											// skipped.
											if(parti2.Length>index_limbaj+3)
												ProcessControls(this,parti2[3],parti2[index_limbaj+3]);
										}
										sr2.Close();
									}
								}
							}
						}
					}
					sr.Close();
				}
			}else
			{
				// Equal names return without reading any file.
				if(oldL!=newL){
					if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt"))
					{
						sr1 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
						s1 = null;
						parti1 = null;
						index_old = -1;
						index_new = -1;
						// The whole file is scanned, so if a name appears twice the later row's
						// number wins. Because of the else-if, a row can set only one of the two
						// indexes.
						while ((s1 = sr1.ReadLine()) != null)
						{
							parti1=s1.Split('\t');
							if (parti1.Length>1 && parti1[1]== oldL)
							{
								index_old=int.Parse(parti1[0]);
							}
							else if(parti1.Length>1 && parti1[1]==newL)
							{
								index_new=int.Parse(parti1[0]);
							}
						}
						sr1.Close();
						// Unlike tip 0, index 0 is accepted here; only -1, meaning not found,
						// stops the translation. Example: old 0 and new 2 replace parti2[3] with
						// parti2[5], which needs more than 5 fields.
						if (index_old >=0 &&  index_new >=0 &&  File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt"))
						{
							sr2 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
							s2 = null;
							parti2 = null;
							while ((s2 = sr2.ReadLine()) != null)
							{
								parti2=s2.Split('\t');
								if(parti2.Length>Math.Max(index_old,index_new)+3)
									ProcessControls(this,parti2[index_old+3],parti2[index_new+3]);
							}
							sr2.Close();
						}
					}
				}
			} 
		}

		/// <summary>
		/// Assigns the single checked vehicle to this alarm. The alarm must be free, exactly one
		/// row must be checked, and that row's assignment cell must be "-". Each failed check shows
		/// a message and returns before any request is sent.
		/// </summary>
		private void alocare_Click(object sender, System.EventArgs e)
		{
			if (parinte.alocate.Text!="-")
			{
				MessageBox.Show("Alarma e deja alocata");
				return;
			}
			if (listView1.CheckedItems.Count<1)
			{
				MessageBox.Show("Nu ati bifat nici o masina spre a fi alocata acestei alarme!");
				return;
			}else if (listView1.CheckedItems.Count>1)
			{
				MessageBox.Show("Nu puteti aloca mai mult de o masina la o alarma!");
				return;
			}else if (listView1.CheckedItems[0].SubItems[4].Text!="-")
			{
				MessageBox.Show("Masina este deja alocata la o alta alarma!");
				return;
			}
			// detal must split into at least 4 '#' fields, and parinte.car.Text must contain a
			// '/'. Otherwise the p1[3] and p[1] lookups throw.
			string x=detal.Text;
			string[] p1=x.Split('#');
			string y=parinte.car.Text;
			string[]p=y.Split('/');
			string chninst;
			// cineeparinte 1 selects parinte1. Any other value uses parinte2, which also receives
			// Flash variables.
			if (((disper)((detdisper)this.parinte).parinte).cineeparinte == 1)
			{
				// tip=4 request: nume carries cod~nume~p[1]~p1[3], random is the current
				// millisecond (0–999), and altedetalii names the vehicle.
				chninst=((disper)((detdisper)this.parinte).parinte).parinte1.getPage( "http://" + ((disper)((detdisper)this.parinte).parinte).parinte1.server+"/gps/actiune_dispecerat.php","user="+((disper)((detdisper)this.parinte).parinte).parinte1.user+"&pass="+((disper)((detdisper)this.parinte).parinte).parinte1.pass+"&idd="+((disper)((detdisper)this.parinte).parinte).parinte1.iddisp+"&tip=4&nume="+((TextBox)cod).Text+"~"+((TextBox)nume).Text+"~"+p[1]+"~"+p1[3]+"&random="+System.DateTime.Now.Millisecond.ToString() +"&altedetalii=AlocareLa"+listView1.CheckedItems[0].SubItems[0].Text);
			}else
			{
				((disper)((detdisper)this.parinte).parinte).parinte2.axShockwaveFlash1.SetVariable("_root.temp", listView1.CheckedItems[0].SubItems[0].Text+";"+((TextBox)informatii).Text.Substring(0,((TextBox)informatii).Text.IndexOf("/")));			
				((disper)((detdisper)this.parinte).parinte).parinte2.axShockwaveFlash1.SetVariable("_root.temp2", "alocare");			
				((disper)((detdisper)this.parinte).parinte).parinte2.axShockwaveFlash1.SetVariable("_root.evente", "gata");			
				// Same request as the parinte1 branch. Before it, _root.temp gets the vehicle name
				// and the informatii text up to its first '/', and _root.evente is written last.
				// informatii must contain a '/', or Substring(0, -1) throws.
				chninst=((disper)((detdisper)this.parinte).parinte).parinte2.getPage( "http://" + ((disper)((detdisper)this.parinte).parinte).parinte2.server+"/gps/actiune_dispecerat.php","user="+((disper)((detdisper)this.parinte).parinte).parinte2.user+"&pass="+((disper)((detdisper)this.parinte).parinte).parinte2.pass+"&idd="+((disper)((detdisper)this.parinte).parinte).parinte2.iddisp+"&tip=4&nume="+((TextBox)cod).Text+"~"+((TextBox)nume).Text+"~"+p[1]+"~"+p1[3]+"&random="+System.DateTime.Now.Millisecond.ToString()+"&altedetalii=AlocareLa"+listView1.CheckedItems[0].SubItems[0].Text);
			}
			// Looks through the first nrms entries of masini for the checked vehicle and joins
			// fields 0, 1, 2 and 4 of its '#'-split rest_date. If no entry matches, rd stays
			// empty. The exact test p[1]=="car" then chooses detal field 5, and any other value
			// chooses field 7.
			if (((disper)((detdisper)this.parinte).parinte).gmap==1)
			{			
				string rd="";
				for (int i=0;i<((disper)((detdisper)this.parinte).parinte).nrms;i++)
				{
					if (listView1.CheckedItems[0].SubItems[0].Text==((disper)((detdisper)this.parinte).parinte).masini[i].car.Text)
					{
						string[] ds=(((disper)((detdisper)this.parinte).parinte).masini[i].rest_date).Split('#');
						rd=ds[0]+","+ds[1]+","+ds[2]+","+ds[4];
						break;
					}
				}
				((disper)((detdisper)this.parinte).parinte).dgmap.falocare(listView1.CheckedItems[0].SubItems[0].Text+";"+p[0],rd+";"+p[1]+","+p1[0]+","+p1[1]+","+p1[2]+","+((p[1]=="car" )?p1[5]:p1[7]));
			}			  
			// Shown once the calls above return, without inspecting chninst. parinte.alocate is
			// not changed by this method.
			MessageBox.Show("Alarma a fost alocata");
		}

		/// <summary>
		/// Removes the current vehicle from the alarm, reachable only while alocate is not "-".
		/// </summary>
		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			// dezalocare
			if (parinte.alocate.Text=="-")
			{
				MessageBox.Show("Alarma nu este alocata nici unei masini.");
				return;
			}
			string chninst;
			if (((disper)((detdisper)this.parinte).parinte).cineeparinte == 1)
			{
				// tip=5 request. altedetalii carries the alocate text up to its first '/', so that
				// text must contain a '/'.
				chninst=((disper)((detdisper)this.parinte).parinte).parinte1.getPage( "http://" + ((disper)((detdisper)this.parinte).parinte).parinte1.server + "/gps/actiune_dispecerat.php", "user=" + ((disper)((detdisper)((detdisper)this.parinte)).parinte).parinte1.user + "&pass=" + ((disper)((detdisper)((detdisper)this.parinte)).parinte).parinte1.pass + "&idd=" + ((disper)((detdisper)((detdisper)this.parinte)).parinte).parinte1.iddisp + "&tip=5&nume=" + ((TextBox)cod).Text + "~" + ((TextBox)nume).Text + "&random=" + System.DateTime.Now.Millisecond.ToString()+"&altedetalii=DezalocareDeLa"+parinte.alocate.Text.Substring(0,parinte.alocate.Text.IndexOf("/")));
			}else
			{
				((disper)((detdisper)this.parinte).parinte).parinte2.axShockwaveFlash1.SetVariable("_root.temp", parinte.alocate.Text.Substring(0,parinte.alocate.Text.IndexOf("/")) + ";" + ((TextBox)informatii).Text.Substring(0,((TextBox)informatii).Text.IndexOf("/")));			
				((disper)((detdisper)this.parinte).parinte).parinte2.axShockwaveFlash1.SetVariable("_root.temp2", "dezalocare");			
				((disper)((detdisper)this.parinte).parinte).parinte2.axShockwaveFlash1.SetVariable("_root.evente", "gata");
				chninst = ((disper)((detdisper)this.parinte).parinte).parinte2.getPage("http://" + ((disper)((detdisper)this.parinte).parinte).parinte2.server + "/gps/actiune_dispecerat.php", "user=" + ((disper)((detdisper)((detdisper)this.parinte)).parinte).parinte2.user + "&pass=" + ((disper)((detdisper)((detdisper)this.parinte)).parinte).parinte2.pass + "&idd=" + ((disper)((detdisper)((detdisper)this.parinte)).parinte).parinte2.iddisp + "&tip=5&nume=" + ((TextBox)cod).Text + "~" + ((TextBox)nume).Text + "&random=" + System.DateTime.Now.Millisecond.ToString()+"&altedetalii=DezalocareDeLa"+parinte.alocate.Text.Substring(0,parinte.alocate.Text.IndexOf("/")));
			}
			// falocare receives "-" in place of a vehicle, with position fields taken from
			// parinte.rest_date; field 5 or 7 is chosen as in alocare_Click.
			if (((disper)((detdisper)this.parinte).parinte).gmap==1)
			{
				string[] rest=parinte.rest_date.Split('#');
				string[] p=parinte.car.Text.Split('/');
				((disper)((detdisper)this.parinte).parinte).dgmap.falocare("-;"+p[0],"-;"+p[1]+","+rest[0]+","+rest[1]+","+rest[2]+","+((p[1]=="car" )?rest[5]:rest[7]));
			}			  
			// Resets to "-" every row whose assignment text, up to its first '/', equals the same
			// prefix of informatii. IndexOf > 0 skips "-" and texts that have no '/' or begin with
			// one.
			for (int i=0;i<listView1.Items.Count;i++)
			{
				if (listView1.Items[i].SubItems[4].Text.IndexOf("/")>0 && listView1.Items[i].SubItems[4].Text.Substring(0,listView1.Items[i].SubItems[4].Text.IndexOf("/"))==((TextBox)informatii).Text.Substring(0,((TextBox)informatii).Text.IndexOf("/")))listView1.Items[i].SubItems[4].Text = "-";			
			}
			// Before alocate is cleared, moment_alocare is taken from rest_date field 6 for a car
			// or field 8 for a point. Here the type is compared case-insensitively, and a type
			// that is neither leaves moment_alocare unchanged.
			if (parinte.alocate.Text!="-")
			{
				if (parinte.car.Text.Split('/')[1].ToLower()=="car")parinte.moment_alocare = parinte.DateTimeToStringMySQL( DateTime.Parse(parinte.rest_date.Split('#')[6]));
				if (parinte.car.Text.Split('/')[1].ToLower()=="point")parinte.moment_alocare = parinte.DateTimeToStringMySQL( DateTime.Parse(parinte.rest_date.Split('#')[8]));
			}			
			// Returning alocate to "-" is what lets rezolvata_Click and xpButton2_Click proceed
			// later.
			parinte.alocate.Text = "-";
			MessageBox.Show("Alarma a fost dezalocata");
		}
		/// <summary>
		/// Reads fixed positions: year at 0–3, month 5–6, day 8–9, hour 11–12, minute 14–15 and
		/// second 17–18; the characters between are never checked. Input shorter than 19
		/// characters, or with non-digits in those positions, throws.
		/// </summary>
		internal DateTime StringMySQLToDateTime(string text)
		{
			return new DateTime(int.Parse(text.Substring(0,4)),int.Parse(text.Substring(5,2)),int.Parse(text.Substring(8,2)),int.Parse(text.Substring(11,2)),int.Parse(text.Substring(14,2)),int.Parse(text.Substring(17,2)));
		}
		/// <summary>
		/// Resolving needs a free alarm. It shows MR modally with prefilled values, and sends the
		/// tip=6 request only if motiv_rezolvare is non-empty afterwards.
		/// </summary>
		private void rezolvata_Click(object sender, System.EventArgs e)
		{
			if (parinte.alocate.Text!="-")
			{
				MessageBox.Show("Alarma este inca alocata unei masini. Dezalocati mai intai masina!");
				return;	
			}
			MR mr=new MR(this);
			mr.nume.Text = ((TextBox)cod).Text+"~"+((TextBox)nume).Text;
			mr.arrived_date.Value=parinte.moment_creare;
			// Only strings longer than 10 characters are parsed, and the parser needs 19. Anything
			// shorter gets the fixed year-8000 value below.
			if (parinte.moment_alocare.Length>10)
			{
				mr.allocate_date.Value = StringMySQLToDateTime(parinte.moment_alocare);
			}else
			{
				mr.allocate_date.Value = new System.DateTime(8000,1,1,0,0,0,0);
			}
			if (((disper)((detdisper)this.parinte).parinte).cineeparinte == 1)
			{
				mr.intocmitde_user.Text = ((disper)((detdisper)this.parinte).parinte).parinte1.user;
			}else
			{
				mr.intocmitde_user.Text = ((disper)((detdisper)this.parinte).parinte).parinte2.user;
			}
			// Default answers are filled in before the dialog opens; the user can change them in
			// MR.
			mr.persoane_if.Text = "NU";
			mr.politia_an.Text = "NEANUNTATA";
			mr.beneficiar_an.Text = "NEANUNTAT";
			mr.motiv.Text = "FALSA";
			// Blocks until MR closes, so the check below sees whatever value was left in
			// motiv_rezolvare.
			mr.ShowDialog();
			if (motiv_rezolvare.Length>0)
			{
				if (((disper)((detdisper)this.parinte).parinte).cineeparinte == 1)
				{
					((disper)((detdisper)this.parinte).parinte).parinte1.getPage( "http://" + ((disper)((detdisper)this.parinte).parinte).parinte1.server + "/gps/actiune_dispecerat.php", "user=" + ((disper)((detdisper)((detdisper)this.parinte)).parinte).parinte1.user + "&pass=" + ((disper)((detdisper)((detdisper)this.parinte)).parinte).parinte1.pass + "&idd=" + ((disper)((detdisper)((detdisper)this.parinte)).parinte).parinte1.iddisp + "&tip=6&nume=" + ((TextBox)cod).Text + "~" + ((TextBox)nume).Text + "&motiv=" + motiv_rezolvare + "&random=" + System.DateTime.Now.Millisecond.ToString()+ "&altedetalii=");
				}else
				{
					((disper)((detdisper)this.parinte).parinte).parinte2.axShockwaveFlash1.SetVariable("_root.temp", ((TextBox)informatii).Text.Substring(0,((TextBox)informatii).Text.IndexOf("/")));			
					((disper)((detdisper)this.parinte).parinte).parinte2.axShockwaveFlash1.SetVariable("_root.temp2", "rezolvare");			
					((disper)((detdisper)this.parinte).parinte).parinte2.axShockwaveFlash1.SetVariable("_root.evente", "gata");			
					((disper)((detdisper)this.parinte).parinte).parinte2.getPage( "http://" + ((disper)((detdisper)this.parinte).parinte).parinte2.server + "/gps/actiune_dispecerat.php", "user=" + ((disper)((detdisper)((detdisper)this.parinte)).parinte).parinte2.user + "&pass=" + ((disper)((detdisper)((detdisper)this.parinte)).parinte).parinte2.pass + "&idd=" + ((disper)((detdisper)((detdisper)this.parinte)).parinte).parinte2.iddisp + "&tip=6&nume=" + ((TextBox)cod).Text + "~" + ((TextBox)nume).Text + "&motiv=" + motiv_rezolvare + "&random=" + System.DateTime.Now.Millisecond.ToString()+ "&altedetalii=");
				}
				// desfalocare receives "-" and the informatii prefix up to its first '/'.
				if (((disper)((detdisper)this.parinte).parinte).gmap==1)
				{
					((disper)((detdisper)this.parinte).parinte).dgmap.desfalocare("-;"+((TextBox)informatii).Text.Substring(0,((TextBox)informatii).Text.IndexOf("/")));
				}			  
				// Cleared so that a later resolve needs a new reason. The parent's background goes
				// back to Gainsboro and is repainted, and this form closes.
				motiv_rezolvare = "";
				this.parinte.BackColor= Color.Gainsboro;			   
				this.parinte.Refresh();
				this.Close();
			}
		}

		/// <summary>
		/// Like resolving, this is refused while a vehicle is assigned. CD is shown modally, built
		/// with this form and the detal text, with car preset to informatii.
		/// </summary>
		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			if (parinte.alocate.Text!="-")
			{
				MessageBox.Show("Alarma este inca alocata unei masini. Dezalocati mai intai masina!");
				return;
			}
			CD cd=new CD(this,detal.Text);
			cd.car.Text = ((TextBox)informatii).Text;
			cd.ShowDialog();
		}

		/// <summary>
		/// Marks the Geo column for the selected name; an empty selection changes nothing. Every
		/// Geo cell is reset to "-" first, so marks from the previous selection never remain.
		/// </summary>
		private void geofs_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (geofs.Text.Length>0)
			{
				for(int k=0;k<listView1.Items.Count;k++)
					listView1.Items[k].SubItems[1].Text="-";
				if (geocar.Length>0)
				{					
					string[] geofz=geocar.Split('\n');
					string[] vhcs;
					for(int i=0;i<geofz.Length;i++)
					{					
						// Each row must contain a tab, or vhcs[1] throws. This includes an empty
						// last row left by a trailing '\n'.
						vhcs=geofz[i].Split('\t');
						string[]Geo=vhcs[1].Split(';');
						for(int j=0;j<Geo.Length;j++)
							if (Geo[j]==geofs.Text)
						{
							for(int k=0;k<listView1.Items.Count;k++)
							{
								if (listView1.Items[k].SubItems[0].Text==vhcs[0])
								{
									// The mark is the 1-based position of the name in that
									// vehicle's list. Example: "B1\tN1;N2" with N2 selected sets
									// B1's Geo cell to "2". A name listed twice ends with its
									// later position.
									listView1.Items[k].SubItems[1].Text=(j+1).ToString();
									break;
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Applies only when the type part of parinte.car.Text, after the '/', is "point" in any
		/// case. The part before it is split on '~' into the numep and cod query values, so it
		/// needs at least two fields.
		/// </summary>
		private void xpButton9_Click(object sender, EventArgs e)
		{
			// verificare camere
			string[] p=parinte.car.Text.Split('/');
			if (p[1].ToLower()=="point")
			{
				string[] p1=(p[0]).Split('~');
				WebClient cam=new WebClient();
				string[] lg=null;
				string serv="";
				if (((disper)((detdisper)this.parinte).parinte).cineeparinte == 1)
				{
					// upslog must split on tabs into at least two fields, used as user and
					// password. Otherwise the connection message is shown.
					lg=((disper)((detdisper)this.parinte).parinte).parinte1.upslog.Split('\t');
					serv=((disper)((detdisper)this.parinte).parinte).parinte1.server;
				}else
				{
					lg= ((disper)((detdisper)this.parinte).parinte).parinte2.upslog.Split('\t');
					serv=((disper)((detdisper)this.parinte).parinte).parinte2.adresa.Substring(7);
					serv=serv.Substring(0,serv.IndexOf("/"));
				}
				if (lg.Length<2)
				{
					MessageBox.Show("Nu aveti conexiune cu serverul\r\nUn punct poate fi vizualizat doar daca aveti conexiune.");
					return;
				}
				try
				{
					// The download and the tip=21 log request share one try block. Any failure
					// shows the error and returns before the file is read.
					cam.DownloadFile("http://"+serv+"/gps/camere.php?user="+Uri.EscapeDataString(lg[0])+"&pass="+Uri.EscapeDataString(lg[1])+"&numep="+p1[0]+"&cod="+p1[1],Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"camere.txt");
					if (((disper)((detdisper)this.parinte).parinte).cineeparinte == 1)
					{
						((disper)((detdisper)this.parinte).parinte).parinte1.getPage("http://" + ((disper)((detdisper)this.parinte).parinte).parinte1.server + "/gps/actiune_dispecerat.php", "user=" + ((disper)((detdisper)this.parinte).parinte).parinte1.user + "&pass=" + ((disper)((detdisper)this.parinte).parinte).parinte1.pass + "&idd=" + ((disper)((detdisper)this.parinte).parinte).parinte1.iddisp + "&tip=21&nume=" + ((TextBox)nume).Text + "&cod=" + ((TextBox)cod).Text + "&random=" + System.DateTime.Now.Millisecond.ToString() + "&altedetalii=");
					}else
					{
						((disper)((detdisper)this.parinte).parinte).parinte2.getPage("http://" + ((disper)((detdisper)this.parinte).parinte).parinte2.server + "/gps/actiune_dispecerat.php", "user=" + ((disper)((detdisper)this.parinte).parinte).parinte2.user + "&pass=" + ((disper)((detdisper)this.parinte).parinte).parinte2.pass + "&idd=" + ((disper)((detdisper)this.parinte).parinte).parinte2.iddisp + "&tip=21&nume=" + ((TextBox)nume).Text + "&cod=" + ((TextBox)cod).Text + "&random=" + System.DateTime.Now.Millisecond.ToString() + "&altedetalii=");
					}
				}catch(Exception err)
				{
					MessageBox.Show("Server or address unavailable \n  Error:\r\n\r\n"+err.ToString());
					return;
				}
				container.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"camere.txt",RichTextBoxStreamType.PlainText);
				// The html and body tags are stripped, and the remaining text is classified by its
				// prefix.
				string r=container.Text.Replace("<html><body>","").Replace("</body></html>","");
				// An "ERROR" reply is shown as is. A "DA" reply is split on '~' into entries, each
				// needing a comma, whose first two comma fields fill a camere list that is opened
				// without blocking. Any other reply does nothing.
				if (r.Length>4 && r.Substring(0,5)=="ERROR")
				{
					MessageBox.Show(r);
				}else if(r.Length>1 && r.Substring(0,2)=="DA")
				{
					string[] cams=r.Substring(2).Split('~');
					camere cmr=new camere();
					for(int i=0; i<cams.Length; i++)
					{
						string[] url=cams[i].Split(',');
						cmr.listView1.Items.Add(new ListViewItem(new string[]{url[0],url[1]}));
					}
					cmr.Show();
				}
			}
		}

	}
}
