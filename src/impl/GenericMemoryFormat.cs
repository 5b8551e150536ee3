/*
 * Converts the watch's memory-format settings between a business.MemoryFormat object and a byte
 * layout. One constructor parses a received 60-byte block. The other two prepare an outgoing
 * 26-byte message, which GetData builds from the stored format. Both directions use the same
 * order: single-byte flags and counts first, then multi-byte capacities with their bytes reversed,
 * then the small counts and the card check type. The parsing constructor fills the MemoryFormat
 * property, while GetData reads the _memoryFormat field.
 */
using System;

using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl
{
    [Guid("3503D08C-0DA8-445c-A247-1A1BEC98E424")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class GenericMemoryFormat : AbstractMemoryFormat 
    {           
        public const int BIOPOINT_MEMORYFORMAT_MESSAGE_SIZE = 60;

        /// <summary>
        /// Only a block of exactly 60 bytes is accepted; null or any other length throws
        /// NotSupportedException. Just the first 26 bytes are read and the rest are ignored.
        /// </summary>
        public GenericMemoryFormat(byte[] data)
        { 
            
            if ((data == null) || (data.Length != BIOPOINT_MEMORYFORMAT_MESSAGE_SIZE))
                throw new NotSupportedException();

            MemoryFormat = new business.MemoryFormat();

            byte[] dataBCD = new byte[1];
            
            dataBCD[0] = data[0];
            MemoryFormat.MaxDigitCard = (byte)Util.BCDtoInt32(dataBCD);

            dataBCD[0] = data[1];
            // Each flag byte counts as true for any converted value other than zero.
            MemoryFormat.HasWork = (Util.BCDtoInt32(dataBCD)==0)? false: true;

            dataBCD[0] = data[2];
            MemoryFormat.HasMessage = (Util.BCDtoInt32(dataBCD) == 0) ? false : true;
             
            dataBCD[0] = data[3];
            MemoryFormat.HasWay = (Util.BCDtoInt32(dataBCD) == 0) ? false : true;

            dataBCD[0] = data[4];
            MemoryFormat.CounterAccess = (byte)Util.BCDtoInt32(dataBCD);

            dataBCD[0] = data[5];
            MemoryFormat.HasPassword = (Util.BCDtoInt32(dataBCD) == 0) ? false : true;

            dataBCD = new byte[3];

            // Multi-byte capacities arrive with their bytes in reverse order. Bytes 6, 7 and 8,
            // for example, are passed to Util.BCDtoInt32 as 8, 7, 6.
            dataBCD[0] = data[8];
            dataBCD[1] = data[7];
            dataBCD[2] = data[6];
            MemoryFormat.QuantityMaxCard = (short)Util.BCDtoInt32(dataBCD);

            dataBCD[0] = data[11];
            dataBCD[1] = data[10];
            dataBCD[2] = data[9];
            MemoryFormat.QuantityMaxAlternativeId = (short)Util.BCDtoInt32(dataBCD);

            dataBCD = new byte[2];

            dataBCD[0] = data[13];
            dataBCD[1] = data[12];
            MemoryFormat.QuantityMaxWeeklyWork = (short)Util.BCDtoInt32(dataBCD);
            dataBCD[0] = data[15];
            dataBCD[1] = data[14];
            MemoryFormat.QuantityMaxMonthlyWork = (short)Util.BCDtoInt32(dataBCD);
            dataBCD[0] = data[17];
            dataBCD[1] = data[16];
            MemoryFormat.QuantityMaxPeriodicWork = (short)Util.BCDtoInt32(dataBCD);
            dataBCD[0] = data[19];
            dataBCD[1] = data[18];
            MemoryFormat.QuantityMaxShiftTable = (byte)Util.BCDtoInt32(dataBCD);

            dataBCD = new byte[1];

            dataBCD[0] = data[20];
            MemoryFormat.QuantityMaxAlarmRing = (byte)Util.BCDtoInt32(dataBCD);

            dataBCD[0] = data[21];
            MemoryFormat.QuantityMaxHoliday = (byte)Util.BCDtoInt32(dataBCD);

            dataBCD[0] = data[22];
            MemoryFormat.QuantityMaxFunction = (byte)Util.BCDtoInt32(dataBCD);

            dataBCD[0] = data[23];
            MemoryFormat.MaxMessageUser = (byte)Util.BCDtoInt32(dataBCD);

            dataBCD[0] = data[24];
            MemoryFormat.MinDigitCard = (byte)Util.BCDtoInt32(dataBCD);

            dataBCD[0] = data[25];

            // 0 selects NoCheck and 1 selects Modulo11; every other value, not only 2, selects
            // Modulo10.
            if (Util.BCDtoInt32(dataBCD) == 0)
                MemoryFormat.TypeCheck = TypeCheckCard.NoCheck;
            else
                if (Util.BCDtoInt32(dataBCD) == 1)
                    MemoryFormat.TypeCheck = TypeCheckCard.Modulo11;
                else
                    MemoryFormat.TypeCheck = TypeCheckCard.Modulo10;


        }

        /// <summary>
        /// Outgoing messages are 26 bytes, the same span of fields the parsing constructor reads.
        /// </summary>
        public GenericMemoryFormat():base(MessageType.MemoryFormat)
        {            
            LenghtMessage = 26;            
        }

        public GenericMemoryFormat(business.MemoryFormat MemoryFormat)
            : base(MessageType.MemoryFormat)
        {
            LenghtMessage = 26;
            _memoryFormat = MemoryFormat;
        }  
       

        #region IProtocolCommons Members

        public override int GetSize()
        {
            return LenghtMessage;
        }

        public override byte[] GetData()
        {
            byte[] DadosOut = new byte[LenghtMessage];
            byte[] valor;

            // The write cursor starts at 1 because byte 0 is filled by the Array.Copy below. Any
            // BCD bytes beyond the first that it copies are overwritten by the writes that follow.
            int cont = 1;
            
            valor = Util.Int64ToBCD(_memoryFormat.MaxDigitCard);
            Array.Copy(valor, 0, DadosOut, 0, valor.Length);
                        
            // Flags are written as raw 1 or 0, which the parser reads back as true for nonzero.
            DadosOut[cont++] = (byte)(_memoryFormat.HasWork ? 1 : 0);
            DadosOut[cont++] = (byte)(_memoryFormat.HasMessage ? 1 : 0);
            DadosOut[cont++] = (byte)(_memoryFormat.HasWay ? 1 : 0);
            DadosOut[cont++] = Util.Int64ToBCD(_memoryFormat.CounterAccess)[0]; 
            DadosOut[cont++] = (byte)(_memoryFormat.HasPassword? 1 : 0);

            valor = null;

            string parcial = "";

            // The count is left-padded to six digits and prefixed with "99". A QuantityMaxCard of
            // 500 gives "99000500", which is then converted to the number 99000500.
            parcial = "99" +_memoryFormat.QuantityMaxCard.ToString().PadLeft(6,char.Parse("0"));
                                  
            valor = new byte[3];
            // Elements 2, 1 and 0 of the BCD result are placed in that order, the mirror of the
            // reversed reads in the parsing constructor.
            valor[0] = Util.Int64ToBCD(Convert.ToInt64(parcial))[2];           
            valor[1] = Util.Int64ToBCD(Convert.ToInt64(parcial))[1];
            valor[2] = Util.Int64ToBCD(Convert.ToInt64(parcial))[0];
            
            for(int i=0;i<valor.Length;i++)
                DadosOut[cont++] = valor[i];

            parcial = "99" + _memoryFormat.QuantityMaxAlternativeId.ToString().PadLeft(6, char.Parse("0"));

            valor = new byte[3];
            valor[0] = Util.Int64ToBCD(Convert.ToInt64(parcial))[2];
            valor[1] = Util.Int64ToBCD(Convert.ToInt64(parcial))[1]; 
            valor[2] = Util.Int64ToBCD(Convert.ToInt64(parcial))[0];

            for (int i = 0; i < valor.Length; i++)
                DadosOut[cont++] = valor[i];

            // Padding only adds digits and never trims them, so 32767 gives "9932767". A negative
            // count pads to something like "0000-5", which Convert.ToInt64 rejects with
            // FormatException.
            parcial = "99" + _memoryFormat.QuantityMaxWeeklyWork.ToString().PadLeft(4, char.Parse("0"));

            valor = new byte[2]; 
            valor[0] = Util.Int64ToBCD(Convert.ToInt64(parcial))[1];
            valor[1] = Util.Int64ToBCD(Convert.ToInt64(parcial))[0];

            for (int i = 0; i < valor.Length; i++)
                DadosOut[cont++] = valor[i];

            parcial = "99" + _memoryFormat.QuantityMaxMonthlyWork.ToString().PadLeft(4, char.Parse("0"));

            valor = new byte[2];
            valor[0] = Util.Int64ToBCD(Convert.ToInt64(parcial))[1];
            valor[1] =Util.Int64ToBCD(Convert.ToInt64(parcial))[0] ;

            for (int i = 0; i < valor.Length; i++)
                DadosOut[cont++] = valor[i];

            parcial = "99" + _memoryFormat.QuantityMaxPeriodicWork.ToString().PadLeft(4, char.Parse("0"));

            valor = new byte[2];
            valor[0] = Util.Int64ToBCD(Convert.ToInt64(parcial))[1];
            valor[1] = Util.Int64ToBCD(Convert.ToInt64(parcial))[0];

            for (int i = 0; i < valor.Length; i++)
                DadosOut[cont++] = valor[i];

            parcial = "99" + _memoryFormat.QuantityMaxShiftTable.ToString().PadLeft(4, char.Parse("0"));

            valor = new byte[2];
            valor[0] = Util.Int64ToBCD(Convert.ToInt64(parcial))[1];
            valor[1] = Util.Int64ToBCD(Convert.ToInt64(parcial))[0];

            for (int i = 0; i < valor.Length; i++)
                DadosOut[cont++] = valor[i];
            
            // For these one-byte counts only element 0 of the BCD result is kept.
            DadosOut[cont++] = Util.Int64ToBCD(_memoryFormat.QuantityMaxAlarmRing)[0];
            DadosOut[cont++] = Util.Int64ToBCD(_memoryFormat.QuantityMaxHoliday)[0];
            DadosOut[cont++] = Util.Int64ToBCD(_memoryFormat.QuantityMaxFunction)[0];
            DadosOut[cont++] = Util.Int64ToBCD(_memoryFormat.MaxMessageUser)[0];
            DadosOut[cont++] = Util.Int64ToBCD(_memoryFormat.MinDigitCard)[0];

            // The enum value is written as a raw byte, and the parser maps it back as 0, 1 or
            // anything else.
            DadosOut[cont++] = (byte)_memoryFormat.TypeCheck;

            // The writes end with the cursor at 26, so every byte of the buffer has been set.
            return DadosOut;
        }

        #endregion
    }
}
