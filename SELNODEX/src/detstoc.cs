/*
 * Edits a list of stored objects, five text columns per row, and turns it into one text value on
 * the form that opened it. Selecting one row copies its last three columns into the three text
 * boxes. Set checks the edited values and writes them back to that row. Save joins every row into
 * one string, puts it in the parent's control named p plus proprietate, then closes. The caller
 * has to fill listView1 and set proprietate before Save is clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Joaqs.UI;

namespace SELNODEX
{
	/// <summary>
	/// Window that shows the stored objects of a "Stoc" property of a point (name, unit and
	/// three values) and writes the values back into the property field Pn of the form that
	/// opened it, as "name~unit~value1~value2~value3#...".
	/// </summary>
	public class detstoc : System.Windows.Forms.Form
	{
		/// <summary>
		/// Internal so the opening form can fill it; each row needs five subitems, since the
		/// handlers below read indexes 0 to 4.
		/// </summary>
		internal System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.TextBox valoare1;
		private System.Windows.Forms.TextBox valoare2;
		private System.Windows.Forms.TextBox valoare3;
		private Joaqs.UI.XpButton xpButton1;
		private Joaqs.UI.XpButton xpButton2;
		private Joaqs.UI.XpButton xpButton3;
		/// <summary>
		/// The number n of the property field Pn (1 to 10) that Save writes.
		/// </summary>
		internal int proprietate = 0;
		private Form parinte = null;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// parinte is the point form (Edit_puncte or Edit_puncte_centrale) that holds the text
		/// boxes p1..p10.
		/// </summary>
		public detstoc(Form parinte)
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
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.valoare1 = new System.Windows.Forms.TextBox();
			this.valoare2 = new System.Windows.Forms.TextBox();
			this.valoare3 = new System.Windows.Forms.TextBox();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.xpButton3 = new Joaqs.UI.XpButton();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.BackColor = System.Drawing.Color.PapayaWhip;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader3,
			this.columnHeader4,
			this.columnHeader5});
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(460, 200);
			this.listView1.TabIndex = 0;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Denumire";
			this.columnHeader1.Width = 110;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "UM";
			this.columnHeader2.Width = 80;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Cantitate";
			this.columnHeader3.Width = 80;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Stoc minim";
			this.columnHeader4.Width = 80;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Detalii";
			this.columnHeader5.Width = 106;
			// 
			// valoare1
			// 
			this.valoare1.Location = new System.Drawing.Point(190, 204);
			this.valoare1.Name = "valoare1";
			this.valoare1.Size = new System.Drawing.Size(80, 20);
			this.valoare1.TabIndex = 1;
			// 
			// valoare2
			// 
			this.valoare2.Location = new System.Drawing.Point(270, 204);
			this.valoare2.Name = "valoare2";
			this.valoare2.Size = new System.Drawing.Size(80, 20);
			this.valoare2.TabIndex = 2;
			// 
			// valoare3
			// 
			this.valoare3.Location = new System.Drawing.Point(350, 204);
			this.valoare3.Name = "valoare3";
			this.valoare3.Size = new System.Drawing.Size(106, 20);
			this.valoare3.TabIndex = 3;
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(104, 204);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(82, 22);
			this.xpButton1.TabIndex = 4;
			this.xpButton1.Text = "Set";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// xpButton2
			// 
			this.xpButton2.Location = new System.Drawing.Point(146, 232);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(82, 22);
			this.xpButton2.TabIndex = 5;
			this.xpButton2.Text = "Save";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// xpButton3
			// 
			this.xpButton3.Location = new System.Drawing.Point(232, 232);
			this.xpButton3.Name = "xpButton3";
			this.xpButton3.Size = new System.Drawing.Size(82, 22);
			this.xpButton3.TabIndex = 6;
			this.xpButton3.Text = "Close";
			this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
			// 
			// detstoc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.ClientSize = new System.Drawing.Size(460, 258);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.valoare1);
			this.Controls.Add(this.valoare2);
			this.Controls.Add(this.valoare3);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.xpButton2);
			this.Controls.Add(this.xpButton3);
			this.Name = "detstoc";
			this.Text = "Obiecte stocate";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only a single selection updates the boxes; when the selection is cleared they keep
			// the last values, which is why Set checks the selection again itself.
			if (listView1.SelectedItems.Count == 1)
			{
				valoare1.Text = listView1.SelectedItems[0].SubItems[2].Text;
				valoare2.Text = listView1.SelectedItems[0].SubItems[3].Text;
				valoare3.Text = listView1.SelectedItems[0].SubItems[4].Text;
			}
		}

		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			if (listView1.SelectedItems.Count != 1)
			{
				MessageBox.Show("Nu ati selectat nici un obiect");
				return;
			}
			// '~', '#' and tab separate the values in the property field and in the points file.
			string valori = valoare1.Text + valoare2.Text + valoare3.Text;
			if (valori.IndexOf("~") >= 0 || valori.IndexOf("#") >= 0 || valori.IndexOf("\t") >= 0)
			{
				MessageBox.Show("Valorile nu trebuie sa contina caracterele `~` si `#`");
				return;
			}
			// Only columns 2 to 4 change; the name and unit columns stay as they were loaded.
			listView1.SelectedItems[0].SubItems[2].Text = valoare1.Text;
			listView1.SelectedItems[0].SubItems[3].Text = valoare2.Text;
			listView1.SelectedItems[0].SubItems[4].Text = valoare3.Text;
		}

		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			string rezultat = "";
			for (int i = 0; i < listView1.Items.Count; i++)
			{
				// The '#' goes before every row but the first, so rows ("A","kg","5","1","x") and
				// ("B","buc","2","0","") give "A~kg~5~1~x#B~buc~2~0~"; an empty list gives an
				// empty string.
				rezultat += (rezultat.Length > 0 ? "#" : "") + listView1.Items[i].SubItems[0].Text + "~" + listView1.Items[i].SubItems[1].Text + "~" +
					listView1.Items[i].SubItems[2].Text + "~" + listView1.Items[i].SubItems[3].Text + "~" + listView1.Items[i].SubItems[4].Text;
			}
			// The property fields are named p1..p10 on the point form.
			parinte.Controls.Find("p" + proprietate.ToString(), true)[0].Text = rezultat;
			this.Close();
		}

		private void xpButton3_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
