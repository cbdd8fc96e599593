// Plain stand-in of the AxShockwaveFlashObjects interop (the Flash player control): keeps the movie and variables it is given, plays nothing.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxShockwaveFlashObjects
{
	public delegate void _IShockwaveFlashEvents_FSCommandEventHandler(object sender, _IShockwaveFlashEvents_FSCommandEvent e);

	public class _IShockwaveFlashEvents_FSCommandEvent
	{
		public string command;
		public string args;

		public _IShockwaveFlashEvents_FSCommandEvent(string command, string args)
		{
			this.command = command;
			this.args = args;
		}
	}

	public class AxShockwaveFlash : Control, ISupportInitialize
	{
		private Dictionary<string, string> variabile = new Dictionary<string, string>();

		public event _IShockwaveFlashEvents_FSCommandEventHandler FSCommand;

		public AxHost.State OcxState { get; set; }
		public string Movie { get; set; }

		public void LoadMovie(int layer, string url) { Movie = url; }
		public void SetVariable(string name, string value) { variabile[name] = value; }

		public string GetVariable(string name)
		{
			string valoare;
			variabile.TryGetValue(name, out valoare);
			return valoare;
		}

		// What the movie's fscommand() does in the player: hands the command to the FSCommand subscribers.
		public void RaiseOnFSCommand(object sender, _IShockwaveFlashEvents_FSCommandEvent e)
		{
			if (FSCommand != null)
				FSCommand(sender, e);
		}

		public void BeginInit() { }
		public void EndInit() { }
	}
}
