/*
 * Shows nineteen read-only text boxes, each with a label beside it, in two columns of a fixed
 * layout. Code outside the form writes their Text before showing it, and the single button closes
 * the form.
 */
using System;
using System.Windows.Forms;
using Joaqs.UI;


namespace SELNODEX
{
	/// <summary>
	/// Read-only details of a car or point on the dispatch console, filled by detdisper.
	/// </summary>
	public class ViewDetCar : System.Windows.Forms.Form
	{
		/// <summary>
		/// These three labels are internal, unlike the numbered ones, so code elsewhere in the
		/// assembly can change their text.
		/// </summary>
		internal System.Windows.Forms.Label label_car;
		internal System.Windows.Forms.Label label_cod;
		internal System.Windows.Forms.Label label_tip;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		/// <summary>
		/// Internal so that outside code can fill them. Each one is ReadOnly, so the user cannot
		/// edit the values shown.
		/// </summary>
		internal InputTextBox car;
		internal InputTextBox cod;
		internal InputTextBox tipmasina;
		internal InputTextBox adresa;
		internal InputTextBox contact;
		internal InputTextBox parola;
		internal InputTextBox telefon;
		internal InputTextBox codalarma;
		internal InputTextBox echipaj;
		internal InputTextBox harta;
		internal InputTextBox older;
		internal InputTextBox viteza;
		internal InputTextBox last_inf;
		internal InputTextBox geofencing;
		internal InputTextBox arrived_at;
		internal InputTextBox alocate_at;
		internal InputTextBox allocate_to;
		internal InputTextBox allocate_from;
		internal InputTextBox distanta;
		private XpButton xpButton1;
		private System.ComponentModel.Container components = null;

