using System;
using System.Windows.Forms;

namespace SELNODEX
{
	public partial class geof_centrale
	{
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.xpButton7 = new Joaqs.UI.XpButton();
			this.lst_tip = new System.Windows.Forms.ListView();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.close = new Joaqs.UI.XpButton();
			this.lst_masini = new System.Windows.Forms.ListBox();
			this.preview = new Joaqs.UI.XpButton();
			this.label1 = new System.Windows.Forms.Label();
			this.cbx_geof = new System.Windows.Forms.ComboBox();
			this.cbx_harta = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.save = new Joaqs.UI.XpButton();
			this.delete = new Joaqs.UI.XpButton();
			this.label3 = new System.Windows.Forms.Label();
			this.cbx_masina = new System.Windows.Forms.ComboBox();
			this.add = new Joaqs.UI.XpButton();
			this.del = new Joaqs.UI.XpButton();
			this.load = new Joaqs.UI.XpButton();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.lst_grup = new System.Windows.Forms.ListView();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.lst_prog = new System.Windows.Forms.ListView();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.xpButton8 = new Joaqs.UI.XpButton();
			this.xpButton9 = new Joaqs.UI.XpButton();
			this.xpButton3 = new Joaqs.UI.XpButton();
			this.xpButton4 = new Joaqs.UI.XpButton();
			this.axShockwaveFlash1 = new AxShockwaveFlashObjects.AxShockwaveFlash();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.axShockwaveFlash1)).BeginInit();
			this.SuspendLayout();
			// panel1
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.checkBox1, this.xpButton7, this.lst_tip, this.numericUpDown1, this.comboBox1, this.close, this.lst_masini,
				this.preview, this.label1, this.cbx_geof, this.cbx_harta, this.label2, this.save, this.delete, this.label3,
				this.cbx_masina, this.add, this.del, this.load, this.xpButton1, this.xpButton2, this.lst_grup, this.lst_prog,
				this.label6, this.label7, this.label8, this.xpButton8, this.xpButton9, this.xpButton3, this.xpButton4});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(600, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(414, 630);
			// checkBox1
			this.checkBox1.Location = new System.Drawing.Point(269, 8);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(14, 16);
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// xpButton7
			this.xpButton7.Location = new System.Drawing.Point(343, 2);
			this.xpButton7.Name = "xpButton7";
			this.xpButton7.Size = new System.Drawing.Size(68, 24);
			this.xpButton7.Text = "View";
			this.xpButton7.Click += new System.EventHandler(this.xpButton7_Click);
			// lst_tip
			this.lst_tip.CheckBoxes = true;
			this.lst_tip.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.columnHeader10, this.columnHeader11});
			this.lst_tip.FullRowSelect = true;
			this.lst_tip.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lst_tip.Location = new System.Drawing.Point(267, 26);
			this.lst_tip.MultiSelect = false;
			this.lst_tip.Name = "lst_tip";
			this.lst_tip.Size = new System.Drawing.Size(144, 132);
			this.lst_tip.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lst_tip.View = System.Windows.Forms.View.Details;
			this.columnHeader10.Text = "tip";
			this.columnHeader10.Width = 120;
			this.columnHeader11.Text = "Cod";
			this.columnHeader11.Width = 0;
			// numericUpDown1
			this.numericUpDown1.Location = new System.Drawing.Point(214, 158);
			this.numericUpDown1.Maximum = new decimal(255);
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(48, 20);
			this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
			// comboBox1
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Items.AddRange(new object[] {"Area", "Line"});
			this.comboBox1.Location = new System.Drawing.Point(142, 158);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(71, 21);
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// close
			this.close.Location = new System.Drawing.Point(214, 604);
			this.close.Name = "close";
			this.close.Size = new System.Drawing.Size(114, 24);
			this.close.Text = "Close";
			this.close.Click += new System.EventHandler(this.close_Click);
			// lst_masini
			this.lst_masini.Location = new System.Drawing.Point(91, 76);
			this.lst_masini.Name = "lst_masini";
			this.lst_masini.Size = new System.Drawing.Size(172, 82);
			this.lst_masini.SelectedIndexChanged += new System.EventHandler(this.lst_masini_SelectedIndexChanged);
			// preview
			this.preview.Location = new System.Drawing.Point(67, 158);
			this.preview.Name = "preview";
			this.preview.Size = new System.Drawing.Size(66, 24);
			this.preview.Text = "View";
			this.preview.Click += new System.EventHandler(this.preview_Click);
			// label1
			this.label1.Location = new System.Drawing.Point(4, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(77, 16);
			this.label1.Text = "Map";
			// cbx_geof
			this.cbx_geof.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbx_geof.Location = new System.Drawing.Point(91, 28);
			this.cbx_geof.Name = "cbx_geof";
			this.cbx_geof.Size = new System.Drawing.Size(172, 21);
			this.cbx_geof.SelectedIndexChanged += new System.EventHandler(this.cbx_geof_SelectedIndexChanged);
			// cbx_harta
			this.cbx_harta.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbx_harta.Location = new System.Drawing.Point(91, 4);
			this.cbx_harta.Name = "cbx_harta";
			this.cbx_harta.Size = new System.Drawing.Size(172, 21);
			this.cbx_harta.SelectedIndexChanged += new System.EventHandler(this.cbx_harta_SelectedIndexChanged);
			// label2
			this.label2.Location = new System.Drawing.Point(4, 30);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(85, 16);
			this.label2.Text = "Geof.";
			// save
			this.save.Location = new System.Drawing.Point(132, 181);
			this.save.Name = "save";
			this.save.Size = new System.Drawing.Size(66, 24);
			this.save.Text = "Save";
			this.save.Click += new System.EventHandler(this.save_Click);
			// delete
			this.delete.Location = new System.Drawing.Point(197, 181);
			this.delete.Name = "delete";
			this.delete.Size = new System.Drawing.Size(66, 24);
			this.delete.Text = "Del";
			this.delete.Click += new System.EventHandler(this.delete_Click);
			// label3
			this.label3.Location = new System.Drawing.Point(4, 54);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(75, 16);
			this.label3.Text = "Car";
			// cbx_masina
			this.cbx_masina.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbx_masina.Location = new System.Drawing.Point(91, 52);
			this.cbx_masina.Name = "cbx_masina";
			this.cbx_masina.Size = new System.Drawing.Size(172, 21);
			this.cbx_masina.SelectedIndexChanged += new System.EventHandler(this.cbx_masina_SelectedIndexChanged);
			// add
			this.add.Enabled = false;
			this.add.Location = new System.Drawing.Point(2, 74);
			this.add.Name = "add";
			this.add.Size = new System.Drawing.Size(87, 24);
			this.add.Text = "Add";
			this.add.Click += new System.EventHandler(this.add_Click);
			// del
			this.del.Enabled = false;
			this.del.Location = new System.Drawing.Point(2, 98);
			this.del.Name = "del";
			this.del.Size = new System.Drawing.Size(87, 24);
			this.del.Text = "Del";
			this.del.Click += new System.EventHandler(this.del_Click);
			// load
			this.load.Location = new System.Drawing.Point(2, 158);
			this.load.Name = "load";
			this.load.Size = new System.Drawing.Size(66, 24);
			this.load.Text = "Load";
			this.load.Click += new System.EventHandler(this.load_Click);
			// xpButton1
			this.xpButton1.Location = new System.Drawing.Point(87, 604);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(114, 24);
			this.xpButton1.Text = "Concatenate";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// xpButton2
			this.xpButton2.Location = new System.Drawing.Point(2, 122);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(87, 24);
			this.xpButton2.Text = "Save";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// lst_grup
			this.lst_grup.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.columnHeader12, this.columnHeader13});
			this.lst_grup.FullRowSelect = true;
			this.lst_grup.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lst_grup.HideSelection = false;
			this.lst_grup.Location = new System.Drawing.Point(267, 186);
			this.lst_grup.MultiSelect = false;
			this.lst_grup.Name = "lst_grup";
			this.lst_grup.Size = new System.Drawing.Size(144, 132);
			this.lst_grup.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lst_grup.View = System.Windows.Forms.View.Details;
			this.columnHeader12.Text = "tip";
			this.columnHeader12.Width = 120;
			this.columnHeader13.Text = "Cod";
			this.columnHeader13.Width = 0;
			// lst_prog
			this.lst_prog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.columnHeader14, this.columnHeader15});
			this.lst_prog.FullRowSelect = true;
			this.lst_prog.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lst_prog.Location = new System.Drawing.Point(267, 350);
			this.lst_prog.MultiSelect = false;
			this.lst_prog.Name = "lst_prog";
			this.lst_prog.Size = new System.Drawing.Size(144, 132);
			this.lst_prog.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lst_prog.View = System.Windows.Forms.View.Details;
			this.columnHeader14.Text = "tip";
			this.columnHeader14.Width = 120;
			this.columnHeader15.Text = "Cod";
			this.columnHeader15.Width = 0;
			// label6
			this.label6.Location = new System.Drawing.Point(286, 10);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(54, 18);
			this.label6.Text = "Tipuri";
			// label7
			this.label7.Location = new System.Drawing.Point(269, 170);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(59, 18);
			this.label7.Text = "Grupuri";
			// label8
			this.label8.Location = new System.Drawing.Point(269, 332);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(71, 18);
			this.label8.Text = "Programe";
			// xpButton8
			this.xpButton8.Location = new System.Drawing.Point(343, 162);
			this.xpButton8.Name = "xpButton8";
			this.xpButton8.Size = new System.Drawing.Size(68, 24);
			this.xpButton8.Text = "View";
			this.xpButton8.Click += new System.EventHandler(this.xpButton8_Click);
			// xpButton9
			this.xpButton9.Location = new System.Drawing.Point(343, 326);
			this.xpButton9.Name = "xpButton9";
			this.xpButton9.Size = new System.Drawing.Size(68, 24);
			this.xpButton9.Text = "View";
			this.xpButton9.Click += new System.EventHandler(this.xpButton9_Click);
			// xpButton3
			this.xpButton3.Location = new System.Drawing.Point(2, 181);
			this.xpButton3.Name = "xpButton3";
			this.xpButton3.Size = new System.Drawing.Size(66, 24);
			this.xpButton3.Text = "Add";
			this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
			// xpButton4
			this.xpButton4.Location = new System.Drawing.Point(67, 181);
			this.xpButton4.Name = "xpButton4";
			this.xpButton4.Size = new System.Drawing.Size(66, 24);
			this.xpButton4.Text = "Ren";
			this.xpButton4.Click += new System.EventHandler(this.xpButton4_Click);
			// axShockwaveFlash1
			this.axShockwaveFlash1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.axShockwaveFlash1.Location = new System.Drawing.Point(0, 0);
			this.axShockwaveFlash1.Name = "axShockwaveFlash1";
			this.axShockwaveFlash1.Size = new System.Drawing.Size(600, 630);
			this.axShockwaveFlash1.FSCommand += new AxShockwaveFlashObjects._IShockwaveFlashEvents_FSCommandEventHandler(this.axShockwaveFlash1_FSCommand);
			// geof_centrale
			this.ClientSize = new System.Drawing.Size(1014, 630);
			this.Controls.Add(this.axShockwaveFlash1);
			this.Controls.Add(this.panel1);
			this.Name = "geof_centrale";
			this.Text = "Geofencing";
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.axShockwaveFlash1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public void ProcessControls(Control ctrl,string oldt,string newt)
		{
			if (ctrl.Text==oldt)
			{
				ctrl.Text = newt;
			}
			foreach(Control c in ctrl.Controls)
			{
				if (c.Text==oldt)
				{
					c.Text = newt;
				}
				if(c.GetType().ToString().ToLower().IndexOf("menustrip")>=0)
				{
					SetToolStripItems(((MenuStrip)c).Items,oldt,newt);
				}
				if(c.GetType().ToString().ToLower().IndexOf("listview")>=0)
				{
					foreach (ColumnHeader ch in ((ListView)c).Columns)
					{
						if (ch.Text==oldt)
						{
							ch.Text = newt;
						}
					}
				}
				ProcessControls(c,oldt,newt);
			}
		}

		private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt,string newt)
		{
			try
			{
				foreach (Object obj in dropDownItems)
				{
					ToolStripMenuItem menuItem = obj as ToolStripMenuItem;
					if (menuItem != null)
					{
						if (menuItem.Text==oldt)
						{
							menuItem.Text = newt;
						}
						if (menuItem.HasDropDownItems)
						{
							SetToolStripItems(menuItem.DropDownItems,oldt,newt);
						}
					}
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message,"SetToolStripItems",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
	}
}
