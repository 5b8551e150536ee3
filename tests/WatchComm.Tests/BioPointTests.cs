using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl;
using org.pelravio.brividex.watchComm.impl.printpoint;
using StandInClock;
using Xunit;
using Watch = org.pelravio.brividex.watchComm.impl.WatchComm;

namespace WatchComm.Tests
{
	/// <summary>
	/// BioPoint, MicroPoint and MiniPoint operations through WatchComm and the stand-in clock.
	/// </summary>
	public class BioPointTests : IDisposable
	{
		/// <summary>
		/// Set by Connect; every test here calls Connect before anything else, and Dispose relies
		/// on that.
		/// </summary>
		Clock clock;

		/// <summary>
		/// Starts the clock on port 0 and connects to whatever port it reports through clock.Port,
		/// so no test names a fixed port; the address defaults to 1.
		/// </summary>
		Watch Connect(WatchProtocolType model, int address = 1)
		{
			clock = new Clock(model, 0);
			return new Watch(model, new TCPComm("127.0.0.1", clock.Port), address, "01.00");
		}

		public void Dispose()
		{
			clock.Dispose();
		}

		/// <summary>
		/// Payloads of every request of one type, in the order the clock received them; tests wrap
		/// the result in Assert.Single when exactly one such command must have gone out.
		/// </summary>
		byte[][] Sent(MessageType type)
		{
			return clock.Requests.Where(r => r.Type == type).Select(r => r.Payload).ToArray();
		}

		/// <summary>
		/// Builds expected payloads: strings become their ASCII bytes, byte arrays are appended
		/// whole, and anything else goes through Convert.ToByte, which throws for values outside 0
		/// to 255, so Bytes(Card1234, 9) gives eleven bytes; ASCII has no accented letters, so
		/// expected text is written unaccented, as "Joao" for the name "João".
		/// </summary>
		static byte[] Bytes(params object[] parts)
		{
			var bytes = new List<byte>();
			foreach (object part in parts)
			{
				if (part is string)
					bytes.AddRange(Encoding.ASCII.GetBytes((string)part));
				else if (part is byte[])
					bytes.AddRange((byte[])part);
				else
					bytes.Add(Convert.ToByte(part));
			}
			return bytes.ToArray();
		}

		/// <summary>
		/// Card code 1234 as the ten-byte BCD field: twenty digits, high digits first, zero padded,
		/// which is why the inquiry test reads it back as "00000000000000001234".
		/// </summary>
		static readonly byte[] Card1234 = { 0, 0, 0, 0, 0, 0, 0, 0, 0x12, 0x34 };

		/// <summary>
		/// A fourteen-byte punch record: card ID 1234 with its low BCD byte first (0x34, 0x12),
		/// then day 05, month 03, year 25, hour 08 and the given minute, all BCD, so Punch(0x10)
		/// reads back as minute 10 on 5 March 2025.
		/// </summary>
		static byte[] Punch(byte minute)
		{
			return Bytes(0x34, 0x12, 0, 0, 0, 0, 0, 0, 0x05, 0x03, 0x25, 0x08, minute, 0x01);
		}

		#region Date, time and DST

		[Fact]
		public void SetDateTimeAndDSTSendsDateAndDSTDays()
		{
			var watch = Connect(WatchProtocolType.MicroPoint);

			watch.SetDateTimeAndDST(new DateTime(2025, 3, 5, 8, 7, 6), new DateTime(2025, 10, 19), new DateTime(2026, 2, 15));

			// Expected bytes: day, month and two-digit year (05 03 25), a zero byte, the time 08
			// 07 06, then DST start 19 10 and end 15 02 as day and month only, so the DST years
			// are not sent.
			Assert.Equal(Bytes(0x05, 0x03, 0x25, 0, 0x08, 0x07, 0x06, 0x19, 0x10, 0x15, 0x02), Assert.Single(Sent(MessageType.SetDateAndDST)));
		}

