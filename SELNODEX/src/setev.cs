/*
 * A settings form for one car: it shows mobil read-only and fills nothing itself, so the caller
 * must set the car in mobil and the starting values before showing it. Save first replaces the
 * parent's setev array, then writes the same three values to the car's file and closes; Cancel
 * closes without touching either.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Joaqs.UI;


namespace SELNODEX
{
	/// <summary>
	/// Event settings of a car on the dispatch console: e-mail, maximum speed and mpmo. Save keeps
	/// them on the car's detdisper and in disper/setev/&lt;car&gt;.txt (one line, tab-separated).
	/// </summary>
	public class setev : System.Windows.Forms.Form
	{
		internal detdisper parinte = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		internal InputTextBox mobil;
		internal InputTextBox email;
		internal System.Windows.Forms.NumericUpDown vmax;
		internal System.Windows.Forms.NumericUpDown mpmo;
		private XpButton xpButton1;
		private XpButton xpButton2;
		private System.ComponentModel.Container components = null;

		public setev(detdisper parinte)
		{
			InitializeComponent();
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
			this.label1 = new System.Windows.Forms.Label();
			this.mobil = new Joaqs.UI.InputTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.email = new Joaqs.UI.InputTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.vmax = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.mpmo = new System.Windows.Forms.NumericUpDown();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.xpButton2 = new Joaqs.UI.XpButton();
			((System.ComponentModel.ISupportInitialize)(this.vmax)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mpmo)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(2, 7);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 16);
			this.label1.Text = "Car";
			// 
			// mobil
			// 
			this.mobil.Location = new System.Drawing.Point(88, 4);
			this.mobil.Name = "mobil";
			this.mobil.ReadOnly = true;
			this.mobil.Size = new System.Drawing.Size(232, 20);
			this.mobil.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(2, 29);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(84, 16);
			this.label2.Text = "E-mail";
			// 
			// email
			// 
			this.email.BackColor = System.Drawing.Color.PapayaWhip;
			this.email.Location = new System.Drawing.Point(88, 26);
			this.email.Name = "email";
			this.email.Size = new System.Drawing.Size(232, 20);
			this.email.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(2, 51);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(84, 16);
			this.label3.Text = "Vmax";
			// 
			// vmax
			// 
			this.vmax.Location = new System.Drawing.Point(88, 48);
			this.vmax.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.vmax.Name = "vmax";
			this.vmax.Size = new System.Drawing.Size(80, 20);
			this.vmax.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(2, 73);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(84, 16);
			this.label4.Text = "MPMO";
			// 
			// mpmo
			// 
			this.mpmo.Location = new System.Drawing.Point(88, 70);
			this.mpmo.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			this.mpmo.Name = "mpmo";
			this.mpmo.Size = new System.Drawing.Size(80, 20);
			this.mpmo.TabIndex = 3;
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(82, 94);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(79, 24);
			this.xpButton1.TabIndex = 4;
			this.xpButton1.Text = "Save";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// xpButton2
			// 
			this.xpButton2.Location = new System.Drawing.Point(161, 94);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(79, 24);
			this.xpButton2.TabIndex = 5;
			this.xpButton2.Text = "Cancel";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// setev
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.ClientSize = new System.Drawing.Size(322, 122);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.mobil);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.email);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.vmax);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.mpmo);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.xpButton2);
			this.Name = "setev";
			this.Text = "Car settings";
			((System.ComponentModel.ISupportInitialize)(this.vmax)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mpmo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void xpButton1_Click(object sender, EventArgs e)
		{
			// The values are kept as text: the e-mail with spaces trimmed, and each NumericUpDown
			// value through decimal.ToString, so a speed of 120 becomes "120".
			parinte.setev = new string[] { email.Text.Trim(), vmax.Value.ToString(), mpmo.Value.ToString() };
			// File.CreateText replaces any earlier file of the same car, and it throws
			// DirectoryNotFoundException if disper/setev does not already exist.
			StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "disper" + Path.DirectorySeparatorChar + "setev" + Path.DirectorySeparatorChar + mobil.Text + ".txt");
			// The order is e-mail, vmax, mpmo; for example, an empty e-mail, 120 and 5 give
			// "\t120\t5".
			sw.WriteLine(parinte.setev[0] + "\t" + parinte.setev[1] + "\t" + parinte.setev[2]);
			sw.Close();
			this.Close();
		}

		private void xpButton2_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
