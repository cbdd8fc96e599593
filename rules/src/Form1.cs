/*
 * Logs in to a server chosen from a local list, shows the vehicles the user may configure and
 * which of them are online, and sends parameter changes or restart requests for the vehicles
 * checked in that list. The constructor fills the server combo from server.txt and keeps the
 * matching hosts in servere, parallel by index. CONNECT and REFRESH ask cars_rules.php and
 * online.php for the vehicle list and its online marks. SET and RESTART send the checked vehicles
 * to rules.php or restart.php. Every reply is saved under temp, read back through the hidden
 * container box, and parsed from the text after "<body>".
 */
namespace rules
{
	using System;
    using System.Net;
    using System.IO;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class Form1 : System.Windows.Forms.Form
	{
        /// <summary>
        /// Vehicle list with checkboxes: name, online flag ("N" or "Y"), parameter string in a
        /// zero-width column, and a fourth server value under "NEW"; the checked rows are the
        /// targets of SET and RESTART, and Sorting keeps the rows ordered by name.
        /// </summary>
        private System.Windows.Forms.ListView useri;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Hidden and never shown; each handler uses it only to load a downloaded reply file as
        /// plain text and read it back through Text.
        /// </summary>
        internal System.Windows.Forms.RichTextBox container;
        internal System.Windows.Forms.TextBox user;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox pass;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Holds the first column of server.txt; its SelectedIndex picks the host at the same
        /// position in servere.
        /// </summary>
        internal Joaqs.UI.XpComboBox server;
        private Joaqs.UI.XpButton xpButton1;
        private Joaqs.UI.XpButton xpButton13;
        private Joaqs.UI.XpButton xpButton14;
        private Joaqs.UI.XpButton xpButton2;
        private Joaqs.UI.XpButton xpButton3;
        /// <summary>
        /// Second column of every server.txt line, joined by tabs; lines "A\thostA" and "B\thostB"
        /// give "hostA\thostB", so Split('\t')[1] is the host for server.Items[1].
        /// </summary>
        internal string servere = "";
        /// <summary>
        /// Vehicle names from the last listing, joined by ';' for online.php; SET and RESTART
        /// declare a local of the same name joined by ',' instead.
        /// </summary>
        internal string masinile = "";
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nud_AG;
        private System.Windows.Forms.Label label5;
        private Joaqs.UI.XpCheckBox ckb_AG;
        private Joaqs.UI.XpButton DS;
        private Joaqs.UI.XpButton IT;
        private System.Windows.Forms.NumericUpDown nud_DS;
        private System.Windows.Forms.NumericUpDown nud_IT;
        private Joaqs.UI.XpCheckBox ckb_DS;
        private Joaqs.UI.XpCheckBox ckb_IT;
        private Joaqs.UI.XpButton AGPS;
        private Joaqs.UI.XpButton DL;
        private System.Windows.Forms.NumericUpDown nud_DL;
        private Joaqs.UI.XpCheckBox ckb_DL;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel panel3;
        private Joaqs.UI.XpCheckBox ckb_UP;
        private Joaqs.UI.XpButton UP;
        private Joaqs.UI.InputTextBox txt_UP;
        private Joaqs.UI.XpButton FPP;
        private Joaqs.UI.XpButton FP;
        private Joaqs.UI.XpCheckBox ckb_FPP;
        private Joaqs.UI.XpCheckBox ckb_FP;
        private System.Windows.Forms.NumericUpDown nud_FPP;
        private System.Windows.Forms.NumericUpDown nud_FP;
        private System.Windows.Forms.Label label8;
        private Joaqs.UI.XpButton PIN;
        private Joaqs.UI.XpButton PUK;
        private Joaqs.UI.XpButton PORT;
        private Joaqs.UI.XpButton IP;
        private Joaqs.UI.XpButton PV;
        private Joaqs.UI.InputTextBox txt_PUK;
        private Joaqs.UI.InputTextBox txt_IP;
        private Joaqs.UI.InputTextBox txt_PIN;
        private Joaqs.UI.XpComboBox cbx_PV;
        private Joaqs.UI.XpCheckBox ckb_PV;
        private Joaqs.UI.XpCheckBox ckb_PIN;
        private Joaqs.UI.XpCheckBox ckb_PUK;
        private Joaqs.UI.XpCheckBox ckb_IP;
        private Joaqs.UI.XpCheckBox ckb_PORT;
        private System.Windows.Forms.NumericUpDown nud_FTP;
        private System.Windows.Forms.NumericUpDown nud_PORT;
        private Joaqs.UI.InputTextBox txt_userFTP;
        private Joaqs.UI.InputTextBox txt_passFTP;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Shrinks the window to the login panel; CONNECT enlarges it to 534x460 once the
            // listing succeeds.
            this.Size = new System.Drawing.Size(270, 100);

            try
            {
                // Looked up in the current working directory, which is where temp is expected too.
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "server.txt"))
                {
                    StreamReader SR;
                    string S;
                    string[] pp;
                    SR = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "server.txt");
                    while ((S = SR.ReadLine()) != null) 
                    {
                        // A line without a tab has no pp[1] and throws; the catch below then ends
                        // reading, keeping the items added so far.
                        pp = S.Split('\t');
                        server.Items.Add(pp[0]);
                        // Adds the tab separator only after the first host, so the hosts split
                        // back in the same order as the combo items.
                        if (servere.Length > 0) servere = servere + "\t" + pp[1]; else servere = pp[1];
                    }
                    SR.Close();
                }
                else MessageBox.Show("Fisierul server.txt fost mutat din directorul aplicatiei, a fost redenumit sau a fost modificat neautorizat.\nPana la remedierea acestui fapt nu puteti accesa serverul");
            }
            catch { MessageBox.Show("Bing"); }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.server = new Joaqs.UI.XpComboBox();
            this.xpButton1 = new Joaqs.UI.XpButton();
            this.container = new System.Windows.Forms.RichTextBox();
            this.user = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pass = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cbx_PV = new Joaqs.UI.XpComboBox();
            this.txt_PIN = new Joaqs.UI.InputTextBox();
            this.PV = new Joaqs.UI.XpButton();
            this.PIN = new Joaqs.UI.XpButton();
            this.txt_PUK = new Joaqs.UI.InputTextBox();
            this.PUK = new Joaqs.UI.XpButton();
            this.txt_IP = new Joaqs.UI.InputTextBox();
            this.PORT = new Joaqs.UI.XpButton();
            this.IP = new Joaqs.UI.XpButton();
            this.ckb_PV = new Joaqs.UI.XpCheckBox();
            this.ckb_PIN = new Joaqs.UI.XpCheckBox();
            this.ckb_PUK = new Joaqs.UI.XpCheckBox();
            this.ckb_IP = new Joaqs.UI.XpCheckBox();
            this.nud_FP = new System.Windows.Forms.NumericUpDown();
            this.FPP = new Joaqs.UI.XpButton();
            this.nud_FPP = new System.Windows.Forms.NumericUpDown();
            this.ckb_FPP = new Joaqs.UI.XpCheckBox();
            this.ckb_FP = new Joaqs.UI.XpCheckBox();
            this.FP = new Joaqs.UI.XpButton();
            this.label8 = new System.Windows.Forms.Label();
            this.UP = new Joaqs.UI.XpButton();
            this.txt_UP = new Joaqs.UI.InputTextBox();
            this.ckb_UP = new Joaqs.UI.XpCheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.nud_FTP = new System.Windows.Forms.NumericUpDown();
            this.txt_userFTP = new Joaqs.UI.InputTextBox();
            this.txt_passFTP = new Joaqs.UI.InputTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.nud_PORT = new System.Windows.Forms.NumericUpDown();
            this.ckb_PORT = new Joaqs.UI.XpCheckBox();
            this.AGPS = new Joaqs.UI.XpButton();
            this.label5 = new System.Windows.Forms.Label();
            this.nud_AG = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.useri = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.ckb_AG = new Joaqs.UI.XpCheckBox();
            this.DS = new Joaqs.UI.XpButton();
            this.nud_DS = new System.Windows.Forms.NumericUpDown();
            this.ckb_DS = new Joaqs.UI.XpCheckBox();
            this.nud_IT = new System.Windows.Forms.NumericUpDown();
            this.ckb_IT = new Joaqs.UI.XpCheckBox();
            this.IT = new Joaqs.UI.XpButton();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.xpButton13 = new Joaqs.UI.XpButton();
            this.xpButton14 = new Joaqs.UI.XpButton();
            this.nud_DL = new System.Windows.Forms.NumericUpDown();
            this.ckb_DL = new Joaqs.UI.XpCheckBox();
            this.DL = new Joaqs.UI.XpButton();
            this.label9 = new System.Windows.Forms.Label();
            this.xpButton2 = new Joaqs.UI.XpButton();
            this.xpButton3 = new Joaqs.UI.XpButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_FP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_FPP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_FTP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_PORT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_AG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_DS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_IT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_DL)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.Controls.Add(this.server);
            this.panel1.Controls.Add(this.xpButton1);
            this.panel1.Controls.Add(this.container);
            this.panel1.Controls.Add(this.user);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.pass);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(526, 76);
            this.panel1.TabIndex = 0;
            // 
            // server
            // 
            this.server.BackColor = System.Drawing.Color.PapayaWhip;
            this.server.ForeColor = System.Drawing.Color.Black;
            this.server.Location = new System.Drawing.Point(46, 48);
            this.server.Name = "server";
            this.server.Size = new System.Drawing.Size(142, 21);
            this.server.TabIndex = 3;
            // 
            // xpButton1
            // 
            this.xpButton1.Location = new System.Drawing.Point(190, 2);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(72, 68);
            this.xpButton1.TabIndex = 4;
            this.xpButton1.Text = "CONNECT";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // container
            // 
            this.container.Location = new System.Drawing.Point(462, 28);
            this.container.Name = "container";
            this.container.Size = new System.Drawing.Size(14, 18);
            this.container.TabIndex = 21;
            this.container.Text = "";
            this.container.Visible = false;
            // 
            // user
            // 
            this.user.BackColor = System.Drawing.Color.PapayaWhip;
            this.user.ForeColor = System.Drawing.Color.Black;
            this.user.Location = new System.Drawing.Point(46, 4);
            this.user.Name = "user";
            this.user.Size = new System.Drawing.Size(142, 20);
            this.user.TabIndex = 1;
            this.user.Text = "";
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.MidnightBlue;
            this.label1.Location = new System.Drawing.Point(8, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 16);
            this.label1.TabIndex = 16;
            this.label1.Text = "user";
            // 
            // pass
            // 
            this.pass.BackColor = System.Drawing.Color.PapayaWhip;
            this.pass.ForeColor = System.Drawing.Color.Black;
            this.pass.Location = new System.Drawing.Point(46, 26);
            this.pass.Name = "pass";
            this.pass.PasswordChar = '*';
            this.pass.Size = new System.Drawing.Size(142, 20);
            this.pass.TabIndex = 2;
            this.pass.Text = "";
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.Color.MidnightBlue;
            this.label2.Location = new System.Drawing.Point(8, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 16);
            this.label2.TabIndex = 17;
            this.label2.Text = "pass";
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.Color.MidnightBlue;
            this.label3.Location = new System.Drawing.Point(8, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 16);
            this.label3.TabIndex = 18;
            this.label3.Text = "flota";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.LightGray;
            this.panel2.Controls.Add(this.label10);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.AGPS);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.nud_AG);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.useri);
            this.panel2.Controls.Add(this.ckb_AG);
            this.panel2.Controls.Add(this.DS);
            this.panel2.Controls.Add(this.nud_DS);
            this.panel2.Controls.Add(this.ckb_DS);
            this.panel2.Controls.Add(this.nud_IT);
            this.panel2.Controls.Add(this.ckb_IT);
            this.panel2.Controls.Add(this.IT);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.xpButton13);
            this.panel2.Controls.Add(this.xpButton14);
            this.panel2.Controls.Add(this.nud_DL);
            this.panel2.Controls.Add(this.ckb_DL);
            this.panel2.Controls.Add(this.DL);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Controls.Add(this.xpButton2);
            this.panel2.Controls.Add(this.xpButton3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 76);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(526, 431);
            this.panel2.TabIndex = 1;
            this.panel2.Visible = false;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.SteelBlue;
            this.label10.Location = new System.Drawing.Point(2, 140);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(330, 4);
            this.label10.TabIndex = 10;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.cbx_PV);
            this.panel3.Controls.Add(this.txt_PIN);
            this.panel3.Controls.Add(this.PV);
            this.panel3.Controls.Add(this.PIN);
            this.panel3.Controls.Add(this.txt_PUK);
            this.panel3.Controls.Add(this.PUK);
            this.panel3.Controls.Add(this.txt_IP);
            this.panel3.Controls.Add(this.PORT);
            this.panel3.Controls.Add(this.IP);
            this.panel3.Controls.Add(this.ckb_PV);
            this.panel3.Controls.Add(this.ckb_PIN);
            this.panel3.Controls.Add(this.ckb_PUK);
            this.panel3.Controls.Add(this.ckb_IP);
            this.panel3.Controls.Add(this.nud_FP);
            this.panel3.Controls.Add(this.FPP);
            this.panel3.Controls.Add(this.nud_FPP);
            this.panel3.Controls.Add(this.ckb_FPP);
            this.panel3.Controls.Add(this.ckb_FP);
            this.panel3.Controls.Add(this.FP);
            this.panel3.Controls.Add(this.label8);
            this.panel3.Controls.Add(this.UP);
            this.panel3.Controls.Add(this.txt_UP);
            this.panel3.Controls.Add(this.ckb_UP);
            this.panel3.Controls.Add(this.label11);
            this.panel3.Controls.Add(this.nud_FTP);
            this.panel3.Controls.Add(this.txt_userFTP);
            this.panel3.Controls.Add(this.txt_passFTP);
            this.panel3.Controls.Add(this.label12);
            this.panel3.Controls.Add(this.label13);
            this.panel3.Controls.Add(this.label14);
            this.panel3.Controls.Add(this.nud_PORT);
            this.panel3.Controls.Add(this.ckb_PORT);
            this.panel3.Location = new System.Drawing.Point(6, 142);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(328, 260);
            this.panel3.TabIndex = 9;
            // 
            // cbx_PV
            // 
            this.cbx_PV.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbx_PV.Items.AddRange(new object[] {
            "connex",
            "orange",
            "vodafone"});
            this.cbx_PV.Location = new System.Drawing.Point(107, 14);
            this.cbx_PV.Name = "cbx_PV";
            this.cbx_PV.Size = new System.Drawing.Size(92, 21);
            this.cbx_PV.TabIndex = 34;
            // 
            // txt_PIN
            // 
            this.txt_PIN.Location = new System.Drawing.Point(107, 40);
            this.txt_PIN.Name = "txt_PIN";
            this.txt_PIN.Size = new System.Drawing.Size(92, 20);
            this.txt_PIN.TabIndex = 19;
            this.txt_PIN.Text = "";
            // 
            // PV
            // 
            this.PV.Location = new System.Drawing.Point(275, 13);
            this.PV.Name = "PV";
            this.PV.Size = new System.Drawing.Size(48, 22);
            this.PV.TabIndex = 28;
            this.PV.Text = "Help";
            this.PV.Click += new System.EventHandler(this.PV_Click);
            // 
            // PIN
            // 
            this.PIN.Location = new System.Drawing.Point(275, 39);
            this.PIN.Name = "PIN";
            this.PIN.Size = new System.Drawing.Size(48, 22);
            this.PIN.TabIndex = 33;
            this.PIN.Text = "Help";
            this.PIN.Click += new System.EventHandler(this.PIN_Click);
            // 
            // txt_PUK
            // 
            this.txt_PUK.Location = new System.Drawing.Point(107, 66);
            this.txt_PUK.Name = "txt_PUK";
            this.txt_PUK.Size = new System.Drawing.Size(92, 20);
            this.txt_PUK.TabIndex = 20;
            this.txt_PUK.Text = "";
            // 
            // PUK
            // 
            this.PUK.Location = new System.Drawing.Point(275, 65);
            this.PUK.Name = "PUK";
            this.PUK.Size = new System.Drawing.Size(48, 22);
            this.PUK.TabIndex = 31;
            this.PUK.Text = "Help";
            this.PUK.Click += new System.EventHandler(this.PUK_Click);
            // 
            // txt_IP
            // 
            this.txt_IP.Location = new System.Drawing.Point(107, 92);
            this.txt_IP.Name = "txt_IP";
            this.txt_IP.Size = new System.Drawing.Size(168, 20);
            this.txt_IP.TabIndex = 18;
            this.txt_IP.Text = "";
            // 
            // PORT
            // 
            this.PORT.Location = new System.Drawing.Point(275, 117);
            this.PORT.Name = "PORT";
            this.PORT.Size = new System.Drawing.Size(48, 22);
            this.PORT.TabIndex = 30;
            this.PORT.Text = "Help";
            this.PORT.Click += new System.EventHandler(this.PORT_Click);
            // 
            // IP
            // 
            this.IP.Location = new System.Drawing.Point(275, 91);
            this.IP.Name = "IP";
            this.IP.Size = new System.Drawing.Size(48, 22);
            this.IP.TabIndex = 29;
            this.IP.Text = "Help";
            this.IP.Click += new System.EventHandler(this.IP_Click);
            // 
            // ckb_PV
            // 
            this.ckb_PV.Location = new System.Drawing.Point(5, 14);
            this.ckb_PV.Name = "ckb_PV";
            this.ckb_PV.Size = new System.Drawing.Size(104, 20);
            this.ckb_PV.TabIndex = 12;
            this.ckb_PV.Text = "Provider";
            // 
            // ckb_PIN
            // 
            this.ckb_PIN.Location = new System.Drawing.Point(5, 40);
            this.ckb_PIN.Name = "ckb_PIN";
            this.ckb_PIN.Size = new System.Drawing.Size(104, 20);
            this.ckb_PIN.TabIndex = 13;
            this.ckb_PIN.Text = "PIN";
            // 
            // ckb_PUK
            // 
            this.ckb_PUK.Location = new System.Drawing.Point(5, 66);
            this.ckb_PUK.Name = "ckb_PUK";
            this.ckb_PUK.Size = new System.Drawing.Size(104, 20);
            this.ckb_PUK.TabIndex = 10;
            this.ckb_PUK.Text = "PUK";
            // 
            // ckb_IP
            // 
            this.ckb_IP.Location = new System.Drawing.Point(5, 92);
            this.ckb_IP.Name = "ckb_IP";
            this.ckb_IP.Size = new System.Drawing.Size(104, 20);
            this.ckb_IP.TabIndex = 11;
            this.ckb_IP.Text = "Adresa server";
            // 
            // nud_FP
            // 
            this.nud_FP.Location = new System.Drawing.Point(107, 144);
            this.nud_FP.Maximum = new decimal(new int[] {
            80,
            0,
            0,
            0});
            this.nud_FP.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_FP.Name = "nud_FP";
            this.nud_FP.Size = new System.Drawing.Size(92, 20);
            this.nud_FP.TabIndex = 23;
            this.nud_FP.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            // 
            // FPP
            // 
            this.FPP.Location = new System.Drawing.Point(275, 169);
            this.FPP.Name = "FPP";
            this.FPP.Size = new System.Drawing.Size(48, 22);
            this.FPP.TabIndex = 32;
            this.FPP.Text = "Help";
            this.FPP.Click += new System.EventHandler(this.FPP_Click);
            // 
            // nud_FPP
            // 
            this.nud_FPP.Location = new System.Drawing.Point(107, 170);
            this.nud_FPP.Maximum = new decimal(new int[] {
            80,
            0,
            0,
            0});
            this.nud_FPP.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_FPP.Name = "nud_FPP";
            this.nud_FPP.Size = new System.Drawing.Size(92, 20);
            this.nud_FPP.TabIndex = 24;
            this.nud_FPP.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            // 
            // ckb_FPP
            // 
            this.ckb_FPP.Location = new System.Drawing.Point(5, 170);
            this.ckb_FPP.Name = "ckb_FPP";
            this.ckb_FPP.Size = new System.Drawing.Size(112, 20);
            this.ckb_FPP.TabIndex = 17;
            this.ckb_FPP.Text = "Sterge primele";
            // 
            // ckb_FP
            // 
            this.ckb_FP.Location = new System.Drawing.Point(5, 144);
            this.ckb_FP.Name = "ckb_FP";
            this.ckb_FP.Size = new System.Drawing.Size(108, 20);
            this.ckb_FP.TabIndex = 14;
            this.ckb_FP.Text = "Sterge portia";
            // 
            // FP
            // 
            this.FP.Location = new System.Drawing.Point(275, 143);
            this.FP.Name = "FP";
            this.FP.Size = new System.Drawing.Size(48, 22);
            this.FP.TabIndex = 27;
            this.FP.Text = "Help";
            this.FP.Click += new System.EventHandler(this.FP_Click);
            // 
            // label8
            // 
            this.label8.ForeColor = System.Drawing.Color.SteelBlue;
            this.label8.Location = new System.Drawing.Point(202, 172);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(48, 16);
            this.label8.TabIndex = 25;
            this.label8.Text = "portii";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UP
            // 
            this.UP.Location = new System.Drawing.Point(275, 195);
            this.UP.Name = "UP";
            this.UP.Size = new System.Drawing.Size(48, 22);
            this.UP.TabIndex = 26;
            this.UP.Text = "Help";
            this.UP.Click += new System.EventHandler(this.UP_Click);
            // 
            // txt_UP
            // 
            this.txt_UP.Location = new System.Drawing.Point(46, 216);
            this.txt_UP.Name = "txt_UP";
            this.txt_UP.Size = new System.Drawing.Size(276, 20);
            this.txt_UP.TabIndex = 21;
            this.txt_UP.Text = "";
            // 
            // ckb_UP
            // 
            this.ckb_UP.Location = new System.Drawing.Point(5, 196);
            this.ckb_UP.Name = "ckb_UP";
            this.ckb_UP.Size = new System.Drawing.Size(104, 20);
            this.ckb_UP.TabIndex = 15;
            this.ckb_UP.Text = "Adresa update";
            // 
            // label11
            // 
            this.label11.ForeColor = System.Drawing.Color.SteelBlue;
            this.label11.Location = new System.Drawing.Point(4, 218);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(48, 16);
            this.label11.TabIndex = 25;
            this.label11.Text = "Server";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nud_FTP
            // 
            this.nud_FTP.Location = new System.Drawing.Point(32, 238);
            this.nud_FTP.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nud_FTP.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_FTP.Name = "nud_FTP";
            this.nud_FTP.Size = new System.Drawing.Size(58, 20);
            this.nud_FTP.TabIndex = 23;
            this.nud_FTP.Value = new decimal(new int[] {
            28,
            0,
            0,
            0});
            // 
            // txt_userFTP
            // 
            this.txt_userFTP.Location = new System.Drawing.Point(118, 238);
            this.txt_userFTP.Name = "txt_userFTP";
            this.txt_userFTP.Size = new System.Drawing.Size(86, 20);
            this.txt_userFTP.TabIndex = 22;
            this.txt_userFTP.Text = "";
            // 
            // txt_passFTP
            // 
            this.txt_passFTP.Location = new System.Drawing.Point(236, 238);
            this.txt_passFTP.Name = "txt_passFTP";
            this.txt_passFTP.Size = new System.Drawing.Size(86, 20);
            this.txt_passFTP.TabIndex = 22;
            this.txt_passFTP.Text = "";
            // 
            // label12
            // 
            this.label12.ForeColor = System.Drawing.Color.SteelBlue;
            this.label12.Location = new System.Drawing.Point(4, 240);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(28, 16);
            this.label12.TabIndex = 25;
            this.label12.Text = "Port";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label13
            // 
            this.label13.ForeColor = System.Drawing.Color.SteelBlue;
            this.label13.Location = new System.Drawing.Point(92, 240);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(28, 16);
            this.label13.TabIndex = 25;
            this.label13.Text = "User";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.ForeColor = System.Drawing.Color.SteelBlue;
            this.label14.Location = new System.Drawing.Point(206, 240);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(32, 16);
            this.label14.TabIndex = 25;
            this.label14.Text = "Pass";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nud_PORT
            // 
            this.nud_PORT.Location = new System.Drawing.Point(107, 118);
            this.nud_PORT.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nud_PORT.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_PORT.Name = "nud_PORT";
            this.nud_PORT.Size = new System.Drawing.Size(92, 20);
            this.nud_PORT.TabIndex = 23;
            this.nud_PORT.Value = new decimal(new int[] {
            2004,
            0,
            0,
            0});
            // 
            // ckb_PORT
            // 
            this.ckb_PORT.Location = new System.Drawing.Point(5, 118);
            this.ckb_PORT.Name = "ckb_PORT";
            this.ckb_PORT.Size = new System.Drawing.Size(104, 20);
            this.ckb_PORT.TabIndex = 16;
            this.ckb_PORT.Text = "Port server";
            // 
            // AGPS
            // 
            this.AGPS.Location = new System.Drawing.Point(282, 40);
            this.AGPS.Name = "AGPS";
            this.AGPS.Size = new System.Drawing.Size(48, 22);
            this.AGPS.TabIndex = 8;
            this.AGPS.Text = "Help";
            this.AGPS.Click += new System.EventHandler(this.xpButton2_Click);
            // 
            // label5
            // 
            this.label5.ForeColor = System.Drawing.Color.SteelBlue;
            this.label5.Location = new System.Drawing.Point(210, 43);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 16);
            this.label5.TabIndex = 7;
            this.label5.Text = "secunde";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nud_AG
            // 
            this.nud_AG.Location = new System.Drawing.Point(116, 41);
            this.nud_AG.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nud_AG.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nud_AG.Name = "nud_AG";
            this.nud_AG.Size = new System.Drawing.Size(92, 20);
            this.nud_AG.TabIndex = 6;
            this.nud_AG.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.SteelBlue;
            this.label4.Location = new System.Drawing.Point(120, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 24);
            this.label4.TabIndex = 4;
            this.label4.Text = "RULES";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // useri
            // 
            this.useri.BackColor = System.Drawing.Color.PapayaWhip;
            this.useri.CheckBoxes = true;
            this.useri.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.useri.Dock = System.Windows.Forms.DockStyle.Right;
            this.useri.FullRowSelect = true;
            this.useri.GridLines = true;
            this.useri.Location = new System.Drawing.Point(334, 0);
            this.useri.MultiSelect = false;
            this.useri.Name = "useri";
            this.useri.Size = new System.Drawing.Size(192, 431);
            this.useri.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.useri.TabIndex = 2;
            this.useri.View = System.Windows.Forms.View.Details;
            this.useri.DoubleClick += new System.EventHandler(this.useri_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Masina";
            this.columnHeader1.Width = 120;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "On-line";
            this.columnHeader2.Width = 50;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Parametri";
            this.columnHeader3.Width = 0;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "NEW";
            // 
            // ckb_AG
            // 
            this.ckb_AG.Location = new System.Drawing.Point(5, 41);
            this.ckb_AG.Name = "ckb_AG";
            this.ckb_AG.Size = new System.Drawing.Size(104, 20);
            this.ckb_AG.TabIndex = 3;
            this.ckb_AG.Text = "Achizitie GPS";
            // 
            // DS
            // 
            this.DS.Location = new System.Drawing.Point(282, 66);
            this.DS.Name = "DS";
            this.DS.Size = new System.Drawing.Size(48, 22);
            this.DS.TabIndex = 8;
            this.DS.Text = "Help";
            this.DS.Click += new System.EventHandler(this.DS_Click);
            // 
            // nud_DS
            // 
            this.nud_DS.Location = new System.Drawing.Point(116, 67);
            this.nud_DS.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.nud_DS.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nud_DS.Name = "nud_DS";
            this.nud_DS.Size = new System.Drawing.Size(92, 20);
            this.nud_DS.TabIndex = 6;
            this.nud_DS.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // ckb_DS
            // 
            this.ckb_DS.Location = new System.Drawing.Point(5, 67);
            this.ckb_DS.Name = "ckb_DS";
            this.ckb_DS.Size = new System.Drawing.Size(108, 20);
            this.ckb_DS.TabIndex = 3;
            this.ckb_DS.Text = "Dimensiune send";
            // 
            // nud_IT
            // 
            this.nud_IT.Location = new System.Drawing.Point(116, 93);
            this.nud_IT.Maximum = new decimal(new int[] {
            18000,
            0,
            0,
            0});
            this.nud_IT.Minimum = new decimal(new int[] {
            18,
            0,
            0,
            0});
            this.nud_IT.Name = "nud_IT";
            this.nud_IT.Size = new System.Drawing.Size(92, 20);
            this.nud_IT.TabIndex = 6;
            this.nud_IT.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // ckb_IT
            // 
            this.ckb_IT.Location = new System.Drawing.Point(5, 93);
            this.ckb_IT.Name = "ckb_IT";
            this.ckb_IT.Size = new System.Drawing.Size(112, 20);
            this.ckb_IT.TabIndex = 3;
            this.ckb_IT.Text = "Interval transmisie";
            // 
            // IT
            // 
            this.IT.Location = new System.Drawing.Point(282, 92);
            this.IT.Name = "IT";
            this.IT.Size = new System.Drawing.Size(48, 22);
            this.IT.TabIndex = 8;
            this.IT.Text = "Help";
            this.IT.Click += new System.EventHandler(this.IT_Click);
            // 
            // label6
            // 
            this.label6.ForeColor = System.Drawing.Color.SteelBlue;
            this.label6.Location = new System.Drawing.Point(210, 95);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(48, 16);
            this.label6.TabIndex = 7;
            this.label6.Text = "secunde";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.ForeColor = System.Drawing.Color.SteelBlue;
            this.label7.Location = new System.Drawing.Point(210, 69);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 16);
            this.label7.TabIndex = 7;
            this.label7.Text = "bytes";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // xpButton13
            // 
            this.xpButton13.Location = new System.Drawing.Point(26, 406);
            this.xpButton13.Name = "xpButton13";
            this.xpButton13.Size = new System.Drawing.Size(66, 22);
            this.xpButton13.TabIndex = 8;
            this.xpButton13.Text = "SET";
            this.xpButton13.Click += new System.EventHandler(this.xpButton13_Click);
            // 
            // xpButton14
            // 
            this.xpButton14.Location = new System.Drawing.Point(245, 406);
            this.xpButton14.Name = "xpButton14";
            this.xpButton14.Size = new System.Drawing.Size(66, 22);
            this.xpButton14.TabIndex = 8;
            this.xpButton14.Text = "EXIT";
            this.xpButton14.Click += new System.EventHandler(this.xpButton14_Click);
            // 
            // nud_DL
            // 
            this.nud_DL.Location = new System.Drawing.Point(116, 118);
            this.nud_DL.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
            this.nud_DL.Name = "nud_DL";
            this.nud_DL.Size = new System.Drawing.Size(92, 20);
            this.nud_DL.TabIndex = 6;
            // 
            // ckb_DL
            // 
            this.ckb_DL.Location = new System.Drawing.Point(6, 118);
            this.ckb_DL.Name = "ckb_DL";
            this.ckb_DL.Size = new System.Drawing.Size(112, 20);
            this.ckb_DL.TabIndex = 3;
            this.ckb_DL.Text = "Delay conectare";
            // 
            // DL
            // 
            this.DL.Location = new System.Drawing.Point(282, 118);
            this.DL.Name = "DL";
            this.DL.Size = new System.Drawing.Size(48, 22);
            this.DL.TabIndex = 8;
            this.DL.Text = "Help";
            this.DL.Click += new System.EventHandler(this.xpButton2_Click_1);
            // 
            // label9
            // 
            this.label9.ForeColor = System.Drawing.Color.SteelBlue;
            this.label9.Location = new System.Drawing.Point(210, 120);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(48, 16);
            this.label9.TabIndex = 7;
            this.label9.Text = "secunde";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // xpButton2
            // 
            this.xpButton2.Location = new System.Drawing.Point(99, 406);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(66, 22);
            this.xpButton2.TabIndex = 8;
            this.xpButton2.Text = "RESTART";
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click_2);
            // 
            // xpButton3
            // 
            this.xpButton3.Location = new System.Drawing.Point(172, 406);
            this.xpButton3.Name = "xpButton3";
            this.xpButton3.Size = new System.Drawing.Size(66, 22);
            this.xpButton3.TabIndex = 8;
            this.xpButton3.Text = "REFRESH";
            this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(526, 507);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "Form1";
            this.Text = "Form1";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nud_FP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_FPP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_FTP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_PORT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_AG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_DS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_IT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_DL)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs the message loop until Application.Exit or until this form closes.
			Application.Run(new Form1());
		}

        private void xpButton14_Click(object sender, System.EventArgs e)
        {
            // Called by EXIT; Application.Exit ends the whole program, not only this form.
            Application.Exit();
        }

        private void xpButton1_Click(object sender, System.EventArgs e)
        {
            // A server name must have at least 2 characters, user and pass at least 1; the first
            // failed check shows its message and nothing is sent.
            if (server.Text.Length < 2) MessageBox.Show("Nu ati ales nici un server");
            else if (user.Text.Length < 1) MessageBox.Show("Nu ati introdus nici un user");
            else if (pass.Text.Length < 1) MessageBox.Show("Nu ati introdus nici o parola");
            else
            {
                // servere must still match the combo item for item, or the index picks the wrong
                // host.
                string[] pp = servere.Split('\t');
                WebClient req = new WebClient();
                try
                {
                    // User and pass are URL-escaped; ran_dom is the current millisecond (0 to
                    // 999), so consecutive requests usually differ in URL. The temp folder must
                    // exist, or the download fails into the catch below.
                    req.DownloadFile("http://" + pp[server.SelectedIndex] + "/gps/cars_rules.php?user=" + Uri.EscapeDataString(user.Text) + "&pass=" + Uri.EscapeDataString(pass.Text) + "&ran_dom=" + DateTime.Now.Millisecond, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "cars.txt");
                }
                catch (Exception E) { MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n" + E.ToString()); return; }
                // LoadFile replaces the whole text of container, so nothing from an earlier reply
                // is left over.
                container.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "cars.txt", System.Windows.Forms.RichTextBoxStreamType.PlainText);
                // Keeps everything after the first "<body>"; without that tag IndexOf gives -1 and
                // the cut starts at index 5.
                string cont = container.Text.Substring(container.Text.IndexOf("<body>") + 6);
                // With no "<br>" after index 0 the reply is not a list: its body text is shown as
                // a message, or the default "no vehicles" text when the body is empty.
                if (cont.IndexOf("<br>") < 1) MessageBox.Show(cont.Replace("</body></html>", "").Length > 0 ? cont.Replace("</body></html>", "") : "Nu aveti nici o masina la care sa puteti defini noi reguli!");
                else
                {
                    // Expected body: a version field, "~~", records ending in "<br>", fields split
                    // by "<>", then "</body>"; "5~~c1<>p<>n<br>c2<>q<>m<br></body>" gives ver "5"
                    // and records "c1\tp\tn" and "c2\tq\tm".
                    string ver = cont.Substring(0, cont.IndexOf("~~"));
                    cont = cont.Substring(cont.IndexOf("~~") + 2);
                    // Cuts at the last "<br></body>" first, so the final split item is not empty.
                    cont = cont.Substring(0, cont.IndexOf("<br></body>")).Replace("<br>", "\n").Replace("<>","\t");
                    string[] a = cont.Split('\n');
                    useri.Items.Clear();
                    masinile = "";
                    string[] pars;
                    for (int i = 0; i < a.Length; i++)
                    {
                        pars = a[i].Split('\t');
                        // Each record must have at least three fields or pars[2] throws; every
                        // vehicle starts as offline "N".
                        useri.Items.Add(new ListViewItem(new string[] { pars[0], "N", pars[1], pars[2] }));
                        // Joined with ';', the separator online.php gets; names are put in the URL
                        // as they are.
                        masinile += (masinile.Length > 0 ? ";" : "") + pars[0];
                    }

                    try
                    {
                        // Second request of the connect sequence; it runs only if the vehicle list
                        // parsed, and it overwrites temp/online.txt.
                        req.DownloadFile("http://" + pp[server.SelectedIndex] + "/gps/online.php?cars=" + masinile + "&ran_dom=" + DateTime.Now.Millisecond, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "online.txt");
                    }
                    catch (Exception E) { MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n" + E.ToString()); return; }
                    container.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "online.txt", System.Windows.Forms.RichTextBoxStreamType.PlainText);
                    cont = container.Text.Substring(container.Text.IndexOf("<body>") + 6);

                    // Any "Eroare" in the body is treated as failure and shown; the list then
                    // stays with every vehicle at "N".
                    if (cont.IndexOf("Eroare") >= 0) MessageBox.Show(cont.Replace("</body></html>", ""));
                    else
                    {
                        // Online names come separated by ';' up to "</body>"; each matching row
                        // turns to "Y", only the first match per name, and unknown names are
                        // ignored.
                        cont = cont.Substring(0, cont.IndexOf("</body>")).Replace(";", "\n");
                        string[] b = cont.Split('\n');
                        for (int i = 0; i < b.Length; i++)
                        {
                            for (int j = 0; j < useri.Items.Count; j++)
                                if (useri.Items[j].SubItems[0].Text == b[i])
                                {
                                    useri.Items[j].SubItems[1].Text = "Y";
                                    break;
                                }  
                        }

                        // Only a fully successful login reaches this: the window grows and panel2
                        // replaces panel1.
                        this.Size = new System.Drawing.Size(534, 460);

                        // restrictie pentru userul 5
                        panel2.Visible = true;
                        panel1.Visible = false;
                        // With version "5" the RESTART button and panel3 (provider, PIN, PUK,
                        // server, port, flash and update rows) are hidden, so SET can only carry
                        // the first four parameters.
                        if (ver == "5")
                        {
                            xpButton2.Visible = false;
                            panel3.Visible = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Help for the GPS acquisition row; every Help handler fills mesaj, focuses the dialog's
        /// button and shows it modally. The 3 to 255 range in the text matches nud_AG's limits.
        /// </summary>
        private void xpButton2_Click(object sender, System.EventArgs e)
        {
            Help H = new Help();
            H.mesaj.Text = "\tAceast parametru reprezinta intervalul la care sunt achizitionate pozitiile masinii de catre GPS.\r\n\tDe exemplu, daca alegeti valoarea 3 pentru acest parametru atunci pozitia masinii va fi preluata de GPS din 3 in 3 secunde, astfel incat veti putea vedea pe harta pozitiile succesive din 3 in 3 secunde ale masinii.\r\n\tValoarea acestuia este in secunde si poate lua valori intre 3 si 255 de secunde.\r\n\tPentru alte valori comunicati cererea furnizorului si se rezolva in cateva minute.";
            H.xpButton1.Select();
            H.ShowDialog();
        }

        /// <summary>
        /// Help for the send size row; nud_DS accepts 30 to 5000.
        /// </summary>
        private void DS_Click(object sender, System.EventArgs e)
        {
            Help H = new Help();
            H.mesaj.Text = "\tAceast parametru seteaza numarul de bytes memorati de unitatea mobila de la care se decide trimiterea datelor spre server.\r\n\tCa idee, un sfert de ora de deplasare continua necesita in jur de 1000 iar un sfert de ora de stationare in jur de 90.\r\n\tDatele vor fi transmise mai des sau mai rar dupa se misca autovehicolul.\r\n\tAcest parametru se afla la concurenta cu parametrul <Interval transmisie>.";
            H.xpButton1.Select();
            H.ShowDialog();
        }

        /// <summary>
        /// Help for the transmit interval row; nud_IT accepts 18 to 18000.
        /// </summary>
        private void IT_Click(object sender, System.EventArgs e)
        {
            Help H = new Help();
            H.mesaj.Text = "\tAceast parametru seteaza intervalele de timp (in secunde) la care se va face trimiterea datelor memorate pe unitatea mobila catre server.\r\n\tDatele vor fi transmise la fel de des indiferent de cum se misca autovehicolul.\r\n\tAcest parametru se afla la concurenta cu parametrul <Dimensiune send>. Cei doi parametrii lucreaza conjugat, in sensul ca transmisia se va face la indeplinirea primului dintre cei doi parametrii.\r\n\tDe exemplu, daca doriti ca datele sa vina mai des cand masina se misca si mai rar cand sta pe loc, dar nu mai rar de un minut, atunci setati acest parametru la 60 de secunde si parametrul <Dimensiune send> la 30.\r\n\tIn orice caz, acest parametru nu are sens sa fie mai mic decat intervalul de achizitie de la GPS, in caz contrar datele vor fi trimise la un interval de timp egal cu maximul dintre cele doua.";
            H.xpButton1.Select();
            H.ShowDialog();
        }

        /// <summary>
        /// Wired to the DL button: help for the reconnect delay row, where nud_DL accepts 0 to
        /// 86400.
        /// </summary>
        private void xpButton2_Click_1(object sender, System.EventArgs e)
        {
            Help H = new Help();
            H.mesaj.Text = "\tAceast parametru seteaza intervalul de timp (in secunde) dupa care se va incerca reconectarea la server daca s-a pierdut conexiunea.";
            H.xpButton1.Select();
            H.ShowDialog();
        }

        /// <summary>
        /// Help for the provider row; cbx_PV is a DropDownList, so only its three fixed entries can
        /// be chosen.
        /// </summary>
        private void PV_Click(object sender, System.EventArgs e)
        {
            Help H = new Help();
            H.mesaj.Text = "\tAceast parametru seteaza providerul de GPRS caruia ii apartine cartela aflata in unitatea mobila.";
            H.xpButton1.Select();
            H.ShowDialog();
        }

        private void PIN_Click(object sender, System.EventArgs e)
        {
            Help H = new Help();
            H.mesaj.Text = "\tAceast parametru seteaza PIN-ul cartelei aflata in unitatea mobila.";
            H.xpButton1.Select();
            H.ShowDialog();
        }

        private void PUK_Click(object sender, System.EventArgs e)
        {
            Help H = new Help();
            H.mesaj.Text = "\tAceast parametru seteaza PUK-ul cartelei aflata in unitatea mobila.";
            H.xpButton1.Select();
            H.ShowDialog();
        }

        private void IP_Click(object sender, System.EventArgs e)
        {
            Help H = new Help();
            H.mesaj.Text = "\tAceast parametru seteaza IP-ul sau adresa serverului cu care comunica unitatea mobila.";
            H.xpButton1.Select();
            H.ShowDialog();
        }

        /// <summary>
        /// Help for the server port row; nud_PORT accepts 1 to 65535 and starts at 2004.
        /// </summary>
        private void PORT_Click(object sender, System.EventArgs e)
        {
            Help H = new Help();
            H.mesaj.Text = "\tAceast parametru seteaza port-ul pe care comunica unitatea mobila cu serverul.";
            H.xpButton1.Select();
            H.ShowDialog();
        }

        /// <summary>
        /// Help for deleting one flash portion; nud_FP accepts 1 to 80, matching the 80 portions
        /// the text describes.
        /// </summary>
        private void FP_Click(object sender, System.EventArgs e)
        {
            Help H = new Help();
            H.mesaj.Text = "\tIn caz ca apar disfunctii in stocarea datelor in memoria flash a unitatii mobile exista posibilitatea sa stergem o parte din date.\r\n\tStocarea datelor se face in 80 de portii, acest parametru identificand care din aceste portii va fi stearsa.\r\n\tPrimele 79 de portii sunt de maxim 500 bytes, cea de a 80 fiind de dimensiune nelimitata si cea mai critica in caz de disfunctii. La o stocare cu probleme se va incerca in primul rand stergerea acesteia.";
            H.xpButton1.Select();
            H.ShowDialog();
        }

        /// <summary>
        /// Help for deleting the leading flash portions; nud_FPP has the same 1 to 80 range.
        /// </summary>
        private void FPP_Click(object sender, System.EventArgs e)
        {
            Help H = new Help();
            H.mesaj.Text = "\tIn caz ca apar disfunctii in stocarea datelor in memoria flash a unitatii mobile exista posibilitatea sa stergem o parte din date.\r\n\tStocarea datelor se face in 80 de portii, acest parametru identificand pana la a cata din aceste portii, incepand cu prima, vor fi sterse.";
            H.xpButton1.Select();
            H.ShowDialog();
        }

        /// <summary>
        /// Help for the update row; the port, user and pass boxes under it go into the same
        /// parameter.
        /// </summary>
        private void UP_Click(object sender, System.EventArgs e)
        {
            Help H = new Help();
            H.mesaj.Text = "\tReprezinta adresa FTP de la care va fi incarcata noua versiune a programului de pe unitatea mobila.";
            H.xpButton1.Select();
            H.ShowDialog();
        }

        /// <summary>
        /// Returns true when the one-character string parses as an int, as for '0' to '9';
        /// characters such as ' ' or '-' fail the parse and return false through the catch.
        /// </summary>
        public bool isdigit(char a)
        {
            try { int k = int.Parse(a.ToString()); return true; }
            catch { return false; }
        }

        private void xpButton13_Click(object sender, System.EventArgs e)
        {
            // Row 0 holds "1" for each checked rule and row 1 its value; column i is sent as code
            // i+1: AG 1, DS 2, IT 3, DL 4, PV 5, PIN 6, PUK 7, IP 8, PORT 9, FP 10, FPP 11, UP 12.
            string[,] pp = new string[2, 12];
            string parametri = "";
            // Local list joined by ','; it hides the field of the same name, which stays
            // ';'-joined for online.php.
            string masinile = "";
            // AG
            if (ckb_AG.Checked)
            {
                pp[0, 0] = "1";
                // The up-down boxes have no decimal places, so a value such as 3 is sent as "3".
                pp[1, 0] = nud_AG.Value.ToString();
            }
            // DS
            if (ckb_DS.Checked)
            {
                pp[0, 1] = "1";
                pp[1, 1] = nud_DS.Value.ToString();
            }
            // IT
            if (ckb_IT.Checked)
            {
                pp[0, 2] = "1";
                pp[1, 2] = nud_IT.Value.ToString();
            }
            // DL
            if (ckb_DL.Checked)
            {
                pp[0, 3] = "1";
                pp[1, 3] = nud_DL.Value.ToString();
            }
            // PV
            if (ckb_PV.Checked)
            {
                // Every validation failure returns before any request, so nothing is sent when one
                // checked rule is invalid.
                if (cbx_PV.Text.Length < 1)
                {
                    MessageBox.Show("Ati bifat schimbarea provider-ului dar nu ati ales nici un provider!");
                    return;
                }
                pp[0, 4] = "1";
                pp[1, 4] = cbx_PV.Text;
            }
            // PIN
            if (ckb_PIN.Checked)
            {
                // The trimmed text is written back into the box, so the user sees what was checked
                // and sent.
                txt_PIN.Text = txt_PIN.Text.Trim();
                // Exactly 4 characters, each checked with isdigit; "12a4" stops at position 3. PUK
                // below uses the same rule with 8.
                if (txt_PIN.Text.Length != 4)
                {
                    MessageBox.Show("PIN-ul trebuie sa aiba fix 4 cifre.");
                    return;
                }
                for (int i = 0; i < 4; i++)
                    if (!isdigit(txt_PIN.Text[i]))
                    {
                        MessageBox.Show("Pozitia " + (i + 1).ToString() + " din PIN nu este cifra!");
                        return;
                    }
                pp[0, 5] = "1";
                pp[1, 5] = txt_PIN.Text;
            }
            // PUK
            if (ckb_PUK.Checked)
            {
                txt_PUK.Text = txt_PUK.Text.Trim();
                if (txt_PUK.Text.Length != 8)
                {
                    MessageBox.Show("PUK-ul trebuie sa aiba fix 8 cifre.");
                    return;
                }
                for (int i = 0; i < 8; i++)
                    if (!isdigit(txt_PUK.Text[i]))
                    {
                        MessageBox.Show("Pozitia " + (i + 1).ToString() + " din PUK nu este cifra!");
                        return;
                    }
                pp[0, 6] = "1";
                pp[1, 6] = txt_PUK.Text;
            }
            // IP
            if (ckb_IP.Checked)
            {
                // Only trimmed; the value may be empty and is sent as typed.
                txt_IP.Text = txt_IP.Text.Trim();
                pp[0, 7] = "1";
                pp[1, 7] = txt_IP.Text;
            }
            // PORT
            if (ckb_PORT.Checked)
            {
                pp[0, 8] = "1";
                pp[1, 8] = nud_PORT.Value.ToString();
            }
            // FP
            if (ckb_FP.Checked)
            {
                pp[0, 9] = "1";
                pp[1, 9] = nud_FP.Value.ToString();
            }
            // FPP
            if (ckb_FPP.Checked)
            {
                pp[0, 10] = "1";
                pp[1, 10] = nud_FPP.Value.ToString();
            }
            // UP
            if (ckb_UP.Checked)
            {
                txt_UP.Text = txt_UP.Text.Trim();
                txt_userFTP.Text = txt_userFTP.Text.Trim();
                txt_passFTP.Text = txt_passFTP.Text.Trim();
                // ';' separates the fields of the update value and ',' separates the whole
                // parametri string, so either character in user or pass would shift the fields.
                if (txt_userFTP.Text.IndexOf(";") >= 0 || txt_userFTP.Text.IndexOf(",") >= 0 || txt_passFTP.Text.IndexOf(";") >= 0 || txt_passFTP.Text.IndexOf(",") >= 0)
                {
                    MessageBox.Show("Userul si parola pentru FTP nu pot contine ';' sau ','");
                    return;
                }
                pp[0, 11] = "1";
                // Server "srv", port 28, user "u" and pass "p" give "srv;28;u;p", sent as code 12.
                pp[1, 11] = txt_UP.Text + ";" + nud_FTP.Value.ToString() + ";" + txt_userFTP.Text + ";" + txt_passFTP.Text;
            }

            // prelucram masinile bifate
            if (useri.CheckedItems.Count < 1) MessageBox.Show("Nu ati bifat nici o masina la care sa aplicati noile reguli!");
            else
            {
                // Names follow the order of CheckedItems; "c1" and "c2" give "c1,c2".
                for (int i = 0; i < useri.CheckedItems.Count; i++)
                    masinile += (masinile.Length > 0 ? "," : "") + useri.CheckedItems[i].SubItems[0].Text;

                int nr = 0;
                for (int i = 0; i < 12; i++)
                    if (pp[0, i] == "1")
                    {
                        // Pairs of code and value, all comma-joined: AG at 3 plus PORT at 2004
                        // give "1,3,9,2004".
                        parametri += (parametri.Length > 0 ? "," : "") + (i + 1).ToString() + "," + pp[1, i];
                        nr++;
                    }

                // nr counts the checked rules; vehicles checked with no rule checked send nothing.
                if (nr == 0) MessageBox.Show("Nu ati bifat nici o regula care sa se aplice masinilor bifate!");
                else
                {
                    string[] pp2 = servere.Split('\t');
                    WebClient req = new WebClient();
                    try
                    {
                        // The request carries only cars and pars, with no user or pass, and its
                        // reply goes to temp/rules.txt.
                        req.DownloadFile("http://" + pp2[server.SelectedIndex] + "/gps/rules.php?cars=" + masinile + "&pars=" + parametri + "&ran_dom=" + DateTime.Now.Millisecond, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "rules.txt");
                    }
                    catch (Exception E) { MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n" + E.ToString()); return; }
                    container.Text = "";
                    container.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "rules.txt", System.Windows.Forms.RichTextBoxStreamType.PlainText);
                    string cont = container.Text.Substring(container.Text.IndexOf("<body>") + 6);
                    // This reply is tested for "ERROR" in capitals, while the online reply is
                    // tested for "Eroare".
                    if (cont.IndexOf("ERROR") >= 0) MessageBox.Show(cont.Replace("</body></html>", ""));
                    else
                    {
                        // On success ';' and "<br>" both become line breaks, so each part of the
                        // reply shows on its own line.
                        cont = cont.Substring(0, cont.IndexOf("</body>")).Replace(";", "\n");
                        MessageBox.Show(cont.Replace("<br>", "\r\n"));
                    }
                }
            }
        }

        /// <summary>
        /// RESTART: sends the checked names, comma-joined, with the escaped login to restart.php,
        /// and handles the reply as SET does.
        /// </summary>
        private void xpButton2_Click_2(object sender, System.EventArgs e)
        {
            if (useri.CheckedItems.Count < 1) MessageBox.Show("Nu ati bifat nici o masina pentru restartarea unitatii mobile!");
            else
            {
                string masinile = "";
                for (int i = 0; i < useri.CheckedItems.Count; i++)
                    masinile += (masinile.Length > 0 ? "," : "") + useri.CheckedItems[i].SubItems[0].Text;

                string[] pp2 = servere.Split('\t');
                WebClient req = new WebClient();
                try
                {
                    req.DownloadFile("http://" + pp2[server.SelectedIndex] + "/gps/restart.php?cars=" + masinile + "&user=" + Uri.EscapeDataString(user.Text) + "&pass=" + Uri.EscapeDataString(pass.Text) + "&ran_dom=" + DateTime.Now.Millisecond, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "restart.txt");
                }
                catch (Exception E) { MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n" + E.ToString()); return; }
                container.Text = "";
                container.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "restart.txt", System.Windows.Forms.RichTextBoxStreamType.PlainText);
                string cont = container.Text.Substring(container.Text.IndexOf("<body>") + 6);
                if (cont.IndexOf("ERROR") >= 0) MessageBox.Show(cont.Replace("</body></html>", ""));
                else
                {
                    cont = cont.Substring(0, cont.IndexOf("</body>")).Replace(";", "\n");
                    MessageBox.Show(cont.Replace("<br>", "\r\n"));
                }
            }
        }

        private void xpButton3_Click(object sender, System.EventArgs e)
        {
            // REFRESH: repeats the CONNECT listing without the input checks, without keeping the
            // version field and without changing panels.
            string[] pp = servere.Split('\t');
            WebClient req = new WebClient();
            try
            {
                req.DownloadFile("http://" + pp[server.SelectedIndex] + "/gps/cars_rules.php?user=" + Uri.EscapeDataString(user.Text) + "&pass=" + Uri.EscapeDataString(pass.Text) + "&ran_dom=" + DateTime.Now.Millisecond, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "cars.txt");
            }
            catch (Exception E) { MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n" + E.ToString()); return; }
            container.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "cars.txt", System.Windows.Forms.RichTextBoxStreamType.PlainText);
            string cont = container.Text.Substring(container.Text.IndexOf("<body>") + 6);
            // Skips the version and "~~"; without "~~" IndexOf gives -1 and only the first
            // character is dropped.
            cont = cont.Substring(cont.IndexOf("~~") + 2);
            if (cont.IndexOf("<br>") < 1) MessageBox.Show(cont.Replace("</body></html>", "").Length > 0 ? cont.Replace("</body></html>", "") : "Nu aveti nici o masina la care sa puteti defini noi reguli!");
            else
            {
                cont = cont.Substring(0, cont.IndexOf("<br></body>")).Replace("<br>", "\n").Replace("<>", "\t");
                string[] a = cont.Split('\n');
                // Rebuilding the list clears every checkbox and online mark, so vehicles must be
                // checked again after a refresh.
                useri.Items.Clear();
                masinile = "";
                string[] pars;
                for (int i = 0; i < a.Length; i++)
                {
                    pars = a[i].Split('\t');
                    useri.Items.Add(new ListViewItem(new string[] { pars[0], "N", pars[1], pars[2] }));
                    masinile += (masinile.Length > 0 ? ";" : "") + pars[0];
                }

                try
                {
                    // Same online.php step as in CONNECT; on failure the rows added above stay at
                    // "N".
                    req.DownloadFile("http://" + pp[server.SelectedIndex] + "/gps/online.php?cars=" + masinile + "&ran_dom=" + DateTime.Now.Millisecond, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "online.txt");
                }
                catch (Exception E) { MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n" + E.ToString()); return; }
                container.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "online.txt", System.Windows.Forms.RichTextBoxStreamType.PlainText);
                cont = container.Text.Substring(container.Text.IndexOf("<body>") + 6);

                if (cont.IndexOf("Eroare") >= 0) MessageBox.Show(cont.Replace("</body></html>", ""));
                else
                {
                    cont = cont.Substring(0, cont.IndexOf("</body>")).Replace(";", "\n");
                    string[] b = cont.Split('\n');
                    for (int i = 0; i < b.Length; i++)
                    {
                        for (int j = 0; j < useri.Items.Count; j++)
                            if (useri.Items[j].SubItems[0].Text == b[i])
                            {
                                useri.Items[j].SubItems[1].Text = "Y";
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the parameters of the double-clicked row in a message box.
        /// </summary>
        private void useri_DoubleClick(object sender, System.EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected.
            if (useri.SelectedItems.Count == 1)
            {
                string pars = useri.SelectedItems[0].SubItems[2].Text;
                // Only the values at odd positions 1, 3, ... 17 are shown, so the string needs at
                // least 18 comma-separated items or the index throws; the items at even positions
                // are not shown.
                string[] pp = pars.Split(',');
                MessageBox.Show("Masina " + useri.SelectedItems[0].SubItems[0].Text + " are parametrii:\r\n\r\n" +
                    "\tAchizitie GPS: " + pp[1] + " secunde\r\n" +
                    "\tDimensiune SEND: " + pp[3] + " bytes\r\n" +
                    "\tInterval transmisie: " + pp[5] + " secunde\r\n" +
                    "\tDelay conectare: " + pp[7] + " secunde\r\n" +
                    "\tProvider: " + pp[9] + "\r\n" +
                    "\tPIN: " + pp[11] + "\r\n" +
                    "\tPUK: " + pp[13] + "\r\n" +
                    "\tServer: " + pp[15] + ", PORT: " + pp[17]);
            }
        }
	}
}
