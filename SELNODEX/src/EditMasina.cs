/*
 * Renames the car selected in EditGroup's car list: the new number, after EditGroup's character
 * check, is sent with the car's id to update_g_sg.php on the chosen server. The reply goes through
 * temp/updates.txt into EditGroup's container, and only the exact OK page is success. On success
 * the lists are reloaded and the window closes; otherwise the server's text is shown and the
 * window stays open.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Joaqs.UI;

namespace SELNODEX
{
	/// <summary>
	/// Changes the number of the car selected in EditGroup (update_g_sg.php, tip=upm), then
	/// reloads the lists of EditGroup, whose subgroup links name the car by its number.
	/// </summary>
	public class EditMasina : Form
	{
		private XpButton SaveButton;
		private XpButton xpButton2;
		private Label label1;
		internal XpTextBox CarText;
		private EditGroup parinte;
		private System.ComponentModel.Container components = null;

		public EditMasina(EditGroup parinte)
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
			this.CarText = new XpTextBox();
			this.label1 = new Label();
			this.SuspendLayout();
			this.SaveButton.Location = new System.Drawing.Point(73, 54);
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.Size = new System.Drawing.Size(97, 23);
			this.SaveButton.TabIndex = 0;
			this.SaveButton.Text = "Save";
			this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
			this.xpButton2.Location = new System.Drawing.Point(183, 54);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(97, 23);
			this.xpButton2.TabIndex = 1;
			this.xpButton2.Text = "Exit";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			this.CarText.BackColor = System.Drawing.Color.PapayaWhip;
			this.CarText.Location = new System.Drawing.Point(121, 12);
			this.CarText.Name = "CarText";
			this.CarText.Size = new System.Drawing.Size(230, 20);
			this.CarText.TabIndex = 2;
			this.label1.Location = new System.Drawing.Point(4, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(113, 14);
			this.label1.TabIndex = 3;
			this.label1.Text = "Car";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(353, 83);
			this.Controls.Add(this.CarText);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.SaveButton);
			this.Controls.Add(this.xpButton2);
			this.Name = "EditMasina";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Edit Car";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void SaveButton_Click(object sender, EventArgs e)
		{
			if (!parinte.VerificareCaractere(CarText.Text, 1))
			{
				return;
			}
			// The id sent as idm is column 0 of the first selected row, so a selection is required
			// before the request is built.
			if (parinte.lst_masini.SelectedItems.Count < 1)
			{
				MessageBox.Show("You have no selected car!!!");
				return;
			}
			string url = "http://" + parinte.servere.Split('\t')[parinte.server.SelectedIndex] + "/gps/update_g_sg.php?usss=" + Uri.EscapeDataString(parinte.user.Text) + "&tip=upm&idm=" +
				Uri.EscapeDataString(parinte.lst_masini.SelectedItems[0].SubItems[0].Text) + "&masina=" + Uri.EscapeDataString(CarText.Text) + "&ident=" + Uri.EscapeDataString(parinte.getident());
			new WebClient().DownloadFile(url, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "updates.txt");
			parinte.container.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "updates.txt", RichTextBoxStreamType.PlainText);
			if (parinte.container.Text != "<html><body>OK</body></html>")
			{
				MessageBox.Show(parinte.container.Text.Replace("<html><body>", "").Replace("</body></html>", ""));
				return;
			}
			// Reloading is how the other lists learn the new number, since a successful reply
			// carries only OK.
			parinte.xpButton1_Click(this, EventArgs.Empty);
			this.Close();
		}

		private void xpButton2_Click(object sender, EventArgs e)
		{
			base.Close();
		}
	}
}
