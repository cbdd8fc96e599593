using System;

namespace SELNODEX
{
	/// <summary>
	/// window.external of the main window's web map. The page sends ';'-separated messages:
	/// "cereruta;&lt;address&gt;?dela=..&amp;panala=..&amp;nr_masina=.." keeps the query part as the
	/// view arguments that show_puncte, show_events, show_geozone, show_grup and show_prog read
	/// (as Form_swf's cereruta command does), and "reset" clears them.
	/// </summary>
	public class PopulateClass_F1 : IPopulateWindow_F1
	{
		private Form1 myOwner;

		public PopulateClass_F1(Form1 ownerForm)
		{
			myOwner = ownerForm;
		}

		public void PopulateWindow(string mesaj)
		{
			string[] data = mesaj.Split(';');
			if (data[0].ToLower() == "cereruta")
			{
				string cerere = mesaj.Substring(mesaj.IndexOf(";") + 1);
				myOwner.argumente_vizualizare = cerere.Substring(cerere.IndexOf("?") + 1);
			}
			if (data[0].ToLower() == "reset")
			{
				myOwner.argumente_vizualizare = "";
			}
			myOwner.Invalidate();
		}
	}
}
