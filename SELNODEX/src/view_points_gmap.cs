/*
 * A Windows Forms window hosts an ActiveX WebBrowser, makes itself the page's MSHTML UI handler,
 * and talks to the page in both directions. The page calls into .NET through window.external,
 * which is backed by a PopulateClass3 created in GetExternal. The form pushes data back into the
 * page by running JavaScript through runjava. At construction, setlanguage reads the config
 * folder's text files and replaces control captions with the chosen language's texts.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace SELNODEX
{
    public class view_points_gmap : System.Windows.Forms.Form, MsHtmHstInterop.IDocHostUIHandler
	{
		private AxSHDocVw.AxWebBrowser axWebBrowser1;
		internal System.Windows.Forms.RichTextBox container;
        /// <summary>
        /// Language name read from the "Limbaj:" line of setari_curente.txt. The value "romana"
        /// means the designer texts are kept as they are.
        /// </summary>
        internal string limbaj = "romana";
        /// <summary>
        /// Numeric language id taken from the first column of limbaje.txt. It stays 0 when the
        /// language is not found, and setlanguage then does no translation.
        /// </summary>
        internal int index_limbaj = 0;
        internal FP parinte = null;
        internal string lang = "Ro";
        internal double abatere_limita = 3, stationare_limita = 120;
        /// <summary>
        /// Not assigned in this class. Whatever it holds when the page reports "gata" is the text
        /// PopulateClass3 passes to the page's search_local function.
        /// </summary>
        internal string xmlstring = "";
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public view_points_gmap(string address,FP parinte)
		{
			InitializeComponent();
            // Must run after InitializeComponent, because it walks the control tree that
            // InitializeComponent builds.
            setlanguage(0, "", "");
            this.parinte = parinte;
           object flags = 0, TargetFrameName = string.Empty, PostData = string.Empty, Headers = string.Empty;
            // Loading about:blank first creates a Document that can be cast to ICustomDoc. The UI
            // handler is then registered before the real address loads.
            axWebBrowser1.Navigate("about:blank", ref flags, ref TargetFrameName, ref PostData, ref Headers);
            MsHtmHstInterop.ICustomDoc docm = (MsHtmHstInterop.ICustomDoc)axWebBrowser1.Document;
            docm.SetUIHandler(this);
            axWebBrowser1.Navigate(address, ref flags, ref TargetFrameName, ref PostData, ref Headers);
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
            base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(view_points_gmap));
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
            // view_points_gmap
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1016, 705);
            this.Controls.Add(this.container);
            this.Controls.Add(this.axWebBrowser1);
            this.Name = "view_points_gmap";
            this.Text = "help";
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
        /// <summary>
        /// Recursively replaces every text that exactly equals oldt with newt. It covers the
        /// control itself, its children, MenuStrip items at any depth, and ListView column headers,
        /// so controls nested in tab pages or panels are reached too.
        /// </summary>
        public void ProcessControls(System.Windows.Forms.Control ctrl, string oldt, string newt)
        {
            if (ctrl.Text == oldt) ctrl.Text = newt;//asta e suficienta - imprejuru controlului...
            foreach (System.Windows.Forms.Control ctrl2 in ctrl.Controls)
            {
                if (ctrl2.Text == oldt) ctrl2.Text = newt;

                // The control's kind is recognised by a lowercase substring of its full type name,
                // not by a type test.
                if (ctrl2.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
                {
                    SetToolStripItems(((System.Windows.Forms.MenuStrip)ctrl2).Items, oldt, newt);
                }
                if (ctrl2.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                {
                    foreach (System.Windows.Forms.ColumnHeader clm in ((System.Windows.Forms.ListView)ctrl2).Columns)
                    {
                        if (clm.Text == oldt) clm.Text = newt;
                    }
                }
                ProcessControls(ctrl2, oldt, newt);//asta e in cazul in care e continut de alt tabpage.
            }
        }
        /// <summary>
        /// Walks a menu tree depth-first. Items that are not ToolStripMenuItem, such as separators,
        /// are skipped. An exception is shown in a message box and ends the walk of that
        /// collection.
        /// </summary>
        private void SetToolStripItems(System.Windows.Forms.ToolStripItemCollection dropDownItems, string oldt, string newt)
        {
            try
            {
                foreach (Object item in dropDownItems)
                {
                    System.Windows.Forms.ToolStripMenuItem stripItem = item as System.Windows.Forms.ToolStripMenuItem;
                    if (stripItem != null)
                    {
                        if (stripItem.Text == oldt)
                        {
                            stripItem.Text = newt;
                        }
                        if (stripItem.HasDropDownItems)
                        {
                            SetToolStripItems(stripItem.DropDownItems, oldt, newt);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "SetToolStripItems", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Mode 0 applies the saved language to the base texts. Any other mode switches captions
        /// from language oldL to newL. Row layout of meniu.txt: column 3 holds the base text, and
        /// column id+3 holds the text for language id.
        /// </summary>
        internal void setlanguage(int tip, string oldL, string newL)
        {

            if (tip == 0)
            {
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
                {

                    StreamReader fs = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                    String line = null;
                    while ((line = fs.ReadLine()) != null)
                    {
                        // The line must start with "Limbaj:" and have a value after it; for
                        // example "Limbaj: english" yields "english" after the Substring(7) and
                        // the trims.
                        if (line.IndexOf("Limbaj:") == 0 && line.Length > 8)
                        {
                            limbaj = line.Substring(7).Trim().Trim('\t');

                            if (limbaj != "romana")
                            {
                                //dar mai intai trebuie sa determinam cum se numeste de fapt in string

                                //gaseste limba!!!
                                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                                {

                                    StreamReader fs1 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                                    String linel = null;
                                    string[] paramsl = null;
                                    while ((linel = fs1.ReadLine()) != null)
                                    {
                                        // Each line of limbaje.txt is read as id TAB name. The
                                        // first matching name wins, and a non-numeric id makes
                                        // Int32.Parse throw out of this method.
                                        paramsl = linel.Split('\t');
                                        if (paramsl.Length > 1 && paramsl[1] == limbaj)
                                        {
                                            index_limbaj = Int32.Parse(paramsl[0]);
                                            break;
                                        }
                                    }
                                    fs1.Close();
                                }

                                // An id of 0 is treated the same as "not found", so that id never
                                // triggers translation in mode 0.
                                if (index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                                {
                                    StreamReader fs1 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                                    String linel = null;
                                    string[] paramsl = null;
                                    while ((linel = fs1.ReadLine()) != null)
                                    {
                                        paramsl = linel.Split('\t');
                                        // The length check keeps the index in range; for example,
                                        // index_limbaj 2 reads column 5, so a row needs at least 6
                                        // fields.
                                        if (paramsl.Length > index_limbaj + 3)
                                            ProcessControls(this, paramsl[3], paramsl[index_limbaj + 3]);
                                    }
                                    fs1.Close();
                                }

                            }
                        }
                    }
                    fs.Close();
                }
            }
            else
            {
                if (oldL != newL)
                {
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                    {

                        StreamReader fs1 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                        String linel = null;
                        string[] paramsl = null;
                        // Both ids start at -1, meaning "not found". The switch below runs only
                        // when both names appear in limbaje.txt.
                        int ki = -1, kn = -1;
                        while ((linel = fs1.ReadLine()) != null)
                        {
                            paramsl = linel.Split('\t');

                            if (paramsl.Length > 1 && paramsl[1] == oldL)
                            {
                                ki = Int32.Parse(paramsl[0]);
                            }
                            else
                                if (paramsl.Length > 1 && paramsl[1] == newL)
                                {
                                    kn = Int32.Parse(paramsl[0]);
                                }
                        }
                        fs1.Close();
                        // Here an id of 0 is allowed and maps to column 3. For example, ki 0 and
                        // kn 2 change texts found in column 3 into those in column 5.
                        if (ki >= 0 && kn >= 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                        {
                            StreamReader fs = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                            String line = null;
                            String[] params1 = null;
                            while ((line = fs.ReadLine()) != null)
                            {
                                params1 = line.Split('\t');
                                // Math.Max makes sure the row has both the old and the new column
                                // before either is read.
                                if (params1.Length > Math.Max(ki, kn) + 3)
                                    ProcessControls(this, params1[ki + 3], params1[kn + 3]);
                            }

                            fs.Close();
                        }
                    }
                }

            }
        }
        /// <summary>
        /// The empty handler methods return without error, so MSHTML goes on with its own behaviour
        /// for those notifications.
        /// </summary>
        void MsHtmHstInterop.IDocHostUIHandler.EnableModeless(int fEnable){}

        void MsHtmHstInterop.IDocHostUIHandler.FilterDataObject(MsHtmHstInterop.IDataObject pDO, out MsHtmHstInterop.IDataObject ppDORet){ppDORet = null;}

        void MsHtmHstInterop.IDocHostUIHandler.GetDropTarget(MsHtmHstInterop.IDropTarget pDropTarget, out MsHtmHstInterop.IDropTarget ppDropTarget) {ppDropTarget = null;}

        /// <summary>
        /// A new PopulateClass3 is created on each request. Page script reaches it as
        /// window.external and calls PopulateWindow on it.
        /// </summary>
        void MsHtmHstInterop.IDocHostUIHandler.GetExternal(out object ppDispatch) { ppDispatch = new PopulateClass3(this);}

        void MsHtmHstInterop.IDocHostUIHandler.GetHostInfo(ref MsHtmHstInterop._DOCHOSTUIINFO pInfo){}

        void MsHtmHstInterop.IDocHostUIHandler.GetOptionKeyPath(out string pchKey, uint dw){pchKey = null;}

        void MsHtmHstInterop.IDocHostUIHandler.HideUI(){}

        void MsHtmHstInterop.IDocHostUIHandler.OnDocWindowActivate(int fActivate){}

        void MsHtmHstInterop.IDocHostUIHandler.OnFrameWindowActivate(int fActivate){}

        void MsHtmHstInterop.IDocHostUIHandler.ResizeBorder(ref MsHtmHstInterop.tagRECT prcBorder, MsHtmHstInterop.IOleInPlaceUIWindow pUIWindow, int fRameWindow){}

        /// <summary>
        /// The COMException carries HRESULT 1 (S_FALSE), which tells MSHTML the host did not handle
        /// the call, so its default context menu is used.
        /// </summary>
        void MsHtmHstInterop.IDocHostUIHandler.ShowContextMenu(uint dwID, ref MsHtmHstInterop.tagPOINT ppt, object pcmdtReserved, object pdispReserved){throw new COMException("", 1);}

        void MsHtmHstInterop.IDocHostUIHandler.ShowUI(uint dwID, MsHtmHstInterop.IOleInPlaceActiveObject pActiveObject, MsHtmHstInterop.IOleCommandTarget pCommandTarget, MsHtmHstInterop.IOleInPlaceFrame pFrame, MsHtmHstInterop.IOleInPlaceUIWindow pDoc){}

        /// <summary>
        /// Returns S_FALSE in the same way, so MSHTML handles every key itself.
        /// </summary>
        void MsHtmHstInterop.IDocHostUIHandler.TranslateAccelerator(ref MsHtmHstInterop.tagMSG lpmsg, ref Guid pguidCmdGroup, uint nCmdID){throw new COMException("", 1);}

        void MsHtmHstInterop.IDocHostUIHandler.TranslateUrl(uint dwTranslate, ref ushort pchURLIn, IntPtr ppchURLOut){}

        void MsHtmHstInterop.IDocHostUIHandler.UpdateUI(){}

        /// <summary>
        /// Builds year-month-day with month and day padded to two digits and the year unpadded; for
        /// example month 3 and day 9 give "-03-09" after the year.
        /// </summary>
        internal string DateToStringMySQL(DateTime date)
        {
            return date.Year.ToString() + "-" + (date.Month < 10 ? "0" : "") + date.Month.ToString() + "-" + (date.Day < 10 ? "0" : "") + date.Day.ToString();
        }
        /// <summary>
        /// Reads a packed number whose millions are degrees and whose remainder divided by 1e4 is
        /// minutes, and returns signed total seconds. For example, "45301200" gives 45 degrees and
        /// 30.12 minutes, so 162000 + 1807.2 = 163807.2, and a negative input gives the negated
        /// value. double.Parse uses the current culture.
        /// </summary>
        internal double ll_s(string ll)
        {
            double t = double.Parse(ll);
            double r = t >= 0 ? 1 : -1;
            t = Math.Abs(t);
            double l0 = Math.Floor(t / 1e+6);
            double l1 = (t - l0 * 1e+6) / 1e+4;
            return r * (l0 * 3600 + l1 * 60);
        }


		public string runjava(string function,string argument)
		{
			// The argument is passed through a global script variable named argsula as a
			// single-quoted literal, and the function is called with no arguments, so it must read
			// argsula.
			string vb = "argsula='" + EncodeJsString(argument) + "';" + function + "()";
			string rez = "pix";
			
			mshtml.IHTMLDocument2 doc = (mshtml.IHTMLDocument2)this.axWebBrowser1.Document;
			// When no document is loaded, or it has no window, no script runs and the method still
			// returns.
			if (doc != null)
			{
				mshtml.IHTMLWindow2 win = doc.parentWindow;
				 if (win != null) win.execScript(vb, "javascript"); 
			} 
			// The script's result is never read, so the caller always gets "pix".
			return rez;
		}

		private static string EncodeJsString(string s)
		{
			if (s == null) return "";
			System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
			foreach (char c in s)
			{
				if (c == '\\' || c == '\'' || c == '"' || c < 0x20 || c == '<' || c == '>' || c == '\u2028' || c == '\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
	}
    /// <summary>
    /// Object the page sees as window.external. It keeps its owner form so that calls from page
    /// script can reach runjava and xmlstring.
    /// </summary>
    public class PopulateClass3 : IPopulateWindow3
    {
        view_points_gmap myOwner;
        public PopulateClass3(view_points_gmap ownerForm){myOwner = ownerForm;}
        public void PopulateWindow(string mesaj)
        {
            // The message is split on ';', and only the first field is checked. The value "gata"
            // makes the form send xmlstring to search_local, and an exception from that call is
            // shown in a message box.
            string[] parms = mesaj.Split(';');
            if (parms[0] == "gata")
            {
                try
                {
                    myOwner.runjava("search_local", myOwner.xmlstring);
                }
                catch (Exception e){System.Windows.Forms.MessageBox.Show("Error 103.\r\n" + e.ToString());}
            }
            // Runs for every message, whatever its first field, and causes the form to repaint.
            myOwner.Invalidate();
        }
    }
}
