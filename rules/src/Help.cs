/*
 * A help window whose multiline, vertically scrolling text box fills the form, with a button that
 * closes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace rules
{
	public class Help : System.Windows.Forms.Form
	{
		/// <summary>
		/// This button is added to Controls before mesaj, so it stays drawn in front of the docked
		/// text box it overlaps near the bottom edge.
		/// </summary>
		internal Joaqs.UI.XpButton xpButton1;
		internal Joaqs.UI.XpTextBox mesaj;

		private System.ComponentModel.Container components = null;
		public Help()=>InitializeComponent();
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if (components != null) {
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
		private void InitializeComponent() {
			this.mesaj = new Joaqs.UI.XpTextBox();
			this.xpButton1 = new Joaqs.UI.XpButton();

			this.SuspendLayout();
			// 
			// mesaj
			// 
			this.mesaj.BackColor = Color.PapayaWhip;
			this.mesaj.Dock = DockStyle.Fill;
			this.mesaj.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.mesaj.ForeColor = Color.SteelBlue;
			this.mesaj.Location = new System.Drawing.Point(0, 0);
			this.mesaj.Multiline = true;
			this.mesaj.Name = "mesaj";
			this.mesaj.ScrollBars = ScrollBars.Vertical;
			this.mesaj.Size = new System.Drawing.Size(512, 273);
			this.mesaj.TabIndex = 0;
			this.mesaj.Text = "";
			// 
			// xpButton1
			// 
			this.xpButton1.BackColor = Color.LightGray;
			this.xpButton1.Location = new System.Drawing.Point(224, 248);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(80, 24);
			this.xpButton1.TabIndex = 1;
			this.xpButton1.Text = "0K";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// Help
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(512, 273);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.mesaj);
			this.Name = "Help";
			this.Text = "Help";
			this.ResumeLayout(false);
		}
		#endregion

		private void xpButton1_Click(object sender, System.EventArgs e) =>Close();
}
}
