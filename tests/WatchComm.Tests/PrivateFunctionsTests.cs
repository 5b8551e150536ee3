using System;
using System.IO;
using System.Linq;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl.printpoint;
using StandInClock;
using Xunit;
using zkemkeeper;
using Watch = org.pelravio.brividex.watchComm.impl.WatchComm;

namespace WatchComm.Tests
{
	/// <summary>
	/// The key-gated functions, behind the key check: no key is set; each call goes through watch.Protocol
	/// as the gated WatchComm method does once its check has passed.
	/// </summary>
	public class PrivateFunctionsTests : IDisposable
	{
		Clock clock;
		Watch watch;

		/// <summary>
		/// Each test gets its own clock. The watch reaches it as watch 1 on loopback, at whatever
		/// port the clock reports.
		/// </summary>
		void On(WatchProtocolType model)
		{
			clock = new Clock(model, 0);
			watch = new Watch(model, new TCPComm("127.0.0.1", clock.Port), 1, "01.00");
		}

		public void Dispose()
		{
			clock?.Dispose();
		}

		// The gated method's body in DisconnectedMode: open, SetTimeOut(GeneralTimeout), the call, close.
		void Behind(Action<AbstractProtocol> call)
		{
			// Close sits in finally, so a call that throws still leaves the link closed for the
			// next Behind.
			try
			{
				watch.Protocol.Comm.Open();
				watch.Protocol.Comm.SetTimeOut(watch.GeneralTimeout);
				call(watch.Protocol);
			}
			finally
			{
				watch.Protocol.Comm.Close();
			}
		}

		/// <summary>
		/// index counts only requests of this type, in send order. ElementAt throws if fewer were
		/// sent.
		/// </summary>
		byte[] Sent(MessageType type, int index = 0)
		{
			return clock.Requests.Where(r => r.Type == type).ElementAt(index).Payload;
		}

		[Fact]
		public void RepMaintenanceCommandsGoOutEmptyAndErrorThrows()
		{
			On(WatchProtocolType.MiniPrint);
			// Queued replies are used in order, one per request of that type. Only the first
			// CleanEssentialVariables is answered Invalid, so the second one goes through.
			clock.Reply(MessageType.CleanEssentialVariables, MessageType.Invalid);

			Behind(p => p.REPPlacesInMaintenance());
			Assert.Throws<InvalidOperationException>(() => Behind(p => p.CleanEssentialVariables()));
			Behind(p => p.CleanEssentialVariables());
			Behind(p => p.RebuildEmployeesTable());

			// The refused request is still recorded, so CleanEssentialVariables appears twice.
			Assert.Equal(new[] { MessageType.REPPlacesInMaintenance, MessageType.CleanEssentialVariables,
				MessageType.CleanEssentialVariables, MessageType.RebuildEmployeesTable }, clock.Requests.Select(r => r.Type).ToArray());
			Assert.All(clock.Requests, r => Assert.Empty(r.Payload));
		}

