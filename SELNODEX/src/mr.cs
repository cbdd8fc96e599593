/*
 * Collects an incident report in a fixed-layout form whose read-only text boxes act as captions.
 * The constructor builds the controls, then setlanguage(0, ...) reads files under config and
 * drives ProcessControls, which walks the control tree and, through SetToolStripItems, any menus,
 * replacing caption text that exactly matches a source string. limbaj and index_limbaj carry the
 * chosen language between those steps. When OK is pressed with an alarm type chosen, the handler
 * joins the inputs into one delimited string on the parent Actiuni object, formatting dates
 * through that object's own parent, and closes the form.
 */
#undef DEBUG


using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.Sockets;
using System.IO;
using System.Security.Cryptography;
using Joaqs.UI;

namespace SELNODEX
{
	/// <summary>
	/// Incident report dialog. OK stores the report in parinte.motiv_rezolvare and closes. Cancel
	/// closes without writing anything.
	/// </summary>
	public class MR : System.Windows.Forms.Form
	{
		/// <summary>
		/// Every xpTextBox field with a number in its name is made ReadOnly in InitializeComponent
		/// and serves as a caption; its designer Text is the Romanian source string that
		/// setlanguage looks up in column 3 of meniu.txt.
		/// </summary>
		internal Joaqs.UI.XpTextBox xpTextBox1;
		/// <summary>
		/// Read-only, like intocmitde_user, and never filled in this class; both are internal, so
		/// other code can set their Text before the form is shown, and the OK handler copies
		/// whatever they hold.
		/// </summary>
		internal Joaqs.UI.XpTextBox nume;
		internal Joaqs.UI.XpButton xpButton1;
		internal Joaqs.UI.XpButton xpButton2;
		internal Joaqs.UI.XpTextBox xpTextBox3;
		/// <summary>
		/// Unlike the other three combo boxes, no DropDownList style is set here, yet the OK
		/// handler accepts the form only when SelectedIndex is 0 or more; the report then takes
		/// motiv.Text, not the index.
		/// </summary>
		internal Joaqs.UI.XpComboBox motiv;
		internal Joaqs.UI.XpTextBox xpTextBox4;
		/// <summary>
		/// Its Text is the last report field and may hold line breaks, which are concatenated into
		/// the stored string as they are.
		/// </summary>
		internal System.Windows.Forms.RichTextBox detalii_motiv;
		internal Joaqs.UI.XpTextBox xpTextBox5;
		internal Joaqs.UI.XpTextBox xpTextBox6;
		internal Joaqs.UI.XpTextBox xpTextBox9;
		internal Joaqs.UI.XpTextBox xpTextBox10;
		internal Joaqs.UI.XpTextBox xpTextBox11;
		internal Joaqs.UI.XpTextBox xpTextBox12;
		internal Joaqs.UI.XpTextBox xpTextBox13;
		internal Joaqs.UI.XpTextBox xpTextBox15;
		internal Joaqs.UI.XpTextBox xpTextBox18;
		internal Joaqs.UI.XpTextBox xpTextBox20;
		internal Joaqs.UI.XpTextBox xpTextBox22;
		internal Joaqs.UI.XpTextBox xpTextBox19;
		internal Joaqs.UI.XpTextBox xpTextBox21;
		internal Joaqs.UI.XpTextBox xpTextBox23;
		internal Joaqs.UI.XpTextBox txt_asset;
		internal Joaqs.UI.XpTextBox txt_field;
		internal Joaqs.UI.XpTextBox nr_ev;
		/// <summary>
		/// arrived_date and allocate_date are disabled, so the user cannot change them here;
		/// whatever Value the picker holds is still written to the report.
		/// </summary>
		internal Joaqs.UI.XpDateTimePicker arrived_date;
		internal Joaqs.UI.XpDateTimePicker allocate_date;
		/// <summary>
		/// The only one of the three full date and time pickers that the user can edit.
		/// </summary>
		internal Joaqs.UI.XpDateTimePicker visited_date;
		internal Joaqs.UI.XpTextBox intocmitde_user;
		/// <summary>
		/// persoane_if, politia_an and beneficiar_an use DropDownList, so their Text is one of
		/// their two items, or empty when nothing is chosen.
		/// </summary>
		internal Joaqs.UI.XpComboBox persoane_if;
		internal Joaqs.UI.XpComboBox politia_an;
		/// <summary>
		/// politia_cand and beneficiar_cand display only HH:mm:ss, but the report stores their full
		/// Value, so the date part is whatever the picker started with.
		/// </summary>
		internal Joaqs.UI.XpDateTimePicker politia_cand;
		internal Joaqs.UI.XpTextBox politia_formatiune;
		internal Joaqs.UI.XpTextBox politia_lucrator;
		internal Joaqs.UI.XpTextBox beneficiar_nume;
		internal Joaqs.UI.XpDateTimePicker beneficiar_cand;
		internal Joaqs.UI.XpComboBox beneficiar_an;
		internal Joaqs.UI.XpTextBox xpTextBox2;
		/// <summary>
		/// Editable, unlike intocmitde_user beside it; both go into the report, user before
		/// operator.
		/// </summary>
		internal Joaqs.UI.XpTextBox intocmitde_operator;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Language name read from the Limbaj: line of setari_curente.txt; stays "romana" when that
        /// file or line is missing or too short.
        /// </summary>
        internal String limbaj = "romana";
        /// <summary>
        /// Offset into meniu.txt columns: translations sit at column index_limbaj + 3. It stays 0
        /// when the language is romana or is not listed in limbaje.txt, which disables translation.
        /// </summary>
        internal int index_limbaj = 0;
		
