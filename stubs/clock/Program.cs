// Console entry of the stand-in clock (not a real device): StandInClock <model> <port>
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
			clock.RequestReceived += request => Console.WriteLine(request.Type + ": " + BitConverter.ToString(request.Payload));
			Console.WriteLine(model + " stand-in clock on 127.0.0.1:" + clock.Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
