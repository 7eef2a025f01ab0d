using System;
using System.Net.NetworkInformation;

namespace MisaNex
{
	/// <summary>
	/// Brings the data connection up before an HTTP request. On a handset that dials the data
	/// link; on a desktop the network is up already, so this only reports whether it is.
	/// </summary>
	public class Connection
	{
		public Boolean DoTcpConnection()
		{
			return NetworkInterface.GetIsNetworkAvailable();
		}
	}
}
