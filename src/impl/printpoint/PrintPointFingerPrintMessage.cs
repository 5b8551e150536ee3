/*
 * Carries one fingerprint record for a PIS in both directions. The internal send constructor marks
 * the object for output, and GetSize and GetData then build a payload whose shape depends on the
 * credential action, the message type to send and the sensor. The byte-array constructor decodes a
 * device reply and marks the object as received, after which GetData throws. Generic sends cut the
 * template into blocks chosen by BlockSize and BlockNumber. GetData sizes its buffer by calling
 * GetSize, so the two must agree on every branch, and a send object needs PIS and FingerPrint set
 * non-null before either is called.
 */
using System;
using System.Linq;
using zkemkeeper;
using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("A1C2D02C-C9AB-4c16-9F3C-2BC30862C8F7")]
    public class PrintPointFingerPrintMessage : AbstractMessage
    {
        public const int PARTIAL_MESSAGE_SIZE = 1;

        /// <summary>
        /// Records which constructor built the object; GetData checks it to refuse encoding a
        /// received message.
        /// </summary>
        private EPrintPointAccessTypeClass _printPointAccessTypeClass;

        private String _fingerPrint;
        public String FingerPrint
        {
            get { return _fingerPrint; }
            set { _fingerPrint = value; }
        }

        private EFingerPrintType _fingerprintTypeOne;
        public EFingerPrintType FingerprintTypeOne
        {
            get { return _fingerprintTypeOne; }
            set { _fingerprintTypeOne = value; }
        }

        private EFingerPrintType _fingerprintTypeTwo;
        public EFingerPrintType FingerprintTypeTwo
        {
            get { return _fingerprintTypeTwo; }
            set { _fingerprintTypeTwo = value; }
        }

        private EFingerPrintHand _fingerPrintHandOne;
        public EFingerPrintHand FingerPrintHandOne
        {
            get { return _fingerPrintHandOne; }
            set { _fingerPrintHandOne = value; }
        }

        private EFingerPrintHand _fingerPrintHandTwo;
        public EFingerPrintHand FingerPrintHandTwo
        {
            get { return _fingerPrintHandTwo; }
            set { _fingerPrintHandTwo = value; }
        }

        private EfingerPrintSensor _fingerPrintSensor;
        public EfingerPrintSensor FingerPrintSensor
        {
            get { return _fingerPrintSensor; }
            set { _fingerPrintSensor = value; }
        }

        private short _blocksQuantity;
        internal short BlocksQuantity
        {
            get { return _blocksQuantity; }
            set { _blocksQuantity = value; }
        }

        /// <summary>
        /// One-based: block n starts at character BlockSize*2*(n-1) of FingerPrint, because GetSize
        /// counts two characters per byte. A value of 0 gives a negative start, and a value past
        /// the template's end gives a start beyond it; both make Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private short _blockNumber;
        internal short BlockNumber
        {
            get { return _blockNumber; }
            set { _blockNumber = value; }
        }

        /// <summary>
        /// Block size in bytes; one block spans twice as many characters of FingerPrint.
        /// </summary>
        private short _blockSize;
        public short BlockSize
        {
            get { return _blockSize; }
            set { _blockSize = value; }
        }

        private String _pis;
        public String PIS
        {
            get { return _pis; }
            set { _pis = value; }
        }

        /// <summary>
        /// Decides whether the send carries fingerprint data. Only Update adds the type byte and
        /// the template; any other action sends just the action byte and the PIS.
        /// </summary>
        private CredentialListActionType _fingerPrintHandlesType;
        internal CredentialListActionType FingerPrintHandlesType
        {
            get { return _fingerPrintHandlesType; }
            set { _fingerPrintHandlesType = value; }
        }

        /// <summary>
        /// Chooses the send layout. HandlesFingerPrintGeneric adds sensor, block number and block
        /// count and sends one block; any other value sends the whole template after one type byte.
        /// </summary>
        private MessageType _messageTypeToSend;

        internal PrintPointFingerPrintMessage(MessageType messageTypeToSend) : base(MessageType.HandlesFingerPrint)
        {
            _printPointAccessTypeClass = EPrintPointAccessTypeClass.SendMessage;
            _messageTypeToSend = messageTypeToSend;
        }

        internal PrintPointFingerPrintMessage(byte[] data, MessageType responseMessageType) : base(MessageType.HandlesFingerPrint)
        {
            // Reply layout: six BCD bytes of PIS, then a byte holding the two type digits. Generic
            // replies add sensor, block number and block count bytes, and the template follows.
            short baseLength = 6;
            short dataLength = 0;
            byte[] piscBuffer = new byte[6];

            _printPointAccessTypeClass = EPrintPointAccessTypeClass.ReceiveMessage;

            // The template is everything after the seven header bytes, less three more for a
            // generic reply; for example, a 40-byte generic reply leaves 30 bytes.
            dataLength = (short)(data.Length - piscBuffer.Length - 1);
            if (responseMessageType == MessageType.GenericFingerPrintResponse)
            {
                dataLength -= 3;
            }
            byte[] tempDataBuffer = new byte[dataLength];
            

            System.Array.Copy(data, piscBuffer, 6);
            // The six PIS bytes are reversed before decoding. Leading zeros are lost because the
            // value becomes a number before it becomes a string.
            System.Array.Reverse(piscBuffer);
            this._pis = Util.BCDtoInt64(piscBuffer).ToString();

            String dataString;
            byte[] buffer = new byte[1];
            // baseLength is post-incremented on each read, so it always points at the next unread
            // byte; after this read it is 7.
            System.Array.Copy(data, baseLength++, buffer, 0, 1);
            dataString = Util.BCDToData(buffer);            

            // The decoded byte yields two digit characters, one per fingerprint. Enum.Parse
            // accepts each digit as a numeric enum value.
            this._fingerprintTypeOne = (EFingerPrintType)EFingerPrintType.Parse(typeof(EFingerPrintType), dataString.Substring(0, 1));
            this._fingerprintTypeTwo = (EFingerPrintType)EFingerPrintType.Parse(typeof(EFingerPrintType), dataString.Substring(1, 1));

            if (responseMessageType == MessageType.GenericFingerPrintResponse)
            {
                // A generic reply reuses the same two digits for the hands, so hands and types end
                // up with matching numeric values.
                this._fingerPrintHandOne = (EFingerPrintHand)EFingerPrintHand.Parse(typeof(EFingerPrintHand), dataString.Substring(0, 1));
                this._fingerPrintHandTwo = (EFingerPrintHand)EFingerPrintHand.Parse(typeof(EFingerPrintHand), dataString.Substring(1, 1));

                buffer = new byte[1];
                System.Array.Copy(data, baseLength++, buffer, 0, 1);
                this._fingerPrintSensor = (EfingerPrintSensor)EfingerPrintSensor.Parse(typeof(EfingerPrintSensor), Util.BCDToData(buffer));

                buffer = new byte[1];
                System.Array.Copy(data, baseLength++, buffer, 0, 1);
                this._blockNumber = Int16.Parse(Util.BCDToData(buffer));

                buffer = new byte[1];
                System.Array.Copy(data, baseLength++, buffer, 0, 1);
                this._blocksQuantity = Int16.Parse(Util.BCDToData(buffer));
            }

            // Non-generic replies, and generic replies from sensors other than Fugitsu, copy the
            // template in one piece starting at baseLength, which is 7 or 10 here.
            if ((responseMessageType != MessageType.GenericFingerPrintResponse) || (this._fingerPrintSensor != EfingerPrintSensor.Fugitsu))
            {
                System.Array.Copy(data, baseLength, tempDataBuffer, 0, tempDataBuffer.Length);
                _fingerPrint = Util.BCDToData(tempDataBuffer);
            }
            else
            {
                // A Fugitsu generic reply holds two length-prefixed templates, each preceded by a
                // gap byte that is skipped. With a first length of 3, byte 10 is skipped, the
                // first piece occupies bytes 11 to 14, byte 15 is skipped and the second length
                // byte sits at 16. Each copied piece keeps its length byte.
                baseLength++;
                tempDataBuffer = new byte[data[baseLength] + 1];
                System.Array.Copy(data, baseLength, tempDataBuffer, 0, tempDataBuffer.Length);
                _fingerPrint = Util.BCDToData(tempDataBuffer);

                baseLength += data[baseLength];
                baseLength++;
                baseLength++;
                tempDataBuffer = new byte[data[baseLength] + 1];
                System.Array.Copy(data, baseLength, tempDataBuffer, 0, tempDataBuffer.Length);
                _fingerPrint += Util.BCDToData(tempDataBuffer);
            }
        }

        public override byte[] GetData()
        {
            // A received object has no send layout, so encoding is refused with
            // NotImplementedException.
            if (_printPointAccessTypeClass == EPrintPointAccessTypeClass.ReceiveMessage)
            {
                // ReceiveMessage
                throw new NotImplementedException();
            }
            else
            {
                // SendMessage
                int offset = 0;
                // The whole-template encoding is kept only by non-generic Update sends; the
                // generic branch replaces it with one block, and other actions send no template.
                byte[] tempDataBuffer = Util.DataToBCD(_fingerPrint);
                byte[] piscBuffer = new byte[0];
                string piscHeader = "99";
                string piscNumber = "";
                int indexFingerPrintOne;
                int indexFingerPrintTwo;
                byte[] completeBuffer;

                // An empty PIS adds no PIS bytes. Otherwise the PIS is left-padded with zeros to
                // 12 digits, cut to its first 12 and prefixed with 99, so PIS 12345 becomes
                // 99000000012345 before BCD encoding.
                if (_pis.Length > 0)
                {
                    piscBuffer = new byte[7];
                    piscNumber = piscHeader + _pis.PadLeft(12, Char.Parse("0")).Substring(0, 12);
                    // Bytes 5 down to 0 of the encoding are kept in that order. The seventh slot
                    // of piscBuffer stays zero and the loop below skips it, which matches the six
                    // PIS bytes GetSize counts.
                    piscBuffer[0] = Util.Int64ToBCD(Int64.Parse(piscNumber))[5];
                    piscBuffer[1] = Util.Int64ToBCD(Int64.Parse(piscNumber))[4];
                    piscBuffer[2] = Util.Int64ToBCD(Int64.Parse(piscNumber))[3];
                    piscBuffer[3] = Util.Int64ToBCD(Int64.Parse(piscNumber))[2];
                    piscBuffer[4] = Util.Int64ToBCD(Int64.Parse(piscNumber))[1];
                    piscBuffer[5] = Util.Int64ToBCD(Int64.Parse(piscNumber))[0];
                }

                byte[] buffer = new byte[this.GetSize()];

                // The first byte is the credential action's numeric value, converted to text and
                // back to feed the BCD encoder.
                buffer[offset++] = Util.Int64ToBCD(Int64.Parse(((byte)_fingerPrintHandlesType).ToString()))[0];
                for (int i = 0; i < (piscBuffer.Length - 1); i++)
                {
                    buffer[offset++] = piscBuffer[i];
                }

                if (_fingerPrintHandlesType == CredentialListActionType.Update)
                {
                    if (_messageTypeToSend == MessageType.HandlesFingerPrintGeneric)
                    {
                        // For Fugitsu, the type byte carries the two hand digits instead of the
                        // two type digits; hands 1 and 2 give the BCD of 12.
                        if (_fingerPrintSensor == EfingerPrintSensor.Fugitsu)
                        {
                            buffer[offset++] = Util.Int64ToBCD(Int64.Parse(((byte)_fingerPrintHandOne).ToString() + ((byte)_fingerPrintHandTwo).ToString()))[0];
                        }
                        else
                        {
                            buffer[offset++] = Util.Int64ToBCD(Int64.Parse(((byte)_fingerprintTypeOne).ToString() + ((byte)_fingerprintTypeTwo).ToString()))[0];
                        }
                        buffer[offset++] = Util.Int64ToBCD(Int64.Parse(((byte)_fingerPrintSensor).ToString()))[0];
                        buffer[offset++] = Util.Int64ToBCD(Int64.Parse(_blockNumber.ToString()))[0];
                        buffer[offset++] = Util.Int64ToBCD(Int64.Parse(_blocksQuantity.ToString()))[0];
                        // Selects block BlockNumber from the template. The last block may be
                        // shorter than BlockSize*2 characters and is taken to the end; with
                        // BlockSize 100 and BlockNumber 2, characters 200 to 399 are sent, or
                        // fewer at the end.
                        if (_fingerPrint.Substring(((_blockSize * 2 * _blockNumber) - (_blockSize * 2))).Length < (_blockSize * 2))
                        {
                            tempDataBuffer = Util.DataToBCD(_fingerPrint.Substring((_blockSize * 2 * _blockNumber) - (_blockSize * 2)));
                        }
                        else
                        {
                            tempDataBuffer = Util.DataToBCD(_fingerPrint.Substring((_blockSize * 2 * _blockNumber) - (_blockSize * 2), (_blockSize * 2)));
                        }
                        
                        // The Fugitsu block holds two length-prefixed templates. They are spread
                        // into a buffer two bytes longer so that a zero byte precedes each:
                        // [3,a,b,c,2,d,e] becomes [0,3,a,b,c,0,2,d,e], the same gap bytes the
                        // receive constructor skips.
                        if (_fingerPrintSensor == EfingerPrintSensor.Fugitsu)
                        {
                            indexFingerPrintOne = tempDataBuffer[0];
                            completeBuffer = new byte[tempDataBuffer.Length + 2];
                            Array.Copy(tempDataBuffer, 0, completeBuffer, 1, indexFingerPrintOne + 1);
                            indexFingerPrintTwo = tempDataBuffer[indexFingerPrintOne + 1];
                            Array.Copy(tempDataBuffer, (indexFingerPrintOne + 1), completeBuffer, (indexFingerPrintOne + 3), indexFingerPrintTwo + 1);
                            tempDataBuffer = completeBuffer;            
                        }

                    }
                    else
                    {
                        // A non-generic Update sends one type byte built from the two type digits,
                        // then the whole template.
                        buffer[offset++] = Util.Int64ToBCD(Int64.Parse(((byte)_fingerprintTypeOne).ToString() + ((byte)_fingerprintTypeTwo).ToString()))[0];
                    }
                    foreach (byte b in tempDataBuffer)
                    {
                        buffer[offset++] = b;
                    }
                }
                return (buffer);
            }
        }

        /// <summary>
        /// Counts the action byte, six PIS bytes when PIS is non-empty and, for Update, the type
        /// byte; the branches below add the template share exactly as GetData fills it.
        /// </summary>
        public override int GetSize()
        {
            int dataSize = 1 + (_pis.Length > 0 ? 6 : 0) + ((_fingerPrintHandlesType != CredentialListActionType.Update) ? 0 : 1);
            if (_fingerPrintHandlesType == CredentialListActionType.Update)
            {
                if (_messageTypeToSend == MessageType.HandlesFingerPrintGeneric)
                {                    
                    dataSize += 3;
                    if (_fingerPrintSensor == EfingerPrintSensor.Fugitsu)
                    {
                        // Four placeholder characters stand for the two gap bytes GetData inserts,
                        // so length includes them. The template is trimmed back straight after,
                        // leaving FingerPrint as it was.
                        _fingerPrint += "xxxx";
                    }
                    int length = _fingerPrint.Substring((_blockSize * 2 * _blockNumber) - (_blockSize * 2)).Length;                    
                    if (_fingerPrintSensor == EfingerPrintSensor.Fugitsu)
                    {
                        _fingerPrint = _fingerPrint.Substring(0, _fingerPrint.Length - 4);
                    }
                    // A short last block rounds an odd character count up, so 5 characters make 3
                    // bytes.
                    if (length < (_blockSize * 2))
                    {
                        length += (length % 2 > 0) ? 1 : 0;
                        dataSize += (length / 2);
                    }
                    else
                    {
                        // A Fujitsu block also carries the two gap bytes that GetData inserts,
                        // counted in length by the four extra digits.
                        dataSize += (_fingerPrintSensor == EfingerPrintSensor.Fugitsu) ? Math.Min(length / 2, _blockSize + 2) : _blockSize;
                    }
                }
                else
                {
                    // The whole template counts one byte per two characters, rounded up.
                    dataSize += _fingerPrint.Length / 2 + (_fingerPrint.Length % 2 > 0 ? 1 : 0);
                }
            }
            return (dataSize);
        }

        public override String ToString()
        {
            String str = "Handles FingerPrint Message";
            str += "\nPIS: " + _pis;
            str += "\nFingerPrint: " + _fingerPrint;
            return str;
        }
    }
}
