using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// A card (user) of the watch's card list: code, name, document, password, master level,
    /// access counters and fingerprint templates.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Card
    {
        /// <summary>
        /// The six access counters of a card.
        /// </summary>
        public struct TypeCounter_Access
        {
            public byte Counter_Access1;
            public byte Counter_Access2;
            public byte Counter_Access3;
            public byte Counter_Access4;
            public byte Counter_Access5;
            public byte Counter_Access6;
        }

        private string _code = "";
        private string _name;
        private string _document;
        private byte _way;
        private int _passWord;
        private TypeMasterCard _masterCard;
        private bool _isMaster;
        private TypeCounter_Access _counterAccess;
        private TemplateCollection _template = new TemplateCollection();

        #region Properties
        /// <summary>
        /// Card code; empty until set.
        /// </summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        /// <summary>
        /// Name of the card holder.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Document of the card holder, printed on the ticket.
        /// </summary>
        public string Document
        {
            get { return _document; }
            set { _document = value; }
        }

        /// <summary>
        /// Way of the card.
        /// </summary>
        public byte Way
        {
            get { return _way; }
            set { _way = value; }
        }

        /// <summary>
        /// Password of the card holder.
        /// </summary>
        public int PassWord
        {
            get { return _passWord; }
            set { _passWord = value; }
        }

        /// <summary>
        /// Level sent to the watch: Funcionario (0) or Master (2).
        /// </summary>
        public TypeMasterCard MasterCard
        {
            get { return _masterCard; }
            set { _masterCard = value; }
        }

        /// <summary>
        /// Whether the card holder is a master, as read from the watch.
        /// </summary>
        public bool IsMaster
        {
            get { return _isMaster; }
            set { _isMaster = value; }
        }

        /// <summary>
        /// Access counters of the card.
        /// </summary>
        public TypeCounter_Access CounterAccess
        {
            get { return _counterAccess; }
            set { _counterAccess = value; }
        }

        /// <summary>
        /// Fingerprint templates of the card holder; empty until templates are added.
        /// </summary>
        public TemplateCollection Template
        {
            get { return _template; }
        }
        #endregion
    }
}
