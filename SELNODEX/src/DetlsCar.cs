/*
 * Edits the dispatch details of one car and writes them back through updmoncar.php. The caller
 * fills the text boxes and the server field before showing the form; the car box is read-only
 * because the car together with its server picks the row to update. Save sends the user and
 * password held by geof, its dispatch id and the joined details; when the reply has no "Eroare",
 * it copies the joined string into the matching row of geof's car list, so that list shows the new
 * values without another download.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Joaqs.UI;


namespace SELNODEX
{
	/// <summary>
	/// Shows the dispatch details of a car (code, address, contact, password, type, phone, alarm
	/// code, crew) as its server gives them; opened from geof, Save sends the edited details back to
	/// that server.
	/// </summary>
	public class DetlsCar : System.Windows.Forms.Form
	{
		internal geof parinte = null;
		/// <summary>
		/// Host of the car's server, set by the caller; it goes into the request URL and selects
		/// the row in lst_overcars.
		/// </summary>
		internal string server = "";
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		internal InputTextBox car;
		internal InputTextBox cod;
		internal InputTextBox adresa;
		internal InputTextBox contact;
		internal InputTextBox parola;
		internal InputTextBox tipmasina;
		internal InputTextBox telefon;
		internal InputTextBox codalarma;
		internal InputTextBox echipaj;
		internal XpButton save;
		private XpButton xpButton1;
		private System.ComponentModel.Container components = null;

		public DetlsCar(geof parinte)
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
			this.label1 = new System.Windows.Forms.Label();
			this.car = new Joaqs.UI.InputTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cod = new Joaqs.UI.InputTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.adresa = new Joaqs.UI.InputTextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.contact = new Joaqs.UI.InputTextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.parola = new Joaqs.UI.InputTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.tipmasina = new Joaqs.UI.InputTextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.telefon = new Joaqs.UI.InputTextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.codalarma = new Joaqs.UI.InputTextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.echipaj = new Joaqs.UI.InputTextBox();
			this.save = new Joaqs.UI.XpButton();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(2, 7);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 16);
			this.label1.Text = "Car";
			// 
			// car
			// 
			this.car.Location = new System.Drawing.Point(88, 4);
			this.car.Name = "car";
			this.car.ReadOnly = true;
			this.car.Size = new System.Drawing.Size(232, 20);
			this.car.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(2, 29);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(84, 16);
			this.label2.Text = "Code";
			// 
			// cod
			// 
			this.cod.Location = new System.Drawing.Point(88, 26);
			this.cod.Name = "cod";
			this.cod.Size = new System.Drawing.Size(232, 20);
			this.cod.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(2, 51);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(84, 16);
			this.label3.Text = "Address";
			// 
			// adresa
			// 
			this.adresa.Location = new System.Drawing.Point(88, 48);
			this.adresa.Name = "adresa";
			this.adresa.Size = new System.Drawing.Size(232, 20);
			this.adresa.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(2, 73);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(84, 16);
			this.label4.Text = "Contact";
			// 
			// contact
			// 
			this.contact.Location = new System.Drawing.Point(88, 70);
			this.contact.Name = "contact";
			this.contact.Size = new System.Drawing.Size(232, 20);
			this.contact.TabIndex = 3;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(2, 95);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(84, 16);
			this.label5.Text = "Password";
			// 
			// parola
			// 
			this.parola.Location = new System.Drawing.Point(88, 92);
			this.parola.Name = "parola";
			this.parola.Size = new System.Drawing.Size(232, 20);
			this.parola.TabIndex = 4;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(2, 117);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(84, 16);
			this.label6.Text = "Car type";
			// 
			// tipmasina
			// 
			this.tipmasina.Location = new System.Drawing.Point(88, 114);
			this.tipmasina.Name = "tipmasina";
			this.tipmasina.Size = new System.Drawing.Size(232, 20);
			this.tipmasina.TabIndex = 5;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(2, 139);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(84, 16);
			this.label7.Text = "Phone";
			// 
			// telefon
			// 
			this.telefon.Location = new System.Drawing.Point(88, 136);
			this.telefon.Name = "telefon";
			this.telefon.Size = new System.Drawing.Size(232, 20);
			this.telefon.TabIndex = 6;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(2, 161);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(84, 16);
			this.label8.Text = "Alarm code";
			// 
			// codalarma
			// 
			this.codalarma.Location = new System.Drawing.Point(88, 158);
			this.codalarma.Name = "codalarma";
			this.codalarma.Size = new System.Drawing.Size(232, 20);
			this.codalarma.TabIndex = 7;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(2, 183);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(84, 16);
			this.label9.Text = "Crew";
			// 
			// echipaj
			// 
			this.echipaj.Location = new System.Drawing.Point(88, 180);
			this.echipaj.Name = "echipaj";
			this.echipaj.Size = new System.Drawing.Size(232, 20);
			this.echipaj.TabIndex = 8;
			// 
			// save
			// 
			this.save.Location = new System.Drawing.Point(82, 202);
			this.save.Name = "save";
			this.save.Size = new System.Drawing.Size(79, 24);
			this.save.TabIndex = 9;
			this.save.Text = "Save";
			this.save.Click += new System.EventHandler(this.save_Click);
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(161, 202);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(79, 24);
			this.xpButton1.TabIndex = 10;
			this.xpButton1.Text = "Close";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// DetlsCar
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.ClientSize = new System.Drawing.Size(322, 230);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.car);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cod);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.adresa);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.contact);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.parola);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.tipmasina);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.telefon);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.codalarma);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.echipaj);
			this.Controls.Add(this.save);
			this.Controls.Add(this.xpButton1);
			this.Name = "DetlsCar";
			this.Text = "Car details";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void xpButton1_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Sends the eight details, joined by '~' as damoncar.php gives them, to updmoncar.php of the
		/// car's server; on success the row of the car in geof's list takes them too.
		/// </summary>
		private void save_Click(object sender, EventArgs e)
		{
			string detalii = cod.Text + "~" + adresa.Text + "~" + contact.Text + "~" + parola.Text + "~" + tipmasina.Text + "~" + telefon.Text + "~" + codalarma.Text + "~" + echipaj.Text;
			// upsloggeofpuncte holds the user and the password separated by a tab; with no tab the
			// password sent is empty.
			string[] upslog = parinte.upsloggeofpuncte.Split('\t');
			try
			{
				WebClient wc = new WebClient();
				wc.DownloadFile("http://" + server + "/gps/updmoncar.php?user=" + Uri.EscapeDataString(upslog[0]) + "&pass=" + Uri.EscapeDataString(upslog.Length > 1 ? upslog[1] : "") + "&idd=" + Uri.EscapeDataString(parinte.iddisp) + "&car=" + Uri.EscapeDataString(car.Text) + "&detalii=" + Uri.EscapeDataString(detalii), Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "updmoncar.txt");
				StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "updmoncar.txt");
				string rezultat = sr.ReadLine();
				sr.Close();
				// Only a first line containing "Eroare" counts as a refusal; any other first line
				// is taken as saved.
				if (rezultat.IndexOf("Eroare") >= 0)
				{
					MessageBox.Show(rezultat.Replace("<html><body>", "").Replace("</body></html>", ""));
					return;
				}
			}
			catch (Exception err)
			{
				MessageBox.Show("Server sau pagina indisponibila\r\n" + err.Message);
				return;
			}
			foreach (ListViewItem it in parinte.lst_overcars.Items)
			{
				// A car name can appear under several servers, so both column 0 and column 1 must
				// match; column 2 then takes the same '~' string that was sent.
				if (it.SubItems[0].Text == car.Text && it.SubItems[1].Text == server)
					it.SubItems[2].Text = detalii;
			}
			MessageBox.Show("Detaliile au fost salvate");
			this.Close();
		}
	}
}