		[Fact]
		public void ClockAtAnEscapedAddressIsAnswered()
		{
			// Address 16 (0x10) goes out escaped as 10 40, which moves the function byte along.
			var watch = Connect(WatchProtocolType.MicroPoint, 16);

			watch.SetDateTimeAndDST(new DateTime(2025, 3, 5, 8, 7, 6), null, null);

			// The clock decodes the escaped address back to 16, so the escaping did not shift the
			// address.
			Assert.Equal(16, Assert.Single(clock.Requests).Address);
		}

		[Fact]
		public void MiniPointSetsDateThenDSTAsTwoCommands()
		{
			var watch = Connect(WatchProtocolType.MiniPoint);

			watch.SetDateTimeAndDST(new DateTime(2025, 3, 5, 8, 7, 6), new DateTime(2025, 10, 19), new DateTime(2026, 2, 15));

			// MiniPoint splits the call into SetDateTime and then SetDST; the byte after the year
			// is 0x40 here, where the MicroPoint command carries 0.
			Assert.Equal(new[] { MessageType.SetDateTime, MessageType.SetDST }, clock.Requests.Select(r => r.Type).ToArray());
			Assert.Equal(Bytes(0x05, 0x03, 0x25, 0x40, 0x08, 0x07, 0x06), clock.Requests[0].Payload);
			Assert.Equal(Bytes(0x19, 0x10, 0x15, 0x02), clock.Requests[1].Payload);
		}

		#endregion

		#region Status

		[Fact]
		public void GetStatusParsesTheReplyAndGetOldStatusTakesItsReply()
		{
			var watch = Connect(WatchProtocolType.BioPoint);
			byte[] status = new byte[52];
			// Layout traced by the asserts: bytes 0-1, 0x23 0x01 low byte first, give firmware
			// "123"; bytes 5-7, 56 34 12, give 123456 records; bytes 17-21 are day, month, year,
			// hour and minute, so Date has second 0; byte 50 sets RecordDeniedAccess.
			status[0] = 0x23; status[1] = 0x01;
			status[5] = 0x56; status[6] = 0x34; status[7] = 0x12;
			status[17] = 0x05; status[18] = 0x03; status[19] = 0x25; status[20] = 0x08; status[21] = 0x07;
			status[50] = 1;
			clock.Reply(MessageType.StatusInquiry, MessageType.StatusResponse, status);
			// The GetOldStatus reply has no payload; the test only checks that the request goes
			// out after StatusInquiry.
			clock.Reply(MessageType.GetOldStatus, MessageType.OldStatusResponse);

			AbstractStatusMessage read = watch.GetStatus();
			watch.GetOldStatus();

			Assert.Equal("123", read.FirmwareVersion);
			Assert.Equal(123456u, read.RecordsCount);
			Assert.Equal(new DateTime(2025, 3, 5, 8, 7, 0), read.Date);
			Assert.True(read.RecordDeniedAccess);
			Assert.Equal(new[] { MessageType.StatusInquiry, MessageType.GetOldStatus }, clock.Requests.Select(r => r.Type).ToArray());
		}

		#endregion

		#region Memory and card format

		[Fact]
		public void GetMemoryFormatAndInquiryCardFormatParseTheReplies()
		{
			var watch = Connect(WatchProtocolType.MicroPoint);
			byte[] format = new byte[60];
			// Byte 0, 0x16, gives MaxDigitCard 16; byte 1 gives HasWork; bytes 6-8, 00 15 00, give
			// 1500 cards; byte 25 gives Modulo11, matching the layout
			// SetMemoryFormatSendsTheLayout sends.
			format[0] = 0x16; format[1] = 1; format[7] = 0x15; format[25] = 1;
			clock.Reply(MessageType.InquiryMemoryFormat, MessageType.MemoryFormatResponse, format);
			// The card format reply is plain ASCII, and InquiryCardFormat returns it as a string.
			clock.Reply(MessageType.InquiryCardFormat, MessageType.CardFormatResponse, Bytes("VOOOOIIC"));

			MemoryFormat memory = watch.GetMemoryFormat().MemoryFormat;

			Assert.Equal(16, memory.MaxDigitCard);
			Assert.True(memory.HasWork);
			Assert.Equal(1500, memory.QuantityMaxCard);
			Assert.Equal(TypeCheckCard.Modulo11, memory.TypeCheck);
			Assert.Equal("VOOOOIIC", watch.InquiryCardFormat());
		}

