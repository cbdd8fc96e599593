using System;
using System.Windows.Forms;

namespace SELNODEX
{
	static class Program
	{
		/// <summary>
		/// args[0] is host:port of the GPS server, args[1] is "lastbackup;lastconflict;user;pass".
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(new Form1(args[0], args[1]));
		}
	}
}
