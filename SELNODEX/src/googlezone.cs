/*
 * Shows a map page in an embedded web browser beside a side panel for editing named geofences and
 * the cars allocated to them. The constructor attaches the form as the page's UI handler, so page
 * script can reach the form through the external object; the form drives the page by running
 * script functions through runjava. Geofences are files under goog/geof in the working directory:
 * NAME.txt holds an area, NAME.lnl a line, and NAME.mas the list of cars. Control captions are
 * translated when the form is built, from tab-separated files in the config folder, by setlanguage
 * and ProcessControls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using MsHtmHstInterop;
using System.Runtime.InteropServices;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Web;
using Joaqs.UI;

namespace SELNODEX
{
    public  class googlezone : System.Windows.Forms.Form, IDocHostUIHandler
    {
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Area/Line choice; changing it sends puttip with 1 for Area or 2 for Line to the page.
        /// </summary>
        internal System.Windows.Forms.ComboBox comboBox1;
        /// <summary>
        /// Car names for the selected geofence, loaded from its .mas file and written back by
        /// xpButton2_Click.
        /// </summary>
        internal System.Windows.Forms.ListBox lst_masini;
        private XpButton preview;
        internal System.Windows.Forms.ComboBox cbx_geof;
        private System.Windows.Forms.Label label2;
        private XpButton save;
        private XpButton delete;
        private System.Windows.Forms.Label label3;
        internal System.Windows.Forms.ComboBox cbx_masina;
        private XpButton add;
        private XpButton del;
        private XpButton xpButton2;
        private XpButton xpButton11;
        private XpButton xpButton12;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Language name read from setari_curente.txt; the value "romana" leaves the captions as
        /// built.
        /// </summary>
        internal string limbaj = "romana";
        /// <summary>
        /// Language index found in limbaje.txt; while it stays 0, setlanguage(0, ...) applies no
        /// translation.
        /// </summary>
        internal int index_limbaj = 0;
        internal geof parinte = null;
        private AxSHDocVw.AxWebBrowser axWebBrowser1;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// The order matters: translate the captions, attach the UI handler to a blank document,
        /// and only then load the real address.
        /// </summary>
        public googlezone(string address, geof parinte)
        {
            InitializeComponent();
            setlanguage(0, "", "");
            this.parinte = parinte;
            // Navigate takes every optional argument by ref as an object, so these locals exist
            // only to be passed in.
            object Empty = 0;
            object URL = System.String.Empty;
            object Headers = System.String.Empty;
            object Postdata = System.String.Empty;
            
            // Loading about:blank first gives the control a document object to cast to ICustomDoc,
            // so the handler is attached before the real page loads.
            axWebBrowser1.Navigate("about:blank",ref Empty,ref URL,ref Headers,ref Postdata);
            ICustomDoc doc = (ICustomDoc)axWebBrowser1.Document;
            doc.SetUIHandler((IDocHostUIHandler)this);
            axWebBrowser1.Navigate(address, ref Empty, ref URL, ref Headers, ref Postdata);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(googlezone));
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.lst_masini = new System.Windows.Forms.ListBox();
            this.preview = new Joaqs.UI.XpButton();
            this.cbx_geof = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.save = new Joaqs.UI.XpButton();
            this.delete = new Joaqs.UI.XpButton();
            this.label3 = new System.Windows.Forms.Label();
            this.cbx_masina = new System.Windows.Forms.ComboBox();
            this.add = new Joaqs.UI.XpButton();
            this.del = new Joaqs.UI.XpButton();
            this.xpButton2 = new Joaqs.UI.XpButton();
            this.xpButton11 = new Joaqs.UI.XpButton();
            this.xpButton12 = new Joaqs.UI.XpButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.axWebBrowser1 = new AxSHDocVw.AxWebBrowser();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.lst_masini);
            this.panel1.Controls.Add(this.preview);
            this.panel1.Controls.Add(this.cbx_geof);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.save);
            this.panel1.Controls.Add(this.delete);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.cbx_masina);
            this.panel1.Controls.Add(this.add);
            this.panel1.Controls.Add(this.del);
            this.panel1.Controls.Add(this.xpButton2);
            this.panel1.Controls.Add(this.xpButton11);
            this.panel1.Controls.Add(this.xpButton12);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(950, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(242, 741);
            this.panel1.TabIndex = 0;
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Items.AddRange(new object[] {
            "Area",
            "Line"});
            this.comboBox1.Location = new System.Drawing.Point(181, 2);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(58, 21);
            this.comboBox1.TabIndex = 22;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // lst_masini
            // 
            this.lst_masini.BackColor = System.Drawing.Color.PapayaWhip;
            this.lst_masini.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lst_masini.ForeColor = System.Drawing.Color.Black;
            this.lst_masini.Location = new System.Drawing.Point(61, 50);
            this.lst_masini.Name = "lst_masini";
            this.lst_masini.Size = new System.Drawing.Size(178, 82);
            this.lst_masini.TabIndex = 21;
            this.lst_masini.SelectedIndexChanged += new System.EventHandler(this.lst_masini_SelectedIndexChanged);
            // 
            // preview
            // 
            this.preview.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.preview.Location = new System.Drawing.Point(1, 134);
            this.preview.Name = "preview";
            this.preview.Size = new System.Drawing.Size(60, 24);
            this.preview.TabIndex = 18;
            this.preview.Text = "View";
            this.preview.Click += new System.EventHandler(this.preview_Click);
            // 
            // cbx_geof
            // 
            this.cbx_geof.BackColor = System.Drawing.Color.PapayaWhip;
            this.cbx_geof.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbx_geof.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cbx_geof.ForeColor = System.Drawing.Color.Black;
            this.cbx_geof.Location = new System.Drawing.Point(61, 2);
            this.cbx_geof.Name = "cbx_geof";
            this.cbx_geof.Size = new System.Drawing.Size(118, 21);
            this.cbx_geof.TabIndex = 8;
            this.cbx_geof.SelectedIndexChanged += new System.EventHandler(this.cbx_geof_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label2.Location = new System.Drawing.Point(2, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 16);
            this.label2.TabIndex = 10;
            this.label2.Text = "Geof.";
            // 
            // save
            // 
            this.save.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.save.Location = new System.Drawing.Point(90, 160);
            this.save.Name = "save";
            this.save.Size = new System.Drawing.Size(60, 24);
            this.save.TabIndex = 19;
            this.save.Text = "Save";
            this.save.Click += new System.EventHandler(this.save_Click);
            // 
            // delete
            // 
            this.delete.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.delete.Location = new System.Drawing.Point(178, 134);
            this.delete.Name = "delete";
            this.delete.Size = new System.Drawing.Size(60, 24);
            this.delete.TabIndex = 20;
            this.delete.Text = "Del";
            this.delete.Click += new System.EventHandler(this.delete_Click);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label3.Location = new System.Drawing.Point(2, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 16);
            this.label3.TabIndex = 11;
            this.label3.Text = "Car";
            // 
            // cbx_masina
            // 
            this.cbx_masina.BackColor = System.Drawing.Color.PapayaWhip;
            this.cbx_masina.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbx_masina.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cbx_masina.ForeColor = System.Drawing.Color.Black;
            this.cbx_masina.Location = new System.Drawing.Point(61, 26);
            this.cbx_masina.Name = "cbx_masina";
            this.cbx_masina.Size = new System.Drawing.Size(178, 21);
            this.cbx_masina.TabIndex = 9;
            this.cbx_masina.SelectedIndexChanged += new System.EventHandler(this.cbx_masina_SelectedIndexChanged);
            // 
            // add
            // 
            this.add.Enabled = false;
            this.add.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.add.Location = new System.Drawing.Point(1, 48);
            this.add.Name = "add";
            this.add.Size = new System.Drawing.Size(58, 24);
            this.add.TabIndex = 12;
            this.add.Text = "Add";
            this.add.Click += new System.EventHandler(this.add_Click);
            // 
            // del
            // 
            this.del.Enabled = false;
            this.del.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.del.Location = new System.Drawing.Point(1, 72);
            this.del.Name = "del";
            this.del.Size = new System.Drawing.Size(58, 24);
            this.del.TabIndex = 17;
            this.del.Text = "Del";
            this.del.Click += new System.EventHandler(this.del_Click);
            // 
            // xpButton2
            // 
            this.xpButton2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.xpButton2.Location = new System.Drawing.Point(1, 96);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(58, 24);
            this.xpButton2.TabIndex = 13;
            this.xpButton2.Text = "Save";
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
            // 
            // xpButton11
            // 
            this.xpButton11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.xpButton11.Location = new System.Drawing.Point(60, 134);
            this.xpButton11.Name = "xpButton11";
            this.xpButton11.Size = new System.Drawing.Size(60, 24);
            this.xpButton11.TabIndex = 15;
            this.xpButton11.Text = "Add";
            this.xpButton11.Click += new System.EventHandler(this.xpButton11_Click);
            // 
            // xpButton12
            // 
            this.xpButton12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.xpButton12.Location = new System.Drawing.Point(119, 134);
            this.xpButton12.Name = "xpButton12";
            this.xpButton12.Size = new System.Drawing.Size(60, 24);
            this.xpButton12.TabIndex = 14;
            this.xpButton12.Text = "Ren";
            this.xpButton12.Click += new System.EventHandler(this.xpButton12_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.axWebBrowser1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(950, 741);
            this.panel2.TabIndex = 1;
            // 
            // axWebBrowser1
            // 
            this.axWebBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axWebBrowser1.Enabled = true;
            this.axWebBrowser1.Location = new System.Drawing.Point(0, 0);
            this.axWebBrowser1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowser1.OcxState")));
            this.axWebBrowser1.Size = new System.Drawing.Size(950, 741);
            this.axWebBrowser1.TabIndex = 1;
            // 
            // googlezone
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1192, 741);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "googlezone";
            this.Text = "googlezone";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Walks the whole control tree depth first and replaces every caption equal to oldt with
        /// newt. Menu strip items and ListView column headers are handled too. Matching compares
        /// the full text and is case-sensitive, so "Save" does not match "Save as".
        /// </summary>
        public void ProcessControls(Control ctrl, string oldt, string newt)
        {
            if (ctrl.Text == oldt)
            {
                ctrl.Text = newt;
            }
            foreach (Control c in ctrl.Controls)
            {
                if (c.Text == oldt)
                {
                    c.Text = newt;
                }
                // The type is tested by its name, so any control whose type name contains
                // "menustrip" is cast to MenuStrip.
                if (c.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
                {
                    SetToolStripItems(((MenuStrip)c).Items, oldt, newt);
                }
                if (c.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                {
                    foreach (ColumnHeader ch in ((ListView)c).Columns)
                    {
                        if (ch.Text == oldt)
                        {
                            ch.Text = newt;
                        }
                    }
                }
                // Recursing into each child also reaches controls nested inside panels, such as
                // the buttons inside panel1.
                ProcessControls(c, oldt, newt);
            }
        }

        /// <summary>
        /// Recursive walk over menu items and their drop-down items. Entries that are not
        /// ToolStripMenuItem, such as separators, are skipped. Any exception is shown in a message
        /// box instead of being passed to the caller.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
        {
            try
            {
                ToolStripMenuItem tsmi;
                foreach (object dropDownItem in dropDownItems)
                {
                    tsmi = dropDownItem as ToolStripMenuItem;

                    if (tsmi != null)
                    {
                        if (tsmi.Text == oldt)
                        {
                            tsmi.Text = newt;
                        }
                        if (tsmi.HasDropDownItems)
                        {
                            SetToolStripItems(tsmi.DropDownItems, oldt, newt);
                        }
                    }
                }
            }
            catch (System.Exception e) { MessageBox.Show(e.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// With tip 0, this reads the saved language and translates from the base column of
        /// meniu.txt. With any other tip, it translates from language oldL to language newL. In
        /// limbaje.txt, each line has the index in column 0 and the language name in column 1.
        /// Missing files leave the captions unchanged. int.Parse throws if a matched index column
        /// is not an integer.
        /// </summary>
        internal void setlanguage(int tip, string oldL, string newL)
        {
            StreamReader MyFile;
            string MyString;

            StreamReader MyFile_limb;
            string MyString_limb;
            string[] elemente = null;

            if (tip == 0)
            {
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
                {
                    MyFile = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                    MyString = null;
                    while ((MyString = MyFile.ReadLine()) != null)
                    {
                        // "Limbaj:" is 7 characters, so a length above 8 requires at least two
                        // characters after the colon. Example: "Limbaj:\tenglish" gives limbaj
                        // "english" once the spaces and tabs around it are trimmed.
                        if (MyString.IndexOf("Limbaj:") == 0 && MyString.Length > 8)
                        {
                            limbaj = MyString.Substring(7).Trim().Trim('\t');
                            // The base language needs no lookup; the captions already hold its
                            // text.
                            if (limbaj != "romana")
                            {
                                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                                {
                                    MyFile_limb = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                                    MyString_limb = null;
                                    elemente = null;
                                    while ((MyString_limb = MyFile_limb.ReadLine()) != null)
                                    {
                                        elemente = MyString_limb.Split('\t');
                                        // The first line whose name column matches wins; the break
                                        // stops the scan there.
                                        if (elemente.Length > 1 && elemente[1] == limbaj)
                                        {
                                            index_limbaj = int.Parse(elemente[0]);
                                            break;
                                        }
                                    }
                                    MyFile_limb.Close();
                                }
                                // If the language was not found, index_limbaj keeps its earlier
                                // value, which is 0 on a new form, and this block is skipped.
                                if (index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                                {
                                    MyFile_limb = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                                    MyString_limb = null;
                                    elemente = null;
                                    while ((MyString_limb = MyFile_limb.ReadLine()) != null)
                                    {
                                        elemente = MyString_limb.Split('\t');
                                        // In meniu.txt, column 3 holds the Romanian text and the
                                        // column for language index i is at i + 3. Example: index
                                        // 2 reads column 5. A line with too few columns is skipped.
                                        if (elemente.Length > index_limbaj + 3)
                                            ProcessControls(this, elemente[3], elemente[index_limbaj + 3]);
                                    }

                                    MyFile_limb.Close();
                                }
                            }
                        }
                    }
                    MyFile.Close();
                }
            }

            else
            {
                // Switching to the same language is a no-op.
                if (oldL != newL)
                {
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                    {
                        MyFile_limb = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                        MyString_limb = null;
                        elemente = null;
                        int index_limbaj2 = -1;
                        int index_limbaj1 = -1;
                        while ((MyString_limb = MyFile_limb.ReadLine()) != null)
                        {
                            elemente = MyString_limb.Split('\t');
                            // The else means one line can set only one of the two indices; if oldL
                            // appears on several lines, the last one wins.
                            if (elemente.Length > 1 && elemente[1] == oldL)
                            {
                                index_limbaj1 = int.Parse(elemente[0]);
                            }
                            else if (elemente.Length > 1 && elemente[1] == newL)
                            {
                                index_limbaj2 = int.Parse(elemente[0]);
                            }
                        }
                        MyFile_limb.Close();
                        // Both languages must be found, which is why the indices start at -1
                        // rather than 0.
                        if (index_limbaj1 >= 0 && index_limbaj2 >= 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                        {
                            MyFile_limb = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                            MyString_limb = null;
                            elemente = null;
                            while ((MyString_limb = MyFile_limb.ReadLine()) != null)
                            {
                                elemente = MyString_limb.Split('\t');
                                // Requiring more columns than the larger index plus 3 makes both
                                // reads safe. Example: old index 0 and new index 2 need at least 6
                                // columns, and column 3 text is replaced with column 5 text.
                                if (elemente.Length > Math.Max(index_limbaj1, index_limbaj2) + 3)
                                    ProcessControls(this, elemente[index_limbaj1 + 3], elemente[index_limbaj2 + 3]);
                            }

                            MyFile_limb.Close();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Most handler methods below are empty, so the browser's defaults apply for those
        /// notifications.
        /// </summary>
        void IDocHostUIHandler.EnableModeless(int fEnable) { }
        void IDocHostUIHandler.FilterDataObject(MsHtmHstInterop.IDataObject pDO, out MsHtmHstInterop.IDataObject ppDORet) { ppDORet = null; }
        void IDocHostUIHandler.GetDropTarget(MsHtmHstInterop.IDropTarget pDropTarget, out MsHtmHstInterop.IDropTarget ppDropTarget) { ppDropTarget = null; }
        /// <summary>
        /// The object returned here is what page script reaches as window.external; a new
        /// PopulateClass4 holding this form is created on each request.
        /// </summary>
        void IDocHostUIHandler.GetExternal(out object ppDispatch)
        {
            ppDispatch = new PopulateClass4(this);
        }
        void IDocHostUIHandler.GetHostInfo(ref _DOCHOSTUIINFO pInfo) { }
        void IDocHostUIHandler.GetOptionKeyPath(out string pchKey, uint dw) { pchKey = null; }
        void IDocHostUIHandler.HideUI() { }
        void IDocHostUIHandler.OnDocWindowActivate(int fActivate) { }
        void IDocHostUIHandler.OnFrameWindowActivate(int fActivate) { }
        void IDocHostUIHandler.ResizeBorder(ref tagRECT prcBorder, IOleInPlaceUIWindow pUIWindow, int fRameWindow) { }
        /// <summary>
        /// A COMException with code 1 returns HRESULT S_FALSE to the browser. For this call, that
        /// means the host showed no menu, so the browser's own context menu appears.
        /// </summary>
        void IDocHostUIHandler.ShowContextMenu(uint dwID, ref tagPOINT ppt, object pcmdtReserved, object pdispReserved)
        {
            throw new COMException(string.Empty, 1);
        }
        void IDocHostUIHandler.ShowUI(uint dwID, IOleInPlaceActiveObject pActiveObject, IOleCommandTarget pCommandTarget, IOleInPlaceFrame pFrame, IOleInPlaceUIWindow pDoc) { }
        /// <summary>
        /// S_FALSE here tells the browser the key was not handled, so its normal key processing
        /// continues.
        /// </summary>
        void IDocHostUIHandler.TranslateAccelerator(ref tagMSG lpmsg, ref System.Guid pguidCmdGroup, uint nCmdID)
        {
            throw new COMException(string.Empty, 1);
        }
        void IDocHostUIHandler.TranslateUrl(uint dwTranslate, ref ushort pchURLIn, IntPtr ppchURLOut) { }
        void IDocHostUIHandler.UpdateUI() { }


        /// <summary>
        /// Builds a year-month-day string, padding month and day to two digits, e.g. month 3 and
        /// day 7 give "-03-07". The year is written without padding.
        /// </summary>
        internal string DateToStringMySQL(DateTime date)
        {
            return date.Year.ToString() + "-" + (date.Month < 10 ? "0" : "") + date.Month.ToString() + "-" + (date.Day < 10 ? "0" : "") + date.Day.ToString();
        }
        /// <summary>
        /// Parses a value packed as degrees times 1,000,000 plus minutes times 10,000, and returns
        /// signed seconds of arc. Example: "45301234" gives 45 degrees and 30.1234 minutes, so
        /// 162000 + 1807.404 = 163807.404; "-45301234" gives -163807.404. double.Parse uses the
        /// current culture's number format.
        /// </summary>
        internal double ll_s(string ll)
        {
            double d = double.Parse(ll);
            double sgn_ll = d >= 0 ? 1 : -1;
            d = Math.Abs(d);

            double degr = Math.Floor(d / 1000000.0);
            double min = (d - degr * 1000000) / 10000.0;
            return sgn_ll * (degr * 3600 + min * 60);
        }


        /// <summary>
        /// Passes the argument through the global script variable argsula and then calls the
        /// function with no parameters. Example: runjava("puttip", "1") executes
        /// argsula='1';puttip(). The argument goes between the single quotes exactly as given. The
        /// returned string is always "pix"; nothing is read back from the script.
        /// </summary>
        public string runjava(string function, string argument)
        {
            string arr_argum;

            arr_argum = "argsula='" + argument + "';" + function + "()";
            string result = "pix";
            mshtml.IHTMLDocument2 ht = (mshtml.IHTMLDocument2)axWebBrowser1.Document;
            // Before a document exists, or if the page has no window, nothing is executed.
            if (ht != null)
            {
                mshtml.IHTMLWindow2 hwnd = ht.parentWindow;
                if (hwnd != null) hwnd.execScript(arr_argum, "javascript");
            }
            return result;
        }

        private void preview_Click(object sender, System.EventArgs e)
        {
            // The geofence name comes from the combo text and is used directly as the file name.
            if (cbx_geof.Text.Length < 1)
            {
                MessageBox.Show("You have no selected geofence");
                return;
            }
            // The folder is created if missing, so the File.Exists checks below simply come out
            // false on a fresh install.
            if (!Directory.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof"))
                Directory.CreateDirectory(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof");
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof" + Path.DirectorySeparatorChar + cbx_geof.Text + ".txt"))
            {
                StreamReader MyFile;
                string MyString;
                // Setting the text can raise comboBox1_SelectedIndexChanged, which also sends
                // puttip. The explicit call below still sends it when the selection did not
                // change.
                comboBox1.Text = "Area";
                runjava("puttip", "1");
                MyFile = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof" + Path.DirectorySeparatorChar + cbx_geof.Text + ".txt");
                MyString = null;
                // Only the first line of the file is sent to the page through putold.
                if ((MyString = MyFile.ReadLine()) != null)
                {
                    runjava("putold", MyString);
                }

                MyFile.Close();
            }
            else if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof" + Path.DirectorySeparatorChar + cbx_geof.Text + ".lnl"))
            {
                StreamReader MyFile;
                string MyString;
                comboBox1.Text = "Line";
                runjava("puttip", "2");
                MyFile = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof" + Path.DirectorySeparatorChar + cbx_geof.Text + ".lnl");
                MyString = null;
                if ((MyString = MyFile.ReadLine()) != null)
                {
                    runjava("putold", MyString);
                }

                MyFile.Close();
            }
            else
            {
                MessageBox.Show("There is no saved geofence with this name!");
            }
        }

        private void xpButton11_Click(object sender, System.EventArgs e)
        {
            newgeofgoog frm = new newgeofgoog(this);
            frm.ShowDialog();
        }

        private void xpButton12_Click(object sender, System.EventArgs e)
        {
            rengeofgoog frm = new rengeofgoog(this);
            // The rename dialog is given the current geofence name before it opens.
            frm.oldnume.Text = cbx_geof.Text;
            frm.ShowDialog();
        }

        private void save_Click(object sender, System.EventArgs e)
        {
            if (cbx_geof.Text.Length < 1)
            {
                MessageBox.Show("No geofence is selected");
                return;
            }
            // The save is requested from the page's getgeof script; this method writes no file
            // itself.
            runjava("getgeof", "");
        }

        private void delete_Click(object sender, System.EventArgs e)
        {

            if (cbx_geof.Text.Length < 1)
            {
                MessageBox.Show("No geofence selected!");
                return;
            }
            // The .mas car list is deleted together with whichever geometry file is found.
            // File.Delete does not throw when the .mas file is absent.
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof" + Path.DirectorySeparatorChar + cbx_geof.Text + ".txt"))
            {
                File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof" + Path.DirectorySeparatorChar + cbx_geof.Text + ".txt");
                File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof" + Path.DirectorySeparatorChar + cbx_geof.Text + ".mas");
                // The overlays are cleared and the combo and car list are reset only after the
                // files are removed.
                runjava("deleteOverlays", "");
                cbx_geof.Items.Remove(cbx_geof.SelectedItem);
                cbx_geof.Text = "";
                lst_masini.Items.Clear();
            }
            else
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof" + Path.DirectorySeparatorChar + cbx_geof.Text + ".lnl"))
            {
                File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof" + Path.DirectorySeparatorChar + cbx_geof.Text + ".lnl");
                File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof" + Path.DirectorySeparatorChar + cbx_geof.Text + ".mas");
                runjava("deleteOverlays", "");
                cbx_geof.Items.Remove(cbx_geof.SelectedItem);
                cbx_geof.Text = "";
                lst_masini.Items.Clear();
            }
            else
            {
                MessageBox.Show("There is no saved geofence with this name on this map!");
            }
        }

        private void add_Click(object sender, System.EventArgs e)
        {
            // An empty choice is ignored, and a car already in the list is not added twice. The
            // string comparison is case-sensitive.
            if (cbx_masina.Text.Length == 0) return;
            foreach (object o in lst_masini.Items) if (o.Equals(cbx_masina.Text)) return;
            lst_masini.Items.Add(cbx_masina.Text);
        }

        private void del_Click(object sender, System.EventArgs e)
        {
            if (lst_masini.SelectedIndex > -1)
            {
                lst_masini.Items.RemoveAt(lst_masini.SelectedIndex);
                // After removal there may be no selection, so the Del button is disabled to match.
                del.Enabled = lst_masini.SelectedIndex > -1;
            }
        }

        private void xpButton2_Click(object sender, System.EventArgs e)
        {
            if (cbx_geof.Text.Length < 1)
            {
                MessageBox.Show("You have no selected geofence");
                return;
            }
            // Allocation needs an existing .mas file. File.CreateText then overwrites it with the
            // current list, one car name per line.
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof" + Path.DirectorySeparatorChar + cbx_geof.Text + ".mas"))
            {
                StreamWriter MyFile;
                int iLin;
                MyFile = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof" + Path.DirectorySeparatorChar + cbx_geof.Text + ".mas");
                try
                {
                    for (iLin = 0; iLin < lst_masini.Items.Count; iLin++)
                    {
                        MyFile.WriteLine(lst_masini.Items[iLin].ToString());
                        MyFile.Flush();
                    }
                    MyFile.Close();
                }
                finally
                {
                    // Disposing after Close is harmless; the finally block releases the file if a
                    // write throws.
                    if (MyFile != null) ((IDisposable)MyFile).Dispose();
                }
                MessageBox.Show("The car was successfuly allocated to selected geofencing");
            }
            else
            {
                MessageBox.Show("This geofencing was not saved yet so you cannot make car allocation.");
            }
        }

        private void cbx_geof_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The Visible check ignores selection changes made while the combo is hidden.
            if (cbx_geof.Text.Length > 0 && cbx_geof.Visible)
            {
                lst_masini.Items.Clear();
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof" + Path.DirectorySeparatorChar + cbx_geof.Text + ".mas"))
                {
                    StreamReader MyFile;
                    string MyString;
                    MyFile = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof" + Path.DirectorySeparatorChar + cbx_geof.Text + ".mas");
                    MyString = null;
                    while ((MyString = MyFile.ReadLine()) != null)
                    {
                        // Only the first tab-separated column of each line is shown, so plain
                        // lines written by xpButton2_Click read back unchanged.
                        lst_masini.Items.Add(MyString.Split('\t')[0]);
                    }
                    MyFile.Close();
                }
                // The Area/Line choice follows which geometry file exists, and setting it can send
                // puttip to the page.
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof" + Path.DirectorySeparatorChar + cbx_geof.Text + ".lnl"))
                {
                    comboBox1.Text = "Line";
                }
                else
                {
                    comboBox1.Text = "Area";
                }
            }
        }

        private void cbx_masina_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Add is enabled when the car combo has any items, whether or not one is selected.
            add.Enabled = cbx_masina.Items.Count > 0;
        }

        private void lst_masini_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            del.Enabled = lst_masini.SelectedItems.Count > 0;
        }

        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Any text other than "Area" or "Line" sends nothing.
            if (comboBox1.Text.Length > 0)
            {
                if (comboBox1.Text == "Area")
                {
                    runjava("puttip", "1");
                }
                if (comboBox1.Text == "Line")
                {
                    runjava("puttip", "2");
                }
            }
        }
    }

}
