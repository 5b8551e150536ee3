/*
 * Encodes a periodic work schedule as a fixed 7-byte header followed by two bytes for each entry
 * in the business object's Turno list. The header holds the Id in two BCD bytes, the schedule
 * type, the entry count in BCD, and the start date written as ddMMyy in three BCD bytes. The size
 * is fixed in the constructor, so the list must not change length before GetData runs, because
 * entries are copied at fixed offsets.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Resources;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl
{
    [GuidAttribute("163EA365-4F05-42b6-A25B-7116C13D8673"),
    ClassInterface(ClassInterfaceType.AutoDual)]

    internal class PeriodicJourneyWorking : watchComm.api.AbstractJourneyWorking
    {
		#region  Constructors
		
		public PeriodicJourneyWorking(watchComm.business.JourneyWorking Work)
		{
			this.working = Work; 
            // Example: three entries give 7 + 3 * 2 = 13 bytes.
            LenghtMessage = 7 + (((watchComm.business.PeriodicJourneyWorking)working).Turno.Count * 2);
            
        }
		#endregion

		#region Methods

		public override int GetSize() 
		{
            return LenghtMessage;
		}

		// byteData[0] - high byte       byteData = [    0][1]
		// byteData[1] - low byte

		// byteData[2] - Tipo Jornada (01 = Temporario,
		//                             02 = Normal,
		//                             03 = Periódico )

		// byteData[3] - número de turnos	

		public override byte[] GetData() 
		{
            byte ucNumeroTurnos = System.Convert.ToByte(((watchComm.business.PeriodicJourneyWorking)this.working).Turno.Count);
            // Rejects fewer than 2 or more than 60 entries; above 255, Convert.ToByte already
            // throws OverflowException.
            if (ucNumeroTurnos < 2 || ucNumeroTurnos > 60)
            {
                throw new System.Exception("período inválido");
            }
            byte[] PacketData = new byte[this.LenghtMessage];

			byte[] bk = Util.Int64ToBCD(((watchComm.business.PeriodicJourneyWorking) this.working).Id); 
			Array.Reverse(bk);
			// Copies the reversed BCD bytes so they end at index 1 and leaves any unused leading
			// byte zero; a result longer than two bytes gives a negative start index, and
			// Array.Copy throws.
			Array.Copy(bk, 0, PacketData, 2 - bk.Length, bk.Length);

            PacketData[2] = Convert.ToByte(this.Working.TypeWorking);
            PacketData[3] = Util.Int64ToBCD(ucNumeroTurnos)[0];

            // Example: 5 March 2024 gives "050324", parsed as 50324. The leading zero is lost, but
            // the copy that ends at byte 6 leaves the leading positions zero.
            Int64 dataInt = System.Convert.ToInt64(((watchComm.business.PeriodicJourneyWorking)this.working).DataInicio.ToString("ddMMyy"));

            bk = Util.Int64ToBCD(dataInt);
            Array.Reverse(bk);
            Array.Copy(bk, 0, PacketData, 7 - bk.Length, bk.Length);

            // Each entry is copied to end just before iCountByte, so the first lands in bytes 7-8,
            // the next in 9-10, and so on.
            byte iCountByte = 9;

            foreach (short i in ((watchComm.business.PeriodicJourneyWorking)this.working).Turno)
            {
                bk = Util.Int64ToBCD(i);
                Array.Reverse(bk);
                Array.Copy(bk, 0, PacketData, iCountByte - bk.Length, bk.Length);
                iCountByte = (byte)(iCountByte + 2);
            }

            return PacketData;
		}
		#endregion    
    }
}
