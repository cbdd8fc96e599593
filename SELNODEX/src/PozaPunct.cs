using System;
using System.Drawing;
using System.Windows.Forms;

namespace SELNODEX
{
	/// <summary>
	/// Tile of ListaPuncte and ListaPuncte_centrale: the picture of a point type, its code, its
	/// name and the box that selects it.
	/// </summary>
	public class PozaPunct : UserControl
	{
		internal PictureBox imagine;
		internal Label cod;
		internal Label denumire;
		internal CheckBox CheckBox;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// parinte is the list form (ListaPuncte or ListaPuncte_centrale) whose panel holds the tile.
		/// </summary>
		public PozaPunct(Form parinte)
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.imagine = new PictureBox();
			this.cod = new Label();
			this.denumire = new Label();
			this.CheckBox = new CheckBox();
			this.SuspendLayout();
			// 
			// imagine
			// 
			this.imagine.Location = new Point(18, 4);
			this.imagine.Name = "imagine";
			this.imagine.Size = new Size(64, 64);
			this.imagine.SizeMode = PictureBoxSizeMode.CenterImage;
			this.imagine.TabIndex = 0;
			this.imagine.TabStop = false;
			// 
			// cod
			// 
			this.cod.Location = new Point(2, 72);
			this.cod.Name = "cod";
			this.cod.Size = new Size(96, 16);
			this.cod.TabIndex = 1;
			this.cod.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// denumire
			// 
			this.denumire.Location = new Point(2, 90);
			this.denumire.Name = "denumire";
			this.denumire.Size = new Size(96, 28);
			this.denumire.TabIndex = 2;
			this.denumire.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// CheckBox
			// 
			this.CheckBox.Location = new Point(42, 118);
			this.CheckBox.Name = "CheckBox";
			this.CheckBox.Size = new Size(16, 20);
			this.CheckBox.TabIndex = 3;
			// 
			// PozaPunct
			// 
			this.BackColor = Color.White;
			this.Controls.Add(this.imagine);
			this.Controls.Add(this.cod);
			this.Controls.Add(this.denumire);
			this.Controls.Add(this.CheckBox);
			this.Name = "PozaPunct";
			this.Size = new Size(100, 140);
			this.ResumeLayout(false);
		}
	}
}
