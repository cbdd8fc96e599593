using System;
using System.Windows.Forms;

namespace SELNODEX
{
	public partial class geofpuncte
	{
		private Joaqs.UI.XpButton button1;

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label8 = new System.Windows.Forms.Label();
			this.cbx_harta = new System.Windows.Forms.ComboBox();
			this.load = new Joaqs.UI.XpButton();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			this.label1 = new System.Windows.Forms.Label();
			this.nume = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.tippunct = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.judet = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.adresa = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.x = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.y = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.distanta = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.timp = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.detalii = new System.Windows.Forms.RichTextBox();
			this.photo = new System.Windows.Forms.PictureBox();
			this.lst_tip = new System.Windows.Forms.ListView();
			this.save = new Joaqs.UI.XpButton();
			this.view = new Joaqs.UI.XpButton();
			this.button3 = new Joaqs.UI.XpButton();
			this.button4 = new Joaqs.UI.XpButton();
			this.button1 = new Joaqs.UI.XpButton();
			this.button5 = new Joaqs.UI.XpButton();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.xpButton3 = new Joaqs.UI.XpButton();
			this.xpButton4 = new Joaqs.UI.XpButton();
			this.xpButton5 = new Joaqs.UI.XpButton();
			this.xpButton6 = new Joaqs.UI.XpButton();
			this.xpButton7 = new Joaqs.UI.XpButton();
			this.gtext = new System.Windows.Forms.RichTextBox();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.tip = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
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
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.axShockwaveFlash1 = new AxShockwaveFlashObjects.AxShockwaveFlash();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.axShockwaveFlash1)).BeginInit();
			this.SuspendLayout();
			// panel1
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.panel3, this.label1, this.nume, this.label12, this.tippunct, this.label9, this.judet,
				this.label2, this.adresa, this.label3, this.x, this.label4, this.y, this.label5,
				this.distanta, this.label6, this.timp, this.label7, this.detalii, this.photo, this.lst_tip,
				this.save, this.view, this.button3, this.button4, this.button1, this.button5, this.xpButton1,
				this.xpButton2, this.xpButton3, this.xpButton4, this.xpButton5, this.xpButton6, this.xpButton7, this.gtext});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(600, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(414, 630);
			// panel2
			this.panel2.Controls.Add(this.listView1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 630);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1014, 200);
			// panel3
			this.panel3.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.label8, this.cbx_harta, this.load, this.label10, this.label11, this.label13, this.trackBar1});
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(414, 96);
			// label8
			this.label8.Location = new System.Drawing.Point(4, 6);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(60, 16);
			this.label8.Text = "Map";
			// cbx_harta
			this.cbx_harta.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbx_harta.Location = new System.Drawing.Point(70, 4);
			this.cbx_harta.Name = "cbx_harta";
			this.cbx_harta.Size = new System.Drawing.Size(180, 21);
			// load
			this.load.Location = new System.Drawing.Point(256, 2);
			this.load.Name = "load";
			this.load.Size = new System.Drawing.Size(70, 24);
			this.load.Text = "Load";
			this.load.Click += new System.EventHandler(this.load_Click);
			// label10
			this.label10.Location = new System.Drawing.Point(4, 32);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(60, 16);
			this.label10.Text = "Loaded";
			// label11
			this.label11.Location = new System.Drawing.Point(70, 32);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(180, 16);
			// label13
			this.label13.Location = new System.Drawing.Point(4, 58);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(60, 16);
			this.label13.Text = "Opacity";
			// trackBar1
			this.trackBar1.Location = new System.Drawing.Point(70, 52);
			this.trackBar1.Maximum = 100;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(180, 40);
			this.trackBar1.Value = 100;
			this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
			// label1
			this.label1.Location = new System.Drawing.Point(4, 102);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 16);
			this.label1.Text = "Name";
			// nume
			this.nume.Location = new System.Drawing.Point(70, 100);
			this.nume.Name = "nume";
			this.nume.Size = new System.Drawing.Size(180, 20);
			// label12
			this.label12.Location = new System.Drawing.Point(4, 128);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(60, 16);
			this.label12.Text = "Type";
			// tippunct
			this.tippunct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tippunct.Location = new System.Drawing.Point(70, 126);
			this.tippunct.Name = "tippunct";
			this.tippunct.Size = new System.Drawing.Size(180, 20);
			this.tippunct.SelectedIndexChanged += new System.EventHandler(this.tippunct_SelectedIndexChanged);
			// label9
			this.label9.Location = new System.Drawing.Point(4, 154);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(60, 16);
			this.label9.Text = "County";
			// judet
			this.judet.Location = new System.Drawing.Point(70, 152);
			this.judet.Name = "judet";
			this.judet.Size = new System.Drawing.Size(180, 20);
			// label2
			this.label2.Location = new System.Drawing.Point(4, 180);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 16);
			this.label2.Text = "Address";
			// adresa
			this.adresa.Location = new System.Drawing.Point(70, 178);
			this.adresa.Name = "adresa";
			this.adresa.Size = new System.Drawing.Size(180, 20);
			// label3
			this.label3.Location = new System.Drawing.Point(4, 206);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(60, 16);
			this.label3.Text = "X";
			// x
			this.x.Location = new System.Drawing.Point(70, 204);
			this.x.Name = "x";
			this.x.Size = new System.Drawing.Size(180, 20);
			// label4
			this.label4.Location = new System.Drawing.Point(4, 232);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(60, 16);
			this.label4.Text = "Y";
			// y
			this.y.Location = new System.Drawing.Point(70, 230);
			this.y.Name = "y";
			this.y.Size = new System.Drawing.Size(180, 20);
			// label5
			this.label5.Location = new System.Drawing.Point(4, 258);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(60, 16);
			this.label5.Text = "Distance";
			// distanta
			this.distanta.Location = new System.Drawing.Point(70, 256);
			this.distanta.Name = "distanta";
			this.distanta.Size = new System.Drawing.Size(180, 20);
			// label6
			this.label6.Location = new System.Drawing.Point(4, 284);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(60, 16);
			this.label6.Text = "Time";
			// timp
			this.timp.Location = new System.Drawing.Point(70, 282);
			this.timp.Name = "timp";
			this.timp.Size = new System.Drawing.Size(180, 20);
			// label7
			this.label7.Location = new System.Drawing.Point(4, 310);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(60, 16);
			this.label7.Text = "Details";
			// detalii
			this.detalii.Location = new System.Drawing.Point(70, 308);
			this.detalii.Name = "detalii";
			this.detalii.Size = new System.Drawing.Size(180, 50);
			// photo
			this.photo.Location = new System.Drawing.Point(256, 126);
			this.photo.Name = "photo";
			this.photo.Size = new System.Drawing.Size(40, 40);
			// lst_tip
			this.lst_tip.CheckBoxes = true;
			this.lst_tip.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.columnHeader9, this.columnHeader12});
			this.lst_tip.FullRowSelect = true;
			this.lst_tip.Location = new System.Drawing.Point(300, 100);
			this.lst_tip.Name = "lst_tip";
			this.lst_tip.Size = new System.Drawing.Size(110, 180);
			this.lst_tip.View = System.Windows.Forms.View.Details;
			// save
			this.save.Location = new System.Drawing.Point(4, 364);
			this.save.Name = "save";
			this.save.Size = new System.Drawing.Size(90, 24);
			this.save.Text = "Save";
			this.save.Click += new System.EventHandler(this.save_Click);
			// view
			this.view.Location = new System.Drawing.Point(100, 364);
			this.view.Name = "view";
			this.view.Size = new System.Drawing.Size(90, 24);
			this.view.Text = "View";
			this.view.Click += new System.EventHandler(this.view_Click);
			// button3
			this.button3.Location = new System.Drawing.Point(196, 364);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(90, 24);
			this.button3.Text = "Edit";
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// button4
			this.button4.Location = new System.Drawing.Point(4, 390);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(90, 24);
			this.button4.Text = "Delete";
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// button1
			this.button1.Location = new System.Drawing.Point(100, 390);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(90, 24);
			this.button1.Text = "button1";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// button5
			this.button5.Location = new System.Drawing.Point(196, 390);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(90, 24);
			this.button5.Text = "Close";
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// xpButton1
			this.xpButton1.Location = new System.Drawing.Point(4, 424);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(90, 24);
			this.xpButton1.Text = "Types";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// xpButton2
			this.xpButton2.Location = new System.Drawing.Point(100, 424);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(90, 24);
			this.xpButton2.Text = "Properties";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// xpButton3
			this.xpButton3.Location = new System.Drawing.Point(196, 424);
			this.xpButton3.Name = "xpButton3";
			this.xpButton3.Size = new System.Drawing.Size(90, 24);
			this.xpButton3.Text = "Google";
			this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
			// xpButton4
			this.xpButton4.Location = new System.Drawing.Point(4, 450);
			this.xpButton4.Name = "xpButton4";
			this.xpButton4.Size = new System.Drawing.Size(90, 24);
			this.xpButton4.Text = "Import";
			this.xpButton4.Click += new System.EventHandler(this.xpButton4_Click);
			// xpButton5
			this.xpButton5.Location = new System.Drawing.Point(100, 450);
			this.xpButton5.Name = "xpButton5";
			this.xpButton5.Size = new System.Drawing.Size(90, 24);
			this.xpButton5.Text = "Verify";
			this.xpButton5.Click += new System.EventHandler(this.xpButton5_Click);
			// xpButton6
			this.xpButton6.Location = new System.Drawing.Point(196, 450);
			this.xpButton6.Name = "xpButton6";
			this.xpButton6.Size = new System.Drawing.Size(90, 24);
			this.xpButton6.Text = "Central";
			this.xpButton6.Click += new System.EventHandler(this.xpButton6_Click);
			// xpButton7
			this.xpButton7.Location = new System.Drawing.Point(4, 476);
			this.xpButton7.Name = "xpButton7";
			this.xpButton7.Size = new System.Drawing.Size(90, 24);
			this.xpButton7.Text = "Address";
			this.xpButton7.Click += new System.EventHandler(this.xpButton7_Click);
			// gtext
			this.gtext.Location = new System.Drawing.Point(4, 510);
			this.gtext.Name = "gtext";
			this.gtext.Size = new System.Drawing.Size(100, 20);
			this.gtext.Visible = false;
			// listView1
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader1, this.columnHeader2, this.columnHeader3, this.columnHeader4, this.columnHeader5, this.columnHeader6, this.columnHeader7, this.columnHeader8, this.tip, this.columnHeader10, this.columnHeader11,
				this.P1, this.P2, this.P3, this.P4, this.P5, this.P6, this.P7, this.P8, this.P9, this.P10});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.FullRowSelect = true;
			this.listView1.HideSelection = false;
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
			this.columnHeader1.Text = "Name";
			this.columnHeader2.Text = "Map";
			this.columnHeader3.Text = "Address";
			this.columnHeader4.Text = "X";
			this.columnHeader5.Text = "Y";
			this.columnHeader6.Text = "D";
			this.columnHeader7.Text = "T";
			this.columnHeader8.Text = "Details";
			this.tip.Text = "Type";
			this.columnHeader10.Text = "Lat";
			this.columnHeader11.Text = "Lon";
			this.P1.Text = "P1";
			this.P1.Width = 0;
			this.P2.Text = "P2";
			this.P2.Width = 0;
			this.P3.Text = "P3";
			this.P3.Width = 0;
			this.P4.Text = "P4";
			this.P4.Width = 0;
			this.P5.Text = "P5";
			this.P5.Width = 0;
			this.P6.Text = "P6";
			this.P6.Width = 0;
			this.P7.Text = "P7";
			this.P7.Width = 0;
			this.P8.Text = "P8";
			this.P8.Width = 0;
			this.P9.Text = "P9";
			this.P9.Width = 0;
			this.P10.Text = "P10";
			this.P10.Width = 0;
			this.columnHeader9.Text = "tip";
			this.columnHeader12.Text = "Cod";
			this.columnHeader12.Width = 0;
			// axShockwaveFlash1
			this.axShockwaveFlash1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.axShockwaveFlash1.Location = new System.Drawing.Point(0, 0);
			this.axShockwaveFlash1.Name = "axShockwaveFlash1";
			this.axShockwaveFlash1.Size = new System.Drawing.Size(600, 630);
			this.axShockwaveFlash1.FSCommand += new AxShockwaveFlashObjects._IShockwaveFlashEvents_FSCommandEventHandler(this.axShockwaveFlash1_FSCommand);
			// geofpuncte
			this.ClientSize = new System.Drawing.Size(1014, 830);
			this.Controls.Add(this.axShockwaveFlash1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Name = "geofpuncte";
			this.Text = "Points";
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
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
