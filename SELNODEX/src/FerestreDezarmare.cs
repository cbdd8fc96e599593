/*
 * A window with a two-column list of from and to times; the caller fills it through the internal
 * intervale field after creating the form, and Close only shuts the window.
 */
using System;
using System.Windows.Forms;
using Joaqs.UI;


namespace SELNODEX
{
	/// <summary>
	/// Lists the disarm windows (from, to) of a point, as ferestre_dezarmare.php gives them to
	/// AlarmarePunct.
	/// </summary>
	public class FerestreDezarmare : System.Windows.Forms.Form
	{
		/// <summary>
		/// Internal so the opening form can add one row per window, with the start in the first
		/// column and the end in the second.
		/// </summary>
		internal System.Windows.Forms.ListView intervale;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private XpButton xpButton1;
		private System.ComponentModel.Container components = null;

		public FerestreDezarmare(AlarmarePunct parinte)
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
			this.intervale = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.SuspendLayout();
			// 
			// intervale
			// 
			this.intervale.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.columnHeader1,
																						 this.columnHeader2});
			this.intervale.FullRowSelect = true;
			this.intervale.GridLines = true;
			this.intervale.Location = new System.Drawing.Point(0, 0);
			this.intervale.Name = "intervale";
			this.intervale.Size = new System.Drawing.Size(240, 200);
			this.intervale.TabIndex = 0;
			this.intervale.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "De la";
			this.columnHeader1.Width = 115;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Pana la";
			this.columnHeader2.Width = 115;
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(80, 204);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(79, 24);
			this.xpButton1.TabIndex = 1;
			this.xpButton1.Text = "Close";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// FerestreDezarmare
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.ClientSize = new System.Drawing.Size(240, 232);
			this.Controls.Add(this.intervale);
			this.Controls.Add(this.xpButton1);
			this.Name = "FerestreDezarmare";
			this.Text = "Disarm windows";
			this.ResumeLayout(false);

		}
		#endregion

		private void xpButton1_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