		internal Actiuni parinte = null;

		/// <summary>
		/// parinte must not be null. The OK handler writes the report into it and uses its own
		/// parent to format dates.
		/// </summary>
		public MR(Actiuni parinte)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Runs before parinte is set, so label translation must not rely on the parent.
            setlanguage(0, "", "");
			this.parinte = parinte;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base Form disposal also disposes the child controls added to Controls in
			// InitializeComponent.
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.xpTextBox1 = new Joaqs.UI.XpTextBox();
			this.nume = new Joaqs.UI.XpTextBox();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.xpTextBox3 = new Joaqs.UI.XpTextBox();
			this.motiv = new Joaqs.UI.XpComboBox();
			this.xpTextBox4 = new Joaqs.UI.XpTextBox();
			this.detalii_motiv = new System.Windows.Forms.RichTextBox();
			this.txt_asset = new Joaqs.UI.XpTextBox();
			this.xpTextBox5 = new Joaqs.UI.XpTextBox();
			this.xpTextBox6 = new Joaqs.UI.XpTextBox();
			this.txt_field = new Joaqs.UI.XpTextBox();
			this.intocmitde_user = new Joaqs.UI.XpTextBox();
			this.xpTextBox9 = new Joaqs.UI.XpTextBox();
			this.xpTextBox10 = new Joaqs.UI.XpTextBox();
			this.xpTextBox11 = new Joaqs.UI.XpTextBox();
			this.xpTextBox12 = new Joaqs.UI.XpTextBox();
			this.xpTextBox13 = new Joaqs.UI.XpTextBox();
			this.nr_ev = new Joaqs.UI.XpTextBox();
			this.arrived_date = new Joaqs.UI.XpDateTimePicker();
			this.allocate_date = new Joaqs.UI.XpDateTimePicker();
			this.visited_date = new Joaqs.UI.XpDateTimePicker();
			this.xpTextBox15 = new Joaqs.UI.XpTextBox();
			this.xpTextBox18 = new Joaqs.UI.XpTextBox();
			this.xpTextBox20 = new Joaqs.UI.XpTextBox();
			this.xpTextBox22 = new Joaqs.UI.XpTextBox();
			this.persoane_if = new Joaqs.UI.XpComboBox();
			this.politia_an = new Joaqs.UI.XpComboBox();
			this.politia_cand = new Joaqs.UI.XpDateTimePicker();
			this.politia_formatiune = new Joaqs.UI.XpTextBox();
			this.politia_lucrator = new Joaqs.UI.XpTextBox();
			this.beneficiar_nume = new Joaqs.UI.XpTextBox();
			this.beneficiar_cand = new Joaqs.UI.XpDateTimePicker();
			this.beneficiar_an = new Joaqs.UI.XpComboBox();
			this.xpTextBox19 = new Joaqs.UI.XpTextBox();
			this.xpTextBox21 = new Joaqs.UI.XpTextBox();
			this.xpTextBox23 = new Joaqs.UI.XpTextBox();
			this.xpTextBox2 = new Joaqs.UI.XpTextBox();
			this.intocmitde_operator = new Joaqs.UI.XpTextBox();
			this.SuspendLayout();
			// 
			// xpTextBox1
			// 
			this.xpTextBox1.Location = new System.Drawing.Point(4, 104);
			this.xpTextBox1.Name = "xpTextBox1";
			this.xpTextBox1.ReadOnly = true;
			this.xpTextBox1.Size = new System.Drawing.Size(170, 20);
			this.xpTextBox1.TabIndex = 0;
			this.xpTextBox1.Text = "Intocmit de";
			// 
			// nume
			// 
			this.nume.Location = new System.Drawing.Point(175, 80);
			this.nume.Name = "nume";
			this.nume.ReadOnly = true;
			this.nume.Size = new System.Drawing.Size(300, 20);
			this.nume.TabIndex = 0;
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(391, 544);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(85, 24);
			this.xpButton1.TabIndex = 1;
			this.xpButton1.Text = "Cancel";
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// xpButton2
			// 
			this.xpButton2.Location = new System.Drawing.Point(201, 544);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(85, 24);
			this.xpButton2.TabIndex = 1;
			this.xpButton2.Text = "OK";
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// xpTextBox3
			// 
			this.xpTextBox3.Location = new System.Drawing.Point(4, 344);
			this.xpTextBox3.Name = "xpTextBox3";
			this.xpTextBox3.ReadOnly = true;
			this.xpTextBox3.Size = new System.Drawing.Size(170, 20);
			this.xpTextBox3.TabIndex = 0;
			this.xpTextBox3.Text = "Alarma";
			// 
			// motiv
			// 
			this.motiv.Items.AddRange(new object[] {
            "REALA",
            "FALSA"});
			this.motiv.Location = new System.Drawing.Point(175, 344);
			this.motiv.Name = "motiv";
			this.motiv.Size = new System.Drawing.Size(104, 21);
			this.motiv.TabIndex = 2;
			// 
			// xpTextBox4
			// 
			this.xpTextBox4.Location = new System.Drawing.Point(4, 368);
			this.xpTextBox4.Name = "xpTextBox4";
			this.xpTextBox4.ReadOnly = true;
			this.xpTextBox4.Size = new System.Drawing.Size(170, 20);
			this.xpTextBox4.TabIndex = 0;
			this.xpTextBox4.Text = "Descriere situatie constatata";
			// 
			// detalii_motiv
			// 
			this.detalii_motiv.Location = new System.Drawing.Point(4, 392);
			this.detalii_motiv.Name = "detalii_motiv";
			this.detalii_motiv.Size = new System.Drawing.Size(472, 104);
			this.detalii_motiv.TabIndex = 3;
			this.detalii_motiv.Text = "";
			// 
			// txt_asset
			// 
			this.txt_asset.Location = new System.Drawing.Point(175, 32);
			this.txt_asset.Name = "txt_asset";
			this.txt_asset.Size = new System.Drawing.Size(300, 20);
			this.txt_asset.TabIndex = 0;
			// 
			// xpTextBox5
			// 
			this.xpTextBox5.Location = new System.Drawing.Point(4, 32);
			this.xpTextBox5.Name = "xpTextBox5";
			this.xpTextBox5.ReadOnly = true;
			this.xpTextBox5.Size = new System.Drawing.Size(170, 20);
			this.xpTextBox5.TabIndex = 0;
			this.xpTextBox5.Text = "Asset";
			// 
			// xpTextBox6
			// 
			this.xpTextBox6.Location = new System.Drawing.Point(4, 56);
			this.xpTextBox6.Name = "xpTextBox6";
			this.xpTextBox6.ReadOnly = true;
			this.xpTextBox6.Size = new System.Drawing.Size(170, 20);
			this.xpTextBox6.TabIndex = 0;
			this.xpTextBox6.Text = "Field";
			// 
			// txt_field
			// 
			this.txt_field.Location = new System.Drawing.Point(175, 56);
			this.txt_field.Name = "txt_field";
			this.txt_field.Size = new System.Drawing.Size(300, 20);
			this.txt_field.TabIndex = 0;
			// 
			// intocmitde_user
			// 
			this.intocmitde_user.Location = new System.Drawing.Point(175, 104);
			this.intocmitde_user.Name = "intocmitde_user";
			this.intocmitde_user.ReadOnly = true;
			this.intocmitde_user.Size = new System.Drawing.Size(86, 20);
			this.intocmitde_user.TabIndex = 0;
			// 
			// xpTextBox9
			// 
			this.xpTextBox9.Location = new System.Drawing.Point(4, 80);
			this.xpTextBox9.Name = "xpTextBox9";
			this.xpTextBox9.ReadOnly = true;
			this.xpTextBox9.Size = new System.Drawing.Size(170, 20);
			this.xpTextBox9.TabIndex = 0;
			this.xpTextBox9.Text = "Nume locatie monitorizata";
			// 
			// xpTextBox10
			// 
			this.xpTextBox10.Location = new System.Drawing.Point(4, 128);
			this.xpTextBox10.Name = "xpTextBox10";
			this.xpTextBox10.ReadOnly = true;
			this.xpTextBox10.Size = new System.Drawing.Size(170, 20);
			this.xpTextBox10.TabIndex = 0;
			this.xpTextBox10.Text = "Moment receptie semnal";
			// 
			// xpTextBox11
			// 
			this.xpTextBox11.Location = new System.Drawing.Point(4, 152);
			this.xpTextBox11.Name = "xpTextBox11";
			this.xpTextBox11.ReadOnly = true;
			this.xpTextBox11.Size = new System.Drawing.Size(170, 20);
			this.xpTextBox11.TabIndex = 0;
			this.xpTextBox11.Text = "Moment anuntare echipaj";
			// 
			// xpTextBox12
			// 
			this.xpTextBox12.Location = new System.Drawing.Point(4, 176);
			this.xpTextBox12.Name = "xpTextBox12";
			this.xpTextBox12.ReadOnly = true;
			this.xpTextBox12.Size = new System.Drawing.Size(170, 20);
			this.xpTextBox12.TabIndex = 0;
			this.xpTextBox12.Text = "Moment ajungere locatie";
			// 
			// xpTextBox13
			// 
			this.xpTextBox13.Location = new System.Drawing.Point(4, 8);
			this.xpTextBox13.Name = "xpTextBox13";
			this.xpTextBox13.ReadOnly = true;
			this.xpTextBox13.Size = new System.Drawing.Size(170, 20);
			this.xpTextBox13.TabIndex = 0;
			this.xpTextBox13.Text = "Numar eveniment";
			// 
			// nr_ev
			// 
			this.nr_ev.Location = new System.Drawing.Point(175, 8);
			this.nr_ev.Name = "nr_ev";
			this.nr_ev.Size = new System.Drawing.Size(300, 20);
			this.nr_ev.TabIndex = 0;
			// 
			// arrived_date
			// 
			this.arrived_date.CustomFormat = "dd-MMMM-yyyy,  HH:mm:ss";
			this.arrived_date.Enabled = false;
			this.arrived_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.arrived_date.Location = new System.Drawing.Point(175, 128);
			this.arrived_date.Name = "arrived_date";
			this.arrived_date.Size = new System.Drawing.Size(178, 20);
			this.arrived_date.TabIndex = 4;
			// 
			// allocate_date
			// 
			this.allocate_date.CustomFormat = "dd-MMMM-yyyy,  HH:mm:ss";
			this.allocate_date.Enabled = false;
			this.allocate_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.allocate_date.Location = new System.Drawing.Point(175, 152);
			this.allocate_date.Name = "allocate_date";
			this.allocate_date.Size = new System.Drawing.Size(178, 20);
			this.allocate_date.TabIndex = 4;
			// 
			// visited_date
			// 
			this.visited_date.CustomFormat = "dd-MMMM-yyyy,  HH:mm:ss";
			this.visited_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.visited_date.Location = new System.Drawing.Point(175, 176);
			this.visited_date.Name = "visited_date";
			this.visited_date.Size = new System.Drawing.Size(178, 20);
			this.visited_date.TabIndex = 4;
			// 
			// xpTextBox15
			// 
			this.xpTextBox15.Location = new System.Drawing.Point(4, 224);
			this.xpTextBox15.Name = "xpTextBox15";
			this.xpTextBox15.ReadOnly = true;
			this.xpTextBox15.Size = new System.Drawing.Size(170, 20);
			this.xpTextBox15.TabIndex = 0;
			this.xpTextBox15.Text = "Politia/jandarmeria";
			// 
			// xpTextBox18
			// 
			this.xpTextBox18.Location = new System.Drawing.Point(4, 200);
			this.xpTextBox18.Name = "xpTextBox18";
			this.xpTextBox18.ReadOnly = true;
			this.xpTextBox18.Size = new System.Drawing.Size(170, 20);
			this.xpTextBox18.TabIndex = 0;
			this.xpTextBox18.Text = "Pers. identificate/retinute*";
			// 
			// xpTextBox20
			// 
			this.xpTextBox20.Location = new System.Drawing.Point(4, 248);
			this.xpTextBox20.Name = "xpTextBox20";
			this.xpTextBox20.ReadOnly = true;
			this.xpTextBox20.Size = new System.Drawing.Size(170, 20);
			this.xpTextBox20.TabIndex = 0;
			this.xpTextBox20.Text = "Denumire formatiune";
			// 
			// xpTextBox22
			// 
			this.xpTextBox22.Location = new System.Drawing.Point(4, 272);
			this.xpTextBox22.Name = "xpTextBox22";
			this.xpTextBox22.ReadOnly = true;
			this.xpTextBox22.Size = new System.Drawing.Size(170, 20);
			this.xpTextBox22.TabIndex = 0;
			this.xpTextBox22.Text = "Nume/prenume lucrator";
			// 
			// persoane_if
			// 
			this.persoane_if.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.persoane_if.Items.AddRange(new object[] {
            "DA",
            "NU"});
			this.persoane_if.Location = new System.Drawing.Point(175, 200);
			this.persoane_if.Name = "persoane_if";
			this.persoane_if.Size = new System.Drawing.Size(52, 21);
			this.persoane_if.TabIndex = 2;
			// 
			// politia_an
			// 
			this.politia_an.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.politia_an.Items.AddRange(new object[] {
            "ANUNTATA",
            "NEANUNTATA"});
			this.politia_an.Location = new System.Drawing.Point(175, 224);
			this.politia_an.Name = "politia_an";
			this.politia_an.Size = new System.Drawing.Size(104, 21);
			this.politia_an.TabIndex = 2;
			// 
			// politia_cand
			// 
			this.politia_cand.CustomFormat = "HH:mm:ss";
			this.politia_cand.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.politia_cand.Location = new System.Drawing.Point(283, 224);
			this.politia_cand.Name = "politia_cand";
			this.politia_cand.Size = new System.Drawing.Size(80, 20);
			this.politia_cand.TabIndex = 5;
			// 
			// politia_formatiune
			// 
			this.politia_formatiune.Location = new System.Drawing.Point(175, 248);
			this.politia_formatiune.Name = "politia_formatiune";
			this.politia_formatiune.Size = new System.Drawing.Size(300, 20);
			this.politia_formatiune.TabIndex = 0;
			// 
			// politia_lucrator
			// 
			this.politia_lucrator.Location = new System.Drawing.Point(175, 272);
			this.politia_lucrator.Name = "politia_lucrator";
			this.politia_lucrator.Size = new System.Drawing.Size(300, 20);
			this.politia_lucrator.TabIndex = 0;
			// 
			// beneficiar_nume
			// 
			this.beneficiar_nume.Location = new System.Drawing.Point(175, 320);
			this.beneficiar_nume.Name = "beneficiar_nume";
			this.beneficiar_nume.Size = new System.Drawing.Size(300, 20);
			this.beneficiar_nume.TabIndex = 0;
			// 
			// beneficiar_cand
			// 
			this.beneficiar_cand.CustomFormat = "HH:mm:ss";
			this.beneficiar_cand.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.beneficiar_cand.Location = new System.Drawing.Point(283, 296);
			this.beneficiar_cand.Name = "beneficiar_cand";
			this.beneficiar_cand.Size = new System.Drawing.Size(80, 20);
			this.beneficiar_cand.TabIndex = 5;
			// 
			// beneficiar_an
			// 
			this.beneficiar_an.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.beneficiar_an.Items.AddRange(new object[] {
            "ANUNTAT",
            "NEANUNTAT"});
			this.beneficiar_an.Location = new System.Drawing.Point(175, 296);
			this.beneficiar_an.Name = "beneficiar_an";
			this.beneficiar_an.Size = new System.Drawing.Size(104, 21);
			this.beneficiar_an.TabIndex = 2;
			// 
			// xpTextBox19
			// 
			this.xpTextBox19.Location = new System.Drawing.Point(4, 320);
			this.xpTextBox19.Name = "xpTextBox19";
			this.xpTextBox19.ReadOnly = true;
			this.xpTextBox19.Size = new System.Drawing.Size(170, 20);
			this.xpTextBox19.TabIndex = 0;
			this.xpTextBox19.Text = "Nume/prenume beneficiar";
			// 
			// xpTextBox21
			// 
			this.xpTextBox21.Location = new System.Drawing.Point(4, 296);
			this.xpTextBox21.Name = "xpTextBox21";
			this.xpTextBox21.ReadOnly = true;
			this.xpTextBox21.Size = new System.Drawing.Size(170, 20);
			this.xpTextBox21.TabIndex = 0;
			this.xpTextBox21.Text = "Beneficiar";
			// 
			// xpTextBox23
			// 
			this.xpTextBox23.Location = new System.Drawing.Point(6, 496);
			this.xpTextBox23.Multiline = true;
			this.xpTextBox23.Name = "xpTextBox23";
			this.xpTextBox23.ReadOnly = true;
			this.xpTextBox23.Size = new System.Drawing.Size(470, 48);
			this.xpTextBox23.TabIndex = 0;
			this.xpTextBox23.Text = "* Daca se completeaza cu \"DA\" la persoane identificate/retinute se vor trece neapa" +
                "rat datele de identificare (nume,prenume,varsta,domiciliu) la descrierea situat" +
                "iei constatate";
			// 
			// xpTextBox2
			// 
			this.xpTextBox2.Location = new System.Drawing.Point(263, 104);
			this.xpTextBox2.Name = "xpTextBox2";
			this.xpTextBox2.ReadOnly = true;
			this.xpTextBox2.Size = new System.Drawing.Size(78, 20);
			this.xpTextBox2.TabIndex = 0;
			this.xpTextBox2.Text = "Operator";
			// 
			// intocmitde_operator
			// 
			this.intocmitde_operator.Location = new System.Drawing.Point(343, 104);
			this.intocmitde_operator.Name = "intocmitde_operator";
			this.intocmitde_operator.Size = new System.Drawing.Size(132, 20);
			this.intocmitde_operator.TabIndex = 0;
			// 
			// MR
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(477, 567);
			this.Controls.Add(this.politia_cand);
			this.Controls.Add(this.arrived_date);
			this.Controls.Add(this.detalii_motiv);
			this.Controls.Add(this.motiv);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.xpTextBox1);
			this.Controls.Add(this.nume);
			this.Controls.Add(this.xpButton2);
			this.Controls.Add(this.xpTextBox3);
			this.Controls.Add(this.xpTextBox4);
			this.Controls.Add(this.txt_asset);
			this.Controls.Add(this.xpTextBox5);
			this.Controls.Add(this.xpTextBox6);
			this.Controls.Add(this.txt_field);
			this.Controls.Add(this.intocmitde_user);
			this.Controls.Add(this.xpTextBox9);
			this.Controls.Add(this.xpTextBox10);
			this.Controls.Add(this.xpTextBox11);
			this.Controls.Add(this.xpTextBox12);
			this.Controls.Add(this.xpTextBox13);
			this.Controls.Add(this.nr_ev);
			this.Controls.Add(this.allocate_date);
			this.Controls.Add(this.visited_date);
			this.Controls.Add(this.xpTextBox15);
			this.Controls.Add(this.xpTextBox18);
			this.Controls.Add(this.xpTextBox20);
			this.Controls.Add(this.xpTextBox22);
			this.Controls.Add(this.persoane_if);
			this.Controls.Add(this.politia_an);
			this.Controls.Add(this.politia_formatiune);
			this.Controls.Add(this.politia_lucrator);
			this.Controls.Add(this.beneficiar_nume);
			this.Controls.Add(this.beneficiar_cand);
			this.Controls.Add(this.beneficiar_an);
			this.Controls.Add(this.xpTextBox19);
			this.Controls.Add(this.xpTextBox21);
			this.Controls.Add(this.xpTextBox23);
			this.Controls.Add(this.xpTextBox2);
			this.Controls.Add(this.intocmitde_operator);
			this.Name = "MR";
			this.Text = "MR";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		/// <summary>
		/// Neither button sets DialogResult, so the caller can tell Cancel from OK only by whether
		/// motiv_rezolvare changed while the form was open.
		/// </summary>
		private void xpButton1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
        /// <summary>
        /// Replaces text that exactly equals oldt with newt on this control and on every
        /// descendant, including menu items and list view column headers. Matching is exact and
        /// case-sensitive, so labels already translated or edited by hand are skipped.
        /// </summary>
        public void ProcessControls(Control ctrl, string oldt, string newt)
        {
            // The root is checked too, so the form's own caption can be translated when it equals
            // oldt.
            if (ctrl.Text == oldt)
                ctrl.Text = newt;

            // Only direct children are visited here; the recursive call at the end of the loop
            // reaches deeper levels.
            foreach (Control childCtrl in ctrl.Controls)
            {
                if (childCtrl.Text == oldt)
                    childCtrl.Text = newt;
                // The type name test also catches classes derived from MenuStrip, whose full names
                // contain "menustrip". The cast is valid for them as well.
                if (childCtrl.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
                {
                    // Menu items are not controls and do not appear in Controls, so their text is
                    // replaced through this separate walk.
                    SetToolStripItems(((MenuStrip)childCtrl).Items, oldt, newt);
                }

                if (childCtrl.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                {
                    // Column headers are not child controls either, so each header of a ListView
                    // is compared and replaced here.
                    foreach (ColumnHeader aHeader in ((ListView)childCtrl).Columns)
                    {
                        if (aHeader.Text == oldt)
                            aHeader.Text = newt;
                    }
                }
                
                // Each child's own Text is checked again here on recursion. This is harmless
                // because once replaced it no longer equals oldt, unless oldt and newt are equal.
                ProcessControls(childCtrl, oldt, newt); // recursive call
            }
        }

        /// <summary>
        /// Walks nested submenus of any depth. Items that are not ToolStripMenuItem, such as
        /// separators, are skipped. An error shows a message box instead of stopping the rest of
        /// the translation.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
        {
            // Each nested call has its own try, so an error in a submenu ends only that submenu's
            // loop; the caller's loop goes on with its next item.
            try
            {
                foreach (object oItem in dropDownItems)
                {
                    ToolStripMenuItem anItem = oItem as ToolStripMenuItem;
                    if (anItem != null)
                    {
                        if (anItem.Text == oldt)
                            anItem.Text = newt;

                        if (anItem.HasDropDownItems == true)
                        {
                            SetToolStripItems(anItem.DropDownItems, oldt, newt);
                        }

                    }
                }
            }
            catch (System.Exception err)
            {
                System.Windows.Forms.MessageBox.Show(err.Message, "SetToolStripItems",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// tip 0 applies the language saved in config/setari_curente.txt to this form's labels,
        /// starting from the Romanian designer text. Any other tip switches labels from language
        /// oldL to newL. All files are read relative to the current working directory, not the
        /// executable's folder.
        /// </summary>
        internal void setlanguage(int tip, string oldL, string newL)
        {
            if (tip == 0)
            {
                // Without config/setari_curente.txt, tip 0 changes nothing and limbaj keeps its
                // value.
                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" +
                    System.IO.Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    System.IO.StreamReader sr = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() +
                        System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt");

                    String linie;

                    // Every line starting with Limbaj: is handled, so a file with two such lines
                    // runs the lookup and translation twice, the second pass starting from the
                    // labels the first one left.
                    while ((linie = sr.ReadLine()) != null)
                    {


                        // The Length > 8 check demands at least two characters after "Limbaj:". A
                        // shorter value leaves limbaj as "romana".
                        if (linie.IndexOf("Limbaj:") == 0 && linie.Length > 8)
                        {
                            // Substring(7) drops the seven characters of "Limbaj:"; for the line
                            // "Limbaj:  abc" the value becomes "abc" after trimming.
                            limbaj = linie.Substring(7).Trim().Trim('\t');
                            // For romana no further file is opened, since the designer text is
                            // already Romanian.
                            if (limbaj != "romana")
                            {
                                // If limbaje.txt is missing, index_limbaj keeps its earlier value,
                                // which is 0 when called from the constructor.
                                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() +
                                    System.IO.Path.DirectorySeparatorChar + "config" +
                                    System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
                                {
                                    System.IO.StreamReader lm = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() +
                                        System.IO.Path.DirectorySeparatorChar + "config" +
                                        System.IO.Path.DirectorySeparatorChar + "limbaje.txt");

                                    String ltmp;
                                    String[] vtmp = null;
                                    while ((ltmp = lm.ReadLine()) != null)
                                    {
                                        // Each limbaje.txt line is read as number, tab, language
                                        // name; the first line whose name equals limbaj supplies
                                        // the index and stops the scan.
                                        vtmp = ltmp.Split('\t');
                                        if (vtmp.Length > 1 && vtmp[1] == limbaj)
                                        {
                                            // Throws FormatException if the first column is not an
                                            // integer.
                                            index_limbaj = System.Int32.Parse(vtmp[0]);
                                            break;
                                        }
                                    }
                                    lm.Close();
                                }

                                // Index 0 means the language was not found in limbaje.txt, so no
                                // translation is applied and the Romanian designer labels stay.
                                if (index_limbaj > 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() +
                                    System.IO.Path.DirectorySeparatorChar + "config" +
                                    System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
                                {
                                    System.IO.StreamReader mn = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() +
                                        System.IO.Path.DirectorySeparatorChar + "config" +
                                        System.IO.Path.DirectorySeparatorChar + "meniu.txt");

                                    String linm;
                                    String[] meniu = null;
                                    while ((linm = mn.ReadLine()) != null)
                                    {
                                        // Every line is applied to the whole form in file order,
                                        // so chains are possible: if one line maps X to Y and a
                                        // later line maps Y to Z, a label reading X ends as Z.
                                        meniu = linm.Split('\t');

                                        // Column 3 of each meniu.txt line holds the Romanian label
                                        // and column index_limbaj + 3 holds the translation. With
                                        // index_limbaj = 2, "Alarma" at column 3 is replaced by
                                        // the text in column 5. A line with fewer columns is
                                        // skipped.
                                        if (meniu.Length > index_limbaj + 3)
                                            ProcessControls(this, meniu[3], meniu[index_limbaj + 3]);
                                    }
                                    mn.Close();
                                }
                            }

                        }
                    }
                    sr.Close();
                }
                    
                
            }
            else
            {
                // Any tip other than 0 lands here; if limbaje.txt is missing or the two names are
                // equal, nothing changes.
                if (oldL != newL && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" +
                    System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
                {

                    System.IO.StreamReader sr = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" +
                            System.IO.Path.DirectorySeparatorChar + "limbaje.txt");

                    String linie;
                    String[] limbaje = null;
                    // -1 marks not found; 0 is a valid index, and vechi = 0 with nou = 2 swaps
                    // column 3, the Romanian source, for column 5.
                    int vechi = -1, nou = -1;
                    while ((linie = sr.ReadLine()) != null)
                    {
                        limbaje = linie.Split('\t');
                        // When oldL and newL name the same entry, only vechi is set. The oldL !=
                        // newL check above prevents that case.
                        if (limbaje.Length > 1 && limbaje[1] == oldL)
                        {
                            // There is no break, so if a name appears on several lines the last
                            // one wins, unlike tip 0, which keeps the first.
                            vechi = System.Int32.Parse(limbaje[0]);
                        }
                        else if (limbaje.Length > 1 && limbaje[1] == newL)
                        {
                            nou = System.Int32.Parse(limbaje[0]);
                        }


                    }
                    sr.Close();

                    // Both languages must be listed in limbaje.txt, otherwise vechi or nou stays
                    // -1 and no label is touched.
                    if (vechi >= 0 && nou >= 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" +
                            System.IO.Path.DirectorySeparatorChar + "meniu.txt"))
                    {
                        System.IO.StreamReader mn = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" +
                            System.IO.Path.DirectorySeparatorChar + "meniu.txt");

                        String linm;
                        String[] meniu = null;
                        while ((linm = mn.ReadLine()) != null)
                        {
                            meniu = linm.Split('\t');

                            // Swaps labels from one translated column to another, so it only
                            // matches controls still showing the old language's text. With vechi =
                            // 1 and nou = 2, columns 4 and 5 are used.
                            if (meniu.Length > System.Math.Max(vechi, nou) + 3)
                                ProcessControls(this, meniu[vechi + 3], meniu[nou + 3]);
                        }
                        mn.Close();
                    }
                }
            }
        }

		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			// Only the alarm type is required. The other combo boxes may still be unselected, in
			// which case their Text is an empty string in the report.
			if (motiv.SelectedIndex < 0)
			{
				// The form stays open after this message so the user can pick an alarm type and
				// press OK again.
				MessageBox.Show("Nu ati selectat nici un motiv pentru rezolvare");
				return;
			}
			// Builds the report as 19 fields joined by "<>" in a fixed order: event number, asset,
			// field, location name, user, operator, signal time, dispatch time, arrival time,
			// persons identified, police notified, police time, police unit, police officer,
			// client notified, client time, client name, alarm type, description. Whatever reads
			// motiv_rezolvare splits on this order, so inserting or moving a field shifts every
			// later one. Text typed into any box that itself contains "<>" will add extra fields.
			parinte.motiv_rezolvare = nr_ev.Text + "<>" + txt_asset.Text + "<>" + txt_field.Text + "<>" + nume.Text + "<>" +
				intocmitde_user.Text + "<>" + intocmitde_operator.Text + "<>" + parinte.parinte.DateTimeToStringMySQL(arrived_date.Value) + "<>" +
				parinte.parinte.DateTimeToStringMySQL(allocate_date.Value) + "<>" + parinte.parinte.DateTimeToStringMySQL(visited_date.Value) + "<>" +
				persoane_if.Text + "<>" + politia_an.Text + "<>" + parinte.parinte.DateTimeToStringMySQL(politia_cand.Value) + "<>" + politia_formatiune.Text +
				"<>" + politia_lucrator.Text + "<>" + beneficiar_an.Text + "<>" + parinte.parinte.DateTimeToStringMySQL(beneficiar_cand.Value) + "<>" +
				beneficiar_nume.Text + "<>" + motiv.Text + "<>" + detalii_motiv.Text;
			// Closing follows the write, so motiv_rezolvare is already set by the time the form
			// closes.
			this.Close();
		}
	}
}
