/*
 * Asks the system for a free loopback TCP port by binding to port 0, then releases it for the
 * tests.
 */
using System.Net;
using System.Net.Sockets;

namespace tsfile2u
{
	static class Loopback
	{
		/// <summary>A port nothing listens on now.</summary>
		internal static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int p = ((IPEndPoint)l.LocalEndpoint).Port;
			// The port is released before returning, so another process could take it before the
			// caller binds.
			l.Stop();
			return p;
		}
	}
}
