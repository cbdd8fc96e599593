// Plain stand-in of the AxSHDocVw interop (the web browser control): keeps the address it is sent and one document, renders nothing.
using System.ComponentModel;
using System.Windows.Forms;

namespace AxSHDocVw
{
	public class AxWebBrowser : Control, ISupportInitialize
	{
		private mshtml.HTMLDocumentClass document = new mshtml.HTMLDocumentClass();

		public AxHost.State OcxState { get; set; }
		public string LocationURL { get; private set; }
		public object Document { get { return document; } }

		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			LocationURL = URL;
		}

		public void BeginInit() { }
		public void EndInit() { }
	}
}