		#endregion

		#region Collect punches

		[Fact]
		public void CollectionCommandsReadPunchesAndMoveThePointer()
		{
			var watch = Connect(WatchProtocolType.BioPoint);
			// Push queues punches for CollectAll to read, while Reply answers one request type.
			clock.Push(MessageType.Punch, Punch(0x07));
			clock.Push(MessageType.Punch, Punch(0x08));

			var all = watch.CollectAll().Cast<AbstractPunchMessage>().ToList();
			// GetCurrentPunch is answered by the reply set up for CollectWithoutRemoving, so it
			// goes out as that request.
			clock.Reply(MessageType.CollectWithoutRemoving, MessageType.Punch, Punch(0x09));
			var current = (AbstractPunchMessage)watch.GetCurrentPunch();
			clock.Reply(MessageType.CollectWithoutRemoving, MessageType.Punch, Punch(0x10));
			var next = (AbstractPunchMessage)watch.CollectWithoutRemoving();
			var removed = watch.RemoveCurrentPunch();
			watch.SaveBufferPoint();
			watch.RestoreCollectBufferPoint();
			watch.StartBackupCollect();
			watch.StartBackupCollect(new DateTime(2025, 3, 5));

			Assert.Equal(new[] { 7, 8 }, all.Select(p => p.Date.Minute));
			Assert.Equal(1234ul, all[0].ID);
			Assert.Equal(new DateTime(2025, 3, 5, 8, 9, 0), current.Date);
			Assert.Equal(10, next.Date.Minute);
			Assert.Null(removed);
			// Only one SaveBufferPoint call is made, yet two SaveBufferPointer requests are
			// expected, so another call in this sequence sends one too.
			Assert.Equal(2, Sent(MessageType.SaveBufferPointer).Length);
			Assert.Single(Sent(MessageType.RestoreCollectBufferPoint));
			// Without a date, StartBackupCollect sends 1 0 0 0; with one, it sends 0 followed by
			// day, month and year in BCD.
			Assert.Equal(new[] { Bytes(1, 0, 0, 0), Bytes(0, 0x05, 0x03, 0x25) }, Sent(MessageType.StartBackupCollect));
		}

		[Fact]
		public void MiniPointCollectAllAcknowledgesEachPunch()
		{
			var watch = Connect(WatchProtocolType.MiniPoint);
			clock.Push(MessageType.Punch, Punch(0x07));
			clock.Push(MessageType.Punch, Punch(0x08));

			// Same two punches as the BioPoint test; the MiniPoint path must still return both, in
			// order.
			var all = watch.CollectAll().Cast<AbstractPunchMessage>();

			Assert.Equal(new[] { 7, 8 }, all.Select(p => p.Date.Minute));
		}

		#endregion

		#region Card list

		[Fact]
		public void SetCardListSendsEachCardWithItsTicketAndRemoveItemSendsTheCode()
		{
			var watch = Connect(WatchProtocolType.BioPoint);
			var cards = new CardCollection();
			cards.Add(new Card
			{
				Code = "1234", Name = "João", Document = "77", Way = 1, PassWord = 4321, MasterCard = TypeMasterCard.Master,
				CounterAccess = new Card.TypeCounter_Access { Counter_Access1 = 9, Counter_Access2 = 9, Counter_Access3 = 9, Counter_Access4 = 9, Counter_Access5 = 9, Counter_Access6 = 9 },
			});

			watch.setCardList(cards, true);
			watch.RemoveItemCardList(1234);

			Assert.Equal(new[] { MessageType.CardList, MessageType.ProgrammPrinterTicket, MessageType.RemoveItemCardList }, clock.Requests.Select(r => r.Type).ToArray());
			// After the card code come six access counters, Way 1, password 4321 as three BCD
			// bytes 00 43 21, and 2 for TypeMasterCard.Master.
			Assert.Equal(Bytes(Card1234, 9, 9, 9, 9, 9, 9, 1, 0x00, 0x43, 0x21, 2), clock.Requests[0].Payload);
			// Passing true to setCardList adds a ProgrammPrinterTicket with name and document,
			// each padded with spaces to 20 ASCII characters, the accent of "João" dropped.
			Assert.Equal(Bytes(Card1234, "Joao".PadRight(20), "77".PadRight(20)), clock.Requests[1].Payload);
			Assert.Equal(Card1234, clock.Requests[2].Payload);
		}

