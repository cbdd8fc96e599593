/*
 * A read-only rich text box fills the whole window. The form reads no file itself; the caller puts
 * the text into the internal richTextBox1.
 */
using System;
using System.Windows.Forms;


namespace SELNODEX
{
	/// <summary>
	/// Shows the dispatch log (temp/logdisp.txt) that disper hands it.
	/// </summary>
	public class viewlog : System.Windows.Forms.Form
	{
		internal System.Windows.Forms.RichTextBox richTextBox1;
		private System.ComponentModel.Container components = null;

		public viewlog()
		{
			InitializeComponent();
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
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// richTextBox1
			// 
			this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richTextBox1.Location = new System.Drawing.Point(0, 0);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ReadOnly = true;
			this.richTextBox1.Size = new System.Drawing.Size(592, 373);
			this.richTextBox1.TabIndex = 0;
			this.richTextBox1.Text = "";
			// 
			// viewlog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 373);
			this.Controls.Add(this.richTextBox1);
			this.Name = "viewlog";
			this.Text = "Log";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
