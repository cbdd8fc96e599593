/*
 * The caller fills lst_car. The button asks for a colour and sends it as hex to trcarcol.php with
 * the user's credentials. The row's colour text is changed only when the server's answer contains
 * the saved car and colour pair.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace SELNODEX
{
	/// <summary>
	/// Tracking colours per car: lst_car holds car and colour (RRGGBB) as trcarcol.php gives them;
	/// Culoare picks a new colour for the selected car and saves it with trcarcol.php (car, culoare).
	/// </summary>
	public class coltrack : System.Windows.Forms.Form
	{
		internal Form1 parinte = null;
		internal System.Windows.Forms.ListView lst_car;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private Joaqs.UI.XpButton xpButton1;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.ComponentModel.Container components = null;

		public coltrack(Form1 parinte)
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
			this.lst_car = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.SuspendLayout();
			// 
			// lst_car
			// 
			this.lst_car.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.columnHeader1,
																					  this.columnHeader2});
			this.lst_car.FullRowSelect = true;
			this.lst_car.GridLines = true;
			this.lst_car.HideSelection = false;
			this.lst_car.Location = new System.Drawing.Point(0, 0);
			this.lst_car.MultiSelect = false;
			this.lst_car.Name = "lst_car";
			this.lst_car.Size = new System.Drawing.Size(292, 234);
			this.lst_car.TabIndex = 0;
			this.lst_car.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Masina";
			this.columnHeader1.Width = 150;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Culoare";
			this.columnHeader2.Width = 120;
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(96, 240);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(100, 23);
			this.xpButton1.TabIndex = 1;
			this.xpButton1.Text = "Culoare";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// coltrack
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 270);
			this.Controls.Add(this.lst_car);
			this.Controls.Add(this.xpButton1);
			this.Name = "coltrack";
			this.Text = "Culori tracking";
			this.ResumeLayout(false);

		}
		#endregion

		private void xpButton1_Click(object sender, EventArgs e)
		{
			if (lst_car.SelectedItems.Count < 1)
			{
				MessageBox.Show("Nu ati selectat nici o masina");
				return;
			}
			ListViewItem masina = lst_car.SelectedItems[0];
			if (colorDialog1.ShowDialog(this) != DialogResult.OK)
				return;
			Color c = colorDialog1.Color;
			// X2 gives two uppercase hex digits per channel, e.g. R=255, G=128, B=0 becomes
			// "FF8000"; alpha is dropped.
			string culoare = c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
			string rasp = parinte.getPage("http://" + parinte.server + "/gps/trcarcol.php", "user=" + parinte.user + "&pass=" + parinte.pass + "&car=" + masina.SubItems[0].Text + "&culoare=" + culoare);
			// the server answers with the cars' colours, the saved one among them
			if ((";" + rasp).IndexOf(";" + masina.SubItems[0].Text + "," + culoare + ";") < 0)
			{
				// The answer lacks ";car,colour;". The ";" put before rasp lets the first pair
				// match, but a pair at the end only matches if the answer ends with ";". The raw
				// answer is shown and the row is left unchanged.
				MessageBox.Show(rasp);
				return;
			}
			// Only the list text changes; lst_car is not reloaded from the server.
			masina.SubItems[1].Text = culoare;
		}
	}
}
