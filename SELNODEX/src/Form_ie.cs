/*
 * Hosts a web page in an embedded browser control, lets that page's script call back into the
 * application, and turns a temporary list of stops into either new point records or a map file.
 * The constructor builds the controls and relabels them from the language config files through
 * setlanguage and ProcessControls. It then registers the form as the page's UI handler before
 * navigating, so GetExternal can hand script a PopulateClass bound to this form; runjava goes the
 * other way and runs a script function in the loaded page. Both button handlers read
 * temp/stationari.txt and keep only rows whose fifth field exceeds the nms value. Capture appends
 * those rows to clienti.txt and then deletes the temp file, as does closing the form.
 */
namespace SELNODEX {
    using System;
    using mshtml;
    using System.IO;
    using System.Drawing;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Runtime.InteropServices;


    /// <summary>
    /// Serves as both the window and the IDocHostUIHandler for the browser it contains; MSHTML
    /// calls the interface members below, not the rest of this class.
    /// </summary>
    public class Form_ie : System.Windows.Forms.Form, MsHtmHstInterop.IDocHostUIHandler {
        internal AxSHDocVw.AxWebBrowser axWebBrowser1;
        internal Joaqs.UI.XpButton button1;
        /// <summary>
        /// Threshold for stops, bounded 120 to 18000 and starting at 120 (see InitializeComponent).
        /// Rows are kept only when their fifth field is strictly greater, so a row of exactly 120
        /// is dropped at the default.
        /// </summary>
        internal System.Windows.Forms.NumericUpDown nms;
        internal Joaqs.UI.InputTextBox inputTextBox1;
        internal Joaqs.UI.InputTextBox inputTextBox2;
        internal System.Windows.Forms.ListView pozs;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        internal Joaqs.UI.XpButton xpButton1;

        /// <summary>
        /// Write-only; lets other code change the Capture button's caption.
        /// </summary>
        public string setButtonText {
            set {
                this.button1.Text = value;
            }
        }

        /// <summary>
        /// Language name read from the Limbaj line of config/setari_curente.txt. For "romana",
        /// setlanguage looks nothing up and replaces nothing.
        /// </summary>
        internal string limbaj = "romana";
        /// <summary>
        /// Column offset into config/meniu.txt: texts for language n sit in column n + 3. Stays 0
        /// unless limbaje.txt lists the configured language.
        /// </summary>
        internal int index_limbaj = 0;
        internal String adresa = null;
        /// <summary>
        /// Set after a Capture has run; for the rest of this form's life, further captures only
        /// show a message.
        /// </summary>
        internal bool salvat = false;
        internal Form1 parinte = null;
        
        private System.ComponentModel.Container components = null;
        
