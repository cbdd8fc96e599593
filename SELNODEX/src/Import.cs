/*
 * Builds a list of stops for one vehicle, driver and day, and keeps it as a tab-separated text
 * file under the import folder, named masina~sofer~yyyy-MM-dd.txt. The ADD handler cleans and
 * checks the entry fields, then turns them into one ListView row. SAVE writes those rows out. GET
 * replaces the list from a file picked in fise, and the second ADD appends such a file to the
 * list. Every handler that changes or saves the list updates the salvat flag, and closing or
 * loading asks for confirmation while it is false. The constructor must create the controls before
 * setlanguage rewrites their texts from the config files. The date helpers turn DateTime values
 * into the strings used in file names and rows, and parse them back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Web;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using mshtml;
using System.Net.Mail;
using Joaqs.UI;




namespace SELNODEX
{
     public class Import : System.Windows.Forms.Form
            {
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
internal System.Windows.Forms.Label explicatii;
internal System.Windows.Forms.TextBox sofer;
internal System.Windows.Forms.TextBox denumire_punct;
internal System.Windows.Forms.ComboBox tip_strada;
internal System.Windows.Forms.TextBox denumire_strada;
internal System.Windows.Forms.TextBox numar_strada;
internal System.Windows.Forms.TextBox detalii_strada;
internal System.Windows.Forms.ComboBox tip_punct;
internal System.Windows.Forms.DateTimePicker dela;
internal System.Windows.Forms.DateTimePicker panala;
internal System.Windows.Forms.TextBox alte_informatii;
private Joaqs.UI.XpButton addprop;
private Joaqs.UI.XpButton xpButton1;
private Joaqs.UI.XpButton xpButton3;
private System.Windows.Forms.ColumnHeader columnHeader1;
private System.Windows.Forms.ColumnHeader columnHeader2;
private System.Windows.Forms.ColumnHeader columnHeader3;
private System.Windows.Forms.ColumnHeader columnHeader4;
private System.Windows.Forms.ColumnHeader columnHeader5;
private Joaqs.UI.XpButton xpButton4;
private Joaqs.UI.XpButton xpButton5;
internal System.Windows.Forms.ListView lista_puncte;
private Joaqs.UI.XpButton xpButton6;
/// <summary>
/// Editable combo whose Text, after trimming and '~' replacement, becomes the first part of the
/// saved file name and is required by SAVE.
/// </summary>
internal Joaqs.UI.XpComboBox masina;
/// <summary>
/// Holds saved list names without the .txt extension. SAVE adds names here. GET and append open
/// import/&lt;selected text&gt;.txt, and STAT and SENZ copy these names into their dialogs.
/// </summary>
internal Joaqs.UI.XpComboBox fise;
private Joaqs.UI.XpButton xpButton2;
internal System.Windows.Forms.DateTimePicker zi;
private System.Windows.Forms.Label label1;
private Joaqs.UI.XpButton xpButton7;
private System.Windows.Forms.Label label15;
/// <summary>
/// When checked, ADD ignores the end time typed in panala and derives it from dela plus the minutes
/// in nr_min.
/// </summary>
private Joaqs.UI.XpCheckBox durata_predefinita;
private System.Windows.Forms.NumericUpDown nr_min;
private Joaqs.UI.XpButton xpButton8;
private Joaqs.UI.XpButton xpButton9;
                
                
                
                
                
                
                
                

		
		/// <summary>
		/// "romana" is the language the control texts start in; index_limbaj 0 selects no
		/// translation column.
		/// </summary>
		internal string limbaj = "romana";
		/// <summary>
		/// Set only by the startup branch of setlanguage, from the first line of limbaje.txt whose
		/// second column equals limbaj.
		/// </summary>
		internal int index_limbaj = 0;
		
		/// <summary>
		/// Filled in the constructor before anything else runs, so DateToString can be called once
		/// the form exists.
		/// </summary>
		internal string[] luna = null;
		
		/// <summary>
		/// True when the list has no changes since the last save, or none since the form opened.
		/// </summary>
		internal bool salvat=true;
		

		
		internal geofpuncte parinte=null;

		
		
		/// <summary>
		/// Dispose releases this container only when it is not null.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// The order matters: the month table comes first, then the controls are created, the saved
		/// language is applied to their texts, and finally the parent reference is stored.
		/// </summary>
		public Import(geofpuncte parinte)
		{
		  // Month abbreviations used by DateToString, where index 0 is January.
		  luna = new string[12];
		  luna[0] = "Ian";
		  luna[1] = "Feb";
		  luna[2] = "Mar";
		  luna[3] = "Apr";
		  luna[4] = "Mai";
		  luna[5] = "Iun";
		  luna[6] = "Iul";
		  luna[7] = "Aug";
		  luna[8] = "Sep";
		  luna[9] = "Oct";
		  luna[10] = "Nov";
		  luna[11] = "Dec";
			
            // The controls must exist before setlanguage rewrites their text.
            InitializeComponent();			
			
			// With tip 0 the two language arguments are ignored, so empty strings are passed.
			setlanguage(0, "", "");

			this.parinte=parinte;
		}

        /// <summary>
        /// Standard dispose pattern: owned components are released only on an explicit dispose, and
        /// the base form always runs.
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
			base.Dispose( disposing );
		}

		

        /// <summary>
        /// Creates and places every control and wires the Click handlers of the nine command
        /// buttons. The texts set here are the ones config/meniu.txt must match for translation.
        /// nr_min accepts 0 to 180 and starts at 5. The dela and panala pickers show only HH:mm:ss.
        /// </summary>
        private void InitializeComponent()
            {
                this.explicatii = new System.Windows.Forms.Label();
                this.lista_puncte = new System.Windows.Forms.ListView();
                this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
                this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
                this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
                this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
                this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
                this.label2 = new System.Windows.Forms.Label();
                this.label3 = new System.Windows.Forms.Label();
                this.label4 = new System.Windows.Forms.Label();
                this.sofer = new System.Windows.Forms.TextBox();
                this.label5 = new System.Windows.Forms.Label();
                this.label6 = new System.Windows.Forms.Label();
                this.label7 = new System.Windows.Forms.Label();
                this.label8 = new System.Windows.Forms.Label();
                this.label9 = new System.Windows.Forms.Label();
                this.label10 = new System.Windows.Forms.Label();
                this.label11 = new System.Windows.Forms.Label();
                this.label12 = new System.Windows.Forms.Label();
                this.label13 = new System.Windows.Forms.Label();
                this.label14 = new System.Windows.Forms.Label();
                this.denumire_punct = new System.Windows.Forms.TextBox();
                this.tip_strada = new System.Windows.Forms.ComboBox();
                this.denumire_strada = new System.Windows.Forms.TextBox();
                this.numar_strada = new System.Windows.Forms.TextBox();
                this.detalii_strada = new System.Windows.Forms.TextBox();
                this.tip_punct = new System.Windows.Forms.ComboBox();
                this.dela = new System.Windows.Forms.DateTimePicker();
                this.panala = new System.Windows.Forms.DateTimePicker();
                this.alte_informatii = new System.Windows.Forms.TextBox();
                this.addprop = new Joaqs.UI.XpButton();
                this.xpButton1 = new Joaqs.UI.XpButton();
                this.xpButton3 = new Joaqs.UI.XpButton();
                this.zi = new System.Windows.Forms.DateTimePicker();
                this.xpButton4 = new Joaqs.UI.XpButton();
                this.xpButton5 = new Joaqs.UI.XpButton();
                this.fise = new Joaqs.UI.XpComboBox();
                this.xpButton6 = new Joaqs.UI.XpButton();
                this.masina = new Joaqs.UI.XpComboBox();
                this.xpButton2 = new Joaqs.UI.XpButton();
                this.label1 = new System.Windows.Forms.Label();
                this.xpButton7 = new Joaqs.UI.XpButton();
                this.durata_predefinita = new Joaqs.UI.XpCheckBox();
                this.nr_min = new System.Windows.Forms.NumericUpDown();
                this.label15 = new System.Windows.Forms.Label();
                this.xpButton8 = new Joaqs.UI.XpButton();
                this.xpButton9 = new Joaqs.UI.XpButton();
                ((System.ComponentModel.ISupportInitialize)(this.nr_min)).BeginInit();
                this.SuspendLayout();
            
            // 
            // explicatii
            // 
            this.explicatii.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.explicatii.Location = new System.Drawing.Point(2, 4);
            this.explicatii.Name = "explicatii";
            this.explicatii.Size = new System.Drawing.Size(798, 62);
            this.explicatii.TabIndex = 0;
            this.explicatii.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lista_puncte
            // 
            this.lista_puncte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader1,
                        this.columnHeader2,
                        this.columnHeader3,
                        this.columnHeader4,
                        this.columnHeader5});
            this.lista_puncte.FullRowSelect = true;
            this.lista_puncte.GridLines = true;
            this.lista_puncte.Location = new System.Drawing.Point(0, 202);
            this.lista_puncte.MultiSelect = false;
            this.lista_puncte.Name = "lista_puncte";
            this.lista_puncte.Size = new System.Drawing.Size(800, 260);
            this.lista_puncte.TabIndex = 1;
            this.lista_puncte.UseCompatibleStateImageBehavior = false;
            this.lista_puncte.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Denumire Punct";
            this.columnHeader1.Width = 138;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Adresa";
            this.columnHeader2.Width = 286;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Tip Punct";
            this.columnHeader3.Width = 86;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Vizita";
            this.columnHeader4.Width = 142;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Alte Informatii";
            this.columnHeader5.Width = 90;
            // 
            // label2
            // 
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Location = new System.Drawing.Point(2, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 20);
            this.label2.TabIndex = 2;
            this.label2.Text = "Masina";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label3.Location = new System.Drawing.Point(2, 94);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 20);
            this.label3.TabIndex = 2;
            this.label3.Text = "Sofer";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label4.Location = new System.Drawing.Point(2, 116);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(62, 20);
            this.label4.TabIndex = 2;
            this.label4.Text = "Zi";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sofer
            // 
            this.sofer.Location = new System.Drawing.Point(70, 94);
            this.sofer.MaxLength = 255;
            this.sofer.Name = "sofer";
            this.sofer.Size = new System.Drawing.Size(200, 20);
            this.sofer.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label5.Location = new System.Drawing.Point(4, 160);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(134, 18);
            this.label5.TabIndex = 4;
            this.label5.Text = "Denumire punct";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label6.Location = new System.Drawing.Point(142, 140);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(282, 18);
            this.label6.TabIndex = 4;
            this.label6.Text = "Adresa";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label7.Location = new System.Drawing.Point(142, 160);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 18);
            this.label7.TabIndex = 4;
            this.label7.Text = "Tip st";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label8.Location = new System.Drawing.Point(192, 160);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(114, 18);
            this.label8.TabIndex = 4;
            this.label8.Text = "Denumire strada";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label9
            // 
            this.label9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label9.Location = new System.Drawing.Point(308, 160);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(32, 18);
            this.label9.TabIndex = 4;
            this.label9.Text = "Nr";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label10
            // 
            this.label10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label10.Location = new System.Drawing.Point(342, 160);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(82, 18);
            this.label10.TabIndex = 4;
            this.label10.Text = "Detalii";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label11
            // 
            this.label11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label11.Location = new System.Drawing.Point(428, 160);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(82, 18);
            this.label11.TabIndex = 4;
            this.label11.Text = "Tip punct";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label12
            // 
            this.label12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label12.Location = new System.Drawing.Point(514, 140);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(136, 18);
            this.label12.TabIndex = 4;
            this.label12.Text = "Vizita";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label13
            // 
            this.label13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label13.Location = new System.Drawing.Point(514, 160);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(68, 18);
            this.label13.TabIndex = 4;
            this.label13.Text = "De la";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label14
            // 
            this.label14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label14.Location = new System.Drawing.Point(584, 160);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(66, 18);
            this.label14.TabIndex = 4;
            this.label14.Text = "Pana la";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // denumire_punct
            // 
            this.denumire_punct.Location = new System.Drawing.Point(4, 180);
            this.denumire_punct.MaxLength = 255;
            this.denumire_punct.Name = "denumire_punct";
            this.denumire_punct.Size = new System.Drawing.Size(134, 20);
            this.denumire_punct.TabIndex = 3;
            // 
            // tip_strada
            // 
            this.tip_strada.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tip_strada.Items.AddRange(new object[] {
                        "Al.",
                        "Bd.",
                        "Cal.",
                        "Cart.",
                        "Curtea",
                        "DN",
                        "Drum.",
                        "Fnd.",
                        "Inc.",
                        "Int.",
                        "Parc",
                        "Pod",
                        "Prel.",
                        "Psj.",
                        "Pta",
                        "Sos.",
                        "Spl.",
                        "Str."});
            this.tip_strada.Location = new System.Drawing.Point(142, 180);
            this.tip_strada.Name = "tip_strada";
            this.tip_strada.Size = new System.Drawing.Size(48, 21);
            this.tip_strada.TabIndex = 5;
            // 
            // denumire_strada
            // 
            this.denumire_strada.Location = new System.Drawing.Point(192, 180);
            this.denumire_strada.MaxLength = 255;
            this.denumire_strada.Name = "denumire_strada";
            this.denumire_strada.Size = new System.Drawing.Size(114, 20);
            this.denumire_strada.TabIndex = 3;
            // 
            // numar_strada
            // 
            this.numar_strada.Location = new System.Drawing.Point(306, 180);
            this.numar_strada.MaxLength = 255;
            this.numar_strada.Name = "numar_strada";
            this.numar_strada.Size = new System.Drawing.Size(36, 20);
            this.numar_strada.TabIndex = 3;
            // 
            // detalii_strada
            // 
            this.detalii_strada.Location = new System.Drawing.Point(342, 180);
            this.detalii_strada.MaxLength = 255;
            this.detalii_strada.Name = "detalii_strada";
            this.detalii_strada.Size = new System.Drawing.Size(82, 20);
            this.detalii_strada.TabIndex = 3;
            // 
            // tip_punct
            // 
            this.tip_punct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tip_punct.Location = new System.Drawing.Point(428, 180);
            this.tip_punct.MaxLength = 255;
            this.tip_punct.Name = "tip_punct";
            this.tip_punct.Size = new System.Drawing.Size(82, 21);
            this.tip_punct.TabIndex = 3;
            // 
            // dela
            // 
            this.dela.CustomFormat = "HH:mm:ss";
            this.dela.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dela.Location = new System.Drawing.Point(514, 180);
            this.dela.Name = "dela";
            this.dela.Size = new System.Drawing.Size(68, 20);
            this.dela.TabIndex = 6;
            // 
            // panala
            // 
            this.panala.CustomFormat = "HH:mm:ss";
            this.panala.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.panala.Location = new System.Drawing.Point(584, 180);
            this.panala.Name = "panala";
            this.panala.Size = new System.Drawing.Size(68, 20);
            this.panala.TabIndex = 6;
            // 
            // alte_informatii
            // 
            this.alte_informatii.Location = new System.Drawing.Point(656, 180);
            this.alte_informatii.MaxLength = 255;
            this.alte_informatii.Name = "alte_informatii";
            this.alte_informatii.Size = new System.Drawing.Size(82, 20);
            this.alte_informatii.TabIndex = 3;
            // 
            // addprop
            // 
            this.addprop.Location = new System.Drawing.Point(656, 160);
            this.addprop.Name = "addprop";
            this.addprop.Size = new System.Drawing.Size(82, 18);
            this.addprop.TabIndex = 4;
            this.addprop.Text = "Alte informatii";
            // 
            // xpButton1
            // 
            this.xpButton1.Location = new System.Drawing.Point(742, 178);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(58, 20);
            this.xpButton1.TabIndex = 7;
            this.xpButton1.Text = "ADD";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // xpButton3
            // 
            this.xpButton3.Location = new System.Drawing.Point(742, 138);
            this.xpButton3.Name = "xpButton3";
            this.xpButton3.Size = new System.Drawing.Size(58, 20);
            this.xpButton3.TabIndex = 7;
            this.xpButton3.Text = "DEL";
            this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
            // 
            // zi
            // 
            this.zi.CustomFormat = "dd-MMMM-yyyy (dddd)";
            this.zi.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.zi.Location = new System.Drawing.Point(70, 116);
            this.zi.Name = "zi";
            this.zi.Size = new System.Drawing.Size(200, 20);
            this.zi.TabIndex = 6;
            // 
            // xpButton4
            // 
            this.xpButton4.Location = new System.Drawing.Point(354, 466);
            this.xpButton4.Name = "xpButton4";
            this.xpButton4.Size = new System.Drawing.Size(95, 20);
            this.xpButton4.TabIndex = 7;
            this.xpButton4.Text = "SAVE";
            this.xpButton4.Click += new System.EventHandler(this.xpButton4_Click);
            // 
            // xpButton5
            // 
            this.xpButton5.Location = new System.Drawing.Point(706, 466);
            this.xpButton5.Name = "xpButton5";
            this.xpButton5.Size = new System.Drawing.Size(95, 20);
            this.xpButton5.TabIndex = 7;
            this.xpButton5.Text = "CLOSE";
            this.xpButton5.Click += new System.EventHandler(this.xpButton5_Click);
            // 
            // fise
            // 
            this.fise.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fise.Location = new System.Drawing.Point(504, 72);
            this.fise.Name = "fise";
            this.fise.Size = new System.Drawing.Size(174, 21);
            this.fise.TabIndex = 8;
            // 
            // xpButton6
            // 
            this.xpButton6.Location = new System.Drawing.Point(680, 72);
            this.xpButton6.Name = "xpButton6";
            this.xpButton6.Size = new System.Drawing.Size(60, 20);
            this.xpButton6.TabIndex = 7;
            this.xpButton6.Text = "GET";
            this.xpButton6.Click += new System.EventHandler(this.xpButton6_Click);
            // 
            // masina
            // 
            this.masina.Location = new System.Drawing.Point(70, 72);
            this.masina.Name = "masina";
            this.masina.Size = new System.Drawing.Size(200, 21);
            this.masina.TabIndex = 8;
            // 
            // xpButton2
            // 
            this.xpButton2.Location = new System.Drawing.Point(740, 72);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(60, 20);
            this.xpButton2.TabIndex = 7;
            this.xpButton2.Text = "ADD";
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Location = new System.Drawing.Point(368, 74);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(134, 18);
            this.label1.TabIndex = 4;
            this.label1.Text = "Fisiere salvate";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // xpButton7
            // 
            this.xpButton7.Location = new System.Drawing.Point(742, 158);
            this.xpButton7.Name = "xpButton7";
            this.xpButton7.Size = new System.Drawing.Size(58, 20);
            this.xpButton7.TabIndex = 7;
            this.xpButton7.Text = "EDIT";
            this.xpButton7.Click += new System.EventHandler(this.xpButton7_Click);
            // 
            // durata_predefinita
            // 
            this.durata_predefinita.Location = new System.Drawing.Point(504, 120);
            this.durata_predefinita.Name = "durata_predefinita";
            this.durata_predefinita.Size = new System.Drawing.Size(110, 16);
            this.durata_predefinita.TabIndex = 9;
            this.durata_predefinita.Text = "Durata predefinita";
            // 
            // nr_min
            // 
            this.nr_min.Location = new System.Drawing.Point(608, 118);
            this.nr_min.Maximum = new decimal(new int[] {
                    180,
                    0,
                    0,
                    0});
            this.nr_min.Name = "nr_min";
            this.nr_min.Size = new System.Drawing.Size(42, 20);
            this.nr_min.TabIndex = 10;
            this.nr_min.Value = new decimal(new int[] {
                    5,
                    0,
                    0,
                    0});
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(652, 120);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(24, 16);
            this.label15.TabIndex = 11;
            this.label15.Text = "min";
            // 
            // xpButton8
            // 
            this.xpButton8.Location = new System.Drawing.Point(505, 466);
            this.xpButton8.Name = "xpButton8";
            this.xpButton8.Size = new System.Drawing.Size(95, 20);
            this.xpButton8.TabIndex = 7;
            this.xpButton8.Text = "STAT";
            this.xpButton8.Click += new System.EventHandler(this.xpButton8_Click);
            // 
            // xpButton9
            // 
            this.xpButton9.Location = new System.Drawing.Point(600, 466);
            this.xpButton9.Name = "xpButton9";
            this.xpButton9.Size = new System.Drawing.Size(95, 20);
            this.xpButton9.TabIndex = 7;
            this.xpButton9.Text = "SENZ";
            this.xpButton9.Click += new System.EventHandler(this.xpButton9_Click);
            // 
            // Import
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(803, 489);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.nr_min);
            this.Controls.Add(this.durata_predefinita);
            this.Controls.Add(this.fise);
            this.Controls.Add(this.xpButton1);
            this.Controls.Add(this.dela);
            this.Controls.Add(this.tip_strada);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lista_puncte);
            this.Controls.Add(this.explicatii);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.sofer);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.denumire_punct);
            this.Controls.Add(this.denumire_strada);
            this.Controls.Add(this.numar_strada);
            this.Controls.Add(this.detalii_strada);
            this.Controls.Add(this.tip_punct);
            this.Controls.Add(this.panala);
            this.Controls.Add(this.alte_informatii);
            this.Controls.Add(this.addprop);
            this.Controls.Add(this.xpButton3);
            this.Controls.Add(this.zi);
            this.Controls.Add(this.xpButton4);
            this.Controls.Add(this.xpButton5);
            this.Controls.Add(this.xpButton6);
            this.Controls.Add(this.masina);
            this.Controls.Add(this.xpButton2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.xpButton7);
            this.Controls.Add(this.xpButton8);
            this.Controls.Add(this.xpButton9);
            this.Name = "Import";
            this.Text = "Import";
            ((System.ComponentModel.ISupportInitialize)(this.nr_min)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        
            
            }
		
		/// <summary>
		/// tip 0 applies the language saved in config/setari_curente.txt at startup. Any other tip
		/// translates from oldL to newL using those two languages' columns in config/meniu.txt.
		/// Matching is by exact current text, so a control whose text was changed elsewhere is no
		/// longer found.
		/// </summary>
		internal void setlanguage(int tip, string oldL, string newL)
		{
			// Startup branch: reads which language was saved and, if it is not the base one,
			// translates from column 3 of meniu.txt.
			if(tip == 0)
			{
				#region startup
				// If the settings file is missing, limbaj stays "romana", index_limbaj stays 0 and
				// no text is changed.
				if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt"))
				{
					System.IO.StreamReader sr = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt");
					string s = null;
					while((s = sr.ReadLine()) != null)
					{
						// The line must start with "Limbaj:" and have at least two characters
						// after the colon.
						if((s.IndexOf("Limbaj:") == 0) && s.Length > 8)
						{ 
							// Drops the 7 characters of "Limbaj:" and surrounding blanks, so
							// "Limbaj:\tenglish" gives "english". A later Limbaj line in the same
							// file overwrites this value and runs the lookup again.
							limbaj = s.Substring(7).Trim().Trim('\t');

							
							//setam limba
							if(limbaj != "romana")
							{
								if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
								{
									System.IO.StreamReader sr2 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
									string s2 = null;
									string[] s2v = null;
									while((s2 = sr2.ReadLine()) != null)
									{
										s2v = s2.Split('\t');
										// The language name is compared exactly and is
										// case-sensitive, so "English" does not match "english".
										if((s2v.Length > 1) && (s2v[1] == limbaj))
										{
											// limbaje.txt lines are "<index>\t<name>".
											// index_limbaj stays 0 when no line names the
											// language, and then meniu.txt is not read.
											index_limbaj = int.Parse(s2v[0]);
											break;
										}
									}
									sr2.Close();
								}
								
								// A language listed with index 0 is treated like the base language
								// and causes no translation here.
								if((index_limbaj > 0) && (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt")))
								{
									System.IO.StreamReader sr2 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
									string s2 = null;
									string[] s2v = null;
									while((s2 = sr2.ReadLine()) != null)
									{
										// Each meniu.txt line makes one full pass over the form,
										// so lines are applied in file order. If one line's
										// translation equals another line's source text, a control
										// can be rewritten twice, for example "X" to "Y" and then
										// "Y" to "Z".
										s2v = s2.Split('\t');
										// Column 3 of meniu.txt holds the text the controls start
										// with, and column index_limbaj + 3 holds its translation.
										if (s2v.Length>index_limbaj+3)
											this.ProcessControls(this, s2v[3], s2v[index_limbaj + 3]);
									}
									sr2.Close();
								}
							}
						}
					}
					sr.Close();
				}
				#endregion startup
			}
			else
			{
				// Switching to the language already in use does nothing.
				if(oldL != newL)
				{
					#region meniu
					if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt"))
					{
						System.IO.StreamReader sr = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
						string s = null;
						string[] v = null;
						// -1 means the language was not found in limbaje.txt. Unlike startup,
						// index 0 is valid here and selects column 3.
						int index_oldL = -1, index_newL = -1;
						while((s = sr.ReadLine()) != null)
						{
							v = s.Split('\t');
							// Because of the else-if, a line that matches oldL is never also taken
							// for newL. Both indexes must be found before meniu.txt is used.
							if((v.Length > 1) && (v[1] == oldL))
							{
								index_oldL = int.Parse(v[0]);
							}
							else if((v.Length > 1) && (v[1] == newL))
							{
								index_newL = int.Parse(v[0]);
							}
						}
						sr.Close();
						
						// Both languages must be listed. Otherwise nothing is translated, and no
						// message is shown.
						if((index_oldL >= 0) && (index_newL >= 0) && (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt")))
						{
							System.IO.StreamReader sr2 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
							string s2 = null;
							string[] s2v = null;
							while((s2 = sr2.ReadLine()) != null)
							{
								s2v = s2.Split('\t');
								// A meniu.txt line is used only when it has both columns, for
								// example indexes 1 and 2 need at least 6 fields.
								if (s2v.Length>Math.Max(index_oldL,index_newL)+3)
									this.ProcessControls(this, s2v[3+index_oldL], s2v[3+index_newL]);
							}
							sr2.Close();
						}
					}
					#endregion meniu
				}
			}
		}

		/// <summary>
		/// Replaces every text equal to oldt with newt in ctrl and all its descendants. Column
		/// headers and menu strip items are not in Controls, so they are walked separately.
		/// </summary>
		public void ProcessControls(System.Windows.Forms.Control ctrl, string oldt, string newt)
		{
			// The top-level call passes the form itself, so the window caption is matched too.
			// Children are checked in the loop and then again inside the recursive call, which
			// finds them already replaced.
			if(ctrl.Text == oldt) ctrl.Text=newt;
			foreach (System.Windows.Forms.Control c in ctrl.Controls)
			{
				if(c.Text == oldt) c.Text = newt;
				// Controls are recognised by their full type name, lower-cased, containing the
				// text. System.Windows.Forms.MenuStrip and ListView match, and a derived class
				// whose name lacks that text does not.
				if(c.GetType().ToString().ToLower().IndexOf("menustrip") >= 0) this.SetToolStripItems(((MenuStrip)c).Items, oldt, newt);

				if(c.GetType().ToString().ToLower().IndexOf("listview") >= 0) 
				{
					foreach (ColumnHeader ch in ((ListView)c).Columns)
					{
						if(ch.Text == oldt) ch.Text=newt;
					}
				}
				// Recursion follows the nesting of containers, so controls inside panels or group
				// boxes are reached.
				ProcessControls(c, oldt, newt);
			}
		}

        /// <summary>
        /// Only ToolStripMenuItem entries are renamed and descended into. Separators and other item
        /// types are passed over, together with anything below them.
        /// </summary>
        private void SetToolStripItems(System.Windows.Forms.ToolStripItemCollection dropDownItems, string oldt, string newt)
		{
			try
			{
				foreach (object obj in dropDownItems)
				{
					var item = obj as System.Windows.Forms.ToolStripMenuItem;
					if (item != null)
					{
						if(item.Text == oldt) item.Text = newt;
						if (item.HasDropDownItems)
						{
							SetToolStripItems(item.DropDownItems, oldt, newt);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// A failure while walking menu items is shown, and the rest of that collection is
				// skipped.
				MessageBox.Show(ex.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// The month names come from the fixed luna table, so they do not follow the language
		/// setting.
		/// </summary>
		internal string DateToString(System.DateTime date)
		{
			// For example, 5 March 2009 gives "5/Mar/2009"; the day is not zero-padded.
			return date.Day.ToString() + "/" + luna[date.Month-1] + "/" + date.Year.ToString();
		}
		
		internal string DateToStringMySQL(System.DateTime date)
		{
			// Gives a zero-padded yyyy-MM-dd, for example 5 March 2009 gives "2009-03-05".
			// StringMySQLToDate reads fixed positions and depends on this padding.
			return date.Year.ToString() + "-" + (date.Month<10?"0":"") + date.Month.ToString() + "-" + (date.Day<10?"0":"") + date.Day.ToString();
		}

		/// <summary>
		/// Zero-padded yyyy-MM-dd HH:mm:ss, for example 1 December 2009 at 9:05:07 gives
		/// "2009-12-01 09:05:07". StringMySQLToDateTime reads this layout back.
		/// </summary>
		internal string DateTimeToStringMySQL(System.DateTime date)
		{
			return date.Year.ToString() + "-" + (date.Month<10?"0":"") + date.Month.ToString() + "-" + (date.Day<10?"0":"") + date.Day.ToString() + " " + (date.Hour<10?"0":"") + date.Hour.ToString() + ":" + (date.Minute<10?"0":"") + date.Minute.ToString() + ":" + (date.Second<10?"0":"") + date.Second.ToString();
		}
		
		/// <summary>
		/// Zero-padded 24-hour time, for example 9:05:07 gives "09:05:07". ADD uses it to build the
		/// start~end visit column.
		/// </summary>
		internal string TimeToStringMySQL(System.DateTime date)
		{
			return (date.Hour<10?"0":"") + date.Hour.ToString() + ":" + (date.Minute<10?"0":"") + date.Minute.ToString() + ":" + (date.Second<10?"0":"") + date.Second.ToString();
		}
		
		internal int TimeToSeconds(string time)
		{
			// Fewer than three parts throws when times[1] or times[2] is read, and any parts after
			// the third are ignored.
			string[] times = time.Split(':');
			// Expects h:m:s. For example, "14:05:30" gives 14*3600 + 5*60 + 30 = 50730.
			return (int.Parse(times[0])*3600) + (int.Parse(times[1])*60) + (int.Parse(times[2]));
		}
		
		internal string SecondsToTime(int seconds)
		{
			// Hours are not wrapped at 24: 3725 gives "01:02:05", and 90000 gives "25:00:00".
			int hour = seconds / 3600;
			// What is left after the whole hours, divided into minutes. For 3725: 3725 - 3600 =
			// 125, and 125 / 60 = 2.
			int min = (seconds - hour*3600) / 60;
			int sec = seconds - hour*3600 - min*60;
			return (hour<10?"0"+hour.ToString():hour.ToString()) + ":" + (min<10?"0"+min.ToString():min.ToString()) + ":" + (sec<10?"0"+sec.ToString():sec.ToString());
		}
		
		internal System.DateTime StringMySQLToDate(string text)
		{//2009-12-01
			// Reads fixed positions: year 0-3, month 5-6, day 8-9. Any separator character is
			// accepted.
			return new DateTime(int.Parse(text.Substring(0, 4)), int.Parse(text.Substring(5, 2)), int.Parse(text.Substring(8, 2)));
		}

		internal System.DateTime StringMySQLToDateTime(string text)
		{//2009-12-01 14:14:14
			// Splits at the first space, and the time part must be HH:mm:ss with two-digit fields.
			string date = text.Substring(0, text.IndexOf(" "));
			string time = text.Substring(text.IndexOf(" ")+1);
			return new DateTime(int.Parse(date.Substring(0, 4)), int.Parse(date.Substring(5, 2)), int.Parse(date.Substring(8, 2)), int.Parse(time.Substring(0, 2)), int.Parse(time.Substring(3, 2)), int.Parse(time.Substring(6, 2)));
		}
		
		
		/// <summary>
		/// If from is after to, the result is negative, for example 3 March to 1 March gives -2.
		/// Both ends are exact midnights, so Floor only removes the fractional representation.
		/// </summary>
		internal int day_interval( System.DateTime from, System.DateTime to)
		{
			// Both ends are cut to midnight first, so 23:59 to 00:01 the next day counts as 1 day.
			System.TimeSpan diff1 = (new System.DateTime (to.Year, to.Month, to.Day, 0, 0, 0)).Subtract (new System.DateTime (from.Year, from.Month, from.Day, 0, 0, 0));
			return (int) System.Math.Floor (diff1.TotalDays);
		}
		
		internal double gmstoseconds(string gms)
		{
			// Accepts forms like "1g30m15s", which gives 5415 seconds. There must be a non-empty
			// part before 'g', an 'm' after the 'g', at least one character between 'm' and 's',
			// and 's' last. Anything else, or a part that does not parse in the current culture,
			// returns 0.
			if(gms.IndexOf("g") > 0 && gms.IndexOf("m") > gms.IndexOf("g") && gms.IndexOf("s") > gms.IndexOf("m")+1 && gms.Length == gms.IndexOf("s")+1)
			{
				try
				{
					// The parts are summed as h*3600 + m*60 + s, and minutes or seconds are not
					// limited to 59: "0g90m0s" gives 5400. Decimals allowed by the current culture
					// are accepted in each part.
					return double.Parse(gms.Substring(0, gms.IndexOf("g")))*3600+double.Parse(gms.Substring(gms.IndexOf("g")+1, gms.IndexOf("m")-gms.IndexOf("g")-1))*60+double.Parse(gms.Substring(gms.IndexOf("m")+1).Replace("s",""));
				}
				catch
				{
					return 0;
				}
			}
			else
			{
				return 0;
			}
		}

        /// <summary>
        /// The cleaned values are written back into the boxes, so the user sees exactly what is
        /// stored. Street details, stop type and other information may stay empty.
        /// </summary>
        private void xpButton1_Click(object sender, System.EventArgs e)
        {//adaugam punct
            // '~' separates the address parts, the visit window and the parts of a saved file
            // name. It is replaced in every field before the row is built, because one left in
            // would shift those splits.
            this.denumire_punct.Text = this.denumire_punct.Text.Trim().Replace("~", "-");
            this.denumire_strada.Text = this.denumire_strada.Text.Trim().Replace("~", "-");
            this.numar_strada.Text = this.numar_strada.Text.Trim().Replace("~", "-");
            this.detalii_strada.Text = this.detalii_strada.Text.Trim().Replace("~", "-");
            this.tip_punct.Text = this.tip_punct.Text.Trim().Replace("~", "-");
            this.alte_informatii.Text = this.alte_informatii.Text.Trim().Replace("~", "-");

            // Checks run in order, and only the first missing field is reported.
            if (this.denumire_punct.Text.Length < 1)
            {
                MessageBox.Show("Nu ati introdus nimic la denumirea punctului");
                return;
            }
            else if (this.tip_strada.SelectedIndex < 0)
            {
                MessageBox.Show("Nu ati ales tipul de strada");
                return;
            }
            else if (this.denumire_strada.Text.Length < 1)
            {
                MessageBox.Show("Nu ati introdus nimic la denumirea strazii");
                return;
            }
            else if (this.numar_strada.Text.Length < 1)
            {
                MessageBox.Show("Nu ati introdus nimic la numarul strazii");
                return;
            }

            if (this.durata_predefinita.Checked)
            {//adaugam automat durata implicita
                // End = start + nr_min minutes, for example 09:30 + 15 = 09:45. nr_min is limited
                // to 0..180.
                this.panala.Value = this.dela.Value.AddMinutes((double)this.nr_min.Value);

                // Only the time of day is compared. An end that wraps past midnight (23:58 + 5 =
                // 00:03) is set to 23:59:59 of the chosen day. A zero duration gives an end equal
                // to the start and is set the same way.
                if (!(this.dela.Value.Hour * 3600 + this.dela.Value.Minute * 60 + this.dela.Value.Second < this.panala.Value.Hour * 3600 + this.panala.Value.Minute * 60 + this.panala.Value.Second))
                {
                    // The chosen day at 23:59:59 passes the next check unless dela itself is
                    // 23:59:59. In that case the end equals the start, and the entry is rejected.
                    this.panala.Value = this.StringMySQLToDateTime(DateToStringMySQL(this.zi.Value) + " 23:59:59");
                }
            }

            // The start must be strictly before the end by time of day; the dates held in the
            // pickers play no part.
            if (!(this.dela.Value.Hour * 3600 + this.dela.Value.Minute * 60 + this.dela.Value.Second < this.panala.Value.Hour * 3600 + this.panala.Value.Minute * 60 + this.panala.Value.Second))
            {
                MessageBox.Show("Terminarea vizitei trebuie sa fie dupa inceputul vizitei");
                return;
            }

            // The duplicate check uses the name after trimming and '~' replacement, and runs only
            // for rows added through this button.
            for (int i = 0; i < this.lista_puncte.Items.Count; i++)
            {
                // Names are compared case-insensitively, so "Depot" and "depot" count as the same
                // stop.
                if (this.lista_puncte.Items[i].SubItems[0].Text.ToLower() == this.denumire_punct.Text.ToLower())
                {
                    MessageBox.Show("Punctul este deja in lista la pozitia " + (i + 1).ToString());
                    return;
                }
            }

            // Column 2 holds tip~strada~nr~detalii, and column 4 holds start~end as HH:mm:ss.
            this.lista_puncte.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { this.denumire_punct.Text, (this.tip_strada.Text + "~" + this.denumire_strada.Text + "~" + this.numar_strada.Text + "~" + this.detalii_strada.Text), this.tip_punct.Text, (this.TimeToStringMySQL(this.dela.Value) + "~" + this.TimeToStringMySQL(this.panala.Value)), this.alte_informatii.Text }));
            // Any added row makes the list unsaved until the next successful SAVE.
            this.salvat = false;
        }

        private void xpButton3_Click(object sender, System.EventArgs e)
        {//stergem unul din punctele adaugate
            // MultiSelect is off, so at most one row can be selected.
            if (this.lista_puncte.SelectedIndices.Count < 1) return;
            // Rows after the removed one move up by one position.
            this.lista_puncte.Items.RemoveAt(this.lista_puncte.SelectedIndices[0]);
            this.salvat = false;
        }

        /// <summary>
        /// SAVE needs a vehicle and at least one row. The driver may be empty.
        /// </summary>
        private void xpButton4_Click(object sender, System.EventArgs e)
        {//salvam fisierul
            // Both values become parts of the file name masina~sofer~date. Loading splits that
            // name on '~' and reads the date from the third part, so '~' is replaced here too.
            this.masina.Text = this.masina.Text.Trim().Replace("~", "-");
            this.sofer.Text = this.sofer.Text.Trim().Replace("~", "-");

            if (this.masina.Text.Length < 1)
            {
                MessageBox.Show("Nu ati ales nici o masina");
                return;
            }
            else if (this.lista_puncte.Items.Count < 1)
            {
                MessageBox.Show("Nu aveti nici un punct in lista");
                return;
            }

            // The path is import/<masina>~<sofer>~<yyyy-MM-dd>.txt, for example
            // "car~driver~2009-12-01.txt". CreateText overwrites an existing list for the same
            // vehicle, driver and day. An empty driver gives "car~~2009-12-01.txt".
            StreamWriter sw = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "import" + System.IO.Path.DirectorySeparatorChar + this.masina.Text + "~" + this.sofer.Text + "~" + this.DateToStringMySQL(this.zi.Value) + ".txt");
            // The import folder must already exist for CreateText to succeed. On success both
            // Close and the finally Dispose run, and disposing an already closed writer has no
            // further effect.
            try
            {
                for (int i = 0; i < this.lista_puncte.Items.Count; i++)
                {
                    // Each stop is written as one line of five tab-separated columns, in list
                    // order.
                    sw.WriteLine(this.lista_puncte.Items[i].SubItems[0].Text + "\t" + this.lista_puncte.Items[i].SubItems[1].Text + "\t" + this.lista_puncte.Items[i].SubItems[2].Text + "\t" + this.lista_puncte.Items[i].SubItems[3].Text + "\t" + this.lista_puncte.Items[i].SubItems[4].Text);
                    // Flushing after every line means rows written before a failing write stay on
                    // disk.
                    sw.Flush();
                }
                sw.Close();
            }
            finally
            {
                if (sw != null) ((IDisposable)sw).Dispose();
            }

            bool addfisiere = true;
            // The name is added to the saved-files list only once, so saving the same vehicle,
            // driver and day again does not duplicate it.
            for (int i = 0; i < this.fise.Items.Count; i++)
            {
                string t_fis = this.fise.Items[i].ToString();
                // The name is compared exactly, so names that differ only in case are added as
                // separate entries.
                if (t_fis == (this.masina.Text + "~" + this.sofer.Text + "~" + this.DateToStringMySQL(this.zi.Value)))
                {
                    addfisiere = false;
                    break;
                }
            }
            if (addfisiere) this.fise.Items.Add(this.masina.Text + "~" + this.sofer.Text + "~" + this.DateToStringMySQL(this.zi.Value));

            // Reached only after the file has been written without an exception.
            this.salvat = true;
            MessageBox.Show("Lista a fost salvata");
        }

        private void xpButton6_Click(object sender, System.EventArgs e)
        {
            // Unsaved edits are replaced only if the user confirms.
            if (!this.salvat)
            {
                if (MessageBox.Show("Ati mai modificat lista de la ultima salvare. Doriti sa incarcati lista aleasa in locul celei existente oricum?", "My Application", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
            }
            
            // A selection shorter than two characters counts as no selection.
            if (this.fise.Text.Length < 2)
            {
                MessageBox.Show("Nu aveti nici un fisier salvat anterior selectat");
                return;
            }
            else
            {
                // The selected name must split into at least three '~' parts, with the date in the
                // third. A missing part throws inside the try and is reported as a bad name.
                string[] s = this.fise.Text.Split('~');
                try
                {
                    // s[2] is read first, so a name that fails here leaves zi, masina and sofer
                    // unchanged.
                    this.zi.Value = this.StringMySQLToDate(s[2]);
                }
                catch
                {
                    MessageBox.Show("Format incorect la numele fisierului");
                    return;
                }
                this.masina.Text = s[0];
                this.sofer.Text = s[1];
            }

            // Old rows are removed before reading, so the list ends up holding only the file's
            // rows.
            this.lista_puncte.Items.Clear();

            // The same name SAVE built, with .txt added back, is opened from the import folder.
            System.IO.StreamReader sr = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "import" + System.IO.Path.DirectorySeparatorChar + this.fise.Text + ".txt");
            string s2 = null;
            string[] sv2 = null;
            while ((s2 = sr.ReadLine()) != null)
            {
                sv2 = s2.Split('\t');
                // The loaders keep only lines that split into exactly five parts; other lines are
                // skipped without notice.
                if (sv2.Length == 5)
                {
                    this.lista_puncte.Items.Add(new ListViewItem(new string[] { sv2[0], sv2[1], sv2[2], sv2[3], sv2[4] }));
                    // A freshly loaded list is marked unsaved, so closing or loading again will
                    // prompt.
                    this.salvat = false;
                }
            }
            // If no line had five parts, salvat keeps the value it had before loading.
            sr.Close();
        }

        /// <summary>
        /// Appends a saved file to the current list. The confirmation is asked before the selection
        /// is checked.
        /// </summary>
        private void xpButton2_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show("Lista aleasa se va adauga la punctele deja existente in lista. Doriti intr-adevar acest lucru?", "My Application", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
            if (this.fise.Text.Length < 2)
            {
                MessageBox.Show("Nu aveti nici un fisier salvat anterior selectat");
                return;
            }
            else
            {
                string[] s = this.fise.Text.Split('~');
                try
                {
                    // Only the date is taken from the appended file's name. masina and sofer keep
                    // their current values, so a later save writes under them.
                    this.zi.Value = this.StringMySQLToDate(s[2]);
                }
                catch
                {
                    MessageBox.Show("Format incorect la numele fisierului");
                    return;
                }
            }

            System.IO.StreamReader sr = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "import" + System.IO.Path.DirectorySeparatorChar + this.fise.Text + ".txt");
            string s2 = null;
            string[] sv2 = null;
            while ((s2 = sr.ReadLine()) != null)
            {
                sv2 = s2.Split('\t');
                if (sv2.Length == 5)
                {
                    // Appended rows skip the duplicate-name check that ADD applies, so a stop
                    // already in the list can appear twice.
                    this.lista_puncte.Items.Add(new ListViewItem(new string[] { sv2[0], sv2[1], sv2[2], sv2[3], sv2[4] }));
                    this.salvat = false;
                }
            }
            sr.Close();
        }

        /// <summary>
        /// With no unsaved changes the form closes at once. Otherwise answering No keeps it open
        /// with the list intact.
        /// </summary>
        private void xpButton5_Click(object sender, System.EventArgs e)
        {
            if (!this.salvat)
            {
                if (MessageBox.Show("Datele nu au fost inca salvate. Doriti sa inchideti oricum?", "My Application", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    this.Close();
                }
            }
            else
            {
                this.Close();
            }
        }

        private void xpButton7_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// The STAT dialog is given this form and a fresh copy of the saved-file names, and this
        /// handler waits until it closes.
        /// </summary>
        private void xpButton8_Click(object sender, System.EventArgs e)
        {
            RunImp ri = new RunImp(this);
            ri.fise.Items.Clear();
            // The dialog receives its own copy of the saved-file names and is shown modally.
            for (int i = 0; i < this.fise.Items.Count; i++) ri.fise.Items.Add(this.fise.Items[i].ToString());
            ri.ShowDialog();
        }

        private void xpButton9_Click(object sender, System.EventArgs e)
        {
            // Same as STAT, but opens the SENZ dialog, which is also given this form and its own
            // copy of the names.
            RunImpSz rf = new RunImpSz(this);
            rf.fise.Items.Clear();
            for (int i = 0; i < this.fise.Items.Count; i++) rf.fise.Items.Add(this.fise.Items[i].ToString());
            rf.ShowDialog();
        }
	}
}
