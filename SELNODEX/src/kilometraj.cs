/*
 * A form for setting a car's odometer. The car, last reading and GPS km boxes are read-only and
 * not filled here, while moment and km are edited by the user. Save sends car, moment and km to
 * the server page, stores the reply in temp/kmtraj.txt and reads it back through
 * parinte.container. The form closes only when that reply, without its html/body wrapper, is
 * exactly OK.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Joaqs.UI;

namespace SELNODEX
{
	/// <summary>
	/// Sets the odometer of a car: shows the last reading that kilometraj.php gave (date and km)
	/// and the km the GPS counted since, and sends the new reading to kilometraj.php as car,
	/// moment (yyyyMMddHHmmss, the form the page gives back) and km.
	/// </summary>
	public class kilometraj : Form
	{
		private XpButton SaveButton;
		private XpButton xpButton2;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private Label label6;
		internal XpTextBox car;
		internal XpTextBox last_date;
		internal XpTextBox last_km;
		internal XpTextBox kmgps;
		internal XpDateTimePicker moment;
		internal NumericUpDown km;
		/// <summary>
		/// The opening EditGroup; its container loads the reply file through LoadFile with a
		/// RichTextBoxStreamType, so each save replaces that control's text.
		/// </summary>
		private EditGroup parinte;
		private System.ComponentModel.Container components = null;

		public kilometraj(EditGroup parinte)
		{
			this.parinte = parinte;
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SaveButton = new XpButton();
			this.xpButton2 = new XpButton();
			this.car = new XpTextBox();
			this.last_date = new XpTextBox();
			this.last_km = new XpTextBox();
			this.kmgps = new XpTextBox();
			this.moment = new XpDateTimePicker();
			this.km = new NumericUpDown();
			this.label1 = new Label();
			this.label2 = new Label();
			this.label3 = new Label();
			this.label4 = new Label();
			this.label5 = new Label();
			this.label6 = new Label();
			((System.ComponentModel.ISupportInitialize)(this.km)).BeginInit();
			this.SuspendLayout();
			this.label1.Location = new System.Drawing.Point(4, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(113, 14);
			this.label1.Text = "Car";
			this.car.Location = new System.Drawing.Point(121, 12);
			this.car.Name = "car";
			this.car.ReadOnly = true;
			this.car.Size = new System.Drawing.Size(180, 20);
			this.car.TabIndex = 0;
			this.label2.Location = new System.Drawing.Point(4, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(113, 14);
			this.label2.Text = "Last date";
			this.last_date.Location = new System.Drawing.Point(121, 38);
			this.last_date.Name = "last_date";
			this.last_date.ReadOnly = true;
			this.last_date.Size = new System.Drawing.Size(180, 20);
			this.last_date.TabIndex = 1;
			this.label3.Location = new System.Drawing.Point(4, 66);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(113, 14);
			this.label3.Text = "Last km";
			this.last_km.Location = new System.Drawing.Point(121, 64);
			this.last_km.Name = "last_km";
			this.last_km.ReadOnly = true;
			this.last_km.Size = new System.Drawing.Size(180, 20);
			this.last_km.TabIndex = 2;
			this.label4.Location = new System.Drawing.Point(4, 92);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(113, 14);
			this.label4.Text = "GPS km";
			this.kmgps.Location = new System.Drawing.Point(121, 90);
			this.kmgps.Name = "kmgps";
			this.kmgps.ReadOnly = true;
			this.kmgps.Size = new System.Drawing.Size(180, 20);
			this.kmgps.TabIndex = 3;
			this.label5.Location = new System.Drawing.Point(4, 118);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(113, 14);
			this.label5.Text = "Moment";
			this.moment.CustomFormat = "yyyy-MM-dd HH:mm:ss";
			this.moment.Format = DateTimePickerFormat.Custom;
			this.moment.Location = new System.Drawing.Point(121, 116);
			this.moment.Name = "moment";
			this.moment.Size = new System.Drawing.Size(180, 20);
			this.moment.TabIndex = 4;
			this.label6.Location = new System.Drawing.Point(4, 144);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(113, 14);
			this.label6.Text = "Km";
			this.km.DecimalPlaces = 3;
			this.km.Location = new System.Drawing.Point(121, 142);
			this.km.Maximum = new decimal(100000000);
			this.km.Name = "km";
			this.km.Size = new System.Drawing.Size(180, 20);
			this.km.TabIndex = 5;
			this.km.TextAlign = HorizontalAlignment.Right;
			this.SaveButton.Location = new System.Drawing.Point(54, 172);
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.Size = new System.Drawing.Size(97, 23);
			this.SaveButton.TabIndex = 6;
			this.SaveButton.Text = "Save";
			this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
			this.xpButton2.Location = new System.Drawing.Point(164, 172);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(97, 23);
			this.xpButton2.TabIndex = 7;
			this.xpButton2.Text = "Exit";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(310, 201);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.car);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.last_date);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.last_km);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.kmgps);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.moment);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.km);
			this.Controls.Add(this.SaveButton);
			this.Controls.Add(this.xpButton2);
			this.Name = "kilometraj";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Kilometraj";
			((System.ComponentModel.ISupportInitialize)(this.km)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void SaveButton_Click(object sender, EventArgs e)
		{
			string raspuns;
			try
			{
				WebClient wb = new WebClient();
				// moment is sent as 14 digits in the yyyyMMddHHmmss form, and km uses
				// decimal.ToString in the current culture.
				wb.DownloadFile("http://203.0.113.10/demo/kilometraj.php?car=" + car.Text + "&moment=" + moment.Value.ToString("yyyyMMddHHmmss") + "&km=" + km.Value.ToString(), Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "kmtraj.txt");
				parinte.container.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "kmtraj.txt", RichTextBoxStreamType.PlainText);
				raspuns = parinte.container.Text;
			}
			catch (Exception ex)
			{
				// A failed download or load ends here and leaves the form open, so Save can be
				// pressed again.
				MessageBox.Show("Server or address unavailable\n  Eroare:\r\n\r\n" + ex.Message);
				return;
			}
			// Only the exact html/body tags are removed, so any added whitespace or newline makes
			// the reply differ from OK and it is shown as an error.
			raspuns = raspuns.Replace("<html><body>", "").Replace("</body></html>", "");
			if (raspuns != "OK")
			{
				MessageBox.Show(raspuns);
				return;
			}
			MessageBox.Show("Update success!");
			this.Close();
		}

		private void xpButton2_Click(object sender, EventArgs e)
		{
			base.Close();
		}
	}
}
