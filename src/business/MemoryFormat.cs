using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// How the watch's memory is divided: card number sizes, the features in use and the
    /// maximum number of each kind of item.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class MemoryFormat
    {
        private byte _maxDigitCard;
        private bool _hasWork;
        private bool _hasMessage;
        private bool _hasWay;
        private byte _counterAccess;
        private bool _hasPassword;
        private short _quantityMaxCard;
        private short _quantityMaxAlternativeId;
        private short _quantityMaxWeeklyWork;
        private short _quantityMaxMonthlyWork;
        private short _quantityMaxPeriodicWork;
        private byte _quantityMaxShiftTable;
        private byte _quantityMaxAlarmRing;
        private byte _quantityMaxHoliday;
        private byte _quantityMaxFunction;
        private byte _maxMessageUser;
        private byte _minDigitCard;
        private TypeCheckCard _typeCheck;

        #region Properties
        /// <summary>
        /// Maximum number of card digits.
        /// </summary>
        public byte MaxDigitCard
        {
            get { return _maxDigitCard; }
            set { _maxDigitCard = value; }
        }

        /// <summary>
        /// Whether working journeys are used.
        /// </summary>
        public bool HasWork
        {
            get { return _hasWork; }
            set { _hasWork = value; }
        }

        /// <summary>
        /// Whether user messages are used.
        /// </summary>
        public bool HasMessage
        {
            get { return _hasMessage; }
            set { _hasMessage = value; }
        }

        /// <summary>
        /// Whether the card way is used.
        /// </summary>
        public bool HasWay
        {
            get { return _hasWay; }
            set { _hasWay = value; }
        }

        /// <summary>
        /// Access counter setting.
        /// </summary>
        public byte CounterAccess
        {
            get { return _counterAccess; }
            set { _counterAccess = value; }
        }

        /// <summary>
        /// Whether passwords are used.
        /// </summary>
        public bool HasPassword
        {
            get { return _hasPassword; }
            set { _hasPassword = value; }
        }

        /// <summary>
        /// Maximum number of cards.
        /// </summary>
        public short QuantityMaxCard
        {
            get { return _quantityMaxCard; }
            set { _quantityMaxCard = value; }
        }

        /// <summary>
        /// Maximum number of alternative ids.
        /// </summary>
        public short QuantityMaxAlternativeId
        {
            get { return _quantityMaxAlternativeId; }
            set { _quantityMaxAlternativeId = value; }
        }

        /// <summary>
        /// Maximum number of weekly journeys.
        /// </summary>
        public short QuantityMaxWeeklyWork
        {
            get { return _quantityMaxWeeklyWork; }
            set { _quantityMaxWeeklyWork = value; }
        }

        /// <summary>
        /// Maximum number of monthly journeys.
        /// </summary>
        public short QuantityMaxMonthlyWork
        {
            get { return _quantityMaxMonthlyWork; }
            set { _quantityMaxMonthlyWork = value; }
        }

        /// <summary>
        /// Maximum number of periodic journeys.
        /// </summary>
        public short QuantityMaxPeriodicWork
        {
            get { return _quantityMaxPeriodicWork; }
            set { _quantityMaxPeriodicWork = value; }
        }

        /// <summary>
        /// Maximum number of shift tables.
        /// </summary>
        public byte QuantityMaxShiftTable
        {
            get { return _quantityMaxShiftTable; }
            set { _quantityMaxShiftTable = value; }
        }

        /// <summary>
        /// Maximum number of alarm rings.
        /// </summary>
        public byte QuantityMaxAlarmRing
        {
            get { return _quantityMaxAlarmRing; }
            set { _quantityMaxAlarmRing = value; }
        }

        /// <summary>
        /// Maximum number of holidays.
        /// </summary>
        public byte QuantityMaxHoliday
        {
            get { return _quantityMaxHoliday; }
            set { _quantityMaxHoliday = value; }
        }

        /// <summary>
        /// Maximum number of functions.
        /// </summary>
        public byte QuantityMaxFunction
        {
            get { return _quantityMaxFunction; }
            set { _quantityMaxFunction = value; }
        }

        /// <summary>
        /// Maximum number of user messages.
        /// </summary>
        public byte MaxMessageUser
        {
            get { return _maxMessageUser; }
            set { _maxMessageUser = value; }
        }

        /// <summary>
        /// Minimum number of card digits.
        /// </summary>
        public byte MinDigitCard
        {
            get { return _minDigitCard; }
            set { _minDigitCard = value; }
        }

        /// <summary>
        /// Check applied to card numbers.
        /// </summary>
        public TypeCheckCard TypeCheck
        {
            get { return _typeCheck; }
            set { _typeCheck = value; }
        }
        #endregion
    }
}
