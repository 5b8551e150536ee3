/*
 * Builds the fixed 50-byte payload of the printer-ticket programming command. The caller sets
 * Card, Name and Id, then GetData packs them into one array, and GetSize reports the same fixed
 * length.
 */
using System;
using System.Text;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Fifty-byte payload: the card code as twenty BCD digits (left-padded with zeros) in ten
    /// bytes, then the name and the id, each space-padded or cut to 20 ASCII characters.
    /// </summary>
    internal class GenericProgrammPrinterTicketMessage : AbstractMessage
    {
        public const int GENERIC_PROGRAMM_PRINTER_TICKET_SIZE = 50;
        private const int CARD_SIZE = 10;
        private const int TEXT_SIZE = 20;

        private string card;
        private string name;
        private string id;

        public string Card
        {
            get { return card; }
            set { card = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public GenericProgrammPrinterTicketMessage()
            : base(MessageType.ProgrammPrinterTicket)
        {
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[GENERIC_PROGRAMM_PRINTER_TICKET_SIZE];

            // Bytes 0-9 hold the card. The card is left-padded to twenty digits before packing, so
            // "123" becomes "00000000000000000123". Only ten bytes are copied. A null card throws
            // on PadLeft, and the same applies to name and id below.
            Array.Copy(Util.DataToBCD(card.PadLeft(CARD_SIZE * 2, '0')), data, CARD_SIZE);
            // Bytes 10-29 hold the name. Padding and then Substring make exactly 20 characters:
            // "Ana" gets 17 trailing spaces, and a 25-character name is cut to 20. ASCII encoding
            // gives one byte per character.
            Encoding.ASCII.GetBytes(name.PadRight(TEXT_SIZE, ' ').Substring(0, TEXT_SIZE)).CopyTo(data, CARD_SIZE);
            // Bytes 30-49 hold the id, fitted to 20 characters the same way.
            Encoding.ASCII.GetBytes(id.PadRight(TEXT_SIZE, ' ').Substring(0, TEXT_SIZE)).CopyTo(data, CARD_SIZE + TEXT_SIZE);

            return data;
        }

        public override int GetSize()
        {
            return GENERIC_PROGRAMM_PRINTER_TICKET_SIZE;
        }
    }
}
