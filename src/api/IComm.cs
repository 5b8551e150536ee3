using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.api
{
	/// <summary>
	/// Link to a watch. Receive blocks until data arrives and throws once its timeout runs out.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IComm
	{
		void Open();
		void Close();
		void Close(bool closeServerConnection);
		void Send(byte[] data);
		int Receive(byte[] buffer);
		void SetTimeOut(int timeOut);
		int GetTimeOut();
		void SetSendBufferSize(long size);
		bool Connected { get; }
		OperationType OperationType { get; set; }
		string IPAddress { get; }
		int IPPort { get; }
		TcpClient TCPLClient { get; set; }
		bool Zkemkeeper { get; set; }
		zkemkeeper.CZKEM ZkemkeeperObject { get; }
	}
}
