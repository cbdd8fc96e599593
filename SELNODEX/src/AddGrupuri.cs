/*
 * Collects a group name and a firm, sends them in one GET request to update_g_sg.php on the server
 * picked in EditGroup, and reads the reply through EditGroup's container box. The server address,
 * user, firm ids and ident all come from EditGroup's controls, so those must be filled before Save
 * is pressed. Only the exact OK page counts as success; then EditGroup reloads its lists and this
 * window closes. parametri is the one virtual step, so a derived form changes the operation while
 * keeping the checks, the request and the reply handling.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Joaqs.UI;

namespace SELNODEX
{
	/// <summary>
	/// Adds a group of the firm chosen in ComboFirme on the server (update_g_sg.php, tip=addg),
	/// then reloads the lists of EditGroup.
	/// </summary>
	public class AddGrupuri : Form
	{
		private XpButton SaveButton;
		private XpButton xpButton2;
		private Label label1;
		private Label label2;
		internal XpTextBox GrupText;
		internal XpComboBox ComboFirme;
		protected EditGroup parinte;
		private System.ComponentModel.Container components = null;

		public AddGrupuri(EditGroup parinte)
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
			this.GrupText = new XpTextBox();
			this.ComboFirme = new XpComboBox();
			this.label1 = new Label();
			this.label2 = new Label();
			this.SuspendLayout();
			this.SaveButton.Location = new System.Drawing.Point(73, 86);
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.Size = new System.Drawing.Size(97, 23);
			this.SaveButton.TabIndex = 0;
			this.SaveButton.Text = "Save";
			this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
			this.xpButton2.Location = new System.Drawing.Point(183, 86);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(97, 23);
			this.xpButton2.TabIndex = 1;
			this.xpButton2.Text = "Exit";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			this.GrupText.BackColor = System.Drawing.Color.PapayaWhip;
			this.GrupText.Location = new System.Drawing.Point(121, 12);
			this.GrupText.Name = "GrupText";
			this.GrupText.Size = new System.Drawing.Size(230, 20);
			this.GrupText.TabIndex = 2;
			this.ComboFirme.BackColor = System.Drawing.Color.PapayaWhip;
			this.ComboFirme.DropDownStyle = ComboBoxStyle.DropDownList;
			this.ComboFirme.Location = new System.Drawing.Point(121, 44);
			this.ComboFirme.Name = "ComboFirme";
			this.ComboFirme.Size = new System.Drawing.Size(230, 21);
			this.ComboFirme.TabIndex = 3;
			this.label1.Location = new System.Drawing.Point(4, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(113, 14);
			this.label1.TabIndex = 4;
			this.label1.Text = "Group";
			this.label2.Location = new System.Drawing.Point(4, 46);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(111, 14);
			this.label2.TabIndex = 5;
			this.label2.Text = "Firm";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(353, 115);
			this.Controls.Add(this.GrupText);
			this.Controls.Add(this.ComboFirme);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.SaveButton);
			this.Controls.Add(this.xpButton2);
			this.Name = "AddGrupuri";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Add Groups";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// The request's own parameters; EditGrupuri sends the group's id too.
		/// </summary>
		protected virtual string parametri()
		{
			// The leading '&' is needed because this text is appended straight after the usss
			// value.
			return "&tip=addg";
		}

		private void SaveButton_Click(object sender, EventArgs e)
		{
			if (!parinte.VerificareCaractere(GrupText.Text, 1))
			{
				return;
			}
			// SelectedIndex is -1 while nothing is picked; the list style lets no free text in, so
			// any other index maps to a row of EditGroup.firme.
			if (ComboFirme.SelectedIndex < 0)
			{
				MessageBox.Show("You have no selected firm!!!");
				return;
			}
			// ComboFirme lists the firms in the order of EditGroup.firme, whose column 0 is the id.
			string url = "http://" + parinte.servere.Split('\t')[parinte.server.SelectedIndex] + "/gps/update_g_sg.php?usss=" + Uri.EscapeDataString(parinte.user.Text) + parametri() +
				"&grup=" + Uri.EscapeDataString(GrupText.Text) + "&firma=" + Uri.EscapeDataString(parinte.firme.Items[ComboFirme.SelectedIndex].SubItems[0].Text) + "&ident=" + Uri.EscapeDataString(parinte.getident());
			new WebClient().DownloadFile(url, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "updates.txt");
			parinte.container.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "updates.txt", RichTextBoxStreamType.PlainText);
			if (parinte.container.Text != "<html><body>OK</body></html>")
			{
				MessageBox.Show(parinte.container.Text.Replace("<html><body>", "").Replace("</body></html>", ""));
				return;
			}
			// The reply carries no id, so the lists are loaded again from the server.
			parinte.xpButton1_Click(this, EventArgs.Empty);
			this.Close();
		}

		private void xpButton2_Click(object sender, EventArgs e)
		{
			base.Close();
		}
	}
}
