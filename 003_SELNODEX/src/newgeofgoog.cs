using System;
using System.Windows.Forms;
using Joaqs.UI;


namespace SELNODEX
{
	/// <summary>
	/// Adds a new web geofence name to googlezone; its files in goog/geof are written when it is
	/// saved.
	/// </summary>
	public class newgeofgoog : System.Windows.Forms.Form
	{
		internal googlezone parinte = null;
		private InputTextBox inputTextBox2;
		private XpButton xpButton1;
		private XpButton xpButton2;
		internal InputTextBox nume;
		private System.ComponentModel.Container components = null;

		public newgeofgoog(googlezone parinte)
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
			this.nume = new Joaqs.UI.InputTextBox();
			this.inputTextBox2 = new Joaqs.UI.InputTextBox();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.SuspendLayout();
			// 
			// nume
			// 
			this.nume.BackColor = System.Drawing.Color.PapayaWhip;
			this.nume.Location = new System.Drawing.Point(88, 4);
			this.nume.Name = "nume";
			this.nume.Size = new System.Drawing.Size(232, 20);
			this.nume.TabIndex = 0;
			// 
			// inputTextBox2
			// 
			this.inputTextBox2.Location = new System.Drawing.Point(2, 4);
			this.inputTextBox2.Name = "inputTextBox2";
			this.inputTextBox2.ReadOnly = true;
			this.inputTextBox2.Size = new System.Drawing.Size(84, 20);
			this.inputTextBox2.TabIndex = 1;
			this.inputTextBox2.Text = "Name";
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(161, 26);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(79, 24);
			this.xpButton1.TabIndex = 3;
			this.xpButton1.Text = "Cancel";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// xpButton2
			// 
			this.xpButton2.Location = new System.Drawing.Point(82, 26);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(79, 24);
			this.xpButton2.TabIndex = 2;
			this.xpButton2.Text = "Add";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// newgeofgoog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.ClientSize = new System.Drawing.Size(322, 55);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.inputTextBox2);
			this.Controls.Add(this.nume);
			this.Controls.Add(this.xpButton2);
			this.Name = "newgeofgoog";
			this.Text = "Add web geofence";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void xpButton1_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void xpButton2_Click(object sender, EventArgs e)
		{
			nume.Text = nume.Text.Trim();
			if (nume.Text.Length < 1)
			{
				MessageBox.Show("Nu ati introdus nimic la numele noului geofence");
				return;
			}
			if (parinte.cbx_geof.Items.IndexOf(nume.Text) >= 0)
			{
				MessageBox.Show("Exista deja un geofence cu acest nume");
				return;
			}
			parinte.cbx_geof.Items.Add(nume.Text);
			parinte.cbx_geof.Text = nume.Text;
			this.Close();
		}
	}
}
