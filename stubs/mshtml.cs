// Plain stand-in of the mshtml interop (the browser's document and window): keeps the UI handler and the scripts it is given, runs none.
using System.Collections.Generic;

namespace mshtml
{
	public interface IHTMLWindow2
	{
		object execScript(string code, string language);
	}

	public interface IHTMLDocument2
	{
		IHTMLWindow2 parentWindow { get; }
	}

	public class HTMLWindow2Class : IHTMLWindow2
	{
		public List<string> scripturi = new List<string>();

		public object execScript(string code, string language)
		{
			scripturi.Add(code);
			return null;
		}
	}

	public class HTMLDocumentClass : IHTMLDocument2, MsHtmHstInterop.ICustomDoc
	{
		private HTMLWindow2Class fereastra = new HTMLWindow2Class();

		public MsHtmHstInterop.IDocHostUIHandler UIHandler { get; private set; }
		public IHTMLWindow2 parentWindow { get { return fereastra; } }

		public void SetUIHandler(MsHtmHstInterop.IDocHostUIHandler pUIHandler)
		{
			UIHandler = pUIHandler;
		}
	}
}
