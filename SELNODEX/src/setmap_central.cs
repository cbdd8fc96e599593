/*
 * Moves the point open in the parent editor from the map named in its label9 to the map picked in
 * maps. The caller fills maps, and lat and lon if it has them; nothing in the form does. Lat and
 * lon are used as they are; otherwise x and y go to latitude and longitude through latlon_from_xy,
 * and xy_from_latlon then gives the new x and y on the chosen map.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SELNODEX
{
	/// <summary>
	/// Dialog that re-expresses a central point's coordinates in the projection picked in the combo
	/// box and writes them back into Edit_puncte_centrale, as setmap does for Edit_puncte.
	/// </summary>
	public class setmap_central : System.Windows.Forms.Form
	{
		private Joaqs.UI.XpButton xpButton1;
		private Joaqs.UI.InputTextBox inputTextBox1;
		private Joaqs.UI.XpButton xpButton2;
		internal Joaqs.UI.XpComboBox maps;
		internal string lat = "";
		internal string lon = "";
		internal Edit_puncte_centrale parinte = null;
		private System.ComponentModel.Container components = null;

		public setmap_central(Edit_puncte_centrale parinte)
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
			this.maps = new Joaqs.UI.XpComboBox();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.inputTextBox1 = new Joaqs.UI.InputTextBox();
			this.SuspendLayout();
			// 
			// maps
			// 
			this.maps.BackColor = System.Drawing.Color.PapayaWhip;
			this.maps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.maps.Location = new System.Drawing.Point(131, 8);
			this.maps.Name = "maps";
			this.maps.Size = new System.Drawing.Size(222, 21);
			this.maps.TabIndex = 0;
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(178, 38);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(89, 22);
			this.xpButton1.TabIndex = 1;
			this.xpButton1.Text = "Cancel";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// xpButton2
			// 
			this.xpButton2.Location = new System.Drawing.Point(88, 38);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(89, 22);
			this.xpButton2.TabIndex = 1;
			this.xpButton2.Text = "Set";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// inputTextBox1
			// 
			this.inputTextBox1.Location = new System.Drawing.Point(5, 8);
			this.inputTextBox1.Name = "inputTextBox1";
			this.inputTextBox1.ReadOnly = true;
			this.inputTextBox1.Size = new System.Drawing.Size(123, 20);
			this.inputTextBox1.TabIndex = 2;
			this.inputTextBox1.Text = "Map";
			// 
			// setmap_central
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.ClientSize = new System.Drawing.Size(355, 61);
			this.Controls.Add(this.inputTextBox1);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.maps);
			this.Controls.Add(this.xpButton2);
			this.Name = "setmap_central";
			this.Text = "setmap";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			// If the chosen map is already the point's map, nothing changes and the form just
			// closes.
			if (parinte.label9.Text != this.maps.Text)
			{
				// The stored latitude and longitude take priority over the point's x and y.
				double[] coord = {0,0};
				if (lat.Length > 0 && lon.Length > 0)
				{
					// double.Parse follows the current culture and throws FormatException on text
					// it cannot read as a number.
					coord = new double[] {double.Parse(lat), double.Parse(lon)};
				}
				else if (parinte.x.Text.Length > 0 && parinte.y.Text.Length > 0 && parinte.label9.Text.ToLower() != "europa")
				{
					// This runs only when x and y are both filled and the current map is not
					// "europa" in any letter case; otherwise, with no lat and lon either, coord
					// stays {0,0} and the point gets the x and y of latitude 0, longitude 0.
					coord = parinte.parinte.latlon_from_xy(double.Parse(parinte.x.Text), double.Parse(parinte.y.Text), parinte.label9.Text);
				}
				double[] coord_xy = parinte.parinte.xy_from_latlon(this.maps.Text, coord[0], coord[1]);
				// Math.Round rounds .5 to the even neighbour, so 10.5 becomes 10 and 11.5 becomes
				// 12.
				parinte.x.Text = Math.Round(coord_xy[0]).ToString();
				parinte.y.Text = Math.Round(coord_xy[1]).ToString();
				// label9 changes last, so the conversion above still reads the old map name.
				parinte.label9.Text = this.maps.Text;
			}
			this.Close();
		}
	}
}