		#endregion

		#region Alternative codes

		[Fact]
		public void AlternativeCodesAreSetAndRemoved()
		{
			var watch = Connect(WatchProtocolType.MicroPoint);

			watch.setAlternativeCode(12, "1234");
			watch.removeAlternativeCode(12);

			// Alternative ID 12 goes as three BCD bytes 00 00 12 ahead of the card code; removal
			// sends only those three bytes.
			Assert.Equal(Bytes(0, 0, 0x12, Card1234), Assert.Single(Sent(MessageType.AlternativeCode)));
			Assert.Equal(Bytes(0, 0, 0x12), Assert.Single(Sent(MessageType.RemoveAlternativeCode)));
		}

		#endregion

		#region Master

		[Fact]
		public void MasterSendsIdPasswordAndPermissions()
		{
			var watch = Connect(WatchProtocolType.BioPoint);

			watch.Master(123456, 4321, true, false, true);

			// ID 123456 fills the ten-byte BCD field, password 4321 takes 00 43 21, then one byte
			// per permission flag.
			Assert.Equal(Bytes(0, 0, 0, 0, 0, 0, 0, 0x12, 0x34, 0x56, 0, 0x43, 0x21, 1, 0, 1), Assert.Single(Sent(MessageType.Master)));
		}

		#endregion

		#region Card reader format and encryption

		[Fact]
		public void ConfigureCardSendsTheFormatAndCardEncryptionTheKeys()
		{
			var watch = Connect(WatchProtocolType.BioPoint);

			watch.ConfigureCard("VOOOOC");
			watch.ConfigureCard(4, 8, true, true);
			watch.CardEncryption(EGenericEncryptionType.EightDigits, 123456789012, 5, 12, 3456);

			// The four-argument overload produces a format string of the same kind as the one
			// passed directly, "VOOOOIIIIC" for these arguments.
			Assert.Equal(new[] { Bytes("VOOOOC"), Bytes("VOOOOIIIIC") }, Sent(MessageType.ConfigureCard));
			// EightDigits is sent as 1, then the twelve-digit key as six BCD bytes 12 34 56 78 90
			// 12; the other numbers follow in BCD too, with 3456 ending the payload as 34 56.
			Assert.Equal(Bytes(1, 0x12, 0x34, 0x56, 0x78, 0x90, 0x12, 0, 0, 0, 0, 0, 0x05, 0, 0x12, 0x34, 0x56), Assert.Single(Sent(MessageType.CardEncryption)));
		}

		[Fact]
		public void MiniPointConfigureCardSendsLengthAndChecking()
		{
			var watch = Connect(WatchProtocolType.MiniPoint);

			watch.ConfigureCard(8, true);

			// MiniPoint takes length and check flag as two plain bytes instead of a format string.
			Assert.Equal(Bytes(8, 1), Assert.Single(Sent(MessageType.ConfigureCard)));
		}

		#endregion

		#region Punch and access behaviour

