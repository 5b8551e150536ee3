/*
 * Turns a list of Configuration entries into a single byte record for a PrintPoint message.
 * GetData first asks GetSize for the total length, allocates that array, then walks the list in
 * order and appends one record per entry. The two switches must agree: for every configuration
 * type, GetSize has to count exactly the bytes GetData writes. Each record that GetData writes is
 * laid out the same way: two bytes for the type, then one length byte, then the value bytes. The
 * list must be set through ConfigurationList before either method is called.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    using System;
    using org.pelravio.brividex.watchComm.api;
    using org.pelravio.brividex.watchComm.business;
    using System.Data;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Classe "IFMensagemConfiguracoesPrintPoint".
    /// 
    /// Responsavel por trasportar os dados da mensagem
    /// </summary>
    /// <version>1.0, 02/09/2008</version>
    internal class PrintPointConfigurationMessage : AbstractMessage
    {
        #region Atributos

        /// <summary>
        /// Holds the entries to serialize and is read by both GetData and GetSize. If it is never
        /// assigned, both methods throw NullReferenceException at their foreach. The list is stored
        /// as given, so changes made to it between GetSize and GetData would make the two disagree.
        /// </summary>
        private List<Configuration> _configurationList;
        #endregion

        #region Propriedades
        /// <summary>
        /// Propriedade referente ao campo <code>configurações</code> da mensagem
        /// </summary>
        public List<Configuration> ConfigurationList
        {
            // There is no getter, so the list can only be supplied from outside and is read only
            // by this class.
            set { _configurationList = value; }
        }
        #endregion

        #region Metodos

        /// <summary>
        /// Concatena os valores de todos os campos válidos
        /// e retorna o registro 
        /// </summary>
        /// <returns>Registro concatenado</returns>
        public override byte[] GetData()
        {
            // The write cursor into configurationsInBytes. It is shared across all records, so one
            // entry's records sit directly after the previous entry's.
            int position = 0;
            string aux = "99";
            byte[] field = new byte[5];
            // The buffer is sized from GetSize up front, and nothing here grows it. Any case that
            // writes more bytes than GetSize counts for its type overruns the array and throws
            // IndexOutOfRangeException.
            byte[] configurationsInBytes = new byte[GetSize()];
            foreach (Configuration configuration in _configurationList)
            {
                //Concatenando o tipo da configuracao
                configurationsInBytes[position++] = Util.Int64ToBCD((Int32)configuration.ConfigurationType)[1];
                configurationsInBytes[position++] = Util.Int64ToBCD((Int32)configuration.ConfigurationType)[0];

                // Every case below first writes a length byte whose argument equals the number of
                // value bytes that follow it. For example, 0x04 for PersonalizationType covers 1 +
                // 1 + 2 value bytes. Keep that argument in step with the bytes written and with
                // GetSize.
                switch (configuration.ConfigurationType)
                {
                    #region ConfigurationType
                    case EConfigurationType.PersonalizationType:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x04)[0];
                        // Field1 is unboxed as EPrintPointPersonalizationType, so it must hold
                        // that enumeration or an InvalidCastException follows.
                        configurationsInBytes[position++] = Util.Int64ToBCD((Int64)(EPrintPointPersonalizationType)configuration.Field1)[0];
                        if (configuration.Field2 != null)
                        {
                            aux = "99" + Int32.Parse(configuration.Field2.ToString()).ToString().PadLeft(2, char.Parse("0")).Substring(0, 2);
                            // Field2 goes through ToString and Int64.Parse, so any object whose
                            // text is an integer is accepted. Only index 0 of the converted value
                            // is written. A null Field2 writes a zero byte instead, keeping the
                            // record at 7 bytes.
                            configurationsInBytes[position++] = Util.Int64ToBCD(Int64.Parse(configuration.Field2.ToString()))[0];
                        }
                        else
                        {
                            configurationsInBytes[position++] = Util.Int64ToBCD(0)[0];
                        }
                        if (configuration.Field3 != null)
                        {
                            // Field3 is padded to four digits and cut to its first four before
                            // "99" is put in front. For example, 123 becomes "0123" and then
                            // 990123, and 12345 becomes "1234" and then 991234. Only indexes 1 and
                            // 0 of the converted number are copied.
                            aux = "99" + Int32.Parse(configuration.Field3.ToString()).ToString().PadLeft(4, char.Parse("0")).Substring(0, 4);
                            field = Util.Int64ToBCD(Int64.Parse(aux));
                            configurationsInBytes[position++] = field[1];
                            configurationsInBytes[position++] = field[0];
                        }
                        else
                        {
                            // A null Field3 still takes two zero bytes, so the record length
                            // GetSize counts for PersonalizationType stays 7.
                            configurationsInBytes[position++] = Util.Int64ToBCD(0)[0];
                            configurationsInBytes[position++] = Util.Int64ToBCD(0)[0];
                        }

                        break;
                    case EConfigurationType.DST:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x08)[0];
                        // Field1 and Field2 must both be boxed DateTime values. Each is written as
                        // day, month, then the year split over indexes 1 and 0, so the 8 value
                        // bytes match the 0x08 length.
                        configurationsInBytes[position++] = Util.Int64ToBCD(((DateTime)configuration.Field1).Day)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD(((DateTime)configuration.Field1).Month)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD(((DateTime)configuration.Field1).Year)[1];
                        configurationsInBytes[position++] = Util.Int64ToBCD(((DateTime)configuration.Field1).Year)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD(((DateTime)configuration.Field2).Day)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD(((DateTime)configuration.Field2).Month)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD(((DateTime)configuration.Field2).Year)[1];
                        configurationsInBytes[position++] = Util.Int64ToBCD(((DateTime)configuration.Field2).Year)[0];
                        break;
                    case EConfigurationType.Enabled2Of5Intercalary:
                    case EConfigurationType.Enabled2of5Brivevan:
                    case EConfigurationType.Enabled3Of9:
                    case EConfigurationType.EnabledMagneticBRIVEVAN:
                    case EConfigurationType.SpecialFormatMagneticBRIVEVAN1:
                    case EConfigurationType.EnabledABA:
                    case EConfigurationType.SpecialFormatABA1:
                    case EConfigurationType.EnabledWiegand26Bits:
                    case EConfigurationType.EnabledWiegandParityRead:
                    case EConfigurationType.EnabledSpecialWiegand32Bits:
                    case EConfigurationType.EnabledWiegand35Bits:
                    case EConfigurationType.EnabledEan13:
                    case EConfigurationType.EnabledWiegand34Bits:
                    case EConfigurationType.CardEnabled:
                    case EConfigurationType.KeyBoardEnabled:
                    case EConfigurationType.IdentificationEnabled:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x01)[0];
                        // Field1 must be a boxed Boolean. It is sent as a single 1 or 0 byte.
                        configurationsInBytes[position++] = Util.Int64ToBCD((Boolean)configuration.Field1 == true ? 1 : 0)[0];
                        break;
                    case EConfigurationType.SmartCardUseType:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x01)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD((Int64)(EPrintPointSmartCardUseType)configuration.Field1)[0];
                        break;
                    case EConfigurationType.Format2Of5Intercalary:
                    case EConfigurationType.Format2of5Brivevan:
                    case EConfigurationType.Format3Of9:
                    case EConfigurationType.FormatMagneticBRIVEVAN:
                    case EConfigurationType.FormatABA:
                    case EConfigurationType.FormatWiegand26Bits:
                    case EConfigurationType.FormatSmartCard:
                    case EConfigurationType.FormatWiegand35Bits:
                    case EConfigurationType.FormatWiegand37Bits:
                    case EConfigurationType.FormatEan13:
                    case EConfigurationType.FormatWiegand34Bits:
                        String aux1 = (String)configuration.Field1;
                        // PadRight only lengthens the string. A text shorter than 20 characters is
                        // filled with spaces, and a longer one is cut by the loop below, which
                        // reads only the first 20 characters.
                        aux1 = aux1.PadRight(20, char.Parse(" "));
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x14)[0];
                        for (int i = 0; i < 20; i++)
                        {
                            // UTF8Encoding.Default resolves to the inherited Encoding.Default, the
                            // platform's default encoding, not a UTF-8 instance. Only the first
                            // byte of each character's encoding is kept, so every character takes
                            // exactly one byte.
                            configurationsInBytes[position++] = UTF8Encoding.Default.GetBytes(aux1.Substring(i, 1))[0];
                        }
                        break;
                    // The record for EncryptionType is 18 bytes: the type, the 0x0F length, the
                    // encryption type, five bytes from Field2, seven from Field3, and one byte
                    // each from Field4 and Field5. When Field1 is None, all the later values are
                    // sent as zeros, and Field2 through Field5 are not read at all.
                    case EConfigurationType.EncryptionType:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x0F)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD((Int64)(EPrintPointEncryptionType)configuration.Field1)[0];
                        if ((EPrintPointEncryptionType)configuration.Field1 == EPrintPointEncryptionType.None)
                        {
                            // Ten zero digits stand in for Field2 when there is no encryption, so
                            // the value bytes below are all zeros.
                            aux = "0".PadLeft(0x0A, char.Parse("0"));
                        }
                        else
                        {
                            // Field2 is unboxed as Int64, so it must hold a long, not an int or a
                            // string.
                            aux = ((Int64)configuration.Field2).ToString();
                        }
                        // "99" plus ten padded digits gives a twelve-digit number. Indexes 4 down
                        // to 0 of its conversion are written. PadLeft does not shorten, so a
                        // Field2 with more than ten digits keeps all of them.
                        aux = "99" + aux.PadLeft(0x0A, char.Parse("0"));
                        field = Util.Int64ToBCD(Int64.Parse(aux));
                        configurationsInBytes[position++] = field[4];
                        configurationsInBytes[position++] = field[3];
                        configurationsInBytes[position++] = field[2];
                        configurationsInBytes[position++] = field[1];
                        configurationsInBytes[position++] = field[0];

                        if ((EPrintPointEncryptionType)configuration.Field1 == EPrintPointEncryptionType.None)
                        {
                            aux = "0".PadLeft(0x0E, char.Parse("0"));
                        }
                        else
                        {
                            aux = ((Int64)configuration.Field3).ToString();
                        }
                        // "99" plus fourteen padded digits is sixteen digits, and indexes 6 down
                        // to 0 are written. A Field3 with 17 or more digits makes a 19-digit
                        // number starting with 99, which is above Int64.MaxValue, so Int64.Parse
                        // throws OverflowException.
                        aux = "99" + aux.PadLeft(0x0E, char.Parse("0"));
                        field = Util.Int64ToBCD(Int64.Parse(aux));
                        configurationsInBytes[position++] = field[6];
                        configurationsInBytes[position++] = field[5];
                        configurationsInBytes[position++] = field[4];
                        configurationsInBytes[position++] = field[3];
                        configurationsInBytes[position++] = field[2];
                        configurationsInBytes[position++] = field[1];
                        configurationsInBytes[position++] = field[0];

                        if ((EPrintPointEncryptionType)configuration.Field1 == (EPrintPointEncryptionType.None))
                        {
                            configurationsInBytes[position++] = Util.Int64ToBCD(0)[0];
                        }
                        else
                        {
                            // Field4, and Field5 below, are unboxed as Int16, so each must hold a
                            // short. Only index 0 of the converted value is written.
                            configurationsInBytes[position++] = Util.Int64ToBCD(Int64.Parse(((Int16)configuration.Field4).ToString()))[0];
                        }
                        if ((EPrintPointEncryptionType)configuration.Field1 == (EPrintPointEncryptionType.None))
                        {
                            configurationsInBytes[position++] = Util.Int64ToBCD(0)[0];

                        }
                        else
                        {
                            configurationsInBytes[position++] = Util.Int64ToBCD(Int64.Parse(((Int16)configuration.Field5).ToString()))[0];
                        }
                        break;
                    case EConfigurationType.CardAccessType:
                    case EConfigurationType.keyBoardAccessType:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x01)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD((Int64)(EPrintPointAccessType)configuration.Field1)[0];
                        break;
                    case EConfigurationType.CardAuthenticationType:
                    case EConfigurationType.keyBoardAuthenticationType:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x01)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD((Int64)(EPrintPointAuthenticationType)configuration.Field1)[0];
                        break;
                    case EConfigurationType.Wiegand37BitsUseType:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x01)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD((Int64)(EPrintPointWiegand37BitsUseType)configuration.Field1)[0];
                        break;
                    case EConfigurationType.SmartCardSector:
                    case EConfigurationType.SmartCardBlock:
                    case EConfigurationType.SmartCardOffSet:
                    case EConfigurationType.SmartCardDigitsNumber:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x01)[0];
                        // Sector, block, offset and digit count are read through ToString and
                        // Int64.Parse. A non-numeric Field1 throws FormatException. Only index 0
                        // of the converted value goes out.
                        configurationsInBytes[position++] = Util.Int64ToBCD((Int64)Int64.Parse(configuration.Field1.ToString()))[0];
                        break;
                    case EConfigurationType.ShowCredentialInDisplay:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x01)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD((Int64)Int64.Parse(configuration.Field1.ToString()))[0];
                        break;
                    case EConfigurationType.SmartCardEncryptedKey:
                        String aux2 = configuration.Field1.ToString();
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x06)[0];
                        // The key is used as hexadecimal text. It is left-padded with zeros to 12
                        // characters and cut to its first 12. Each pair of characters is parsed as
                        // hex into one raw byte, without BCD conversion. For example, "A1B2C3"
                        // becomes "000000A1B2C3" and is sent as 00 00 00 A1 B2 C3. A non-hex
                        // character throws FormatException.
                        aux2 = aux2.PadLeft(12, char.Parse("0")).Substring(0, 12);
                        for (int i = 0; i < 12; i += 2)
                        {
                            configurationsInBytes[position++] =
                            (Byte)(Int32.Parse(aux2.Substring(i, 2), System.Globalization.NumberStyles.HexNumber));
                        }
                        break;
                    case EConfigurationType.IdentificationAuthenticationTypeIdentification:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x01)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD((Int64)(EPrintPointAuthenticationTypeIdentification)configuration.Field1)[0];
                        break;
                    case EConfigurationType.Authentication:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x01)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD((Int64)(EPrintPointBiometricAuthenticationType)configuration.Field1)[0];
                        break;
                    case EConfigurationType.PrinterAdvanceSize:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x01)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD((Int64)(EPrintPointAdvanceSizeType)configuration.Field1)[0];
                        break;
                    case EConfigurationType.SecurityLevelSuprema:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x01)[0];
                        // Field1 must be a boxed Byte for this unboxing to succeed. The same holds
                        // for SecurityLevelSagem and LenghtBobbin below.
                        configurationsInBytes[position++] = Util.Int64ToBCD((Byte)configuration.Field1)[0];
                        break;
                    case EConfigurationType.SecurityLevelSagem:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x01)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD((Byte)configuration.Field1)[0];
                        break;
                    case EConfigurationType.EnergyPrinter:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x01)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD((Int64)(EPrintPointEnergyPrinter)configuration.Field1)[0];
                        break;
                    case EConfigurationType.LenghtBobbin:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x01)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD((Byte)configuration.Field1)[0];
                        break;
                    case EConfigurationType.PrinterCutType:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x01)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD((Int64)(EPrintPointCutType)configuration.Field1)[0];
                        break;
                    #endregion
                }
            }
            // Configuration types not handled by the switch still get their two type bytes written
            // above. GetSize counts nothing for such types, so each one needs a matching case in
            // both methods.
            return configurationsInBytes;
        }

        /// <summary>
        /// Retorna o tamanho em bytes do vetor do registro
        /// </summary>
        /// <returns>Tamanho do vetor com os dados</returns>
        public override int GetSize()
        {
            // The total is the sum of the fixed record lengths: 2 type bytes, 1 length byte and
            // the value bytes of each type. An empty list gives 0, and GetData then returns an
            // empty array.
            int size = 0;
            foreach (Configuration configuration in _configurationList)
            {
                switch (configuration.ConfigurationType)
                {
                    #region ConfigurationType
                    // 2 + 1 + 4 value bytes. This holds whether Field2 and Field3 are set or null.
                    case EConfigurationType.PersonalizationType:
                        size += 7;
                        break;
                    case EConfigurationType.DST:
                        // 2 + 1 + 8: two dates, each written as day, month and a two-byte year.
                        size += 11;
                        break;
                    case EConfigurationType.Enabled2Of5Intercalary:
                    case EConfigurationType.Enabled2of5Brivevan:
                    case EConfigurationType.Enabled3Of9:
                    case EConfigurationType.EnabledMagneticBRIVEVAN:
                    case EConfigurationType.SpecialFormatMagneticBRIVEVAN1:
                    case EConfigurationType.EnabledABA:
                    case EConfigurationType.SpecialFormatABA1:
                    case EConfigurationType.EnabledWiegand26Bits:
                    case EConfigurationType.EnabledWiegandParityRead:
                    case EConfigurationType.EnabledSpecialWiegand32Bits:
                    case EConfigurationType.SmartCardUseType:
                    case EConfigurationType.EnabledWiegand35Bits:
                    case EConfigurationType.EnabledEan13:
                    case EConfigurationType.EnabledWiegand34Bits:
                    case EConfigurationType.CardEnabled:
                    case EConfigurationType.KeyBoardEnabled:
                    case EConfigurationType.IdentificationEnabled:
                        // 2 + 1 + 1: a single flag or enumeration byte. SmartCardUseType is
                        // counted in this group, although GetData writes it in a separate case
                        // with the same layout.
                        size += 4;
                        break;
                    case EConfigurationType.CardAccessType:
                    case EConfigurationType.CardAuthenticationType:
                    case EConfigurationType.keyBoardAccessType:
                    case EConfigurationType.keyBoardAuthenticationType:
                    case EConfigurationType.Wiegand37BitsUseType:
                    case EConfigurationType.SmartCardSector:
                    case EConfigurationType.SmartCardBlock:
                    case EConfigurationType.SmartCardOffSet:
                    case EConfigurationType.SmartCardDigitsNumber:
                    case EConfigurationType.ShowCredentialInDisplay:
                    case EConfigurationType.IdentificationAuthenticationTypeIdentification:
                    case EConfigurationType.Authentication:
                    case EConfigurationType.SecurityLevelSagem:
                    case EConfigurationType.SecurityLevelSuprema:
                    case EConfigurationType.PrinterAdvanceSize:
                    case EConfigurationType.PrinterCutType:
                    case EConfigurationType.EnergyPrinter:
                    case EConfigurationType.LenghtBobbin:
                        // These types also carry one value byte. They are kept in a separate group
                        // from the flags above, but their size is the same 4 bytes.
                        size += 4;
                        break;
                    case EConfigurationType.SmartCardEncryptedKey:
                        // 2 + 1 + 6 raw bytes parsed from the 12 hex characters of the key.
                        size += 9;
                        break;
                    case EConfigurationType.Format2Of5Intercalary:
                    case EConfigurationType.Format2of5Brivevan:
                    case EConfigurationType.Format3Of9:
                    case EConfigurationType.FormatMagneticBRIVEVAN:
                    case EConfigurationType.FormatABA:
                    case EConfigurationType.FormatWiegand26Bits:
                    case EConfigurationType.FormatSmartCard:
                    case EConfigurationType.FormatWiegand35Bits:
                    case EConfigurationType.FormatWiegand37Bits:
                    case EConfigurationType.FormatEan13:
                    case EConfigurationType.FormatWiegand34Bits:
                        // 2 + 1 + 20 single-byte characters of the padded or truncated text.
                        size += 23;
                        break;
                    case EConfigurationType.EncryptionType:
                        // 2 + 1 + 15: encryption type, five bytes, seven bytes, and the Field4 and
                        // Field5 bytes.
                        size += 18;
                        break;
                    #endregion
                }
            }
            // GetData uses this value as its buffer length.
            return size;
        }
        #endregion

    }
}
