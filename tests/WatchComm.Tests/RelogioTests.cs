using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl;
using StandInClock;
using Xunit;

namespace WatchComm.Tests
{
	public class RelogioTests : IDisposable
	{
		/// <summary>
		/// Relogio calls take only an IP address, so this clock is opened on a fixed 3000 rather
		/// than 0.
		/// </summary>
		readonly Clock clock = new Clock(WatchProtocolType.MicroPoint, 3000);
		readonly Relogio relogio = new Relogio();
		/// <summary>
		/// Each test gets a fresh directory, removed with its files in Dispose.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public RelogioTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			clock.Dispose();
			Directory.Delete(dir, true);
		}

		void Write(string name, params string[] lines)
		{
			File.WriteAllLines(Path.Combine(dir, name), lines);
		}

		string[] Read(string name)
		{
			return File.ReadAllLines(Path.Combine(dir, name));
		}

		[Fact]
		public void SetListaBrancaPorIPClearsCardsThenSendsEachCard()
		{
			// The card is the fourth comma field. A line without commas is skipped.
			Write("cards.txt", "a,1,x,123", "no comma", "b,1,y,4567");

			Assert.True(relogio.setListaBrancaPorIP(dir, "cards.txt", "127.0.0.1", "01001"));

			var requests = clock.Requests;
			Assert.Equal(new[] { MessageType.ClearProgramming, MessageType.CardList, MessageType.CardList }, requests.Select(r => r.Type).ToArray());
			Assert.Equal(new byte[] { 1 }, requests[0].Payload);
			// Card 123 lands as BCD 01 23 in bytes 8 and 9, zero-filled on the left.
			Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 0, 0, 0, 0x01, 0x23, 9, 9, 9, 9, 9, 9, 1, 0, 0, 0, 0 }, requests[1].Payload);
			Assert.Equal(new byte[] { 0x45, 0x67 }, requests[2].Payload.Skip(8).Take(2));

			// The file was closed after reading, so the caller can write the next list.
			Write("cards.txt", "c,1,z,89");
			relogio.setListaBrancaPorIP(dir, "cards.txt", "127.0.0.1", "01001");
			Assert.Equal(new byte[] { 0x00, 0x89 }, clock.Requests.Last().Payload.Skip(8).Take(2));
		}

		[Fact]
		public void SetListaBrancaPorDriverReplacesTheDriverFile()
		{
			Write("cards.txt", "a,1,x,123", "no comma", "b,1,y,4567", "c,2,z,89");
			Write("driver.txt", "old");

			relogio.setListaBrancaPorDriver(dir, "cards.txt", dir, "driver.txt");

			// Lines are grouped by the second field: "20001" opens group 1 and "20002" opens group
			// 2. Each is followed by "3" and one "4" line per card, zero-filled to 20 digits. The
			// old file content is replaced.
			Assert.Equal(new[] { "1BRIVEVAN V. 2.00", "20001", "3",
				"4" + "00000000000000000123" + "0000001999999459509",
				"4" + "00000000000000004567" + "0000001999999459509",
				"20002", "3",
				"4" + "00000000000000000089" + "0000001999999459509" }, Read("driver.txt"));
		}

		[Fact]
		public void ListaNegraIsRefused()
		{
			Assert.Throws<Exception>(() => relogio.setListaNegraPorIP(dir, "cards.txt", "127.0.0.1", "01001"));
			Assert.Throws<Exception>(() => relogio.setListaNegraPorDriver(dir, "cards.txt", dir, "driver.txt"));
		}

		[Fact]
		public void SetDataHoraSendsTheDateWithoutDSTToEachCallsClock()
		{
			relogio.setDataHora("127.0.0.1", "2025-03-15 18:42:06", "07123");
			relogio.setDataHora("127.0.0.1", "2025-03-15 18:42:06", "09456");

			// Each call goes to the address in the first two digits of its id: "07123" goes to 7
			// and "09456" to 9.
			Assert.Equal(new[] { 7, 9 }, clock.Requests.Select(r => r.Address).ToArray());
			ClockRequest request = clock.Requests[0];
			Assert.Equal(MessageType.SetDateAndDST, request.Type);
			// The date is BCD day, month, two-digit year, and the time is hour, minute, second.
			// The last four bytes stay zero because no DST is given.
			Assert.Equal(new byte[] { 0x15, 0x03, 0x25, 0, 0x18, 0x42, 0x06, 0, 0, 0, 0 }, request.Payload);
		}

		[Fact]
		public void IdShorterThanFiveDigitsIsRefused()
		{
			// After trimming, " 0100 " has four digits, so the call throws before anything is
			// sent.
			Assert.Throws<Exception>(() => relogio.setDataHora("127.0.0.1", "2025-03-15 18:42:06", " 0100 "));
			Assert.Empty(clock.Requests);
		}

		[Fact]
		public void ColetaPorIPAppendsOneLinePerPunch()
		{
			Write("punches.txt", "old");
			// Card bytes come low byte first, so 0x34, 0x12 give 1234. Date bytes 15 03 24 become
			// 240315.
			clock.Push(MessageType.Punch, 0x34, 0x12, 0, 0, 0, 0, 0, 0, 0x15, 0x03, 0x24, 0x18, 0x42, 0);
			clock.Push(MessageType.Punch, 0x78, 0x56, 0, 0, 0, 0, 0, 0, 0x01, 0x12, 0x23, 0x07, 0x05, 0);

			relogio.coletaPorIP("127.0.0.1", dir, "punches.txt", " 07123 ");

			// Each line ends with the id split into 07 and 123. The file is appended to, so "old"
			// stays.
			Assert.Equal(new[] { "old", "0,000000001234,240315,18,42,07,123", "0,000000005678,231201,07,05,07,123" }, Read("punches.txt"));
		}

		[Fact]
		public void ColetaPorDriverAppendsTheInputLines()
		{
			Write("in.txt", "a", "b");
			Write("out.txt", "old");

			relogio.coletaPorDriver(dir, "in.txt", dir, "out.txt");

			Assert.Equal(new[] { "old", "a", "b" }, Read("out.txt"));
		}
	}

	public class WatchListenerTests : IDisposable
	{
		readonly Clock clock = new Clock(WatchProtocolType.Modem, 0);
		readonly BlockingCollection<Tuple<short, TcpClient>> connects = new BlockingCollection<Tuple<short, TcpClient>>();
		readonly WatchListener listener;
		readonly int port;

		public WatchListenerTests()
		{
			// Port 0 lets the OS pick a free port, which is released again for the listener.
			var free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			// 7 is the only watch id this listener passes on.
			listener = new WatchListener(port, 7);
			listener.watchConnectEvent += (id, connection) => connects.Add(Tuple.Create(id, connection));
			listener.Listening();
		}

		public void Dispose()
		{
			((IDisposable)listener).Dispose();
			clock.Dispose();
		}

		void DialIn(string watchId)
		{
			// The listener's identification request is answered with "2104" followed by the watch
			// id.
			clock.Reply(MessageType.InquirySoftwareIdentification, MessageType.SoftwareIdentificationResponse, Encoding.ASCII.GetBytes("2104" + watchId));
			int asked = clock.Requests.Count;
			// The listener may not be accepting yet. Dial again every 100 ms, and after 100 tries
			// let the SocketException out.
			for (int i = 0; ; i++)
			{
				try
				{
					clock.DialOut("127.0.0.1", port);
					break;
				}
				catch (SocketException) when (i < 100)
				{
					Thread.Sleep(100);
				}
			}
			// Wait up to 10 s for the listener's request to reach the clock, so the dial-in is
			// handled before the test goes on.
			SpinWait.SpinUntil(() => clock.Requests.Count > asked, 10000);
		}

		[Fact]
		public void ClockInTheListIsPassedOnAndServesJobs()
		{
			DialIn("0007");
			Tuple<short, TcpClient> connect;
			Assert.True(connects.TryTake(out connect, 10000));
			Assert.Equal(7, connect.Item1);

			// A ConnectedMode WatchComm works directly on the TcpClient the event handed over.
			new org.pelravio.brividex.watchComm.impl.WatchComm(WatchProtocolType.Modem, connect.Item2, 7, "", WatchConnectionType.ConnectedMode, "01.00").TerminateModemConnection();

			var requests = clock.Requests;
			Assert.Equal(new[] { MessageType.InquirySoftwareIdentification, MessageType.TerminateConnection }, requests.Select(r => r.Type).ToArray());
			Assert.Equal("10040100", Encoding.ASCII.GetString(requests[0].Payload));
		}

		[Fact]
		public void ClockNotInTheListRaisesNoEvent()
		{
			// The 0008 dial-in raises no event, so the first connection taken is from 0007.
			DialIn("0008");
			DialIn("0007");

			Tuple<short, TcpClient> connect;
			Assert.True(connects.TryTake(out connect, 10000));
			Assert.Equal(7, connect.Item1);
		}
	}
}