		[Fact]
		public void PunchAndAccessSettingsAreSent()
		{
			var watch = Connect(WatchProtocolType.BioPoint);

			watch.EnableLogDeniedAccess(true);
			watch.ProgramLotterySampleRate(5, 2);
			watch.ProgramTriggerType(3, 1500);
			watch.Activation(true, false);

			Assert.Equal(Bytes(1), Assert.Single(Sent(MessageType.EnableLogDeniedAccess)));
			// BioPoint sends only the rate; MicroPoint adds the second argument, as the next test
			// shows.
			Assert.Equal(Bytes(0x05), Assert.Single(Sent(MessageType.ProgramLotterySampleRate)));
			// Type 3 as 03, then 1500 as BCD 15 00.
			Assert.Equal(Bytes(0x03, 0x15, 0x00), Assert.Single(Sent(MessageType.ProgramTriggerType)));
			Assert.Equal(Bytes(1, 0), Assert.Single(Sent(MessageType.Activation)));
		}

		[Fact]
		public void MicroPointLotterySampleRateAlsoSendsInOut()
		{
			var watch = Connect(WatchProtocolType.MicroPoint);

			watch.ProgramLotterySampleRate(5, 2);

			Assert.Equal(Bytes(5, 2), Assert.Single(Sent(MessageType.ProgramLotterySampleRate)));
		}

		#endregion

		#region Biometric readers

		[Fact]
		public void ProgramBiometricReaderUseSendsBothReaders()
		{
			var watch = Connect(WatchProtocolType.BioPoint);

			watch.ProgramBiometricReaderUse(true, false);

			Assert.Equal(Bytes(1, 0), Assert.Single(Sent(MessageType.ProgramBiometricReaderUse)));
		}

		#endregion

		#region Messages

		[Fact]
		public void ConfigureMessageSendsTypeCodeActionsAndText()
		{
			var watch = Connect(WatchProtocolType.MicroPoint);

			watch.ConfigureMessage(TypeMessageConfigurantion.System, 12, "Ação");
			watch.ConfigureMessage(TypeMessageConfigurantion.Function, 3, "Lanche", new TypeActionFunction { ActiveFunction = true, StoresRecordFreed = true });

			// System is 1 and Function 2; code 12 is BCD 0x12; no actions gives 0, while
			// ActiveFunction with StoresRecordFreed gives 0x81; text is padded to 20 ASCII
			// characters with accents dropped.
			Assert.Equal(new[] { Bytes(1, 0x12, 0, "Acao".PadRight(20)), Bytes(2, 0x03, 0x81, "Lanche".PadRight(20)) }, Sent(MessageType.ConfigureMessage));
		}

		#endregion

		#region Holidays, shift tables, journeys and alarm rings

