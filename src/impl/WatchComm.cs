namespace org.pelravio.brividex.watchComm.impl {
	using System;
	using System.Runtime.InteropServices;
	using System.Collections;
	using System.Collections.Generic;
     	using org.pelravio.brividex.watchComm.business;
	using org.pelravio.brividex.watchComm.api;
	using org.pelravio.brividex.watchComm.impl.printpoint;
	using System.Net.Sockets;
	using org.pelravio.brividex.watchComm.impl.biopoint;
	using org.pelravio.brividex.watchComm.impl.printpointli;
	using org.pelravio.brividex.watchComm.impl.face;
	using org.pelravio.brividex.watchComm.impl.biolite;
    using org.pelravio.brividex.watchComm.impl.modem;
	
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("36037306-8B1F-4f82-9868-1976E8EBA4F0")]
	public class WatchComm : IWatchComm {

		/// <summary>
		/// General command timeout, passed to SetTimeOut for every command except collections and
		/// record inquiries.
		/// </summary>
		public const int PRE_DEFINED_GENERAL_TIMEOUT = 9000;
		/// <summary>
		/// Longer timeout for CollectAll and InquiryMRPRecords, which can move many records in one
		/// call.
		/// </summary>
		public const int PRE_DEFINED_COLLECT_TIMEOUT = 20000;
		public const string PRIVATE_FUNCTIONS_ACCESS_KEY = "<PRIVATE_FUNCTIONS_ACCESS_KEY>";

		public delegate void CredentialsListTransmissionProgress(int CredentialTotal, int CredentialForwarded, CredentialListActionType listActionType);
		public event CredentialsListTransmissionProgress progressOFCredentialsListTransmission;

		public delegate void EmployeesListTransmissionProgress(int employeesTotal, int employeeForwarded, EmployeeListActionType employeeListActionType);
		public event EmployeesListTransmissionProgress progressOFEmployeesListTransmission;

		private List<Configuration> printPointConfigurationList = null;
		private List<ParcialConfiguration> printPointParcialConfigurationList = null;
		/// <summary>
		/// Pending items are held here until a Send or Include call transmits them and then resets
		/// the queue.
		/// </summary>
		private Queue<org.pelravio.brividex.watchComm.business.Master> printPointMasterQueue = null;
		private Queue<Credential> printPointCredentialQueue = new Queue<Credential>();
		private Queue<PrintPointEmployee> printPointEmployeeQueue = new Queue<PrintPointEmployee>();
		private Queue<PrintPointLiEmployee> printPointLiEmployeeQueue = new Queue<PrintPointLiEmployee>();
		private Queue<FaceEmployee> faceEmployeeQueue = new Queue<FaceEmployee>();
		private string privateFunctionsAccessKey = null;
		/// <summary>
		/// Every public operation goes through this protocol. It is null only when the
		/// parameterless constructor was used and CreateWatchComm was never called.
		/// </summary>
		private AbstractProtocol protocol = null;
		private int generalTimeout;
		private int collectTimeout;
		/// <summary>
		/// Decides whether each command opens and closes the link itself (DisconnectedMode) or
		/// relies on OpenConnection and CloseConnection.
		/// </summary>
		private WatchConnectionType connectionType;

		/// <summary>
		/// Packet state from the last BioPoint fingerprint reply, echoed back by the next
		/// confirmation.
		/// </summary>
		private short _totalPackets;
		private short _packetNumber;
		private short _packetsCounter;

		/// <summary>
		/// With this constructor nothing is usable until one of the CreateWatchComm overloads has
		/// been called. Until then every guarded method throws.
		/// </summary>
		public WatchComm() {

		}
		
		public WatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, string firmwareVersion) {

			CreateWatchComm(protocolType, comm, watchAddress, firmwareVersion);

		}

		public WatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, WatchConnectionType connectionType, string firmwareVersion) {

			CreateWatchComm(protocolType, comm, watchAddress, connectionType, firmwareVersion);

		}

		public WatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, string accessKey, string firmwareVersion) {

			CreateWatchComm(protocolType, comm, watchAddress, accessKey, firmwareVersion);

		}

		public WatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, string accessKey, WatchConnectionType connectionType, string firmwareVersion) {

			CreateWatchComm(protocolType, comm, watchAddress, accessKey, connectionType, firmwareVersion);

		}

		public WatchComm(WatchProtocolType protocolType, TcpClient activeConnection, int watchAddress, string accessKey, WatchConnectionType connectionType, string firmwareVersion) {

			CreateWatchComm(protocolType, activeConnection, watchAddress, accessKey, connectionType, firmwareVersion);

		}

		public void CreateWatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, string firmwareVersion) {

			generalTimeout = PRE_DEFINED_GENERAL_TIMEOUT;
			collectTimeout = PRE_DEFINED_COLLECT_TIMEOUT;
			// Overloads without an explicit connection type default to DisconnectedMode, so each
			// command opens its own link.
			connectionType = WatchConnectionType.DisconnectedMode;

			// AbstractProtocol.firmwareVersion is static, so each WatchComm created in the process
			// overwrites the version seen by every other instance. new Version throws on null or
			// on text without at least a major and a minor part, for example "5" fails and "5.0"
			// passes.
			AbstractProtocol.firmwareVersion = new Version(firmwareVersion);

			protocol = ConcreteFactory.GetInstance().CreateProtocol(protocolType, comm, watchAddress);

		}

		public void CreateWatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, WatchConnectionType connectionType, string firmwareVersion) {

			generalTimeout = PRE_DEFINED_GENERAL_TIMEOUT;
			collectTimeout = PRE_DEFINED_COLLECT_TIMEOUT;
			this.connectionType = connectionType;

			AbstractProtocol.firmwareVersion = new Version(firmwareVersion);

			protocol = ConcreteFactory.GetInstance().CreateProtocol(protocolType, comm, watchAddress);

		}

		public void CreateWatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, string accessKey, string firmwareVersion) {

			// The keyed overload without a connection type also defaults to DisconnectedMode.
			this.CreateWatchComm(protocolType, comm, watchAddress, accessKey, WatchConnectionType.DisconnectedMode, firmwareVersion);
			
		}

		public void CreateWatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, string accessKey, WatchConnectionType connectionType, string firmwareVersion) {

			generalTimeout = PRE_DEFINED_GENERAL_TIMEOUT;
			collectTimeout = PRE_DEFINED_COLLECT_TIMEOUT;
			privateFunctionsAccessKey = accessKey;
			this.connectionType = connectionType;

			AbstractProtocol.firmwareVersion = new Version(firmwareVersion);

			protocol = ConcreteFactory.GetInstance().CreateProtocol(protocolType, comm, watchAddress);

			// Only the access key overloads set the operation type. The two overloads without a
			// key leave it as the factory created it.
			protocol.Comm.OperationType = OperationType.Client;

		}

		public void CreateWatchComm(WatchProtocolType protocolType, TcpClient activeConnection, int watchAddress, string accessKey, WatchConnectionType connectionType, string firmwareVersion) {

			generalTimeout = PRE_DEFINED_GENERAL_TIMEOUT;
			collectTimeout = PRE_DEFINED_COLLECT_TIMEOUT;
			privateFunctionsAccessKey = accessKey;
			this.connectionType = connectionType;

			AbstractProtocol.firmwareVersion = new Version(firmwareVersion);

			// In server mode the protocol always gets a fresh TCPComm, whatever comm other
			// overloads would take. The already accepted TcpClient is then attached to it, so Open
			// and Close act on a socket this class did not create.
			protocol = ConcreteFactory.GetInstance().CreateProtocol(protocolType, new org.pelravio.brividex.watchComm.api.TCPComm(), watchAddress);
			protocol.Comm.TCPLClient = activeConnection;

			// Server marks that the clock dialled in. Client, set by the access key overloads,
			// marks that this side dials out.
			protocol.Comm.OperationType = OperationType.Server;

		}

		/// <summary>
		/// This function is intended to be used only when the connection type is different from DisconnectedMode
		/// </summary>
		public void OpenConnection() {

			// In disconnected mode each command opens and closes the link itself, so explicit
			// opening is refused.
			if (this.connectionType == WatchConnectionType.DisconnectedMode) throw new InvalidOperationException("This method can only be used if you use the connected mode.");

			protocol.Comm.Open();

		}

		/// <summary>
		/// This function is intended to be used only when the connection type is different from DisconnectedMode
		/// </summary>
		public void CloseConnection() {

			// Close is refused in disconnected mode for the same reason as Open.
			if (this.connectionType == WatchConnectionType.DisconnectedMode) throw new InvalidOperationException("This method can only be used if you use the connected mode.");

			protocol.Comm.Close();

		}

		/// <summary>
		/// Return the current general timeout 
		/// </summary>
		public int GeneralTimeout {
			get {
				return this.generalTimeout;
			}

			set {
				this.generalTimeout = value;
			}		
		}

		/// <summary>
		/// Return the current collect timeout 
		/// </summary>
		public int CollectTimeout {
			get {
				return this.collectTimeout;
			}

			set {
				this.collectTimeout = value;
			}		
		}


		public AbstractProtocol Protocol {
			get {
				return this.protocol;
			}
			set {
				this.protocol = value;
			}
		}

			/// <summary>
		/// It collects precoded time 
		/// </summary>
		/// <param name="configurationType">configuration type</param>
		/// <param name="field1">configuration value</param>
		public void AddConfiguration(EConfigurationType configurationType, object field1) {
			
			this.AddConfiguration(configurationType, field1, null, null, null, null);
		}

		/// <summary>
		/// It collects precoded time in the format hour/start time 
		/// </summary>
		/// <param name="configurationType">configuration type</param>
		/// <param name="field1">first configuration value</param>
		/// <param name="field2">second configuration value</param>
		public void AddConfiguration(EConfigurationType configurationType, object field1, object field2) {
			
			this.AddConfiguration(configurationType, field1, field2, null, null, null);
		}

		/// <summary>
		/// It collects precoded time in the format hour/starttime/endtime 
		/// </summary>
		/// <param name="configurationType">configuration type</param>
		/// <param name="field1">first configuration value</param>
		/// <param name="field2">second configuration value</param>
		/// <param name="field3">third configuration value</param>
		public void AddConfiguration(EConfigurationType configurationType, object field1, object field2, object field3) {
			
			this.AddConfiguration(configurationType, field1, field2, field3, null, null);
		}

		/// <summary>
		/// It collects precoded time in the format hour/starttime/endtime 
		/// </summary>
		/// <param name="configurationType">configuration type</param>
		/// <param name="field1">first configuration value</param>
		/// <param name="field2">second configuration value</param>
		/// <param name="field3">third configuration value</param>
		/// <param name="field4">fourth configuration value</param>
		public void AddConfiguration(EConfigurationType configurationType, object field1, object field2, object field3, object field4) {
			
			this.AddConfiguration(configurationType, field1, field2, field3, field4, null);
		}

		/// <summary>
		/// It collects precoded time.
		/// </summary>
		/// <param name="configurationType">configuration type</param>
		/// <param name="field1">first configuration value</param>
		/// <param name="field2">second configuration value</param>
		/// <param name="field3">third configuration value</param>
		/// <param name="field4">fourth configuration value</param>
		/// <param name="field5">fifth configuration value</param> 
		public void AddConfiguration(EConfigurationType configurationType, object field1, object field2, object field3,
			object field4, object field5) {

			org.pelravio.brividex.watchComm.business.Configuration configuration = new org.pelravio.brividex.watchComm.business.Configuration();
            
			configuration.ConfigurationType = configurationType;
			configuration.Field1 = field1;
			configuration.Field2 = field2;
			configuration.Field3 = field3;
			configuration.Field4 = field4;
			configuration.Field5 = field5;

			try {
			
				// Field validation runs before the list is created or checked, so an invalid
				// configuration leaves the pending list untouched.
				configuration.ValidateFieldParameters();
				

				if(this.printPointConfigurationList == null) {
					this.printPointConfigurationList = new List<org.pelravio.brividex.watchComm.business.Configuration>();
				}

				if(ExistingConfiguration(configuration)) {
					throw new ArgumentException("This configuration has already been informed");
				}

				this.printPointConfigurationList.Add(configuration);

			} catch(Exception exception) {
				throw exception;		
			}
		}

		private bool ExistingConfiguration(org.pelravio.brividex.watchComm.business.Configuration configuration) {
			foreach(org.pelravio.brividex.watchComm.business.Configuration tmp in this.printPointConfigurationList) {
				// Only one configuration per ConfigurationType is allowed. A second call with the
				// same type is rejected even when its field values differ.
				if(tmp.ConfigurationType == configuration.ConfigurationType) return true;
			}
			return false;
		}

	
		/// <summary>
		/// It collects precoded time with a reference id.
		/// </summary>
		/// <param name="parcialConfigurationType">parcial configuration type</param>
		/// <param name="field1">first configuration value</param>
		public void AddParcialConfiguration(ParcialConfigurationType parcialConfigurationType, object field1) {
			this.AddParcialConfiguration(parcialConfigurationType, field1, null);
		}

		/// <summary>
		/// It collects precoded time with a reference id.
		/// </summary>
		/// <param name="parcialConfigurationType">parcial configuration type</param>
		/// <param name="field1">first configuration value</param>
		/// <param name="field2">second configuration value</param>
		public void AddParcialConfiguration(ParcialConfigurationType parcialConfigurationType, object field1, object field2) {

			org.pelravio.brividex.watchComm.business.ParcialConfiguration parcialConfiguration = new org.pelravio.brividex.watchComm.business.ParcialConfiguration();
            
			parcialConfiguration.ConfigurationType = parcialConfigurationType;
			parcialConfiguration.Field1 = field1;
			parcialConfiguration.Field2 = field2;

			try {
			
				// Validation runs first, so a rejected partial configuration is never added.
				parcialConfiguration.ValidateFieldParameters();
				

				if(this.printPointParcialConfigurationList == null) {
					this.printPointParcialConfigurationList = new List<org.pelravio.brividex.watchComm.business.ParcialConfiguration>();
				}

				if(ExistingParcialConfiguration(parcialConfiguration)) {
					throw new ArgumentException("This configuration has already been informed");
				}

				this.printPointParcialConfigurationList.Add(parcialConfiguration);

			} catch(Exception exception) {
				throw exception;		
			}

		}

		private bool ExistingParcialConfiguration(org.pelravio.brividex.watchComm.business.ParcialConfiguration configuration) {
			foreach(org.pelravio.brividex.watchComm.business.ParcialConfiguration tmp in this.printPointParcialConfigurationList) {
				// Partial configurations follow the same rule: one entry per type, whatever the
				// field values.
				if(tmp.ConfigurationType == configuration.ConfigurationType) return true;
			}
			return false;
		}

		/// <summary>
		/// ADds a master to be tranferred later to PrintPoint clock
		/// </summary>
		/// <param name="pis">master pis</param>
		/// <param name="card">master credential</param>
		/// <param name="Password">master password</param>
		/// <param name="hasTechniquesProgrammingPermission">allows master to access technical programming</param>
		/// <param name="hasDataAndTimePermission">allows master to change clock time</param>
		/// <param name="hasPenDriveProgrammingPermisision">allows master to add or remove employees, credentials and configurations</param>
		public void AddMaster(string pis, string card, string Password, bool hasTechniquesProgrammingPermission, bool hasDataAndTimePermission,
		bool hasPenDriveProgrammingPermisision) {
			// The short overload always sends the bobbin change permission as false, so it still
			// needs one of the other three permissions to be true.
			this.AddMaster(pis, card, Password, hasTechniquesProgrammingPermission, hasDataAndTimePermission, hasPenDriveProgrammingPermisision, false);
		}


		/// <summary>
		/// ADds a master to be tranferred later to PrintPoint clock
		/// </summary>
		/// <param name="pis">master pis</param>
		/// <param name="card">master credential</param>
		/// <param name="Password">master password</param>
		/// <param name="hasTechniquesProgrammingPermission">allows master to access technical programming</param>
		/// <param name="hasDataAndTimePermission">allows master to change clock time</param>
		/// <param name="hasPenDriveProgrammingPermisision">allows master to add or remove employees, credentials and configurations</param>
		/// <param name="hasBobbinChangePermisision">allows master to change the printer roll/bobbin</param>
		public void AddMaster(string pis, string card, string Password, bool hasTechniquesProgrammingPermission, bool hasDataAndTimePermission,
		bool hasPenDriveProgrammingPermisision, bool hasBobbinChangePermisision) {

			// A master must be given at least one of the four permissions. An all-false call
			// throws and nothing is queued.
			if(!hasTechniquesProgrammingPermission && !hasDataAndTimePermission && !hasPenDriveProgrammingPermisision && !hasBobbinChangePermisision) {
				throw new ArgumentException("At least one permission must be informed.");
			}

			org.pelravio.brividex.watchComm.business.Master master = new org.pelravio.brividex.watchComm.business.Master();
			master.Pis = pis;
			master.Card = card;
			master.Password = Password;
			master.HasTechniquesProgrammingPermission = hasTechniquesProgrammingPermission;
			master.HasDataAndTimePermission = hasDataAndTimePermission;
			master.HasPenDriveProgrammingPermission = hasPenDriveProgrammingPermisision;
			master.HasBobbinChangePermission = hasBobbinChangePermisision;

			if(this.printPointMasterQueue == null) {
				this.printPointMasterQueue = new Queue<org.pelravio.brividex.watchComm.business.Master>();
			}

			this.printPointMasterQueue.Enqueue(master);

		}

		/// <summary>
		/// Adds a credential to be tranferred later to PrintPoint clock
		/// </summary>
		/// <param name="cardCode">another code that identifies the card</param>
		/// <param name="pis">pis number</param>
		/// <param name="version">card version</param>
		public void AddCredential(string cardCode, string pis, byte version) {

			Credential credential = new Credential();
			credential.CardCode = cardCode;
			credential.Pis = pis;
			credential.Version = version;

			if(printPointCredentialQueue  == null) {
				printPointCredentialQueue = new Queue<Credential>();
			}

			if(this.ExistingCredential(cardCode)) {
				throw new ArgumentException("This credential has been included in the list.");
			}

			printPointCredentialQueue.Enqueue(credential);

		}

		private bool ExistingCredential(string cardCode) {
			foreach(Credential tmp in this.printPointCredentialQueue) {
				// Credentials are matched by exact, case-sensitive string equality on the card
				// code. "007" and "7" are therefore two different credentials, unlike the numeric
				// PIS check used for employees.
				if(tmp.CardCode == cardCode) return true;
			}
			return false;
		}


		/// <summary>
		/// Collects only the employee PIS number of employee
		/// </summary>
		/// <param name="pis">employee pis number</param>
		public void AddEmployee(string pis) {
			// A PIS-only employee is sent with an empty name and password and cost center 0.
			this.AddEmployee(pis, "", "", 0);
		}

		/// <summary>
		/// Adds an employee to be transferred later to PrintPoint clock
		/// </summary>
		/// <param name="pis">pis number</param>
		/// <param name="name">name</param>
		/// <param name="password">password</param>
		public void AddEmployee(string pis, string name, string password) {
			this.AddEmployee(pis, name, password, 0);
		}

		/// <summary>
		/// Adds an employee to be transferred later to PrintPoint clock
		/// </summary>
		/// <param name="pis">pis number</param>
		/// <param name="name">name</param>
		/// <param name="password">password</param>
		/// <param name="costCenter">cost center number</param>
		public void AddEmployee(string pis, string name, string password, int costCenter) {

			// The PIS-based employee list is shared by PrintPoint and MiniPrint. Any other
			// protocol type is rejected before anything is queued.
			if(this.protocol.Type != WatchProtocolType.PrintPoint && this.protocol.Type != WatchProtocolType.MiniPrint) {
				throw new ArgumentException("This function is supported only by PrintPoint clock.");
			}

			PrintPointEmployee printPointEmployee = new PrintPointEmployee();
			printPointEmployee.Pis = pis;
			printPointEmployee.Name = name;
			printPointEmployee.Password = password;
			printPointEmployee.CostCenter = costCenter;

			if(printPointEmployeeQueue == null) {
				printPointEmployeeQueue = new Queue<PrintPointEmployee>();
			}

			if(this.ExistingEmployee(pis)) {
				throw new ArgumentException("This employee has been included in the list.");
			}

			printPointEmployeeQueue.Enqueue(printPointEmployee);

		}

		/// <summary>
		/// Collects only the employee ID number that was informed at cadastre.
		/// </summary>
		/// <param name="id">the id number of the employee informed at cadastre</param>
		public void AddEmployee(int id) {
			// With only an id, Face gets the five-argument overload and every other type gets the
			// PrintPoint Li overload. That overload rejects anything but PrintPoint Li, so this
			// call throws for PrintPoint and other types.
			if(this.protocol.Type == WatchProtocolType.Face) this.AddEmployee(id, "", "", "", false);
			else this.AddEmployee(id, "", "", "", "", "", false);
		}

		/// <summary>
		/// Adds an employee to be transferred later to PrintPoint Li clock
		/// </summary>
		/// <param name="employeeID">the id number of the employee informed at cadastre</param>
		/// <param name="pis">pis number</param>
		/// <param name="cpf">cpf number</param>
		/// <param name="credential">credential already registered in the clock</param>
		/// <param name="name">name</param>
		/// <param name="password">password</param>
		/// <param name="isMaster">PrintPoint Li's master</param>
		public void AddEmployee(int employeeID, string pis, string cpf, string credential, string name, string password, bool isMaster) {

			// Only PrintPoint Li employees go into this queue, so the type check must come before
			// the duplicate check, which picks its queue by type.
			if(this.protocol.Type != WatchProtocolType.PrintPointLi) {
				throw new ArgumentException("This function is supported only by PrintPoint Li clock.");
			}

			PrintPointLiEmployee printPointLiEmployee = new PrintPointLiEmployee();
			printPointLiEmployee.EmployeeID = employeeID;
			printPointLiEmployee.Pis = pis;
			printPointLiEmployee.Cpf = cpf;
			printPointLiEmployee.Credential = credential;
			printPointLiEmployee.Name = name;
			printPointLiEmployee.Password = password;
			printPointLiEmployee.IsMaster = isMaster;

			if(printPointLiEmployeeQueue == null) {
				printPointLiEmployeeQueue = new Queue<PrintPointLiEmployee>();
			}

			if(this.ExistingEmployee(employeeID)) {
				throw new ArgumentException("This employee has been included in the list.");
			}


			printPointLiEmployeeQueue.Enqueue(printPointLiEmployee);

		}

		/// <summary>
		/// Adds an employee to be transferred later to Face clock
		/// </summary>
		/// <param name="employeeID">the id number of the employee informed at cadastre</param>
		/// <param name="credential">credential already registered in the clock</param>
		/// <param name="name">name</param>
		/// <param name="password">password</param>
		/// <param name="isMaster">Face's master</param>
		public void AddEmployee(int employeeID, string credential, string name, string password, bool isMaster) {

			// Only Face employees go into this queue, which ExistingEmployee(int) searches when
			// the protocol type is Face.
			if(this.protocol.Type != WatchProtocolType.Face) {
				throw new ArgumentException("This function is supported only by Face clock.");
			}

			FaceEmployee faceEmployee = new FaceEmployee();
			faceEmployee.EmployeeID = employeeID;
			faceEmployee.Credential = credential;
			faceEmployee.Name = name;
			faceEmployee.Password = password;
			faceEmployee.IsMaster = isMaster;

			if(faceEmployeeQueue == null) {
				faceEmployeeQueue = new Queue<FaceEmployee>();
			}

			if(this.ExistingEmployee(employeeID)) {
				throw new ArgumentException("This employee has been included in the list.");
			}


			faceEmployeeQueue.Enqueue(faceEmployee);

		}

		private bool ExistingEmployee(string pis) {
			foreach(PrintPointEmployee tmp in this.printPointEmployeeQueue) {
				// PIS values are compared as numbers, so "0123" and "123" count as the same
				// employee. Any non-numeric PIS, new or already queued, throws FormatException
				// from long.Parse.
				if(long.Parse(tmp.Pis) == long.Parse(pis)) return true;
			}
			return false;
		}

		private bool ExistingEmployee(int id) {
			// The queue searched depends on the protocol type. Face uses the Face queue, and every
			// other type uses the PrintPoint Li queue. The matching AddEmployee overload has
			// already created that queue.
			if(this.protocol.Type == WatchProtocolType.Face) {
				foreach(FaceEmployee tmp in this.faceEmployeeQueue) {
					if(tmp.EmployeeID == id) return true;
				}
			} else {
				foreach(PrintPointLiEmployee tmp in this.printPointLiEmployeeQueue) {
					if(tmp.EmployeeID == id) return true;
				}
			}

			return false;
		}



		/// <summary>
		/// Format informs the clock with a format that is allowed for reading access cards.
		/// </summary>
		public string InquiryCardFormat() {
			
			if(this.protocol == null || this.protocol.Comm == null) {
				// This throws InvalidCastException, while the other guards throw
				// InvalidOperationException for the same condition. Callers catching only one of
				// them will miss the other.
				throw new InvalidCastException("PRotocol or comunication interface is null.");
			}

			string resultado = null;

			// Every call follows the same pattern. In disconnected mode the link is opened, the
			// timeout applied, the single command sent, and the link closed in finally even when
			// the command throws. In connected mode the caller owns Open and Close.
			try {
				if(this.connectionType == WatchConnectionType.DisconnectedMode) {
					this.protocol.Comm.Open();
				}
				// The timeout is applied on each call, so changing GeneralTimeout takes effect on
				// the next command without reconnecting.
				this.protocol.Comm.SetTimeOut(generalTimeout);
				resultado = this.protocol.InquiryCardFormat().CardFormat;
			}finally {
				if(this.connectionType == WatchConnectionType.DisconnectedMode) {
					this.protocol.Comm.Close();
				}
			}

			return resultado;
		}

		/// <summary>
		/// Obtains the clock's memory format.
		/// </summary>
		public AbstractMemoryFormat GetMemoryFormat() {
			
			if(this.protocol == null || this.protocol.Comm == null) {
				throw new InvalidCastException("Protocol or comunication interface is null.");
			}

			AbstractMemoryFormat resultado = null;

			try {
				if(this.connectionType == WatchConnectionType.DisconnectedMode) {
					this.protocol.Comm.Open();
				}
				this.protocol.Comm.SetTimeOut(generalTimeout);
				resultado = this.protocol.GetMemoryFormat();
			}finally {
				if(this.connectionType == WatchConnectionType.DisconnectedMode) {
					this.protocol.Comm.Close();
				}
			}

			return resultado;
		}

		/// <summary>
		/// Moves collection pointer to the beginning of the collected buffer.
		/// </summary>
		public void RestoreCollectBufferPoint() {
			
			if(this.protocol == null || this.protocol.Comm == null) {
				throw new InvalidCastException("Protocol or comunication interface is null.");
			}

			try {
				if(this.connectionType == WatchConnectionType.DisconnectedMode) {
					this.protocol.Comm.Open();
				}
				this.protocol.Comm.SetTimeOut(generalTimeout);
				this.protocol.RestoreCollectBufferPoint();
			}finally {
				if(this.connectionType == WatchConnectionType.DisconnectedMode) {
					this.protocol.Comm.Close();
				}
			}
		}

		/// <summary>
		/// Makes a new collection.
		/// </summary>
		public void GetOldStatus() {
			
			if(this.protocol == null || this.protocol.Comm == null) {
				throw new InvalidCastException("Protocol or comunication interface is null.");
			}
			try {
				if(this.connectionType == WatchConnectionType.DisconnectedMode) {
					this.protocol.Comm.Open();
				}
				this.protocol.Comm.SetTimeOut(generalTimeout);
				this.protocol.GetOldStatus();
			}finally {
				if(this.connectionType == WatchConnectionType.DisconnectedMode) {
					this.protocol.Comm.Close();
				}
			}
		}



		/// <summary>
		/// Initiates a punch/access collection backup.
		/// </summary>
		public void StartBackupCollect() {
			
			if(protocol == null || protocol.Comm == null) {
				throw new InvalidCastException("Protocol or comunication interface is null.");
			}
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
	  			protocol.StartBackupCollect();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();
				}			
			}

		}

		/// <summary>
		/// Initiates a punch/access collection backup given initial date.
		/// </summary>
		public void StartBackupCollect(DateTime startDate) {
			
			if(protocol == null || protocol.Comm == null) {
				throw new InvalidCastException("Protocol or comunication interface is null.");
			}
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
	  			protocol.StartBackupCollect(startDate);		
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();
				}			
			}

		}
	
		/// <summary>
		/// Returns status message according to the clock access version. 
		/// The returning message will be inherited from the AbstractStatusMessage class satisfying the clock version.
		/// </summary>
		public AbstractStatusMessage GetStatus() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			AbstractStatusMessage resultado = null;			
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				resultado = protocol.GetStatus();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}

			return resultado;
		}

		/// <summary>
		/// Returns the current mac
		/// </summary>	
		public GetMACResponse GetMAC() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				return protocol.GetMAC();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}

		}

		/// <summary>
		/// Returns the access clock status message response.
		/// </summary>
		public ImmediateStatusResponse GetImmediateStatus() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			ImmediateStatusResponse resultado = null;			
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				resultado = protocol.GetImmediateStatus();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}

			return resultado;
		}

		/// <summary>
		/// Returns the PrintPoint access clock status message response.
		/// </summary>
		public PrintPointStatusMessage GetPrintPointStatus() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}	
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				return protocol.GetPrintPointStatus();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}

		}

		/// <summary>
		/// Returns the PrintPoint Li access clock status message response.
		/// </summary>
		public PrintPointLiStatus GetPrintPointLiStatus() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}	
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				return protocol.GetPrintPointLiStatus();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		/// <summary>
		/// Returns the BioLite access clock status message response.
		/// </summary>
		public BioLiteStatus GetBioLiteStatus() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}	
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				return protocol.GetBioLiteStatus();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		/// <summary>
		/// Returns the Face clock status message response.
		/// </summary>
		public FaceStatus GetFaceStatus() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}	
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				return protocol.GetFaceStatus();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Configures the clock's current DateTime.
		/// </summary>
		public void SetDateTimeAndDST(DateTime? date, DateTime? dstBegin, DateTime? dstEnd) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.SetDateTimeAndDST(date, dstBegin, dstEnd);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Configures the clock's current DateTime.
		/// </summary>
		public void SetDateTimeAndDST(DateTime date, DateTime dstBegin, DateTime dstEnd) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.SetDateTimeAndDST(date, dstBegin, dstEnd);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}



		/// <summary>
		/// Only passes daylight savings time dates.
		/// </summary>
		public void SetDST(DateTime dstBegin, DateTime dstEnd) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.SetDST(dstBegin, dstEnd);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Clears daylight savings time dates at the clock event though they are still programmed.
		/// </summary>
		public void RemoveDST() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.RemoveDST();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// The punch mode is changed to 1:N typing a CPF or PIS.
		/// </summary>
		public void Set1ToN() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.Set1ToN();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Programs which biometric readers are used.
		/// </summary>
		public void ProgramBiometricReaderUse(bool reader1, bool reader2) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.ProgramBiometricReaderUse(reader1, reader2);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}
		/// <summary>
		/// The punch mode is changed to 1:1 typing a CPF or PIS.
		/// </summary>
		public void Set1To1() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.Set1To1();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Configures the clock's current DateTime.
		/// </summary>
		public void SetDateTime(DateTime date) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.SetDateTime(date);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Clears all employees from the clock memory.
		/// </summary>
		public void EmployeesTotalProgrammingBegin() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.EmployeesTotalProgrammingBegin();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// This function can be used to finish the process of clearing the employees.
		/// </summary>
		public void EmployeesTotalProgrammingEnd() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.EmployeesTotalProgrammingEnd();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Clears the master list memory.
		/// </summary>
		public void ClearMasterList() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.CleanMasterList();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Clears credential list memory.
		/// </summary>
		public void ClearClockCredentialsList() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.CleanCredentialsList();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Clears display message memory.
		/// </summary>
		public void ClearDisplayMessage() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.CleanDisplayMessage();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Clears the cost center list memory.
		/// </summary>
		public void ClearCostCenterList() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.CleanCostCenterList();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		/// <summary>
		/// Collects all punches/occurrences from clock.
		/// Each punch/occurrence read from clock is deleted. 
		/// The object in the ArrayList must be one of following types: Punch, PrintPointPunch, PrintPointVersion6Punch, AccessTypeThreeEvent.
		/// </summary>
		public ArrayList CollectAll() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			ArrayList punches = null;
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				// Collection uses collectTimeout rather than generalTimeout because it can
				// transfer the whole punch buffer in one call.
				protocol.Comm.SetTimeOut(collectTimeout);
				punches = protocol.CollectAll();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}	

			return punches;			

		}

		/// <summary>
		/// Read the current punch/occurrences from clock without deleting it.
		/// The return object can be any of following types: Punch, PrintPointPunch, PrintPointVersion6Punch, AccessTypeThreeEvent.
		/// </summary>
		public AbstractMessage GetCurrentPunch() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			AbstractMessage resultado = null;			
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				resultado = protocol.GetCurrentPunch();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}

			return resultado;
		}

		/// <summary>
		/// Backup the collection pointer. 
		/// </summary>
		public void SaveBufferPoint() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.SaveBufferPoint();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}

		}



		/// <summary>
		/// Works like GetCurrentPunch.
		/// Read the current punch/occurrences from clock without deleting it. 
		/// The return object can be any of following types: Punch, PrintPointPunch, PrintPointVersion6Punch, AccessTypeThreeEvent.
		/// </summary>
		public AbstractMessage CollectWithoutRemoving() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			AbstractMessage resultado = null;			
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				resultado = protocol.CollectWithoutRemoving();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
			return resultado;

		}


		/// <summary>
		/// Programs the printer header to be printed for each employee using the PrintPoint clock.
		/// </summary>
		public void ProgrammPrinterTicket(string cardCode, string name, string id) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.ProgrammPrinterTicket(cardCode, name, id);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		///  Works like CollectAll.
		///  Read the current punch/occurrences from clock and deletes it.
		///  The return object can be any of following types: Punch, PrintPointPunch, PrintPointVersion6Punch, AccessTypeThreeEvent.
		/// </summary>
		public AbstractMessage RemoveCurrentPunch() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			AbstractMessage resultado = null;			
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				resultado = protocol.RemoveCurrentPunch();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}

			return resultado;
		}


		/// <summary>
		/// This function is intended to be used with PrintPoint clock only.
		/// By default, the clock doesn't collect denied punches/occurrences. 
		/// Via this function, we can enable or disable the collection of denied punches/accesses.
		/// </summary>
		public void EnableLogDeniedAccess(bool enable) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.EnableLogDeniedAccess(enable);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Clears the fingerprint list memory.
		/// </summary>
		public void ExcludeFingerPrintList() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.ExcludeFingerPrintList();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Excludes fingerprints belonging to non-existent employees in the clock.
		/// </summary>
		public void ExcludeFingerPrintWithoutEmployee() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.ExcludeFingerPrintWithoutEmployee();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Changes the lottery sampling rate. 
		/// For each punch according to the lottery sampling rate there will be a referencious one to the collected record.
		/// </summary>
		public void ProgramLotterySampleRate(byte rate, byte inout) {
			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}		
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.ProgramLotterySampleRate(rate, inout);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		public void ProgramTriggerType(byte type, int time) {
			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}		
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				// A negative time wraps when cast to uint. For example, -1 becomes 4294967295.
				protocol.ProgramTriggerType(type, (uint)time);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// It returns the results of the hardware tests.
		/// </summary>
		public HardwareTestCollectionResponse[] HardwareTestCollection() {
			List<HardwareTestCollectionResponse> tmp = new List<HardwareTestCollectionResponse>();

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				// Hardware test logs are numbered from 1. The first reply tells how many exist,
				// and the loop then asks for 2 through LogsCount. For example, LogsCount 3 gives
				// requests 1, 2 and 3 and at most three entries.
				HardwareTestCollectionResponse response = protocol.HardwareTestCollection(1);
				
				// A null first reply, or a count of zero, yields an empty array rather than null.
				if(response != null && response.LogsCount > 0) {
					tmp.Add(response);
					int registerCount = response.LogsCount;
					// The counter is a short, so the loop only behaves as expected while LogsCount
					// stays within the short range.
					short counter = 2;
					for(; counter <= registerCount; counter++) {
						response = protocol.HardwareTestCollection(counter);
						// A null reply ends the loop early, and the entries gathered so far are
						// still returned.
						if(response == null) break;
						tmp.Add(response);
					}
				}

				return tmp.ToArray();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}			
			
		}

		/// <summary>
		/// Configures how the printer will interpret infrared data from the access cards.
		/// It's used with PrintPoint clock only.
		/// </summary>
		public void ConfigureCard(int idLength, bool hasChecking) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				// A negative length wraps when cast to uint, as in ProgramTriggerType.
				protocol.ConfigureCard((uint)idLength, hasChecking);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <param name="format">Cards format</param>
		public void ConfigureCard(string format) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.ConfigureCard(format);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		public void ConfigureCard(int idLenghtMinimum, int idLenghtMaximum, bool hasChecking, bool way) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				// Both lengths are cast to uint. A negative minimum or maximum therefore becomes a
				// very large value rather than an error.
				protocol.ConfigureCard((uint)idLenghtMinimum, (uint)idLenghtMaximum, hasChecking, way);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}	
		}


		/// <summary>
		/// Activates or deactivates the printer.	
		/// </summary>
		public void Activation(bool active, bool controlled) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.Activation(active, controlled);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Allows to configure a display message to the following clocks: PrintPoin, PrintPoint Li and BioLite.
		/// </summary>
		/// <param name="MessageType">Message type</param>
		/// <param name="MessageCode">Code that will be associated to message</param>
		/// <param name="Description">Message description</param>
		public void ConfigureMessage(TypeMessageConfigurantion MessageType, byte MessageCode, string Description) {

			// Without a function argument, a default TypeActionFunction is sent.
			this.ConfigureMessage(MessageType, MessageCode, Description, new TypeActionFunction());

		}


		/// <summary>
		/// Allows to configure a display message to the following clocks: PrintPoin, PrintPoint Li and BioLite.
		/// </summary>
		/// <param name="MessageType">Message type</param>
		/// <param name="MessageCode">Code that will be associated to message</param>
		/// <param name="Description">Message description</param>
		/// <param name="typeFunction">Function that the message will refer to if the message type is <seealso cref="org.pelravio.brividex.watchComm.business.TypeMessageConfigurantion.TipoRetornoMensagemFuncao"/></param>
		public void ConfigureMessage(TypeMessageConfigurantion MessageType, byte MessageCode, string Description, TypeActionFunction typeFunction) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.ConfigureMessage(MessageType, MessageCode, Description, typeFunction);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		/// <summary>
		/// Configures a permission of a master employee. This function is intended only to be used with Printpoint and BioLite protocols
		/// </summary>
		/// <param name="Id">PIS, CPF, Tag, Proximity or Barcode number</param>
		/// <param name="PassWord">Password</param>
		/// <param name="PenDriveProgramming">allows to change dates in the clock</param>
		/// <param name="DateTimeUpdated">allows to change daylight saving time dates</param>
		/// <param name="ProgrammingTechnical">allows to change the clock technical settings</param>
		public void Master(int Id, int PassWord, bool PenDriveProgramming, bool DateTimeUpdated, bool ProgrammingTechnical) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.Master(Id, PassWord, PenDriveProgramming, DateTimeUpdated, ProgrammingTechnical);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		/// <summary>
		/// Clears device data. The device can perform a complete reset or simply clean the settings.
		/// </summary>
		/// <param name="ClearProgramming">Enum type that indicates how empty the device should perfom.</param>
		public void ClearProgramming(TypeClearProgramming ClearProgramming) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.ClearProgramming(ClearProgramming);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// This function is intended to be used with PrintPoint and BioLite clocks only
		/// Repositioning the Pointer of records for NSR MRP.	
		/// </summary>
		public void RepositioningMRPRecordsPointer() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.RepositioningMRPRecordsPointer();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// This function is intended to be used with PrintPoint clock only and as a private function
		/// </summary>
		public void REPPlacesInMaintenance() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			// Private functions compare the stored key by string equality. A WatchComm created
			// without a key has null here and is always refused.
			if(privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY) {
				throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.REPPlacesInMaintenance();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		/// <summary>
		/// This function is intended to be used with PrintPoint clock only and as a private function
		/// </summary>
		public void CleanEssentialVariables() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			if(privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY) {
				throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.CleanEssentialVariables();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// This function should be enabled if we want to recover the employee list.
		/// </summary>
		public void RebuildEmployeesTable() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			if(privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY) {
				throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.RebuildEmployeesTable();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Add a fingerprint with sensor pre-identification. 
		/// This function is intended to be used with Bio Point clock only
		/// </summary>
		public void IncludeFingerPrint(string pis, string fingerPrint, org.pelravio.brividex.watchComm.impl.printpoint.EFingerPrintType fingerPrintTypeOne, org.pelravio.brividex.watchComm.impl.printpoint.EFingerPrintType fingerPrintTypeTwo, org.pelravio.brividex.watchComm.impl.printpoint.EfingerPrintSensor sensor) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			// Fugitsu is rejected here because its fingerprints go through the overload that takes
			// hand values instead of types.
			if(sensor == org.pelravio.brividex.watchComm.impl.printpoint.EfingerPrintSensor.Fugitsu) {
				throw new ArgumentException("Invalid sensor for this method.");
			}

			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.HandlesFingerPrint(CredentialListActionType.Include, pis, fingerPrint, fingerPrintTypeOne, fingerPrintTypeTwo, sensor);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Adds fingerprint using Futgitsu sensor. This function is intended to be used with BioPint clock only.
		/// </summary>
		public void IncludeFingerPrint(string pis, string fingerPrint, org.pelravio.brividex.watchComm.impl.printpoint.EFingerPrintHand fingerPrintHandOne, org.pelravio.brividex.watchComm.impl.printpoint.EFingerPrintHand fingerPrintHandTwo) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.HandlesFingerPrint(CredentialListActionType.Include, pis, fingerPrint, fingerPrintHandOne, fingerPrintHandTwo);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}

		}

		/// <summary>
		///  Adds the employee fingerprint stored in the clock memory on the employee list.
		/// </summary>
		/// <param name="employeeID">PrintPointLi and Face employee identification</param>
		/// <param name="fingerPrintType">fingerprint type</param>
		/// <param name="fingerPrint">fingerprint</param>
		public void IncludeFingerPrint(int employeeID, org.pelravio.brividex.watchComm.impl.printpoint.EFingerPrintType fingerPrintType, string fingerPrint) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.HandlesFingerPrint(CredentialListActionType.Include, employeeID, fingerPrintType, fingerPrint);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Includes a group of cost centers. This function is intended to be used with PrintPoint Clock only.
		/// </summary>
		public void IncludeCostCenter(int costCenterID, string costCenterDescription) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.HandlesCostCenter(CredentialListActionType.Include, costCenterID, costCenterDescription);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}



		/// <summary>
		/// Includes a credential list 
		/// </summary>
		public void IncludeCredentialList(bool usesVersion) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			// The progress listener is attached only for the duration of this call and is removed
			// in finally. A caller therefore sees progress events only while a transmission is
			// running.
			AbstractProtocol.CredentialListTransmissionProgress credentialEventHanlder = new AbstractProtocol.CredentialListTransmissionProgress(CredentialsListTransmissionProgressListener);
			protocol.credentialListTransmissionProgress += credentialEventHanlder;

			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);

				/* 
					Orders the credential list before sending	
				*/

				printPointCredentialQueue = CredentialOrderedByCredentialNumber(printPointCredentialQueue, true);

				// The argument 20 is passed through unchanged to HandlesCredential, as in
				// ExcludeCredentialList.
				protocol.HandlesCredential(CredentialListActionType.Include, 20, usesVersion, printPointCredentialQueue);
			}finally {
				protocol.credentialListTransmissionProgress -= credentialEventHanlder;
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
				// The pending credentials are discarded in finally, so after a failed send they
				// must be added again before retrying.
				printPointCredentialQueue.Clear();
				printPointCredentialQueue = new Queue<org.pelravio.brividex.watchComm.business.Credential>();
			}
		}


		/// <summary>
		/// Includes a employee list.
		/// </summary>
		public void IncludeEmployeesList(bool usesPassword, bool isTotalProgramming) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			

			AbstractProtocol.EmployeesListTransmissionProgress employeeEventHanlder = 
							new AbstractProtocol.EmployeesListTransmissionProgress(EmployeesListTransmissionProgressListener);
			protocol.employeesListTransmissionProgress += employeeEventHanlder;
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);

				/* 
					Orders the printpoint employee list by PIS before sending
				*/
				printPointEmployeeQueue = PrintPointEmployeeOrderedByPis(printPointEmployeeQueue, true);
				
				// Total programming and plain include differ only in the action type passed on.
				// The queue and ordering are the same.
				if(isTotalProgramming) {
					protocol.HandlesCardList(EmployeeListActionType.TotalProgramming, usesPassword, printPointEmployeeQueue);		
				} else {
					protocol.HandlesCardList(EmployeeListActionType.Include, usesPassword, printPointEmployeeQueue);		
				}
			}finally {
				protocol.employeesListTransmissionProgress -= employeeEventHanlder;
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
				// The pending PrintPoint employees are discarded even when the send throws.
				printPointEmployeeQueue.Clear();
				printPointEmployeeQueue = new Queue<org.pelravio.brividex.watchComm.business.PrintPointEmployee>();
			}
		}

		/// <summary>
		/// Includes a employee list with cost center number.
		/// </summary>
		public void IncludeEmployeesListWithCostCenter() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			

			AbstractProtocol.EmployeesListTransmissionProgress employeeEventHanlder = 
							new AbstractProtocol.EmployeesListTransmissionProgress(EmployeesListTransmissionProgressListener);
			protocol.employeesListTransmissionProgress += employeeEventHanlder;
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);

				/* 
					Orders the printpoint employee list by PIS before sending
				*/
				printPointEmployeeQueue = PrintPointEmployeeOrderedByPis(printPointEmployeeQueue, true);
				protocol.HandlesCardListWithCostCenter(EmployeeListActionType.Include, printPointEmployeeQueue);		
			}finally {
				protocol.employeesListTransmissionProgress -= employeeEventHanlder;
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
				printPointEmployeeQueue.Clear();
				printPointEmployeeQueue = new Queue<org.pelravio.brividex.watchComm.business.PrintPointEmployee>();
			}
		}

		/// <summary>
		/// Includes a employee list.
		/// </summary>
		public void IncludeEmployeesList() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			

			AbstractProtocol.EmployeesListTransmissionProgress employeeEventHanlder = 
							new AbstractProtocol.EmployeesListTransmissionProgress(EmployeesListTransmissionProgressListener);
			protocol.employeesListTransmissionProgress += employeeEventHanlder;
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);

				// The queue is chosen by protocol type. Face sends the Face queue, and any other
				// type sends the PrintPoint Li queue.
				if(protocol.Type == WatchProtocolType.Face) {
					protocol.HandlesCardList(EmployeeListActionType.Include, faceEmployeeQueue);	
				} else {
					protocol.HandlesCardList(EmployeeListActionType.Include, printPointLiEmployeeQueue);	
				}		
			}finally {
				protocol.employeesListTransmissionProgress -= employeeEventHanlder;
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
				// The same type test decides which pending queue is emptied, so only the queue
				// that was sent is reset.
				if(protocol.Type == WatchProtocolType.Face) {
					faceEmployeeQueue.Clear();
					faceEmployeeQueue = new Queue<FaceEmployee>();
				} else {
					printPointLiEmployeeQueue.Clear();
					printPointLiEmployeeQueue = new Queue<PrintPointLiEmployee>();
				}
			}
		}

		/// <summary>
		/// Displays a short message on the clock's display. 
		/// The function is destined to Printpoint and BioLite protocols only.
		/// </summary>
		/// <param name="code">The code of the message previously programmed</param>
		/// <param name="message">The message</param>
		public void SendDisplayMessage(short code, string message) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.SendDisplayMessage(code, message);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Sends clock settings entered by the user. 
		/// The function is destined to Printpoint and BioLite clocks only.
		/// </summary>
		public void SendSettings() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			// Sending is refused when nothing is pending, and no connection is opened in that
			// case.
			if(this.printPointConfigurationList == null || this.printPointConfigurationList.Count == 0) {
				throw new Exception("There are no settings to be sent to the clock.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();			
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.SendSettings(this.printPointConfigurationList);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
				// Pending settings are cleared even when the send fails, so the caller has to add
				// them again to retry.
				this.printPointConfigurationList.Clear();
			}
		}


		/// <summary>
		/// Sends only modified clock settings entered by the user. 
		/// The function is destined to Printpoint and BioLite clocks only.
		/// </summary>
		public void SendParcialSettings() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			if(this.printPointParcialConfigurationList == null || this.printPointParcialConfigurationList.Count == 0) {
				throw new Exception("There are no settings to be sent to the clock.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.SendParcialSettings(this.printPointParcialConfigurationList);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
				// Pending partial settings are cleared in finally, whether or not the clock
				// accepted them.
				this.printPointParcialConfigurationList.Clear();
			}

		}


		/// <summary>
		/// Sends master list. The function is destined to Printpoint clock only.
		/// </summary>
		public void SendMasterList() {
			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			// With no masters queued, this throws before any connection is opened.
			if(this.printPointMasterQueue == null || this.printPointMasterQueue.Count == 0) {
				throw new Exception("There are no masters to be sent to the clock.");
			}

			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.SendMasterList(this.printPointMasterQueue);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
				// The master queue is emptied in finally, so a failed send loses the queued
				// masters.
				this.printPointMasterQueue.Clear();
			}
	
		}


		/// <summary>
		/// Sends employer phisic or jurid enterprise associated to PrintPoint Clock
		/// </summary>
		public void ChangeEmployer(EmployeerType employerType, string cpf_cnpj, string cei, string name, string address) {
		   
			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.ChangeEmployer(employerType, cpf_cnpj, cei, name, address);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Activates the bootloader that allows firmware updates. This function is used to BioPoint clock only and activated only for private implementations
		/// </summary>
		public void ActivateBootLoader() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			if(privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY) {
				throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.ActivateBootLoader();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Sends serial number and password. This function is intended to be used with specific clocks only.
		/// </summary>
		public void FirstActivation(string serialNumber, string password) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			if(privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY) {
				throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.FirstActivation(serialNumber, password);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		/// <summary>
		/// Sends a password. This function is intended to be used only in specific PrintPoint clocks.
		/// </summary>
		public void Activation(string password) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			if(privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY) {
				throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.Activation(password);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// This function is intended to be used only in specific PrintPoint clocks.
		/// </summary>
		public void Activation() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			if(privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY) {
				throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.Activation();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		/// <summary>
		/// Exchange the seal on the clock with a new one.
		/// </summary>
		public void ExchangeSealREP(string password) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			if(privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY) {
				throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.ExchangeSealREP(password);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// This function is just because the mac address can be informed by the user. 
		/// This function is intended to be used with PrintPoint clock only and for private implementations.
		/// </summary>	
		public void SendMacAddress(string macAddressPart1, string macAddressPart2, string macAddressPart3, string macAddressPart4, 
									string macAddressPart5, string macAddressPart6) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			if(privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY) {
				throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
			}

			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.SendMacAddress(macAddressPart1, macAddressPart2, macAddressPart3, macAddressPart4, macAddressPart5, macAddressPart6);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}		


		/// <summary>
		/// Returns fingerprint according to following criterias:
		/// 1 - Read fingerprint authorized by the cost center credential on the card
		/// 2 - Fingerprint available for registration. Employees that have a credential and don't have fingerprint in the clock
		/// This function is intended to be used only with PrintPoint clock.
		/// </summary>
		public PrintPointFingerPrintMessage InquiryFingerPrint(InquiryFingerPrintType inquiryFingerPrintType) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				return protocol.InquiryFingerPrint(inquiryFingerPrintType);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Returns the fingerprints on the clock given employee identification. 
		/// This function is intended to be used only with PrintPointLI clock.
		/// </summary>
		public PrintPointLiFingerPrint[] InquiryFingerPrint(int employeeID) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				// The protocol's list is copied into an array, so a null list from the protocol
				// throws NullReferenceException here.
				return protocol.InquiryFingerPrint(employeeID).ToArray();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}

		}


		/// <summary>
		/// It was intended to be supported only by the Printpoint clock.
		/// </summary>
		public PrintPointFingerPrintMessage InquiryIris(InquiryFingerPrintType inquiryFingerPrintType) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				return protocol.InquiryIris(inquiryFingerPrintType);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// This function is intended to be used only with Printpoint and BioLite clocks.
		/// </summary>
		public void CardEncryption(EGenericEncryptionType encryptionType, long vector1, long vector2, int verify1, int verify2) {
	 		
			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.CardEncryption(encryptionType, vector1, vector2, verify1, verify2);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// This function is intended to be used only with Bio Point clock.
		/// </summary>
		public BioPointFingerPrintMessage InquiryBioPointFingerPrint() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				BioPointFingerPrintMessage message = protocol.InquiryBioPointFingerPrint();
				if(message != null) {
					// These three packet fields are kept on the instance because
					// ConfirmationReceiptBioPointFingerPrint must send them back. The inquiry has
					// to be called first, on the same WatchComm.
					_totalPackets = message.TotalPackets;
					_packetNumber = message.PacketNumber;
					_packetsCounter = message.PacketsCounter;
					return message;
				} else {
					return null;
				}
				
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}	
		}

		
		/// <summary>
		/// Returns the fingerprints on the clock given employee identification. 
		/// This function is intended to be used only with Face clock.
		/// </summary>
		public FaceFingerPrint[] InquiryFaceFingerPrint(int employeeID) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				// A null list from the protocol throws here, unlike the MRP and employee
				// inquiries, which return null.
				return protocol.InquiryFaceFingerPrint(employeeID).ToArray();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}

		}

		public PrintPointEvent InquiryPrintPointEvent() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			// Event inquiry is gated by the private access key, like the other maintenance
			// functions.
			if(privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY) {
				throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				return protocol.InquiryPrintPointEvent();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}

		}

		public PrintPointEvent ConfirmReceiptPrintPointEvent() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			if(privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY) {
				throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				return protocol.ConfirmReceiptPrintPointEvent();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		public PrintPointMRPEventLog InquiryPrintPointMRPEventLog() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			if(privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY) {
				throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				return protocol.InquiryPrintPointMRPEventLog();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		/// <summary>
		///	This function is intended to be used only when the clock informs fingerprints using multiple packets
		/// </summary>
		public PrintPointFingerPrintMessage ConfirmationReceiptFingerPrint() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				return protocol.ConfirmationReceiptFingerPrint();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		/// <summary>
		/// This function is intended to be used only when the clock informs fingerprints using multiple packets
		/// </summary>
		public BioPointFingerPrintMessage ConfirmationReceiptBioPointFingerPrint() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				// Each confirmation sends the packet state from the previous reply and stores the
				// new one. A null reply leaves the stored state unchanged.
				BioPointFingerPrintMessage message = protocol.ConfirmationReceiptFingerPrint(_totalPackets, _packetNumber, _packetsCounter);
				if(message != null) {
					_totalPackets = message.TotalPackets;
					_packetNumber = message.PacketNumber;
					_packetsCounter = message.PacketsCounter;
					return message;
				} else {
					return null;
				}
				
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}





		/// <summary>
		/// This function is intended to be used only with PrintPoint over Ethernet and BioLite Clocks
		/// </summary>
		public MRPRecord[] ConfirmationReceiptMRPRecords() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				List<MRPRecord> response = protocol.ConfirmationReceiptMRPRecords();
				// A null list is passed on as null rather than as an empty array.
				if(response == null) {
					return null;
				} else {
					return response.ToArray();
				}
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		public PrintPointEmployee[] ConfirmationReceiptEmployeeList() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				List<PrintPointEmployee> employeeList = protocol.ConfirmationReceiptEmployeeList();
				if(employeeList == null) {
					return null;
				} else {
					return employeeList.ToArray();
				}
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		/// <summary>
		/// This function is intended to be used with PrintPoint clocks only.
		/// </summary>
		public PrintPointEmployerMessage InquiryEmployeer() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				return protocol.InquiryEmployeer();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}



		public PrintPointInquirySerialNumberOfREPAndMemoryResponse InquirySerialNumberOfREPAndMemory() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				return protocol.InquirySerialNumberOfREPAndMemory();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		public string InquirySerialNumber() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				return protocol.InquirySerialNumber();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// This function is for private use with PrintPoint clocks only.
		/// </summary>
		internal MRPRecord[] InquiryMRPRecords(string startNSR, DateTime? startDate, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, 
									bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();				
				}
				// Record inquiries use the longer collect timeout because they can return many
				// records in one call.
				protocol.Comm.SetTimeOut(collectTimeout);

				List<MRPRecord> mrpRecordsList = null;
                
				// startNSR wins over startDate when both are given. An empty string means no NSR
				// was given. A null startNSR throws NullReferenceException here, so callers must
				// pass "" rather than null.
				if(!startNSR.Equals("")) {
					// The NSR variant is chosen first. The date variant is used only when startNSR
					// is empty and startDate has a value. With neither, the clock is asked from
					// its own current pointer.
					mrpRecordsList = protocol.InquiryMRPRecords(startNSR, inquiryChangeEmployed, inquirySettingRealTimeClock,
													inquiryRegistrationMarkingPoint, inquiryChangeCompanyIdentification);
				} else if(startDate != null) {
					mrpRecordsList = protocol.InquiryMRPRecords((DateTime)startDate, inquiryChangeEmployed, inquirySettingRealTimeClock,
													inquiryRegistrationMarkingPoint, inquiryChangeCompanyIdentification);
				} else {
					mrpRecordsList = protocol.InquiryMRPRecords(inquiryChangeEmployed, inquirySettingRealTimeClock,
													inquiryRegistrationMarkingPoint, inquiryChangeCompanyIdentification);
				}

				if(mrpRecordsList == null) {
					return null;
				} else {
					return mrpRecordsList.ToArray();
				}
				
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}

		}

		public MRPRecord[] InquiryMRPRecords(bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, 
									bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification) {

			// An empty NSR and a null date select the inquiry that starts from the clock's current
			// pointer.
			return InquiryMRPRecords("", null, inquiryChangeEmployed, inquirySettingRealTimeClock, 
									inquiryRegistrationMarkingPoint, inquiryChangeCompanyIdentification);
		}

		public MRPRecord[] InquiryMRPRecords(DateTime startDate, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, 
									bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification) {

			// An empty NSR makes the internal method use the date.
			return InquiryMRPRecords("", startDate, inquiryChangeEmployed, inquirySettingRealTimeClock, 
									inquiryRegistrationMarkingPoint, inquiryChangeCompanyIdentification);
		}

		public MRPRecord[] InquiryMRPRecords(string startNSR, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, 
									bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification) {

			return InquiryMRPRecords(startNSR, null, inquiryChangeEmployed, 
									inquirySettingRealTimeClock, inquiryRegistrationMarkingPoint, 
									inquiryChangeCompanyIdentification);
		}

		public MRPRecord_RegistrationMarkingPoint[] InquiryMRPRecords(string startNSR, ref bool errorOccurredInProcess) {

			// This overload has no null check on protocol or Comm, so a missing one surfaces as
			// NullReferenceException. errorOccurredInProcess is filled in by the protocol.
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();				
				}
				protocol.Comm.SetTimeOut(collectTimeout);

				return this.protocol.InquiryMRPRecords(startNSR, ref errorOccurredInProcess);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}

		}


		/// <summary>
		/// This function is intended to be used with FACE clocks only.
		/// </summary>
		public FaceLogRecord[] InquiryFaceLogRecords() {

			// Face log methods skip the null check, so a missing protocol throws
			// NullReferenceException from inside the try.
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();				
				}
				protocol.Comm.SetTimeOut(generalTimeout);
                
				return protocol.InquiryFaceLogRecords();
				
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}

		}

		/// <summary>
		/// This function is intended to be used with FACE clocks only.
		/// </summary>
		public void DeleteFaceLogRecords() {
            

			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();				
				}
				protocol.Comm.SetTimeOut(generalTimeout);
                
				protocol.DeleteFaceLogRecords();
				
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}

		}



		public string InquiryFaceTemplate(int employeeID)  {

			// No null guard here, as in the other Face template methods.
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();				
				}
				protocol.Comm.SetTimeOut(generalTimeout);

				return protocol.InquiryFaceTemplate(employeeID);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		public void IncludeFaceTemplate(int employeeID, string faceTemplate) {

			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();				
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.IncludeFaceTemplate(employeeID, faceTemplate);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		public void ExcludeFaceTemplate(int employeeID) {

			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();				
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.ExcludeFaceTemplate(employeeID);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		public RandomNumberResponse InquiryRandomNumber() {

			// This check and the key check both run before any connection is opened.
			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			if(privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY) {
				throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
			}

			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();				
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				return protocol.InquiryRandomNumber();

			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		public PrintPointEmployee[] InquiryEmployeeList() {
            
			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}   
				protocol.Comm.SetTimeOut(generalTimeout);
				
				List<PrintPointEmployee> employeeList = protocol.InquiryEmployeeList();
				// A null list is returned as null, so callers must check before reading the
				// length.
				if(employeeList == null) {
					return null;
				}
				
				return employeeList.ToArray();

			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		public FaceEmployee[] InquiryFaceEmployeeList() {
            
			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}   
				protocol.Comm.SetTimeOut(generalTimeout);
				
				List<FaceEmployee> employeeList = protocol.InquiryFaceEmployeeList();
				if(employeeList == null) {
					return null;
				}
				
				return employeeList.ToArray();

			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		/// <summary>
		/// Excludes fingerprint using the sensor informed as parameter.
		/// </summary>
		public void ExcludeFingerPrint(string pis, org.pelravio.brividex.watchComm.impl.printpoint.EfingerPrintSensor sensor) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				// Exclusion reuses the include handler with an empty fingerprint and fixed finger
				// types, so only the PIS and the sensor select what is removed.
				protocol.HandlesFingerPrint(CredentialListActionType.Exclude, pis, string.Empty, 
					org.pelravio.brividex.watchComm.impl.printpoint.EFingerPrintType.LeftIndicator,
					org.pelravio.brividex.watchComm.impl.printpoint.EFingerPrintType.LeftMinimo, sensor);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Excludes fingerprint
		/// </summary>
		public void ExcludeFingerPrint(string pis) {
			// Without a sensor, exclusion always uses Sagem.
			this.ExcludeFingerPrint(pis, org.pelravio.brividex.watchComm.impl.printpoint.EfingerPrintSensor.Sagem);
		}


		/// <summary>
		/// Excludes a fingerprint of PrintPoint Li and Face clocks
		/// </summary>
		public void ExcludeFingerPrint(int employeeID, org.pelravio.brividex.watchComm.impl.printpoint.EFingerPrintType fingerPrintType) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				// Exclusion by employee id sends an empty fingerprint string together with the
				// chosen finger type.
				protocol.HandlesFingerPrint(CredentialListActionType.Exclude, employeeID, fingerPrintType, "");
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Excludes a cost center.
		/// </summary>
		public void ExcludeCostCenter(int costCenterID) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				// Cost center exclusion sends an empty description. Only the id matters.
				protocol.HandlesCostCenter(CredentialListActionType.Exclude, costCenterID, "");
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		
		public void ExcludeBioPointFingerPrint(string cardNumber) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.ExcludeBioPointFingerPrint(cardNumber);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}			
		}


		public void ExcludeAllBlockedFingerPrints() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.ExcludeAllBlockedFingerPrints();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}			
		}


		public void IncludeBioPointFingerPrint(string cardNumber, string fingerprint, EFingerPrintType fingerprintTypeOne, EFingerPrintType fingerprintTypeTwo) {
			
			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.IncludeBioPointFingerPrint(cardNumber, fingerprint, fingerprintTypeOne, fingerprintTypeTwo);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}



		/// <summary>
		/// Clears the credential list memory.
		/// </summary>
		public void ExcludeCredentialList() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			AbstractProtocol.CredentialListTransmissionProgress credentialEventHanlder = new AbstractProtocol.CredentialListTransmissionProgress(CredentialsListTransmissionProgressListener);
			protocol.credentialListTransmissionProgress += credentialEventHanlder;
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);


				/* 
					Orders the credential list before sending	
				*/
				printPointCredentialQueue = CredentialOrderedByCredentialNumber(printPointCredentialQueue, false);

				protocol.HandlesCredential(CredentialListActionType.Exclude, 20, false, printPointCredentialQueue);
			}finally {
				protocol.credentialListTransmissionProgress -= credentialEventHanlder;
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}

				// The pending credential queue is replaced in finally, so the excluded credentials
				// are not sent again on a later include.
				printPointCredentialQueue = new Queue<org.pelravio.brividex.watchComm.business.Credential>();
			}
		}


		/// <summary>
		/// Clears the employee list memory.
		/// </summary>
		public void ExcludeEmployeesList() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			AbstractProtocol.EmployeesListTransmissionProgress employeeEventHanlder = 
							new AbstractProtocol.EmployeesListTransmissionProgress(EmployeesListTransmissionProgressListener);
			protocol.employeesListTransmissionProgress += employeeEventHanlder;

			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);

				// PrintPoint and MiniPrint employees are sorted in descending PIS order for
				// exclusion. The other types' queues are sent as they were added.
				if(protocol.Type == WatchProtocolType.PrintPoint || protocol.Type == WatchProtocolType.MiniPrint) {
					printPointEmployeeQueue = PrintPointEmployeeOrderedByPis(printPointEmployeeQueue, false);
				}

				// The progress handler is removed before the exclusion is sent, so exclusions
				// raise no employee progress events.
				protocol.employeesListTransmissionProgress -= employeeEventHanlder;

				if(protocol.Type == WatchProtocolType.PrintPoint || protocol.Type == WatchProtocolType.MiniPrint) {
					protocol.HandlesCardList(EmployeeListActionType.Exclude, false, printPointEmployeeQueue);
				} else if(protocol.Type == WatchProtocolType.Face) {
					protocol.HandlesCardList(EmployeeListActionType.Exclude, faceEmployeeQueue);
				} else {
					protocol.HandlesCardList(EmployeeListActionType.Exclude, printPointLiEmployeeQueue);
				}
			}finally {
				protocol.employeesListTransmissionProgress -= employeeEventHanlder;
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
				// The pending queue emptied here is chosen by the same protocol type test as the
				// send. Lists for the other types are kept.
				if(protocol.Type == WatchProtocolType.PrintPoint || protocol.Type == WatchProtocolType.MiniPrint) {
					printPointEmployeeQueue.Clear();
					printPointEmployeeQueue = new Queue<org.pelravio.brividex.watchComm.business.PrintPointEmployee>();
				} else if(protocol.Type == WatchProtocolType.Face) {
					faceEmployeeQueue.Clear();
					faceEmployeeQueue = new Queue<org.pelravio.brividex.watchComm.business.FaceEmployee>();
				} else {
					printPointLiEmployeeQueue.Clear();
					printPointLiEmployeeQueue = new Queue<org.pelravio.brividex.watchComm.business.PrintPointLiEmployee>();
				}				
			}
		}

		/// <summary>
		/// Clears the employee list memory with cost center number.
		/// </summary>
		public void ExcludeEmployeesListWithCostNumber() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			AbstractProtocol.EmployeesListTransmissionProgress employeeEventHanlder = 
							new AbstractProtocol.EmployeesListTransmissionProgress(EmployeesListTransmissionProgressListener);
			protocol.employeesListTransmissionProgress += employeeEventHanlder;

			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				// Exclusion with cost center also sorts by descending PIS and detaches progress
				// before sending.
				printPointEmployeeQueue = PrintPointEmployeeOrderedByPis(printPointEmployeeQueue, false);
				protocol.employeesListTransmissionProgress -= employeeEventHanlder;
				protocol.HandlesCardListWithCostCenter(EmployeeListActionType.Exclude, printPointEmployeeQueue);
			}finally {
				protocol.employeesListTransmissionProgress -= employeeEventHanlder;
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
				printPointEmployeeQueue.Clear();
				printPointEmployeeQueue = new Queue<org.pelravio.brividex.watchComm.business.PrintPointEmployee>();
			}
		}


		/// <summary>
		/// Repositions the clock pointer records according to a specified date. 
		/// The function is destined to Printpoint and BioLite clocks only.
		/// </summary>
		public void RepositioningMRPRecordsPointer(DateTime date) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.RepositioningMRPRecordsPointer(date);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Repositions the clock pointer records according to a specified NSR. 
		/// The function is destined to Printpoint and BioLite clocks only.
		/// </summary>
		public void RepositioningMRPRecordsPointer(string nsr) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.RepositioningMRPRecordsPointer(nsr);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// This function is destined for FACE clock only.
		/// </summary>
		public void setHoliday(byte day, byte month) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.setHoliday(day, month);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Sends the holidays of the collection to the face clock.
		/// </summary>
		public void setHoliday(HolidayCollection holidayCollection) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);

				// Holidays are sent one message per entry over a single open connection. A failure
				// part way leaves the earlier holidays already sent.
				foreach(Holiday holiday in holidayCollection) {
					protocol.setHoliday(holiday.Day, holiday.Month);
				}
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		public void setCardList(CardCollection CardCollection) {
			// The short overload never programs printer tickets.
			this.setCardList(CardCollection, false);
		}



		/// <summary>
		/// Sends card list. The printpoint printer will print the complete list, a ticket for each user
		/// </summary>
		public void setCardList(CardCollection CardCollection, bool usesPrinter) {

			int count = 0;

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				
				// Each card is sent separately. When usesPrinter is set, its ticket header is
				// programmed right after it, so a failure part way leaves the earlier cards
				// already on the clock.
				foreach(Card card in CardCollection) {
					protocol.setCardList(card);

					if(usesPrinter) {
						protocol.ProgrammPrinterTicket(card.Code, card.Name, card.Document);
					}

					count++;

					// Card progress is reported through the credential progress event with Include
					// as the action. The total is read from the collection on each pass.
					CredentialsListTransmissionProgressListener(CardCollection.Count(), count, CredentialListActionType.Include);
				}
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// This function is intended to be used with BioLite clock only.
		/// </summary>
		public void sendEmptyMessage() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.sendEmptyMessage();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Sends serial information of MRP and Rep to the clock.
		/// This function is intended to be used with PrintPoint clock only
		/// </summary>
		public void SendSerialNumber(long plateSerialNumber, long mrpSerialNumber, long mrpSealNumber) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			if(privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY) {
				throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.SendSerialNumber(plateSerialNumber, mrpSerialNumber, mrpSealNumber);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Sends serial information of MRP and Rep to the clock. This function is intended to be used with PrintPointLi clock only.
		/// </summary>
		public void SendSerialNumber(string serialNumber) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			if(privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY) {
				throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.SendSerialNumber(serialNumber);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		/// <summary>
		/// This function is intended to be used with Printpoint clock only.
		/// </summary>
		public void RemoveItemCardList(int Code) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.RemoveItemCardList(Code);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Updates the shift table. This function is used with Face clock only.
		/// </summary>
		public void UpdateShiftTable(ShiftTableCollection shiftTableCollection) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.UpdateShiftTable(shiftTableCollection);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// This function is intended to be used only when it's necessary to update the clock firmware.
		/// </summary>
		public void UpdateFirmware(string filePath) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			if(privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY) {
				throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.UpdateFirmware(filePath);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}	


		/// <summary>
		/// Rings according to the configured alarm. This function is intended to be used with Face clock only.
		/// </summary>
		public void AlarmRing(AlarmRingsCollection AlarmRing) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.AlarmRing(AlarmRing);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		/// <summary>
		/// This function is intended to be used with Face clock only.
		/// </summary>
		public void setMemoryFormat(MemoryFormat MemoryFormat) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.setMemoryFormat(MemoryFormat);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Sets the alternative code that will be read by the reader. It can be barcode or proximity.
		/// This function is intended to be used with BioLite clock only
		/// </summary>
		public void setAlternativeCode(int AlternativeCode, string Code) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				// Code is parsed as a long after the connection is opened. A non-numeric value
				// throws FormatException, and finally still closes the connection.
				protocol.setAlternativeCode(AlternativeCode, long.Parse(Code));
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		/// <summary>
		/// This function is intended to be used with BioLite clock only.
		/// </summary>
		public void removeAlternativeCode(int AlternativeCode) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.removeAlternativeCode(AlternativeCode);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// This function is intended to be used with BioLite clock only.
		/// Method used to add a working day. Only the clocks that need it.
		/// </summary>
		public void setJourneyWorking(JourneyWorking journeyWorking) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.setJourneyWorking(journeyWorking);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}



		/// <summary>
		/// This function is intended to be used with Face clock only.
		/// </summary>
		public void ClearData() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.ClearData();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}
		


		/// <summary>
		/// Unlock the menu to manager access. 
		/// This function is intended to be only used with BioLite and Face clocks and works with private implementations.
		/// </summary>
		public string GetUnlockCode(string lockCode) {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}

			if(privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY) {
				throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				return protocol.GetUnlockCode(lockCode);
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}
		


		/// <summary>
		/// Returns the communication modem status
		/// </summary>
		public ModemSoftwareIdentificationMessage GetModemStatus() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				return protocol.GetModemStatus();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}


		/// <summary>
		/// Terminates the GPRS connection. This function is intended to be used with BioLite clock witheat connector only.
		/// </summary>
		public void TerminateModemConnection() {

			if(protocol == null || protocol.Comm == null) {
				throw new InvalidOperationException("Protocol or comunication interface is null.");
			}
			
			try {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Open();
				}
				protocol.Comm.SetTimeOut(generalTimeout);
				protocol.TerminateModemConnection();
			}finally {
				if(connectionType == WatchConnectionType.DisconnectedMode) {
					protocol.Comm.Close();				
				}
			}
		}

		private void EmployeesListTransmissionProgressListener(int employeesTotal, int employeeForwarded, 
																EmployeeListActionType employeeListActionType) {
			// The public event is raised only when something has subscribed. The protocol's
			// progress is relayed with the same arguments.
			if(progressOFEmployeesListTransmission != null) {
				this.progressOFEmployeesListTransmission(employeesTotal, employeeForwarded, employeeListActionType);
			}
		}

		private void CredentialsListTransmissionProgressListener(int CredentialTotal, int CredentialForwarded,
																CredentialListActionType listActionType) {
			if(progressOFCredentialsListTransmission != null) {
				this.progressOFCredentialsListTransmission(CredentialTotal, CredentialForwarded, listActionType);
			}
		}

		/// <summary>
		/// Stop sending printpoint employee list.
		/// </summary>
		public void CancelEmployeeTransmission() {
			// This calls the protocol directly, without opening a connection or checking for null.
			// It is meant to be called while a list transmission is running on the open link.
			this.protocol.CancelEmployeeTransmission();
		}


		/// <summary>
		/// Stop sending credential list.
		/// </summary>
		public void CancelCredentialTransmission() {
			this.protocol.CancelCredentialTransmission();
		}

		
		/// <summary>
		/// As a internal rule, all lists should be transmitted in ascending order by PIS. To avoid any problems we organize the list
		/// in another list that will contain employees in crescent order by PIS.
		/// </summary>
		private Queue<org.pelravio.brividex.watchComm.business.PrintPointEmployee> PrintPointEmployeeOrderedByPis(Queue<PrintPointEmployee> printPointEmployeeQueue, bool crescentOrder) {

			ArrayList tmp = new ArrayList();
			Queue<org.pelravio.brividex.watchComm.business.PrintPointEmployee> printPointEmployeeQueueTmp = new Queue<org.pelravio.brividex.watchComm.business.PrintPointEmployee>();

			// This loop drains the queue, so the queue passed in is always left empty. The result
			// is a new queue holding the same objects.
			while(printPointEmployeeQueue.Count > 0) {
				org.pelravio.brividex.watchComm.business.PrintPointEmployee employee = printPointEmployeeQueue.Dequeue();
				// The order flag is stored on each item before sorting, because ArrayList.Sort
				// uses the items' own comparison and that comparison reads the flag. The same
				// items sorted with another flag come out in the other direction.
				employee._crescentOrder = crescentOrder;
				tmp.Add(employee);
			}
		
			tmp.Sort();

			foreach(org.pelravio.brividex.watchComm.business.PrintPointEmployee employeeOrdered in tmp) {
				printPointEmployeeQueueTmp.Enqueue(employeeOrdered);
			}

			return printPointEmployeeQueueTmp;
		}

		private Queue<org.pelravio.brividex.watchComm.business.Credential> CredentialOrderedByCredentialNumber(Queue<Credential> credentialQueue, 
			bool crescentOrder) {

			ArrayList tmp = new ArrayList();
			Queue<org.pelravio.brividex.watchComm.business.Credential> credentialCardTmp = new Queue<org.pelravio.brividex.watchComm.business.Credential>();

			// The input queue is emptied. Callers must use the returned queue, as
			// IncludeCredentialList and ExcludeCredentialList do by reassigning the field.
			while(credentialQueue.Count > 0) {
				org.pelravio.brividex.watchComm.business.Credential credential = credentialQueue.Dequeue();
				// Each credential carries the direction flag that its comparison uses during Sort.
				credential._crescentOrder = crescentOrder;
				tmp.Add(credential);
			}
		
			tmp.Sort();

			foreach(org.pelravio.brividex.watchComm.business.Credential credentialOrdered in tmp) {
				credentialCardTmp.Enqueue(credentialOrdered);
			}

			return credentialCardTmp;
		}

		public bool Connected {
			get {
				// This is false when no protocol or Comm exists, rather than throwing.
				return (this.protocol  != null && this.protocol.Comm != null && this.protocol.Comm.Connected);
			}
		}


		/// <summary>
		/// Clears the credential list that is stored in the memory of this clock object.
		/// You must add new items to the credential list if you want to send the credentials to the clock
		/// </summary>
		public void ClearCredencialList() {
			// Only the pending list held by this object is replaced. Nothing is sent to the clock.
			this.printPointCredentialQueue = new Queue<org.pelravio.brividex.watchComm.business.Credential>();
		}


		/// <summary>
		/// Clears the employee list that is stored in the memory of this clock object.
		/// You must add new items to the employee list if you want to send the employee to the clock
		/// </summary>
		public void ClearEmployeeList() {
			// The pending PrintPoint, PrintPoint Li and Face employee queues are all reset.
			this.printPointEmployeeQueue = new Queue<org.pelravio.brividex.watchComm.business.PrintPointEmployee>();
			this.printPointLiEmployeeQueue = new Queue<PrintPointLiEmployee>();
			this.faceEmployeeQueue = new Queue<FaceEmployee>();
		}


	}

}
