/*
 * Integration tests drive the Watch class against a zkemkeeper CZKEM device on a loopback address
 * for three protocol models: PrintPointLi, Face and BioLite. Each nested class derives from Model,
 * whose constructor opens a second CZKEM connection, clears the keeper data, builds a Watch over a
 * TCPComm on the same address and port, and records every employee-list progress event. A fact
 * acts through the Watch and checks the result through the Watch's own reads or directly through
 * the CZKEM handle. CZKEM.AddPunch seeds attendance records for the address before a read. Checks
 * shared by several models live on Model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.printpoint;
using Xunit;
using zkemkeeper;
using Watch = org.pelravio.brividex.watchComm.impl.WatchComm;

namespace WatchComm.Tests
{
	public class ZkemkeeperTests
	{
		/// <summary>
		/// One address serves the direct CZKEM connection, the TCPComm and the AddPunch key, so
		/// punches seeded by a fact are the ones the Watch reads.
		/// </summary>
		const string Ip = "127.0.0.1";
		/// <summary>
		/// T carries non-zero seconds, which shows where they survive: device time and Face and
		/// BioLite records keep them, while PrintPointLi MRP records keep only whole minutes.
		/// </summary>
		static readonly DateTime T = new DateTime(2025, 3, 5, 8, 7, 6);

		public abstract class Model
		{
			/// <summary>
			/// Separate handle to the device, used to prepare state and to inspect it without going
			/// through the Watch.
			/// </summary>
			protected readonly CZKEM device = new CZKEM();
			protected readonly Watch watch;
			protected readonly List<(int, int, EmployeeListActionType)> progress = new List<(int, int, EmployeeListActionType)>();

			protected Model(WatchProtocolType model)
			{
				device.Connect_Net(Ip, 4370);
				// xUnit builds a new instance per fact, so clearing here keeps the counts a fact
				// asserts, such as one record after one AddPunch, from carrying over from earlier
				// facts.
				device.ClearKeeperData(1);
				watch = new Watch(model, new TCPComm(Ip, 4370), 1, "01.00");
				// Each tuple is kept as raised; with two employees included the events are (2,1)
				// then (2,2), so the first value stays at the list size while the second counts
				// up.
				watch.progressOFEmployeesListTransmission += (t, f, a) => progress.Add((t, f, a));
			}

			protected string Option(string name)
			{
				// The return code is ignored, so a failed read yields whatever the out parameter
				// holds.
				device.GetSysOption(1, name, out string value);
				return value;
			}

			protected DateTime DeviceTime()
			{
				// If GetDeviceTime fails and leaves these at zero, the DateTime constructor throws
				// ArgumentOutOfRangeException, because year, month and day 0 are out of range.
				int y = 0, mo = 0, d = 0, h = 0, mi = 0, s = 0;
				device.GetDeviceTime(1, ref y, ref mo, ref d, ref h, ref mi, ref s);
				return new DateTime(y, mo, d, h, mi, s);
			}


			protected void DateTimeAndDstAreStored()
			{
				watch.SetDateTime(T);
				watch.SetDST(new DateTime(2025, 11, 3, 0, 5, 0), new DateTime(2026, 2, 15, 23, 0, 0));
				Assert.Equal(T, DeviceTime());
				// SetDST sets both options to "1", while RemoveDST is checked only through
				// DaylightSavingTimeOn.
				Assert.Equal(("1", "1"), (Option("~DSTF"), Option("DaylightSavingTimeOn")));
				watch.RemoveDST();
				Assert.Equal("0", Option("DaylightSavingTimeOn"));
			}

			/// <summary>
			/// Contains no assertion and passes as long as both calls return without throwing.
			/// </summary>
			protected void MatchingModeIsSet()
			{
				watch.Set1To1();
				watch.Set1ToN();
			}
		}

		public class PrintPointLi : Model
		{
			public PrintPointLi() : base(WatchProtocolType.PrintPointLi) { }

			/// <summary>
			/// Cast throws InvalidCastException if the list holds any item that is not a
			/// PrintPointLiEmployee.
			/// </summary>
			PrintPointLiEmployee[] Employees() => watch.InquiryEmployeeList().Cast<PrintPointLiEmployee>().ToArray();

			[Fact]
			public void SetDateTimeAndDst() => DateTimeAndDstAreStored();

			[Fact]
			public void GetPrintPointLiStatusReadsTheDevice()
			{
				CZKEM.AddPunch(Ip, "5", "12345678901", T);

				var s = watch.GetPrintPointLiStatus();

				// One record and no user occupied: a seeded punch adds a record but does not
				// create a user.
				Assert.Equal((100000, 3000, 5000, 1, 0), (s.RecordsCapacity, s.FingerprintCapacity, s.UsersCapacity, s.RecordsTotal, s.UserOccupation));
				Assert.Equal(("Ver 6.60 (stand-in)", "1.0"), (s.FirmwareVersion, s.MRPVersion));
			}

			[Fact]
			public void InquirySerialNumberReadsTheDevice()
			{
				device.SetSysOption(1, "~SerialNumber", "0123456789");
				Assert.Equal("0123456789", watch.InquirySerialNumber());
			}

			[Fact]
			public void InquiryMRPRecordsReadsFromTheGivenNsr()
			{
				CZKEM.AddPunch(Ip, "5", "12345678901", T);
				CZKEM.AddPunch(Ip, "6", "10987654321", T.AddMinutes(1));
				// Starts true so the assertion below shows the reads clear it.
				bool error = true;

				var all = watch.InquiryMRPRecords("0", ref error);
				// Passing the second record's NSR returns only that record, so the start NSR is
				// inclusive; "0" returns the whole log.
				var last = watch.InquiryMRPRecords(all[1].NSR, ref error);

				Assert.False(error);
				// The 6 seconds of T are dropped, so the second punch, one minute later, reads
				// back as 08:08:00.
				Assert.Equal(new[] { ("12345678901", new DateTime(2025, 3, 5, 8, 7, 0)), ("10987654321", new DateTime(2025, 3, 5, 8, 8, 0)) },
					all.Select(r => (r.Pis, r.DateTimeMarkingPoint)));
				Assert.Equal("10987654321", Assert.Single(last).Pis);
			}

			[Fact]
			public void EmployeesAreIncludedReadAndExcluded()
			{
				watch.AddEmployee(10, "10203040506", "", "", "Cleared", "", false);
				// Employee 10 is discarded before any include, so only two employees are sent and
				// the progress events count to 2.
				watch.ClearEmployeeList();
				watch.AddEmployee(11, "012345678901", "11122233344", "4455", "Ana", "12", true);
				watch.AddEmployee(12, "10987654321", "", "", "Bia", "", false);
				watch.IncludeEmployeesList();

				var ana = Employees().Single(e => e.EmployeeID == 11);
				Assert.Equal(("Ana", "12", true, "012345678901", "11122233344", "4455"), (ana.Name, ana.Password, ana.IsMaster, ana.Pis, ana.Cpf, ana.Credential));
				Assert.Equal(new[] { (2, 1, EmployeeListActionType.Include), (2, 2, EmployeeListActionType.Include) }, progress);

				// The ID-only form marks 11 for exclusion, leaving only 12 on the device after
				// ExcludeEmployeesList.
				watch.AddEmployee(11);
				watch.ExcludeEmployeesList();
				Assert.Equal(12, Assert.Single(Employees()).EmployeeID);
			}

			[Fact]
			public void ClearMasterListDemotesMasters()
			{
				watch.AddEmployee(11, "12345678901", "", "", "Ana", "", true);
				watch.IncludeEmployeesList();

				watch.ClearMasterList();

				Assert.False(Assert.Single(Employees()).IsMaster);
			}

			[Fact]
			public void Set1ToNAnd1To1() => MatchingModeIsSet();

			[Fact]
			public void FingerPrintsAreIncludedReadAndExcluded()
			{
				watch.IncludeFingerPrint(21, EFingerPrintType.RightIndicator, "tmplA");
				watch.IncludeFingerPrint(21, EFingerPrintType.LeftThumb, "tmplB");

				// The read lists LeftThumb before RightIndicator although it was included second,
				// so this assertion depends on the read's order rather than the inclusion order.
				Assert.Equal(new[] { (21, EFingerPrintType.LeftThumb, "tmplB"), (21, EFingerPrintType.RightIndicator, "tmplA") },
					watch.InquiryFingerPrint(21).Select(f => (f.EmployeeID, f.FingerPrintType, f.FingerPrint)));
				watch.ExcludeFingerPrint(21, EFingerPrintType.LeftThumb);
				Assert.Equal(EFingerPrintType.RightIndicator, Assert.Single(watch.InquiryFingerPrint(21)).FingerPrintType);
			}

			[Fact]
			public void ChangeEmployerIsReadBack()
			{
				watch.ChangeEmployer(EmployeerType.CNPJ, "12345678000190", "123456789012", "Acme", "Rua A, 1");

				var m = watch.InquiryEmployeer();
				// A dropped link is reconnected and the employer read again.
				watch.Protocol.Comm.Open();
				watch.Protocol.Comm.ZkemkeeperObject.Disconnect();
				// Calls the protocol directly, without the Watch's own wrapping, so the read
				// itself has to recover from the dropped link.
				var again = watch.Protocol.InquiryEmployeer();
				watch.Protocol.Comm.Close();

				Assert.Equal((EmployeerType.CNPJ, "12345678000190", "123456789012", "Acme", "Rua A, 1"), (m.EmployerType, m.CPF_CNPJ, m.CEI, m.Name, m.Address));
				Assert.Equal((EmployeerType.CNPJ, "Acme"), (again.EmployerType, again.Name));
			}

			[Fact]
			public void PrivateFunctionsRefuseWithoutTheKey()
			{
				device.SetSysOption(1, "~SerialNumber", "0123456789");
				Assert.Throws<InvalidOperationException>(() => watch.Activation());
				// Each refusal is an InvalidOperationException, and the serial number read
				// afterwards is unchanged, so the refused SendSerialNumber wrote nothing.
				Assert.Throws<InvalidOperationException>(() => watch.SendSerialNumber("OTHER"));
				Assert.Throws<InvalidOperationException>(() => watch.GetUnlockCode("1234"));
				Assert.Equal("0123456789", Option("~SerialNumber"));
			}

			[Fact]
			public void SdkLastErrorBecomesAnException()
			{
				// The SDK rejects a finger type cast from an integer, and the Watch turns its last
				// error into a plain Exception with a generic message.
				var e = Assert.Throws<Exception>(() => watch.IncludeFingerPrint(21, (EFingerPrintType)10, "tmplA"));
				Assert.Equal("An unexpected error occurred.", e.Message);
			}

			[Fact]
			public void AddEmployeeRefusesAnIdAddedTwice()
			{
				watch.AddEmployee(11);
				// The pending list already holds 11 from the ID-only form, so adding the same ID
				// with full data throws ArgumentException.
				Assert.Throws<ArgumentException>(() => watch.AddEmployee(11, "", "", "", "Ana", "", false));
			}

			[Fact]
			public void AddEmployeeRefusesTheFaceForm()
			{
				// The face overload, without PIS and CPF, is refused on a PrintPointLi watch.
				Assert.Throws<ArgumentException>(() => watch.AddEmployee(11, "", "Ana", "", false));
			}
		}

		public class Face : Model
		{
			public Face() : base(WatchProtocolType.Face) { }

			[Fact]
			public void SetDateTimeAndDst() => DateTimeAndDstAreStored();

			[Fact]
			public void GetFaceStatusReadsTheDevice()
			{
				CZKEM.AddPunch(Ip, "31", "", T);

				var s = watch.GetFaceStatus();

				Assert.Equal((100000, 1, 3000, 5000, 0), (s.RecordsCapacity, s.RecordsOccupation, s.FingerprintCapacity, s.UsersCapacity, s.UsersOccupation));
				// Both values come from the device clock, so the equality holds only when the two
				// reads fall in the same second.
				Assert.Equal(("Ver 6.60 (stand-in)", DeviceTime()), (s.FirmwareVersion, s.DeviceDateTime));
			}

			[Fact]
			public void LogRecordsAreReadAndDeleted()
			{
				CZKEM.AddPunch(Ip, "31", "", T);
				CZKEM.AddPunch(Ip, "32", "", T.AddMinutes(1));

				// Unlike PrintPointLi MRP records, Face log entries keep the seconds of T.
				Assert.Equal(new[] { ("31", T), ("32", T.AddMinutes(1)) }, watch.InquiryFaceLogRecords().Select(r => (r.EmployeeId, r.DateTimeMarkingPoint)));
				watch.DeleteFaceLogRecords();
				Assert.Empty(watch.InquiryFaceLogRecords());
				// A read that fails on a dropped link is an error, not an empty log.
				watch.Protocol.Comm.Open();
				watch.Protocol.Comm.ZkemkeeperObject.Disconnect();
				Assert.Throws<Exception>(() => watch.Protocol.InquiryFaceLogRecords());
				watch.Protocol.Comm.Close();
			}

			[Fact]
			public void EmployeesAreIncludedReadAndExcluded()
			{
				watch.AddEmployee(30, "", "Cleared", "", false);
				watch.ClearEmployeeList();
				// The face form carries a credential but no PIS or CPF.
				watch.AddEmployee(31, "4455", "Ana", "12", true);
				watch.AddEmployee(32, "", "Bia", "", false);
				watch.IncludeEmployeesList();

				var ana = watch.InquiryFaceEmployeeList().Single(e => e.EmployeeID == 31);
				Assert.Equal(("Ana", "12", true, "4455"), (ana.Name, ana.Password, ana.IsMaster, ana.Credential));
				Assert.Equal(new[] { (2, 1, EmployeeListActionType.Include), (2, 2, EmployeeListActionType.Include) }, progress);

				watch.AddEmployee(31);
				watch.ExcludeEmployeesList();
				Assert.Equal(32, Assert.Single(watch.InquiryFaceEmployeeList()).EmployeeID);
			}

			[Fact]
			public void ClearMasterListDemotesMasters()
			{
				watch.AddEmployee(31, "", "Ana", "", true);
				watch.IncludeEmployeesList();

				watch.ClearMasterList();

				Assert.False(Assert.Single(watch.InquiryFaceEmployeeList()).IsMaster);
			}

			[Fact]
			public void Set1ToNAnd1To1() => MatchingModeIsSet();

			[Fact]
			public void FingerPrintsAreIncludedReadAndExcluded()
			{
				watch.IncludeFingerPrint(31, EFingerPrintType.RightIndicator, "tmplA");
				watch.IncludeFingerPrint(31, EFingerPrintType.LeftThumb, "tmplB");

				Assert.Equal(new[] { (31, EFingerPrintType.LeftThumb, "tmplB"), (31, EFingerPrintType.RightIndicator, "tmplA") },
					watch.InquiryFaceFingerPrint(31).Select(f => (f.EmployeeID, f.FingerPrintType, f.FingerPrint)));
				watch.ExcludeFingerPrint(31, EFingerPrintType.LeftThumb);
				Assert.Equal(EFingerPrintType.RightIndicator, Assert.Single(watch.InquiryFaceFingerPrint(31)).FingerPrintType);
			}

			[Fact]
			public void FaceTemplatesAreIncludedReadAndExcluded()
			{
				watch.IncludeFaceTemplate(31, "faceA");
				Assert.Equal("faceA", watch.InquiryFaceTemplate(31));

				watch.ExcludeFaceTemplate(31);
				// After exclusion a successful read yields an empty string rather than an
				// exception.
				Assert.Equal("", watch.InquiryFaceTemplate(31));
				// A read that fails on a dropped link is an error, not a missing template.
				watch.Protocol.Comm.Open();
				watch.Protocol.Comm.ZkemkeeperObject.Disconnect();
				Assert.Throws<Exception>(() => watch.Protocol.InquiryFaceTemplate(31));
				watch.Protocol.Comm.Close();
			}

			[Fact]
			public void SdkFailureBecomesAnException()
			{
				// Employee 31 has no template in a fresh instance, so excluding one fails and
				// surfaces as the generic exception.
				var e = Assert.Throws<Exception>(() => watch.ExcludeFingerPrint(31, EFingerPrintType.LeftThumb));
				Assert.Equal("An unexpected error occurred.", e.Message);
			}
		}

		public class BioLite : Model
		{
			public BioLite() : base(WatchProtocolType.BioLite) { }

			int UsersOccupation() => watch.GetBioLiteStatus().UsersOccupation;

			[Fact]
			public void SetDateTimeAndDstIsStored()
			{
				// Only the stored time is checked; the DST part of the combined call is not read
				// back.
				watch.SetDateTimeAndDST(T, new DateTime(2025, 11, 3, 0, 5, 0), new DateTime(2026, 2, 15, 23, 0, 0));

				Assert.Equal(T, DeviceTime());
			}

			[Fact]
			public void GetBioLiteStatusReadsTheDevice()
			{
				CZKEM.AddPunch(Ip, "41", "", T);

				var s = watch.GetBioLiteStatus();

				Assert.Equal((100000, 1, 3000, 5000, 0), (s.RecordsCapacity, s.RecordsOccupation, s.FingerprintCapacity, s.UsersCapacity, s.UsersOccupation));
				Assert.Equal(("Ver 6.60 (stand-in)", DeviceTime()), (s.FirmwareVersion, s.DeviceDateTime));
			}

			[Fact]
			public void CollectAllReadsThePunches()
			{
				CZKEM.AddPunch(Ip, "41", "", T);

				var punch = (AbstractPunchMessage)Assert.Single(watch.CollectAll());

				// The card code "41" reads back as the numeric ID 41 and keeps the seconds of T.
				Assert.Equal((41UL, T), (punch.ID, punch.Date));
			}

			[Fact]
			public void SetCardListStoresUsersWithTemplates()
			{
				var card = new Card { Code = "51", Name = "Ana", PassWord = 12, MasterCard = TypeMasterCard.Master };
				card.Template.Add(new Template { DedoDigital = TypeDedoDigital.IndicadorDireito, Digital = "tmplA" });
				var cards = new CardCollection();
				cards.Add(card);

				watch.setCardList(cards);

				// ReadAllUserID loads the user set that SSR_GetAllUserInfo then returns one at a
				// time; with a single card the first call returns it.
				device.ReadAllUserID(1);
				device.SSR_GetAllUserInfo(1, out string id, out string name, out string password, out int privilege, out bool enabled);
				device.GetUserTmpExStr(1, "51", (int)TypeDedoDigital.IndicadorDireito, out _, out string template, out _);
				// The integer password 12 reads back as the string "12", and a Master card is
				// stored with privilege 2.
				Assert.Equal(("51", "Ana", "12", 2, true, "tmplA"), (id, name, password, privilege, enabled, template));
			}

			[Fact]
			public void GetCardReadsTheUsersBack()
			{
				var cards = new CardCollection();
				cards.Add(new Card { Code = "501", Name = "Hugo", MasterCard = TypeMasterCard.Master });
				cards.Add(new Card { Code = "502", Name = "Iris", MasterCard = TypeMasterCard.Funcionario });
				watch.setCardList(cards);

				watch.Protocol.Comm.Open();
				// Sorted by Code because the read order is not asserted; a Funcionario card reads
				// back with IsMaster false.
				var read = watch.Protocol.getCard().Cast<Card>().Select(c => (c.Code, c.Name, c.IsMaster)).OrderBy(c => c.Code);
				watch.Protocol.Comm.Close();

				Assert.Equal(new[] { ("501", "Hugo", true), ("502", "Iris", false) }, read);
			}

			[Fact]
			public void ActivationDisablesAndEnablesTheDevice()
			{
				// Contains no assertion; passes when disabling and then re-enabling the device
				// both return without throwing.
				watch.Activation(false, false);
				watch.Activation(true, false);
			}

			[Fact]
			public void ClearDataEmptiesTheLogAndClearProgrammingEverything()
			{
				var cards = new CardCollection();
				cards.Add(new Card { Code = "51", Name = "Ana" });
				watch.setCardList(cards);
				CZKEM.AddPunch(Ip, "51", "", T);

				watch.ClearData();
				Assert.Empty(watch.CollectAll());
				// ClearData empties the punch log but keeps the one stored user.
				Assert.Equal(1, UsersOccupation());

				watch.ClearProgramming(TypeClearProgramming.CardAndAlternativeCode);
				// ClearProgramming with CardAndAlternativeCode removes the stored user as well.
				Assert.Equal(0, UsersOccupation());
			}
		}
	}
}
