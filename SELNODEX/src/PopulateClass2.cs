using System;

namespace SELNODEX
{
	/// <summary>
	/// window.external of the help web map. The page sends ';'-separated messages:
	/// "cereruta;start;end;car;..." keeps the chosen route (dates as "yyyy-MM-dd HH:mm:ss") as the
	/// view arguments that help's show_events reads, "reset" clears them, and
	/// "zonadef;x,y#x,y#..." hands the zone drawn on the page to the EditGroup that opened the map.
	/// </summary>
	public class PopulateClass2 : IPopulateWindow2
	{
		private help myOwner;

		public PopulateClass2(help ownerForm)
		{
			myOwner = ownerForm;
		}

		public void PopulateWindow(string mesaj)
		{
			string[] data = mesaj.Split(';');
			if (data[0].ToLower() == "cereruta")
			{
				myOwner.argumente_vizualizare = mesaj.Substring(mesaj.IndexOf(";") + 1);
			}
			if (data[0].ToLower() == "reset")
			{
				myOwner.argumente_vizualizare = "";
			}
			if (data[0].ToLower() == "zonadef" && myOwner.parinte2 != null)
			{
				myOwner.parinte2.zonadef = mesaj.Substring(mesaj.IndexOf(";") + 1);
			}
			myOwner.Invalidate();
		}
	}
}
