/*
 * Accepts incoming TCP connections from clocks on a background thread and hands each accepted one,
 * with its clock id, to subscribers of watchConnectEvent. Listening checks the port and starts the
 * thread. The thread accepts one client at a time and stops the listener while it identifies that
 * client through a modem status query. Only ids in the allowed list are kept, and a newer
 * connection for the same id closes and replaces the older one in relogioConexaoList. Without an
 * address argument it listens on 127.0.0.1.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl
{
	[Guid("35B96E42-A3D8-4D09-A2DE-CBC7CF89C1EA")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class WatchListener : IDisposable
	{
		private IPAddress _listenAdress = IPAddress.Parse("127.0.0.1");

		public delegate void DelWatchConnect(short watchID, TcpClient watchConnection);
		public event DelWatchConnect watchConnectEvent;

		Dictionary<short, TcpClient> relogioConexaoList = new Dictionary<short, TcpClient>();

		private int _listenPort;
		private short[] _watchsId;
		private Thread _listeningThread;
		private TcpListener _socketServer;
		private TcpClient _socketClient;

		public WatchListener(string listenAdress, int listenPort, params short[] watchsId) : this(listenPort, watchsId)
		{
			_listenAdress = IPAddress.Parse(listenAdress);
		}

		public WatchListener(int listenPort, params short[] watchsId)
		{
			_listenPort = listenPort;
			_watchsId = watchsId;
		}

		public void Listening()
		{			
			CheckPortAvailable();

			_listeningThread = new Thread(new ThreadStart(ListeningThread));
			_listeningThread.Start();
		}

		private void CheckPortAvailable()
		{
			IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
			IPEndPoint[] listenPorts = properties.GetActiveTcpListeners();

			// Any active TCP listener on the same port counts, whatever address it is bound to.
			foreach (IPEndPoint ep in listenPorts)
			{
				if (ep.Port == _listenPort)
				{
					throw new Exception("Port already in use");
				}
			}
		}

		public void StopListening()
		{
			// Stopping the listener first makes a blocked AcceptTcpClient fail before the thread
			// is aborted.
			if (  _socketServer != null )
			{
				_socketServer.Stop();
				_socketServer = null;
			}

			if (_listeningThread != null)
			{
				_listeningThread.Abort();
				_listeningThread = null;
			}
		}

		private void ListeningThread()
		{
			_socketServer = new TcpListener(_listenAdress, _listenPort);
			_socketClient = null;

			while (true)
			{
				try
				{
					_socketServer.Start();
					_socketClient = _socketServer.AcceptTcpClient();
					// The listener stays stopped while CheckConnection runs on this thread, so
					// further clients cannot connect until it returns.
					_socketServer.Stop();

					CheckConnection(_socketClient);
				}
				catch
				{
					// Any accept failure rebuilds the listener and waits 30 seconds before
					// retrying.
					_socketServer = new TcpListener(_listenAdress, _listenPort);
					_socketClient = null;
					Thread.Sleep(30 * 1000);
				}

			}
		}

		private void WatchConnectEventListener(short watchID, TcpClient watchConnection)
		{
			if (watchConnectEvent != null)
				watchConnectEvent(watchID, watchConnection);
		}

		private void CheckConnection(TcpClient watchConnection)
		{
			try
			{
				TcpClient oldClient;

				WatchComm tmpRelogio = new WatchComm(org.pelravio.brividex.watchComm.api.WatchProtocolType.Modem,
												watchConnection, 1, "", org.pelravio.brividex.watchComm.api.WatchConnectionType.ConnectedMode, "01.00.00"
												);

				// The identification string is parsed as Int16 for the dictionary key. A
				// non-numeric or out-of-range id therefore throws, and the catch closes the
				// connection.
				impl.modem.ModemSoftwareIdentificationMessage msgEquipment = tmpRelogio.GetModemStatus();

				if ( watchIDInList(msgEquipment.WatchIdentification) )
				{
					if (relogioConexaoList.TryGetValue(Int16.Parse(msgEquipment.WatchIdentification), out oldClient))
					{
						try
						{
							oldClient.Close();
							oldClient.Client.Disconnect(false);
						}
						catch 
						{ 
						}

						oldClient = null;
						relogioConexaoList.Remove(Int16.Parse(msgEquipment.WatchIdentification));
					}

					relogioConexaoList.Add(Int16.Parse(msgEquipment.WatchIdentification), watchConnection);

					WatchConnectEventListener(Int16.Parse(msgEquipment.WatchIdentification), watchConnection);
				}
				else
				{
					watchConnection.Close();
				}

			}
			catch
			{
				watchConnection.Close();
			}

		}

		private bool watchIDInList(string watchID)
		{
			foreach (short itemId in _watchsId)
			{
				// Ids are compared as numbers, so "007" matches 7. An empty id list accepts no
				// clock.
				if (Int64.Parse(watchID).Equals(Int64.Parse(itemId.ToString())))
				{
					return true;
				}
			}

			return false;
		}

		#region IDisposable Members

		void IDisposable.Dispose()
		{
			StopListening();
		}

		#endregion



	}
}
