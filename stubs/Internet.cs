// Plain stand-in of the Internet library (connection check): whether a network is up.
using System.Net.NetworkInformation;

namespace Internet
{
	public class Connection
	{
		public bool State()
		{
			return NetworkInterface.GetIsNetworkAvailable();
		}
	}
}
