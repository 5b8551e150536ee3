/*
 * Numbers each device setting so that one key names one setting. Keys cluster by thousands: 1000
 * is daylight saving, the 2000s card reading, the 3000s card, keyboard and identification input,
 * the 4000s authentication, the 7000s printer. No two members share a value, and declaration order
 * doesn't follow the numbers.
 */
namespace org.pelravio.brividex.watchComm.business {
    public enum EConfigurationType {
        /// <summary>
        /// ParcialConfigurationType reuses this value and the four 7000s keys, so the two enums
        /// agree numerically.
        /// </summary>
        DST = 1000,
        Enabled2Of5Intercalary = 2000,
        Enabled2of5Brivevan = 2020,
        Enabled3Of9 = 2030,
        EnabledMagneticBRIVEVAN = 2040,
        EnabledABA = 2050,
        EnabledWiegand26Bits = 2060,
        EnabledWiegand34Bits = 2190,
        EnabledEan13 = 2100,
        EnabledWiegand35Bits = 2080,
        Wiegand37BitsUseType = 2090,
        EnabledSpecialWiegand32Bits = 2063,
        SmartCardUseType = 2070,
        EnabledWiegandParityRead = 2062,
        SmartCardSector = 2170,
        SmartCardBlock = 2171,
        SmartCardOffSet = 2172,
        SmartCardEncryptedKey = 2173,
        SmartCardDigitsNumber = 2174,
        /// <summary>
        /// Each Format key is its reader's enable key plus one, e.g. Enabled3Of9 2030 and
        /// Format3Of9 2031, Wiegand37BitsUseType 2090 and FormatWiegand37Bits 2091.
        /// </summary>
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
        PrinterAdvanceSize = 7000,
        PrinterCutType = 7010,
        SecurityLevelSagem = 4001,
        SecurityLevelSuprema = 4002,
        EnergyPrinter = 7020,
        LenghtBobbin = 7030
    }
}
