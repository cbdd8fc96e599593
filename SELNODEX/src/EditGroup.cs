/*
 * Provides a form for editing how fleet cars, subgroups and groups are linked on a remote server
 * over HTTP. The constructor replaces control texts for the configured language and fills the
 * server box from server.txt. It keeps the matching hosts in servere, so index i in the box picks
 * host i. Connect downloads the fleet data, fills the visible lists and three hidden ListViews
 * used as lookup tables (group–subgroup, subgroup–car, firm id–name), then swaps the login panel
 * for the editing panel. Selection handlers join those tables to fill the detail lists; each add
 * or remove button sends one update_g_sg.php request and changes the local lists only when the
 * reply is exactly the OK page.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.IO;
using Joaqs.UI;

namespace SELNODEX
{
	/// <summary>
	/// Every action after login reads the server from server.SelectedIndex and the credentials from
	/// user and pass, so the login panel's controls stay in use after they are hidden.
	/// </summary>
	public class EditGroup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private Joaqs.UI.XpButton xpButton1;
		/// <summary>
		/// Internal rather than private, so the dialogs that receive this form in their
		/// constructors can reach it.
		/// </summary>
		internal System.Windows.Forms.TextBox user;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox pass;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// Each row holds three subitems: the group id (zero-width column), the name, and a firm id
		/// that edit_grup matches against the first column of firme.
		/// </summary>
		public System.Windows.Forms.ListView lst_grupuri;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		/// <summary>
		/// Shows the subgroups of the group last selected in lst_grupuri. remove_grup and
		/// minus_subgrup rely on its contents matching that selection.
		/// </summary>
		private System.Windows.Forms.ListView lstGrupuriSubgrupuri;
		private System.Windows.Forms.ColumnHeader columnHeader46;
		private System.Windows.Forms.ColumnHeader columnHeader47;
		private Joaqs.UI.XpTextBox xpTextBox1;
		internal Joaqs.UI.XpButton add_grup;
		internal Joaqs.UI.XpButton edit_grup;
		internal Joaqs.UI.XpButton remove_grup;
		private Joaqs.UI.XpTextBox xpTextBox2;
		public System.Windows.Forms.ListView lst_subgrupuri;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private Joaqs.UI.XpTextBox xpTextBox3;
		internal Joaqs.UI.XpButton remove_subgrup;
		internal Joaqs.UI.XpButton edit_subgrup;
		internal Joaqs.UI.XpButton add_subgrup;
		private Joaqs.UI.XpTextBox xpTextBox4;
		/// <summary>
		/// Shows the car numbers of the subgroup last selected in lst_subgrupuri. remove_subgrup
		/// refuses to delete while it has any rows.
		/// </summary>
		private System.Windows.Forms.ListView lstMasiniContinute;
		private System.Windows.Forms.ColumnHeader columnHeader48;
		private Joaqs.UI.XpTextBox xpTextBox5;
		public System.Windows.Forms.ListView lst_masini;
		private System.Windows.Forms.ColumnHeader columnHeader56;
		internal Joaqs.UI.XpButton minus_subgrup;
		internal Joaqs.UI.XpButton plus_subgrup;
		internal Joaqs.UI.XpButton plus_masina;
		internal Joaqs.UI.XpButton minus_masina;
		private Joaqs.UI.XpTextBox xpTextBox6;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private Joaqs.UI.XpTextBox xpTextBox7;
		/// <summary>
		/// Shows the subgroups that own the car last selected in lst_masini, as id and name pairs.
		/// </summary>
		private System.Windows.Forms.ListView lstSubgrupuriMasini;
		private System.Windows.Forms.ColumnHeader columnHeader16;
		private System.Windows.Forms.ColumnHeader columnHeader17;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Hidden lookup table, one row per link, with the group id in subitem 0 and the subgroup
		/// id in subitem 1. Every group/subgroup join in this form reads it.
		/// </summary>
		private System.Windows.Forms.ListView grupuri_subgrupuri;
		/// <summary>
		/// Hidden lookup table, one row per link, with the subgroup id in subitem 0 and the car
		/// number in subitem 1.
		/// </summary>
		private System.Windows.Forms.ListView subgrupuri_masini;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		/// <summary>
		/// Shows the groups that own the subgroup last selected in lst_subgrupuri, with the same
		/// three columns as lst_grupuri.
		/// </summary>
		private System.Windows.Forms.ListView lstSubgrupGrupuri;
		/// <summary>
		/// Its item order must match the order of hosts in servere, because handlers index the
		/// split servere with SelectedIndex.
		/// </summary>
		internal Joaqs.UI.XpComboBox server;
		/// <summary>
		/// Invisible RichTextBox used only to load each downloaded temp file as plain text and to
		/// write masini_io.txt.
		/// </summary>
		internal System.Windows.Forms.RichTextBox container;
		private Joaqs.UI.XpButton xpButton2;
		/// <summary>
		/// Hidden firm table: subitem 0 is the firm id that groups refer to, and subitem 1 is the
		/// name offered in the group dialogs' combo.
		/// </summary>
		internal System.Windows.Forms.ListView firme;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private Joaqs.UI.XpButton xpButton3;
		internal Joaqs.UI.XpButton xpButton4;
		internal Joaqs.UI.XpButton xpButton5;
		/// <summary>
		/// servere is the tab-joined host list built in the constructor. zonaveche, zonadef and
		/// actiunezona carry zone data and the chosen zone action around the dialogs opened by
		/// xpButton5_Click.
		/// </summary>
		internal string limbaj="romana",servere="",iddisp="",zonadef="",zonaveche="",actiunezona="";
		/// <summary>
		/// Column offset into meniu.txt for the current language. It stays 0 when the language is
		/// the default or is not found, and then no texts are replaced.
		/// </summary>
		internal int index_limbaj=0;
		private Joaqs.UI.XpButton xpButton6;
		private System.ComponentModel.Container components = null;

		public EditGroup()
		{
			// Must run before setlanguage, because ProcessControls walks the controls created
			// here.
			InitializeComponent();

			setlanguage(0,"","");

			try
			{
				// Each line of server.txt is expected as display name, a tab, then host. The name
				// goes into the combo and the host is appended to servere, so the two stay aligned
				// by position. For example, lines "A\thostA" and "B\thostB" give items A and B and
				// servere "hostA\thostB".
				if(File.Exists(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"server.txt"))
				{
					StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"server.txt");
					string input;
					while ((input=sr.ReadLine())!=null)
					{
						string[] text=input.Split('\t');
						server.Items.Add(text[0]);
						// The tab separator is added only after the first host. This keeps servere
						// without a leading empty entry, which would shift every index by one.
						if(servere.Length>0) servere=servere+"\t"+text[1];
						else servere=text[1];			
					}
					sr.Close();
				}
				else
				{
					MessageBox.Show("The server.txt file was moved, renamed or removed unauthorised!");
				}
			}
			catch
			{
				// Any error while reading, such as a line without a tab (text[1] out of range),
				// ends the loop here. Servers added before that line stay in the box.
				MessageBox.Show("Bing");
			}
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Standard dispose pattern: designer components are released only on an explicit
			// Dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.container = new System.Windows.Forms.RichTextBox();
			this.server = new Joaqs.UI.XpComboBox();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.user = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.pass = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.grupuri_subgrupuri = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.lst_grupuri = new System.Windows.Forms.ListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.lstGrupuriSubgrupuri = new System.Windows.Forms.ListView();
			this.columnHeader46 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader47 = new System.Windows.Forms.ColumnHeader();
			this.xpTextBox1 = new Joaqs.UI.XpTextBox();
			this.add_grup = new Joaqs.UI.XpButton();
			this.edit_grup = new Joaqs.UI.XpButton();
			this.remove_grup = new Joaqs.UI.XpButton();
			this.xpTextBox2 = new Joaqs.UI.XpTextBox();
			this.lst_subgrupuri = new System.Windows.Forms.ListView();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.xpTextBox3 = new Joaqs.UI.XpTextBox();
			this.remove_subgrup = new Joaqs.UI.XpButton();
			this.edit_subgrup = new Joaqs.UI.XpButton();
			this.add_subgrup = new Joaqs.UI.XpButton();
			this.xpTextBox4 = new Joaqs.UI.XpTextBox();
			this.lstMasiniContinute = new System.Windows.Forms.ListView();
			this.columnHeader48 = new System.Windows.Forms.ColumnHeader();
			this.xpTextBox5 = new Joaqs.UI.XpTextBox();
			this.lst_masini = new System.Windows.Forms.ListView();
			this.columnHeader56 = new System.Windows.Forms.ColumnHeader();
			this.minus_subgrup = new Joaqs.UI.XpButton();
			this.plus_subgrup = new Joaqs.UI.XpButton();
			this.plus_masina = new Joaqs.UI.XpButton();
			this.minus_masina = new Joaqs.UI.XpButton();
			this.xpTextBox6 = new Joaqs.UI.XpTextBox();
			this.lstSubgrupGrupuri = new System.Windows.Forms.ListView();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.xpTextBox7 = new Joaqs.UI.XpTextBox();
			this.lstSubgrupuriMasini = new System.Windows.Forms.ListView();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
			this.subgrupuri_masini = new System.Windows.Forms.ListView();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.firme = new System.Windows.Forms.ListView();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.xpButton3 = new Joaqs.UI.XpButton();
			this.xpButton4 = new Joaqs.UI.XpButton();
			this.xpButton5 = new Joaqs.UI.XpButton();
			this.xpButton6 = new Joaqs.UI.XpButton();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.LightGray;
			this.panel1.Controls.Add(this.container);
			this.panel1.Controls.Add(this.server);
			this.panel1.Controls.Add(this.xpButton1);
			this.panel1.Controls.Add(this.user);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.pass);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(940, 28);
			this.panel1.TabIndex = 0;
			// 
			// container
			// 
			this.container.Location = new System.Drawing.Point(687, 6);
			this.container.Name = "container";
			this.container.Size = new System.Drawing.Size(118, 18);
			this.container.TabIndex = 15;
			this.container.Text = "";
			this.container.Visible = false;
			// 
			// server
			// 
			this.server.BackColor = System.Drawing.Color.PapayaWhip;
			this.server.ForeColor = System.Drawing.Color.Black;
			this.server.Location = new System.Drawing.Point(425, 3);
			this.server.Name = "server";
			this.server.Size = new System.Drawing.Size(150, 21);
			this.server.TabIndex = 13;
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(578, 2);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(98, 23);
			this.xpButton1.TabIndex = 14;
			this.xpButton1.Text = "Connect";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// user
			// 
			this.user.BackColor = System.Drawing.Color.PapayaWhip;
			this.user.ForeColor = System.Drawing.Color.Black;
			this.user.Location = new System.Drawing.Point(74, 4);
			this.user.Name = "user";
			this.user.Size = new System.Drawing.Size(96, 20);
			this.user.TabIndex = 11;
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.Color.MidnightBlue;
			this.label1.Location = new System.Drawing.Point(3, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(67, 16);
			this.label1.TabIndex = 9;
			this.label1.Text = "User";
			// 
			// pass
			// 
			this.pass.BackColor = System.Drawing.Color.PapayaWhip;
			this.pass.ForeColor = System.Drawing.Color.Black;
			this.pass.Location = new System.Drawing.Point(230, 4);
			this.pass.Name = "pass";
			this.pass.PasswordChar = '*';
			this.pass.Size = new System.Drawing.Size(96, 20);
			this.pass.TabIndex = 12;
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.Color.MidnightBlue;
			this.label2.Location = new System.Drawing.Point(172, 6);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 10;
			this.label2.Text = "Password";
			// 
			// label3
			// 
			this.label3.ForeColor = System.Drawing.Color.MidnightBlue;
			this.label3.Location = new System.Drawing.Point(330, 6);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(89, 16);
			this.label3.TabIndex = 10;
			this.label3.Text = "Fleet";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.LightGray;
			this.panel2.Controls.Add(this.xpButton6);
			this.panel2.Controls.Add(this.xpButton2);
			this.panel2.Controls.Add(this.grupuri_subgrupuri);
			this.panel2.Controls.Add(this.lst_grupuri);
			this.panel2.Controls.Add(this.lstGrupuriSubgrupuri);
			this.panel2.Controls.Add(this.xpTextBox1);
			this.panel2.Controls.Add(this.add_grup);
			this.panel2.Controls.Add(this.edit_grup);
			this.panel2.Controls.Add(this.remove_grup);
			this.panel2.Controls.Add(this.xpTextBox2);
			this.panel2.Controls.Add(this.lst_subgrupuri);
			this.panel2.Controls.Add(this.xpTextBox3);
			this.panel2.Controls.Add(this.remove_subgrup);
			this.panel2.Controls.Add(this.edit_subgrup);
			this.panel2.Controls.Add(this.add_subgrup);
			this.panel2.Controls.Add(this.xpTextBox4);
			this.panel2.Controls.Add(this.lstMasiniContinute);
			this.panel2.Controls.Add(this.xpTextBox5);
			this.panel2.Controls.Add(this.lst_masini);
			this.panel2.Controls.Add(this.minus_subgrup);
			this.panel2.Controls.Add(this.plus_subgrup);
			this.panel2.Controls.Add(this.plus_masina);
			this.panel2.Controls.Add(this.minus_masina);
			this.panel2.Controls.Add(this.xpTextBox6);
			this.panel2.Controls.Add(this.lstSubgrupGrupuri);
			this.panel2.Controls.Add(this.xpTextBox7);
			this.panel2.Controls.Add(this.lstSubgrupuriMasini);
			this.panel2.Controls.Add(this.subgrupuri_masini);
			this.panel2.Controls.Add(this.firme);
			this.panel2.Controls.Add(this.xpButton3);
			this.panel2.Controls.Add(this.xpButton4);
			this.panel2.Controls.Add(this.xpButton5);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 28);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(940, 619);
			this.panel2.TabIndex = 1;
			this.panel2.Visible = false;
			// 
			// xpButton2
			// 
			this.xpButton2.Location = new System.Drawing.Point(848, 574);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(82, 23);
			this.xpButton2.TabIndex = 89;
			this.xpButton2.Text = "Exit";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// grupuri_subgrupuri
			// 
			this.grupuri_subgrupuri.BackColor = System.Drawing.Color.PapayaWhip;
			this.grupuri_subgrupuri.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								  this.columnHeader3,
																								  this.columnHeader4});
			this.grupuri_subgrupuri.ForeColor = System.Drawing.Color.Black;
			this.grupuri_subgrupuri.Location = new System.Drawing.Point(426, 14);
			this.grupuri_subgrupuri.Name = "grupuri_subgrupuri";
			this.grupuri_subgrupuri.Size = new System.Drawing.Size(148, 18);
			this.grupuri_subgrupuri.TabIndex = 88;
			this.grupuri_subgrupuri.UseCompatibleStateImageBehavior = false;
			this.grupuri_subgrupuri.Visible = false;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Id_grup";
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Id_subgrup";
			// 
			// lst_grupuri
			// 
			this.lst_grupuri.BackColor = System.Drawing.Color.PapayaWhip;
			this.lst_grupuri.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lst_grupuri.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.columnHeader2,
																						  this.columnHeader1,
																						  this.columnHeader13});
			this.lst_grupuri.ForeColor = System.Drawing.Color.Black;
			this.lst_grupuri.FullRowSelect = true;
			this.lst_grupuri.GridLines = true;
			this.lst_grupuri.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lst_grupuri.HideSelection = false;
			this.lst_grupuri.Location = new System.Drawing.Point(84, 26);
			this.lst_grupuri.MultiSelect = false;
			this.lst_grupuri.Name = "lst_grupuri";
			this.lst_grupuri.Size = new System.Drawing.Size(174, 172);
			this.lst_grupuri.TabIndex = 84;
			this.lst_grupuri.UseCompatibleStateImageBehavior = false;
			this.lst_grupuri.View = System.Windows.Forms.View.Details;
			this.lst_grupuri.SelectedIndexChanged += new System.EventHandler(this.lst_grupuri_SelectedIndexChanged);
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Id";
			this.columnHeader2.Width = 0;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Denumire";
			this.columnHeader1.Width = 85;
			// 
			// columnHeader13
			// 
			this.columnHeader13.Width = 0;
			// 
			// lstGrupuriSubgrupuri
			// 
			this.lstGrupuriSubgrupuri.BackColor = System.Drawing.Color.PapayaWhip;
			this.lstGrupuriSubgrupuri.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstGrupuriSubgrupuri.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									this.columnHeader46,
																									this.columnHeader47});
			this.lstGrupuriSubgrupuri.ForeColor = System.Drawing.Color.Black;
			this.lstGrupuriSubgrupuri.FullRowSelect = true;
			this.lstGrupuriSubgrupuri.GridLines = true;
			this.lstGrupuriSubgrupuri.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lstGrupuriSubgrupuri.HideSelection = false;
			this.lstGrupuriSubgrupuri.Location = new System.Drawing.Point(84, 222);
			this.lstGrupuriSubgrupuri.MultiSelect = false;
			this.lstGrupuriSubgrupuri.Name = "lstGrupuriSubgrupuri";
			this.lstGrupuriSubgrupuri.Size = new System.Drawing.Size(174, 186);
			this.lstGrupuriSubgrupuri.TabIndex = 60;
			this.lstGrupuriSubgrupuri.UseCompatibleStateImageBehavior = false;
			this.lstGrupuriSubgrupuri.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader46
			// 
			this.columnHeader46.Width = 0;
			// 
			// columnHeader47
			// 
			this.columnHeader47.Width = 170;
			// 
			// xpTextBox1
			// 
			this.xpTextBox1.ForeColor = System.Drawing.Color.SteelBlue;
			this.xpTextBox1.Location = new System.Drawing.Point(84, 4);
			this.xpTextBox1.Name = "xpTextBox1";
			this.xpTextBox1.ReadOnly = true;
			this.xpTextBox1.Size = new System.Drawing.Size(174, 20);
			this.xpTextBox1.TabIndex = 80;
			this.xpTextBox1.Text = "Groups";
			// 
			// add_grup
			// 
			this.add_grup.Location = new System.Drawing.Point(3, 42);
			this.add_grup.Name = "add_grup";
			this.add_grup.Size = new System.Drawing.Size(78, 23);
			this.add_grup.TabIndex = 71;
			this.add_grup.Text = "Add";
			this.add_grup.Click += new System.EventHandler(this.add_grup_Click);
			// 
			// edit_grup
			// 
			this.edit_grup.Location = new System.Drawing.Point(3, 66);
			this.edit_grup.Name = "edit_grup";
			this.edit_grup.Size = new System.Drawing.Size(78, 23);
			this.edit_grup.TabIndex = 70;
			this.edit_grup.Text = "Edit";
			this.edit_grup.Click += new System.EventHandler(this.edit_grup_Click);
			// 
			// remove_grup
			// 
			this.remove_grup.Location = new System.Drawing.Point(3, 90);
			this.remove_grup.Name = "remove_grup";
			this.remove_grup.Size = new System.Drawing.Size(78, 23);
			this.remove_grup.TabIndex = 72;
			this.remove_grup.Text = "Remove";
			this.remove_grup.Click += new System.EventHandler(this.remove_grup_Click);
			// 
			// xpTextBox2
			// 
			this.xpTextBox2.ForeColor = System.Drawing.Color.SteelBlue;
			this.xpTextBox2.Location = new System.Drawing.Point(84, 200);
			this.xpTextBox2.Name = "xpTextBox2";
			this.xpTextBox2.ReadOnly = true;
			this.xpTextBox2.Size = new System.Drawing.Size(174, 20);
			this.xpTextBox2.TabIndex = 79;
			this.xpTextBox2.Text = "Contained subgroups";
			// 
			// lst_subgrupuri
			// 
			this.lst_subgrupuri.BackColor = System.Drawing.Color.PapayaWhip;
			this.lst_subgrupuri.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lst_subgrupuri.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.columnHeader5,
																							 this.columnHeader6});
			this.lst_subgrupuri.ForeColor = System.Drawing.Color.Black;
			this.lst_subgrupuri.FullRowSelect = true;
			this.lst_subgrupuri.GridLines = true;
			this.lst_subgrupuri.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lst_subgrupuri.HideSelection = false;
			this.lst_subgrupuri.Location = new System.Drawing.Point(296, 222);
			this.lst_subgrupuri.MultiSelect = false;
			this.lst_subgrupuri.Name = "lst_subgrupuri";
			this.lst_subgrupuri.Size = new System.Drawing.Size(174, 186);
			this.lst_subgrupuri.TabIndex = 86;
			this.lst_subgrupuri.UseCompatibleStateImageBehavior = false;
			this.lst_subgrupuri.View = System.Windows.Forms.View.Details;
			this.lst_subgrupuri.SelectedIndexChanged += new System.EventHandler(this.lst_subgrupuri_SelectedIndexChanged);
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Id";
			this.columnHeader5.Width = 0;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "denumire";
			this.columnHeader6.Width = 170;
			// 
			// xpTextBox3
			// 
			this.xpTextBox3.ForeColor = System.Drawing.Color.SteelBlue;
			this.xpTextBox3.Location = new System.Drawing.Point(296, 200);
			this.xpTextBox3.Name = "xpTextBox3";
			this.xpTextBox3.ReadOnly = true;
			this.xpTextBox3.Size = new System.Drawing.Size(174, 20);
			this.xpTextBox3.TabIndex = 78;
			this.xpTextBox3.Text = "Subgroups";
			// 
			// remove_subgrup
			// 
			this.remove_subgrup.Location = new System.Drawing.Point(472, 270);
			this.remove_subgrup.Name = "remove_subgrup";
			this.remove_subgrup.Size = new System.Drawing.Size(75, 23);
			this.remove_subgrup.TabIndex = 61;
			this.remove_subgrup.Text = "Remove";
			this.remove_subgrup.Click += new System.EventHandler(this.remove_subgrup_Click);
			// 
			// edit_subgrup
			// 
			this.edit_subgrup.Location = new System.Drawing.Point(472, 246);
			this.edit_subgrup.Name = "edit_subgrup";
			this.edit_subgrup.Size = new System.Drawing.Size(75, 23);
			this.edit_subgrup.TabIndex = 62;
			this.edit_subgrup.Text = "Edit";
			this.edit_subgrup.Click += new System.EventHandler(this.edit_subgrup_Click);
			// 
			// add_subgrup
			// 
			this.add_subgrup.Location = new System.Drawing.Point(472, 222);
			this.add_subgrup.Name = "add_subgrup";
			this.add_subgrup.Size = new System.Drawing.Size(75, 23);
			this.add_subgrup.TabIndex = 68;
			this.add_subgrup.Text = "Add";
			this.add_subgrup.Click += new System.EventHandler(this.add_subgrup_Click);
			// 
			// xpTextBox4
			// 
			this.xpTextBox4.ForeColor = System.Drawing.Color.SteelBlue;
			this.xpTextBox4.Location = new System.Drawing.Point(296, 414);
			this.xpTextBox4.Name = "xpTextBox4";
			this.xpTextBox4.ReadOnly = true;
			this.xpTextBox4.Size = new System.Drawing.Size(174, 20);
			this.xpTextBox4.TabIndex = 81;
			this.xpTextBox4.Text = "Contained cars";
			// 
			// lstMasiniContinute
			// 
			this.lstMasiniContinute.BackColor = System.Drawing.Color.PapayaWhip;
			this.lstMasiniContinute.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstMasiniContinute.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								 this.columnHeader48});
			this.lstMasiniContinute.ForeColor = System.Drawing.Color.Black;
			this.lstMasiniContinute.FullRowSelect = true;
			this.lstMasiniContinute.GridLines = true;
			this.lstMasiniContinute.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lstMasiniContinute.HideSelection = false;
			this.lstMasiniContinute.Location = new System.Drawing.Point(296, 438);
			this.lstMasiniContinute.Name = "lstMasiniContinute";
			this.lstMasiniContinute.Size = new System.Drawing.Size(174, 172);
			this.lstMasiniContinute.TabIndex = 87;
			this.lstMasiniContinute.UseCompatibleStateImageBehavior = false;
			this.lstMasiniContinute.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader48
			// 
			this.columnHeader48.Width = 170;
			// 
			// xpTextBox5
			// 
			this.xpTextBox5.ForeColor = System.Drawing.Color.SteelBlue;
			this.xpTextBox5.Location = new System.Drawing.Point(508, 414);
			this.xpTextBox5.Name = "xpTextBox5";
			this.xpTextBox5.ReadOnly = true;
			this.xpTextBox5.Size = new System.Drawing.Size(170, 20);
			this.xpTextBox5.TabIndex = 77;
			this.xpTextBox5.Text = "Cars";
			// 
			// lst_masini
			// 
			this.lst_masini.BackColor = System.Drawing.Color.PapayaWhip;
			this.lst_masini.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lst_masini.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.columnHeader56});
			this.lst_masini.ForeColor = System.Drawing.Color.Black;
			this.lst_masini.FullRowSelect = true;
			this.lst_masini.GridLines = true;
			this.lst_masini.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lst_masini.HideSelection = false;
			this.lst_masini.Location = new System.Drawing.Point(508, 438);
			this.lst_masini.MultiSelect = false;
			this.lst_masini.Name = "lst_masini";
			this.lst_masini.Size = new System.Drawing.Size(170, 172);
			this.lst_masini.TabIndex = 85;
			this.lst_masini.UseCompatibleStateImageBehavior = false;
			this.lst_masini.View = System.Windows.Forms.View.Details;
			this.lst_masini.SelectedIndexChanged += new System.EventHandler(this.lst_masini_SelectedIndexChanged);
			// 
			// columnHeader56
			// 
			this.columnHeader56.Width = 170;
			// 
			// minus_subgrup
			// 
			this.minus_subgrup.Location = new System.Drawing.Point(260, 246);
			this.minus_subgrup.Name = "minus_subgrup";
			this.minus_subgrup.Size = new System.Drawing.Size(34, 23);
			this.minus_subgrup.TabIndex = 64;
			this.minus_subgrup.Text = ">";
			this.minus_subgrup.Click += new System.EventHandler(this.minus_subgrup_Click);
			// 
			// plus_subgrup
			// 
			this.plus_subgrup.Location = new System.Drawing.Point(260, 222);
			this.plus_subgrup.Name = "plus_subgrup";
			this.plus_subgrup.Size = new System.Drawing.Size(34, 23);
			this.plus_subgrup.TabIndex = 63;
			this.plus_subgrup.Text = "<";
			this.plus_subgrup.Click += new System.EventHandler(this.plus_subgrup_Click);
			// 
			// plus_masina
			// 
			this.plus_masina.Location = new System.Drawing.Point(472, 438);
			this.plus_masina.Name = "plus_masina";
			this.plus_masina.Size = new System.Drawing.Size(34, 23);
			this.plus_masina.TabIndex = 73;
			this.plus_masina.Text = "<";
			this.plus_masina.Click += new System.EventHandler(this.plus_masina_Click);
			// 
			// minus_masina
			// 
			this.minus_masina.Location = new System.Drawing.Point(472, 462);
			this.minus_masina.Name = "minus_masina";
			this.minus_masina.Size = new System.Drawing.Size(34, 23);
			this.minus_masina.TabIndex = 74;
			this.minus_masina.Text = ">";
			this.minus_masina.Click += new System.EventHandler(this.minus_masina_Click);
			// 
			// xpTextBox6
			// 
			this.xpTextBox6.ForeColor = System.Drawing.Color.SteelBlue;
			this.xpTextBox6.Location = new System.Drawing.Point(550, 200);
			this.xpTextBox6.Name = "xpTextBox6";
			this.xpTextBox6.ReadOnly = true;
			this.xpTextBox6.Size = new System.Drawing.Size(174, 20);
			this.xpTextBox6.TabIndex = 76;
			this.xpTextBox6.Text = "Owner groups";
			// 
			// lstSubgrupGrupuri
			// 
			this.lstSubgrupGrupuri.BackColor = System.Drawing.Color.PapayaWhip;
			this.lstSubgrupGrupuri.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstSubgrupGrupuri.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.columnHeader8,
																								this.columnHeader9,
																								this.columnHeader14});
			this.lstSubgrupGrupuri.ForeColor = System.Drawing.Color.Black;
			this.lstSubgrupGrupuri.FullRowSelect = true;
			this.lstSubgrupGrupuri.GridLines = true;
			this.lstSubgrupGrupuri.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lstSubgrupGrupuri.HideSelection = false;
			this.lstSubgrupGrupuri.Location = new System.Drawing.Point(550, 222);
			this.lstSubgrupGrupuri.MultiSelect = false;
			this.lstSubgrupGrupuri.Name = "lstSubgrupGrupuri";
			this.lstSubgrupGrupuri.Size = new System.Drawing.Size(174, 88);
			this.lstSubgrupGrupuri.TabIndex = 82;
			this.lstSubgrupGrupuri.UseCompatibleStateImageBehavior = false;
			this.lstSubgrupGrupuri.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Width = 0;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Width = 170;
			// 
			// columnHeader14
			// 
			this.columnHeader14.Width = 0;
			// 
			// xpTextBox7
			// 
			this.xpTextBox7.ForeColor = System.Drawing.Color.SteelBlue;
			this.xpTextBox7.Location = new System.Drawing.Point(756, 414);
			this.xpTextBox7.Name = "xpTextBox7";
			this.xpTextBox7.ReadOnly = true;
			this.xpTextBox7.Size = new System.Drawing.Size(174, 20);
			this.xpTextBox7.TabIndex = 75;
			this.xpTextBox7.Text = "Owner subgroups";
			// 
			// lstSubgrupuriMasini
			// 
			this.lstSubgrupuriMasini.BackColor = System.Drawing.Color.PapayaWhip;
			this.lstSubgrupuriMasini.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstSubgrupuriMasini.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								  this.columnHeader16,
																								  this.columnHeader17});
			this.lstSubgrupuriMasini.ForeColor = System.Drawing.Color.Black;
			this.lstSubgrupuriMasini.FullRowSelect = true;
			this.lstSubgrupuriMasini.GridLines = true;
			this.lstSubgrupuriMasini.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lstSubgrupuriMasini.HideSelection = false;
			this.lstSubgrupuriMasini.Location = new System.Drawing.Point(756, 438);
			this.lstSubgrupuriMasini.MultiSelect = false;
			this.lstSubgrupuriMasini.Name = "lstSubgrupuriMasini";
			this.lstSubgrupuriMasini.Size = new System.Drawing.Size(174, 88);
			this.lstSubgrupuriMasini.TabIndex = 83;
			this.lstSubgrupuriMasini.UseCompatibleStateImageBehavior = false;
			this.lstSubgrupuriMasini.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader16
			// 
			this.columnHeader16.Width = 0;
			// 
			// columnHeader17
			// 
			this.columnHeader17.Width = 170;
			// 
			// subgrupuri_masini
			// 
			this.subgrupuri_masini.BackColor = System.Drawing.Color.PapayaWhip;
			this.subgrupuri_masini.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								 this.columnHeader7,
																								 this.columnHeader10});
			this.subgrupuri_masini.ForeColor = System.Drawing.Color.Black;
			this.subgrupuri_masini.Location = new System.Drawing.Point(426, 36);
			this.subgrupuri_masini.Name = "subgrupuri_masini";
			this.subgrupuri_masini.Size = new System.Drawing.Size(148, 18);
			this.subgrupuri_masini.TabIndex = 88;
			this.subgrupuri_masini.UseCompatibleStateImageBehavior = false;
			this.subgrupuri_masini.Visible = false;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Id_subgrup";
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "nr_masina";
			// 
			// firme
			// 
			this.firme.BackColor = System.Drawing.Color.PapayaWhip;
			this.firme.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.columnHeader11,
																					 this.columnHeader12});
			this.firme.ForeColor = System.Drawing.Color.Black;
			this.firme.Location = new System.Drawing.Point(426, 60);
			this.firme.Name = "firme";
			this.firme.Size = new System.Drawing.Size(148, 18);
			this.firme.TabIndex = 88;
			this.firme.UseCompatibleStateImageBehavior = false;
			this.firme.Visible = false;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "Id_subgrup";
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "nr_masina";
			// 
			// xpButton3
			// 
			this.xpButton3.Location = new System.Drawing.Point(756, 574);
			this.xpButton3.Name = "xpButton3";
			this.xpButton3.Size = new System.Drawing.Size(87, 23);
			this.xpButton3.TabIndex = 89;
			this.xpButton3.Text = "Update";
			this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
			// 
			// xpButton4
			// 
			this.xpButton4.Location = new System.Drawing.Point(680, 440);
			this.xpButton4.Name = "xpButton4";
			this.xpButton4.Size = new System.Drawing.Size(75, 23);
			this.xpButton4.TabIndex = 62;
			this.xpButton4.Text = "Edit";
			this.xpButton4.Click += new System.EventHandler(this.xpButton4_Click);
			// 
			// xpButton5
			// 
			this.xpButton5.Location = new System.Drawing.Point(680, 466);
			this.xpButton5.Name = "xpButton5";
			this.xpButton5.Size = new System.Drawing.Size(75, 23);
			this.xpButton5.TabIndex = 62;
			this.xpButton5.Text = "Zona raport";
			this.xpButton5.Click += new System.EventHandler(this.xpButton5_Click);
			// 
			// xpButton6
			// 
			this.xpButton6.Location = new System.Drawing.Point(680, 492);
			this.xpButton6.Name = "xpButton6";
			this.xpButton6.Size = new System.Drawing.Size(75, 23);
			this.xpButton6.TabIndex = 90;
			this.xpButton6.Text = "Kilometraj";
			this.xpButton6.UseVisualStyleBackColor = true;
			this.xpButton6.Click += new System.EventHandler(this.xpButton6_Click);
			// 
			// EditGroup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(940, 647);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "EditGroup";
			this.Text = "Edit Group";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);

		}

		#region PROCEDURE
		/// <summary>
		/// Recursively replaces any text that exactly equals oldt with newt on ctrl, on every
		/// nested control, on MenuStrip items and on ListView column headers. The match is
		/// whole-string and case-sensitive, so "Add" does not match "Add ".
		/// </summary>
		public void ProcessControls(Control ctrl,string oldt,string newt)
		{
			if(ctrl.Text==oldt) ctrl.Text=newt;
			foreach (Control ctl in ctrl.Controls)
			{
				if(ctl.Text==oldt) ctl.Text=newt;
				// Controls are recognised by a lower-cased substring of their full type name
				// rather than by type tests. Any type whose name contains "menustrip" or
				// "listview" takes these branches.
				if (ctl.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
					SetToolStripItems(((MenuStrip)ctl).Items,oldt,newt);
				if (ctl.GetType().ToString().ToLower().IndexOf("listview") >= 0)
				{
					foreach(ColumnHeader ch in ((ListView)ctl).Columns)
					{
						if(ch.Text==oldt) ch.Text=newt;
					}
				}
				// The child's own text has already been replaced above. When the recursive call
				// checks it again, it sees newt, so a text is not replaced twice unless newt
				// itself equals oldt.
				ProcessControls(ctl,oldt,newt);
			}
		}

		/// <summary>
		/// Walks a menu item tree depth first and renames items whose text equals oldt. Only
		/// ToolStripMenuItem entries are visited; separators and other item types, and anything
		/// under them, are skipped.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt,string newt)
		{
			try
			{
				foreach (object xx in dropDownItems)
				{
					ToolStripMenuItem item = xx as ToolStripMenuItem;
					if (item != null)
					{
						if(item.Text==oldt) item.Text=newt;
						if (item.HasDropDownItems)
							SetToolStripItems(item.DropDownItems,oldt,newt);
					}
				}
			}
			catch ( Exception exc )
			{
				// Errors are reported in a message box and not rethrown, so a menu failure does
				// not stop the rest of the language change.
				MessageBox.Show(exc.Message,"SetToolStripItems",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// With tip 0 it applies the saved language at startup; with any other tip it switches the
		/// form from oldL to newL. Both paths look up a numeric column index in config/limbaje.txt
		/// ("index\tname" lines). They then feed each config/meniu.txt row into ProcessControls,
		/// where column 3 holds the default text and column index+3 holds the translation.
		/// </summary>
		internal void setlanguage(int tip,string oldL,string newL)
		{
			if(tip==0)
			{
				if(File.Exists(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"config"+ Path.DirectorySeparatorChar+"setari_curente.txt"))
				{
					StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"config"+ Path.DirectorySeparatorChar+"setari_curente.txt");
					string input;
					while ((input=sr.ReadLine())!=null)
					{
						// Needs more than 8 characters so that at least one character follows
						// "Limbaj:" and its separator. Substring(7) drops the seven-character
						// prefix, and the Trim calls remove surrounding spaces and tabs.
						if (input.IndexOf("Limbaj:")==0 && input.Length>8)
						{
							limbaj=input.Substring(7).Trim().Trim('\t');
							// For "romana" the designer texts are kept as they are, and
							// index_limbaj stays 0.
							if(limbaj!="romana")
							{
								if(File.Exists(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"config"+ Path.DirectorySeparatorChar+"limbaje.txt"))
								{
									StreamReader srl = File.OpenText(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"config"+ Path.DirectorySeparatorChar+"limbaje.txt");
									string input1;
									string[] text1=null;
									while ((input1=srl.ReadLine())!=null)
									{
										text1=input1.Split('\t');
										if(text1.Length>1 && text1[1]==limbaj)
										{
											// Int32.Parse throws on a non-numeric index column.
											// Nothing in this method catches that, and the
											// constructor calls setlanguage outside its try block.
											index_limbaj=Int32.Parse(text1[0]);
											break;
										}
									}
									srl.Close();
								}
								if(index_limbaj>0 && File.Exists(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"config"+ Path.DirectorySeparatorChar+"meniu.txt"))
								{
									StreamReader srl = File.OpenText(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"config"+ Path.DirectorySeparatorChar+"meniu.txt");
									string input1;
									string[] text1=null;
									while ((input1=srl.ReadLine())!=null)
									{
										text1=input1.Split('\t');
						
										// Example: with index_limbaj 2, a row needs at least 6
										// columns; text1[3] is replaced by text1[5] wherever it
										// appears. Shorter rows are ignored.
										if(text1.Length>index_limbaj+3)
											ProcessControls(this,text1[3],text1[index_limbaj+3]);
									}
									srl.Close();
								}
							}
						}
					}
					sr.Close();
				}
			}
			else
			{
				// Switching to the same language does nothing.
				if(oldL!=newL)
				{
					if(File.Exists(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"config"+ Path.DirectorySeparatorChar+"limbaje.txt"))
					{
						StreamReader srl = File.OpenText(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"config"+ Path.DirectorySeparatorChar+"limbaje.txt");
						string input1;
						string[] text1=null;
						int oldindex=-1,newindex=-1;
						while ((input1=srl.ReadLine())!=null)
						{
							text1=input1.Split('\t');
							// Because of the else-if, one row sets at most one of the two indices;
							// oldL and newL are expected on different rows.
							if(text1.Length>1 && text1[1]==oldL)
							{
								oldindex=Int32.Parse(text1[0]);
							}
							else if(text1.Length>1 && text1[1]==newL)
							{
								newindex=Int32.Parse(text1[0]);
							}
						}
						srl.Close();
						// An index of 0 is accepted here, unlike in the startup path, so column 3
						// can serve as either side of the switch.
						if(oldindex>=0 && newindex>=0 && File.Exists(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"config"+ Path.DirectorySeparatorChar+"meniu.txt"))
						{
							StreamReader srl1 = File.OpenText(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"config"+ Path.DirectorySeparatorChar+"meniu.txt");
							string input2;
							string[] text2=null;
							while ((input2=srl1.ReadLine())!=null)
							{
								text2=input2.Split('\t');
								// The row must be long enough for the larger of the two columns.
								// For example, old 1 and new 2 need more than 5 columns, and
								// text2[4] is replaced by text2[5].
								if(text2.Length>Math.Max(oldindex,newindex)+3)
									ProcessControls(this,text2[oldindex+3],text2[newindex+3]);
							}
							srl1.Close();
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds an identifier of the form "MACHINE_USER_~addr1~addr2", with one "~" entry per
		/// local address from DNS. If the DNS lookup fails the suffix is empty, giving
		/// "MACHINE_USER_". If reading the environment fails, an empty string is returned.
		/// </summary>
		internal string getident()
		{
			string idd="";
			try
			{
				string dns="";

				try
				{
					IPAddress[] addresses = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
					for(int i = 0; i < addresses.Length; i++) 
						dns+="~"+addresses[i].ToString();
				}
				catch{}
				idd=System.Environment.MachineName+"_"+System.Environment.UserName+"_"+dns;
			}
			catch{}
			return idd;
		}
		/// <summary>
		/// Returns false and shows a message for the first forbidden character found, checked in
		/// the order ; % &amp; ' " | \ ( ). The empty check runs only when lungime is positive;
		/// lungime is not used as a length limit. A null text throws at the first IndexOf.
		/// </summary>
		public bool VerificareCaractere(string text,int lungime)
		{
			if(lungime>0)
			{
				if(text.Length==0)
				{
					MessageBox.Show("Lungimea cuvantului este nula!!!");
					return false;
				}
			}
			if (text.IndexOf(";")>=0)
			{
				MessageBox.Show("In cuvantul "+text+" nu trebuie sa apara caracterul ;!!!");
				return false;
			}
			else if (text.IndexOf("%")>=0)
			{
				MessageBox.Show("In cuvantul "+text+" nu trebuie sa apara caracterul %!!!");
				return false;
			}
			else if (text.IndexOf("&")>=0)
			{
				MessageBox.Show("In cuvantul "+text+" nu trebuie sa apara caracterul &!!!");
				return false;
			}
			else if (text.IndexOf("'")>=0)
			{
				MessageBox.Show("In cuvantul "+text+" nu trebuie sa apara caracterul ' !!!");
				return false;
			}
			else if (text.IndexOf("\"")>=0)
			{
				MessageBox.Show("In cuvantul "+text+" nu trebuie sa apara caracterul \"!!!");
				return false;
			}
			else if (text.IndexOf("|")>=0)
			{
				MessageBox.Show("In cuvantul "+text+" nu trebuie sa apara caracterul | !!!");
				return false;
			}
			else if (text.IndexOf("\\")>=0)
			{
				MessageBox.Show("In cuvantul "+text+" nu trebuie sa apara caracterul \\ !!!");
				return false;
			}
			else if (text.IndexOf("(")>=0)
			{
				MessageBox.Show("In cuvantul "+text+" nu trebuie sa apara caracterul ( !!!");
				return false;
			}
			else if (text.IndexOf(")")>=0)
			{
				MessageBox.Show("In cuvantul "+text+" nu trebuie sa apara caracterul ) !!!");
				return false;
			}
			return true;
		}
		#endregion

		internal void xpButton1_Click(object sender, System.EventArgs e)
		{
			// A server text shorter than 2 characters counts as no server selected.
			if(server.Text.Length<2)
				MessageBox.Show("You have no server selected!");
			else if(user.Text.Length<1)
				MessageBox.Show("User field is empty!");
			else if(pass.Text.Length<1)
				MessageBox.Show("Password field is empty!");
			else
			{
				// servs[server.SelectedIndex] is evaluated inside the try below. When
				// SelectedIndex is -1, the out-of-range index is reported by the same "Server or
				// address unavailable" message as a network error.
				string[] servs=servere.Split('\t');
				WebClient wb = new WebClient();
				try
				{
					// All three files are downloaded before any is parsed, and they land in the
					// temp folder under the working directory. If any download fails, the method
					// returns and the login panel stays visible.
					wb.DownloadFile("http://"+servs[server.SelectedIndex]+"/gps/cars_g_sg.php?user="+Uri.EscapeDataString(user.Text)+"&pass="+Uri.EscapeDataString(pass.Text)+"&ident="+getident(),Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"cars.txt");
					wb.DownloadFile("http://"+servs[server.SelectedIndex]+"/gps/cars_io.php?user="+Uri.EscapeDataString(user.Text)+"&pass="+Uri.EscapeDataString(pass.Text),Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"cars_io.txt");
					wb.DownloadFile("http://"+servs[server.SelectedIndex]+"/gps/edisp.php?user="+Uri.EscapeDataString(user.Text)+"&pass="+Uri.EscapeDataString(pass.Text),Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"edisp.txt");
				}
				catch(Exception wb_ex_click)
				{
					MessageBox.Show("Server or address unavailable\n  Eroare:\r\n\r\n"+wb_ex_click.ToString());
					return;
				}
				container.LoadFile(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"cars.txt",RichTextBoxStreamType.PlainText);

				// Takes everything after "<body>". If the tag is missing, IndexOf gives -1 and the
				// text simply starts at position 5.
				string text=container.Text.Substring(container.Text.IndexOf("<body>")+6);
				// A reply with no "<br>" after its first character is treated as a server message,
				// such as a login error. It is shown without the closing tags, and the editing
				// panel is not opened.
				if(text.IndexOf("<br>")<1)
				{
					MessageBox.Show(text.Replace("</body></html>",""));
					return;
				}
				// Section headers become line breaks and remaining "<br>" become tabs. The replace
				// order matters: "<br>Subgrupuri-Masini<br>" must be replaced before "Masini<br>"
				// is removed, since it contains that text. Example:
				// "Masini<br>B1<br>B2<br>Grupuri<br>7;N;3" becomes "B1\tB2\n7;N;3".
				text=text.Substring(0,text.IndexOf("</body>")).Replace("<br>Firme<br>","\n").Replace("<br>Subgrupuri-Masini<br>","\n").Replace("Masini<br>","").Replace("<br>Grupuri<br>","\n").Replace("<br>Grupuri-Subgrupuri<br>","\n").Replace("<br>Subgrupuri<br>","\n").Replace("<br>","\t");
				
				// Sections are taken by position, so the reply must list cars, groups, subgroups,
				// group–subgroup links, subgroup–car links and firms in that order. A missing
				// section leaves lines too short, and the indexing below throws.
				string[] lines=text.Split('\n');
				lst_masini.Items.Clear();
				string[] masini=lines[0].Split('\t');
				// Every tab-separated piece becomes a car row, including empty pieces.
				for(int j=0;j<masini.Length;j++)lst_masini.Items.Add(new ListViewItem(new string[]{masini[j]}));
				lst_grupuri.Items.Clear();
				string[] grupuri=lines[1].Split('\t');
				// Only entries with a ';' after their first character are kept. A group entry must
				// have at least three ';'-separated parts (id;name;firm id), or saux[2] throws.
				for(int j=0;j<grupuri.Length;j++)if (grupuri[j].IndexOf(";")>0)
				{
					string[] saux=grupuri[j].Split(';');
					lst_grupuri.Items.Add(new ListViewItem(new string[]{saux[0],saux[1],saux[2]}));
				}
				lst_subgrupuri.Items.Clear();
				string[] subgrupuri=lines[2].Split('\t');
				// Subgroup and link entries are split at the first ';' only, so a name may itself
				// contain ';'. For example, "5;A;B" gives id "5" and name "A;B".
				for(int j=0;j<subgrupuri.Length;j++)if (subgrupuri[j].IndexOf(";")>0)
					lst_subgrupuri.Items.Add(new ListViewItem(new string[]{subgrupuri[j].Substring(0,subgrupuri[j].IndexOf(";")),subgrupuri[j].Substring(subgrupuri[j].IndexOf(";")+1)}));
				grupuri_subgrupuri.Items.Clear();
				string[] grsubgr=lines[3].Split('\t');
				for(int j=0;j<grsubgr.Length;j++)if (grsubgr[j].IndexOf(";")>0)
					grupuri_subgrupuri.Items.Add(new ListViewItem(new string[]{grsubgr[j].Substring(0,grsubgr[j].IndexOf(";")),grsubgr[j].Substring(grsubgr[j].IndexOf(";")+1)}));
				subgrupuri_masini.Items.Clear();
				string[] subgrmas=lines[4].Split('\t');
				for(int j=0;j<subgrmas.Length;j++)if (subgrmas[j].IndexOf(";")>0)
					subgrupuri_masini.Items.Add(new ListViewItem(new string[]{subgrmas[j].Substring(0,subgrmas[j].IndexOf(";")),subgrmas[j].Substring(subgrmas[j].IndexOf(";")+1)}));
				firme.Items.Clear();
				string[] fmbcsg=lines[5].Split('\t');
				// Stops before the last piece, so the text after the final tab in the firm section
				// is never added.
				for(int j=0;j<fmbcsg.Length-1;j++)if (fmbcsg[j].IndexOf(";")>0)
					firme.Items.Add(new ListViewItem(new string[]{fmbcsg[j].Substring(0,fmbcsg[j].IndexOf(";")),fmbcsg[j].Substring(fmbcsg[j].IndexOf(";")+1)}));
				
				container.Text="";
				container.LoadFile(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"cars_io.txt",RichTextBoxStreamType.PlainText);
				// Turns the cars_io reply into tab-separated lines and saves it as masini_io.txt
				// in the working directory, replacing any earlier copy.
				container.Text=container.Text.Replace("<html><body>","").Replace("</body></html>","").Replace("<br>","\r\n").Replace(";","\t");
				container.SaveFile(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"masini_io.txt",RichTextBoxStreamType.PlainText);		
				
				// The editing panel is shown only after all lists are filled; the login panel is
				// hidden for the rest of the form's life.
				panel2.Visible=true;
				panel1.Visible=false;
			}
		}

		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Fills lstGrupuriSubgrupuri by joining the selected group id to grupuri_subgrupuri and
		/// then to lst_subgrupuri. The inner break takes the first subgroup with a matching id. A
		/// link whose subgroup id is absent from lst_subgrupuri adds nothing. When the selection
		/// becomes empty, the list keeps its previous rows.
		/// </summary>
		private void lst_grupuri_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lst_grupuri.SelectedIndices.Count>0)
			{
				this.lstGrupuriSubgrupuri.Items.Clear();
				for(int i=0;i<grupuri_subgrupuri.Items.Count;i++)
					if(lst_grupuri.Items[lst_grupuri.SelectedIndices[0]].SubItems[0].Text==grupuri_subgrupuri.Items[i].SubItems[0].Text)
					{
						for(int j=0;j<lst_subgrupuri.Items.Count;j++)
							if(lst_subgrupuri.Items[j].SubItems[0].Text==grupuri_subgrupuri.Items[i].SubItems[1].Text)
							{
								this.lstGrupuriSubgrupuri.Items.Add(new ListViewItem(new string[]{lst_subgrupuri.Items[j].SubItems[0].Text,lst_subgrupuri.Items[j].SubItems[1].Text}));
								break;
							}
					}
			}
		}

		/// <summary>
		/// Refreshes both detail lists for the selected subgroup. Contained cars come straight from
		/// subgrupuri_masini, while owner groups are looked up in lst_grupuri so they carry all
		/// three group columns.
		/// </summary>
		private void lst_subgrupuri_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lst_subgrupuri.SelectedIndices.Count>0)
			{
				this.lstMasiniContinute.Items.Clear();
				for(int i=0;i<subgrupuri_masini.Items.Count;i++)
					if(lst_subgrupuri.SelectedItems[0].SubItems[0].Text==subgrupuri_masini.Items[i].SubItems[0].Text)
						this.lstMasiniContinute.Items.Add(new ListViewItem(new string[]{subgrupuri_masini.Items[i].SubItems[1].Text}));
				this.lstSubgrupGrupuri.Items.Clear();
				for(int i=0;i<grupuri_subgrupuri.Items.Count;i++)
					if(lst_subgrupuri.SelectedItems[0].SubItems[0].Text==grupuri_subgrupuri.Items[i].SubItems[1].Text)
					{
						for(int j=0;j<lst_grupuri.Items.Count;j++)
							if(lst_grupuri.Items[j].SubItems[0].Text==grupuri_subgrupuri.Items[i].SubItems[0].Text)
							{
								this.lstSubgrupGrupuri.Items.Add(new ListViewItem(new string[]{lst_grupuri.Items[j].SubItems[0].Text,lst_grupuri.Items[j].SubItems[1].Text,lst_grupuri.Items[j].SubItems[2].Text}));
								break;
							}
					}
			}
		}

		/// <summary>
		/// Fills lstSubgrupuriMasini with every subgroup linked to the selected car number, looked
		/// up in lst_subgrupuri to get the names.
		/// </summary>
		private void lst_masini_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lst_masini.SelectedIndices.Count>0)
			{
				this.lstSubgrupuriMasini.Items.Clear();
				for(int i=0;i<subgrupuri_masini.Items.Count;i++)
					if(lst_masini.SelectedItems[0].SubItems[0].Text==subgrupuri_masini.Items[i].SubItems[1].Text)
					{
						for(int j=0;j<lst_subgrupuri.Items.Count;j++)
							if(lst_subgrupuri.Items[j].SubItems[0].Text==subgrupuri_masini.Items[i].SubItems[0].Text)
							{
								this.lstSubgrupuriMasini.Items.Add(new ListViewItem(new string[]{lst_subgrupuri.Items[j].SubItems[0].Text,lst_subgrupuri.Items[j].SubItems[1].Text}));
								break;
							}
					}
			}
		}

		private void add_grup_Click(object sender, System.EventArgs e)
		{
			// The dialog receives this form, and its firm combo is filled with the firm names in
			// firme's order.
			AddGrupuri aa=new AddGrupuri(this);
			for(int i=0;i<firme.Items.Count;i++)aa.ComboFirme.Items.Add(firme.Items[i].SubItems[1].Text);
			aa.ShowDialog();

		}

		private void edit_grup_Click(object sender, System.EventArgs e)
		{
			if(lst_grupuri.SelectedItems.Count>0)
			{
				EditGrupuri aa=new EditGrupuri(this);
				for(int i=0;i<firme.Items.Count;i++)aa.ComboFirme.Items.Add(firme.Items[i].SubItems[1].Text);
				// Preselects the firm whose id equals the group's third column. If no firm
				// matches, the combo text is left as it is.
				for(int i=0;i<firme.Items.Count;i++)
					if(firme.Items[i].SubItems[0].Text==lst_grupuri.SelectedItems[0].SubItems[2].Text)
					{
						aa.ComboFirme.Text=firme.Items[i].SubItems[1].Text;
						break;
					}
				aa.GrupText.Text=lst_grupuri.SelectedItems[0].SubItems[1].Text;
				aa.ShowDialog();
			}
			else
				MessageBox.Show("You have no selected group to edit!");
		}

		private void remove_grup_Click(object sender, System.EventArgs e)
		{
			if(lst_grupuri.SelectedItems.Count>0)
			{
				// Checks the contained-subgroups list, which reflects the group last selected. A
				// group with any subgroups is not sent for deletion.
				if(lstGrupuriSubgrupuri.Items.Count>0)
				{
					MessageBox.Show("You cannot delete a group with subgroups. Delete de subgroups first");
					return;
				}
				else
				{
					string[] servs=servere.Split('\t');
					WebClient wb = new WebClient();
					// Every membership change goes through update_g_sg.php, with tip naming the
					// operation: remg, psg, msg, remsg, psm or msm. A failed download is not
					// caught in these handlers.
					wb.DownloadFile("http://"+servs[server.SelectedIndex]+"/gps/update_g_sg.php?usss="+user.Text+"&tip=remg&idg="+lst_grupuri.SelectedItems[0].SubItems[0].Text+"&ident="+getident(),Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"updates.txt");
					container.LoadFile(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"updates.txt",RichTextBoxStreamType.PlainText);
					string text=container.Text;
					// Only the exact reply "<html><body>OK</body></html>" counts as success. Any
					// other reply is shown to the user, and the local lists stay unchanged.
					if(container.Text!="<html><body>OK</body></html>")
						MessageBox.Show(text.Replace("<html><body>","").Replace("</body></html>",""));
					else
					{
						lst_grupuri.Items.RemoveAt(lst_grupuri.SelectedIndices[0]);
                        lstGrupuriSubgrupuri.Items.Clear();
					}
				}
			}
			else
				MessageBox.Show("You have no selected group to be deleted!");
		}

		/// <summary>
		/// The "&lt;" button: links the subgroup selected in lst_subgrupuri into the group selected
		/// in lst_grupuri. It needs both selections.
		/// </summary>
		private void plus_subgrup_Click(object sender, System.EventArgs e)
		{
			if(lst_subgrupuri.SelectedItems.Count >0 && lst_grupuri.SelectedItems.Count>0)
			{
				// A subgroup already shown in the group's contained list is refused before any
				// request is sent.
				for(int i=0;i<lstGrupuriSubgrupuri.Items.Count;i++) 
					if(lst_subgrupuri.SelectedItems[0].SubItems[0].Text==lstGrupuriSubgrupuri.Items[i].SubItems[0].Text)
					{
						MessageBox.Show("You already have one subgroup with this name in the same group!");
						return;
					}
				string[] servs=servere.Split('\t');
				WebClient wb = new WebClient();
				wb.DownloadFile("http://"+servs[server.SelectedIndex]+"/gps/update_g_sg.php?usss="+user.Text+"&tip=psg&idg="+lst_grupuri.SelectedItems[0].SubItems[0].Text+"&idsg="+lst_subgrupuri.SelectedItems[0].SubItems[0].Text,Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"updates.txt");
				container.LoadFile(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"updates.txt",RichTextBoxStreamType.PlainText);
				string text=container.Text;
				if(container.Text!="<html><body>OK</body></html>")
					MessageBox.Show(text.Replace("<html><body>","").Replace("</body></html>",""));
				else
				{
					// On success the same link is added in three places: the contained list, the
					// hidden link table and the owner-groups list. That keeps later joins
					// consistent without reconnecting.
					lstGrupuriSubgrupuri.Items.Add(new ListViewItem(new string[]{lst_subgrupuri.SelectedItems[0].SubItems[0].Text,lst_subgrupuri.SelectedItems[0].SubItems[1].Text}));
					grupuri_subgrupuri.Items.Add(new ListViewItem(new string[]{lst_grupuri.SelectedItems[0].SubItems[0].Text,lst_subgrupuri.SelectedItems[0].SubItems[0].Text}));
					lstSubgrupGrupuri.Items.Add(new ListViewItem(new string[]{lst_grupuri.SelectedItems[0].SubItems[0].Text,lst_grupuri.SelectedItems[0].SubItems[1].Text,lst_grupuri.SelectedItems[0].SubItems[2].Text}));
				}
			}
			else
				MessageBox.Show("You have no selected subgroup to be added or no selected group to be added in");
		}

		/// <summary>
		/// The "&gt;" button: unlinks the subgroup selected in lstGrupuriSubgrupuri from the
		/// selected group.
		/// </summary>
		private void minus_subgrup_Click(object sender, System.EventArgs e)
		{
			if(lstGrupuriSubgrupuri.SelectedItems.Count>0 && lst_grupuri.SelectedItems.Count>0)
			{
				// Counts how many groups own the subgroup. At 1 or fewer the removal is refused,
				// so every subgroup keeps at least one group. Example: a subgroup in groups 1 and
				// 2 counts 2 and may leave one; it then counts 1 and may not leave the other.
				int sg_grup=0;
				for(int i=0;i<grupuri_subgrupuri.Items.Count;i++)
					if(lstGrupuriSubgrupuri.SelectedItems[0].SubItems[0].Text==grupuri_subgrupuri.Items[i].SubItems[1].Text)
						sg_grup++;
				if(sg_grup<=1)
				{
					MessageBox.Show("Subgrupul trebuie sa ramana cel putin intr-un grup. Daca doriti sa il bagati in alt grup, bagati-l mai intai in acela si apoi scoteti-l din cel curent.");
					return;
				}
				string[] servs=servere.Split('\t');
				WebClient wb = new WebClient();
				wb.DownloadFile("http://"+servs[server.SelectedIndex]+"/gps/update_g_sg.php?usss="+user.Text+"&tip=msg&idg="+lst_grupuri.SelectedItems[0].SubItems[0].Text+"&idsg="+lstGrupuriSubgrupuri.SelectedItems[0].SubItems[0].Text+"&ident="+getident(),Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"updates.txt");
				container.LoadFile(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"updates.txt",RichTextBoxStreamType.PlainText);
				string text=container.Text;
				if(container.Text!="<html><body>OK</body></html>")
					MessageBox.Show(text.Replace("<html><body>","").Replace("</body></html>",""));
				else
				{
					// Removes only the first link row matching both ids.
					for(int i=0;i<grupuri_subgrupuri.Items.Count;i++)
						if(lst_grupuri.SelectedItems[0].SubItems[0].Text==grupuri_subgrupuri.Items[i].SubItems[0].Text && lstGrupuriSubgrupuri.SelectedItems[0].SubItems[0].Text==grupuri_subgrupuri.Items[i].SubItems[1].Text)
						{
							grupuri_subgrupuri.Items.RemoveAt(i);
							break;
						}
					// The owner-groups list belongs to the subgroup selected in lst_subgrupuri. It
					// is edited only when that is the same subgroup being unlinked.
					if(lst_subgrupuri.SelectedItems.Count>0 && lst_subgrupuri.SelectedItems[0].SubItems[0].Text==lstGrupuriSubgrupuri.SelectedItems[0].SubItems[0].Text)
						for(int i=0;i<lstSubgrupGrupuri.Items.Count;i++)
							if(lstSubgrupGrupuri.Items[i].SubItems[0].Text==lst_grupuri.SelectedItems[0].SubItems[0].Text)
							{
								lstSubgrupGrupuri.Items.RemoveAt(i);
								break;
							}
					// Removed last, because the steps above still read the selected item of this
					// list.
					lstGrupuriSubgrupuri.Items.RemoveAt(lstGrupuriSubgrupuri.SelectedIndices[0]);
				}
			}
			else
				MessageBox.Show("You have no selected subgroup to be out of this group");
		}

		private void add_subgrup_Click(object sender, System.EventArgs e)
		{
			// Opens the add dialog modally with this form as its argument; any list update happens
			// outside this method.
			AddSubgrupuri aa=new AddSubgrupuri(this);
			aa.ShowDialog();
		}

		private void edit_subgrup_Click(object sender, System.EventArgs e)
		{
			if(lst_subgrupuri.SelectedItems.Count>0)
			{
				EditSubgrupuri aa=new EditSubgrupuri(this);
				// Prefills the dialog with the selected subgroup's name (subitem 1); the id stays
				// in the list row.
				aa.SubgrupText.Text=lst_subgrupuri.SelectedItems[0].SubItems[1].Text;
				aa.ShowDialog();
			}
			else
				MessageBox.Show("You have no selected subgroup to edit");
		}

		private void remove_subgrup_Click(object sender, System.EventArgs e)
		{
			if(lst_subgrupuri.SelectedItems.Count>0)
			{
				// Relies on lstMasiniContinute showing the cars of the selected subgroup. A
				// subgroup with any cars is not sent for deletion.
				if(lstMasiniContinute.Items.Count>0)
				{
					MessageBox.Show("You cannot erase one subgroup with cars!");
					return;
				}
				string[] servs=servere.Split('\t');
				WebClient wb = new WebClient();
				wb.DownloadFile("http://"+servs[server.SelectedIndex]+"/gps/update_g_sg.php?usss="+user.Text+"&tip=remsg&idsg="+lst_subgrupuri.SelectedItems[0].SubItems[0].Text+"&ident="+getident(),Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"updates.txt");
				container.LoadFile(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"updates.txt",RichTextBoxStreamType.PlainText);
				string text=container.Text;
				if(container.Text!="<html><body>OK</body></html>")
					MessageBox.Show(text.Replace("<html><body>","").Replace("</body></html>",""));
				else
				{
					// Only the subgroup row and its car list are cleared locally; link rows in
					// grupuri_subgrupuri for it are left in place.
					lst_subgrupuri.Items.RemoveAt(lst_subgrupuri.SelectedIndices[0]);
					lstMasiniContinute.Items.Clear();
				}
			}
			else
				MessageBox.Show("You heve no selected subgroup to be deleted");
		}

		private void plus_masina_Click(object sender, System.EventArgs e)
		{
			// The "<" button for cars: needs a car selected in lst_masini and a subgroup selected
			// in lst_subgrupuri. A car number already in the contained list is refused.
			if(lst_masini.SelectedItems.Count >0 && lst_subgrupuri.SelectedItems.Count>0)
			{
				for(int i=0;i<lstMasiniContinute.Items.Count;i++) 
					if(lst_masini.SelectedItems[0].SubItems[0].Text==lstMasiniContinute.Items[i].SubItems[0].Text)
					{
						MessageBox.Show("There is already a car with this number in this subgroup!");
						return;
					}
				string[] servs=servere.Split('\t');
				WebClient wb = new WebClient();
				wb.DownloadFile("http://"+servs[server.SelectedIndex]+"/gps/update_g_sg.php?usss="+user.Text+"&tip=psm&idsg="+lst_subgrupuri.SelectedItems[0].SubItems[0].Text+"&idm="+lst_masini.SelectedItems[0].SubItems[0].Text,Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"updates.txt");
				container.LoadFile(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"updates.txt",RichTextBoxStreamType.PlainText);
				string text=container.Text;
				if(container.Text!="<html><body>OK</body></html>")
					MessageBox.Show(text.Replace("<html><body>","").Replace("</body></html>",""));
				else
				{
					// On success the link is recorded in the contained-car list, the hidden
					// subgroup–car table and the car's owner-subgroups list.
					lstMasiniContinute.Items.Add(new ListViewItem(new string[]{lst_masini.SelectedItems[0].SubItems[0].Text}));
					subgrupuri_masini.Items.Add(new ListViewItem(new string[]{lst_subgrupuri.SelectedItems[0].SubItems[0].Text,lst_masini.SelectedItems[0].SubItems[0].Text}));
					lstSubgrupuriMasini.Items.Add(new ListViewItem(new string[]{lst_subgrupuri.SelectedItems[0].SubItems[0].Text,lst_subgrupuri.SelectedItems[0].SubItems[1].Text}));
				}
			}
			else
				MessageBox.Show("You have no selected car to add or no selected subgroup to add in");
		}

		private void minus_masina_Click(object sender, System.EventArgs e)
		{
			if(lstMasiniContinute.SelectedItems.Count>0 && lst_subgrupuri.SelectedItems.Count>0)
			{
				// Same rule as for subgroups: a car linked to only one subgroup cannot be removed
				// from it, so each car keeps at least one subgroup.
				int sg_masi=0;
				for(int i=0;i<subgrupuri_masini.Items.Count;i++)
					if(lstMasiniContinute.SelectedItems[0].SubItems[0].Text==subgrupuri_masini.Items[i].SubItems[1].Text)
						sg_masi++;
				if(sg_masi<=1)
				{
					MessageBox.Show("Masina trebuie sa ramana cel putin intr-un subgrup. Daca doriti sa o bagati in alt subgrup, bagati-o mai intai in acela si apoi scoteti-o din cel curent.");
					return;
				}
				string[] servs=servere.Split('\t');
				WebClient wb = new WebClient();
				wb.DownloadFile("http://"+servs[server.SelectedIndex]+"/gps/update_g_sg.php?usss="+user.Text+"&tip=msm&idsg="+lst_subgrupuri.SelectedItems[0].SubItems[0].Text+"&idm="+lstMasiniContinute.SelectedItems[0].SubItems[0].Text+"&ident="+getident(),Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"updates.txt");
				container.LoadFile(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"updates.txt",RichTextBoxStreamType.PlainText);
				string text=container.Text;
				if(container.Text!="<html><body>OK</body></html>")
					MessageBox.Show(text.Replace("<html><body>","").Replace("</body></html>",""));
				else
				{
					for(int i=0;i<subgrupuri_masini.Items.Count;i++)
						if(lst_subgrupuri.SelectedItems[0].SubItems[0].Text==subgrupuri_masini.Items[i].SubItems[0].Text && lstMasiniContinute.SelectedItems[0].SubItems[0].Text==subgrupuri_masini.Items[i].SubItems[1].Text)
						{
							subgrupuri_masini.Items.RemoveAt(i);
							break;
						}
					// The owner-subgroups list is edited only when it is showing the car being
					// removed, that is, the same car is selected in lst_masini.
					if(lst_masini.SelectedItems.Count>0 && lst_masini.SelectedItems[0].SubItems[0].Text==lstMasiniContinute.SelectedItems[0].SubItems[0].Text)
						for(int i=0;i<lstSubgrupuriMasini.Items.Count;i++)
							if(lstSubgrupuriMasini.Items[i].SubItems[0].Text==lst_subgrupuri.SelectedItems[0].SubItems[0].Text)
							{
								lstSubgrupuriMasini.Items.RemoveAt(i);
								break;
							}
					// Removed last because the lookups above read its selected item.
					lstMasiniContinute.Items.RemoveAt(lstMasiniContinute.SelectedIndices[0]);
				}
			}
			else
				MessageBox.Show("You have no selected car to be out of this subgroup");
		}

		/// <summary>
		/// Overwrites masini.txt in the working directory with one car number per line, in list
		/// order. The success message shows whenever writing does not throw.
		/// </summary>
		private void xpButton3_Click(object sender, System.EventArgs e)
		{
			using(StreamWriter swriter = File.CreateText(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"masini.txt"))
			{
				for(int i=0;i<lst_masini.Items.Count;i++)
				{
					swriter.WriteLine(lst_masini.Items[i].SubItems[0].Text);
					swriter.Flush();
				}
				swriter.Close();
			}
			MessageBox.Show("Update success!");
		}

		private void xpButton4_Click(object sender, System.EventArgs e)
		{
			if(lst_masini.SelectedItems.Count>0)
			{
				// The dialog receives this form and the selected car number; any rename is handled
				// by the dialog.
				EditMasina a=new EditMasina(this);
				a.CarText.Text=lst_masini.SelectedItems[0].SubItems[0].Text;
				a.ShowDialog();
			}
			else
				MessageBox.Show("You have no selected car to edit");
		}

		/// <summary>
		/// Zone editing for the selected car. It fetches the stored zone, shows a map page and then
		/// the zone dialog, and finally saves or deletes depending on actiunezona after the dialog
		/// closes.
		/// </summary>
		private void xpButton5_Click(object sender, System.EventArgs e)
		{
			if(lst_masini.SelectedItems.Count>0)
			{
				string[] servs=servere.Split('\t');
				WebClient wb = new WebClient();
				wb.DownloadFile("http://"+servs[server.SelectedIndex]+"/gps/getzonacar.php?user="+Uri.EscapeDataString(user.Text)+"&pass="+Uri.EscapeDataString(pass.Text)+"&car="+lst_masini.SelectedItems[0].SubItems[0].Text,Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"zonacar.txt");
				container.LoadFile(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"zonacar.txt",RichTextBoxStreamType.PlainText);
				// zonaveche is the text between the first '[' and the first ']', and only when ']'
				// comes after '['. Otherwise there is no stored zone and the string is empty.
				if(container.Text.IndexOf("[")>=0 && container.Text.IndexOf("]")>container.Text.IndexOf("["))
				{
					zonaveche=container.Text.Substring(container.Text.IndexOf("[")+1,container.Text.IndexOf("]")-container.Text.IndexOf("[")-1);
				}
				else
				{
					zonaveche="";
				}
				string url = "http://www.fleetmaps.example/demo/europa2.html";
				// Shown modally with three of its buttons hidden. The zone dialog opens only after
				// it closes.
				help gg=new help(url,null,this);
				gg.xpButton1.Visible=false;
				gg.xpButton2.Visible=false;
				gg.xpButton7.Visible=false;
				gg.Size=new Size(1560,1020);
				gg.ShowDialog();
				zonadef aa=new zonadef(this);
				aa.car.Text=lst_masini.SelectedItems[0].SubItems[0].Text;
				if(zonaveche.Length>0)
				{
					// The stored zone has six "<br>"-separated parts: name, details, coordinates
					// (with ';' between points), event, action and address. Fewer parts make the
					// indexing throw.
					string[] text=zonaveche.Replace("<br>","\n").Split('\n');
					aa.zona.Text=text[0];
					aa.detalii.Text=text[1];
					aa.coordonate.Text=text[2].Replace(";","\n");
					if(text[3].IndexOf("DepasireViteza")>=0)
					{
						aa.eveniment.Text="DepasireViteza";
						// 15 is the length of "DepasireViteza(", so the speed is the text up to
						// the next ")". For example, "DepasireViteza(90)" gives 90.
						aa.viteza.Value=Decimal.Parse(text[3].Substring(text[3].IndexOf("DepasireViteza(")+15,text[3].Substring(text[3].IndexOf("DepasireViteza(")+15).IndexOf(")")));
					}
					else
					{
						aa.eveniment.Text=text[3];
					}
					aa.actiune.Text=text[4];
					aa.adresa.Text=text[5];
				}
				// When the zonadef field holds more than six characters, it replaces the
				// coordinates: '#' separators become line breaks and leading or trailing ones are
				// trimmed.
				if (this.zonadef.Length>6)
				{
					this.zonadef=this.zonadef.Replace("#","\n").Trim('\n');
					aa.coordonate.Text=this.zonadef;
				}
				aa.ShowDialog();

				// This method never resets actiunezona; the value it holds when the dialog closes
				// decides the action. The save request is built from zonaveche split again into
				// its six parts, and the server's reply is shown as it is.
				if (this.actiunezona=="save" && zonaveche.Length>0)
				{
					string[] date=zonaveche.Replace("<br>","\n").Split('\n');
					wb.DownloadFile("http://"+servs[server.SelectedIndex]+"/gps/putzonacar.php?user="+Uri.EscapeDataString(user.Text)+"&pass="+Uri.EscapeDataString(pass.Text)+"&car="+lst_masini.SelectedItems[0].SubItems[0].Text+"&nume_zona="+Uri.EscapeDataString(date[0])+"&detalii_zona="+Uri.EscapeDataString(date[1])+"&pozitionare_zona="+Uri.EscapeDataString(date[2])+"&eveniment="+Uri.EscapeDataString(date[3])+"&tip_actiune="+Uri.EscapeDataString(date[4])+"&adresa_actiune="+Uri.EscapeDataString(date[5]),Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"newzonacar.txt");
					container.LoadFile(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"newzonacar.txt",RichTextBoxStreamType.PlainText);
					MessageBox.Show(container.Text);
				}
				// Deletes the car's zone on the server regardless of zonaveche.
				if (this.actiunezona=="delete")
				{
					wb.DownloadFile("http://"+servs[server.SelectedIndex]+"/gps/delzonacar.php?user="+Uri.EscapeDataString(user.Text)+"&pass="+Uri.EscapeDataString(pass.Text)+"&car="+lst_masini.SelectedItems[0].SubItems[0].Text,Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"delzonacar.txt");
					container.LoadFile(Directory.GetCurrentDirectory()+ Path.DirectorySeparatorChar+"temp"+ Path.DirectorySeparatorChar+"delzonacar.txt",RichTextBoxStreamType.PlainText);
					MessageBox.Show(container.Text);
				}
			}
			else
				MessageBox.Show("You have no selected car to edit");
		}

		/// <summary>
		/// Formats as "yyyy-MM-dd HH:mm:ss", padding each part below 10 with a leading zero. For
		/// example, month 3 becomes "03"; the year is not padded.
		/// </summary>
		internal string DateTimeToStringMySQL(DateTime date)
		{
			return date.Year.ToString()+"-"+(date.Month<10?"0":"")+date.Month.ToString()+"-"+(date.Day<10?"0":"")+date.Day.ToString()+" "+(date.Hour<10?"0":"")+date.Hour.ToString()+":"+(date.Minute<10?"0":"")+date.Minute.ToString()+":"+(date.Second<10?"0":"")+date.Second.ToString();
		}

		/// <summary>
		/// Reads fixed positions of a "yyyy-MM-dd HH:mm:ss" string. The separator characters are
		/// not checked, but the string must have at least 19 characters or Substring throws.
		/// </summary>
		internal DateTime StringMySQLToDateTime(string text)
		{
			return new DateTime(Int32.Parse(text.Substring(0,4)),Int32.Parse(text.Substring(5,2)),Int32.Parse(text.Substring(8,2)),Int32.Parse(text.Substring(11,2)),Int32.Parse(text.Substring(14,2)),Int32.Parse(text.Substring(17,2))); 
		}

        /// <summary>
        /// Kilometre entry for the selected car. Unlike the other requests, these two calls use a
        /// fixed host rather than the chosen server and send no credentials.
        /// </summary>
        private void xpButton6_Click(object sender, EventArgs e)
        {
            if (lst_masini.SelectedItems.Count > 0)
            {
                WebClient wb = new WebClient();
                wb.DownloadFile("http://203.0.113.10/demo/kilometraj.php?car=" + lst_masini.SelectedItems[0].SubItems[0].Text, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "kmtraj.txt");
                container.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "kmtraj.txt", RichTextBoxStreamType.PlainText);
                // The reply must contain a tab after its first character and split into exactly
                // two parts: the last reading's time and its kilometre value. Anything else is
                // shown as an error.
                if (container.Text.IndexOf("\t") > 0 && container.Text.Split('\t').Length == 2)
                {
                    string[] km = container.Text.Split('\t');
                    string moment1;
                    kilometraj ka = new kilometraj(this);
                    ka.car.Text = lst_masini.SelectedItems[0].SubItems[0].Text;
                    ka.last_date.Text = km[0];
                    ka.last_km.Text = km[1];
                    // "-" means no earlier reading, and the dialog keeps its own defaults.
                    if (km[0] != "-")
                    {
                        try
                        {
                            moment1 = km[0];
                            // The time arrives as 14 digits, yyyyMMddHHmmss, and is reshaped to
                            // "yyyy-MM-dd HH:mm:ss" for StringMySQLToDateTime. If the value is too
                            // short or invalid, the empty catch leaves moment unchanged and
                            // last_date showing the raw value.
                            ka.moment.Value = StringMySQLToDateTime(moment1.Substring(0, 4) + "-" + moment1.Substring(4, 2) + "-" + moment1.Substring(6, 2) + " " + moment1.Substring(8, 2) + ":" + moment1.Substring(10, 2) + ":" + moment1.Substring(12, 2));
                            ka.last_date.Text = moment1.Substring(0, 4) + "-" + moment1.Substring(4, 2) + "-" + moment1.Substring(6, 2) + " " + moment1.Substring(8, 2) + ":" + moment1.Substring(10, 2) + ":" + moment1.Substring(12, 2);
                        }
                        catch{ } 
                        try
                        {
                            ka.km.Value = decimal.Parse(km[1]);
                        }
                        catch{ }
                    }
                    // The second reply must be a bare decimal. When it parses, it overrides km,
                    // fills kmgps and sets moment to now. On any failure these keep the values
                    // from the first reply.
                    try
                    {
                        wb.DownloadFile("http://203.0.113.10/demo/dakilometraj.php?car=" + lst_masini.SelectedItems[0].SubItems[0].Text, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "kilometri.txt");
                        container.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "kilometri.txt", RichTextBoxStreamType.PlainText);
                        ka.km.Value = decimal.Parse(container.Text);
                        ka.kmgps.Text = container.Text;
                        ka.moment.Value = DateTime.Now;
                    }
                    catch { }

                    ka.ShowDialog();
                }
                else
                {
                    // Shows the raw reply when it does not have the two-field form.
                    MessageBox.Show("Eroare:\r\n" + container.Text);
                }
            }
            else
            {
                // Neither request is sent without a selected car.
                MessageBox.Show("You have no selected car to edit");
            }
        }
	}
}
