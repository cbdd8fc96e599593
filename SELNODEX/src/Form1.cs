/*
 * Declares the state of the main Windows Forms window, a partial Form1 that also implements the
 * MSHTML IDocHostUIHandler interface, so it can be handed to the hosted web browser as its UI
 * handler. The fields here hold the window's controls: Joaqs.UI buttons, list views, a five-page
 * tab control, a grid, a menu strip and an ActiveX web browser. They also hold a thread-pool
 * timer, an XML document with element references kept between calls, and a GDI BitBlt import. Six
 * fields are internal, so other classes in the assembly can reach those controls and the timer
 * directly.
 */
using System; 
using System.ComponentModel; 
using System.Windows.Forms; 
using Microsoft.Win32; 
using MsHtmHstInterop;

using System.Timers; 
using System.Windows;  
using System.Xml; 
using System.Runtime.InteropServices;    
using System.Threading; 
using Joaqs.UI;
 


namespace SELNODEX
{
    /// <summary>
    /// Descrierea rezumată pentru Form1.
    /// </summary>  
    public partial class Form1 : System.Windows.Forms.Form , IDocHostUIHandler 
       {
    /// <summary>
    /// A System.Timers.Timer raises Elapsed on a thread-pool thread unless its SynchronizingObject
    /// is set. Its handler must marshal to the UI thread before touching any control of this form.
    /// Being internal, it can be started or stopped from outside the class.
    /// </summary>
    internal  System.Timers.Timer RefreshTimerD ;
    private System.Windows.Forms.Label label1;
    /// <summary>
    /// Only the declaration of this helper object is given, so it is left undescribed.
    /// </summary>
    private ControlInvoker controlInvoker; 