		public ViewDetCar()
		{
			InitializeComponent();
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
		/// <summary>
		/// The left column sits at x=88 and the right at x=418, with rows 22 pixels apart; TabIndex
		/// runs 0 to 18 down the left column and then the right, and the Close button is 19.
		/// </summary>
		private void InitializeComponent()
		{
			this.label_car = new System.Windows.Forms.Label();
			this.car = new Joaqs.UI.InputTextBox();
			this.label_cod = new System.Windows.Forms.Label();
			this.cod = new Joaqs.UI.InputTextBox();
			this.label_tip = new System.Windows.Forms.Label();
			this.tipmasina = new Joaqs.UI.InputTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.adresa = new Joaqs.UI.InputTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.contact = new Joaqs.UI.InputTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.parola = new Joaqs.UI.InputTextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.telefon = new Joaqs.UI.InputTextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.codalarma = new Joaqs.UI.InputTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.echipaj = new Joaqs.UI.InputTextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.harta = new Joaqs.UI.InputTextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.older = new Joaqs.UI.InputTextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.viteza = new Joaqs.UI.InputTextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.last_inf = new Joaqs.UI.InputTextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.geofencing = new Joaqs.UI.InputTextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.arrived_at = new Joaqs.UI.InputTextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.alocate_at = new Joaqs.UI.InputTextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.allocate_to = new Joaqs.UI.InputTextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.allocate_from = new Joaqs.UI.InputTextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.distanta = new Joaqs.UI.InputTextBox();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.SuspendLayout();
			// 
			// label_car
			// 
			this.label_car.Location = new System.Drawing.Point(2, 7);
			this.label_car.Name = "label_car";
			this.label_car.Size = new System.Drawing.Size(84, 16);
			this.label_car.Text = "Car";
			// 
			// car
			// 
			this.car.Location = new System.Drawing.Point(88, 4);
			this.car.Name = "car";
			this.car.ReadOnly = true;
			this.car.Size = new System.Drawing.Size(232, 20);
			this.car.TabIndex = 0;
			// 
			// label_cod
			// 
			this.label_cod.Location = new System.Drawing.Point(2, 29);
			this.label_cod.Name = "label_cod";
			this.label_cod.Size = new System.Drawing.Size(84, 16);
			this.label_cod.Text = "Car code";
			// 
			// cod
			// 
			this.cod.Location = new System.Drawing.Point(88, 26);
			this.cod.Name = "cod";
			this.cod.ReadOnly = true;
			this.cod.Size = new System.Drawing.Size(232, 20);
			this.cod.TabIndex = 1;
			// 
			// label_tip
			// 
			this.label_tip.Location = new System.Drawing.Point(2, 51);
			this.label_tip.Name = "label_tip";
			this.label_tip.Size = new System.Drawing.Size(84, 16);
			this.label_tip.Text = "Car type";
			// 
			// tipmasina
			// 
			this.tipmasina.Location = new System.Drawing.Point(88, 48);
			this.tipmasina.Name = "tipmasina";
			this.tipmasina.ReadOnly = true;
			this.tipmasina.Size = new System.Drawing.Size(232, 20);
			this.tipmasina.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(2, 73);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 16);
			this.label1.Text = "Address";
			// 
			// adresa
			// 
			this.adresa.Location = new System.Drawing.Point(88, 70);
			this.adresa.Name = "adresa";
			this.adresa.ReadOnly = true;
			this.adresa.Size = new System.Drawing.Size(232, 20);
			this.adresa.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(2, 95);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(84, 16);
			this.label2.Text = "Contact";
			// 
			// contact
			// 
			this.contact.Location = new System.Drawing.Point(88, 92);
			this.contact.Name = "contact";
			this.contact.ReadOnly = true;
			this.contact.Size = new System.Drawing.Size(232, 20);
			this.contact.TabIndex = 4;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(2, 117);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(84, 16);
			this.label3.Text = "Password";
			// 
			// parola
			// 
			this.parola.Location = new System.Drawing.Point(88, 114);
			this.parola.Name = "parola";
			this.parola.ReadOnly = true;
			this.parola.Size = new System.Drawing.Size(232, 20);
			this.parola.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(2, 139);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(84, 16);
			this.label4.Text = "Phone";
			// 
			// telefon
			// 
			this.telefon.Location = new System.Drawing.Point(88, 136);
			this.telefon.Name = "telefon";
			this.telefon.ReadOnly = true;
			this.telefon.Size = new System.Drawing.Size(232, 20);
			this.telefon.TabIndex = 6;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(2, 161);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(84, 16);
			this.label5.Text = "Alarm code";
			// 
			// codalarma
			// 
			this.codalarma.Location = new System.Drawing.Point(88, 158);
			this.codalarma.Name = "codalarma";
			this.codalarma.ReadOnly = true;
			this.codalarma.Size = new System.Drawing.Size(232, 20);
			this.codalarma.TabIndex = 7;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(2, 183);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(84, 16);
			this.label6.Text = "Crew";
			// 
			// echipaj
			// 
			this.echipaj.Location = new System.Drawing.Point(88, 180);
			this.echipaj.Name = "echipaj";
			this.echipaj.ReadOnly = true;
			this.echipaj.Size = new System.Drawing.Size(232, 20);
			this.echipaj.TabIndex = 8;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(2, 205);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(84, 16);
			this.label7.Text = "Map";
			// 
			// harta
			// 
			this.harta.Location = new System.Drawing.Point(88, 202);
			this.harta.Name = "harta";
			this.harta.ReadOnly = true;
			this.harta.Size = new System.Drawing.Size(232, 20);
			this.harta.TabIndex = 9;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(332, 7);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(84, 16);
			this.label8.Text = "Last data";
			// 
			// older
			// 
			this.older.Location = new System.Drawing.Point(418, 4);
			this.older.Name = "older";
			this.older.ReadOnly = true;
			this.older.Size = new System.Drawing.Size(232, 20);
			this.older.TabIndex = 10;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(332, 29);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(84, 16);
			this.label9.Text = "Speed";
			// 
			// viteza
			// 
			this.viteza.Location = new System.Drawing.Point(418, 26);
			this.viteza.Name = "viteza";
			this.viteza.ReadOnly = true;
			this.viteza.Size = new System.Drawing.Size(232, 20);
			this.viteza.TabIndex = 11;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(332, 51);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(84, 16);
			this.label10.Text = "Last info";
			// 
			// last_inf
			// 
			this.last_inf.Location = new System.Drawing.Point(418, 48);
			this.last_inf.Name = "last_inf";
			this.last_inf.ReadOnly = true;
			this.last_inf.Size = new System.Drawing.Size(232, 20);
			this.last_inf.TabIndex = 12;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(332, 73);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(84, 16);
			this.label11.Text = "Geofencing";
			// 
			// geofencing
			// 
			this.geofencing.Location = new System.Drawing.Point(418, 70);
			this.geofencing.Name = "geofencing";
			this.geofencing.ReadOnly = true;
			this.geofencing.Size = new System.Drawing.Size(232, 20);
			this.geofencing.TabIndex = 13;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(332, 95);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(84, 16);
			this.label12.Text = "Arrived at";
			// 
			// arrived_at
			// 
			this.arrived_at.Location = new System.Drawing.Point(418, 92);
			this.arrived_at.Name = "arrived_at";
			this.arrived_at.ReadOnly = true;
			this.arrived_at.Size = new System.Drawing.Size(232, 20);
			this.arrived_at.TabIndex = 14;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(332, 117);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(84, 16);
			this.label13.Text = "Allocated at";
			// 
			// alocate_at
			// 
			this.alocate_at.Location = new System.Drawing.Point(418, 114);
			this.alocate_at.Name = "alocate_at";
			this.alocate_at.ReadOnly = true;
			this.alocate_at.Size = new System.Drawing.Size(232, 20);
			this.alocate_at.TabIndex = 15;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(332, 139);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(84, 16);
			this.label14.Text = "Allocated to";
			// 
			// allocate_to
			// 
			this.allocate_to.Location = new System.Drawing.Point(418, 136);
			this.allocate_to.Name = "allocate_to";
			this.allocate_to.ReadOnly = true;
			this.allocate_to.Size = new System.Drawing.Size(232, 20);
			this.allocate_to.TabIndex = 16;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(332, 161);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(84, 16);
			this.label15.Text = "Allocated from";
			// 
			// allocate_from
			// 
			this.allocate_from.Location = new System.Drawing.Point(418, 158);
			this.allocate_from.Name = "allocate_from";
			this.allocate_from.ReadOnly = true;
			this.allocate_from.Size = new System.Drawing.Size(232, 20);
			this.allocate_from.TabIndex = 17;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(332, 183);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(84, 16);
			this.label16.Text = "Distance";
			// 
			// distanta
			// 
			this.distanta.Location = new System.Drawing.Point(418, 180);
			this.distanta.Name = "distanta";
			this.distanta.ReadOnly = true;
			this.distanta.Size = new System.Drawing.Size(232, 20);
			this.distanta.TabIndex = 18;
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(290, 224);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(79, 24);
			this.xpButton1.TabIndex = 19;
			this.xpButton1.Text = "Close";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// ViewDetCar
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.ClientSize = new System.Drawing.Size(652, 252);
			this.Controls.Add(this.label_car);
			this.Controls.Add(this.car);
			this.Controls.Add(this.label_cod);
			this.Controls.Add(this.cod);
			this.Controls.Add(this.label_tip);
			this.Controls.Add(this.tipmasina);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.adresa);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.contact);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.parola);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.telefon);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.codalarma);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.echipaj);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.harta);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.older);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.viteza);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.last_inf);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.geofencing);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.arrived_at);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.alocate_at);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.allocate_to);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.allocate_from);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.distanta);
			this.Controls.Add(this.xpButton1);
			this.Name = "ViewDetCar";
			this.Text = "Details";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void xpButton1_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
