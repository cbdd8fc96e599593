/*
 * Three chained drop-downs narrow clienti.txt: picking a map lists its points, and picking a point
 * lists that point's addresses. Save looks for the first line matching all three and hands its
 * fields to scrie. clienti.txt is read again on each selection change and on Save, so changes to
 * the file appear without reopening the form. scrie is virtual, so subclasses decide which list
 * gets the row.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SELNODEX
{
	/// <summary>
	/// Picks a map, a point on it and an address from clienti.txt (as edit_point_fp does) and adds
	/// that client as a new row of the parent's route-sheet template (listView1), in the 15
	/// columns of a template row. edit_point and add_point_fp reuse the form and write elsewhere.
	/// </summary>
	public class add_point : System.Windows.Forms.Form
	{
		/// <summary>
		/// Internal so that the scrie overrides in subclasses can reach the parent's lists.
		/// </summary>
		internal FP parinte;
		private Joaqs.UI.XpButton alege;
		private Joaqs.UI.XpButton save1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		internal System.Windows.Forms.ComboBox punct;
		internal System.Windows.Forms.ComboBox harta;
		internal System.Windows.Forms.ComboBox adresa;
		private System.ComponentModel.Container components = null;

		public add_point(FP parinte)
		{
			InitializeComponent();
			this.parinte = parinte;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.alege = new Joaqs.UI.XpButton();
			this.punct = new System.Windows.Forms.ComboBox();
			this.save1 = new Joaqs.UI.XpButton();
			this.harta = new System.Windows.Forms.ComboBox();
			this.adresa = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// alege
			// 
			this.alege.Location = new System.Drawing.Point(187, 88);
			this.alege.Name = "alege";
			this.alege.Size = new System.Drawing.Size(102, 22);
			this.alege.TabIndex = 8;
			this.alege.Text = "Exit";
			this.alege.Click += new System.EventHandler(this.alege_Click);
			// 
			// punct
			// 
			this.punct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.punct.Location = new System.Drawing.Point(133, 30);
			this.punct.Name = "punct";
			this.punct.Size = new System.Drawing.Size(238, 21);
			this.punct.Sorted = true;
			this.punct.TabIndex = 6;
			this.punct.SelectedIndexChanged += new System.EventHandler(this.punct_SelectedIndexChanged);
			// 
			// save1
			// 
			this.save1.Location = new System.Drawing.Point(84, 88);
			this.save1.Name = "save1";
			this.save1.Size = new System.Drawing.Size(102, 22);
			this.save1.TabIndex = 7;
			this.save1.Text = "Save";
			this.save1.Click += new System.EventHandler(this.save1_Click);
			// 
			// harta
			// 
			this.harta.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.harta.Location = new System.Drawing.Point(133, 6);
			this.harta.Name = "harta";
			this.harta.Size = new System.Drawing.Size(238, 21);
			this.harta.Sorted = true;
			this.harta.TabIndex = 6;
			this.harta.SelectedIndexChanged += new System.EventHandler(this.harta_SelectedIndexChanged);
			// 
			// adresa
			// 
			this.adresa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.adresa.Location = new System.Drawing.Point(133, 54);
			this.adresa.Name = "adresa";
			this.adresa.Size = new System.Drawing.Size(238, 21);
			this.adresa.Sorted = true;
			this.adresa.TabIndex = 6;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(119, 16);
			this.label1.Text = "Point";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(119, 16);
			this.label2.Text = "Map";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(119, 16);
			this.label3.Text = "Address";
			// 
			// add_point
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(373, 113);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.alege,
				this.punct,
				this.save1,
				this.harta,
				this.adresa,
				this.label2,
				this.label3,
				this.label1});
			this.Name = "add_point";
			this.Text = "Add points";
			this.ResumeLayout(false);
		}
		#endregion

		private void harta_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string[][] c = clienti();
			// Changing the map clears addresses as well as points, so no address from the previous
			// map stays selectable.
			punct.Items.Clear();
			adresa.Items.Clear();
			// Each point is listed once even when it has several address lines; a line with fewer
			// than two tab fields throws here.
			for (int i = 0; i < c.Length; i++)
				if (c[i][1] == harta.Text && !punct.Items.Contains(c[i][0])) punct.Items.Add(c[i][0]);
		}

		private void punct_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string[][] c = clienti();
			adresa.Items.Clear();
			for (int i = 0; i < c.Length; i++)
				if (c[i][1] == harta.Text && c[i][0] == punct.Text) adresa.Items.Add(c[i][2]);
		}

		/// <summary>
		/// The lines of clienti.txt, split on tabs: point, map, address, then the client columns
		/// 3 to 6 that go to columns 11 to 14 of a route row.
		/// </summary>
		private string[][] clienti()
		{
			string[] linii = File.ReadAllLines(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti.txt");
			string[][] rez = new string[linii.Length][];
			// Split keeps empty fields, so "a\t\tb" gives three entries with an empty middle one;
			// ReadAllLines throws if clienti.txt is missing.
			for (int i = 0; i < linii.Length; i++) rez[i] = linii[i].Split('\t');
			return rez;
		}

		private void save1_Click(object sender, System.EventArgs e)
		{
			if (harta.Text.Length < 1)
			{
				MessageBox.Show("Nu ati selectat nici o harta");
				return;
			}
			if (punct.Text.Length < 1)
			{
				MessageBox.Show("Nu ati selectat nici o punct");
				return;
			}
			if (adresa.Text.Length < 1)
			{
				MessageBox.Show("Nu ati selectat nici o adresa");
				return;
			}
			string[][] c = clienti();
			// The break writes only the first line matching map, point and address, so a repeated
			// line in the file never adds two rows.
			for (int i = 0; i < c.Length; i++)
				if (c[i][1] == harta.Text && c[i][0] == punct.Text && c[i][2] == adresa.Text)
				{
					scrie(c[i]);
					break;
				}
		}

		/// <summary>
		/// Writes the chosen client row; a new template row gets the default window 08:00-20:00
		/// and no car or driver, as FP builds a template from clienti.txt.
		/// </summary>
		internal virtual void scrie(string[] s)
		{
			// s needs at least seven fields: for a line "P\tM\tA\tw\tx\ty\tz", columns 0-2 get P,
			// M, A, column 10 stays empty and w, x, y, z fill columns 11-14.
			parinte.listView1.Items.Add(new ListViewItem(new string[]{s[0],s[1],s[2],"08:00:00","20:00:00","Nealocat","Nealocat","-","-","-","",s[3],s[4],s[5],s[6]}));
		}

		private void alege_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