		[Fact]
		public void SchedulesAreSent()
		{
			var watch = Connect(WatchProtocolType.MicroPoint);
			var holidays = new HolidayCollection();
			holidays.Add(new Holiday { Day = 1, Month = 5 });
			holidays.Add(new Holiday { Day = 7, Month = 9 });
			var shifts = new ShiftTableCollection { Id = 7 };
			shifts.Add(new ShiftTable { Inicio = 800, Fim = 1200 });
			shifts.Add(new ShiftTable { Inicio = 1300, Fim = 1800 });
			var monthly = new MonthlyJourneyWorking { Id = 3 };
			monthly.Turno[0] = 1;
			monthly.Turno[31] = 1234;
			var periodic = new PeriodicJourneyWorking { Id = 4, DataInicio = new DateTime(2025, 3, 5), Turno = new List<short> { 1, 2 } };
			var weekly = new WeeklyJourneyWorking { Monday = 12, Holiday = 1234 };
			var alarms = new AlarmRingsCollection();
			alarms.Add(new AlarmRings { Id = 1, TimeAlarm = "08:30", Duration = 5, TypeRing = AlarmRings.TypeAlarm.Outside, RingMonday = AlarmRings.TypeRinging.Ring, RingHoliday = AlarmRings.TypeRinging.Ring });

			watch.setHoliday(25, 12);
			watch.setHoliday(holidays);
			watch.UpdateShiftTable(shifts);
			watch.setJourneyWorking(monthly);
			watch.setJourneyWorking(periodic);
			watch.setJourneyWorking(weekly);
			watch.AlarmRing(alarms);

			// One Holiday command per date, day before month in BCD; the collection's items follow
			// the single call in insertion order.
			Assert.Equal(new[] { Bytes(0x25, 0x12), Bytes(0x01, 0x05), Bytes(0x07, 0x09) }, Sent(MessageType.Holiday));
			// Table id 7 as 00 07, then each start and end time as hhmm BCD (800 is 08 00, 1800 is
			// 18 00), the unused rest zero-filled, sixteen bytes here.
			Assert.Equal(Bytes(0, 0x07, 0x08, 0, 0x12, 0, 0x13, 0, 0x18, 0, new byte[16]), Assert.Single(Sent(MessageType.ShiftTable)));
			byte[][] journeys = Sent(MessageType.JourneyWorking);
			// Monthly: id 00 03, a byte 1, then 32 two-byte BCD shift numbers: Turno[0]=1 as 00
			// 01, the thirty unset days as 60 zero bytes, and Turno[31]=1234 as 12 34.
			Assert.Equal(Bytes(0, 0x03, 1, 0, 0x01, new byte[60], 0x12, 0x34), journeys[0]);
			// Periodic: id 00 04, then 2 where the monthly journey has 1, then 02, start date 05
			// 03 25, and the shifts 00 01 and 00 02.
			Assert.Equal(Bytes(0, 0x04, 2, 0x02, 0x05, 0x03, 0x25, 0, 0x01, 0, 0x02), journeys[1]);
			// Weekly: Monday 12 and Holiday 1234 appear in BCD at their slots; unset days stay
			// zero.
			Assert.Equal(Bytes(0, 0, 0, 0, 0x12, new byte[10], 0x12, 0x34), journeys[2]);
			// Alarm id 1, time "08:30" as 08 30, duration 5, Outside as 1, and the Monday and
			// Holiday ring flags combined into one byte, 0x41.
			Assert.Equal(Bytes(0x01, 0x08, 0x30, 0x05, 1, 0x41), Assert.Single(Sent(MessageType.AlarmRings)));
		}

		#endregion

		#region Memory format

		[Fact]
		public void SetMemoryFormatSendsTheLayout()
		{
			var watch = Connect(WatchProtocolType.MicroPoint);

			watch.setMemoryFormat(new MemoryFormat
			{
				MaxDigitCard = 16, HasWork = true, HasWay = true, CounterAccess = 12, HasPassword = true,
				QuantityMaxCard = 1500, QuantityMaxAlternativeId = 20, QuantityMaxWeeklyWork = 10, QuantityMaxMonthlyWork = 5,
				QuantityMaxPeriodicWork = 3, QuantityMaxShiftTable = 8, QuantityMaxAlarmRing = 12, QuantityMaxHoliday = 30,
				QuantityMaxFunction = 4, MaxMessageUser = 2, MinDigitCard = 4, TypeCheck = TypeCheckCard.Modulo11,
			});

			// Counts go in BCD with fixed widths: 1500 cards as 00 15 00, 20 alternative IDs as 00
			// 00 20, 10 weekly journeys as 00 10, and one-byte fields such as 0x30 for 30
			// holidays; the final 1 is Modulo11.
			Assert.Equal(Bytes(0x16, 1, 0, 1, 0x12, 1, 0, 0x15, 0, 0, 0, 0x20, 0, 0x10, 0, 0x05, 0, 0x03, 0, 0x08, 0x12, 0x30, 0x04, 0x02, 0x04, 1),
				Assert.Single(Sent(MessageType.MemoryFormat)));
		}

		#endregion

		#region BioPoint fingerprints

