/*
 * Sends a new subgroup name and its details, for the group selected in EditGroup, to
 * update_g_sg.php on the chosen server, and checks the reply as AddGrupuri does: the page is saved
 * to temp/updates.txt, loaded into EditGroup's container and compared with the exact OK page. Any
 * other reply is shown without its html wrapper, and the window stays open so the entry can be
 * corrected.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Joaqs.UI;

namespace SELNODEX
{
	/// <summary>
	/// Adds a subgroup, with its details, to the group selected in EditGroup (update_g_sg.php,
	/// tip=addsg), then reloads the lists of EditGroup.
	/// </summary>
	public class AddSubgrupuri : Form
	{
		private XpButton SaveButton;
		private XpButton xpButton2;
		private Label label1;
		private Label label2;
		private XpTextBox SubgrupText;
		private XpTextBox Descriere;
		private EditGroup parinte;
		private System.ComponentModel.Container components = null;

		public AddSubgrupuri(EditGroup parinte)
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
			this.SubgrupText = new XpTextBox();
			this.Descriere = new XpTextBox();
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
			this.SubgrupText.BackColor = System.Drawing.Color.PapayaWhip;
			this.SubgrupText.Location = new System.Drawing.Point(121, 12);
			this.SubgrupText.Name = "SubgrupText";
			this.SubgrupText.Size = new System.Drawing.Size(230, 20);
			this.SubgrupText.TabIndex = 2;
			this.Descriere.BackColor = System.Drawing.Color.PapayaWhip;
			this.Descriere.Location = new System.Drawing.Point(121, 44);
			this.Descriere.Name = "Descriere";
			this.Descriere.Size = new System.Drawing.Size(230, 20);
			this.Descriere.TabIndex = 3;
			this.label1.Location = new System.Drawing.Point(4, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(113, 14);
			this.label1.TabIndex = 4;
			this.label1.Text = "Subgroup";
			this.label2.Location = new System.Drawing.Point(4, 46);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(111, 14);
			this.label2.TabIndex = 5;
			this.label2.Text = "Details";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(353, 115);
			this.Controls.Add(this.SubgrupText);
			this.Controls.Add(this.Descriere);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.SaveButton);
			this.Controls.Add(this.xpButton2);
			this.Name = "AddSubgrupuri";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Add Subgroups";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void SaveButton_Click(object sender, EventArgs e)
		{
			// Both fields must pass EditGroup's character check; the || stops at the first
			// failure, so the details are not checked when the name fails.
			if (!parinte.VerificareCaractere(SubgrupText.Text, 1) || !parinte.VerificareCaractere(Descriere.Text, 1))
			{
				return;
			}
			// A subgroup always stays in at least one group, so it is made inside the selected one.
			if (parinte.lst_grupuri.SelectedItems.Count < 1)
			{
				MessageBox.Show("You have no selected group to add the subgroup in!!!");
				return;
			}
			// idg is column 0 of the first selected group row; the server entry is picked from the
			// tab-separated servere by the server list's index, so both must keep the same order.
			string url = "http://" + parinte.servere.Split('\t')[parinte.server.SelectedIndex] + "/gps/update_g_sg.php?usss=" + Uri.EscapeDataString(parinte.user.Text) + "&tip=addsg&idg=" +
				Uri.EscapeDataString(parinte.lst_grupuri.SelectedItems[0].SubItems[0].Text) + "&subgrup=" + Uri.EscapeDataString(SubgrupText.Text) + "&descriere=" + Uri.EscapeDataString(Descriere.Text) + "&ident=" + Uri.EscapeDataString(parinte.getident());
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
