using System;
using System.IO;
using System.Windows.Forms;
using Joaqs.UI;


namespace SELNODEX
{
	/// <summary>
	/// Renames a central geofence of the firm: on the central servers, in the local copy of its files and in the list of geof_centrale.
	/// </summary>
	public class rengeof_central : System.Windows.Forms.Form
	{
		internal geof_centrale parinte = null;
		private InputTextBox inputTextBox1;
		private InputTextBox inputTextBox2;
		private XpButton xpButton1;
		private XpButton xpButton2;
		internal InputTextBox oldnume;
		internal InputTextBox nume;
		private System.ComponentModel.Container components = null;

		public rengeof_central(geof_centrale parinte)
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
			this.inputTextBox1 = new Joaqs.UI.InputTextBox();
			this.oldnume = new Joaqs.UI.InputTextBox();
			this.inputTextBox2 = new Joaqs.UI.InputTextBox();
			this.nume = new Joaqs.UI.InputTextBox();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.SuspendLayout();
			// 
			// inputTextBox1
			// 
			this.inputTextBox1.Location = new System.Drawing.Point(2, 4);
			this.inputTextBox1.Name = "inputTextBox1";
			this.inputTextBox1.ReadOnly = true;
			this.inputTextBox1.Size = new System.Drawing.Size(84, 20);
			this.inputTextBox1.TabIndex = 0;
			this.inputTextBox1.Text = "Old name";
			// 
			// oldnume
			// 
			this.oldnume.Location = new System.Drawing.Point(88, 4);
			this.oldnume.Name = "oldnume";
			this.oldnume.ReadOnly = true;
			this.oldnume.Size = new System.Drawing.Size(232, 20);
			this.oldnume.TabIndex = 1;
			// 
			// inputTextBox2
			// 
			this.inputTextBox2.Location = new System.Drawing.Point(2, 26);
			this.inputTextBox2.Name = "inputTextBox2";
			this.inputTextBox2.ReadOnly = true;
			this.inputTextBox2.Size = new System.Drawing.Size(84, 20);
			this.inputTextBox2.TabIndex = 2;
			this.inputTextBox2.Text = "New name";
			// 
			// nume
			// 
			this.nume.BackColor = System.Drawing.Color.PapayaWhip;
			this.nume.Location = new System.Drawing.Point(88, 26);
			this.nume.Name = "nume";
			this.nume.Size = new System.Drawing.Size(232, 20);
			this.nume.TabIndex = 3;
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(161, 48);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(79, 24);
			this.xpButton1.TabIndex = 5;
			this.xpButton1.Text = "Cancel";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// xpButton2
			// 
			this.xpButton2.Location = new System.Drawing.Point(82, 48);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(79, 24);
			this.xpButton2.TabIndex = 4;
			this.xpButton2.Text = "Rename";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// rengeof_central
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.ClientSize = new System.Drawing.Size(322, 77);
			this.Controls.Add(this.inputTextBox1);
			this.Controls.Add(this.oldnume);
			this.Controls.Add(this.inputTextBox2);
			this.Controls.Add(this.nume);
			this.Controls.Add(this.xpButton2);
			this.Controls.Add(this.xpButton1);
			this.Name = "rengeof_central";
			this.Text = "Rename central geofence";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void xpButton1_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The new name must be free on the central servers (vergeof.php); after rengeof.php answers
		/// "R:DA", the local files, the list of central geofences and the combo box take it too.
		/// </summary>
		private void xpButton2_Click(object sender, EventArgs e)
		{
			nume.Text = nume.Text.Trim();
			int idx = parinte.cbx_geof.Items.IndexOf(oldnume.Text);
			if (idx < 0)
			{
				MessageBox.Show("Nu ati ales nici un geofence");
				return;
			}
			if (nume.Text.Length < 1)
			{
				MessageBox.Show("Nu ati introdus nimic la numele nou al geofence-ului");
				return;
			}
			string rezultat = parinte.verificaregeof(nume.Text);
			if (parinte.cbx_geof.Items.IndexOf(nume.Text) >= 0 || rezultat.IndexOf("R:DA") >= 0)
			{
				MessageBox.Show("Exista deja un geofence cu acest nume");
				return;
			}
			if (rezultat.IndexOf("R:NU") < 0)
			{
				MessageBox.Show("Eroare de conectare la serverele centrale!");
				return;
			}
			rezultat = parinte.renamegeof(oldnume.Text, nume.Text);
			if (rezultat.IndexOf("R:DA") < 0)
			{
				MessageBox.Show("Geofence-ul nu a fost redenumit:\r\n" + rezultat);
				return;
			}
			string dir = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing_centrale" + Path.DirectorySeparatorChar + parinte.cbx_harta.Text + Path.DirectorySeparatorChar;
			foreach (string ext in new string[] { ".txt", ".mas", ".tif", ".lnl" })
			{
				if (File.Exists(dir + oldnume.Text + ext))
					File.Move(dir + oldnume.Text + ext, dir + nume.Text + ext);
			}
			string fis = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "geozone_centrale.txt";
			if (File.Exists(fis))
			{
				string[] linii = File.ReadAllLines(fis);
				for (int i = 0; i < linii.Length; i++)
					if (linii[i].StartsWith(oldnume.Text + "\t"))
						linii[i] = nume.Text + linii[i].Substring(oldnume.Text.Length);
				File.WriteAllLines(fis, linii);
			}
			parinte.cbx_geof.Items[idx] = nume.Text;
			parinte.cbx_geof.Text = nume.Text;
			this.Close();
		}
	}
}