		[Fact]
		public void BioPointFingerprintsAreIncludedAndExcluded()
		{
			var watch = Connect(WatchProtocolType.BioPoint);
			// IncludeBioPointFingerPrint waits for a ConfirmationReceiptBioPointFingerPrint reply;
			// an Invalid reply there throws, as a later test shows.
			clock.Reply(MessageType.IncludeBioPointFingerPrint, MessageType.ConfirmationReceiptBioPointFingerPrint);

			watch.IncludeBioPointFingerPrint("1234", "0A1B2C", EFingerPrintType.LeftThumb, EFingerPrintType.RightIndicator);
			watch.ExcludeBioPointFingerPrint("1234");
			watch.ExcludeAllBlockedFingerPrints();

			// Both finger types share the byte 0x48 for this pair, three zero bytes follow, and
			// the hex string "0A1B2C" goes as the raw bytes 0A 1B 2C.
			Assert.Equal(Bytes(Card1234, 0x48, 0, 0, 0, 0x0A, 0x1B, 0x2C), Assert.Single(Sent(MessageType.IncludeBioPointFingerPrint)));
			Assert.Equal(Card1234, Assert.Single(Sent(MessageType.ExcludeBioPointFingerPrint)));
			Assert.Empty(Assert.Single(Sent(MessageType.ExcludeAllBlockedFingerPrints)));
		}

		[Fact]
		public void BioPointFingerprintInquiryIsConfirmedWithItsPacketCounters()
		{
			var watch = Connect(WatchProtocolType.BioPoint);
			// Each packet holds the card code, the finger-type byte, three counter bytes, then
			// template bytes, which come back as an uppercase hex string.
			clock.Reply(MessageType.InquiryBioPointFingerPrint, MessageType.BioPointFingerPrintResponse, Bytes(Card1234, 0x48, 2, 1, 1, 0x0A, 0x1B));
			clock.Reply(MessageType.ConfirmationReceiptBioPointFingerPrint, MessageType.BioPointFingerPrintResponse, Bytes(Card1234, 0x48, 2, 2, 2, 0x2C));

			var first = watch.InquiryBioPointFingerPrint();
			var second = watch.ConfirmationReceiptBioPointFingerPrint();

			Assert.Equal("00000000000000001234", first.Card);
			Assert.Equal(EFingerPrintType.LeftThumb, first.FingerprintTypeOne);
			Assert.Equal(EFingerPrintType.RightIndicator, first.FingerprintTypeTwo);
			Assert.Equal("0A1B", first.FingerPrint);
			// The confirmation echoes the three counter bytes of the packet just received, 2 1 1,
			// and its reply carries the next packet.
			Assert.Equal(Bytes(2, 1, 1), Assert.Single(Sent(MessageType.ConfirmationReceiptBioPointFingerPrint)));
			Assert.Equal("2C", second.FingerPrint);
		}

		#endregion

		#region Clear programming, empty message

		[Fact]
		public void ClearProgrammingSendsTheKind()
		{
			var watch = Connect(WatchProtocolType.BioPoint);

			watch.ClearProgramming(TypeClearProgramming.CardAndAlternativeCode);

			// CardAndAlternativeCode is sent as the single byte 1.
			Assert.Equal(Bytes(1), Assert.Single(Sent(MessageType.ClearProgramming)));
		}

		[Fact]
		public void SendEmptyMessageSendsTheEmptyCode()
		{
			var watch = Connect(WatchProtocolType.MicroPoint);

			watch.sendEmptyMessage();

			// Code 15: Empty shares it with CollectRemoving, the first type the clock names by it.
			Assert.Empty(Assert.Single(Sent(MessageType.CollectRemoving)));
		}

		#endregion

		#region Invalid replies and refused values

		[Fact]
		public void InvalidRepliesThrow()
		{
			var watch = Connect(WatchProtocolType.MicroPoint);
			clock.Reply(MessageType.SetDateAndDST, MessageType.Invalid);
			clock.Reply(MessageType.ProgramLotterySampleRate, MessageType.Invalid);
			clock.Reply(MessageType.GetOldStatus, MessageType.Invalid);

			Assert.Throws<InvalidOperationException>(() => watch.SetDateTimeAndDST(new DateTime(2025, 3, 5), null, null));
			Assert.Throws<InvalidOperationException>(() => watch.ProgramLotterySampleRate(5, 2));
			Assert.Throws<InvalidOperationException>(() => watch.GetOldStatus());
		}

