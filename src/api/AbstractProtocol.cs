/*
 * Base class that every watch protocol derives from. It holds the link, the watch address and the
 * model, and declares the whole command set as abstract members that any concrete subclass must
 * implement. Packet timestamps come from a static counter shared by all instances: setting
 * TimeStampStart on any instance restarts it, and GetTimeStamp advances it. List transmissions
 * report progress by calling the two RaiseEvent methods, which forward to the matching events. The
 * SendReceiveData overloads fill in default arguments and pass them on to the fullest overload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl;
using org.pelravio.brividex.watchComm.impl.biolite;
using org.pelravio.brividex.watchComm.impl.biopoint;
using org.pelravio.brividex.watchComm.impl.face;
using org.pelravio.brividex.watchComm.impl.modem;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.impl.printpointli;

namespace org.pelravio.brividex.watchComm.api
{
	/// <summary>
	/// A watch's protocol: the commands WatchComm calls, the link they go over, and the progress
	/// events of the list transmissions.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public abstract class AbstractProtocol
	{
		#region Attributes

		/// <summary>
		/// Firmware version given by the caller; one for the whole process.
		/// </summary>
		public static Version firmwareVersion;

		/// <summary>
		/// Timestamp of the last reply accepted.
		/// </summary>
		public static byte lastTimeStampRecive;

		/// <summary>
		/// Last timestamp given out, and the first one of the range the protocol uses.
		/// </summary>
		static byte timeStamp;
		/// <summary>
		/// Both counters are static, so calls from any protocol instance advance one shared
		/// sequence. Setting TimeStampStart through any instance moves the range for all of them.
		/// </summary>
		static byte timeStampStart;

		/// <summary>
		/// Reachable through the Comm property and replaceable at any time; nothing in this class
		/// opens or closes it.
		/// </summary>
		protected IComm comm;
		/// <summary>
		/// Stored as given; no member of this class checks its range.
		/// </summary>
		protected int watchAddress;
		/// <summary>
		/// Stored as given through Type; no member of this class branches on it.
		/// </summary>
		protected WatchProtocolType type;

		/// <summary>
		/// A C# event can only be invoked by its declaring class, so subclasses and outside code
		/// report credential progress through CredentialListTransmissionProgressRaiseEvent.
		/// Subscribers receive the total, the count forwarded so far and the list action type.
		/// </summary>
		public delegate void CredentialListTransmissionProgress(int credentialTotal, int credentialForwarded, CredentialListActionType listActionType);
		public event CredentialListTransmissionProgress credentialListTransmissionProgress;

		/// <summary>
		/// Same pattern as the credential event: invoked only through
		/// EmployeesListTransmissionProgressRaiseEvent, with the total, the count forwarded so far
		/// and the employee list action type.
		/// </summary>
		public delegate void EmployeesListTransmissionProgress(int employeesTotal, int employeeForwarded, EmployeeListActionType employeeListActionType);
		public event EmployeesListTransmissionProgress employeesListTransmissionProgress;

		#endregion

		#region Properties

		/// <summary>
		/// Plain accessor; assigning a new link does not close the one it replaces.
		/// </summary>
		public IComm Comm
		{
			get
			{
				return this.comm;
			}
			set
			{
				this.comm = value;
			}
		}

		public int WatchAddress
		{
			get
			{
				return this.watchAddress;
			}
			set
			{
				this.watchAddress = value;
			}
		}

		public WatchProtocolType Type
		{
			get
			{
				return this.type;
			}
			set
			{
				this.type = value;
			}
		}

		/// <summary>
		/// First timestamp of the protocol's range of 128 values; like the packets' start and stop
		/// ids, it is one for the whole process.
		/// </summary>
		public byte TimeStampStart
		{
			get
			{
				return AbstractProtocol.timeStampStart;
			}
			set
			{
				AbstractProtocol.timeStampStart = value;
				// This also restarts the counter at the start value. Because GetTimeStamp
				// increments before returning, the first call after this returns start+1, and the
				// start value itself comes back only after a wrap.
				AbstractProtocol.timeStamp = value;
			}
		}

		/// <summary>
		/// Per instance, unlike the timestamp counter; this class only stores the value.
		/// </summary>
		public MessageType LastSentMessage { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Next packet timestamp, counting from TimeStampStart and wrapping after 128 values.
		/// </summary>
		public static byte GetTimeStamp()
		{
			// The increment comes first. For example, after TimeStampStart = 0x10 the first call
			// yields 0x11.
			timeStamp++;
			// The upper bound is computed as an int. With start 0x10 the range is 0x10 to 0x8F:
			// from 0x8F the next increment gives 0x90, which is above the bound, so the counter
			// resets to 0x10. With start 0x80 the byte itself overflows from 0xFF to 0x00, which
			// is below the start, so the same test resets it. For a start above 0x80 only that
			// overflow triggers the reset; for example, 0xC0 cycles through 0xC0 to 0xFF.
			if (timeStamp < timeStampStart || timeStamp > timeStampStart + 0x7F)
			{
				// After a reset the start value is returned as it is, and the next call continues
				// from start+1.
				timeStamp = timeStampStart;
			}
			return timeStamp;
		}

		/// <summary>
		/// Forwards to the event only when at least one handler is subscribed; with none the call
		/// does nothing.
		/// </summary>
		public void CredentialListTransmissionProgressRaiseEvent(int credentialTotal, int credentialForwarded, CredentialListActionType listActionType)
		{
			if (credentialListTransmissionProgress != null)
			{
				credentialListTransmissionProgress(credentialTotal, credentialForwarded, listActionType);
			}
		}

		/// <summary>
		/// Same guard as the credential version: with no subscriber the call has no effect.
		/// </summary>
		public void EmployeesListTransmissionProgressRaiseEvent(int employeesTotal, int employeeForwarded, EmployeeListActionType employeeListActionType)
		{
			if (employeesListTransmissionProgress != null)
			{
				employeesListTransmissionProgress(employeesTotal, employeeForwarded, employeeListActionType);
			}
		}

		protected AbstractPacket SendReceiveData(AbstractPacket sendPacket, ArrayList recvType, bool receiptRequired, long maxSizePacket, byte checkMessageNumber)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Passes 0 as checkMessageNumber and everything else unchanged.
		/// </summary>
		protected AbstractPacket SendReceiveData(AbstractPacket sendPacket, ArrayList recvType, bool receiptRequired, long maxSizePacket)
		{
			return SendReceiveData(sendPacket, recvType, receiptRequired, maxSizePacket, 0);
		}

		/// <summary>
		/// Uses 8192 as maxSizePacket, then goes through the overload above, which adds 0 as
		/// checkMessageNumber.
		/// </summary>
		protected AbstractPacket SendReceiveData(AbstractPacket sendPacket, ArrayList recvType, bool receiptRequired)
		{
			return SendReceiveData(sendPacket, recvType, receiptRequired, 8192);
		}

		/// <summary>
		/// Every command of every model is declared on this one base, so a concrete protocol must
		/// override all of them, whether or not its model uses them.
		/// </summary>
		public abstract AbstractMemoryFormat GetMemoryFormat();
		public abstract void RestoreCollectBufferPoint();
		public abstract void GetOldStatus();
		public abstract void StartBackupCollect();
		public abstract void StartBackupCollect(DateTime startDate);
		public abstract GenericCardFormatMessage InquiryCardFormat();
		public abstract AbstractStatusMessage GetStatus();
		public abstract GetMACResponse GetMAC();
		public abstract ImmediateStatusResponse GetImmediateStatus();
		public abstract PrintPointStatusMessage GetPrintPointStatus();
		public abstract PrintPointLiStatus GetPrintPointLiStatus();
		public abstract BioLiteStatus GetBioLiteStatus();
		public abstract FaceStatus GetFaceStatus();
		/// <summary>
		/// All three dates are nullable, and callers such as the example pass null for both DST
		/// bounds. How null is treated is left to each subclass.
		/// </summary>
		public abstract void SetDateTimeAndDST(DateTime? date, DateTime? dstBegin, DateTime? dstEnd);
		public abstract void SetDST(DateTime dstBegin, DateTime dstEnd);
		public abstract void RemoveDST();
		public abstract void Set1ToN();
		public abstract void Set1To1();
		public abstract void SetDateTime(DateTime? date);
		public abstract void RepositioningMRPRecordsPointer();
		public abstract void REPPlacesInMaintenance();
		public abstract void CleanEssentialVariables();
		public abstract void RebuildEmployeesTable();
		public abstract void RepositioningMRPRecordsPointer(DateTime date);
		public abstract void RepositioningMRPRecordsPointer(string nsr);
		/// <summary>
		/// The three HandlesFingerPrint overloads differ by key and detail. The first takes pis
		/// with two template types and a sensor, the second takes pis with two hands, and the third
		/// takes a numeric employee id with a single template type.
		/// </summary>
		public abstract void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, string pis, string fingerPrint, EFingerPrintType fingerPrintTypeOne, EFingerPrintType fingerPrintTypeTwo, EfingerPrintSensor sensor);
		public abstract void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, string pis, string fingerPrint, EFingerPrintHand fingerPrintHandOne, EFingerPrintHand fingerPrintHandTwo);
		public abstract void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, int employeeID, EFingerPrintType fingerPrintType, string fingerPrint);
		public abstract void ProgramBiometricReaderUse(bool reader1, bool reader2);
		public abstract void ExcludeBioPointFingerPrint(string cardNumber);
		public abstract void ExcludeAllBlockedFingerPrints();
		public abstract void IncludeBioPointFingerPrint(string cardNumber, string fingerprint, EFingerPrintType fingerprintTypeOne, EFingerPrintType fingerprintTypeTwo);
		public abstract void HandlesCredential(CredentialListActionType actionTypeList, Int16 credentialSize, bool usesVersion, Queue<Credential> credentialQueue);
		public abstract void HandlesCostCenter(CredentialListActionType actionTypeList, int costCenterID, string costCenterDescription);
		public abstract void CancelEmployeeTransmission();
		public abstract void HandlesCardList(EmployeeListActionType employeeListActionType, bool usesPassword, Queue<PrintPointEmployee> cardQueue);
		public abstract void HandlesCardListWithCostCenter(EmployeeListActionType employeeListActionType, Queue<PrintPointEmployee> cardQueue);
		public abstract void HandlesCardList(EmployeeListActionType employeeListActionType, Queue<PrintPointLiEmployee> cardQueue);
		public abstract void HandlesCardList(EmployeeListActionType employeeListActionType, Queue<FaceEmployee> cardQueue);
		public abstract void CancelCredentialTransmission();
		public abstract void SendDisplayMessage(Int16 code, string message);
		public abstract void SendParcialSettings(List<ParcialConfiguration> parcialConfigurationList);
		public abstract void SendSettings(List<Configuration> configurationList);
		public abstract void SendMasterList(Queue<Master> masterQueue);
		public abstract void ChangeEmployer(EmployeerType employerType, string cpf_cnpj, string cei, string name, string address);
		public abstract void ActivateBootLoader();
		public abstract void FirstActivation(string serialNumber, string password);
		public abstract void Activation(string password);
		public abstract void Activation();
		public abstract void ExchangeSealREP(string password);
		public abstract void SendMacAddress( string macAddressPart1, string macAddressPart2, string macAddressPart3, string macAddressPart4, string macAddressPart5, string macAddressPart6);
		public abstract PrintPointFingerPrintMessage InquiryFingerPrint(InquiryFingerPrintType inquiryFingerPrintType);
		public abstract List<PrintPointLiFingerPrint> InquiryFingerPrint(int employeeID);
		public abstract PrintPointFingerPrintMessage InquiryIris(InquiryFingerPrintType inquiryFingerPrintType);
		public abstract BioPointFingerPrintMessage InquiryBioPointFingerPrint();
		public abstract List<FaceFingerPrint> InquiryFaceFingerPrint(int employeeID);
		public abstract PrintPointEvent InquiryPrintPointEvent();
		public abstract PrintPointEvent ConfirmReceiptPrintPointEvent();
		public abstract PrintPointMRPEventLog InquiryPrintPointMRPEventLog();
		public abstract PrintPointFingerPrintMessage ConfirmationReceiptFingerPrint();
		public abstract BioPointFingerPrintMessage ConfirmationReceiptFingerPrint(short totalPackets, short packetNumber, short packetsCounter);
		public abstract List<MRPRecord> ConfirmationReceiptMRPRecords();
		public abstract List<PrintPointEmployee> ConfirmationReceiptEmployeeList();
		public abstract PrintPointEmployerMessage InquiryEmployeer();
		public abstract RandomNumberResponse InquiryRandomNumber();
		public abstract List<PrintPointEmployee> InquiryEmployeeList();
		public abstract List<FaceEmployee> InquiryFaceEmployeeList();
		public abstract PrintPointInquirySerialNumberOfREPAndMemoryResponse InquirySerialNumberOfREPAndMemory();
		public abstract string InquirySerialNumber();
		/// <summary>
		/// The InquiryMRPRecords overloads differ by starting point: none, a date or an NSR string.
		/// The last of them returns an array and takes a ref bool instead of the four filter flags.
		/// </summary>
		public abstract List<MRPRecord> InquiryMRPRecords(bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification);
		public abstract List<MRPRecord> InquiryMRPRecords(DateTime startDate, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification);
		public abstract List<MRPRecord> InquiryMRPRecords(string startNSR, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification);
		public abstract MRPRecord_RegistrationMarkingPoint[] InquiryMRPRecords(string startNSR, ref bool errorOccurredInProcess);
		public abstract FaceLogRecord[] InquiryFaceLogRecords();
		public abstract void DeleteFaceLogRecords();
		public abstract string InquiryFaceTemplate(int employeeID);
		public abstract void IncludeFaceTemplate(int employeeID, string faceTemplate);
		public abstract void ExcludeFaceTemplate(int employeeID);
		public abstract void EmployeesTotalProgrammingBegin();
		public abstract void EmployeesTotalProgrammingEnd();
		public abstract void CleanCredentialsList();
		public abstract void CleanDisplayMessage();
		public abstract void CleanCostCenterList();
		public abstract void CleanMasterList();
		public abstract void EnableLogDeniedAccess(bool enable);
		public abstract void ExcludeFingerPrintList();
		public abstract void ExcludeFingerPrintWithoutEmployee();
		public abstract void ProgramLotterySampleRate(byte rate, byte inout);
		public abstract ArrayList CollectAll();
		public abstract AbstractMessage GetCurrentPunch();
		public abstract void SaveBufferPoint();
		public abstract AbstractMessage CollectWithoutRemoving();
		public abstract void ProgrammPrinterTicket(string cardCode, string name, string id);
		public abstract AbstractMessage RemoveCurrentPunch();
		public abstract void ProgramTriggerType(byte type, uint time);
		public abstract HardwareTestCollectionResponse HardwareTestCollection(Int16 sequenceNumber);
		public abstract void ConfigureCard(string format);
		public abstract void ConfigureCard(uint idLength, bool hasChecking);
		public abstract void ConfigureCard(uint idLenghtMinimum, uint idLenghtMaximum, bool hasChecking, bool way);
		public abstract void Activation(bool active, bool controlled);
		public abstract void ConfigureMessage(TypeMessageConfigurantion TypeMessageSystem, byte MessageCode, string Description);
		public abstract void ConfigureMessage(TypeMessageConfigurantion TypeMessageSystem, byte MessageCode, string Description, TypeActionFunction typeFunction);
		public abstract void Master(long Id, int PassWord, bool PenDriveProgramming, bool DateTimeUpdated, bool ProgrammingTechnical);
		public abstract void CardEncryption(EGenericEncryptionType encryptionType, long vector1, long vector2, int verify1, int verify2);
		public abstract void ClearProgramming(TypeClearProgramming ClearProgramming);
		public abstract void setHoliday(byte day, byte month);
		public abstract void setCardList(Card myCard);
		public abstract void sendEmptyMessage();
		public abstract void SendSerialNumber(long plateSerialNumber, long mrpSerialNumber, long mrpSealNumber);
		public abstract void SendSerialNumber(string serialNumber);
		public abstract void RemoveItemCardList(long Code);
		public abstract void UpdateShiftTable(ShiftTableCollection shiftTableCollection);
		public abstract void UpdateFirmware(string filePath);
		public abstract void AlarmRing(AlarmRingsCollection AlarmRing);
		public abstract void setMemoryFormat(MemoryFormat MemoryFormat);
		public abstract void setAlternativeCode(int AlternativeCode, long Code);
		public abstract void removeAlternativeCode(int AlternativeCode);
		public abstract void setJourneyWorking(JourneyWorking journeyWorking);
		public abstract void ClearData();
		public abstract string GetUnlockCode(string lockCode);
		public abstract CardCollection getCard();
		public abstract ModemSoftwareIdentificationMessage GetModemStatus();
		public abstract void TerminateModemConnection();
		/// <summary>
		/// Because this abstract member is internal, code outside this assembly cannot override it,
		/// so no type outside the assembly can derive from this public class.
		/// </summary>
		internal abstract byte[] FindSpecificMessage(ArrayList list, MessageType type);

		#endregion
	}
}
