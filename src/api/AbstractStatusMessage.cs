using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.api
{
    /// <summary>
    /// This class represents the bio status message receveid from the watch
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("7DEF2C64-9787-4873-9628-714ABBE4CC9D")]
    public abstract class AbstractStatusMessage : AbstractMessage
    {

        // the firmware data for this watch
        private string firmwareVersion;

        //	the size of records buffer
        private uint recordsSize;

        // the number of records in the buffer
        private uint recordsCount;

        // the size of card list
        private uint cardListSize;

        // the number of cards in the list
        private uint cardsInList;

        //the watch date and time
        private DateTime date;

        // the check type
        private byte checkType;

        // if the records denied access are being logged
        private bool recordDeniedAccess;

        // get/sets the firmware version
        public string FirmwareVersion
        {
            get { return firmwareVersion; }
            set { firmwareVersion = value; }
        }

        // get/sets the records buffer size
        public uint RecordsSize
        {
            get { return recordsSize; }
            set { recordsSize = value; }
        }

        // get/sets the number of records in the buffer
        public uint RecordsCount
        {
            get { return recordsCount; }
            set { recordsCount = value; }
        }

        // get/sets the size of the card list
        public uint CardListSize
        {
            get { return cardListSize; }
            set { cardListSize = value; }
        }

        // get/sets the number of cards in the list
        public uint CardsInList
        {
            get { return cardsInList; }
            set { cardsInList = value; }
        }

        // get/sets the date
        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        // get/sets the check type
        public byte CheckType
        {
            get { return checkType; }
            set { checkType = value; }
        }

        //get/sets if the denied access records are set
        public bool RecordDeniedAccess
        {
            get { return recordDeniedAccess; }
            set { recordDeniedAccess = value; }
        }

        /// <summary>
        /// Constructor that receives all the fields of the status message
        /// </summary>
        /// <param name="firmwareVersion">the firmware version</param>
        /// <param name="recordsSize">the size of the records buffer</param>
        /// <param name="recordsCount">the number of records in the buffer</param>
        /// <param name="cardListSize">the size of the card list</param>
        /// <param name="date">the watch date and time</param>
        /// <param name="checkType">the check type</param>
        /// <param name="recordDeniedAccess">if it's recording the denied access's' records</param>
        public AbstractStatusMessage(String firmwareVersion, uint recordsSize, uint recordsCount,
            uint cardListSize, DateTime date, byte checkType, bool recordDeniedAccess)
            : base(MessageType.StatusResponse)
        {
            // Every field goes through its property, so code added to a setter also runs here.
            this.FirmwareVersion = firmwareVersion;
            this.RecordsSize = recordsSize;
            this.RecordsCount = recordsCount;
            this.CardListSize = cardListSize;
            this.Date = date;
            this.CheckType = checkType;
            this.RecordDeniedAccess = recordDeniedAccess;
        }//end of parametized constructor

        /// <summary>
        /// An default constructor for this class
        /// don't include parameters
        /// </summary>
        public AbstractStatusMessage()
            : base(MessageType.StatusResponse)
        {
            // With no data the firmware version is null and the date is the local time when the
            // object was built, not the watch time.
            this.FirmwareVersion = null;
            this.RecordsSize = 0;
            this.RecordsCount = 0;
            this.CardListSize = 0;
            this.Date = DateTime.Now;
            this.CheckType = 0;
            this.RecordDeniedAccess = false;
        }//end of constructor

        /// <summary>
        /// Override the ToString message
        /// </summary>
        /// <returns>A string representation of this STATUS object</returns>
        public override String ToString()
        {
            string toString = "Status Message";

            toString = toString + "\nWatch firmware version: " + this.firmwareVersion;
            // The date is formatted with the current culture, so the text differs from machine to
            // machine.
            toString = toString + "\nDate: " + this.date.ToString();
            toString = toString + "\nRecords buffer size: " + this.recordsSize;
            toString = toString + "\nCount of records: " + this.recordsCount;
            toString = toString + "\nCard list size: " + this.cardListSize;
            toString = toString + "\nCheck type: " + this.checkType;
            toString = toString + "\nRecording denied access: " + this.recordDeniedAccess;

            return toString;
        }//end of overriden ToString


    }//end of AbstractStatusMessage
}//end of namespace