		[Fact]
		public void ActivationSealSerialMacAndRandomNumber()
		{
			On(WatchProtocolType.PrintPoint);
			// The first inquiry gets these four bytes as its random number. The second gets
			// Invalid and throws.
			clock.Reply(MessageType.InquiryRandomNumber, MessageType.InquiryRandomNumberResponse, 0x5A, 0xC3, 0x01, 0x99);
			clock.Reply(MessageType.InquiryRandomNumber, MessageType.Invalid);

			Behind(p => p.FirstActivation("123456789012", "654321"));
			Behind(p => p.Activation("1234"));
			Behind(p => p.ExchangeSealREP("987"));
			Behind(p => p.SendSerialNumber(987654321, 42, 7));
			Behind(p => p.SendMacAddress("0", "1A", "2b", "3C", "10", "F0"));
			byte[] random = null;
			Behind(p => random = p.InquiryRandomNumber().RandomNumber);
			Assert.Throws<InvalidOperationException>(() => Behind(p => p.InquiryRandomNumber()));

			// Each BCD group carries a "99" (or "90") prefix that keeps leading zeros and is not sent.
			Assert.Equal(new byte[] { 0x00, 0x00, 0x00, 0x12, 0x34, 0x56, 0x78, 0x90, 0x12, 0x65, 0x43, 0x21 }, Sent(MessageType.FirstActivation));
			// Shorter values are zero-filled on the left: "1234" becomes 00 12 34 and "987"
			// becomes 00 09 87.
			Assert.Equal(new byte[] { 0x00, 0x12, 0x34 }, Sent(MessageType.PrintPointActivation));
			Assert.Equal(new byte[] { 0x00, 0x09, 0x87 }, Sent(MessageType.ExchangeSealREP));
			// 987654321 fills six bytes as 00 09 87 65 43 21, then 42 goes as 00 00 42 and 7 as 00
			// 00 00 07, with two zero bytes last.
			Assert.Equal(new byte[] { 0x00, 0x09, 0x87, 0x65, 0x43, 0x21, 0x00, 0x00, 0x42, 0x00, 0x00, 0x00, 0x07, 0x00, 0x00 },
				Sent(MessageType.SendSerialNumber));
			// Each MAC part is read as hex into one byte, whatever its case, so "0" gives 0x00.
			Assert.Equal(new byte[] { 0x00, 0x1A, 0x2B, 0x3C, 0x10, 0xF0 }, Sent(MessageType.SendMACAddress));
			Assert.Equal(new byte[] { 0x5A, 0xC3, 0x01, 0x99 }, random);

			// PrintPointLi, through the zkemkeeper stand-in.
			var device = new CZKEM();
			device.Connect_Net("127.0.0.1", 4370);
			// PrintPointLi talks to the zkemkeeper device on 4370, not to the clock, so the watch
			// is replaced and Behind uses the new one.
			watch = new Watch(WatchProtocolType.PrintPointLi, new TCPComm("127.0.0.1", 4370), 1, "01.00");
			Behind(p => p.SendSerialNumber("LI-0042"));
			device.GetSysOption(1, "~SerialNumber", out string serial);
			Assert.Equal("LI-0042", serial);
			Assert.Equal("The unlock password is invalid.", Assert.Throws<Exception>(() => Behind(p => p.Activation())).Message);
			string code = null;
			Behind(p => code = p.GetUnlockCode("1234"));
			// For "1234" the unlock code comes back as an empty string, not null.
			Assert.Equal("", code);
		}

		[Fact]
		public void FirmwareGoesOutInBlocksAndBootLoaderIsActivated()
		{
			On(WatchProtocolType.PrintPoint);
			// 1100 bytes: blocks of 512, 512 and 76; the last four bytes, reversed, are version 3040506.
			byte[] firmware = Enumerable.Range(0, 1100).Select(i => (byte)i).ToArray();
			new byte[] { 0x06, 0x05, 0x04, 0x03 }.CopyTo(firmware, 1096);
			string path = Path.GetTempFileName();
			try
			{
				File.WriteAllBytes(path, firmware);

				Behind(p => p.UpdateFirmware(path));
				Behind(p => p.ActivateBootLoader());
				// In the second run block 1 is accepted and block 2 is refused.
				clock.Reply(MessageType.SendFirmwareBlock, MessageType.OK);
				clock.Reply(MessageType.SendFirmwareBlock, MessageType.Invalid);
				Assert.Throws<InvalidOperationException>(() => Behind(p => p.UpdateFirmware(path)));
			}
			finally
			{
				File.Delete(path);
			}

			// Version, size 1100, 3 blocks, block size 512, all BCD high digits first.
			Assert.Equal(new byte[] { 0x03, 0x04, 0x05, 0x06, 0x00, 0x00, 0x11, 0x00, 0x00, 0x03, 0x05, 0x12 }, Sent(MessageType.FirmwareTransmissionStart));
			// Each block header is its 1-based number and its length, two BCD bytes each: 00 01,
			// then 05 12 for 512.
			Assert.Equal(new byte[] { 0x00, 0x01, 0x05, 0x12 }.Concat(firmware.Take(512)), Sent(MessageType.SendFirmwareBlock));
			Assert.Equal(new byte[] { 0x00, 0x02, 0x05, 0x12 }.Concat(firmware.Skip(512).Take(512)), Sent(MessageType.SendFirmwareBlock, 1));
			// 1100 - 2 x 512 leaves 76 bytes, so the last header ends 00 76.
			Assert.Equal(new byte[] { 0x00, 0x03, 0x00, 0x76 }.Concat(firmware.Skip(1024)), Sent(MessageType.SendFirmwareBlock, 2));
			Assert.Empty(Sent(MessageType.ActivateBootLoader));
			// The second run stops at its refused block 2 and sends no end.
			Assert.Equal(5, clock.Requests.Count(r => r.Type == MessageType.SendFirmwareBlock));
			Assert.Empty(Assert.Single(clock.Requests, r => r.Type == MessageType.FirmwareTransmissionEnd).Payload);
		}

