/*
 * Event data saying whether the Steam client is running and online. The constructor takes running
 * first, then online.
 */
using System;

namespace Launcher.Steam
{
	public class ClientStatusChangedEventArgs : EventArgs
	{
		public bool IsClientOnline { get; set; }
		public bool IsClientRunning { get; set; }

		public ClientStatusChangedEventArgs(bool isClientRunning, bool isClientOnline)
		{
			IsClientOnline = isClientOnline;
			IsClientRunning = isClientRunning;
		}
	}
}
