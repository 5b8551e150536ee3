/*
 * Builds the payload of a partial settings command from a list of ParcialConfiguration entries.
 * GetSize walks the list to total the bytes each type takes. GetData allocates exactly that many
 * bytes and walks the same list again in the same order, writing the code, length and value of
 * each entry. The list is the only state the two methods share, so it must be assigned before
 * either is called. An empty list gives a zero-length payload.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    using System;
    using org.pelravio.brividex.watchComm.api;
    using org.pelravio.brividex.watchComm.business;
    using System.Collections.Generic;

    /// <summary>
    /// Sends only the given settings, each laid out as PrintPointConfigurationMessage lays out the
    /// EConfigurationType of the same code: a two-byte BCD type code, a one-byte BCD length and
    /// the value.
    /// </summary>
    internal class PrintPointParcialConfigurationMessage : AbstractMessage
    {
        #region Atributos

        /// <summary>
        /// Write-only from outside; left null, the foreach in both GetSize and GetData throws
        /// NullReferenceException.
        /// </summary>
        private List<ParcialConfiguration> _parcialConfigurationList;

        #endregion

        #region Propriedades

        public List<ParcialConfiguration> ParcialConfigurationList
        {
            set { _parcialConfigurationList = value; }
        }

        #endregion

        #region Metodos

        public PrintPointParcialConfigurationMessage() : base(MessageType.ParcialSettings)
        {
        }

        /// <summary>
        /// Concatenates every setting of the list.
        /// </summary>
        public override byte[] GetData()
        {
            int position = 0;
            // Sized by GetSize, so each case below must write exactly the bytes GetSize counts for
            // that type, or later entries land out of place.
            byte[] configurationsInBytes = new byte[GetSize()];
            foreach (ParcialConfiguration configuration in _parcialConfigurationList)
            {
                // Type code in two BCD bytes, high digits first.
                configurationsInBytes[position++] = Util.Int64ToBCD((Int32)configuration.ConfigurationType)[1];
                configurationsInBytes[position++] = Util.Int64ToBCD((Int32)configuration.ConfigurationType)[0];

                switch (configuration.ConfigurationType)
                {
                    #region ParcialConfigurationType
                    case ParcialConfigurationType.DST:
                        // Start and end dates as day, month and two-byte year. Field2 is optional
                        // here; without it the end date is sent as zeros.
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x08)[0];
                        // Field1 must box a DateTime, or the unboxing cast throws
                        // InvalidCastException; day and month each fit in one BCD byte.
                        configurationsInBytes[position++] = Util.Int64ToBCD(((DateTime)configuration.Field1).Day)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD(((DateTime)configuration.Field1).Month)[0];
                        // The year takes four BCD digits, high byte first: 2024 gives 0x20 and
                        // then 0x24.
                        configurationsInBytes[position++] = Util.Int64ToBCD(((DateTime)configuration.Field1).Year)[1];
                        configurationsInBytes[position++] = Util.Int64ToBCD(((DateTime)configuration.Field1).Year)[0];
                        if (configuration.Field2 != null)
                        {
                            configurationsInBytes[position++] = Util.Int64ToBCD(((DateTime)configuration.Field2).Day)[0];
                            configurationsInBytes[position++] = Util.Int64ToBCD(((DateTime)configuration.Field2).Month)[0];
                            configurationsInBytes[position++] = Util.Int64ToBCD(((DateTime)configuration.Field2).Year)[1];
                            configurationsInBytes[position++] = Util.Int64ToBCD(((DateTime)configuration.Field2).Year)[0];
                        }
                        else
                        {
                            // Skipping the four bytes keeps the entry at 11 bytes, so the next
                            // type code lands where GetSize counted it; the new array already
                            // holds zeros there.
                            position += 4;
                        }
                        break;
                    case ParcialConfigurationType.PrinterAdvanceSize:
                        // The length byte is 1, and the value is a single BCD byte, so only values
                        // 0 to 99 can be represented.
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x01)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD((Int64)(EPrintPointAdvanceSizeType)configuration.Field1)[0];
                        break;
                    case ParcialConfigurationType.PrinterCutType:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x01)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD((Int64)(EPrintPointCutType)configuration.Field1)[0];
                        break;
                    case ParcialConfigurationType.EnergyPrinter:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x01)[0];
                        configurationsInBytes[position++] = Util.Int64ToBCD((Int64)(EPrintPointEnergyPrinter)configuration.Field1)[0];
                        break;
                    case ParcialConfigurationType.LenghtBobbin:
                        configurationsInBytes[position++] = Util.Int64ToBCD(0x01)[0];
                        // Unboxing to Byte needs Field1 to hold a boxed byte; a boxed int would
                        // throw InvalidCastException here.
                        configurationsInBytes[position++] = Util.Int64ToBCD((Byte)configuration.Field1)[0];
                        break;
                    #endregion
                }
            }
            return configurationsInBytes;
        }

        /// <summary>
        /// Size in bytes of all the settings: code, length and value of each.
        /// </summary>
        public override int GetSize()
        {
            int size = 0;
            foreach (ParcialConfiguration configuration in _parcialConfigurationList)
            {
                switch (configuration.ConfigurationType)
                {
                    case ParcialConfigurationType.DST:
                        // For DST: 2 code bytes, 1 length byte and 8 date bytes, the same count
                        // whether or not Field2 is set.
                        size += 11;
                        break;
                    case ParcialConfigurationType.PrinterAdvanceSize:
                    case ParcialConfigurationType.PrinterCutType:
                    case ParcialConfigurationType.EnergyPrinter:
                    case ParcialConfigurationType.LenghtBobbin:
                        // For each one-value setting: 2 code bytes, 1 length byte and 1 value
                        // byte.
                        size += 4;
                        break;
                }
            }
            return size;
        }

        #endregion
    }
}
