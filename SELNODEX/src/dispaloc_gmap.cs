/*
 * Shows a web page from a given address inside a form and acts as the browser's UI handler, so the
 * browser asks this form about context menus, accelerator keys and the object that page scripts
 * see as window.external. The constructor first translates the form's captions from tab-separated
 * files in the working directory's config folder. It then loads a blank page, registers itself on
 * that document, and only after that loads the real address. Scripts reach the host through
 * window.external, and the host calls into the page with runjava.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Web;
using MsHtmHstInterop;
using mshtml;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for dispaloc_gmap.
	/// </summary>
	public class dispaloc_gmap : System.Windows.Forms.Form, MsHtmHstInterop.IDocHostUIHandler
    {
        private AxSHDocVw.AxWebBrowser axWebBrowser1;

        internal RichTextBox container;
        internal string limbaj = "romana";
        internal string firstal = "";
        internal string firstdet = "";
        internal int index_limbaj = 0;
        /// <summary>
        /// Checked by the FormClosing handler: while it is 0, every close request that raises
        /// FormClosing is cancelled, so whatever closes this form must first set it to a nonzero
        /// value.
        /// </summary>
        internal int closeok=0;
        internal int opened = 0;
        internal dispec_gmap parinte = null;
        internal string lang = "Ro";
        internal double abatere_limita = 3;
        internal double stationare_limita = 120;
        internal string xmlstring="";
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		public dispaloc_gmap(string address,dispec_gmap parinte)
		{
            //
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Runs after InitializeComponent because it walks the controls created there; with a
            // first argument of 0 the two language strings are ignored.
            setlanguage(0, "", "");
            this.parinte = parinte;
            object Empty = 0;
            object strTargetFrameName = string.Empty;
            object postData = string.Empty;
            object strHeader = string.Empty;

            // The blank page gives the control a document before the real address is requested, so
            // the UI handler is registered before the target page loads.
            axWebBrowser1.Navigate("about:blank", ref Empty, ref strTargetFrameName, ref postData, ref strHeader);
            MsHtmHstInterop.ICustomDoc cusdoc = (MsHtmHstInterop.ICustomDoc)axWebBrowser1.Document;
            // From here the browser sends context menu, accelerator and window.external requests
            // to this form's explicit IDocHostUIHandler members.
            cusdoc.SetUIHandler(this);

            axWebBrowser1.Navigate(address, ref Empty, ref strTargetFrameName,  ref postData, ref strHeader);

            lang = "Ro";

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
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dispaloc_gmap));
            this.axWebBrowser1 = new AxSHDocVw.AxWebBrowser();
            this.container = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).BeginInit();
            this.SuspendLayout();
            // 
            // axWebBrowser1
            // 
            this.axWebBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axWebBrowser1.Enabled = true;
            this.axWebBrowser1.Location = new System.Drawing.Point(0, 0);
            this.axWebBrowser1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowser1.OcxState")));
            this.axWebBrowser1.Size = new System.Drawing.Size(1016, 705);
            this.axWebBrowser1.TabIndex = 0;
            // 
            // container
            // 
            this.container.Location = new System.Drawing.Point(952, 2);
            this.container.Name = "container";
            this.container.Size = new System.Drawing.Size(62, 32);
            this.container.TabIndex = 2;
            this.container.Text = "";
            this.container.Visible = false;
            // 
            // dispaloc_gmap
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1016, 705);
            this.Controls.Add(this.container);
            this.Controls.Add(this.axWebBrowser1);
            this.Name = "dispaloc_gmap";
            this.Text = "help";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.dispaloc_gmap_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
        /// <summary>
        /// Replaces a caption throughout a control tree. It checks the control itself and each
        /// child, the menu items of any child whose type name contains menustrip, and the column
        /// headers of any child whose type name contains listview, then recurses into the child.
        /// The match is exact and case-sensitive on the whole text. A child changed in the loop is
        /// checked again in the recursion, but by then its text equals newt.
        /// </summary>
        public void ProcessControls(Control ctrl, string oldt, string newt) {

            if (ctrl.Text == oldt)
                ctrl.Text = newt;
            foreach (Control c in ctrl.Controls) {
                if (c.Text == oldt)
                    c.Text = newt;
                if (c.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
                    SetToolStripItems(((MenuStrip)(object)c).Items, oldt, newt);
                if (c.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                    foreach (ColumnHeader col in ((ListView)(object)c).Columns) {
                        if (col.Text == oldt)
                            col.Text = newt;
                    }
                this.ProcessControls(c, oldt, newt);
            }
        }

        /// <summary>
        /// Walks a menu item collection depth first and changes only ToolStripMenuItem captions;
        /// other item kinds are skipped along with anything below them. An exception stops the walk
        /// and is shown in a message box instead of reaching the caller.
        /// </summary>
        private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt) {
            try {
                foreach (System.Object obj in dropDownItems) {
                    ToolStripMenuItem tool_item = obj as ToolStripMenuItem;
                    if (tool_item != null) {
                        if (tool_item.Text == oldt)
                            tool_item.Text = newt;
                        if (tool_item.HasDropDownItems) {
                            SetToolStripItems(tool_item.DropDownItems, oldt, newt);
                        }
                    }
                }
            } catch (Exception err) {
                MessageBox.Show(err.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// With tip 0, translates captions from field 3 of config/meniu.txt into the language named
        /// in config/setari_curente.txt; with any other tip, translates from oldL to newL. Both
        /// paths find a language's number in config/limbaje.txt (number in the first tab-separated
        /// field, name in the second), and field n + 3 of meniu.txt holds the text for language n.
        /// A missing file skips its step, and a non-numeric number field makes int.Parse throw.
        /// </summary>
        internal void setlanguage(int tip, string oldL, string newL) {
            if (tip == 0) {

                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt")) {
                    System.IO.StreamReader str = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "setari_curente.txt");
                    string line = null;
                    while ((line = str.ReadLine()) != null) {
                        // At least two characters must follow the seven-character prefix; "Limbaj:
                        // xx" gives "xx" once spaces and tabs are trimmed.
                        if (line.IndexOf("Limbaj:") == 0 && line.Length > 8) {
                            limbaj = line.Substring(7).Trim().Trim('\t');
                            if (limbaj != "romana") {
                                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt")) {
                                    System.IO.StreamReader browse_;
                                    browse_ = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                                    string line_b = null;
                                    string[] vec_ = null;
                                    while ((line_b = browse_.ReadLine()) != null) {
                                        vec_ = line_b.Split("\t".ToCharArray());
                                        // The first row whose name matches wins; if none matches,
                                        // index_limbaj stays 0 and meniu.txt is not read.
                                        if (vec_.Length > 1 && vec_[1] == limbaj) {
                                            index_limbaj = int.Parse(vec_[0]);
                                            break;
                                        }
                                    }
                                    browse_.Close();
                                }
                                if (index_limbaj > 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt")) {
                                    System.IO.StreamReader browse_;
                                    browse_ = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                                    string line_b = null;
                                    string[] vec_ = null;
                                    while ((line_b = browse_.ReadLine()) != null) {
                                        vec_ = line_b.Split("\t".ToCharArray());
                                        // For index_limbaj 2, a row needs at least 6 fields, and
                                        // field 3 is replaced by field 5. Rows are applied to the
                                        // whole form in file order, so a later row can change text
                                        // produced by an earlier one.
                                        if (vec_.Length>index_limbaj+3)
                                            ProcessControls(this, vec_[3], vec_[index_limbaj + 3]);
                                    }
                                    browse_.Close();
                                }
                            }
                        }
                    }
                    str.Close();
                }
            } else {
                if (oldL != newL) {

                    if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt")) {
                        System.IO.StreamReader browse_;
                        browse_ = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "limbaje.txt");
                        string line_b = null;
                        string[] vec_ = null;
                        int oldinde = -1, newinde = -1;
                        while ((line_b = browse_.ReadLine()) != null) {
                            vec_ = line_b.Split("\t".ToCharArray());
                            // There is no break, so if a name appears on several rows, the last
                            // one wins; a row is tested against newL only when it did not match
                            // oldL.
                            if (vec_.Length > 1 && vec_[1] == oldL) {
                                oldinde = int.Parse(vec_[0]);
                            } else if (vec_.Length > 1 && vec_[1] == newL) {
                                newinde = int.Parse(vec_[0]);
                            }
                        }
                        browse_.Close();
                        // Number 0 is accepted here and selects field 3, the field the tip 0 path
                        // translates from.
                        if (oldinde >= 0 && newinde >= 0 && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt")) {
                            System.IO.StreamReader browse_2;
                            browse_2 = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar + "meniu.txt");
                            string line_b_2 = null;
                            string[] vec_2 = null;
                            while ((line_b_2 = browse_2.ReadLine()) != null) {
                                vec_2 = line_b_2.Split("\t".ToCharArray());
                                // Both fields must exist; with oldinde 0 and newinde 2, a row
                                // needs 6 fields and field 3 is replaced by field 5.
                                if (vec_2.Length>Math.Max(oldinde,newinde)+3)
                                    ProcessControls(this, vec_2[oldinde + 3], vec_2[newinde + 3]);
                            }
                            browse_2.Close();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Empty members here and below return normally, which reports success to the browser.
        /// </summary>
        void MsHtmHstInterop.IDocHostUIHandler.EnableModeless(int fEnable) {
        }

        void MsHtmHstInterop.IDocHostUIHandler.FilterDataObject(MsHtmHstInterop.IDataObject pDO, out MsHtmHstInterop.IDataObject ppDORet) {
            ppDORet = null;
        }

        void MsHtmHstInterop.IDocHostUIHandler.GetDropTarget(MsHtmHstInterop.IDropTarget pDropTarget, out MsHtmHstInterop.IDropTarget ppDropTarget) {
            ppDropTarget = null;
        }

        /// <summary>
        /// Each call gives page scripts a new PopulateClass5 built around this form as their
        /// window.external.
        /// </summary>
        void MsHtmHstInterop.IDocHostUIHandler.GetExternal(out object ppDispatch) {
            ppDispatch = new PopulateClass5(this);
        }

        void MsHtmHstInterop.IDocHostUIHandler.GetHostInfo(ref MsHtmHstInterop._DOCHOSTUIINFO pInfo) {
        }

        void MsHtmHstInterop.IDocHostUIHandler.GetOptionKeyPath(out String pchKey, uint dw) {
            pchKey = null;
        }

        void MsHtmHstInterop.IDocHostUIHandler.HideUI() {
        }

        void MsHtmHstInterop.IDocHostUIHandler.OnDocWindowActivate(int fActivate) {
        }

        void MsHtmHstInterop.IDocHostUIHandler.OnFrameWindowActivate(int fActivate) {
        }

        void MsHtmHstInterop.IDocHostUIHandler.ResizeBorder(ref MsHtmHstInterop.tagRECT prcBorder, MsHtmHstInterop.IOleInPlaceUIWindow pUIWindow, int fRameWindow) {
        }

        void MsHtmHstInterop.IDocHostUIHandler.ShowContextMenu(uint dwID, ref MsHtmHstInterop.tagPOINT ppt, object pcmdtReserved, object pdispReserved) {
            // The thrown exception's HRESULT goes back to the browser in place of the success that
            // a normal return would report.
            throw new System.Runtime.InteropServices.COMException("", 0x1);
        }

        void MsHtmHstInterop.IDocHostUIHandler.ShowUI(uint dwID, MsHtmHstInterop.IOleInPlaceActiveObject pActiveObject, MsHtmHstInterop.IOleCommandTarget pCommandTarget, MsHtmHstInterop.IOleInPlaceFrame pFrame, MsHtmHstInterop.IOleInPlaceUIWindow pDoc) {
        }

        void MsHtmHstInterop.IDocHostUIHandler.TranslateAccelerator(ref MsHtmHstInterop.tagMSG lpmsg, ref Guid pguidCmdGroup, uint nCmdID) {
            // Uses the same exception return as ShowContextMenu, for each message the browser
            // passes here for accelerator translation.
            throw new System.Runtime.InteropServices.COMException("", 0x1);
        }

        void MsHtmHstInterop.IDocHostUIHandler.TranslateUrl(uint dwTranslate, ref ushort pchURLIn, IntPtr ppchURLOut) {
        }

        void MsHtmHstInterop.IDocHostUIHandler.UpdateUI() {
        }
        /// <summary>
        /// Month and day are padded to two digits, but the year is not; year 987, month 3, day 5
        /// gives "987-03-05".
        /// </summary>
        internal string DateToStringMySQL(DateTime date) {
            return (date.Year).ToString() + "-" + (date.Month < 10 ? "0" : "") + (date.Month).ToString() + "-" + (date.Day < 10 ? "0" : "") + (date.Day).ToString();
        }
        /// <summary>
        /// Reads a number that packs degrees times 1,000,000 plus minutes times 10,000, and returns
        /// signed seconds. For "45123456": degrees 45, minutes 123456 / 10000 = 12.3456, result 45
        /// × 3600 + 12.3456 × 60 = 162740.736; "-45123456" gives -162740.736. double.Parse uses the
        /// current culture and throws on text it cannot read.
        /// </summary>
        internal double ll_s(string ll) {
            double d = double.Parse(ll);
            double semn;
            if (d >= 0)
                semn = 1;
            else
                semn = -1;
            // The sign is split off first so that Floor takes the degree part toward zero for
            // negative input as well.
            d = System.Math.Abs(d);
            double grade = System.Math.Floor(d / 1000000);
            double minute = ((d - grade * 1000000) / 10000);
            return (semn * (grade * 3600 + minute * 60));
        }
        /// <summary>
        /// Sets the page's global argsula to the argument, escaped by JavaScriptStringEncode so
        /// quotes stay inside the single-quoted literal, then calls the named global function with
        /// no arguments. The returned string is the fixed initial value, not a script result, and
        /// nothing runs without a document and window.
        /// </summary>
        public string runjava(string function, string argument) {
            string returnvalue = "pix";
            mshtml.IHTMLDocument2 doc2 = (mshtml.IHTMLDocument2)this.axWebBrowser1.Document;
            if (doc2 != null) {
                mshtml.IHTMLWindow2 parent = doc2.parentWindow;
                if (parent != null)
                    parent.execScript("argsula='" + HttpUtility.JavaScriptStringEncode(argument) + "';" + function + "()", "javascript");
            }
            return returnvalue;
        }
        private void dispaloc_gmap_FormClosing(object sender, FormClosingEventArgs e) {
            if (closeok == 0) {
                MessageBox.Show("This form will be closed only from `Actiuni` forms when you disjoin the alarm from allocated car.");
                e.Cancel = true;

            }
        }
	}
}
