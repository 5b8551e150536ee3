using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.api
{
	/// <summary>
	/// TCP link to a watch: dialled to an address and port, or, in server mode, the connection of a
	/// watch that dialled in. For the zkemkeeper models the link is the SDK's own connection.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class TCPComm : IComm
	{
		#region Attributes

		private string ipAddress;
		private int ipPort;
		private TcpClient tcpClient;
		private int timeOut = 9000;
		private OperationType operationType;
		private bool zkemkeeper;
		private zkemkeeper.CZKEM zkemkeeperObject;
		private bool zkemkeeperConnected;

		#endregion

		#region Constructors

		/// <summary>
		/// Server mode: the connection is handed in through TCPLClient.
		/// </summary>
		public TCPComm()
		{
		}

		public TCPComm(string ip, int port)
		{
			this.ipAddress = ip;
			this.ipPort = port;
		}

		#endregion

		#region Properties

		public bool Connected
		{
			get
			{
				if (zkemkeeper)
				{
					return zkemkeeperConnected;
				}
				return tcpClient != null && tcpClient.Connected;
			}
		}

		public OperationType OperationType
		{
			get
			{
				return this.operationType;
			}
			set
			{
				this.operationType = value;
			}
		}

		public string IPAddress
		{
			get
			{
				return this.ipAddress;
			}
		}

		public int IPPort
		{
			get
			{
				return this.ipPort;
			}
		}

		public TcpClient TCPLClient
		{
			get
			{
				return this.tcpClient;
			}
			set
			{
				this.tcpClient = value;
			}
		}

		public bool Zkemkeeper
		{
			get
			{
				return this.zkemkeeper;
			}
			set
			{
				this.zkemkeeper = value;
				if (value && zkemkeeperObject == null)
				{
					zkemkeeperObject = new zkemkeeper.CZKEM();
				}
			}
		}

		public zkemkeeper.CZKEM ZkemkeeperObject
		{
			get
			{
				return this.zkemkeeperObject;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Dials the watch. A connection handed in by a watch that dialled in is kept as it is.
		/// </summary>
		public void Open()
		{
			if (zkemkeeper)
			{
				zkemkeeperConnected = zkemkeeperObject.Connect_Net(ipAddress, ipPort);
				if (!zkemkeeperConnected)
				{
					throw new DeviceConnectionException("Could not connect to " + ipAddress + ":" + ipPort + ".");
				}
				return;
			}
			if (Connected)
			{
				return;
			}
			if (ipAddress == null)
			{
				throw new DeviceConnectionException("Connection error in Server Mode.");
			}
			tcpClient = new TcpClient();
			tcpClient.Connect(ipAddress, ipPort);
			tcpClient.NoDelay = true;
		}

		public void Close()
		{
			Close(false);
		}

		/// <summary>
		/// In server mode the connection of the watch that dialled in cannot be opened again, so it
		/// is only closed when closeServerConnection is set.
		/// </summary>
		public void Close(bool closeServerConnection)
		{
			if (zkemkeeper)
			{
				if (zkemkeeperConnected)
				{
					zkemkeeperObject.Disconnect();
					zkemkeeperConnected = false;
				}
				return;
			}
			if (operationType == OperationType.Server && !closeServerConnection)
			{
				return;
			}
			if (tcpClient != null)
			{
				tcpClient.Close();
				tcpClient = null;
			}
		}

		public void Send(byte[] data)
		{
			if (!Connected)
			{
				throw new DeviceConnectionException("Connection is closed.");
			}
			tcpClient.GetStream().Write(data, 0, data.Length);
		}

		/// <summary>
		/// Waits up to the timeout for data and returns how many bytes were read; 0 when the watch
		/// closed the connection.
		/// </summary>
		public int Receive(byte[] buffer)
		{
			if (!Connected)
			{
				throw new DeviceConnectionException("Connection is closed.");
			}
			NetworkStream stream = tcpClient.GetStream();
			stream.ReadTimeout = timeOut;
			return stream.Read(buffer, 0, buffer.Length);
		}

		public void SetTimeOut(int timeOut)
		{
			this.timeOut = timeOut;
		}

		public int GetTimeOut()
		{
			return this.timeOut;
		}

		public void SetSendBufferSize(long size)
		{
			if (tcpClient != null)
			{
				tcpClient.SendBufferSize = (int)size;
			}
		}

		#endregion
	}
}
