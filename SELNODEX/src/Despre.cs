/*
 * Shows the product name and version in a label, filled after InitializeComponent because the
 * designer code creates the label; OK closes the window.
 */
using System;
using System.Windows.Forms;


namespace SELNODEX
{
	/// <summary>
	/// The About box: the program's name and version.
	/// </summary>
	public class Despre : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private Joaqs.UI.XpButton xpButton1;
		private System.ComponentModel.Container components = null;

		public Despre()
		{
			InitializeComponent();
			// Both values are read from the assembly's attributes at run time and shown on two
			// lines.
			label1.Text = Application.ProductName + "\r\nVersiunea " + Application.ProductVersion;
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
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(268, 60);
			this.label1.TabIndex = 0;
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(106, 80);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(80, 23);
			this.xpButton1.TabIndex = 1;
			this.xpButton1.Text = "OK";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// Despre
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 113);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.xpButton1);
			this.Name = "Despre";
			this.Text = "Despre";
			this.ResumeLayout(false);

		}
		#endregion

		private void xpButton1_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
