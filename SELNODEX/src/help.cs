/*
 * Hosts an embedded web browser that shows a map or help page, and draws points, zones, point
 * groups, programs and vehicle sensor events on it by running page JavaScript through runjava. The
 * constructor first loads about:blank and registers the form as that document's UI handler, so
 * window.external goes to PopulateClass2. It then loads the real address and fills the sensor list
 * from inputuri.txt. A hidden tabbed panel holds checkable lists read from text files under the
 * working directory. Each tab's small button switches between "View" and "Hide" and fills its
 * list, and the wide bottom button builds an XML-like string for a page function such as
 * pune_puncte. show_events builds or reuses a per-day cache by placing each logged event between
 * position fixes, then filters that cache by the vehicle and time window in argumente_vizualizare.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Web;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

namespace SELNODEX
{
	public class help : System.Windows.Forms.Form, MsHtmHstInterop.IDocHostUIHandler
	{
		/// <summary>
		/// Embedded browser that shows the page; runjava runs script in whatever document it holds
		/// at the moment of the call.
		/// </summary>
		private AxSHDocVw.AxWebBrowser axWebBrowser1;


        private System.Windows.Forms.ListView lst_gr;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        
        private Joaqs.UI.XpButton xpButton13;
		
		/// <summary>
		/// Write-only property: setting it changes the caption of xpButton1, the "Ro" help button,
		/// and there is no getter.
		/// </summary>
		public string setButtonText{
			set{
				xpButton1.Text=value;
			}
		}
		internal Joaqs.UI.XpButton xpButton1;
		internal Joaqs.UI.XpButton xpButton2;
		internal System.Windows.Forms.RichTextBox container;
        /// <summary>
        /// Route arguments read only by show_events, which splits them on ';' and expects start
        /// date-time, end date-time and vehicle name in the first three fields. A value shorter
        /// than 2 characters counts as no route chosen.
        /// </summary>
        internal string argumente_vizualizare = "";
        private Joaqs.UI.XpButton xpButton9;
        /// <summary>
        /// Tabbed side panel holding every list; it starts hidden and only xpButton7 shows or hides
        /// it.
        /// </summary>
        private System.Windows.Forms.Panel pze;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private Joaqs.UI.XpButton xpButton3;
        private System.Windows.Forms.ListView lst_tip;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private Joaqs.UI.XpButton xpButton4;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ListView lst_geof;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.TabPage tabPage4;
        private Joaqs.UI.XpButton xpButton15;
        private Joaqs.UI.XpButton xpButton16;
        /// <summary>
        /// Language name read by setlanguage(0, ...) from setari_curente.txt; the value "romana"
        /// skips all menu translation.
        /// </summary>
        internal string limbaj = "romana";
        /// <summary>
        /// Number of the current language from limbaje.txt. It stays 0 when no line matches, which
        /// turns off both translation in setlanguage and lookup in setpagelang.
        /// </summary>
        internal int index_limbaj = 0;
        /// <summary>
        /// Main form that supplies latlon_from_xy, TimeToSeconds, s_geo and gmstoseconds. show_grup
        /// and show_events call through it, so it must be non-null before those run.
        /// </summary>
        internal Form1 parinte1 = null;
        internal EditGroup parinte2 = null;
        /// <summary>
        /// Tracks which help page the Ro and En buttons loaded last, as "Ro" or "En".
        /// </summary>
        internal string lang = "Ro";
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.ListView lst_pr;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private Joaqs.UI.XpButton xpButton17;
        private Joaqs.UI.XpButton xpButton18;
        internal Joaqs.UI.XpButton xpButton7;
        private Label label1;
        private TabPage tabPage3;
        private Joaqs.UI.XpButton xpButton5;
        private System.Windows.Forms.ListView lst_ev;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private Joaqs.UI.XpButton xpButton6;
        internal double abatere_limita = 3;
        internal double stationare_limita = 2 * 60;

        /// <summary>
        /// InitializeComponent never creates this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Order matters: controls must exist before setlanguage rewrites their texts, and a
		/// document must exist before SetUIHandler can be called on it.
		/// </summary>
		public help(string address, Form1 parinte1, EditGroup parinte2)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Runs before the parent forms are set, so translation may not depend on them.
            setlanguage(0, "", "");
            this.parinte1 = parinte1;
            this.parinte2 = parinte2;
            // These four boxed values fill the by-reference flags, target frame, post data and
            // headers arguments of Navigate; 0 and empty strings ask for no special behaviour.
            object a = 0;
			object b = string.Empty;
			object c = string.Empty;
			object e = string.Empty;

			this.axWebBrowser1.Navigate("about:blank", ref a, ref b, ref c, ref e);

			// The UI handler is set on the about:blank document so that window.external and the
			// context menu rules apply before the real address loads.
			MsHtmHstInterop.ICustomDoc doc = (MsHtmHstInterop.ICustomDoc) this.axWebBrowser1.Document; //cast the HTML Document object
			doc.SetUIHandler(this); //Implement the IDocHostUIHandler interface


			// Navigate only starts loading and returns at once, so the page can still be loading
			// when the constructor ends, and early runjava calls may find no page functions.
			this.axWebBrowser1.Navigate(address, ref a, ref b, ref c, ref e); //navigate to any file or webpage
            
            // Set to "Ro" whatever address was passed in, even if that address is the English help
            // page.
            lang = "Ro";
             // Fills the sensor list from inputuri.txt; every line needs at least 3 tab-separated
             // fields or the constructor throws.
             if (System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "inputuri.txt") == true)
            {
                StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "inputuri.txt");
                string input;
                string[] linie;
                while ((input = sr.ReadLine()) != null)
                {
                    // Fields are type code, sensor name and a hidden third value. The name in
                    // field 1 is what show_events compares against event names in the cache,
                    // through the checked items.
                    linie = input.Split('\t');
                    lst_ev.Items.Add(new ListViewItem(new string[] { linie[0], linie[1], linie[2] }));
                }
                sr.Close();
            }
            else
            {
                MessageBox.Show("The inputuri.txt file was unauthorised moved, removed or renamed");
                // Closing inside the constructor happens before the form is shown.
                this.Close();
            }
            // Loaded sensors start unchecked, so show_events lets no event through until the user
            // ticks at least one.
            for (int i = 0; i < this.lst_ev.Items.Count; i++)
                this.lst_ev.Items[i].Checked = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer pattern: managed components are released only on an explicit Dispose, not
			// from the finalizer path.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(help));
            this.axWebBrowser1 = new AxSHDocVw.AxWebBrowser();
            this.xpButton1 = new Joaqs.UI.XpButton();
            this.xpButton2 = new Joaqs.UI.XpButton();
            this.container = new System.Windows.Forms.RichTextBox();
            this.pze = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.xpButton3 = new Joaqs.UI.XpButton();
            this.lst_tip = new System.Windows.Forms.ListView();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.xpButton4 = new Joaqs.UI.XpButton();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.lst_geof = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.xpButton13 = new Joaqs.UI.XpButton();
            this.xpButton9 = new Joaqs.UI.XpButton();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.lst_gr = new System.Windows.Forms.ListView();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.xpButton15 = new Joaqs.UI.XpButton();
            this.xpButton16 = new Joaqs.UI.XpButton();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.lst_pr = new System.Windows.Forms.ListView();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.xpButton17 = new Joaqs.UI.XpButton();
            this.xpButton18 = new Joaqs.UI.XpButton();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.xpButton5 = new Joaqs.UI.XpButton();
            this.lst_ev = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.xpButton6 = new Joaqs.UI.XpButton();
            this.xpButton7 = new Joaqs.UI.XpButton();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).BeginInit();
            this.pze.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // axWebBrowser1
            // 
            this.axWebBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axWebBrowser1.Enabled = true;
            this.axWebBrowser1.Location = new System.Drawing.Point(0, 0);
            this.axWebBrowser1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowser1.OcxState")));
            this.axWebBrowser1.Size = new System.Drawing.Size(792, 573);
            this.axWebBrowser1.TabIndex = 0;
            // 
            // xpButton1
            // 
            this.xpButton1.Location = new System.Drawing.Point(710, 0);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(32, 24);
            this.xpButton1.TabIndex = 1;
            this.xpButton1.Text = "Ro";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // xpButton2
            // 
            this.xpButton2.Location = new System.Drawing.Point(742, 0);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(32, 24);
            this.xpButton2.TabIndex = 1;
            this.xpButton2.Text = "En";
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
            // 
            // container
            // 
            this.container.Location = new System.Drawing.Point(710, 26);
            this.container.Name = "container";
            this.container.Size = new System.Drawing.Size(64, 48);
            this.container.TabIndex = 2;
            this.container.Text = "";
            this.container.Visible = false;
            // 
            // pze
            // 
            this.pze.AllowDrop = true;
            this.pze.BackColor = System.Drawing.Color.Gainsboro;
            this.pze.Controls.Add(this.tabControl1);
            this.pze.Location = new System.Drawing.Point(100, 0);
            this.pze.Name = "pze";
            this.pze.Size = new System.Drawing.Size(280, 436);
            this.pze.TabIndex = 28;
            this.pze.Visible = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(280, 436);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.xpButton3);
            this.tabPage1.Controls.Add(this.lst_tip);
            this.tabPage1.Controls.Add(this.xpButton4);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(272, 410);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Puncte";
            // 
            // xpButton3
            // 
            this.xpButton3.BackColor = System.Drawing.Color.LightGray;
            this.xpButton3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xpButton3.ForeColor = System.Drawing.Color.Black;
            this.xpButton3.Location = new System.Drawing.Point(2, 2);
            this.xpButton3.Name = "xpButton3";
            this.xpButton3.Size = new System.Drawing.Size(53, 24);
            this.xpButton3.TabIndex = 2;
            this.xpButton3.Text = "View";
            this.xpButton3.UseVisualStyleBackColor = false;
            this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click_1);
            // 
            // lst_tip
            // 
            this.lst_tip.BackColor = System.Drawing.Color.Gainsboro;
            this.lst_tip.CheckBoxes = true;
            this.lst_tip.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader9,
            this.columnHeader3});
            this.lst_tip.ForeColor = System.Drawing.Color.Black;
            this.lst_tip.FullRowSelect = true;
            this.lst_tip.GridLines = true;
            this.lst_tip.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lst_tip.Location = new System.Drawing.Point(0, 26);
            this.lst_tip.MultiSelect = false;
            this.lst_tip.Name = "lst_tip";
            this.lst_tip.Size = new System.Drawing.Size(270, 355);
            this.lst_tip.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lst_tip.TabIndex = 12;
            this.lst_tip.UseCompatibleStateImageBehavior = false;
            this.lst_tip.View = System.Windows.Forms.View.Details;
            this.lst_tip.Visible = false;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "tip";
            this.columnHeader9.Width = 240;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "cod";
            this.columnHeader3.Width = 0;
            // 
            // xpButton4
            // 
            this.xpButton4.BackColor = System.Drawing.Color.LightGray;
            this.xpButton4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xpButton4.ForeColor = System.Drawing.Color.Black;
            this.xpButton4.Location = new System.Drawing.Point(60, 382);
            this.xpButton4.Name = "xpButton4";
            this.xpButton4.Size = new System.Drawing.Size(152, 24);
            this.xpButton4.TabIndex = 2;
            this.xpButton4.Text = "View";
            this.xpButton4.UseVisualStyleBackColor = false;
            this.xpButton4.Visible = false;
            this.xpButton4.Click += new System.EventHandler(this.xpButton4_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.lst_geof);
            this.tabPage2.Controls.Add(this.xpButton13);
            this.tabPage2.Controls.Add(this.xpButton9);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(272, 410);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Zone";
            this.tabPage2.Visible = false;
            // 
            // lst_geof
            // 
            this.lst_geof.BackColor = System.Drawing.Color.Gainsboro;
            this.lst_geof.CheckBoxes = true;
            this.lst_geof.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader6});
            this.lst_geof.ForeColor = System.Drawing.Color.Black;
            this.lst_geof.FullRowSelect = true;
            this.lst_geof.GridLines = true;
            this.lst_geof.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lst_geof.Location = new System.Drawing.Point(0, 26);
            this.lst_geof.MultiSelect = false;
            this.lst_geof.Name = "lst_geof";
            this.lst_geof.Size = new System.Drawing.Size(270, 356);
            this.lst_geof.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lst_geof.TabIndex = 26;
            this.lst_geof.UseCompatibleStateImageBehavior = false;
            this.lst_geof.View = System.Windows.Forms.View.Details;
            this.lst_geof.Visible = false;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "nume";
            this.columnHeader5.Width = 240;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "cod";
            this.columnHeader6.Width = 0;
            // 
            // xpButton13
            // 
            this.xpButton13.BackColor = System.Drawing.Color.LightGray;
            this.xpButton13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xpButton13.ForeColor = System.Drawing.Color.Black;
            this.xpButton13.Location = new System.Drawing.Point(60, 382);
            this.xpButton13.Name = "xpButton13";
            this.xpButton13.Size = new System.Drawing.Size(152, 24);
            this.xpButton13.TabIndex = 25;
            this.xpButton13.Text = "View";
            this.xpButton13.UseVisualStyleBackColor = false;
            this.xpButton13.Visible = false;
            this.xpButton13.Click += new System.EventHandler(this.xpButton13_Click);
            // 
            // xpButton9
            // 
            this.xpButton9.BackColor = System.Drawing.Color.LightGray;
            this.xpButton9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xpButton9.ForeColor = System.Drawing.Color.Black;
            this.xpButton9.Location = new System.Drawing.Point(2, 2);
            this.xpButton9.Name = "xpButton9";
            this.xpButton9.Size = new System.Drawing.Size(53, 24);
            this.xpButton9.TabIndex = 2;
            this.xpButton9.Text = "View";
            this.xpButton9.UseVisualStyleBackColor = false;
            this.xpButton9.Click += new System.EventHandler(this.xpButton9_Click);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.lst_gr);
            this.tabPage4.Controls.Add(this.xpButton15);
            this.tabPage4.Controls.Add(this.xpButton16);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(272, 410);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Grupuri";
            // 
            // lst_gr
            // 
            this.lst_gr.BackColor = System.Drawing.Color.Gainsboro;
            this.lst_gr.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader8});
            this.lst_gr.ForeColor = System.Drawing.Color.Black;
            this.lst_gr.FullRowSelect = true;
            this.lst_gr.GridLines = true;
            this.lst_gr.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lst_gr.HideSelection = false;
            this.lst_gr.Location = new System.Drawing.Point(0, 26);
            this.lst_gr.MultiSelect = false;
            this.lst_gr.Name = "lst_gr";
            this.lst_gr.Size = new System.Drawing.Size(270, 356);
            this.lst_gr.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lst_gr.TabIndex = 29;
            this.lst_gr.UseCompatibleStateImageBehavior = false;
            this.lst_gr.View = System.Windows.Forms.View.Details;
            this.lst_gr.Visible = false;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "nume";
            this.columnHeader7.Width = 240;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "cod";
            this.columnHeader8.Width = 0;
            // 
            // xpButton15
            // 
            this.xpButton15.BackColor = System.Drawing.Color.LightGray;
            this.xpButton15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xpButton15.ForeColor = System.Drawing.Color.Black;
            this.xpButton15.Location = new System.Drawing.Point(60, 382);
            this.xpButton15.Name = "xpButton15";
            this.xpButton15.Size = new System.Drawing.Size(152, 24);
            this.xpButton15.TabIndex = 28;
            this.xpButton15.Text = "View";
            this.xpButton15.UseVisualStyleBackColor = false;
            this.xpButton15.Visible = false;
            this.xpButton15.Click += new System.EventHandler(this.xpButton15_Click);
            // 
            // xpButton16
            // 
            this.xpButton16.BackColor = System.Drawing.Color.LightGray;
            this.xpButton16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xpButton16.ForeColor = System.Drawing.Color.Black;
            this.xpButton16.Location = new System.Drawing.Point(2, 2);
            this.xpButton16.Name = "xpButton16";
            this.xpButton16.Size = new System.Drawing.Size(53, 24);
            this.xpButton16.TabIndex = 27;
            this.xpButton16.Text = "View";
            this.xpButton16.UseVisualStyleBackColor = false;
            this.xpButton16.Click += new System.EventHandler(this.xpButton16_Click);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.lst_pr);
            this.tabPage5.Controls.Add(this.xpButton17);
            this.tabPage5.Controls.Add(this.xpButton18);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.tabPage5.Size = new System.Drawing.Size(272, 410);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Programe";
            // 
            // lst_pr
            // 
            this.lst_pr.BackColor = System.Drawing.Color.Gainsboro;
            this.lst_pr.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader10,
            this.columnHeader11});
            this.lst_pr.ForeColor = System.Drawing.Color.Black;
            this.lst_pr.FullRowSelect = true;
            this.lst_pr.GridLines = true;
            this.lst_pr.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lst_pr.HideSelection = false;
            this.lst_pr.Location = new System.Drawing.Point(0, 26);
            this.lst_pr.MultiSelect = false;
            this.lst_pr.Name = "lst_pr";
            this.lst_pr.Size = new System.Drawing.Size(270, 356);
            this.lst_pr.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lst_pr.TabIndex = 29;
            this.lst_pr.UseCompatibleStateImageBehavior = false;
            this.lst_pr.View = System.Windows.Forms.View.Details;
            this.lst_pr.Visible = false;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "nume";
            this.columnHeader10.Width = 240;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "cod";
            this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader11.Width = 0;
            // 
            // xpButton17
            // 
            this.xpButton17.BackColor = System.Drawing.Color.LightGray;
            this.xpButton17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xpButton17.ForeColor = System.Drawing.Color.Black;
            this.xpButton17.Location = new System.Drawing.Point(60, 382);
            this.xpButton17.Name = "xpButton17";
            this.xpButton17.Size = new System.Drawing.Size(152, 24);
            this.xpButton17.TabIndex = 28;
            this.xpButton17.Text = "View";
            this.xpButton17.UseVisualStyleBackColor = false;
            this.xpButton17.Visible = false;
            this.xpButton17.Click += new System.EventHandler(this.xpButton17_Click);
            // 
            // xpButton18
            // 
            this.xpButton18.BackColor = System.Drawing.Color.LightGray;
            this.xpButton18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xpButton18.ForeColor = System.Drawing.Color.Black;
            this.xpButton18.Location = new System.Drawing.Point(2, 2);
            this.xpButton18.Name = "xpButton18";
            this.xpButton18.Size = new System.Drawing.Size(53, 24);
            this.xpButton18.TabIndex = 27;
            this.xpButton18.Text = "View";
            this.xpButton18.UseVisualStyleBackColor = false;
            this.xpButton18.Click += new System.EventHandler(this.xpButton18_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.xpButton5);
            this.tabPage3.Controls.Add(this.lst_ev);
            this.tabPage3.Controls.Add(this.xpButton6);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(272, 410);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Senzori";
            this.tabPage3.Visible = false;
            // 
            // xpButton5
            // 
            this.xpButton5.BackColor = System.Drawing.Color.LightGray;
            this.xpButton5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xpButton5.ForeColor = System.Drawing.Color.Black;
            this.xpButton5.Location = new System.Drawing.Point(2, 2);
            this.xpButton5.Name = "xpButton5";
            this.xpButton5.Size = new System.Drawing.Size(53, 24);
            this.xpButton5.TabIndex = 2;
            this.xpButton5.Text = "View";
            this.xpButton5.UseVisualStyleBackColor = false;
            this.xpButton5.Click += new System.EventHandler(this.xpButton5_Click);
            // 
            // lst_ev
            // 
            this.lst_ev.BackColor = System.Drawing.Color.Gainsboro;
            this.lst_ev.CheckBoxes = true;
            this.lst_ev.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader4});
            this.lst_ev.ForeColor = System.Drawing.Color.Black;
            this.lst_ev.FullRowSelect = true;
            this.lst_ev.GridLines = true;
            this.lst_ev.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lst_ev.Location = new System.Drawing.Point(1, 26);
            this.lst_ev.MultiSelect = false;
            this.lst_ev.Name = "lst_ev";
            this.lst_ev.Size = new System.Drawing.Size(270, 356);
            this.lst_ev.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lst_ev.TabIndex = 12;
            this.lst_ev.UseCompatibleStateImageBehavior = false;
            this.lst_ev.View = System.Windows.Forms.View.Details;
            this.lst_ev.Visible = false;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "tip";
            this.columnHeader1.Width = 40;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Nume";
            this.columnHeader2.Width = 200;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "zero";
            this.columnHeader4.Width = 0;
            // 
            // xpButton6
            // 
            this.xpButton6.BackColor = System.Drawing.Color.LightGray;
            this.xpButton6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xpButton6.ForeColor = System.Drawing.Color.Black;
            this.xpButton6.Location = new System.Drawing.Point(60, 382);
            this.xpButton6.Name = "xpButton6";
            this.xpButton6.Size = new System.Drawing.Size(152, 24);
            this.xpButton6.TabIndex = 2;
            this.xpButton6.Text = "View";
            this.xpButton6.UseVisualStyleBackColor = false;
            this.xpButton6.Visible = false;
            this.xpButton6.Click += new System.EventHandler(this.xpButton6_Click);
            // 
            // xpButton7
            // 
            this.xpButton7.Location = new System.Drawing.Point(665, 0);
            this.xpButton7.Name = "xpButton7";
            this.xpButton7.Size = new System.Drawing.Size(39, 22);
            this.xpButton7.TabIndex = 29;
            this.xpButton7.Text = "View";
            this.xpButton7.UseVisualStyleBackColor = true;
            this.xpButton7.Click += new System.EventHandler(this.xpButton7_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.DarkBlue;
            this.label1.Location = new System.Drawing.Point(218, 262);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(328, 24);
            this.label1.TabIndex = 13;
            this.label1.Text = "Connecting ...";
            this.label1.Visible = false;
            // 
            // help
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(792, 573);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.xpButton7);
            this.Controls.Add(this.pze);
            this.Controls.Add(this.container);
            this.Controls.Add(this.xpButton2);
            this.Controls.Add(this.xpButton1);
            this.Controls.Add(this.axWebBrowser1);
            this.Name = "help";
            this.Text = "help";
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).EndInit();
            this.pze.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        #region multi lang
        /// <summary>
        /// Walks the whole control tree recursively and compares texts exactly and
        /// case-sensitively. For example, with oldt "View" and newt "Vezi", every button, tab, menu
        /// item or column header whose text is exactly "View" is changed.
        /// </summary>
        public void ProcessControls(Control ctrl,string oldt,string newt)
        {
            // Replaces exact text matches on the control, its children, menu items and list column
            // headers; the recursion also passes over each child's own text a second time.
            if (ctrl.Text==oldt){ctrl.Text=newt;}
            // Each nested container such as pze, tabControl1 and the tab pages is reached through
            // the recursive call at the end of this loop.
            foreach (Control ctrl2 in ctrl.Controls)
            {
                if (ctrl2.Text==oldt){ctrl2.Text=newt;}
                // Check for the MenuStrip Component 
                if (ctrl2.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
                {
                    // The type test looks for "menustrip" anywhere in the lower-cased full type
                    // name, so classes derived from MenuStrip also match.
                    SetToolStripItems(((MenuStrip)ctrl2).Items, oldt,newt);
                }
                // Check for ListView
                if (ctrl2.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                    {
                        // Only list view column headers are translated here; item and sub-item
                        // texts are left as they are.
                        foreach (ColumnHeader ch in ((ListView)ctrl2).Columns)
                        {
                            if (ch.Text == oldt) { ch.Text = newt; }
                        }
                    }
                ProcessControls(ctrl2,oldt,newt);
            }
        }
 
        /// <summary>
        /// Recursively renames menu items whose text equals oldt. Entries that are not
        /// ToolStripMenuItem, such as separators, fail the as-cast and are skipped.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
        {
            // An exception anywhere in the walk shows a message box and stops the rest of this
            // level, but it does not propagate to ProcessControls.
            try
            {
                   foreach(object item in dropDownItems)
                   {
                       System.Windows.Forms.ToolStripMenuItem menuItem = item as System.Windows.Forms.ToolStripMenuItem;
                       if (menuItem != null)
                       {
                           if (menuItem.Text==oldt){menuItem.Text=newt;}
                           if (menuItem.HasDropDownItems)
                           {
                               SetToolStripItems(menuItem.DropDownItems, oldt, newt);
                           }
                       }
                   }

            }
            catch(Exception Ex)
            {
                MessageBox.Show(Ex.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Tip 0 applies the saved language from setari_curente.txt. Any other tip translates from
        /// oldL to newL, and only when both names are in limbaje.txt.
        /// </summary>
        internal void setlanguage(int tip, string oldL, string newL)
        {
            // Tip 0 is the call made from the constructor. It translates from the base text column
            // straight to the saved language without needing the previous language.
            if (tip == 0)
            {
                // No settings file means no translation, and limbaj keeps its default "romana".
                if (System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt") == true)
                {
                    StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                    string input;
                    // Every "Limbaj:" line is processed in turn, so a file with several such lines
                    // translates several times and leaves limbaj at the last one.
                    while ((input = sr.ReadLine()) != null)
                    {
                        // preference language
                        if (input.IndexOf("Limbaj:") == 0 && input.Length > 8)
                        {
                            // Reads the text after "Limbaj:"; the Length > 8 check needs at least
                            // two characters after the colon.
                            this.limbaj = (input.Substring(7)).Trim().Trim('\t');
                            // For "romana" no other file is opened and the controls keep their
                            // designer texts.
                            if (limbaj != "romana")
                            {
                                if (System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt") == true)
                                {
                                    StreamReader sr3 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                                    string input3;
                                    string[] linie3 = null;
                                    while ((input3 = sr3.ReadLine()) != null)
                                    {
                                        // limbaje.txt holds a numeric index in field 0 and a
                                        // language name in field 1. Int32.Parse throws if the
                                        // matched line's index is not a whole number.
                                        linie3 = input3.Split('\t');
                                        if (linie3.Length > 1 && linie3[1] == limbaj)
                                        {
                                            // Stops at the first matching line, so a repeated
                                            // language name keeps its first index.
                                            index_limbaj = Int32.Parse(linie3[0]); break;
                                        }
                                    }
                                    sr3.Close();
                                }
                                // If limbaje.txt is missing or the name is not in it, index_limbaj
                                // is still 0 and meniu.txt is not read.
                                if (index_limbaj > 0 && System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt") == true)
                                {
                                    StreamReader sr2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                                    string input2;
                                    string[] linie2 = null;
                                    while ((input2 = sr2.ReadLine()) != null)
                                    {
                                        // Example: with index_limbaj 2 a line needs at least 6
                                        // fields, and every control text equal to field 3 is
                                        // replaced by field 5.
                                        linie2 = input2.Split('\t');
                                        // meniu.txt columns start at index 3 with the base text;
                                        // language n is in column n+3. Lines with too few columns
                                        // are skipped here.
                                        if (linie2.Length>index_limbaj+3)
                                            ProcessControls(this,linie2[3],linie2[index_limbaj+3]);
                                    }
                                    sr2.Close();
                                }
                            }
                        }
                    }
                    sr.Close();
                }
            }

            else
            {
                // if the languages are different
                if (oldL != newL)
                {
                    if (System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt") == true)
                    {
                        StreamReader sr3 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                        string input3;
                        string[] linie3 = null;
                        int old_index = -1;
                        int new_index = -1;
                        // Reads the whole file without stopping, so a name that appears twice
                        // keeps the index from its last line.
                        while ((input3 = sr3.ReadLine()) != null)
                        {
                            linie3 = input3.Split('\t');
                            if (linie3.Length > 1 && linie3[1] == oldL)
                            {
                                old_index = Int32.Parse(linie3[0]);
                            }
                            if (linie3.Length > 1 && linie3[1] == newL)
                            {
                                new_index = Int32.Parse(linie3[0]);
                            }
                        }
                        sr3.Close();
                        // if the index exist
                        if (old_index >= 0 && new_index >= 0)
                        {
                            if (System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt") == true)
                            {
                                StreamReader sr2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                                string input2;
                                string[] linie2 = null;
                                while ((input2 = sr2.ReadLine()) != null)
                                {
                                    linie2 = input2.Split('\t');
                                    // Example: old 0 and new 2 need more than 5 fields and replace
                                    // texts equal to field 3 with field 5. Going back from 2 to 0
                                    // compares with field 5 and writes field 3.
                                    if (linie2.Length>Math.Max(old_index,new_index)+3)
                                        ProcessControls(this, linie2[old_index + 3], linie2[new_index + 3]);
                                }
                                sr2.Close();
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region implement MsHtmHstInterop.IDocHostUIHandler
        /// <summary>
        /// The empty members of this interface return normally, which the COM interop layer reports
        /// to the browser as success with nothing done.
        /// </summary>
        void MsHtmHstInterop.IDocHostUIHandler.EnableModeless(int fEnable)
		{
			
		}

		/// <summary>
		/// A null result means the browser keeps the original data object for clipboard and drag
		/// operations.
		/// </summary>
		void MsHtmHstInterop.IDocHostUIHandler.FilterDataObject(MsHtmHstInterop.IDataObject pDO, out MsHtmHstInterop.IDataObject ppDORet)
		{
			ppDORet = null;
		}

		/// <summary>
		/// A null result leaves the browser's own drop target in place.
		/// </summary>
		void MsHtmHstInterop.IDocHostUIHandler.GetDropTarget(MsHtmHstInterop.IDropTarget pDropTarget, out MsHtmHstInterop.IDropTarget ppDropTarget)
		{
			ppDropTarget = null;
		}

		void MsHtmHstInterop.IDocHostUIHandler.GetExternal(out object ppDispatch)
		{
            // Page script reaches this form through window.external, which is backed by
            // PopulateClass2.
            ppDispatch = new PopulateClass2(this);
		}

		/// <summary>
		/// The host info structure is returned unchanged, so the browser keeps its default host
		/// flags.
		/// </summary>
		void MsHtmHstInterop.IDocHostUIHandler.GetHostInfo(ref MsHtmHstInterop._DOCHOSTUIINFO pInfo)
		{
		}

		/// <summary>
		/// A null key path means the browser uses its default option settings rather than a
		/// host-specific registry key.
		/// </summary>
		void MsHtmHstInterop.IDocHostUIHandler.GetOptionKeyPath(out string pchKey, uint dw)
		{
			pchKey = null;
		}

		void MsHtmHstInterop.IDocHostUIHandler.HideUI()
		{

		}

		void MsHtmHstInterop.IDocHostUIHandler.OnDocWindowActivate(int fActivate)
		{

		}

		void MsHtmHstInterop.IDocHostUIHandler.OnFrameWindowActivate(int fActivate)
		{

		}

		void MsHtmHstInterop.IDocHostUIHandler.ResizeBorder(ref MsHtmHstInterop.tagRECT prcBorder, MsHtmHstInterop.IOleInPlaceUIWindow pUIWindow, int fRameWindow)
		{

		}

		void MsHtmHstInterop.IDocHostUIHandler.ShowContextMenu(uint dwID, ref MsHtmHstInterop.tagPOINT ppt, object pcmdtReserved, object pdispReserved)
		{
			// Throwing a COM error with result 1 (S_FALSE) tells the browser to use its default
			// handling for the context menu.
			throw new COMException("", 1);
		}

		void MsHtmHstInterop.IDocHostUIHandler.ShowUI(uint dwID, MsHtmHstInterop.IOleInPlaceActiveObject pActiveObject, MsHtmHstInterop.IOleCommandTarget pCommandTarget, MsHtmHstInterop.IOleInPlaceFrame pFrame, MsHtmHstInterop.IOleInPlaceUIWindow pDoc)
		{

		}

		void MsHtmHstInterop.IDocHostUIHandler.TranslateAccelerator(ref MsHtmHstInterop.tagMSG lpmsg, ref Guid pguidCmdGroup, uint nCmdID)
		{
			// S_FALSE here lets the browser handle keystrokes itself.
			throw new COMException("", 1);
		}

		void MsHtmHstInterop.IDocHostUIHandler.TranslateUrl(uint dwTranslate, ref ushort pchURLIn, IntPtr ppchURLOut)
		{

		}

		void MsHtmHstInterop.IDocHostUIHandler.UpdateUI()
		{

		}
        #endregion

        #region functions

        /// <summary>
        /// Scans webmen.txt on every call. Example: with indlim 2 and a line "abc\tX\tY", the text
        /// "ABC" returns "Y". A matched line needs more than indlim fields.
        /// </summary>
        internal string setpagelang(string textul, int indlim)
        {
            string text = textul;
            // if is set the languge use it
            if (indlim > 0)
            {
                if (System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "webmen.txt") == true)
                {
                    StreamReader sr2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "webmen.txt");
                    string input2;
                    string[] linie2 = null;
                    while ((input2 = sr2.ReadLine()) != null)
                    {
                        linie2 = input2.Split('\t');
                        // A line without a tab still has field 0, so the comparison itself works
                        // on any line.
                        if (textul.ToLower() == linie2[0].ToLower())
                        {
                            // webmen.txt rows are matched on column 0 ignoring case; indlim
                            // selects the language column. No match, or indlim 0, returns the text
                            // unchanged.
                            text = linie2[indlim];
                            break;
                        }
                    }
                    sr2.Close();
                }
            }
            return text;
        }

        internal string DateToStringMySQL(System.DateTime date)
        {
            // Builds yyyy-mm-dd with zero-padded month and day, e.g. 2 March gives month "03" and
            // day "02".
            return (date.Year.ToString() + "-" + ((date.Month < 10) ? "0" : "") + date.Month.ToString() + "-" + ((date.Day < 10) ? "0" : "") + date.Day.ToString());
        }

        /// <summary>
        /// Turns a packed value DDDMMmmmm (degrees times 1,000,000 plus minutes times 10,000) into
        /// seconds of arc, keeping the sign. Example: 45300000 gives 45 degrees and 30 minutes, so
        /// 45*3600 + 30*60 = 163800.
        /// </summary>
        internal Double ll_s(String ll)
        {
            // Double.Parse uses the current culture and throws on text that is not a number.
            Double tempr = Double.Parse(ll);
            Double semn = (tempr >= 0) ? 1 : (-1);
            tempr = Math.Abs(tempr);
            Double part_int = Math.Floor(tempr / 1000000);
            // Minutes keep their fraction. Example: 45305000 gives 30.5 minutes, so 45*3600 +
            // 30.5*60 = 163830; -45300000 keeps the sign and gives -163800.
            Double part_dec = (tempr - part_int * 1000000) / 10000;
            return (semn * (part_int * 3600 + part_dec * 60));
        }

        #endregion

        #region java callbacks
        /// <summary>
        /// The show_* methods wrap this call in try/catch and show any exception in a message box;
        /// the View and Hide handlers call it without a guard.
        /// </summary>
        public string runjava(string function,string argument)
        {
            string s1;
            mshtml.IHTMLDocument2 htmldoc;
            mshtml.IHTMLWindow2 htmlwin;
            // Escapes the argument for a single-quoted JavaScript literal so quotes, backslashes
            // and line breaks in data do not end the script early.
            string argesc = (argument == null) ? "" : argument.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
            // The argument goes through the page global argsula, and the named function is called
            // with no parameters, so every page function reads its input from argsula.
            s1 = "argsula='"+argesc+"';"+function+"()";
            var pix = "pix";
            // The document is read at call time, so calls made after the user loads a help page go
            // to that page rather than to the map.
            htmldoc = (mshtml.IHTMLDocument2) axWebBrowser1.Document;
            if (htmldoc != null)
            {
                htmlwin = htmldoc.parentWindow;
                // If no document is loaded yet the call is skipped without error; the return value
                // is always "pix" whatever the script did.
                if (htmlwin != null) htmlwin.execScript(s1, "javascript");
            }
            return pix;
        }
        #endregion

        #region window events

        /// <summary>
        /// Loads help\help.html from the working directory. The same null object fills all four
        /// optional Navigate arguments by reference.
        /// </summary>
        private void xpButton1_Click(object sender, System.EventArgs e)
		{
            string adresa = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "help" + Path.DirectorySeparatorChar + "help.html";
			object a = null;
			this.axWebBrowser1.Navigate(adresa, ref a, ref a, ref a, ref a);
            lang = "Ro";
        }

		/// <summary>
		/// English counterpart of xpButton1_Click: loads help_en.html and records lang "En".
		/// </summary>
		private void xpButton2_Click(object sender, System.EventArgs e)
		{
            string adresa = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "help" + Path.DirectorySeparatorChar + "help_en.html";
			object a = null;
			this.axWebBrowser1.Navigate( adresa, ref a, ref a, ref a, ref a);
            lang = "En";
		}

		private void xpButton3_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show(runjava( "pune_puncte","15673"));
		}

        private void xpButton7_Click(object sender, EventArgs e)
        {
            // The button text is both the label and the toggle state, so translating "View" or
            // "Hide" breaks these checks.
            if (xpButton7.Text == "View")
            {
                // Only the panel is shown; the lists inside keep whatever state their own View
                // buttons left.
                pze.Visible = true;
                xpButton7.Text = "Hide";
            }
            else
            {
                pze.Visible = false;
                xpButton7.Text = "View";
            }
        }

		/// <summary>
		/// Each View rereads puncte_definite.txt from scratch, so changes to that file appear on
		/// the next View. Hide also clears the point layer on the map.
		/// </summary>
		private void xpButton3_Click_1(object sender, System.EventArgs e)
		{
			if (xpButton3.Text=="View")
			{
				lst_tip.Items.Clear();
				if (System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image"+Path.DirectorySeparatorChar+"puncte_definite.txt" )==true)
				{
                    StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "image" + Path.DirectorySeparatorChar + "puncte_definite.txt" );
					string input;
					string[] linie = null;
					while ((input = sr.ReadLine()) != null) 
					{
						linie=input.Split( '\t' );
						// Only lines with exactly two fields become types: column 0 is the type
						// name and column 1 its marker code in the hidden column.
						if (linie.Length==2) {lst_tip.Items.Add(new ListViewItem(new string[]{linie[0],linie[1]}));}
					}
					sr.Close();
					// The extra "FP" row has an empty style code, so points of that type get a
					// marker tag with no suffix.
					lst_tip.Items.Add(new ListViewItem(new string[]{"FP",""}));
				}
				else
				{
                    MessageBox.Show("The puncte_definite.txt file was unauthorised moved, removed or renamed");
					return;
				}
                // All types start unchecked, so show_puncte sends an empty set until the user
                // ticks at least one.
                for (int i = 0; i < this.lst_tip.Items.Count; i++)
                    this.lst_tip.Items[i].Checked = false;

				lst_tip.Visible=true;
				// The bottom button appears only with a successfully loaded list; a missing file
				// returns before it is made visible.
				xpButton4.Visible=true;
				xpButton3.Text="Hide";
			}
			else
			{
				lst_tip.Visible=false;
				xpButton4.Visible=false;
				xpButton3.Text="View";
				runjava("sterge_puncte","");
			}
		}

        /// <summary>
        /// Lists zone files in goog\geof with their kind in the hidden second column;
        /// xpButton13_Click rebuilds each file name from these two columns.
        /// </summary>
        private void show_geozone(int tip)
        {
            this.lst_geof.Items.Clear();

            if (Directory.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof") == true)
            {
                string[] fisiere = System.IO.Directory.GetFiles(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof");
                for (int i = 0; i < fisiere.Length; i++)
                {
                    // Only .txt (areas) and .lnl (lines) are listed; the name column has the path
                    // and the 4-character extension removed.
                    if (fisiere[i].Substring(fisiere[i].Length - 4) == ".txt" || fisiere[i].Substring(fisiere[i].Length - 4) == ".lnl")
                    {
                        // Name example: for "C:\g\ab.txt" (length 11, last separator at index 4)
                        // the start is 5 and the length is 11-4-5 = 2, giving "ab".
                        this.lst_geof.Items.Add(
                           new ListViewItem(new string[]{
                                                   fisiere[i].Substring(fisiere[i].LastIndexOf(Path.DirectorySeparatorChar)+1, fisiere[i].Length-fisiere[i].LastIndexOf(Path.DirectorySeparatorChar)-5),  
                                                   (fisiere[i].Substring(fisiere[i].Length - 4) == ".txt")?"Area":"Line"
                                                  })
                                     );
                    }
                }
                // unselect all
                for (int i = 0; i < this.lst_geof.Items.Count; i++)
                    this.lst_geof.Items[i].Checked = false;

                this.lst_geof.Visible = true;
                xpButton13.Visible = true;
                xpButton9.Text = "Hide";
            }
            else
            {
                // A missing folder is created and nothing is shown, so the button text set by the
                // caller changes anyway.
                Directory.CreateDirectory(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof");
            }
        }

        /// <summary>
        /// Hide removes the zones from the map with sterge_zone; View lists the files but draws
        /// nothing until xpButton13 is pressed.
        /// </summary>
        private void xpButton9_Click(object sender, System.EventArgs e)
		{
			if (xpButton9.Text=="Hide")
			{
                lst_geof.Visible = false;
                xpButton13.Visible = false;
                runjava("sterge_zone", "");
                xpButton9.Text = "View";
			}
			else
			{
                show_geozone(0);
                xpButton9.Text = "Hide";
			}
		}

        /// <summary>
        /// The list is made visible before it is filled, and every View rescans the points folder.
        /// </summary>
        private void xpButton16_Click(object sender, EventArgs e)
        {
            if (xpButton16.Text == "View")
            {
                lst_gr.Visible = true;
                xpButton15.Visible = true;
                show_grupuri();
                xpButton16.Text = "Hide";
            }
            else
            {
                lst_gr.Visible = false;
                xpButton15.Visible = false;
                xpButton16.Text = "View";
                // Hiding groups clears the same point layer that points and programs use.
                runjava("sterge_puncte", "");
            }
        }

        /// <summary>
        /// Each .txt file in the points folder becomes one group named after the file; the second
        /// column is left empty.
        /// </summary>
        private void show_grupuri()
        {
            lst_gr.Items.Clear();
            if (Directory.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points") == true)
            {
                string[] fisiere = System.IO.Directory.GetFiles(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points");
                for (int i = 0; i < fisiere.Length; i++)
                {
                    if (fisiere[i].Substring(fisiere[i].Length - 4) == ".txt")
                    {
                        lst_gr.Items.Add(
                            new ListViewItem(new string[]{
                                    fisiere[i].Substring(fisiere[i].LastIndexOf(Path.DirectorySeparatorChar)+1, fisiere[i].Length-fisiere[i].LastIndexOf(Path.DirectorySeparatorChar)-5),  ""})
                            );
                    }
                }
            }
            else
            {
                // With no folder, one is created and the list stays empty.
                Directory.CreateDirectory(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points");
            }
        }
        /// <summary>
        /// Reads points\nume.txt and sends every point in it as one pune_puncte call. File.OpenText
        /// throws if the file was removed after the list was filled.
        /// </summary>
        private void show_grup(string nume)
        {
            string punctele = "<Data><Puncte>";
            StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + nume + ".txt");
            string input;
            int nl = 0;
            string[] linie;
            string tip;
            while ((input = sr.ReadLine()) != null)
            {
                 nl++;
                 linie = input.Split('\t');
                 // The warning does not stop the loop, so an access to linie[8] on a short line
                 // throws.
                 if (linie.Length < 9) { MessageBox.Show("Linia " + nl + " din fisierul " + nume + ".txt este prost formatata. Pana la remedierea acestui fapt nu pot fi vizualizati grupul. Daca nu puteti remedia acest fapt apelati la furnizorul soft-ului"); }
                 // "001" is the style used when field 8 matches no row of lst_tip; that list is
                 // filled only through the Puncte tab's View button.
                 tip = "001";
                 for (int i = 0; i < lst_tip.Items.Count; i++)
                 {
                     if (lst_tip.Items[i].SubItems[0].Text == linie[8])
                     {
                         tip = lst_tip.Items[i].SubItems[1].Text;
                         break;
                     }
                 }
                // Group files store projected x and y plus a zone in column 1; they are converted
                // to lat/lon through the main form, which must be set.
                double[] latlon = parinte1.latlon_from_xy(double.Parse(linie[3]), double.Parse(linie[4]), linie[1]);
                // The style code becomes part of the element name, so code "005" gives
                // <Punct005>...</Punct005>. Name and address have '&' replaced by "AND", ';' by
                // '~' and both quote kinds by '`'.
                punctele = 
                           punctele + "<Punct"+tip+
                           "><X>"+latlon[0]+
                           "</X><Y>"+latlon[1]+
                           "</Y><Adresa>"+linie[2].Replace("&", "AND").Replace(";", "~").Replace("'", "`").Replace("\"", "`") +
                           "</Adresa><Nume>"+linie[0].Replace("&", "AND").Replace(";", "~").Replace("'", "`").Replace("\"", "`") +
                           "</Nume><Tip>" + linie[8] +
                           "</Tip><Telefon>" +
                           "d=" + linie[5] +
                           ",t=" + linie[6] +
                           "</Telefon><Id>1</Id><Sigla>1</Sigla><WWW>www.vendor.example</WWW><detalii>-</detalii></Punct"+tip+">";
            }
            sr.Close();
            punctele = punctele + "</Puncte></Data>";
            try
            {
            // The whole group goes to the page in one call, so a large file makes one large script
            // string.
            runjava("pune_puncte", punctele);
            }
            catch(Exception Ex)
            {
                MessageBox.Show("ERR1"+Ex.ToString());
            }
        }

        /// <summary>
        /// Same output as show_grup, but it reads points\programe\nume.txt and copies fields 3 and
        /// 4 as they are.
        /// </summary>
        private void show_prog(string nume)
        {
            string punctele = "<Data><Puncte>";
            StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe" + Path.DirectorySeparatorChar + nume + ".txt");
            string input;
            int nl = 0;
            string[] linie;
            string tip;
            while ((input = sr.ReadLine()) != null)
            {
                nl++;
                linie = input.Split('\t');
                if (linie.Length < 9) { MessageBox.Show("Linia " + nl + " din fisierul " + nume + ".txt este prost formatata. Pana la remedierea acestui fapt nu pot fi vizualizati grupul. Daca nu puteti remedia acest fapt apelati la furnizorul soft-ului"); }
                tip = "001";
                for (int i = 0; i < lst_tip.Items.Count; i++)
                {
                    if (lst_tip.Items[i].SubItems[0].Text == linie[8])
                    {
                        tip = lst_tip.Items[i].SubItems[1].Text;
                        break;
                    }
                }
                // Program files already hold map coordinates in columns 3 and 4, so no conversion
                // is done.
                punctele = punctele + "<Punct" + tip +
                           "><X>" + linie[3] + "</X><Y>" + linie[4] +
                           "</Y><Adresa>" + linie[2].Replace("&", "AND").Replace(";", "~").Replace("'", "`").Replace("\"", "`") +
                           "</Adresa><Nume>" + linie[0].Replace("&", "AND").Replace(";", "~").Replace("'", "`").Replace("\"", "`") +
                           "</Nume><Tip>" + linie[8] +
                           "</Tip><Telefon>" +
                           "d=" + linie[5] +
                           ",t=" + linie[6] +
                           "</Telefon><Id>1</Id><Sigla>1</Sigla><WWW>www.vendor.example</WWW><detalii>-</detalii></Punct" + tip + ">";
            }
            sr.Close();
            punctele = punctele + "</Puncte></Data>";
            try
            {
                runjava("pune_puncte", punctele);
            }
            catch (Exception Ex)
            {
                MessageBox.Show("ERR1" + Ex.ToString());
            }
        }
        /// <summary>
        /// Each .txt in points\programe becomes one program named after the file; a missing folder
        /// is created and the list stays empty.
        /// </summary>
        private void show_programe()
        {
            lst_pr.Items.Clear();
            if (Directory.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar+"programe") == true)
            {
                string[] fisiere = System.IO.Directory.GetFiles(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "programe");
                for (int i = 0; i < fisiere.Length; i++)
                {
                    if (fisiere[i].Substring(fisiere[i].Length - 4) == ".txt")
                    {
                        lst_pr.Items.Add(
                            new ListViewItem(new string[]{
                                    fisiere[i].Substring(fisiere[i].LastIndexOf(Path.DirectorySeparatorChar)+1, fisiere[i].Length-fisiere[i].LastIndexOf(Path.DirectorySeparatorChar)-5),  ""})
                            );
                    }
                }
            }
            else
            {
                Directory.CreateDirectory(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + 
                    Path.DirectorySeparatorChar + "programe");
            }
        }
        /// <summary>
        /// Same toggle as xpButton16_Click but for programs; Hide clears the shared point layer.
        /// </summary>
        private void xpButton18_Click(object sender, EventArgs e)
        {
            if (xpButton18.Text == "View")
            {
                lst_pr.Visible = true;
                xpButton17.Visible = true;
                show_programe();
                xpButton18.Text = "Hide";
            }
            else
            {
                lst_pr.Visible = false;
                xpButton17.Visible = false;
                xpButton18.Text = "View";
                runjava("sterge_puncte", "");
            }
        }

        /// <summary>
        /// Only toggles visibility; the sensor list was filled once in the constructor and is not
        /// reread here. Hide clears events on the map with sterge_evenimente.
        /// </summary>
        private void xpButton5_Click(object sender, EventArgs e)
        {
            if (xpButton5.Text == "View")
            {
                lst_ev.Visible = true;
                xpButton6.Visible = true;
                xpButton5.Text = "Hide";
            }
            else
            {
                lst_ev.Visible = false;
                xpButton6.Visible = false;
                xpButton5.Text = "View";
                runjava("sterge_evenimente", "");
            }
        }

        /// <summary>
        /// Sends every client from clienti.txt whose type is checked in lst_tip, which must exist
        /// in the working directory. Example: checked "A" and "B" give ";A;B;", so type "A" passes
        /// and "AB" does not.
        /// </summary>
        private void show_puncte(int tip)
        {
			// The type filter starts and ends with ';' so IndexOf matches whole type codes only,
			// not substrings.
			string tip_clienti=";";
				for( int k = 0; k < lst_tip.Items.Count; k++ )
					if( lst_tip.Items[k].Checked )
						tip_clienti = tip_clienti + lst_tip.Items[k].SubItems[0].Text+";";
			string punctele="<Data><Puncte>";
				StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt");
				string input;
				string[] linie;
				int nl=0;
				while ((input = sr.ReadLine()) != null) 
				{
					nl++;
					linie=input.Split( '\t' );
					// A short line is reported but still processed, so the indexing below can then
					// throw.
					if (linie.Length<21) {System.Windows.Forms.MessageBox.Show("Linia "+nl+" din fisierul clienti.txt este prost formatata. Pana la remedierea acestui fapt nu pot fi vizualizati clientii. Daca nu puteti remedia acest fapt apelati la furnizorul soft-ului");}
					// With no type checked the filter is just ";", nothing passes, and an empty
					// <Data><Puncte></Puncte></Data> is still sent.
					if(tip_clienti.IndexOf(";" + linie[8] + ";") >= 0)
					{
						// "001" is the marker style when the point type is not in lst_tip; lst_tip
						// is filled only after its View button, so without it every point uses
						// this style.
						string tip_y="001";
						for(int k=0;k<lst_tip.Items.Count;k++)
						{
							if (lst_tip.Items[k].SubItems[0].Text==linie[8]){tip_y=lst_tip.Items[k].SubItems[1].Text;break;}
						}
						String adresa=linie[2].Replace("&", "AND").Replace(";", "~").Replace("'", "`").Replace("\"", "`");
						// An empty address is replaced so the marker never shows a blank address
						// field.
						if (adresa==""){adresa="Fara adresa";}

            
						// Field 9 goes into X and field 10 into Y. Fields 5 and 6 go into Telefon
						// as "d=" and ",t=" values.
						punctele=punctele+"<Punct"+tip_y+
							"><X>"+
							linie[9]+ // lon
							"</X><Y>"+
							linie[10]+
							"</Y><Adresa>"+
							adresa+
							"</Adresa><Nume>"+
							linie[0].Replace("&", "AND").Replace(";", "~").Replace("'", "`").Replace("\"", "`") +
							"</Nume><Tip>"+linie[8]+
							"</Tip><Telefon>"+
							"d="+linie[5]+
							",t="+linie[6]+
							"</Telefon><Id>1</Id><Sigla>1</Sigla><WWW>www.vendor.example</WWW><detalii>-</detalii></Punct"+tip_y+">";
					}
				}
				sr.Close();
			punctele=punctele+"</Puncte></Data>";
			try{runjava("pune_puncte",punctele);}
			catch (Exception eg){System.Windows.Forms.MessageBox.Show("ERR1"+eg.ToString());}
        }

        /// <summary>
        /// Draws the checked point types with show_puncte.
        /// </summary>
        private void xpButton4_Click(object sender, EventArgs e)
        {
            show_puncte(0);
        }

        /// <summary>
        /// Draws all checked zones with one pune_zone call. Files whose path no longer exists are
        /// skipped without a message.
        /// </summary>
        private void xpButton13_Click(object sender, EventArgs e)
        {
            string referinte = "";
            // Checked items come in list order, which is sorted ascending. Example: Area "a" with
            // first line "x" and Line "b" with first line "y" give "A\tx_L\ty".
            for (int i = 0; i < lst_geof.CheckedItems.Count; i++)
            {
                if (System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof" + Path.DirectorySeparatorChar + lst_geof.CheckedItems[i].SubItems[0].Text + "." + ((lst_geof.CheckedItems[i].SubItems[1].Text == "Area") ? "txt" : "lnl")) == true)
                {
                    StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof" + Path.DirectorySeparatorChar + lst_geof.CheckedItems[i].SubItems[0].Text + "." + ((lst_geof.CheckedItems[i].SubItems[1].Text == "Area") ? "txt" : "lnl"));
                    // An empty file gives a null line, which string concatenation turns into an
                    // empty string.
                    string linie = sr.ReadLine();
                    // Each zone is passed as "A" or "L", a tab, then the first line of its file;
                    // zones are joined with '_'. An empty first line gives just the prefix and a
                    // tab.
                    referinte = referinte + ((referinte.Length > 0) ? "_" : "") + ((lst_geof.CheckedItems[i].SubItems[1].Text == "Area") ? "A" : "L") + "\t" + linie;
                    sr.Close();
                }
            }
                // Runs even with nothing checked, sending an empty string.
                runjava("pune_zone", referinte);
        }

        /// <summary>
        /// MultiSelect is off, so at most one group is selected and index 0 is that one.
        /// </summary>
        private void xpButton15_Click(object sender, EventArgs e)
        {
            if (lst_gr.SelectedItems.Count < 1)
            {
                MessageBox.Show("Nu ati selectat nici un grup pentru a fi vizualizat");
                return;
            }
            show_grup(lst_gr.SelectedItems[0].SubItems[0].Text);
        }

        /// <summary>
        /// Same check as xpButton15_Click, for the program list.
        /// </summary>
        private void xpButton17_Click(object sender, EventArgs e)
        {
            if (lst_pr.SelectedItems.Count < 1)
            {
                MessageBox.Show("Nu ati selectat nici un program pentru a fi vizualizat");
                return;
            }
            show_prog(lst_pr.SelectedItems[0].SubItems[0].Text);
        }

        /// <summary>
        /// Tip 0 means a user click and turns on the warning messages; other values fail silently.
        /// Steps: check the route arguments, require one vehicle and one past day, build or reuse
        /// pozitii_io.tmp, then filter it and send the matches with pune_evenimente.
        /// </summary>
        private void show_events(int tip)
        {
            // (data1,data2,autos,evens)
            if (argumente_vizualizare.Length < 2)
            {
                if (tip == 0)
                {
                    MessageBox.Show("If you want to see the events\nthen you must choose a route for single car\nand into one day interval!");
                }
            }
            else
            {
                // argumente_vizualizare is "start;end;vehicle;...", where start and end are date
                // and time separated by a space; the time part after the first space gives the
                // window in seconds.
                string[] linie = argumente_vizualizare.Split(';');
                double begintime = 0, endtime = 0;
                // DateTime.Parse reads the whole field, while TimeToSeconds gets only the text
                // after the first space. For a field of the form "date 08:30:00" that is
                // "08:30:00".
                DateTime data1 = DateTime.Parse(linie[0]); begintime = parinte1.TimeToSeconds(linie[0].Substring(linie[0].IndexOf(" ") + 1));
                DateTime data2 = DateTime.Parse(linie[1]); endtime = parinte1.TimeToSeconds(linie[1].Substring(linie[1].IndexOf(" ") + 1));
                // Field 2 is the vehicle name; fields after it are not read.
                string autos = linie[2];
                // Events are shown only for one vehicle within one calendar day; tip 0 means the
                // user clicked, so only then is a message shown.
                if (autos.Length < 2 || data1.Year.ToString() != data2.Year.ToString() || data1.Month.ToString() != data2.Month.ToString() || data1.Day.ToString() != data2.Day.ToString())
                {
                    if (tip == 0)
                    {
                        MessageBox.Show("If you want to see the events\nthen you must choose a single car\nand into one day interval!");
                    }
                }
                else
                {
                    // only back days;
                    if (data2 >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0)) return;

                    // taken the type of events
                    string evs = ";";
                    // The event filter is ";name1;name2;" so the IndexOf test below matches whole
                    // names only.
                    for (int k = 0; k < lst_ev.Items.Count; k++)
                        if (lst_ev.Items[k].Checked) evs = evs + lst_ev.Items[k].SubItems[1].Text + ";";
                    // Day folders use Year, Month and Day as plain numbers without padding, so the
                    // third month is folder "3", not "03".
                    if (Directory.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar
                        + "date" + Path.DirectorySeparatorChar + data1.Year.ToString() + Path.DirectorySeparatorChar +
                        data1.Month.ToString() + Path.DirectorySeparatorChar + data1.Day.ToString()) == false)
                    {
                        if (tip == 0)
                        {
                            MessageBox.Show("You have no backup on this day!");
                        }
                    }
                    else
                    {
                        // pozitii_io.tmp is a per-day cache. Once it exists it is reused as is, so
                        // events, sensor names or positions changed later for that day are not
                        // picked up until it is deleted.
                        if (!System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar
                           + "date" + Path.DirectorySeparatorChar + data1.Year.ToString() + Path.DirectorySeparatorChar +
                           data1.Month.ToString() + Path.DirectorySeparatorChar + data1.Day.ToString() + Path.DirectorySeparatorChar + "pozitii_io.tmp"))
                        {
                            // A prepared raport_io.txt for the day is copied in as the cache,
                            // skipping the rebuild from the raw logs.
                            if (System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar
                               + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + data1.Year.ToString() + Path.DirectorySeparatorChar +
                               data1.Month.ToString() + Path.DirectorySeparatorChar + data1.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_io.txt"))
                            {
                                // File.Copy without an overwrite argument; the cache was just
                                // found missing, so the target does not exist yet.
                                System.IO.File.Copy(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar
                                   + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + data1.Year.ToString() + Path.DirectorySeparatorChar +
                                   data1.Month.ToString() + Path.DirectorySeparatorChar + data1.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_io.txt",
                                   Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar
                                   + "date" + Path.DirectorySeparatorChar + data1.Year.ToString() + Path.DirectorySeparatorChar +
                                   data1.Month.ToString() + Path.DirectorySeparatorChar + data1.Day.ToString() + Path.DirectorySeparatorChar + "pozitii_io.tmp");
                            }
                            else
                            {
                                // Refresh forces the label to paint at once, because the rebuild
                                // below runs on the UI thread and no paint messages are handled
                                // until it ends.
                                label1.Visible = true;
                                label1.Text = "Gasire pozitii IO ...";
                                label1.Refresh();
                                string ff = "";
                                string gg = "";
                                System.IO.DirectoryInfo d = new System.IO.DirectoryInfo(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar
                                      + "date" + Path.DirectorySeparatorChar + data1.Year.ToString() + Path.DirectorySeparatorChar +
                                      data1.Month.ToString() + Path.DirectorySeparatorChar + data1.Day.ToString());
                                // Files starting with "ev_" are event logs; every other .txt in
                                // the day folder is a position log. "ev_X.txt" gives X (3
                                // characters cut from the front, 7 in total), and "X.txt" gives X,
                                // so an event log pairs with the position log of the same name.
                                foreach (System.IO.FileInfo f in d.GetFiles("*.txt"))
                                {
                                    if (f.Name.IndexOf("ev_") == 0)
                                    {
                                        // Example: "ev_AB12.txt" has length 11, so Substring(3, 4)
                                        // gives "AB12". The position log "AB12.txt" gives
                                        // Substring(0, 4) = "AB12", the same name.
                                        if (gg.Length == 0) { gg = f.Name.Substring(3, f.Name.Length - 7); }
                                        else { gg = gg + "\t" + f.Name.Substring(3, f.Name.Length - 7); }
                                    }
                                    else
                                    {
                                        if (ff.Length == 0) { ff = f.Name.Substring(0, f.Name.Length - 4); }
                                        else { ff = ff + "\t" + f.Name.Substring(0, f.Name.Length - 4); }
                                    }
                                }
                                // Slots 0..15 hold the names of inputs I1..I16 and slot 16 holds
                                // I92; with no inputuri.txt the codes themselves are used as
                                // names.
                                string[] evenimente = new string[17];
                                if (System.IO.File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "inputuri.txt") == true)
                                {
                                    StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "inputuri.txt");
                                    string input;
                                    string[] linie1 = null;
                                    while ((input = sr.ReadLine()) != null)
                                    {
                                        linie1 = input.Split('\t');
                                        // Rows are matched on field 0 exactly. A row that names no
                                        // listed code is ignored and leaves its slot null.
                                        switch (linie1[0])
                                        {
                                            case "I1": evenimente[0] = linie1[1]; break;
                                            case "I2": evenimente[1] = linie1[1]; break;
                                            case "I3": evenimente[2] = linie1[1]; break;
                                            case "I4": evenimente[3] = linie1[1]; break;
                                            case "I5": evenimente[4] = linie1[1]; break;
                                            case "I6": evenimente[5] = linie1[1]; break;
                                            case "I7": evenimente[6] = linie1[1]; break;
                                            case "I8": evenimente[7] = linie1[1]; break;
                                            case "I9": evenimente[8] = linie1[1]; break;
                                            case "I10": evenimente[9] = linie1[1]; break;
                                            case "I11": evenimente[10] = linie1[1]; break;
                                            case "I12": evenimente[11] = linie1[1]; break;
                                            case "I13": evenimente[12] = linie1[1]; break;
                                            case "I14": evenimente[13] = linie1[1]; break;
                                            case "I15": evenimente[14] = linie1[1]; break;
                                            case "I16": evenimente[15] = linie1[1]; break;
                                            case "I92": evenimente[16] = linie1[1]; break;
                                        }
                                    }
                                    sr.Close();
                                }
                                else
                                {
                                    evenimente[0] = "I1";
                                    evenimente[1] = "I2";
                                    evenimente[2] = "I3";
                                    evenimente[3] = "I4";
                                    evenimente[4] = "I5";
                                    evenimente[5] = "I6";
                                    evenimente[6] = "I7";
                                    evenimente[7] = "I8";
                                    evenimente[8] = "I9";
                                    evenimente[9] = "I10";
                                    evenimente[10] = "I11";
                                    evenimente[11] = "I12";
                                    evenimente[12] = "I13";
                                    evenimente[13] = "I14";
                                    evenimente[14] = "I15";
                                    evenimente[15] = "I16";
                                    evenimente[16] = "Vanzare";
                                }
                                // With no ev_ files gg is empty and the split yields no names,
                                // so the cache is written empty.
                                string[] lppx = gg.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                                // CreateText makes a new file or empties an existing one, and the
                                // cache is written by the nested loops below.
                                System.IO.StreamWriter da = System.IO.File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar
                                           + "date" + Path.DirectorySeparatorChar + data1.Year.ToString() + Path.DirectorySeparatorChar +
                                           data1.Month.ToString() + Path.DirectorySeparatorChar + data1.Day.ToString() + Path.DirectorySeparatorChar + "pozitii_io.tmp");
                                for (int i = 0; i < lppx.Length; i++)
                                {
                                    // Opens one vehicle's event log; each line holds the event
                                    // time in field 0, the code in field 1, a state in field 2
                                    // and, for code 92, a parameter in field 3.
                                    System.IO.StreamReader sr1 = System.IO.File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar
                                           + "date" + Path.DirectorySeparatorChar + data1.Year.ToString() + Path.DirectorySeparatorChar +
                                           data1.Month.ToString() + Path.DirectorySeparatorChar + data1.Day.ToString() + Path.DirectorySeparatorChar
                                           + "ev_" + lppx[i] + ".txt");
                                    double l_ev = 0, s_ev = 0;
                                    string input1;
                                    while ((input1 = sr1.ReadLine()) != null)
                                    {
                                        string[] linie1 = input1.Split('\t');
                                        string tip_e = linie1[0];
                                        string param_e = "";
                                        string param_e2 = linie1[2];
                                        // for standard events
                                        if (param_e2 == "0") param_e2 = "deschis";
                                        if (param_e2 == "1") param_e2 = "inchis";
                                        // for system events
                                        switch (linie1[1])
                                        {
                                            case "90": param_e = "Restartare"; param_e2 = "-"; break;
                                            case "91": param_e = "online fara GPS"; param_e2 = "-"; break;
                                            case "60": param_e = "Low battery alarm"; param_e2 = "-"; break;
                                            case "61": param_e = "Over speed alarm"; param_e2 = "-"; break;
                                            case "62": param_e = "Movement alarm"; param_e2 = "-"; break;
                                            case "63": param_e = "Geo fence alarm"; param_e2 = "-"; break;
                                            case "64": param_e = "Alarma unitate pornita"; param_e2 = "-"; break;
                                            case "65": param_e = "Enter in blind area"; param_e2 = "-"; break;
                                            case "66": param_e = "Exit of blind area"; param_e2 = "-"; break;
                                            case "92":
                                                param_e = "Vanzare";
                                                param_e2 = linie1[3];
                                                // Sale parameters of the form vzz(...#client...)
                                                // carry a client code in the second '#' field; the
                                                // code is swapped for the client name from
                                                // clvanz.txt when a line matches.
                                                if (param_e2.Substring(0, 4) == "vzz(")
                                                {
                                                    // after the types found the client
                                                    int ltr = param_e2.IndexOf(")") - param_e2.IndexOf("(") - 1;
                                                    string[] clvnz = param_e2.Substring(4, ltr).Split('#');
                                                    param_e2 = clvnz[1];
                                                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "sales" + Path.DirectorySeparatorChar + "clvanz.txt"))
                                                    {
                                                        StreamReader sri = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "sales" + Path.DirectorySeparatorChar + "clvanz.txt");
                                                        string inputi;
                                                        bool stopit = true;
                                                        // Stops at the first matching client code, so a
                                                        // duplicate code keeps the first name.
                                                        while ((inputi = sri.ReadLine()) != null && stopit)
                                                        {
                                                            String[] rulez = inputi.Split('\t');
                                                            if (rulez[0] == param_e2)
                                                            {
                                                                param_e2 = rulez[1];
                                                                stopit = false;
                                                            }
                                                        }
                                                        sri.Close();
                                                    }
                                                }
                                                break;
                                            // Input events are numbered from 1 and map onto
                                            // evenimente[0..15]; a code outside 1..17 throws here,
                                            // and a code with no matching row in inputuri.txt
                                            // yields a null name.
                                            default: param_e = evenimente[int.Parse(linie1[1]) - 1];
                                                break;
                                        }
                                        // The vehicle's position log is opened again for every
                                        // event, so n events read the file n times. It must exist
                                        // next to the event log.
                                        StreamReader sr2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar
                                           + "date" + Path.DirectorySeparatorChar + data1.Year.ToString() + Path.DirectorySeparatorChar +
                                           data1.Month.ToString() + Path.DirectorySeparatorChar + data1.Day.ToString() + Path.DirectorySeparatorChar
                                           + lppx[i] + ".txt");
                                        // Position lines hold the time in field 1 and packed
                                        // longitude and latitude in fields 2 and 3, which ll_s
                                        // turns into seconds of arc.
                                        Double timp = 0;
                                        // Reset per event, because each event rescans its
                                        // vehicle's position file from the start.
                                        l_ev = 0;
                                        s_ev = 0;
                                        double loningv = 0, latu = 0;
                                        string input;
                                        while ((input = sr2.ReadLine()) != null)
                                        {
                                            linie = input.Split('\t');
                                            // Walks the vehicle's position log until the first fix
                                            // at or after the event time; fixes before it are
                                            // remembered in l_ev, s_ev and timp so the event can
                                            // be placed between two fixes.
                                            if (parinte1.TimeToSeconds(linie[1]) >= parinte1.TimeToSeconds(linie1[0]))
                                            {
                                                // if the piece was reached interpolate the point
                                                if (s_ev > 0 && l_ev > 0)
                                                {
                                                    linie = input.Split('\t');
                                                    Double auxstart1 = ll_s(linie[2]);
                                                    Double p1 = (parinte1.TimeToSeconds(linie[1]) - parinte1.TimeToSeconds(linie1[0]));
                                                    Double p2 = (parinte1.TimeToSeconds(linie[1]) - timp);
                                                    // Fraction of the gap that lies after the event.
                                                    // Example: previous fix at 100 s, next at 160 s,
                                                    // event at 130 s gives p1 = 30, p2 = 60, fraction
                                                    // 0.5, so the point sits halfway between the two
                                                    // fixes.
                                                    Double nauxstart = p1 / p2;
                                                    // Moves back from the later fix toward the earlier
                                                    // one by that fraction; a fraction of 0 keeps the
                                                    // later fix and 1 gives the earlier one.
                                                    loningv = auxstart1 - nauxstart * (ll_s(linie[2]) - l_ev);
                                                    linie = input.Split('\t');
                                                    // Latitude uses the same fraction as longitude,
                                                    // recomputed from the same two times.
                                                    Double auxstop1 = ll_s(linie[3]);
                                                    p1 = (parinte1.TimeToSeconds(linie[1]) - parinte1.TimeToSeconds(linie1[0]));
                                                    p2 = (parinte1.TimeToSeconds(linie[1]) - timp);
                                                    Double nauxstop = p1 / p2;
                                                    latu = auxstop1 - nauxstop * (ll_s(linie[3]) - s_ev);
                                                }
                                                else
                                                {
                                                    // simple extract the coordonates
                                                    loningv = ll_s(linie[2]);
                                                    latu = ll_s(linie[3]);
                                                }
                                                break;
                                            }
                                            else
                                            {
                                                // Every earlier fix overwrites these, so when the
                                                // match is found they hold the fix just before the
                                                // event.
                                                linie = input.Split('\t');
                                                l_ev = ll_s(linie[2]);
                                                s_ev = ll_s(linie[3]);
                                                timp = parinte1.TimeToSeconds(linie[1]);
                                            }
                                        }
                                        // save at the file
                                        sr2.Close();
                                        // One cache line per event: date, vehicle, event time,
                                        // event name, parameter, lon, lat. The reader below
                                        // depends on this column order (time at 2, name at 3,
                                        // coordinates at 5 and 6).
                                        da.Write(DateToStringMySQL(data1) + "\t" + lppx[i] + "\t" + tip_e + "\t" + param_e + "\t" + param_e2 + "\t" + parinte1.s_geo(loningv) + "\t" + parinte1.s_geo(latu) + "\r\n");
                                        // Flushing after each line keeps completed lines on disk
                                        // even if a later event throws part way.
                                        da.Flush();
                                    }
                                    sr1.Close();
                                }
                                da.Close();
                                label1.Visible = false;
                            }
                        }
                        // The cache is read back even right after it was built, so both paths go
                        // through the same filter.
                        string punctele = "<Data><Events>";
                        if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar +
                             data1.Year.ToString() + Path.DirectorySeparatorChar +
                             data1.Month.ToString() + Path.DirectorySeparatorChar + data1.Day.ToString() + Path.DirectorySeparatorChar + "pozitii_io.tmp") == true)
                        {
                            StreamReader sr1 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar +
                             data1.Year.ToString() + Path.DirectorySeparatorChar +
                             data1.Month.ToString() + Path.DirectorySeparatorChar + data1.Day.ToString() + Path.DirectorySeparatorChar + "pozitii_io.tmp");
                            string input1;
                            while ((input1 = sr1.ReadLine()) != null)
                            {
                                string[] linie1 = input1.Split('\t');
                                // Vehicle names are compared ignoring '-' and case. The window
                                // includes the start time and excludes the end time, and only
                                // event names checked in lst_ev pass.
                                if (autos.Replace("-", "").ToLower() == linie1[1].Replace("-", "").ToLower() &&
                                    evs.IndexOf(";" + linie1[3] + ";") >= 0 && begintime <= parinte1.TimeToSeconds(linie1[2])
                                    && parinte1.TimeToSeconds(linie1[2]) < endtime
                                    )
                                {
                                    // Example of the vehicle match: "AB-12" and "ab12" are equal
                                    // once '-' is removed and case is ignored.
                                    string tip_evenim = linie1[3];
                                    string icoana = "0";
                                    // Chooses the icon index used in the Event tag; unknown names
                                    // fall back to icon 0.
                                    switch (linie1[3])
                                    {
                                        case "Motor": icoana = "0"; break;
                                        case "Benzina": icoana = "1"; break;
                                        case "Marfa": icoana = "2"; break;
                                        case "Capota": icoana = "3"; break;
                                        case "Vanzare": icoana = "2"; break;
                                        default: icoana = "0"; break;
                                    }
                                    // Adresa carries the date and event time and Nume the vehicle,
                                    // while Telefon shows the event name and its parameter.
                                    // Coordinates come from cache fields 5 and 6 through
                                    // gmstoseconds.
                                    punctele = punctele +
                                               "<Event" + icoana
                                               + ">"
                                               + "<X>" + parinte1.gmstoseconds(linie1[5]) + "</X>"
                                               + "<Y>" + parinte1.gmstoseconds(linie1[6]) + "</Y>"
                                               + "<Adresa>" + (linie1[0] + " " + linie1[2]).Replace("&", "AND").Replace(";", "~").Replace("'", "`").Replace("\"", "`") + "</Adresa>"
                                               + "<Nume>" + autos.Replace("&", "AND").Replace(";", "~").Replace("'", "`").Replace("\"", "`") + "</Nume>"
                                               + "<Tip>" + linie1[3] + "</Tip>"
                                               + "<Telefon>" + linie1[3] + " " + linie1[4] + "</Telefon>"
                                               + "<Id>1</Id>" + "<Sigla>1</Sigla>"
                                               + "<WWW>www.vendor.example</WWW>"
                                               + "<detalii>-</detalii>"
                                               + "</Event" + icoana + ">";
                                }
                            }
                            sr1.Close();
                        }
                        punctele = punctele + "</Events></Data>";
                        try
                        {
                            // All matching events go to the page in one call, and an empty set is
                            // still sent when nothing matches.
                            runjava("pune_evenimente", punctele);
                        }
                        catch (Exception Ex)
                        {
                            MessageBox.Show("ERR1" + Ex.ToString());
                        }
                    }
                }
            }
        }

        private void xpButton6_Click(object sender, EventArgs e)
        {
            // Tip 0 marks a user click, so show_events shows its warnings for a missing route,
            // several vehicles or days, or a day with no data.
            show_events(0);
        }
        #endregion
    }
}
