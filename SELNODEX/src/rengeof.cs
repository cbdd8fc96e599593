using System;
using System.IO;
using System.Windows.Forms;
using Joaqs.UI;


namespace SELNODEX
{
	/// <summary>
	/// Renames the geofence chosen in geof: its files on the current map and its name in the list.
	/// </summary>
	public class rengeof : System.Windows.Forms.Form
	{
		internal geof parinte = null;
		protected System.Windows.Forms.ComboBox geofuri = null;
		private InputTextBox inputTextBox1;
		private InputTextBox inputTextBox2;
		private XpButton xpButton1;
		private XpButton xpButton2;
		internal InputTextBox oldnume;
		internal InputTextBox nume;
		private System.ComponentModel.Container components = null;

		public rengeof(geof parinte) : this(parinte.cbx_geof)
		{
			this.parinte = parinte;
		}

		/// <summary>
		/// geofuri is the list of geofences of the window that opens this one.
		/// </summary>
		protected rengeof(System.Windows.Forms.ComboBox geofuri)
		{
			InitializeComponent();
			this.geofuri = geofuri;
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
			// rengeof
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
			this.Name = "rengeof";
			this.Text = "Rename geofence";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void xpButton1_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The folder of the geofence's files: the map chosen in geof.
		/// </summary>
		protected virtual string dosar()
		{
			return Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + parinte.cbx_harta.Text + Path.DirectorySeparatorChar;
		}

		protected virtual string[] extensii()
		{
			return new string[] { ".txt", ".mas", ".tif", ".lnl" };
		}

		/// <summary>
		/// The new name must be new in the list; rengeof_central asks the central servers too and
		/// renames there. False leaves the geofence as it was.
		/// </summary>
		protected virtual bool verificare()
		{
			if (geofuri.Items.IndexOf(nume.Text) >= 0)
			{
				MessageBox.Show("Exista deja un geofence cu acest nume");
				return false;
			}
			return true;
		}

		/// <summary>
		/// The files of the geofence in dosar() take the new name; a geofence not saved yet is renamed
		/// in the list only.
		/// </summary>
		private void xpButton2_Click(object sender, EventArgs e)
		{
			nume.Text = nume.Text.Trim();
			int idx = geofuri.Items.IndexOf(oldnume.Text);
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
			if (!verificare())
				return;
			string dir = dosar();
			foreach (string ext in extensii())
			{
				if (File.Exists(dir + oldnume.Text + ext))
					File.Move(dir + oldnume.Text + ext, dir + nume.Text + ext);
			}
			geofuri.Items[idx] = nume.Text;
			geofuri.Text = nume.Text;
			this.Close();
		}
	}
}
