/*
 * Loads the rows of clienti_centrali.txt into a checkbox list, lets the user pick some of them by
 * one of five radio-button modes, and appends the picked rows to the parent's listView1. Checking
 * Type or Map reveals the combo box that mode filters on. The export handler calls ales twice,
 * once to count the matches and once to copy them. Rows keep 21 columns throughout: they are read
 * as 21 tab fields, copied as 21 subitems and written back as 21 tab fields.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Joaqs.UI;

namespace SELNODEX
{
	/// <summary>
	/// Form that lists the central client points read from clienti_centrali.txt and copies the
	/// chosen ones into the local list of geofpuncte, the reverse of import_clienti. After the
	/// export it rewrites clienti.txt from that list.
	/// </summary>
	public class export_clienti : System.Windows.Forms.Form
	{
		internal System.Windows.Forms.ListView listView1;
		internal XpComboBox tipuri;
		internal XpComboBox harti;
		private XpButton xpButton1;
		private System.Windows.Forms.Panel panel1;
		private XpRadioButton selected;
		private XpRadioButton all;
		private XpRadioButton type;
		private XpRadioButton map;
		private XpRadioButton chec;
		private Label label1;
		/// <summary>
		/// Its listView1 receives the exported rows and is the only source for the rewritten
		/// clienti.txt.
		/// </summary>
		internal geofpuncte parinte = null;
		private System.ComponentModel.Container components = null;

		public export_clienti(geofpuncte parinte)
		{
			InitializeComponent();
			this.parinte = parinte;
			if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti_centrali.txt"))
			{
				StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti_centrali.txt");
				string s;
				while ((s = sr.ReadLine()) != null)
				{
					// Same 21 fields as clienti.txt; shorter lines are skipped.
					string[] sl = s.Split('\t');
					if (sl.Length > 20)
					{
						string[] date = new string[21];
						// A line with more than 21 fields keeps only the first 21, matching the 21
						// columns built in InitializeComponent.
						Array.Copy(sl, date, 21);
						listView1.Items.Add(new ListViewItem(date));
					}
				}
				sr.Close();
			}
			else
			{
				MessageBox.Show("The clienti_centrali.txt file was moved, removed or renamed unauthorised!");
				this.Close();
			}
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
			this.listView1 = new System.Windows.Forms.ListView();
			this.tipuri = new Joaqs.UI.XpComboBox();
			this.harti = new Joaqs.UI.XpComboBox();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.selected = new Joaqs.UI.XpRadioButton();
			this.all = new Joaqs.UI.XpRadioButton();
			this.type = new Joaqs.UI.XpRadioButton();
			this.map = new Joaqs.UI.XpRadioButton();
			this.chec = new Joaqs.UI.XpRadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.BackColor = System.Drawing.Color.PapayaWhip;
			this.listView1.CheckBoxes = true;
			this.listView1.Columns.Add("Name", 60);
			this.listView1.Columns.Add("Map", 60);
			this.listView1.Columns.Add("Address", 60);
			this.listView1.Columns.Add("X", 60, HorizontalAlignment.Right);
			this.listView1.Columns.Add("Y", 60, HorizontalAlignment.Right);
			this.listView1.Columns.Add("Distance", 58, HorizontalAlignment.Right);
			this.listView1.Columns.Add("Time", 60, HorizontalAlignment.Right);
			this.listView1.Columns.Add("Details", 60);
			this.listView1.Columns.Add("type", 60);
			this.listView1.Columns.Add("lat", 0);
			this.listView1.Columns.Add("lon", 0);
			for (int i = 1; i <= 10; i++)
				this.listView1.Columns.Add("P" + i.ToString(), 0);
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.Location = new System.Drawing.Point(0, 130);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(560, 450);
			this.listView1.TabIndex = 3;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// tipuri
			// 
			this.tipuri.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tipuri.Location = new System.Drawing.Point(112, 56);
			this.tipuri.Name = "tipuri";
			this.tipuri.Size = new System.Drawing.Size(170, 21);
			this.tipuri.TabIndex = 7;
			this.tipuri.Visible = false;
			// 
			// harti
			// 
			this.harti.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.harti.Location = new System.Drawing.Point(112, 80);
			this.harti.Name = "harti";
			this.harti.Size = new System.Drawing.Size(170, 21);
			this.harti.TabIndex = 6;
			this.harti.Visible = false;
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(229, 582);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(103, 24);
			this.xpButton1.TabIndex = 5;
			this.xpButton1.Text = "Export";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.selected);
			this.panel1.Controls.Add(this.all);
			this.panel1.Controls.Add(this.type);
			this.panel1.Controls.Add(this.map);
			this.panel1.Controls.Add(this.chec);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(108, 128);
			this.panel1.TabIndex = 4;
			// 
			// selected
			// 
			this.selected.Checked = true;
			this.selected.Location = new System.Drawing.Point(4, 4);
			this.selected.Name = "selected";
			this.selected.Size = new System.Drawing.Size(98, 24);
			this.selected.TabIndex = 0;
			this.selected.TabStop = true;
			this.selected.Text = "Selected";
			// 
			// all
			// 
			this.all.Location = new System.Drawing.Point(4, 26);
			this.all.Name = "all";
			this.all.Size = new System.Drawing.Size(98, 24);
			this.all.TabIndex = 0;
			this.all.Text = "All";
			// 
			// type
			// 
			this.type.Location = new System.Drawing.Point(4, 50);
			this.type.Name = "type";
			this.type.Size = new System.Drawing.Size(98, 24);
			this.type.TabIndex = 0;
			this.type.Text = "Type";
			this.type.CheckedChanged += new System.EventHandler(this.type_CheckedChanged);
			// 
			// map
			// 
			this.map.Location = new System.Drawing.Point(4, 74);
			this.map.Name = "map";
			this.map.Size = new System.Drawing.Size(98, 24);
			this.map.TabIndex = 0;
			this.map.Text = "Map";
			this.map.CheckedChanged += new System.EventHandler(this.map_CheckedChanged);
			// 
			// chec
			// 
			this.chec.Location = new System.Drawing.Point(4, 98);
			this.chec.Name = "chec";
			this.chec.Size = new System.Drawing.Size(98, 24);
			this.chec.TabIndex = 0;
			this.chec.Text = "Checked";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(187, 109);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(186, 19);
			this.label1.TabIndex = 8;
			this.label1.Text = "Clienti centrali";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// export_clienti
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(560, 607);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tipuri);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.harti);
			this.Controls.Add(this.listView1);
			this.Name = "export_clienti";
			this.Text = "Export clienti centrali in locali";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void type_CheckedChanged(object sender, EventArgs e)
		{
			this.tipuri.Visible = this.type.Checked;
		}

		private void map_CheckedChanged(object sender, EventArgs e)
		{
			this.harti.Visible = this.map.Checked;
		}

		/// <summary>
		/// Whether the row is chosen by the checked mode: the selected row, the checked rows, all
		/// rows, or those of the chosen type (column 8) or map (column 1), compared without regard to case.
		/// </summary>
		private bool ales(ListViewItem li)
		{
			if (this.selected.Checked)
				return li.Selected;
			if (this.chec.Checked)
				return li.Checked;
			return (this.all.Checked) ||
				(this.type.Checked && li.SubItems[8].Text.ToLower() == this.tipuri.Text.ToLower()) ||
				(this.map.Checked && li.SubItems[1].Text.ToLower() == this.harti.Text.ToLower());
		}

		/// <summary>
		/// Copies the rows chosen by the checked mode into the local list, skipping names that the
		/// local list already has, then rewrites clienti.txt from the whole local list.
		/// </summary>
		private void xpButton1_Click(object sender, EventArgs e)
		{
			// Each mode has its own emptiness check: Selected needs a selected row, Checked needs
			// a ticked row, and Type or Map need a chosen combo entry, while All has none.
			if (this.selected.Checked)
			{
				if (listView1.SelectedItems.Count < 1)
				{
					MessageBox.Show("You have no item selected");
					return;
				}
			}
			else if (this.chec.Checked)
			{
				if (listView1.CheckedItems.Count < 1)
				{
					MessageBox.Show("Nu aveti bifat nici un client!");
					return;
				}
			}
			else if (this.all.Checked || this.type.Checked || this.map.Checked)
			{
				if (this.type.Checked && this.tipuri.SelectedIndex < 0)
				{
					MessageBox.Show("Nu aveti nici un tip de punct selectat!");
					return;
				}
				if (this.map.Checked && this.harti.SelectedIndex < 0)
				{
					MessageBox.Show("Nu aveti nici harta selectata!");
					return;
				}
			}
			else
			{
				MessageBox.Show("Nu ati bifat nici un tip de export");
				return;
			}
			// The count uses the same ales test as the copy loop, so the question shows every
			// matching row, duplicates included; with Type or Map and no match, it asks about 0
			// points.
			int numar = 0;
			for (int i = 0; i < listView1.Items.Count; i++)
				if (ales(listView1.Items[i]))
					numar++;
			// Selected mode skips the question because MultiSelect is off, so at most one row is
			// involved.
			if (!this.selected.Checked && MessageBox.Show("You really want to export " + numar.ToString() + " points?", "My Application", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;

			for (int i = 0; i < listView1.Items.Count; i++)
			{
				ListViewItem li = listView1.Items[i];
				if (!ales(li))
					continue;
				// Names are compared exactly, case included, against the local list as it grows,
				// so a second central row with a name copied earlier in this loop is reported as
				// existing.
				bool exista = false;
				for (int j = 0; j < parinte.listView1.Items.Count; j++)
					if (parinte.listView1.Items[j].SubItems[0].Text == li.SubItems[0].Text)
					{
						exista = true;
						break;
					}
				// Answering No stops the loop, but the rows already added stay and clienti.txt is
				// still rewritten below.
				if (exista)
				{
					if (MessageBox.Show("There is already a local point with " + li.SubItems[0].Text + " name.\r\nClick `YES` if you want to continue with the rest of points or `NO` if not", "My Application", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						break;
					continue;
				}
				string[] date = new string[21];
				for (int k = 0; k < 21; k++)
					date[k] = li.SubItems[k].Text;
				parinte.listView1.Items.Add(new ListViewItem(date));
			}
			parinte.listView1.Refresh();
			// CreateText replaces the whole file, which is rebuilt from every local row and not
			// only the new ones; the finally closes it even if a write throws.
			StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti.txt");
			try
			{
				for (int i = 0; i < parinte.listView1.Items.Count; i++)
				{
					// Columns 0 to 20 are joined by tabs, the layout that the 21-field reader in
					// the constructor expects.
					string linie = parinte.listView1.Items[i].SubItems[0].Text;
					for (int k = 1; k < 21; k++)
						linie += "\t" + parinte.listView1.Items[i].SubItems[k].Text;
					sw.WriteLine(linie);
				}
			}
			finally
			{
				sw.Close();
			}
			MessageBox.Show("The points were exported");
		}
	}
}