		[Fact]
		public void EventsAreReadWithTheirYearAndTheLogRaw()
		{
			On(WatchProtocolType.PrintPoint);
			// Fields are BCD day, month, two-digit year, hour, minute, second, then event type: 24
			// 12 05 10 30 15 reads as 2005-12-24 10:30:15.
			clock.Reply(MessageType.InquiryEvent, MessageType.EventRegister, 0x24, 0x12, 0x05, 0x10, 0x30, 0x15, 0x03);
			clock.Reply(MessageType.ConfirmEvent, MessageType.EventRegister, 0x31, 0x07, 0x09, 0x23, 0x59, 0x58, 0x04);
			clock.Reply(MessageType.InquiryMRPEventLog, MessageType.MRPEventLog, 0x01, 0xF8, 0x7E);
			// An Invalid reply with a code byte throws InvalidMessageException carrying that code.
			// A bare Invalid throws InvalidOperationException instead.
			clock.Reply(MessageType.InquiryMRPEventLog, MessageType.Invalid, (byte)InvalidMessageType.FunctionNotPermitted);
			PrintPointEvent first = null, second = null, none = null;
			PrintPointMRPEventLog log = null;

			Behind(p => first = p.InquiryPrintPointEvent());
			Behind(p => second = p.ConfirmReceiptPrintPointEvent());
			// No reply is queued for this third request, and the call returns null rather than
			// throwing.
			Behind(p => none = p.ConfirmReceiptPrintPointEvent());
			Behind(p => log = p.InquiryPrintPointMRPEventLog());
			var error = Assert.Throws<InvalidMessageException>(() => Behind(p => p.InquiryPrintPointMRPEventLog()));

			Assert.Equal(new DateTime(2005, 12, 24, 10, 30, 15), first.EventDateTime);
			Assert.Equal(PrintPointEventType.LinkDisconnected, first.EventType);
			Assert.Equal(new DateTime(2009, 7, 31, 23, 59, 58), second.EventDateTime);
			Assert.Equal(PrintPointEventType.ViolationSensorWithClockOff, second.EventType);
			Assert.Null(none);
			// The log comes back raw, exactly as replied.
			Assert.Equal(new byte[] { 0x01, 0xF8, 0x7E }, log.Return);
			Assert.Equal(InvalidMessageType.FunctionNotPermitted, error.InvalidMessageType);
			Assert.Equal(new[] { MessageType.InquiryEvent, MessageType.ConfirmEvent, MessageType.ConfirmEvent,
				MessageType.InquiryMRPEventLog, MessageType.InquiryMRPEventLog }, clock.Requests.Select(r => r.Type).ToArray());
		}
	}
}
