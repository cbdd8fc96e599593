/*
 * Runs a dispatch window with two scrollable panels side by side, one for intervention units and
 * one for alarms, plus buttons that open other windows. Entries live in two fixed-size detdisper
 * arrays, whose filled slots are counted from index 0 by nrms and nral. Once the map window is
 * open, apeldispecer turns those entries into one delimited string and pushes it to the map only
 * when the string has changed. At construction, setlanguage relabels controls from tab-separated
 * config files by walking the control tree through ProcessControls and SetToolStripItems. On
 * close, the window clears a disp flag on one of its two owner forms.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;


namespace SELNODEX
{
	public class disper : System.Windows.Forms.Form
	{
		internal System.Windows.Forms.Panel cars;
		private Joaqs.UI.InputTextBox inputTextBox1;
		private Joaqs.UI.InputTextBox inputTextBox7;
		internal System.Windows.Forms.Panel alarms;
		/// <summary>
		/// Picks which owner is told on close: 1 means parinte1, and any other value, including the
		/// default 0, means parinte2.
		/// </summary>
		internal int cineeparinte = 0;
		private Joaqs.UI.InputTextBox inputTextBox2;
		private Joaqs.UI.InputTextBox inputTextBox3;
		private Joaqs.UI.InputTextBox inputTextBox4;
		private Joaqs.UI.InputTextBox inputTextBox5;
		private Joaqs.UI.InputTextBox inputTextBox6;
		private Joaqs.UI.InputTextBox inputTextBox16;
		private Joaqs.UI.XpButton xpButton1;
		private Joaqs.UI.InputTextBox inputTextBox8;
		private Joaqs.UI.InputTextBox inputTextBox9;
		private Joaqs.UI.InputTextBox inputTextBox10;
		private Joaqs.UI.InputTextBox inputTextBox11;
		private Joaqs.UI.InputTextBox inputTextBox12;
		private Joaqs.UI.InputTextBox inputTextBox13;
		private Joaqs.UI.XpButton xpButton2;
		private Joaqs.UI.XpButton xpButton3;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel panel5;
		private Joaqs.UI.XpButton xpButton4;
		private Joaqs.UI.XpButton xpButton5;
		internal Joaqs.UI.XpButton xpButton6;
		/// <summary>
		/// Language name read from the settings file; setlanguage(0, ...) translates nothing while
		/// it is "romana".
		/// </summary>
		internal string limbaj = "romana";
		/// <summary>
		/// Starts at 0 and becomes 1 only after the map window opens; apeldispecer does nothing
		/// while it is 0, and the map button opens no second window once it is 1.
		/// </summary>
		internal int gmap = 0;
		/// <summary>
		/// Language number taken from limbaje.txt; it stays 0 when the name is not found, and that
		/// skips menu translation.
		/// </summary>
		internal int index_limbaj = 0;
		internal int MaxNrMs = 300;
		internal int MaxNrAl = 300;
		internal int nrms = 0;
		internal int nral = 0;
		internal detdisper[] masini = null;
		internal detdisper[] alarme = null;
		internal Form1 parinte1 = null;
		internal Form_swf parinte2 = null;
		internal dispec_gmap dgmap = null;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run before setlanguage, because translation rewrites the text
		/// of controls that already exist.
		/// </summary>
		public disper(Form1 parinte1, Form_swf parinte2)
		{
			InitializeComponent();
			setlanguage(0,"","");
			masini = new detdisper[MaxNrMs];
			alarme = new detdisper[MaxNrAl];
			this.parinte1 = parinte1;
			this.parinte2 = parinte2;
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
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
			this.cars = new System.Windows.Forms.Panel();
			this.inputTextBox1 = new Joaqs.UI.InputTextBox();
			this.alarms = new System.Windows.Forms.Panel();
			this.inputTextBox7 = new Joaqs.UI.InputTextBox();
			this.inputTextBox2 = new Joaqs.UI.InputTextBox();
			this.inputTextBox3 = new Joaqs.UI.InputTextBox();
			this.inputTextBox4 = new Joaqs.UI.InputTextBox();
			this.inputTextBox5 = new Joaqs.UI.InputTextBox();
			this.inputTextBox6 = new Joaqs.UI.InputTextBox();
			this.inputTextBox16 = new Joaqs.UI.InputTextBox();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.inputTextBox8 = new Joaqs.UI.InputTextBox();
			this.inputTextBox9 = new Joaqs.UI.InputTextBox();
			this.inputTextBox10 = new Joaqs.UI.InputTextBox();
			this.inputTextBox11 = new Joaqs.UI.InputTextBox();
			this.inputTextBox12 = new Joaqs.UI.InputTextBox();
			this.inputTextBox13 = new Joaqs.UI.InputTextBox();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.xpButton3 = new Joaqs.UI.XpButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.xpButton6 = new Joaqs.UI.XpButton();
			this.xpButton5 = new Joaqs.UI.XpButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panel3 = new System.Windows.Forms.Panel();
			this.xpButton4 = new Joaqs.UI.XpButton();
			this.panel1.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel5.SuspendLayout();
			this.SuspendLayout();
			// 
			// cars
			// 
			this.cars.AutoScroll = true;
			this.cars.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cars.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cars.Location = new System.Drawing.Point(0, 56);
			this.cars.Name = "cars";
			this.cars.Size = new System.Drawing.Size(472, 517);
			this.cars.TabIndex = 0;
			// 
			// inputTextBox1
			// 
			this.inputTextBox1.BackColor = System.Drawing.Color.White;
			this.inputTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.inputTextBox1.ForeColor = System.Drawing.Color.Black;
			this.inputTextBox1.Location = new System.Drawing.Point(4, 8);
			this.inputTextBox1.Name = "inputTextBox1";
			this.inputTextBox1.Size = new System.Drawing.Size(173, 21);
			this.inputTextBox1.TabIndex = 1;
			this.inputTextBox1.Text = "Intervention units";
			// 
			// alarms
			// 
			this.alarms.AutoScroll = true;
			this.alarms.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.alarms.Dock = System.Windows.Forms.DockStyle.Fill;
			this.alarms.Location = new System.Drawing.Point(0, 56);
			this.alarms.Name = "alarms";
			this.alarms.Size = new System.Drawing.Size(472, 517);
			this.alarms.TabIndex = 2;
			// 
			// inputTextBox7
			// 
			this.inputTextBox7.BackColor = System.Drawing.Color.White;
			this.inputTextBox7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.inputTextBox7.ForeColor = System.Drawing.Color.Black;
			this.inputTextBox7.Location = new System.Drawing.Point(4, 6);
			this.inputTextBox7.Name = "inputTextBox7";
			this.inputTextBox7.Size = new System.Drawing.Size(99, 21);
			this.inputTextBox7.TabIndex = 1;
			this.inputTextBox7.Text = "Alarms";
			// 
			// inputTextBox2
			// 
			this.inputTextBox2.BackColor = System.Drawing.Color.White;
			this.inputTextBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.inputTextBox2.ForeColor = System.Drawing.Color.Black;
			this.inputTextBox2.Location = new System.Drawing.Point(4, 32);
			this.inputTextBox2.Name = "inputTextBox2";
			this.inputTextBox2.Size = new System.Drawing.Size(78, 21);
			this.inputTextBox2.TabIndex = 6;
			this.inputTextBox2.Text = "Car";
			this.inputTextBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// inputTextBox3
			// 
			this.inputTextBox3.BackColor = System.Drawing.Color.White;
			this.inputTextBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.inputTextBox3.ForeColor = System.Drawing.Color.Black;
			this.inputTextBox3.Location = new System.Drawing.Point(150, 32);
			this.inputTextBox3.Name = "inputTextBox3";
			this.inputTextBox3.Size = new System.Drawing.Size(94, 21);
			this.inputTextBox3.TabIndex = 7;
			this.inputTextBox3.Text = "Older";
			this.inputTextBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// inputTextBox4
			// 
			this.inputTextBox4.BackColor = System.Drawing.Color.White;
			this.inputTextBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.inputTextBox4.ForeColor = System.Drawing.Color.Black;
			this.inputTextBox4.Location = new System.Drawing.Point(118, 32);
			this.inputTextBox4.Multiline = true;
			this.inputTextBox4.Name = "inputTextBox4";
			this.inputTextBox4.Size = new System.Drawing.Size(32, 21);
			this.inputTextBox4.TabIndex = 5;
			this.inputTextBox4.Text = "!+v";
			this.inputTextBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// inputTextBox5
			// 
			this.inputTextBox5.BackColor = System.Drawing.Color.White;
			this.inputTextBox5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.inputTextBox5.ForeColor = System.Drawing.Color.Black;
			this.inputTextBox5.Location = new System.Drawing.Point(244, 32);
			this.inputTextBox5.Name = "inputTextBox5";
			this.inputTextBox5.Size = new System.Drawing.Size(174, 21);
			this.inputTextBox5.TabIndex = 3;
			this.inputTextBox5.Text = "Assigned/from/approach";
			this.inputTextBox5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// inputTextBox6
			// 
			this.inputTextBox6.BackColor = System.Drawing.Color.White;
			this.inputTextBox6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.inputTextBox6.ForeColor = System.Drawing.Color.Red;
			this.inputTextBox6.Location = new System.Drawing.Point(418, 32);
			this.inputTextBox6.Name = "inputTextBox6";
			this.inputTextBox6.Size = new System.Drawing.Size(52, 21);
			this.inputTextBox6.TabIndex = 4;
			this.inputTextBox6.Text = "Actions";
			this.inputTextBox6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// inputTextBox16
			// 
			this.inputTextBox16.BackColor = System.Drawing.Color.White;
			this.inputTextBox16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.inputTextBox16.ForeColor = System.Drawing.Color.Black;
			this.inputTextBox16.Location = new System.Drawing.Point(2, 32);
			this.inputTextBox16.Name = "inputTextBox16";
			this.inputTextBox16.Size = new System.Drawing.Size(78, 21);
			this.inputTextBox16.TabIndex = 6;
			this.inputTextBox16.Text = "Car/Point";
			this.inputTextBox16.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// xpButton1
			// 
			this.xpButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.xpButton1.Location = new System.Drawing.Point(765, 4);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(88, 22);
			this.xpButton1.TabIndex = 8;
			this.xpButton1.Text = "Point";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// inputTextBox8
			// 
			this.inputTextBox8.BackColor = System.Drawing.Color.White;
			this.inputTextBox8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.inputTextBox8.ForeColor = System.Drawing.Color.Black;
			this.inputTextBox8.Location = new System.Drawing.Point(80, 32);
			this.inputTextBox8.Multiline = true;
			this.inputTextBox8.Name = "inputTextBox8";
			this.inputTextBox8.Size = new System.Drawing.Size(38, 21);
			this.inputTextBox8.TabIndex = 5;
			this.inputTextBox8.Text = "Code";
			this.inputTextBox8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// inputTextBox9
			// 
			this.inputTextBox9.BackColor = System.Drawing.Color.White;
			this.inputTextBox9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.inputTextBox9.ForeColor = System.Drawing.Color.Black;
			this.inputTextBox9.Location = new System.Drawing.Point(78, 32);
			this.inputTextBox9.Multiline = true;
			this.inputTextBox9.Name = "inputTextBox9";
			this.inputTextBox9.Size = new System.Drawing.Size(38, 21);
			this.inputTextBox9.TabIndex = 5;
			this.inputTextBox9.Text = "Cod";
			this.inputTextBox9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// inputTextBox10
			// 
			this.inputTextBox10.BackColor = System.Drawing.Color.White;
			this.inputTextBox10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.inputTextBox10.ForeColor = System.Drawing.Color.Red;
			this.inputTextBox10.Location = new System.Drawing.Point(416, 32);
			this.inputTextBox10.Name = "inputTextBox10";
			this.inputTextBox10.Size = new System.Drawing.Size(52, 21);
			this.inputTextBox10.TabIndex = 4;
			this.inputTextBox10.Text = "Actions";
			this.inputTextBox10.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// inputTextBox11
			// 
			this.inputTextBox11.BackColor = System.Drawing.Color.White;
			this.inputTextBox11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.inputTextBox11.ForeColor = System.Drawing.Color.Black;
			this.inputTextBox11.Location = new System.Drawing.Point(242, 32);
			this.inputTextBox11.Name = "inputTextBox11";
			this.inputTextBox11.Size = new System.Drawing.Size(174, 21);
			this.inputTextBox11.TabIndex = 3;
			this.inputTextBox11.Text = "Assigned/from/approach";
			this.inputTextBox11.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// inputTextBox12
			// 
			this.inputTextBox12.BackColor = System.Drawing.Color.White;
			this.inputTextBox12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.inputTextBox12.ForeColor = System.Drawing.Color.Black;
			this.inputTextBox12.Location = new System.Drawing.Point(116, 32);
			this.inputTextBox12.Multiline = true;
			this.inputTextBox12.Name = "inputTextBox12";
			this.inputTextBox12.Size = new System.Drawing.Size(32, 21);
			this.inputTextBox12.TabIndex = 5;
			this.inputTextBox12.Text = "!+v";
			this.inputTextBox12.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// inputTextBox13
			// 
			this.inputTextBox13.BackColor = System.Drawing.Color.White;
			this.inputTextBox13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.inputTextBox13.ForeColor = System.Drawing.Color.Black;
			this.inputTextBox13.Location = new System.Drawing.Point(148, 32);
			this.inputTextBox13.Name = "inputTextBox13";
			this.inputTextBox13.Size = new System.Drawing.Size(94, 21);
			this.inputTextBox13.TabIndex = 7;
			this.inputTextBox13.Text = "Older";
			this.inputTextBox13.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// xpButton2
			// 
			this.xpButton2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.xpButton2.Location = new System.Drawing.Point(677, 4);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(88, 22);
			this.xpButton2.TabIndex = 8;
			this.xpButton2.Text = "Car";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// xpButton3
			// 
			this.xpButton3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.xpButton3.Location = new System.Drawing.Point(589, 4);
			this.xpButton3.Name = "xpButton3";
			this.xpButton3.Size = new System.Drawing.Size(88, 22);
			this.xpButton3.TabIndex = 8;
			this.xpButton3.Text = "Address";
			this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.cars);
			this.panel1.Controls.Add(this.panel4);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(472, 573);
			this.panel1.TabIndex = 9;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.xpButton6);
			this.panel4.Controls.Add(this.xpButton5);
			this.panel4.Controls.Add(this.inputTextBox8);
			this.panel4.Controls.Add(this.inputTextBox1);
			this.panel4.Controls.Add(this.inputTextBox6);
			this.panel4.Controls.Add(this.inputTextBox5);
			this.panel4.Controls.Add(this.inputTextBox4);
			this.panel4.Controls.Add(this.inputTextBox3);
			this.panel4.Controls.Add(this.inputTextBox2);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel4.Location = new System.Drawing.Point(0, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(472, 56);
			this.panel4.TabIndex = 8;
			// 
			// xpButton6
			// 
			this.xpButton6.Location = new System.Drawing.Point(361, 5);
			this.xpButton6.Name = "xpButton6";
			this.xpButton6.Size = new System.Drawing.Size(51, 20);
			this.xpButton6.TabIndex = 9;
			this.xpButton6.Text = "LOG";
			this.xpButton6.UseVisualStyleBackColor = true;
			this.xpButton6.Click += new System.EventHandler(this.xpButton6_Click);
			// 
			// xpButton5
			// 
			this.xpButton5.Location = new System.Drawing.Point(418, 5);
			this.xpButton5.Name = "xpButton5";
			this.xpButton5.Size = new System.Drawing.Size(51, 20);
			this.xpButton5.TabIndex = 8;
			this.xpButton5.Text = "GMAP";
			this.xpButton5.UseVisualStyleBackColor = true;
			this.xpButton5.Click += new System.EventHandler(this.xpButton5_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.alarms);
			this.panel2.Controls.Add(this.panel5);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2.Location = new System.Drawing.Point(475, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(472, 573);
			this.panel2.TabIndex = 10;
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.inputTextBox7);
			this.panel5.Controls.Add(this.inputTextBox16);
			this.panel5.Controls.Add(this.inputTextBox13);
			this.panel5.Controls.Add(this.inputTextBox12);
			this.panel5.Controls.Add(this.inputTextBox11);
			this.panel5.Controls.Add(this.inputTextBox10);
			this.panel5.Controls.Add(this.inputTextBox9);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel5.Location = new System.Drawing.Point(0, 0);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(472, 56);
			this.panel5.TabIndex = 8;
			// 
			// splitter1
			// 
			this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter1.Location = new System.Drawing.Point(472, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 573);
			this.splitter1.TabIndex = 11;
			this.splitter1.TabStop = false;
			// 
			// splitter2
			// 
			this.splitter2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter2.Location = new System.Drawing.Point(947, 0);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(3, 573);
			this.splitter2.TabIndex = 12;
			this.splitter2.TabStop = false;
			// 
			// panel3
			// 
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(475, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(467, 573);
			this.panel3.TabIndex = 13;
			// 
			// xpButton4
			// 
			this.xpButton4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.xpButton4.Location = new System.Drawing.Point(853, 4);
			this.xpButton4.Name = "xpButton4";
			this.xpButton4.Size = new System.Drawing.Size(88, 22);
			this.xpButton4.TabIndex = 8;
			this.xpButton4.Text = "Tracker";
			this.xpButton4.Click += new System.EventHandler(this.xpButton4_Click);
			// 
			// disper
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.ClientSize = new System.Drawing.Size(942, 573);
			this.Controls.Add(this.xpButton4);
			this.Controls.Add(this.xpButton3);
			this.Controls.Add(this.xpButton2);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel1);
			this.Name = "disper";
			this.Opacity = 0.9;
			this.Text = "Command center";
			this.Closed += new System.EventHandler(this.disper_Closed);
			this.panel1.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			this.panel5.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Replaces the text on ctrl and on every descendant, including menu-strip items and
		/// list-view column headers, but only where the text equals oldt exactly (case-sensitive).
		/// Each child is also passed down recursively, so nesting depth does not matter.
		/// </summary>
		public void ProcessControls(Control ctrl,string oldt, string newt)
		{
			if(ctrl.Text == oldt) 
			{
				ctrl.Text = newt;
			}

			foreach(Control ctrlChild in ctrl.Controls)
			{
				if(ctrlChild.Text == oldt) 
				{
					ctrlChild.Text = newt;
				}

				// Matches on the lowercased full type name, so any control type whose name
				// contains "menustrip" is cast to MenuStrip.
				if(ctrlChild.GetType().ToString().ToLower().IndexOf("menustrip") >=0 )
				{
					SetToolStripItems(((MenuStrip)ctrlChild).Items,oldt,newt);
				}
			
				if(ctrlChild.GetType().ToString().ToLower().IndexOf("listview") >=0 )
				{
					foreach(ColumnHeader ch in ((ListView)ctrlChild).Columns)
					{
						if(ch.Text == oldt) 
						{
							ch.Text = newt;
						}
					}
				}

				ProcessControls(ctrlChild,oldt,newt);
			}
		}

		/// <summary>
		/// Each unit entry becomes "C,&lt;car text&gt;,f0,f1,f2,f4" from rest_date split on '#'.
		/// For example, car "B12" with rest_date "44.4#26.1#12:00#x#N" gives
		/// "C,B12,44.4,26.1,12:00,N". Each alarm entry becomes "A,&lt;car text&gt;,f0,f1,f2,fX",
		/// where fX is field 5 when the part of the car text after '/' is "car" and field 7
		/// otherwise.
		/// </summary>
		public void apeldispecer()
		{
			string calinecar = ";";
			string aliniealarme = ";";
			string[] stabloute;
			string[] salarme;
			string[] tcars;
			string combine = "";

			if(gmap == 1)
			{
			
				for(int i = 0; i<nrms; i++)
				{
			
					stabloute = masini[i].rest_date.Split('#'); 
					calinecar += "C," + masini[i].car.Text + "," + stabloute[0] + "," + stabloute[1] + "," + stabloute[2] + "," + stabloute[4] + ";"; 
				}

				for(int i = 0; i<nral; i++)
				{
					salarme = alarme[i].rest_date.Split('#');


					tcars =  alarme[i].car.Text.Split('/');
					aliniealarme += "A," + alarme[i].car.Text + "," + salarme[0] + "," + salarme[1] + "," + salarme[2] + "," + (tcars[1]=="car"?salarme[5]:salarme[7]) +";" ;

				}
				// Both lists start with ';'. Trimming, and trimming again after joining, means an
				// empty list adds no stray separator to combine.
				calinecar = calinecar.Trim(';');
				aliniealarme = aliniealarme.Trim(';');

				combine = (calinecar + ";" + aliniealarme).Trim(';');
				
				// Storing combine in dgmap.rest_date before calling runjava means identical data
				// later in the session triggers no new map call.
				if(dgmap.rest_date != combine)
				{
					if(dgmap.nralocari >0)
					{
						// Each dgmap.cecuce[i] holds "unit;alarm". The unit is matched on field 1
						// of a car entry, and the alarm on the part of field 1 before '/'. An ID
						// of length 1 or less is not searched.
						string[] ccv = calinecar.Trim(';').Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);
						string[] aav = aliniealarme.Trim(';').Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries); 
						string cullocp="#", locrealcoord = "", cullocp2="", locrealcoord2 = "";string[] tccv;
						for(int i = 0; i < dgmap.nralocari; i++)
						{
							tccv = dgmap.cecuce[i].Split(';');

							
							if(tccv[0].Length > 1)
							{
								for(int ii = 0; ii <ccv.Length; ii++)
								{
									if(ccv[ii].Split(',')[1] == tccv[0])
									{
										cullocp = tccv[0];
										// Coordinates for the unit are fields 2 to 5 of its entry.
										locrealcoord = ccv[ii].Split(',')[2]+","+ccv[ii].Split(',')[3]+","+ccv[ii].Split(',')[4]+","+ccv[ii].Split(',')[5];
										break;
									}
								}
							}
							if(tccv[1].Length > 1)
							{
								for(int ii = 0; ii <aav.Length; ii++)
								{
									if(aav[ii].Split(',')[1].Split('/')[0] == tccv[1])
									{
										cullocp2 = tccv[1];
										// For the alarm, the part after '/' in field 1 comes
										// first, followed by fields 2 to 5.
										locrealcoord2 = aav[ii].Split(',')[1].Split('/')[1]+","+aav[ii].Split(',')[2]+","+aav[ii].Split(',')[3]+","+aav[ii].Split(',')[4]+","+aav[ii].Split(',')[5];
										break;
									}
								}	

							}
							// falocare is called only when the names found rebuild cecuce[i]
							// exactly and the joined coordinates differ from the stored
							// detaliat[i].
							if((cullocp + ";" + cullocp2) == dgmap.cecuce[i] && (locrealcoord + ";" + locrealcoord2) != dgmap.detaliat[i])
							{
								dgmap.falocare(dgmap.cecuce[i],locrealcoord + ";" + locrealcoord2);
							}
						}
					}
					dgmap.rest_date = combine;
					dgmap.runjava("search_local",combine);
				}
			}
		}
		/// <summary>
		/// Walks menu items recursively through their drop-downs and skips items that are not
		/// ToolStripMenuItem, such as separators. Any exception is shown in a message box rather
		/// than thrown.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems,string oldt, string newt)
		{
			try
			{
				foreach( object tcollItem in dropDownItems)
				{
					ToolStripMenuItem tcollMenu = tcollItem as ToolStripMenuItem;
					if (tcollMenu != null )
					{
						if (tcollMenu.Text == oldt)
						{
							tcollMenu.Text = newt;
						}
						if( tcollMenu.HasDropDownItems ) 
						{
							SetToolStripItems( tcollMenu.DropDownItems, oldt, newt);
						}
					}
				}
			}
			catch(Exception ee)
			{
				MessageBox.Show(ee.Message,"SetToolStripItems",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}


		/// <summary>
		/// With tip 0, reads config/setari_curente.txt for a line that starts with "Limbaj:" and is
		/// longer than 8 characters, and takes the text after that 7-character prefix. If the
		/// language is not romana, its number comes from limbaje.txt, where each line is
		/// "number&lt;TAB&gt;name". Then each meniu.txt line maps column 3 to column number+3; for
		/// example, number 2 replaces slang[3] with slang[5]. Any other tip translates from column
		/// oldL+3 to column newL+3, and both names must be found.
		/// </summary>
		internal void setlanguage(int tip,string oldL,string newL)
		{
			if(tip ==0)
			{
				if(File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar.ToString() + "config" + Path.DirectorySeparatorChar.ToString() + "setari_curente.txt"))
				{
					StreamReader reader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar.ToString() + "config" + Path.DirectorySeparatorChar.ToString() + "setari_curente.txt" );
					string line = null;
		
					while((line = reader.ReadLine()) != null)
					{
						if(line.IndexOf("Limbaj:") == 0 && line.Length > 8)
						{
							limbaj = line.Substring(7).Trim().Trim('\t');
							if(limbaj != "romana")
							{
								if(File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar.ToString() + "config" + Path.DirectorySeparatorChar.ToString() + "limbaje.txt"))
								{
									StreamReader reader2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar.ToString() + "config" + Path.DirectorySeparatorChar.ToString() + "limbaje.txt" );
									string line2 = null;
									string[] slang = null;
					
									while((line2 = reader2.ReadLine()) != null)
									{
										slang = line2.Split('\t');
										if(slang.Length > 1 && slang[1] == limbaj)
										{
											index_limbaj = Int32.Parse(slang[0]);		
											break;
										}
									}
									reader2.Close();
								}
							
								if(index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar.ToString() + "config" + Path.DirectorySeparatorChar.ToString() + "meniu.txt"))
								{
									StreamReader reader2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar.ToString() + "config" + Path.DirectorySeparatorChar.ToString() + "meniu.txt" );
									string line2 = null;
									string[] slang = null;
					
									while((line2 = reader2.ReadLine()) != null)
									{
										slang = line2.Split('\t');
										// Skips meniu.txt rows too short to hold the target
										// column.
										if(slang.Length>index_limbaj + 3)
											ProcessControls(this,slang[3],slang[index_limbaj + 3]);
									}
									reader2.Close();
								}
							}
						
						}
		
					}
					reader.Close();
				}
			}
			else
			{
				if(oldL != newL)
				{
					if(File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar.ToString() + "config" + Path.DirectorySeparatorChar.ToString() + "limbaje.txt"))
					{
						StreamReader reader2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar.ToString() + "config" + Path.DirectorySeparatorChar.ToString() + "limbaje.txt" );
						string line2 = null;
						string[] slang = null;
						int oldl = -1,newl = -1;

						while((line2 = reader2.ReadLine()) != null)
						{
							slang = line2.Split('\t');
							// Because of the else-if, a row that matches oldL is never also
							// checked against newL.
							if(slang.Length > 1 && slang[1] == oldL)
							{
								oldl = Int32.Parse(slang[0]);
							}
							else if(slang.Length > 1 && slang[1] == newL)
							{
								newl = Int32.Parse(slang[0]);
							}
						}
						reader2.Close();

						if(oldl >= 0 && newl >= 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar.ToString() + "config" + Path.DirectorySeparatorChar.ToString() + "meniu.txt"))
						{
							StreamReader reader3 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar.ToString() + "config" + Path.DirectorySeparatorChar.ToString() + "meniu.txt" );
							string line3 = null;
							string[] slang2 = null;
					
							while((line3 = reader3.ReadLine()) != null)
							{
								slang2 = line3.Split('\t');
								if(slang2.Length>Math.Max(oldl,newl)+3)
									ProcessControls(this,slang2[oldl + 3],slang2[newl + 3]);
							}
							reader3.Close();
						}
					}
				}
			}
		}
		/// <summary>
		/// Tells the owner form that this window is gone by setting its disp back to 0.
		/// </summary>
		private void disper_Closed(object sender, System.EventArgs e)
		{
			if(cineeparinte == 1)
			{
				parinte1.disp = 0;
			}
			else
			{
				parinte2.disp = 0;
			}
				
		}

		/// <summary>
		/// Each click opens another non-modal window and passes it this form, so repeated clicks
		/// open more windows.
		/// </summary>
		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			AlarmarePunct nou = new AlarmarePunct(this);
			nou.Show();
		}

		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			AlarmareMasina nou = new AlarmareMasina(this);
			nou.Show();
		}

		private void xpButton4_Click(object sender, System.EventArgs e)
		{
			AlarmareTracker nou = new AlarmareTracker(this);
			nou.Show();
		}

		private void xpButton3_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Downloads the map page into temp/dispg.html and opens it in dispec_gmap. gmap is set
		/// only after Show returns, so on a failure the message appears, gmap stays 0, and the
		/// button can be clicked again.
		/// </summary>
		private void xpButton5_Click(object sender, System.EventArgs e)
		{
			if(gmap == 0)
			{
				try
				{
					WebClient cel=new WebClient();
					cel.DownloadFile("https://www.dispatch-maps.example/demo/alarme/dispg.txt",Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar.ToString() + "temp" + Path.DirectorySeparatorChar.ToString() + "dispg.html");
					cel.Dispose();

					dgmap = new dispec_gmap(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar.ToString() + "temp" + Path.DirectorySeparatorChar.ToString() + "dispg.html",this);
					dgmap.Show();
					gmap = 1;
				}
				catch(Exception e1)
				{
					MessageBox.Show("Eroare de acces internet:\r\n\r\n" + e1.Message); 
				}

			}
		}

		/// <summary>
		/// Resets the button colour, then shows the contents of temp/logdisp.txt in a viewlog
		/// window, or a message box when the file does not exist.
		/// </summary>
		private void xpButton6_Click(object sender, System.EventArgs e)
		{
			xpButton6.BackColor = Color.Gainsboro;
			if(File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar.ToString() + "temp" + Path.DirectorySeparatorChar.ToString() + "logdisp.txt"))
			{
				viewlog nou = new viewlog();
				StreamReader reader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar.ToString() + "temp" + Path.DirectorySeparatorChar.ToString() + "logdisp.txt" );
				nou.richTextBox1.Text = reader.ReadToEnd();
				reader.Close();
				nou.Show();
			}
			else
			{
				MessageBox.Show("Nu aveti log-uri.");
			}
		}

		private void xpButton7_Click(object sender, System.EventArgs e)
		{
			
		}


	}
}