    /// <summary>
    /// The document and the node, element and text fields below are kept as fields rather than
    /// locals, so a node built in one method stays reachable from another. Any XmlElement or
    /// XmlText stored here must come from xmldoc's own Create methods. A node from another document
    /// must be imported with ImportNode before it can be appended.
    /// </summary>
    private System.Xml.XmlDocument xmldoc;
		private System.Xml.XmlNode xmlnode; 
		private System.Xml.XmlElement date;
		private System.Xml.XmlElement firme; 
		private System.Xml.XmlElement firm;
		private System.Xml.XmlElement elemente;
		private System.Xml.XmlText xmltext;
		private System.Xml.XmlElement puncte;
		private System.Xml.XmlElement punct; 
		private System.Xml.XmlElement events;
		private System.Xml.XmlElement eventu; 
		/// <summary>
		/// Most buttons use the XpButton type from Joaqs.UI rather than the stock Button, so they
		/// share that library's look. Their click behaviour lies in event handlers wired elsewhere
		/// in the class.
		/// </summary>
		private XpButton geofencing;
		private System.Windows.Forms.Label label2;
		private XpButton button1;
		private XpButton button2;
		private XpButton button3;
		private XpButton button4;
		private XpButton button5;
		private XpButton button6;
		private XpButton xpButton1;
		private System.Windows.Forms.Label label3;
		private XpComboBox harti; 
		private XpButton xpButton2;
		private XpButton xpButton3;
		/// <summary>
		/// Each ListView shows its ColumnHeader fields only when those headers are in its Columns
		/// collection and its View is Details. Renaming or removing a header field also means
		/// updating the code that adds it.
		/// </summary>
		private System.Windows.Forms.ListView lst_tip;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private XpButton xpButton4;
		private XpButton xpButton5;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private XpButton xpButton6;
		private System.Windows.Forms.ListView lst_ev;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private XpButton xpButton7;
		private XpButton xpButton8;
		private System.Windows.Forms.RichTextBox gtext;
		private InputTextBox gmes;
		private System.Windows.Forms.ColumnHeader columnHeader3; 
		private XpButton xpButton9;
		private System.Windows.Forms.Label labelerr;
		private XpButton xpButton10;
		private XpButton xpButton11;
		private XpButton xpButton12;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private XpButton gmap;
		private System.Windows.Forms.ListView lst_geof;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private XpButton xpButton13;
		private System.Windows.Forms.Panel pze; 
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private XpButton xpButton14;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.TabPage tabPage5;
		private System.Windows.Forms.ListView lst_gr;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private XpButton xpButton15;
		private XpButton xpButton16;
		private System.Windows.Forms.ListView lst_pr;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private XpButton xpButton17;
		private XpButton xpButton18;
		private XpButton rutare;
		/// <summary>
		/// igpss and pozs are internal, so code outside the form can add or read their rows. From a
		/// timer or worker thread, that access still has to run on the UI thread.
		/// </summary>
		internal System.Windows.Forms.ListView igpss;
		private System.Windows.Forms.ColumnHeader columnHeader166;
		private System.Windows.Forms.ColumnHeader columnHeader167;
		private System.Windows.Forms.ColumnHeader columnHeader168;
		private System.Windows.Forms.ColumnHeader columnHeader169;
		private System.Windows.Forms.ColumnHeader columnHeader170;
		private System.Windows.Forms.ColumnHeader columnHeader182;
		private System.Windows.Forms.ColumnHeader columnHeader183;
		private System.Windows.Forms.ColumnHeader columnHeader184;
		private System.Windows.Forms.ColumnHeader columnHeader185;
		private System.Windows.Forms.ColumnHeader columnHeader186;
		private System.Windows.Forms.ColumnHeader columnHeader187;
		private System.Windows.Forms.ColumnHeader columnHeader188;
		private System.Windows.Forms.ColumnHeader columnHeader189;
		private System.Windows.Forms.ColumnHeader columnHeader190;
		private System.Windows.Forms.ColumnHeader columnHeader191;
		private System.Windows.Forms.ColumnHeader columnHeader192;
		private System.Windows.Forms.ColumnHeader columnHeader193;
		private System.Windows.Forms.ColumnHeader columnHeader194;
		private System.Windows.Forms.ColumnHeader columnHeader195;
		private System.Windows.Forms.ColumnHeader columnHeader196;
		private System.Windows.Forms.ColumnHeader columnHeader197;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		/// <summary>
		/// The grid's two text columns are typed fields, so code can refer to cells through Column1
		/// and Column2 instead of by index or name string.
		/// </summary>
		private System.Windows.Forms.DataGridView dezarm; 
		private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
            /// <summary>
            /// Menu items nest by being added to a parent item's DropDownItems. Each field is one
            /// entry whose action comes from its Click handler.
            /// </summary>
            private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem administrareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem backupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redenumireMasiniToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem grupuriToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem crearePuncteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem puncteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem grupuriDePuncteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem programeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem consumuriToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rapoarteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem routeOptimisationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem senzoriToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem temperaturaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sondaCombustibilToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contoareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem raportDeLucruToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem foiDeParcursToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vizitareLocalitatiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem regimDeMersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem activitatePeZoneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sintezeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vederiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem flashToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hartaGoogleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem obiecteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem googleEarthToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ruteGoogleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem capturiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem preferinteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem limbajToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem romanaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem englezaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem germanaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem utilizareProgramToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem paginaWebToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem despreNoiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateProgramToolStripMenuItem;
        /// <summary>
        /// An ImageList supplies images by index or key to controls that point at it. Reordering
        /// its images changes what any index-based reference displays.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// flowLayoutPanel1 is internal and lays out its child controls in sequence, so adding or
        /// removing children from other classes reflows the rest.
        /// </summary>
        internal System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.ToolStripMenuItem zonaVizibilaHartaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem trackingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem grupuriDeZoneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem soferiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem evenimenteDeRaportatToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mobilEyeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dispeceratToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem automateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem analogiciToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem graficeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sondaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem temperaturaToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem vitezaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem acceleratieToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem digitaliToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem activitatePeClientiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem activitatePeProgrameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem conflicteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem traseeToolStripMenuItem;
        /// <summary>
        /// showtb and hidetb are plain WinForms buttons, unlike the XpButton fields above.
        /// </summary>
        private System.Windows.Forms.Button showtb;
        private System.Windows.Forms.Button hidetb;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem culoriTrackingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem depasiriVitezaLegalaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ziuaAnterioaraToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ziuaCurentaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generaleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem arabaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem francezaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem spaniolaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem foiFiscaleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem oBDToolStripMenuItem;
        /// <summary>
        /// AxWebBrowser is the ActiveX wrapper around the Internet Explorer WebBrowser control. Its
        /// document-host callbacks go through the IDocHostUIHandler methods of this form only after
        /// the form is registered as the document's UI handler. The field is internal, so other
        /// classes can navigate it or read its document.
        /// </summary>
        internal AxSHDocVw.AxWebBrowser axWebBrowser1;
        internal System.Windows.Forms.ListView pozs;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        /// <summary>
        /// container2 is an internal RichTextBox, so other classes in the assembly can write text
        /// into it. From a background thread they must still marshal onto the UI thread.
        /// </summary>
        internal System.Windows.Forms.RichTextBox container2;
     
     
		/// <summary>
		/// Disposing this container disposes every component added to it, so components created
		/// with it as their container are released together with the form.
		/// </summary>
		private System.ComponentModel.IContainer components;   

        /// <summary>
        /// BitBlt copies a rectangle of pixels, nWidth by nHeight, from the source device context
        /// starting at nXSrc,nYSrc to the destination starting at nXDest,nYDest. dwRop selects the
        /// raster operation that combines source and destination. It returns false on failure. Both
        /// handles must be live device contexts, and any taken with Graphics.GetHdc must be
        /// returned with ReleaseHdc before that Graphics is used again.
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern bool BitBlt(IntPtr hdcDest, int nXDest,int nYDest,int nWidth,int nHeight,
        IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);
    }
}
