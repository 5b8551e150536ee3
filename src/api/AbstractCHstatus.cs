using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.api
{
	/// <summary>
	/// Status of the clocks driven through the zkemkeeper SDK: capacities, occupations, firmware
	/// version and clock time. The protocols fill it in, so the setters are internal.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public abstract class AbstractCHstatus
	{
		#region Attributes

		private int _recordsCapacity;
		private int _recordsOccupation;
		private int _fingerprintCapacity;
		private int _fingerprintOccupation;
		private int _usersCapacity;
		private int _usersOccupation;
		private int _masterOccupation;
		private int _passwordOccupation;
		private string _firmwareVersion;
		private DateTime _deviceDateTime;

		#endregion

		#region Properties

		/// <summary>
		/// Capacidade dos registros.
		/// </summary>
		public int RecordsCapacity
		{
			get { return _recordsCapacity; }
			internal set { _recordsCapacity = value; }
		}

		/// <summary>
		/// Ocupação dos registros.
		/// </summary>
		public int RecordsOccupation
		{
			get { return _recordsOccupation; }
			internal set { _recordsOccupation = value; }
		}

		/// <summary>
		/// Capacidade das impressões digitais.
		/// </summary>
		public int FingerprintCapacity
		{
			get { return _fingerprintCapacity; }
			internal set { _fingerprintCapacity = value; }
		}

		/// <summary>
		/// Ocupação das impressões digitais.
		/// </summary>
		public int FingerprintOccupation
		{
			get { return _fingerprintOccupation; }
			internal set { _fingerprintOccupation = value; }
		}

		/// <summary>
		/// Capacidade dos usuários.
		/// </summary>
		public int UsersCapacity
		{
			get { return _usersCapacity; }
			internal set { _usersCapacity = value; }
		}

		/// <summary>
		/// Ocupação dos usuários.
		/// </summary>
		public int UsersOccupation
		{
			get { return _usersOccupation; }
			internal set { _usersOccupation = value; }
		}

		/// <summary>
		/// Ocupação dos administradores.
		/// </summary>
		public int MasterOccupation
		{
			get { return _masterOccupation; }
			internal set { _masterOccupation = value; }
		}

		/// <summary>
		/// Ocupação das senhas.
		/// </summary>
		public int PasswordOccupation
		{
			get { return _passwordOccupation; }
			internal set { _passwordOccupation = value; }
		}

		/// <summary>
		/// Versão da firmware.
		/// </summary>
		public string FirmwareVersion
		{
			get { return _firmwareVersion; }
			internal set { _firmwareVersion = value; }
		}

		/// <summary>
		/// Data e hora do equipamento.
		/// </summary>
		public DateTime DeviceDateTime
		{
			get { return _deviceDateTime; }
			internal set { _deviceDateTime = value; }
		}

		#endregion
	}
}