        /// <summary>
        /// Order matters. Controls must exist before setlanguage relabels them, and the first
        /// navigation to about:blank gives the browser a Document that can be cast to ICustomDoc.
        /// The UI handler is installed before navigating to adresa so the real page sees this
        /// form's GetExternal.
        /// </summary>
        public Form_ie(Form1 parinte, String adresa) {
            this.adresa = adresa;
            this.parinte = parinte;
            this.InitializeComponent();
            setlanguage(0, "", "");
            // Navigate takes its optional arguments by ref as objects, so these boxed placeholders
            // exist for that; the same four serve both calls.
            object o1 = 0; object s1 = ""; object o2 = ""; object o3 = ""; 
            this.axWebBrowser1.Navigate("about:blank", ref o1, ref s1, ref o2, ref o3);	
            MsHtmHstInterop.ICustomDoc iCustDoc = (MsHtmHstInterop.ICustomDoc)(this.axWebBrowser1.Document);
            iCustDoc.SetUIHandler((MsHtmHstInterop.IDocHostUIHandler)this);
            this.axWebBrowser1.Navigate(this.adresa, ref o1, ref s1, ref o2, ref o3);	
        }
        
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if ((components != null)) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Builds the controls: the browser fills the form, while the threshold box, its two unit
        /// labels and the two buttons sit at the top right. The browser is added to Controls last,
        /// which puts it at the back of the z-order so the other controls stay visible over it. The
        /// pozs list is created hidden, and the Closed event is wired to delete the temp file.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_ie));
            this.axWebBrowser1 = new AxSHDocVw.AxWebBrowser();
            this.button1 = new Joaqs.UI.XpButton();
            this.nms = new System.Windows.Forms.NumericUpDown();
            this.inputTextBox1 = new Joaqs.UI.InputTextBox();
            this.inputTextBox2 = new Joaqs.UI.InputTextBox();
            this.pozs = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.xpButton1 = new Joaqs.UI.XpButton();
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nms)).BeginInit();
            this.SuspendLayout();
            // 
            // axWebBrowser1
            // 
            this.axWebBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axWebBrowser1.Enabled = true;
            this.axWebBrowser1.Location = new System.Drawing.Point(0, 0);
            this.axWebBrowser1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowser1.OcxState")));
            this.axWebBrowser1.Size = new System.Drawing.Size(992, 673);
            this.axWebBrowser1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(900, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(92, 24);
            this.button1.TabIndex = 1;
            this.button1.Text = "Capture";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // nms
            // 
            this.nms.Location = new System.Drawing.Point(800, 2);
            this.nms.Maximum = new decimal(new int[] {
            18000,
            0,
            0,
            0});
            this.nms.Minimum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.nms.Name = "nms";
            this.nms.Size = new System.Drawing.Size(72, 20);
            this.nms.TabIndex = 2;
            this.nms.Value = new decimal(new int[] {
            120,
            0,
            0,
            0});
            // 
            // inputTextBox1
            // 
            this.inputTextBox1.Location = new System.Drawing.Point(870, 2);
            this.inputTextBox1.Name = "inputTextBox1";
            this.inputTextBox1.Size = new System.Drawing.Size(24, 20);
            this.inputTextBox1.TabIndex = 3;
            this.inputTextBox1.Text = "sec";
            // 
            // inputTextBox2
            // 
            this.inputTextBox2.Location = new System.Drawing.Point(776, 2);
            this.inputTextBox2.Name = "inputTextBox2";
            this.inputTextBox2.Size = new System.Drawing.Size(24, 20);
            this.inputTextBox2.TabIndex = 3;
            this.inputTextBox2.Text = "min";
            // 
            // pozs
            // 
            this.pozs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.pozs.Location = new System.Drawing.Point(792, 126);
            this.pozs.Name = "pozs";
            this.pozs.Size = new System.Drawing.Size(121, 97);
            this.pozs.TabIndex = 4;
            this.pozs.UseCompatibleStateImageBehavior = false;
            this.pozs.View = System.Windows.Forms.View.Details;
            this.pozs.Visible = false;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "from";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "to";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "latlon";
            // 
            // xpButton1
            // 
            this.xpButton1.Location = new System.Drawing.Point(900, 26);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(92, 24);
            this.xpButton1.TabIndex = 1;
            this.xpButton1.Text = "Google";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // Form_ie
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(992, 673);
            this.Controls.Add(this.xpButton1);
            this.Controls.Add(this.pozs);
            this.Controls.Add(this.inputTextBox2);
            this.Controls.Add(this.inputTextBox1);
            this.Controls.Add(this.nms);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.axWebBrowser1);
            this.Name = "Form_ie";
            this.Text = "GPS Navigator";
            this.Closed += new System.EventHandler(this.Form_ie_Closed);
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nms)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Depth-first walk that replaces a caption only when it equals oldt exactly, case
        /// included. Menu strips, found by type name, go to SetToolStripItems, and list views also
        /// get their column headers renamed, which is how the hidden pozs headers are translated.
        /// Every child is passed to the recursive call as well, so its own text is checked again
        /// there.
        /// </summary>
        public void ProcessControls(Control ctrl, string oldt, string newt) {
            if (ctrl.Text == oldt) {
                ctrl.Text = newt;
            }
            foreach (Control subCtrl in ctrl.Controls) {
                if (subCtrl.Text == oldt) {
                    subCtrl.Text = newt;
                }
                if (subCtrl.GetType().ToString().ToLower().IndexOf("menustrip") >= 0) {
                    SetToolStripItems(((MenuStrip)subCtrl).Items, oldt, newt);
                }
                if (subCtrl.GetType().ToString().ToLower().IndexOf("listview") >= 0) {
                    foreach (ColumnHeader ch in ((ListView)subCtrl).Columns) {
                        if (ch.Text == oldt) {
                            ch.Text = newt;
                        }
                    }
                }
                this.ProcessControls(subCtrl, oldt, newt);
            }
        }       

        /// <summary>
        /// Renames menu items whose text equals oldt and recurses into their drop-downs. Items that
        /// are not ToolStripMenuItem are skipped. An exception ends the walk at the level where it
        /// occurred and is shown in a message box captioned with the method name instead of being
        /// thrown.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt) {
            try {
                foreach (object item in dropDownItems) {
                    ToolStripMenuItem tsItem = item as ToolStripMenuItem;
                    if (tsItem != null) {
                        if (tsItem.Text == oldt) {
                            tsItem.Text = newt;
                        }
                        if (tsItem.HasDropDownItems) {
                            this.SetToolStripItems(tsItem.DropDownItems,oldt, newt);
                        }
                    }
                }
            } catch (Exception err) {
                MessageBox.Show(err.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A tip of 0 translates from the base texts in column 3 of meniu.txt to the configured
        /// language; any other tip swaps captions from language oldL to newL. All files are
        /// tab-separated and live under config in the current directory; limbaje.txt maps a numeric
        /// index in column 0 to a language name in column 1. A non-numeric index on a matching line
        /// makes Int32.Parse throw out of this method.
        /// </summary>
        internal void setlanguage(int tip, String oldL, String newL) {
            if (tip == 0) {
                 if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt")) {
                    StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                    String ln = null;
                    while ((ln = sr.ReadLine()) != null) {
                        // Requires more than 8 characters, so "Limbaj:x" is ignored. The value is
                        // everything after the 7-character prefix, trimmed; e.g. "Limbaj: en"
                        // gives "en".
                        if (ln.IndexOf("Limbaj:") == 0 && ln.Length > 8) {
                            this.limbaj = ln.Substring(7).Trim().Trim('\t');
                            // For romana the captions set in InitializeComponent stay as they are.
                            if (limbaj != "romana") {
                                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt")) {
                                    StreamReader src = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                                    String lin = null;
                                    String[] arin = null;
                                    while ((lin = src.ReadLine()) != null) {
                                        arin = lin.Split('\t');
                                        if (arin.Length > 1 && arin[1] == limbaj) {
                                            index_limbaj = Int32.Parse(arin[0]);
                                            break;
                                        }
                                    }
                                    src.Close();
                                }
                                // index_limbaj stays 0 when the language is not listed, and then
                                // no replacement happens.
                                if (index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt")) {
                                    StreamReader src = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                                    String lin = null;
                                    String[] arin = null;                                                                   
                                    while ((lin = src.ReadLine()) != null) {
                                        arin = lin.Split('\t');
                                        // Example: index_limbaj 2 needs at least 6 fields, and
                                        // column 3 text is replaced by column 5 text wherever it
                                        // appears. Shorter lines are skipped.
                                        if (arin.Length > index_limbaj + 3)
                                            ProcessControls(this, arin[3], arin[index_limbaj + 3]);
                                    }
                                    src.Close();
                                }
                            }
                        }
                    }
                    sr.Close();
                }
            } else {
                    // Equal names leave nothing to change. Both indices are collected in one pass;
                    // because of the else, a line matching oldL is never also tested against newL.
                    if (oldL != newL) {
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt")) {
                        StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                        String lin = null;
                        String[] arin = null;
                        Int32 oldM = -1;
                        Int32 newM = -1;
                        while ((lin = sr.ReadLine()) != null) {
                            arin = lin.Split('\t');
                            if (arin.Length > 1 && arin[1] == oldL) {
                                oldM = Int32.Parse(arin[0]);
                            } else{
                                if (arin.Length > 1 && arin[1] == newL) {
                                    newM = Int32.Parse(arin[0]);
                                }
                            }
                        }
                        sr.Close();
                        // Both languages must be listed. Unlike the tip 0 path, index 0 is
                        // accepted here and maps to column 3 itself.
                        if (oldM >= 0 && newM >= 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt")) {
                            StreamReader src = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                            String lin1 = null;
                            String[] arin1 = null;
                            while ((lin1 = src.ReadLine()) != null) {
                                arin1 = lin1.Split('\t');
                                // The line must reach the larger of the two columns. E.g. oldM 1
                                // and newM 0 need more than 4 fields, and column 4 texts are
                                // replaced by column 3 texts.
                                if (arin1.Length > Math.Max(oldM, newM) + 3)
                                    ProcessControls(this, arin1[oldM + 3], arin1[newM + 3]);
                            }
                            src.Close();
                        }
                    }
                }
            }
        }

        #region IDocHostUIHandler Members

        void MsHtmHstInterop.IDocHostUIHandler.EnableModeless(int fEnable) {
            // Called when a modeless dialog is shown or hidden by MSHTML. If this method is called with TRUE, 
            // the host should allow the user to resize the dialog using the sizing border and caption on the dialog frame.
        }

        /// <summary>
        /// Hands back no replacement data object.
        /// </summary>
        void MsHtmHstInterop.IDocHostUIHandler.FilterDataObject(MsHtmHstInterop.IDataObject pDO, out MsHtmHstInterop.IDataObject ppDORet) {
            ppDORet = null;
        }

        /// <summary>
        /// Supplies no replacement drop target.
        /// </summary>
        void MsHtmHstInterop.IDocHostUIHandler.GetDropTarget(MsHtmHstInterop.IDropTarget pDropTarget, out MsHtmHstInterop.IDropTarget ppDropTarget) {
            ppDropTarget = null;
        }

        /// <summary>
        /// Each request gets a fresh PopulateClass built around this form; page script reaches it
        /// as window.external.
        /// </summary>
        void MsHtmHstInterop.IDocHostUIHandler.GetExternal(out object ppDispatch) {
            // Called by MSHTML when it needs a pointer to the host's IDispatch interface. This allows the host to provide an 
            // extended IDispatch for the document object. This enables the host to provide an ambient environment that allows 
            // script in the HTML document to access host-specific services.
            ppDispatch = new SELNODEX.PopulateClass((SELNODEX.Form_ie)this);
        }

        /// <summary>
        /// Left empty, so pInfo goes back unchanged.
        /// </summary>
        void MsHtmHstInterop.IDocHostUIHandler.GetHostInfo(ref MsHtmHstInterop._DOCHOSTUIINFO pInfo) {
        }

        void MsHtmHstInterop.IDocHostUIHandler.GetOptionKeyPath(out string pchKey, uint dw) {
            // Called by MSHTML to read the key in the registry that the host has designated to be the 
            // root key for user-specific option settings.
            pchKey = null;
        }

        void MsHtmHstInterop.IDocHostUIHandler.HideUI() {
            // Called when MSHTML's window is deactivated, allowing the host to hide its UI. (Here 'deactivate' means that another window becomes active.)
        }

        void MsHtmHstInterop.IDocHostUIHandler.OnDocWindowActivate(int fActivate) {
            // When MSHTML's window is activated, this member is called with TRUE. When it is deactivated, this member is called with FALSE.
        }

        void MsHtmHstInterop.IDocHostUIHandler.OnFrameWindowActivate(int fActivate) {
        }

        void MsHtmHstInterop.IDocHostUIHandler.ResizeBorder(ref MsHtmHstInterop.tagRECT prcBorder, MsHtmHstInterop.IOleInPlaceUIWindow pUIWindow, int fRameWindow) {
            // Called when the border space for a window object has been changed.
        }

        /// <summary>
        /// A COMException with error code 1 reaches MSHTML as HRESULT S_FALSE, meaning the host
        /// showed no menu of its own, so the browser's standard context menu still appears.
        /// </summary>
        void MsHtmHstInterop.IDocHostUIHandler.ShowContextMenu(uint dwID, ref MsHtmHstInterop.tagPOINT ppt, object pcmdtReserved, object pdispReserved) {
            throw new System.Runtime.InteropServices.COMException("", 1);
        }

        void MsHtmHstInterop.IDocHostUIHandler.ShowUI(uint dwID, MsHtmHstInterop.IOleInPlaceActiveObject pActiveObject, MsHtmHstInterop.IOleCommandTarget pCommandTarget, MsHtmHstInterop.IOleInPlaceFrame pFrame, MsHtmHstInterop.IOleInPlaceUIWindow pDoc) {
        }

        /// <summary>
        /// The same S_FALSE return declines every key message, leaving it to MSHTML's normal
        /// processing.
        /// </summary>
        void MsHtmHstInterop.IDocHostUIHandler.TranslateAccelerator(ref MsHtmHstInterop.tagMSG lpmsg, ref System.Guid pguidCmdGroup, uint nCmdID) {
            throw new System.Runtime.InteropServices.COMException("", 1);
        }

        /// <summary>
        /// Leaves ppchURLOut untouched, so URLs are used as given.
        /// </summary>
        void MsHtmHstInterop.IDocHostUIHandler.TranslateUrl(uint dwTranslate, ref ushort pchURLIn, System.IntPtr ppchURLOut) {
            // Called by MSHTML before any binding operation to potentially modify the URL name to bind.
        }

        void MsHtmHstInterop.IDocHostUIHandler.UpdateUI() {
            // Called when the command state has changed.
        }

        #endregion
        /// <summary>
        /// After a Yes, each stationari.txt row over the threshold becomes a new PunctN record
        /// appended to clienti.txt. The temp file is then deleted, so the same rows cannot be
        /// captured twice.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e) {
            if (MessageBox.Show("Acest buton genereaza pentru fiecare stationare din traseul curent un client(punct de interes). Doriti intr-adevar sa faceti acest lucru?", "My Application", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                Int32 pcl = -1;
                // pcl is the number of the properties column whose name is "capturat", matched
                // case-insensitively. Its id in column 0 loses its first character, e.g. "P3"
                // gives 3. If no such line exists, pcl stays -1 and no flag column is set.
                if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"proprietati.txt")) {
                    StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "proprietati.txt");
                    String ln = null;
                    String[] arin = null;
                    while ((ln = sr.ReadLine()) != null) {
                        arin = ln.Split('\t');
                        if (arin.Length > 1 && arin[1].ToLower() == "capturat") {
                            pcl = Int32.Parse(arin[0].Substring(1));
                            break;
                        }
                    }
                    sr.Close();
                }
                String coloane = "";
                if (salvat) {
                    MessageBox.Show("You already saved these points");
                } else {
                    String s = "";
                    // Without the temp file nothing is captured; the message says captures work
                    // only from backup reports.
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "stationari.txt")) {
                        StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "stationari.txt");
                        String ln = null;
 
                        String[] arin = null;
                        while ((ln = sr.ReadLine()) != null) {
                            arin = ln.Split('\t');
                            // Decimal.Parse uses the current culture. A kept row with fewer than
                            // nine fields throws on the indexing below.
                            if (Decimal.Parse(arin[4]) > nms.Value) {
                                // Reorders each kept row into seven tab-separated fields: source
                                // fields 0, 2, 3 and 4, then 1, 5 and 6 joined with ';', then 7
                                // and 8. coloane is empty here.
                                s += coloane + arin[0] + "\t" + arin[2] + "\t" + arin[3] + "\t" + arin[4] + "\t" + arin[1] +";"+ arin[5]+";"+ arin[6]+ "\t" + arin[7] + "\t" + arin[8] + "\n";
                            }
                        }
                        sr.Close();
                    } else {
                        MessageBox.Show("You can do captures only from backup (from reports on yesterday or before)."); 
                        return;
                    }               
                    // Every record ends in '\n', so the split leaves one empty last element, which
                    // the write loop stops before. With no kept rows the array holds only that
                    // element and nothing is written, yet the form still marks itself saved and
                    // deletes the temp file.
                    String[] array = s.Split('\n');
                    // The new points are numbered on from the highest Punct number in clienti.txt.
                    Int32 ultim = 0;
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti.txt")) {
                        StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti.txt");
                        String ln = null;
                        while ((ln = sr.ReadLine()) != null) {
                            if (ln.ToLower().StartsWith("punct")) {
                                try {
                                    // Takes the digits after the five-letter prefix in column 0
                                    // and skips lines that fail to parse. E.g. Punct7 and Punct12
                                    // give 12, so new rows start at Punct13.
                                    ultim = Math.Max(ultim, Int32.Parse(ln.Split('\t')[0].Substring(5)));
                                } catch {
                                }
                            }
                        }
                        sr.Close();
                    }

                    // AppendText creates clienti.txt if it is absent; each row is flushed as soon
                    // as it is written.
                    using (StreamWriter sw = File.AppendText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "clienti.txt")) {
                        for (Int32 countr = 0; countr < array.Length - 1; countr++) {
                            String[] arin = array[countr].Split('\t');
                            // Every record ends with ten extra columns. With pcl from 1 to 10, the
                            // pcl-th of them holds "1": for pcl 3 that is three tabs, "1", then
                            // seven tabs, so the block's first two columns are empty and the third
                            // is 1. Otherwise all ten are empty.
                            if (pcl > 0 && pcl < 11) {
                                String coloanet = "";
                                for (Int32 count = 0; count < pcl; count++)
                                    coloanet += "\t";
                                coloanet += "1";
                                for (Int32 count = pcl; count < 10; count++)
                                    coloanet += "\t";
                                // Layout: Punct id, source field 0, the -#- marker, source fields
                                // 2 and 3, the constant 50, source field 4, the joined 1;5;6 text,
                                // generic, then source fields 7 and 8.
                                sw.WriteLine("Punct" + (ultim + countr + 1) + "\t" + arin[0] + "\t-#-\t" + arin[1] + "\t" + arin[2] + "\t50\t"+arin[3]+"\t"+arin[4]+"\tgeneric\t"+arin[5]+"\t"+arin[6]+ coloanet);                             
                            } else {
                                sw.WriteLine("Punct" + (ultim + countr + 1) + "\t" + arin[0] + "\t-#-\t" + arin[1] + "\t" + arin[2] + "\t50\t" + arin[3] + "\t" + arin[4] + "\tgeneric\t" + arin[5] + "\t" + arin[6] + "\t\t\t\t\t\t\t\t\t\t");
                            }
                            sw.Flush();
                        }
                        sw.Close();
                    }
                    // Marks the form so a second click reports the points as already saved.
                    // Removing the temp file also makes the map button report that no data is
                    // available.
                    salvat = true;
                    File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "stationari.txt");
                    MessageBox.Show("The point was added!");
                }
            }
        }

        /// <summary>
        /// Same cleanup on close; any error during the delete is swallowed.
        /// </summary>
        private void Form_ie_Closed(object sender, System.EventArgs e) {
            try {
                File.Delete(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "stationari.txt");
            } catch {
            }
        } 

        /// <summary>
        /// Builds the call text as function(argument), inserting argument verbatim, so string
        /// arguments must carry their own quotes: runjava("f", "'x'") runs f('x'). Returns "" when
        /// no document or window is available; a result that is neither null nor a string makes the
        /// cast throw.
        /// </summary>
        public string runjava(string function, string argument) {
            string scriptFunc = function + "(" + argument + ")";
       
            string retVal = "";
            mshtml.IHTMLDocument2 doc =(mshtml.IHTMLDocument2) this.axWebBrowser1.Document;            
            if (doc != null) {
                mshtml.IHTMLWindow2 win = doc.parentWindow;
                if (win != null)
                retVal =(string) win.execScript(scriptFunc, "javascript"); //calling javascript code as string
            }
            return retVal;
        }

        /// <summary>
        /// Writes the rows that pass the threshold as placemarks in goog/stationari.kml,
        /// overwriting any earlier file, then opens that file with an external executable.
        /// </summary>
        private void xpButton1_Click(object sender, System.EventArgs e) {
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "stationari.txt")) {
                using (StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "stationari.kml")) {
                    Int32 pcl = 0;
                    // The output is a bare Folder element holding the placemarks.
                    sw.Write("<Folder><name>Stationari</name>\n<open>1</open>\n");
                    sw.Flush();
                    StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "stationari.txt");
                    String ln = null;
                    String[] arin = null;
                    while ((ln = sr.ReadLine()) != null) {
                        arin = ln.Split('\t');
                        if (Decimal.Parse(arin[4]) > nms.Value) {
                            pcl++;
                            // Fields 7 and 8 are divided by 3600 to give degrees, rounded to 12
                            // places and written with '.' decimals whatever the locale; e.g.
                            // 162000 becomes 45. The input itself is parsed with the current
                            // culture.
                            String latx = (Math.Round(Double.Parse(arin[7]) / 3600, 12)).ToString(System.Globalization.CultureInfo.InvariantCulture);
                            String lonx = (Math.Round(Double.Parse(arin[8]) / 3600, 12)).ToString(System.Globalization.CultureInfo.InvariantCulture);
                            // The description shows field 1, field 4 with an "s" suffix, and
                            // fields 5 and 6 joined by "~". KML coordinates list longitude first,
                            // then latitude and altitude 0. The icon path points at goog/verde.gif
                            // under the working directory, with backslashes turned into forward
                            // slashes.
                            sw.Write("<Placemark>\n<name>S" + (pcl + 1) + "</name>\n<description><![CDATA[" + arin[1] + "<br>" + arin[4] + "s<br>" + arin[5] + "~" + arin[6] + "]]></description>\n" +
                                "<LookAt>\n<longitude>" + lonx + "</longitude>\n<latitude>" +
                                 latx + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n" +
                                "<Style><IconStyle><Icon><href>" + Directory.GetCurrentDirectory().Replace("\\", "/") + "/goog/verde.gif</href></Icon>" +
                                "</IconStyle></Style><Point><coordinates>" + lonx + "," + latx + ",0</coordinates>\n</Point>\n</Placemark>\n");
                            sw.Flush();
                        }
                    }
                    sr.Close();
                    sw.Write("</Folder>");
                    sw.Flush();
                    sw.Close();
                }
                // Process.Start throws when the executable is missing, so the second path is
                // tried; only if both fail is a message shown.
                Process static_call = new Process();
                try {
                    static_call.StartInfo.FileName = "C:\\Program Files\\Google\\Google Earth\\client\\googleearth.exe";
                    static_call.StartInfo.Arguments = "\"" + Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "stationari.kml" + "\"";
                    static_call.Start();
                } catch {
                    try {
                        static_call.StartInfo.FileName = "C:\\Program Files\\Google\\Google Earth\\GoogleEarth.exe";
                        static_call.StartInfo.Arguments = "\"" + Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "stationari.kml" + "\"";
                        static_call.Start();
                    } catch {
                        MessageBox.Show("Nu aveti instalat programul GoogleEarth sau nu ati facut instalarea standard a acestuia");
                    }
                }
            } else {
                MessageBox.Show("You can do this only from backup (from reports on yesterday or before).");    
            }
        }

    }
}