		[Fact]
		public void BioPointFingerprintInvalidRepliesThrowOrGiveNull()
		{
			var watch = Connect(WatchProtocolType.BioPoint);
			clock.Reply(MessageType.IncludeBioPointFingerPrint, MessageType.Invalid);
			clock.Reply(MessageType.InquiryBioPointFingerPrint, MessageType.Invalid);

			Assert.Throws<InvalidOperationException>(() => watch.IncludeBioPointFingerPrint("1234", "0A", EFingerPrintType.LeftThumb, EFingerPrintType.LeftThumb));
			// Unlike inclusion, an Invalid reply to the inquiry gives null instead of throwing.
			Assert.Null(watch.InquiryBioPointFingerPrint());
		}

		[Fact]
		public void MiniPointInvalidRepliesThrow()
		{
			var watch = Connect(WatchProtocolType.MiniPoint);
			clock.Reply(MessageType.SetDateTime, MessageType.Invalid);
			clock.Reply(MessageType.ConfigureCard, MessageType.Invalid);

			Assert.Throws<InvalidOperationException>(() => watch.SetDateTimeAndDST(new DateTime(2025, 3, 5), new DateTime(2025, 10, 19), new DateTime(2026, 2, 15)));
			Assert.Throws<InvalidOperationException>(() => watch.ConfigureCard(8, true));
			// The failed SetDateTime ends the call, so SetDST is never sent.
			Assert.DoesNotContain(clock.Requests, r => r.Type == MessageType.SetDST);
		}

		[Fact]
		public void WrongValuesAreRefusedBeforeSending()
		{
			var watch = Connect(WatchProtocolType.MicroPoint);

			Assert.Throws<ArgumentNullException>(() => watch.SetDateTimeAndDST(null, null, null));
			// The second argument 3 is refused, while 2 is accepted in the earlier test.
			Assert.Throws<ArgumentOutOfRangeException>(() => watch.ProgramLotterySampleRate(5, 3));
			// Assert.Throws matches the exact type, so this must be a plain Exception, here for a
			// periodic journey with one shift and no Id or start date.
			Assert.Throws<Exception>(() => watch.setJourneyWorking(new PeriodicJourneyWorking { Turno = new List<short> { 1 } }));
			// No request reached the clock, so all three checks run before anything is sent.
			Assert.Empty(clock.Requests);
		}

		[Fact]
		public void MiniPointWrongValuesAreRefusedBeforeSending()
		{
			var watch = Connect(WatchProtocolType.MiniPoint);

			Assert.Throws<ArgumentNullException>(() => watch.SetDateTimeAndDST(null, null, null));
			// Length 3 is refused, while 8 is accepted in the earlier test.
			Assert.Throws<ArgumentOutOfRangeException>(() => watch.ConfigureCard(3, true));
			Assert.Empty(clock.Requests);
		}

		[Fact]
		public void RepliesOfTheWrongLengthAreRefused()
		{
			var watch = Connect(WatchProtocolType.BioPoint);
			// One byte short of the 52-byte status used in the status test.
			clock.Reply(MessageType.StatusInquiry, MessageType.StatusResponse, new byte[51]);
			// 59 bytes against the 60 read in the memory format test; the punch is 13 bytes
			// against the 14 that Punch builds.
			clock.Reply(MessageType.InquiryMemoryFormat, MessageType.MemoryFormatResponse, new byte[59]);
			clock.Reply(MessageType.CollectWithoutRemoving, MessageType.Punch, new byte[13]);

			Assert.Throws<NotSupportedException>(() => watch.GetStatus());
			Assert.Throws<NotSupportedException>(() => watch.GetMemoryFormat());
			// A punch of the wrong length gives InvalidOperationException rather than
			// NotSupportedException.
			Assert.Throws<InvalidOperationException>(() => watch.CollectWithoutRemoving());
		}

		#endregion
	}
}
