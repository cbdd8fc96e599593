/*
 * Checks the car, driver and time range chosen in this dialog and writes them over the selected
 * row of the parent's orare list, whose columns are car, driver, start and end. Both pickers show
 * only time of day. Every time comparison goes through the parent's TimeToStringMySQL and
 * TimeToSeconds, and the row is written with that same TimeToStringMySQL text. The parent's row
 * must stay selected while the dialog is open, because the overlap test and the writes use
 * SelectedItems[0].
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Joaqs.UI;

namespace SELNODEX
{
	/// <summary>
	/// Edits the allocation selected in the parent's orare list (car, driver, from, to), with the
	/// checks of add_orar; the overlap check skips the row being edited, as edit_sablon does.
	/// </summary>
	public class edit_orar : System.Windows.Forms.Form
	{
		private Joaqs.UI.XpButton button1;
		private Joaqs.UI.XpButton button2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		internal System.Windows.Forms.ComboBox car;
		internal System.Windows.Forms.ComboBox driver;
		internal System.Windows.Forms.DateTimePicker from;
		internal System.Windows.Forms.DateTimePicker to;
		private FP parinte = null;
		private System.ComponentModel.Container components = null;

		public edit_orar(FP parinte)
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
            this.button1 = new Joaqs.UI.XpButton();
            this.button2 = new Joaqs.UI.XpButton();
            this.label1 = new System.Windows.Forms.Label();
            this.car = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.driver = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.from = new System.Windows.Forms.DateTimePicker();
            this.to = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(169, 52);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(71, 22);
            this.button1.TabIndex = 0;
            this.button1.Text = "Save";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(169, 74);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(71, 22);
            this.button2.TabIndex = 0;
            this.button2.Text = "Close";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(1, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 14);
            this.label1.Text = "Car";
            // 
            // car
            // 
            this.car.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.car.Location = new System.Drawing.Point(80, 4);
            this.car.Name = "car";
            this.car.Size = new System.Drawing.Size(160, 21);
            this.car.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(1, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 18);
            this.label2.Text = "Driver";
            // 
            // driver
            // 
            this.driver.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.driver.Location = new System.Drawing.Point(80, 28);
            this.driver.Name = "driver";
            this.driver.Size = new System.Drawing.Size(160, 21);
            this.driver.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(1, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 18);
            this.label3.Text = "To";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(1, 54);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(73, 18);
            this.label4.Text = "From";
            // 
            // from
            // 
            this.from.CustomFormat = "HH:mm:ss";
            this.from.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.from.Location = new System.Drawing.Point(80, 53);
            this.from.Name = "from";
            this.from.ShowUpDown = true;
            this.from.Size = new System.Drawing.Size(66, 20);
            this.from.TabIndex = 45;
            // 
            // to
            // 
            this.to.CustomFormat = "HH:mm:ss";
            this.to.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.to.Location = new System.Drawing.Point(80, 75);
            this.to.Name = "to";
            this.to.ShowUpDown = true;
            this.to.Size = new System.Drawing.Size(66, 20);
            this.to.TabIndex = 44;
            // 
            // edit_orar
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(241, 97);
            this.Controls.Add(this.from);
            this.Controls.Add(this.to);
            this.Controls.Add(this.car);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.driver);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Name = "edit_orar";
            this.Text = "Edit allocation";
            this.ResumeLayout(false);
		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			if (driver.Text.Length < 1)
			{
				MessageBox.Show("Nu ati selectat nici un sofer");
				return;
			}
			if (car.Text.Length < 1)
			{
				MessageBox.Show("Nu ati selectat nici o masina");
				return;
			}
			// Equal start and end are rejected as well, so a saved range always has positive
			// length.
			if(!(parinte.TimeToSeconds(parinte.TimeToStringMySQL(from.Value)) <parinte.TimeToSeconds(parinte.TimeToStringMySQL(to.Value))))
			{
				MessageBox.Show("Inceputul intervalului de timp trebuie sa fie strict mai mic decat finalul acestuia");
				return;
			}
			// Two ranges overlap when the later start comes before the earlier end. For
			// 08:00-10:00 against 10:00-12:00, max and min are both 10:00, which is not less, so
			// touching ranges are allowed. Only rows with the same car and the same driver are
			// compared.
			for(int i=0; i<parinte.orare.Items.Count;i++)
				if(!parinte.orare.Items[i].Equals(parinte.orare.SelectedItems[0]) && car.Text== parinte.orare.Items[i].SubItems[0].Text && driver.Text == parinte.orare.Items[i].SubItems[1].Text && Math.Max(parinte.TimeToSeconds(parinte.TimeToStringMySQL(from.Value)), parinte.TimeToSeconds(parinte.orare.Items[i].SubItems[2].Text))<Math.Min(parinte.TimeToSeconds(parinte.TimeToStringMySQL(to.Value)), parinte.TimeToSeconds(parinte.orare.Items[i].SubItems[3].Text)))
				{
					MessageBox.Show("Noua alocare este in contradictie cu alocarea:\r\n"+parinte.orare.Items[i].SubItems[0].Text+"\t"+parinte.orare.Items[i].SubItems[1].Text+"\t"+parinte.orare.Items[i].SubItems[2].Text+"\t"+parinte.orare.Items[i].SubItems[3].Text);
					return;
				}
			// Nothing is written until every check passes, and the dialog stays open after saving.
			parinte.orare.SelectedItems[0].SubItems[0].Text = car.Text;
			parinte.orare.SelectedItems[0].SubItems[1].Text = driver.Text;
			parinte.orare.SelectedItems[0].SubItems[2].Text = parinte.TimeToStringMySQL(from.Value);
			parinte.orare.SelectedItems[0].SubItems[3].Text = parinte.TimeToStringMySQL(to.Value);
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
