using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// One card of the card list: the code as 20 BCD digits in 10 bytes (high byte first, as
    /// GenericRemoveItemCardList sends it), the six access counters, the way, the password as 6
    /// BCD digits in 3 bytes and the master level (Card.MasterCard: 2 or 0); 21 bytes.
    /// </summary>
    internal class GenericCardList : AbstractCardList
    {
        private const int GENERIC_CARD_LIST_SIZE = 21;

        public override byte[] GetData()
        {
            byte[] data = new byte[GENERIC_CARD_LIST_SIZE];

            byte[] code = Util.DataToBCD(Card.Code.PadLeft(20, '0'));
            Array.Copy(code, 0, data, 0, 10);

            data[10] = Card.CounterAccess.Counter_Access1;
            data[11] = Card.CounterAccess.Counter_Access2;
            data[12] = Card.CounterAccess.Counter_Access3;
            data[13] = Card.CounterAccess.Counter_Access4;
            data[14] = Card.CounterAccess.Counter_Access5;
            data[15] = Card.CounterAccess.Counter_Access6;
            data[16] = Card.Way;

            byte[] password = Util.DataToBCD(Card.PassWord.ToString().PadLeft(6, '0'));
            Array.Copy(password, 0, data, 17, 3);
            data[20] = (byte)Card.MasterCard;

            return data;
        }

        public override int GetSize()
        {
            return GENERIC_CARD_LIST_SIZE;
        }
    }
}
