/*
 * Turns a status payload received as a flat byte array into a snapshot of a device's settings,
 * counters and identifiers. The internal constructor walks the array record by record. Each record
 * has a two-byte type code and a one-byte size, both passed through Util.BCDtoInt64, then a
 * payload whose layout is fixed for each code. A switch on the code, matched against the private
 * StatusFieldType numbers, decodes the payload into one backing field, and codes it doesn't know
 * are skipped by their declared size. Fields whose record never arrives keep their type's default;
 * the properties expose the parsed values and ToString renders most of them as a multi-line
 * report.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
	/// <summary>
	/// These set a fixed GUID and an AutoDual class interface for COM interop. COM clients bind to
	/// a dual interface generated from the public members, so adding, removing or reordering public
	/// properties changes what those clients see.
	/// </summary>
	[Guid("016E643A-D99A-4864-80A2-BB07EE8EDD5F")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class PrintPointStatusMessage : AbstractMessage
	{
		#region Enum of Fields

		/// <summary>
		/// These are record type codes as they come out of the header decode. The constructor's
		/// switch compares the decoded header value with these numbers, so each value must equal
		/// the code the device sends. Members are not in numeric order; related codes share numeric
		/// bands such as 2xxx for reader settings, 5xxx for capacity and 6xxx for identifiers.
		/// </summary>
		private enum StatusFieldType
		{
			DST = 1000,
			Enabled2Of5Intercalary = 2000,
			Enabled2of5Brivevan = 2020,
			Enabled3Of9 = 2030,
			EnabledMagneticBRIVEVAN = 2040,
			EnabledABA = 2050,
			EnabledWiegand26Bits = 2060,
			EnabledWiegand34Bits = 2190,
			EnableEan13 = 2100,
			EnabledWiegand35Bits = 2080,
			EnabledSpecialWiegand32Bits = 2063,
			EnabledWiegandParityRead = 2062,
			SmartCardUseType = 2070,
			Wiegand37BitsUseType = 2090,
			SmartCardSector = 2170,
			SmartCardBlock = 2171,
			SmartCardOffSet = 2172,
			SmartCardDigitsNumber = 2174,
			Format2Of5Intercalary = 2001,
			Format2of5Brivevan = 2021,
			Format3Of9 = 2031,
			FormatMagneticBRIVEVAN = 2041,
			FormatABA = 2051,
			FormatWiegand26Bits = 2061,
			FormatWiegand34Bits = 2191,
			FormatEan13 = 2101,
			FormatWiegand35Bits = 2081,
			FormatWiegand37Bits = 2091,
			FormatSmartCard = 2071,
			EncryptionType = 2002,

			SpecialFormatMagneticBRIVEVAN1 = 2043,
			SpecialFormatABA1 = 2053,

			PersonalizationType = 2004,

			CardEnabled = 3000,
			CardAccessType = 3010,
			CardAuthenticationType = 3020,
			ShowCredentialInDisplay = 3030,

			KeyBoardEnabled = 3100,
			keyBoardAccessType = 3110,
			keyBoardAuthenticationType = 3120,

			IdentificationEnabled = 3200,
			IdentificationAuthenticationTypeIdentification = 3220,

			Authentication = 4000,
			EmployeesCapacity = 5000,
			EmployeesOccupation = 5010,
			CredentialsCapacity = 5020,
			CredentialsOccupation = 5030,
			FingerPrintCapacity = 5040,
			FingerPrintOccupation = 5050,
			BiometricModuleCapacity = 5041,
			MRPOccupationInClustersPercentage = 5060,
			FinallyNSR = 5070,
			TotalRecordsPoint = 5071,
			RecordsPointToCollect = 5072,
			MasterCapacity = 5080,
			MasterOccupation = 5090,
			SerialNumber = 6000,
			SerialNumberPlate = 6010,
			MRPSerialNumber = 6011,
			MRPSealNumber = 6012,
			FirmwareVersion = 6020,
			MACAddress = 6030,
			MRPFirmwareVersion = 6040,

			PrinterAdvanceSize = 7000,
			PrinterCutType = 7010,

			SecurityLevelSagem = 4001,
			SecurityLevelSuprema = 4002,

			EnergyPrinter = 7020,
			LenghtBobbin = 7030,
			LevelBattery = 8009,
			TimeUtilyBattery = 8010,

			/// <summary>
			/// This shares the 1xxx band with DST, but its payload adds hour, minute and second to
			/// the date.
			/// </summary>
			DataAndTime = 1001,

			BobbinState = 8000,
			HasNewFingerprints = 8001,
			HasMarkingPoints = 8002,
			
			MRPState=8004,
			REPState = 8005,
			AFDGeneration = 8006,
			RIMGeneration = 8007,
			AlimentationType = 8008,
		}
		#endregion

		#region Vars
		/// <summary>
		/// These hold DateTime.MinValue until a DST record arrives. They hold 2000-01-01 when a
		/// received date is not a valid calendar date.
		/// </summary>
		private DateTime _dstStart;
		private DateTime _dstEnd;

		/// <summary>
		/// Each reader enable flag is true only when its one-byte payload decodes to exactly 1.
		/// </summary>
		private bool _enabled_2Of5Intercalary;
		private bool _enabled_2of5Brivevan;
		private bool _enabled_3Of9;
		private bool _enabled_MagneticBRIVEVAN;
		private bool _enabled_ABA;
		private bool _enabled_Wiegand26Bits;
		private bool _enabled_Wiegand34Bits;
		private bool _enabled_Ean13;
		private bool _enabled_Wiegand35Bits;
		private bool _enabled_SpecialWiegand32Bits;
		private bool _enabledWiegandParityRead;
		/// <summary>
		/// The enum fields here and below are filled by plain casts of the decoded number, so a
		/// code with no matching enum member is kept as its raw number.
		/// </summary>
		private EPrintPointSmartCardUseType _smartCardUseType;
		private EPrintPointWiegand37BitsUseType _wiegand37BitsUseType;

		/// <summary>
		/// Each smart-card parameter is read from a single byte and widened to short.
		/// </summary>
		private short _smartCardSector;
		private short _smartCardBlock;
		private short _smartCardOffSet;
		private short _smartCardDigitsNumber;

		/// <summary>
		/// Each format string is built from exactly 20 payload bytes and stays null until its
		/// record arrives.
		/// </summary>
		private string _format_2Of5Intercalary;
		private string _format_2of5Brivevan;
		private string _format_3Of9;
		private string _format_MagneticBRIVEVAN;
		private string _format_ABA;
		private string _format_Wiegand26Bits;
		private string _format_Wiegand34Bits;
		private string _format_Ean13;

		private string _format_Wiegand35Bits;
		private string _format_Wiegand37Bits;
		private string _format_SmartCard;

		private EPrintPointEncryptionType _encryptionType;

		/// <summary>
		/// The vectors and checkers arrive inside the EncryptionType record, not as records of
		/// their own. They are stored as the decimal text of their decoded numbers.
		/// </summary>
		private string _vector1;
		private string _vector2;
		private string _checker1;
		private string _checker2;
		private bool _specialFormatMagneticBrivevan1;
		private bool _specialFormatABA1;

		/// <summary>
		/// All three personalization values come from one four-byte record: a type byte, a
		/// digit-count byte, then a two-byte code.
		/// </summary>
		private EPrintPointPersonalizationType _personalizationType;
		private int _personalizationDigitsNumber;
		private int _personalizationCode;

		#region Authentication
		/// <summary>
		/// Card, keyboard and identification settings each come from their own one-byte record.
		/// </summary>
		private bool _card_Enabled;
		private EPrintPointAccessType _card_AccessType;
		private EPrintPointAuthenticationType _card_AuthenticationType;
		private short _showCredentialDigitsInDisplay;

		private bool _keyBoard_Enabled;
		private EPrintPointAccessType _keyBoard_AccessType;
		private EPrintPointAuthenticationType _keyBoard_AuthenticationType;

		private bool _identification_Enabled;
		private EPrintPointAuthenticationTypeIdentification _identification_AuthenticationTypeIdentification;
		private EPrintPointBiometricAuthenticationType _authentication;
		#endregion

		#region Capacity & Occupation
		/// <summary>
		/// These counters come from three-byte records stored as int. _finallyNSR and the two
		/// records-point counts come from five-byte records instead; _finallyNSR is kept as decimal
		/// text and the other two stay numeric.
		/// </summary>
		private int _employeesCapacity;
		private int _employeesOccupation;
		private int _credentialsCapacity;
		private int _credentialsOccupation;
		private int _fingerPrintCapacity;
		private int _fingerPrintOccupation;
		private int _biometricModuleCapacity;
		private int _mrpOccupationInClustersPercentage;
		private string _finallyNSR;
		private long _totalRecordsPoint;
		private long _recordsPointToCollect;
		private int _masterCapacity;
		private int _masterOccupation;
		#endregion

		/// <summary>
		/// Identifiers are kept as text. Most are decimal renderings of decoded numbers; the two
		/// firmware versions are padded to eight digits, and _macAddress is built from raw bytes in
		/// hex.
		/// </summary>
		private string _serialNumber;
		private string _serialNumberPlate;
		private string _mrpSerialNumber;
		private string _mrpSealNumber;
		private string _firmwareVersion;
		private string _macAddress;
		private string _mrpFirmwareVersion;

		private EPrintPointAdvanceSizeType _printerAdvanceSize;

		private EPrintPointCutType _printerCutType;

		/// <summary>
		/// Both security levels go through byte.Parse, so a decoded value above 255 throws
		/// OverflowException during construction.
		/// </summary>
		private byte _securityLevelSuprema;
		private byte _securityLevelSagem;

		private EPrintPointEnergyPrinter _energyPrinter;
		/// <summary>
		/// _lenghtBobbin is a cast of the decoded value, so only its low eight bits survive.
		/// _levelBattery below is the raw payload byte with no decoding.
		/// </summary>
		private byte _lenghtBobbin;

		/// <summary>
		/// This stays DateTime.MinValue without a DataAndTime record. It becomes 2000-01-01 at
		/// midnight when the received parts don't form a valid date and time.
		/// </summary>
		private DateTime _dataAndTime;

		private BobbinStateType _bobbinState;
		private bool _hasNewFingerprints;

		private bool _hasMarkingPoints;

		/// <summary>
		/// _mrpState is the only enum field checked against its defined members; the other state
		/// fields keep whatever number arrives.
		/// </summary>
		private MRPStateType _mrpState;
		private REPStateType _repState;
		private AFDGenerationType _afdGeneration;
		private RIMGenerationType _rimGeneration;
		private AlimentationType _alimentationType;
		private byte _levelBattery;
		private int _timeUtilyBattery;
		/// <summary>
		/// The constructor never assigns _batteryLevel, so it holds a value only after a caller
		/// uses the BatteryLevel setter.
		/// </summary>
		private	BatteryLevel _batteryLevel;


		#endregion

		#region Properties
		#region Status General
		/// <summary>
		/// Properties are read-only views of the parsed fields unless they declare a setter.
		/// </summary>
		public DateTime DSTStart { get { return _dstStart; } }
		public DateTime DSTEnd { get { return _dstEnd; } }

		/// <summary>
		/// Each Enabled_* flag also reads false when its record never arrived, so "disabled" and
		/// "not reported" look the same.
		/// </summary>
		public bool Enabled_2Of5Intercalary { get { return _enabled_2Of5Intercalary; } }
		public bool Enabled_2of5Brivevan { get { return _enabled_2of5Brivevan; } }
		public bool Enabled_3Of9 { get { return _enabled_3Of9; } }
		public bool Enabled_MagneticBRIVEVAN { get { return _enabled_MagneticBRIVEVAN; } }
		public bool Enabled_ABA { get { return _enabled_ABA; } }
		public bool Enabled_Wiegand26Bits { get { return _enabled_Wiegand26Bits; } }
		public bool Enabled_Wiegand34Bits { get { return _enabled_Wiegand34Bits; } }
		public bool Enabled_Ean13 { get { return _enabled_Ean13; } }
		public bool Enabled_Wiegand35Bits { get { return _enabled_Wiegand35Bits; } }
		public bool Enabled_SpecialWiegand32Bits { get { return _enabled_SpecialWiegand32Bits; } }
		public bool EnabledWiegandParityRead { get { return _enabledWiegandParityRead; } }
		public EPrintPointSmartCardUseType SmartCardUseType { get { return _smartCardUseType; } }
		public EPrintPointWiegand37BitsUseType Wiegand37BitsUseType { get { return _wiegand37BitsUseType; } }

		public short SmartCardSector { get { return _smartCardSector; } }
		public short SmartCardBlock { get { return _smartCardBlock; } }
		public short SmartCardOffSet { get { return _smartCardOffSet; } }
		public short SmartCardDigitsNumber { get { return _smartCardDigitsNumber; } }

		/// <summary>
		/// Each Format_* property returns null when no record of that type was parsed.
		/// </summary>
		public string Format_2Of5Intercalary { get { return _format_2Of5Intercalary; } }
		public string Format_2of5Brivevan { get { return _format_2of5Brivevan; } }
		public string Format_3Of9 { get { return _format_3Of9; } }
		public string Format_MagneticBRIVEVAN { get { return _format_MagneticBRIVEVAN; } }
		public string Format_ABA { get { return _format_ABA; } }
		public string Format_Wiegand26Bits { get { return _format_Wiegand26Bits; } }
		public string Format_Wiegand34Bits { get { return _format_Wiegand34Bits; } }
		public string Format_Ean13 { get { return _format_Ean13; } }
		public string Format_Wiegand35Bits { get { return _format_Wiegand35Bits; } }
		public string Format_Wiegand37Bits { get { return _format_Wiegand37Bits; } }
		public string Format_SmartCard { get { return _format_SmartCard; } }

		public EPrintPointEncryptionType EncryptionType { get { return _encryptionType; } }

		/// <summary>
		/// These return null unless an EncryptionType record was parsed.
		/// </summary>
		public string Vector1 { get { return _vector1; } }
		public string Vector2 { get { return _vector2; } }
		public string Checker1 { get { return _checker1; } }
		public string Checker2 { get { return _checker2; } }
		public bool SpecialFormatMagneticBrivevan1 { get { return _specialFormatMagneticBrivevan1; } }
		public bool SpecialFormatABA1 { get { return _specialFormatABA1; } }

		/// <summary>
		/// The personalization properties have setters, so after construction they may hold
		/// caller-supplied values rather than what the device sent.
		/// </summary>
		public EPrintPointPersonalizationType PersonalizationType
		{
			get { return _personalizationType; }
			set { _personalizationType = value; }
		}
		public int PersonalizationDigitsNumber
		{
			get { return _personalizationDigitsNumber; }
			set { _personalizationDigitsNumber = value; }
		}
		public int PersonalizationCode
		{
			get { return _personalizationCode; }
			set { _personalizationCode = value; }
		}
		#endregion

		#region Authentication
		public bool Card_Enabled { get { return _card_Enabled; } }
		public EPrintPointAccessType Card_AccessType { get { return _card_AccessType; } }
		public EPrintPointAuthenticationType Card_AuthenticationType { get { return _card_AuthenticationType; } }
		public short ShowCredentialDigitsInDisplay { get { return _showCredentialDigitsInDisplay; } }

		public bool KeyBoard_Enabled { get { return _keyBoard_Enabled; } }
		public EPrintPointAccessType KeyBoard_AccessType { get { return _keyBoard_AccessType; } }
		public EPrintPointAuthenticationType KeyBoard_AuthenticationType { get { return _keyBoard_AuthenticationType; } }

		public bool Identification_Enabled { get { return _identification_Enabled; } }
		public EPrintPointAuthenticationTypeIdentification Identification_AuthenticationTypeIdentification { get { return _identification_AuthenticationTypeIdentification; } }
		public EPrintPointBiometricAuthenticationType Authentication { get { return _authentication; } }
		#endregion

		#region Capacity & Occupation
		/// <summary>
		/// A count reads 0 when its record is absent, which cannot be told apart from a reported
		/// zero.
		/// </summary>
		public int EmployeesCapacity { get { return _employeesCapacity; } }
		public int EmployeesOccupation { get { return _employeesOccupation; } }
		public int CredentialsCapacity { get { return _credentialsCapacity; } }
		public int CredentialsOccupation { get { return _credentialsOccupation; } }
		public int FingerPrintCapacity { get { return _fingerPrintCapacity; } }
		public int FingerPrintOccupation { get { return _fingerPrintOccupation; } }
		public int BiometricModuleCapacity { get { return _biometricModuleCapacity; } }
		public int MRPOccupationInClustersPercentage { get { return _mrpOccupationInClustersPercentage; } }
		public string FinallyNSR { get { return _finallyNSR; } }
		/// <summary>
		/// The records-point counts can likewise be overwritten by callers after parsing.
		/// </summary>
		public long TotalRecordsPoint
		{
			get { return _totalRecordsPoint; }
			set { _totalRecordsPoint = value; }
		}
		public long RecordsPointToCollect
		{
			get { return _recordsPointToCollect; }
			set { _recordsPointToCollect = value; }
		}
		public int MasterCapacity { get { return _masterCapacity; } }
		public int MasterOccupation { get { return _masterOccupation; } }
		#endregion

		public string SerialNumber { get { return _serialNumber; } }
		public string SerialNumberPlate { get { return _serialNumberPlate; } }
		public string MRPSerialNumber { get { return _mrpSerialNumber; } }
		public string MRPSealNumber { get { return _mrpSealNumber; } }
		public string FirmwareVersion { get { return _firmwareVersion; } }
		public string MACAddress { get { return _macAddress; } }
		public string MRPFirmwareVersion { get { return _mrpFirmwareVersion; } }

		public EPrintPointAdvanceSizeType PrinterAdvanceSize { get { return _printerAdvanceSize; } }

		public byte SecurityLevelSuprema { get { return _securityLevelSuprema; } }
		public byte SecurityLevelSagem { get { return _securityLevelSagem; } }

		public EPrintPointEnergyPrinter EnergyPrinter { get { return _energyPrinter; } }
		public byte LenghtBobbin { get { return _lenghtBobbin; } }
		public byte LevelBattery { get { return _levelBattery; } }
		public int TimeUtilyBattery { get { return _timeUtilyBattery; } }
		public EPrintPointCutType PrinterCutType { get { return _printerCutType; } }

		/// <summary>
		/// This is DateTime.MinValue when the payload had no DataAndTime record.
		/// </summary>
		public DateTime DataAndTime { get { return _dataAndTime; } }

		public BobbinStateType BobbinState { get { return _bobbinState; } }
		public bool HasNewFingerprints { get { return _hasNewFingerprints; } }

		public bool HasMarkingPoints { get { return _hasMarkingPoints; } }

		public MRPStateType MRPState { get { return _mrpState; } }
		public REPStateType REPState { get { return _repState; } }
		public AFDGenerationType AFDGeneration { get { return _afdGeneration; } }
		/// <summary>
		/// RIMGeneration and AlimentationType are parsed but can be overwritten. BatteryLevel gets
		/// a value only through its own setter.
		/// </summary>
		public RIMGenerationType RIMGeneration { get { return _rimGeneration; } set { this._rimGeneration = value; } }
		public AlimentationType AlimentationType { get { return _alimentationType; } set { this._alimentationType = value; } }
		public BatteryLevel BatteryLevel { get { return _batteryLevel; } set { this._batteryLevel = value; } }
		#endregion

		#region Constructor
		/// <summary>
		/// Parses data as a sequence of records and fills the backing fields; data must not be
		/// null, and an empty array leaves every field at its default. A record's declared size
		/// matters only for unknown types, because each known case moves the counter by exactly the
		/// bytes it reads. If the last record is shorter than its case expects, reading past the
		/// end of data throws IndexOutOfRangeException and no object is built.
		/// </summary>
		internal PrintPointStatusMessage(Byte[] data)
		{
			// lastIndexData marks where a fixed 20-byte format string ends. bytes and bytesM are
			// scratch buffers that most cases reallocate at the size they need.
			int lastIndexData;
			Byte[] bytes = new Byte[2];
			Byte[] bytesM;
			int sizeField;
			int counter = 0;

			string type;

			byte[] field = new byte[2];
			// The loop increment adds sizeField after every record. Known cases subtract sizeField
			// first, so the two cancel and the next record starts right after the bytes the case
			// read. For example, with the header at 0–2 and a one-byte flag at 3, the case leaves
			// counter at 4 and subtracts size 1 to get 3, and the increment brings it back to 4.
			for (; counter < data.Length; counter += sizeField)
			{
				// The header is consumed here, so counter already points at the payload when the
				// switch runs.
				field[0] = data[counter++];
				field[1] = data[counter++];

				Array.Reverse(field); // Little Indian
				type = (Util.BCDtoInt64(field)).ToString();
				// The size comes from a single byte through Util.BCDtoInt64.
				byte[] bSize = new byte[1];
				bSize[0] = data[counter++];
				sizeField = int.Parse((Util.BCDtoInt64(bSize)).ToString());

				// The round trip through the type string and int.Parse gives the decoded code as
				// an int for the switch.
				switch (int.Parse(type))
				{
					// The DST payload is six bytes: day, month and a two-byte year for the start
					// date, then the same three parts for the end date.
					case (int)StatusFieldType.DST:
						bytes = new byte[2];
						//Initial Date
						byte[] bDayInit = new byte[1];
						bDayInit[0] = data[counter++];
						int iDayInit = int.Parse((Util.BCDtoInt64(bDayInit)).ToString());

						byte[] bMonthInit = new byte[1];
						bMonthInit[0] = data[counter++];
						int iMonthInit = int.Parse((Util.BCDtoInt64(bMonthInit)).ToString());

						// The year bytes are swapped, like the header's type bytes, before
						// decoding.
						bytes[0] = data[counter++];
						bytes[1] = data[counter++];
						Array.Reverse(bytes);
						int iYearInit = int.Parse((Util.BCDtoInt64(bytes)).ToString());

						// An impossible date, such as month 0 or day 31 in a 30-day month, makes
						// the DateTime constructor throw. The catch substitutes 2000-01-01 instead
						// of failing the whole message.
						try { _dstStart = new DateTime(iYearInit, iMonthInit, iDayInit); }
						catch
						{ _dstStart = new DateTime(2000, 1, 1); }

						//End Date
						byte[] bDayEnd = new byte[1];
						bDayEnd[0] = data[counter++];
						int iDayEnd = int.Parse((Util.BCDtoInt64(bDayEnd)).ToString());

						byte[] bMonthEnd = new byte[1];
						bMonthEnd[0] = data[counter++];
						int iMonthEnd = int.Parse((Util.BCDtoInt64(bMonthEnd)).ToString());

						bytes[0] = data[counter++];
						bytes[1] = data[counter++];
						Array.Reverse(bytes);
						int iYearEnd = int.Parse((Util.BCDtoInt64(bytes)).ToString());

						try { _dstEnd = new DateTime(iYearEnd, iMonthEnd, iDayEnd); }
						catch
						{ _dstEnd = new DateTime(2000, 1, 1); }

						// This undoes the size the for-loop adds next, so this record advances
						// counter by exactly the six bytes read.
						counter -= sizeField;

						break;

					// The payload is seven bytes: day, month, two-byte year, hour, minute, second.
					case (int)StatusFieldType.DataAndTime:
						bytes = new byte[2];
						//Inicia a Hora
						byte[] bDay = new byte[1];
						bDay[0] = data[counter++];
						int iDay = int.Parse((Util.BCDtoInt64(bDay)).ToString());

						byte[] bMonth = new byte[1];
						bMonth[0] = data[counter++];
						int iMonth = int.Parse((Util.BCDtoInt64(bMonth)).ToString());

						bytes[0] = data[counter++];
						bytes[1] = data[counter++];
						Array.Reverse(bytes);
						int iYear = int.Parse((Util.BCDtoInt64(bytes)).ToString());

						byte[] bHour = new byte[1];
						bHour[0] = data[counter++];
						int iHour = int.Parse((Util.BCDtoInt64(bHour)).ToString());

						byte[] bMinute = new byte[1];
						bMinute[0] = data[counter++];
						int iMinute = int.Parse((Util.BCDtoInt64(bMinute)).ToString());

						byte[] bSecond = new byte[1];
						bSecond[0] = data[counter++];
						int iSecond = int.Parse((Util.BCDtoInt64(bSecond)).ToString());

						// Any out-of-range part falls back to 2000-01-01 at 00:00:00.
						try { _dataAndTime = new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond); }
						catch
						{ _dataAndTime = new DateTime(2000, 1, 1); }

						counter -= sizeField;

						break;

					// This is a one-byte flag: a decoded 1 gives true, and 0 or any other value
					// gives false. The enable cases that follow use the same pattern.
					case (int)StatusFieldType.Enabled2Of5Intercalary:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_enabled_2Of5Intercalary = (Util.BCDtoInt64(bytes) == 1) ? true : false;
						counter -= sizeField;
						break;

					case (int)StatusFieldType.Enabled2of5Brivevan:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_enabled_2of5Brivevan = (Util.BCDtoInt64(bytes) == 1) ? true : false;
						counter -= sizeField;
						break;

					case (int)StatusFieldType.Enabled3Of9:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_enabled_3Of9 = (Util.BCDtoInt64(bytes) == 1) ? true : false;
						counter -= sizeField;
						break;

					case (int)StatusFieldType.EnabledMagneticBRIVEVAN:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_enabled_MagneticBRIVEVAN = (Util.BCDtoInt64(bytes) == 1) ? true : false;
						counter -= sizeField;
						break;

					case (int)StatusFieldType.EnabledABA:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_enabled_ABA = (Util.BCDtoInt64(bytes) == 1) ? true : false;
						counter -= sizeField;
						break;

					case (int)StatusFieldType.EnabledWiegand26Bits:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_enabled_Wiegand26Bits = (Util.BCDtoInt64(bytes) == 1) ? true : false;
						counter -= sizeField;
						break;

					case (int)StatusFieldType.EnabledWiegand34Bits:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_enabled_Wiegand34Bits = (Util.BCDtoInt64(bytes) == 1) ? true : false;
						counter -= sizeField;
						break;

					case (int)StatusFieldType.EnableEan13:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_enabled_Ean13 = (Util.BCDtoInt64(bytes) == 1) ? true : false;
						counter -= sizeField;
						break;

					case (int)StatusFieldType.EnabledWiegand35Bits:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_enabled_Wiegand35Bits = (Util.BCDtoInt64(bytes) == 1) ? true : false;
						counter -= sizeField;
						break;

					case (int)StatusFieldType.EnabledSpecialWiegand32Bits:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_enabled_SpecialWiegand32Bits = (Util.BCDtoInt64(bytes) == 1) ? true : false;
						counter -= sizeField;
						break;

					case (int)StatusFieldType.EnabledWiegandParityRead:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_enabledWiegandParityRead = (Util.BCDtoInt64(bytes) == 1) ? true : false;
						counter -= sizeField;
						break;

					// Enum codes are cast without a range check, unlike MRPState further down.
					case (int)StatusFieldType.SmartCardUseType:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_smartCardUseType = (EPrintPointSmartCardUseType)Util.BCDtoInt64(bytes);
						counter -= sizeField;
						break;

					case (int)StatusFieldType.Wiegand37BitsUseType:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_wiegand37BitsUseType = (EPrintPointWiegand37BitsUseType)Util.BCDtoInt64(bytes);
						counter -= sizeField;
						break;

					// Sector, block, offset and digit count are one byte each, widened to short.
					case (int)StatusFieldType.SmartCardSector:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_smartCardSector = (short)Util.BCDtoInt64(bytes);
						counter -= sizeField;
						break;

					case (int)StatusFieldType.SmartCardBlock:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_smartCardBlock = (short)Util.BCDtoInt64(bytes);
						counter -= sizeField;
						break;

					case (int)StatusFieldType.SmartCardOffSet:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_smartCardOffSet = (short)Util.BCDtoInt64(bytes);
						counter -= sizeField;
						break;

					case (int)StatusFieldType.SmartCardDigitsNumber:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_smartCardDigitsNumber = (short)Util.BCDtoInt64(bytes);
						counter -= sizeField;
						break;

					// A format string takes exactly 20 bytes, whatever size the header declares.
					// Each byte is decoded alone with Encoding.Default and appended. The field
					// starts null, so the first append gives a plain string, but a repeated record
					// of the same type appends another 20 characters instead of replacing the
					// value.
					case (int)StatusFieldType.Format2Of5Intercalary:
						lastIndexData = counter + 20;
						while (counter < lastIndexData)
							_format_2Of5Intercalary += Encoding.Default.GetChars(new byte[] { data[counter++] })[0].ToString();
						// After this subtraction the next record starts 20 bytes after this
						// payload began, so a declared size other than 20 does not shift the
						// parse.
						counter -= sizeField;
						break;

					case (int)StatusFieldType.Format2of5Brivevan:
						lastIndexData = counter + 20;
						while (counter < lastIndexData)
							_format_2of5Brivevan += Encoding.Default.GetChars(new byte[] { data[counter++] })[0].ToString();
						counter -= sizeField;
						break;

					case (int)StatusFieldType.Format3Of9:
						lastIndexData = counter + 20;
						while (counter < lastIndexData)
							_format_3Of9 += Encoding.Default.GetChars(new byte[] { data[counter++] })[0].ToString();
						counter -= sizeField;
						break;

					case (int)StatusFieldType.FormatMagneticBRIVEVAN:
						lastIndexData = counter + 20;
						while (counter < lastIndexData)
							_format_MagneticBRIVEVAN += Encoding.Default.GetChars(new byte[] { data[counter++] })[0].ToString();
						counter -= sizeField;
						break;

					case (int)StatusFieldType.FormatABA:
						lastIndexData = counter + 20;

						while (counter < lastIndexData)
							_format_ABA += Encoding.Default.GetChars(new byte[] { data[counter++] })[0].ToString();
						counter -= sizeField;
						break;

					case (int)StatusFieldType.FormatWiegand26Bits:
						lastIndexData = counter + 20;

						while (counter < lastIndexData)
							_format_Wiegand26Bits += Encoding.Default.GetChars(new byte[] { data[counter++] })[0].ToString();
						counter -= sizeField;
						break;

					case (int)StatusFieldType.FormatWiegand34Bits:
						lastIndexData = counter + 20;

						while (counter < lastIndexData)
							_format_Wiegand34Bits += Encoding.Default.GetChars(new byte[] { data[counter++] })[0].ToString();
						counter -= sizeField;
						break;

					case (int)StatusFieldType.FormatEan13:
						lastIndexData = counter + 20;

						while (counter < lastIndexData)
							_format_Ean13 += Encoding.Default.GetChars(new byte[] { data[counter++] })[0].ToString();
						counter -= sizeField;
						break;

					case (int)StatusFieldType.FormatWiegand35Bits:
						lastIndexData = counter + 20;

						while (counter < lastIndexData)
							_format_Wiegand35Bits += Encoding.Default.GetChars(new byte[] { data[counter++] })[0].ToString();
						counter -= sizeField;
						break;

					case (int)StatusFieldType.FormatWiegand37Bits:
						lastIndexData = counter + 20;

						while (counter < lastIndexData)
							_format_Wiegand37Bits += Encoding.Default.GetChars(new byte[] { data[counter++] })[0].ToString();
						counter -= sizeField;
						break;

					case (int)StatusFieldType.FormatSmartCard:
						lastIndexData = counter + 20;

						while (counter < lastIndexData)
							_format_SmartCard += Encoding.Default.GetChars(new byte[] { data[counter++] })[0].ToString();
						counter -= sizeField;
						break;

					// This record carries 15 bytes: the type byte, a five-byte Vector1, a
					// seven-byte Vector2 and two one-byte checkers.
					case (int)StatusFieldType.EncryptionType:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_encryptionType = (EPrintPointEncryptionType)Util.BCDtoInt64(bytes);

						bytesM = new byte[5];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];
						bytesM[3] = data[counter++];
						bytesM[4] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						// Storing the decoded number as decimal text drops any leading zeros.
						_vector1 = (Util.BCDtoInt64(bytesM)).ToString();

						bytesM = new byte[7];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];
						bytesM[3] = data[counter++];
						bytesM[4] = data[counter++];
						bytesM[5] = data[counter++];
						bytesM[6] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_vector2 = (Util.BCDtoInt64(bytesM)).ToString();

						// Each checker is a single byte decoded on its own, so no byte swap is
						// involved.
						_checker1 = (Util.BCDtoInt64(new byte[] { data[counter++] })).ToString();
						_checker2 = (Util.BCDtoInt64(new byte[] { data[counter++] })).ToString();

						counter -= sizeField;
						break;

					// The special-format flags follow the same 1-means-true rule as the enable
					// flags.
					case (int)StatusFieldType.SpecialFormatMagneticBRIVEVAN1:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_specialFormatMagneticBrivevan1 = (Util.BCDtoInt64(bytes) == 1) ? true : false;
						counter -= sizeField;
						break;

					case (int)StatusFieldType.SpecialFormatABA1:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_specialFormatABA1 = (Util.BCDtoInt64(bytes) == 1) ? true : false;
						counter -= sizeField;
						break;

					// The payload is four bytes: type, digit count, then a two-byte code that is
					// swapped before decoding.
					case (int)StatusFieldType.PersonalizationType:
						_personalizationType = (EPrintPointPersonalizationType)Util.BCDtoInt64(new byte[] { data[counter++] });
						_personalizationDigitsNumber = (int)Util.BCDtoInt64(new byte[] { data[counter++] });

						bytesM = new byte[2];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_personalizationCode = (int)Util.BCDtoInt64(bytesM);

						counter -= sizeField;
						break;

					case (int)StatusFieldType.CardEnabled:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_card_Enabled = (Util.BCDtoInt64(bytes) == 1) ? true : false;
						counter -= sizeField;
						break;

					// Access and authentication types are single-byte codes cast straight to their
					// enums.
					case (int)StatusFieldType.CardAccessType:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_card_AccessType = (EPrintPointAccessType)Util.BCDtoInt64(bytes);
						counter -= sizeField;
						break;

					case (int)StatusFieldType.CardAuthenticationType:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_card_AuthenticationType = (EPrintPointAuthenticationType)Util.BCDtoInt64(bytes);
						counter -= sizeField;
						break;

					// The number of credential digits to show is one byte, widened to short.
					case (int)StatusFieldType.ShowCredentialInDisplay:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_showCredentialDigitsInDisplay = (short)Util.BCDtoInt64(bytes);
						counter -= sizeField;
						break;

					case (int)StatusFieldType.KeyBoardEnabled:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_keyBoard_Enabled = (Util.BCDtoInt64(bytes) == 1) ? true : false;
						counter -= sizeField;
						break;

					case (int)StatusFieldType.keyBoardAccessType:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_keyBoard_AccessType = (EPrintPointAccessType)Util.BCDtoInt64(bytes);
						counter -= sizeField;
						break;

					case (int)StatusFieldType.keyBoardAuthenticationType:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_keyBoard_AuthenticationType = (EPrintPointAuthenticationType)Util.BCDtoInt64(bytes);
						counter -= sizeField;
						break;

					case (int)StatusFieldType.IdentificationEnabled:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_identification_Enabled = (Util.BCDtoInt64(bytes) == 1) ? true : false;
						counter -= sizeField;
						break;

					case (int)StatusFieldType.IdentificationAuthenticationTypeIdentification:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_identification_AuthenticationTypeIdentification = (EPrintPointAuthenticationTypeIdentification)Util.BCDtoInt64(bytes);
						counter -= sizeField;
						break;

					case (int)StatusFieldType.Authentication:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_authentication = (EPrintPointBiometricAuthenticationType)Util.BCDtoInt64(bytes);
						counter -= sizeField;
						break;

					// byte.Parse accepts 0 to 255, so a larger decoded value throws
					// OverflowException out of the constructor.
					case (int)StatusFieldType.SecurityLevelSuprema:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_securityLevelSuprema = byte.Parse((Util.BCDtoInt64(bytes)).ToString());
						counter -= sizeField;
						break;

					case (int)StatusFieldType.SecurityLevelSagem:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_securityLevelSagem = byte.Parse((Util.BCDtoInt64(bytes)).ToString());
						counter -= sizeField;
						break;

					// Capacity and occupation counts are three bytes, swapped and then decoded
					// into int. The count cases after this one share the same layout.
					case (int)StatusFieldType.EmployeesCapacity:
						bytesM = new byte[3];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_employeesCapacity = (int)Util.BCDtoInt64(bytesM);

						counter -= sizeField;
						break;

					case (int)StatusFieldType.EmployeesOccupation:
						bytesM = new byte[3];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_employeesOccupation = (int)Util.BCDtoInt64(bytesM);

						counter -= sizeField;
						break;

					case (int)StatusFieldType.CredentialsCapacity:
						bytesM = new byte[3];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_credentialsCapacity = (int)Util.BCDtoInt64(bytesM);

						counter -= sizeField;
						break;

					case (int)StatusFieldType.CredentialsOccupation:
						bytesM = new byte[3];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_credentialsOccupation = (int)Util.BCDtoInt64(bytesM);

						counter -= sizeField;
						break;

					case (int)StatusFieldType.FingerPrintCapacity:
						bytesM = new byte[3];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_fingerPrintCapacity = (int)Util.BCDtoInt64(bytesM);

						counter -= sizeField;
						break;

					case (int)StatusFieldType.FingerPrintOccupation:
						bytesM = new byte[3];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_fingerPrintOccupation = (int)Util.BCDtoInt64(bytesM);

						counter -= sizeField;
						break;

					case (int)StatusFieldType.BiometricModuleCapacity:
						bytesM = new byte[3];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_biometricModuleCapacity = (int)Util.BCDtoInt64(bytesM);
						counter -= sizeField;
						break;

					// This is read like the counts above, with no limit to a 0–100 range.
					case (int)StatusFieldType.MRPOccupationInClustersPercentage:
						bytesM = new byte[3];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_mrpOccupationInClustersPercentage = (int)Util.BCDtoInt64(bytesM);

						counter -= sizeField;
						break;

					// These cases read five bytes each. FinallyNSR is kept as decimal text and the
					// two records-point counts as long.
					case (int)StatusFieldType.FinallyNSR:
						bytesM = new byte[5];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];
						bytesM[3] = data[counter++];
						bytesM[4] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_finallyNSR = (Util.BCDtoInt64(bytesM)).ToString();
						counter -= sizeField;
						break;

					case (int)StatusFieldType.TotalRecordsPoint:
						bytesM = new byte[5];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];
						bytesM[3] = data[counter++];
						bytesM[4] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_totalRecordsPoint = (long)Util.BCDtoInt64(bytesM);
						counter -= sizeField;
						break;

					case (int)StatusFieldType.RecordsPointToCollect:
						bytesM = new byte[5];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];
						bytesM[3] = data[counter++];
						bytesM[4] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_recordsPointToCollect = (long)Util.BCDtoInt64(bytesM);
						counter -= sizeField;
						break;

					case (int)StatusFieldType.MasterCapacity:
						bytesM = new byte[3];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_masterCapacity = (int)Util.BCDtoInt64(bytesM);

						counter -= sizeField;
						break;

					case (int)StatusFieldType.MasterOccupation:
						bytesM = new byte[3];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_masterOccupation = (int)Util.BCDtoInt64(bytesM);

						counter -= sizeField;
						break;

					// Nine bytes are decoded into one Int64 and kept as decimal text.
					case (int)StatusFieldType.SerialNumber:
						bytesM = new byte[9];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];
						bytesM[3] = data[counter++];
						bytesM[4] = data[counter++];
						bytesM[5] = data[counter++];
						bytesM[6] = data[counter++];
						bytesM[7] = data[counter++];
						bytesM[8] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_serialNumber = (Util.BCDtoInt64(bytesM)).ToString();
						counter -= sizeField;
						break;

					// The plate number takes six bytes, the MRP serial three and the seal number
					// four. All are kept as decimal text without leading zeros.
					case (int)StatusFieldType.SerialNumberPlate:
						bytesM = new byte[6];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];
						bytesM[3] = data[counter++];
						bytesM[4] = data[counter++];
						bytesM[5] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_serialNumberPlate = (Util.BCDtoInt64(bytesM)).ToString();
						counter -= sizeField;
						break;

					case (int)StatusFieldType.MRPSerialNumber:
						bytesM = new byte[3];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_mrpSerialNumber = (Util.BCDtoInt64(bytesM)).ToString();
						counter -= sizeField;
						break;

					case (int)StatusFieldType.MRPSealNumber:
						bytesM = new byte[4];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];
						bytesM[3] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_mrpSealNumber = (Util.BCDtoInt64(bytesM)).ToString();
						counter -= sizeField;
						break;

					// The version is padded with leading zeros to eight characters, so a decoded
					// 123 becomes 00000123; a longer value is left as is.
					case (int)StatusFieldType.FirmwareVersion:
						bytesM = new byte[4];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];
						bytesM[3] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_firmwareVersion = (Util.BCDtoInt64(bytesM)).ToString().PadLeft(8, char.Parse("0"));
						counter -= sizeField;
						break;

					// The MAC bytes are not decoded. Each of the six is written as uppercase hex
					// padded to two digits and joined with spaces, so bytes 0x0A then 0x1B start
					// the text as "0A 1B".
					case (int)StatusFieldType.MACAddress:

						_macAddress = data[counter++].ToString("X").PadLeft(2, char.Parse("0")) + " ";
						_macAddress += data[counter++].ToString("X").PadLeft(2, char.Parse("0")) + " ";
						_macAddress += data[counter++].ToString("X").PadLeft(2, char.Parse("0")) + " ";
						_macAddress += data[counter++].ToString("X").PadLeft(2, char.Parse("0")) + " ";
						_macAddress += data[counter++].ToString("X").PadLeft(2, char.Parse("0")) + " ";
						_macAddress += data[counter++].ToString("X").PadLeft(2, char.Parse("0"));

						counter -= sizeField;
						break;

					case (int)StatusFieldType.MRPFirmwareVersion:
						bytesM = new byte[4];
						bytesM[0] = data[counter++];
						bytesM[1] = data[counter++];
						bytesM[2] = data[counter++];
						bytesM[3] = data[counter++];

						Array.Reverse(bytesM); // Little Indian

						_mrpFirmwareVersion = (Util.BCDtoInt64(bytesM)).ToString().PadLeft(8, char.Parse("0"));
						counter -= sizeField;
						break;

					case (int)StatusFieldType.PrinterAdvanceSize:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_printerAdvanceSize = (EPrintPointAdvanceSizeType)Util.BCDtoInt64(bytes);
						counter -= sizeField;
						break;

					case (int)StatusFieldType.EnergyPrinter:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_energyPrinter = (EPrintPointEnergyPrinter)Util.BCDtoInt64(bytes);
						counter -= sizeField;
						break;

					// The cast to byte keeps only the low eight bits of the decoded value.
					case (int)StatusFieldType.LenghtBobbin:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_lenghtBobbin = (byte)Util.BCDtoInt64(bytes);
						counter -= sizeField;
						break;

					// Battery level is the raw byte, not passed through Util.BCDtoInt64, so it
					// holds the byte's plain value.
					case (int)StatusFieldType.LevelBattery:
						_levelBattery = data[counter++];
						counter -= sizeField;
						break;
					
					// Four bytes are swapped and decoded into int.
					case (int)StatusFieldType.TimeUtilyBattery:
					bytesM = new byte[4];
					bytesM[0] = data[counter++];
					bytesM[1] = data[counter++];
					bytesM[2] = data[counter++];
					bytesM[3] = data[counter++];
					Array.Reverse(bytesM); // Little Indian
					_timeUtilyBattery = (int)Util.BCDtoInt64(bytesM);
						counter -= sizeField;
						break;


					case (int)StatusFieldType.PrinterCutType:
						bytes = new byte[1];
						bytes[0] = data[counter++];
						_printerCutType = (EPrintPointCutType)Util.BCDtoInt64(bytes);
						counter -= sizeField;
						break;

					case (int)StatusFieldType.BobbinState:
						bytes = new byte[1];
						bytes[0] = data[counter++];

						_bobbinState = (BobbinStateType)Util.BCDtoInt64(bytes);
						counter -= sizeField;
						break;
					// The MRP state is validated: the decoded number is cast, then its name is
					// compared with the names of every defined MRPStateType member. A number with
					// no member of its own renders as digits, matches no name, and is replaced by
					// MRPStateType.Unknown.
					case (int)StatusFieldType.MRPState:
						bool contains = false;
						this._mrpState = (MRPStateType)Util.BCDtoInt64(new byte[] { data[counter++] });

						foreach(object enumValue in Enum.GetValues(typeof(MRPStateType)))
						{
							if(enumValue.ToString() == this._mrpState.ToString())
							{
								contains = true;
								break;
							}
						}

						if(!contains)
						{
							this._mrpState = MRPStateType.Unknown;
						}

						counter -= sizeField;
						break;
					// The REP, AFD, RIM and alimentation states are plain casts, so undefined
					// numbers pass through unchanged.
					case (int)StatusFieldType.REPState:
						_repState = (REPStateType)Util.BCDtoInt64(new byte[] { data[counter++] });
						counter -= sizeField;
						break;
					
					case (int)StatusFieldType.AFDGeneration:
						_afdGeneration = (AFDGenerationType)Util.BCDtoInt64(new byte[] { data[counter++] });
						counter -= sizeField;
						break;    

					case (int)StatusFieldType.RIMGeneration:
						_rimGeneration = (RIMGenerationType)Util.BCDtoInt64(new byte[] { data[counter++] });
						counter -= sizeField;
						break;

					case (int)StatusFieldType.AlimentationType:
						_alimentationType = (AlimentationType)Util.BCDtoInt64(new byte[] { data[counter++] });
						counter -= sizeField;
						break;
					// These flag records use the same 1-means-true rule.
					case (int)StatusFieldType.HasNewFingerprints:
						this._hasNewFingerprints = Util.BCDtoInt64(new byte[] { data[counter++] }) == 1 ? true : false;
						counter -= sizeField;
						break;

					case (int)StatusFieldType.HasMarkingPoints:
						this._hasMarkingPoints = Util.BCDtoInt64(new byte[] { data[counter++] }) == 1 ? true : false;
						counter -= sizeField;
						break;

					// Unknown codes read nothing and do not subtract sizeField. The loop's
					// increment then skips exactly sizeField payload bytes, so record types
					// missing from the switch don't break the parse.
					default:
						break;
				}
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Builds a newline-separated report of most parsed fields, one "Label: value" pair per
		/// line. Dates use ToShortDateString, so they follow the current culture and drop the time
		/// of day. Null strings from missing records print as empty text.
		/// </summary>
		public override string ToString()
		{
			string str = "PrintPoint StatusMessage";
			str += "\nData and Time: " + _dataAndTime.ToShortDateString();
			str += "\nDST Start: " + _dstStart.ToShortDateString();
			str += "\nDST End: " + _dstEnd.ToShortDateString();

			str += "\n2Of5Intercalary Enabled: " + (_enabled_2Of5Intercalary ? "Yes" : "No");
			str += "\n2of5Brivevan Enabled: " + (_enabled_2of5Brivevan ? "Yes" : "No");
			str += "\n3Of9 Enabled: " + (_enabled_3Of9 ? "Yes" : "No");
			str += "\nMagneticBRIVEVAN Enabled: " + (_enabled_MagneticBRIVEVAN ? "Yes" : "No");
			str += "\nABA Enabled: " + (_enabled_ABA ? "Yes" : "No");
			str += "\nWiegand 36 Bits Enabled: " + (_enabled_Wiegand26Bits ? "Yes" : "No");
			str += "\nWiegand 35 Bits Enabled: " + (_enabled_Wiegand35Bits ? "Yes" : "No");
			str += "\nWiegand 34 Bits Enabled: " + (_enabled_Wiegand34Bits ? "Yes" : "No");
			str += "\nEan 13  Enabled: " + (_enabled_Ean13 ? "Yes" : "No");
			// Enum values print their member name, or their number when no member matches.
			str += "\nSmartCard Use Type: " + (_smartCardUseType).ToString();
			str += "\nWiegand 37 Bits Use Type: " + (_wiegand37BitsUseType).ToString();

			str += "\n2Of5Intercalary Format: " + _format_2Of5Intercalary;
			str += "\nFormat_2of5Brivevan: " + _format_2of5Brivevan;
			str += "\n3Of9: " + _format_3Of9;
			str += "\nMagneticBRIVEVAN Format: " + _format_MagneticBRIVEVAN;
			str += "\nABA Format: " + _format_ABA;
			str += "\nWiegand 36 Bits Format: " + _format_Wiegand26Bits;
			str += "\nWiegand 35 Bits Format: " + _format_Wiegand35Bits;
			str += "\nWiegand 37 Bits Format: " + _format_Wiegand37Bits;
			str += "\nWiegand 34 Bits Format: " + _format_Wiegand34Bits;
			str += "\nEan 13 Format: " + _format_Ean13;
			str += "\nSmartCard Format: " + _format_SmartCard;

			str += "\nEncryption Type: " + _encryptionType.ToString();
			str += "\nVector1: " + _vector1;
			str += "\nVector2: " + _vector2;
			str += "\nChecker1: " + _checker1;
			str += "\nChecker2: " + _checker2;
			str += "\nSpecial Format Magnetic BRIVEVAN 1: " + (_specialFormatMagneticBrivevan1 ? "Yes" : "No");
			str += "\nSpecial Format ABA 1: " + (_specialFormatABA1 ? "Yes" : "No");
			str += "\nPersonalization Type: " + _personalizationType.ToString();
			str += "\nPersonalization Code: " + _personalizationCode.ToString();

			str += "\nCard Enabled: " + (_card_Enabled ? "Yes" : "No");
			str += "\nCard Access Type: " + _card_AccessType.ToString();
			str += "\nCard Authentication Type: " + _card_AuthenticationType.ToString();
			str += "\nKeyBoard Enabled: " + (_keyBoard_Enabled ? "Yes" : "No");
			str += "\nKeyBoard Access Type: " + _keyBoard_AccessType.ToString();
			str += "\nKeyBoard Authentication Type: " + _keyBoard_AuthenticationType.ToString();
			str += "\nIdentification Enabled: " + (_identification_Enabled ? "Yes" : "No");
			str += "\nType Authentication Identification: " + _identification_AuthenticationTypeIdentification.ToString();
			str += "\nAuthentication: " + _authentication.ToString();

			str += "\nEmployees Capacity: " + _employeesCapacity;
			str += "\nEmployees Occupation: " + _employeesOccupation;
			str += "\nCredentials Capacity: " + _credentialsCapacity;
			str += "\nCredentials Occupation: " + _credentialsOccupation;
			str += "\nFingerPrint Capacity: " + _fingerPrintCapacity;
			str += "\nFingerPrint Occupation: " + _fingerPrintOccupation;

			str += "\nMRP Occupation In Clusters Percentage: " + _mrpOccupationInClustersPercentage;
			str += "\nFinally NSR: " + _finallyNSR;
			str += "\nMaster Capacity: " + _masterCapacity;
			str += "\nMaster Occupation: " + _masterOccupation;
			str += "\nSerial Number: " + _serialNumber;
			str += "\nSerial Number Plate: " + _serialNumberPlate;
			str += "\nMRP Serial Number: " + _mrpSerialNumber;
			str += "\nMRP Seal Number: " + _mrpSealNumber;
			str += "\nFirmware Version: " + _firmwareVersion;
			// The MAC address prints in the space-separated hex form built by the constructor.
			str += "\nMAC Address: " + _macAddress;

			str += "\nPrinter Advance Size: " + _printerAdvanceSize.ToString();
			str += "\nSecurity Level Sagem: " + _securityLevelSagem.ToString();
			str += "\nLenght Bobbin: " + _lenghtBobbin.ToString();
			// Battery level prints the raw byte value as stored.
			str += "\nLevel Battery : " + _levelBattery.ToString();
			str += "\nTime Utily Battery : " + _timeUtilyBattery.ToString();
			str += "\nSecurity Level Suprema: " + _securityLevelSuprema.ToString();
			str += "\nEnergy Printer: " + _energyPrinter.ToString();
			str += "\nPrinter Cut Type: " + _printerCutType;
			str += "\nBobbin State: " + _bobbinState.ToString();
			// These booleans print True or False via bool.ToString, unlike the Yes/No flags above.
			str += "\nHas New Fingerprints: " + _hasNewFingerprints.ToString();
			str += "\nHas Marking Points: " + _hasMarkingPoints.ToString();
			str += "\nREP State: " + _repState.ToString();

			str += "\nPersonalization Type: " + _personalizationType.ToString();
			str += "\nPersonalization Code: " + _personalizationCode.ToString();
			str += "\nPersonalization Digitd Number: " + _personalizationDigitsNumber.ToString();
			str += "\nBiometric Capacity Module: " + _biometricModuleCapacity.ToString();
			// The two records-point counts print the current field values, which callers may have
			// replaced through the setters.
			str += "\nTotal Records Point: "+	_totalRecordsPoint.ToString();
			str += "\nRecords Point To Collect: " + _recordsPointToCollect.ToString();
			return str;
		}
		#endregion
	}
}
