// Console entry of the stand-in clock (not a real device):
// StandInClock <model> <port> [Request=Reply:HEX]... [Push=Type:HEX]...
// Each Request=Reply:HEX queues a reply with that payload; each Push=Type:HEX a frame the clock
// pushes while the library only listens.
using System;
using System.Threading;
using org.pelravio.brividex.watchComm.api;

namespace StandInClock
{
	class Program
	{
		static void Main(string[] args)
		{
			WatchProtocolType model = (WatchProtocolType)Enum.Parse(typeof(WatchProtocolType), args[0]);
			Clock clock = new Clock(model, int.Parse(args[1]));
			for (int i = 2; i < args.Length; i++)
			{
				string[] parts = args[i].Split('=', ':');
				byte[] payload = new byte[parts[2].Length / 2];
				for (int b = 0; b < payload.Length; b++)
				{
					payload[b] = Convert.ToByte(parts[2].Substring(2 * b, 2), 16);
				}
				MessageType type = (MessageType)Enum.Parse(typeof(MessageType), parts[1]);
				if (parts[0] == "Push")
				{
					clock.Push(type, payload);
				}
				else
				{
					clock.Reply((MessageType)Enum.Parse(typeof(MessageType), parts[0]), type, payload);
				}
			}
			clock.RequestReceived += request => Console.WriteLine(request.Type + ": " + BitConverter.ToString(request.Payload));
			Console.WriteLine(model + " stand-in clock on 127.0.0.1:" + clock.Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
