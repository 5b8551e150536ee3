/*
 * Decodes a device's immediate-status reply into a snapshot of bobbin, fingerprint, marking,
 * MRP/REP, file-generation, power and battery state. The internal constructor walks the buffer
 * with one index and decodes each byte on its own through Util.BCDtoInt64. The buffer length picks
 * the layout: exactly 5 bytes carry one combined REP/MRP code, and other lengths carry separate
 * fields, with battery data only beyond 9 bytes. ToString renders each field on its own line.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl;

namespace org.pelravio.brividex.watchComm.business
{
	/// <summary>
	/// Objeto de Negócio Immediate Status Response
	/// </summary>
	[Guid("DBF99C7C-5052-4e64-A461-9ABF0465F402"),ClassInterface(ClassInterfaceType.AutoDual)]
	public class ImmediateStatusResponse : AbstractMessage
	{
		private BobbinStateType _bobbinState;
		private bool _hasNewFingerprints;
		private bool _hasMarkingPoints;
		private MRPStateType _mrpState;
		private REPStateType _repState;
		private AFDGenerationType _afdGeneration;		
		private RIMGenerationType _rimGeneration;		
		private AlimentationType _alimentationType;		
		private BatteryLevel _batteryLevel; 		
		private int _timeUtilyBattery;

		#region properties
		public BobbinStateType BobbinState
		{
			get {return _bobbinState;}
		}

		public bool HasNewFingerprints
		{
			get {return _hasNewFingerprints;}
		}

		public bool HasMarkingPoints
		{
			get { return _hasMarkingPoints;}
		}

		public REPStateType RepState
		{
			get 
			{ 
				return _repState;
			}
		}

		public MRPStateType MRPState
		{
			get 
			{ 
				return _mrpState;
			}
		}

		public AFDGenerationType AFDGeneration
		{
			get {return _afdGeneration;}
			set {_afdGeneration = value;}
		}

        public RIMGenerationType RIMGeneration
		{	get {return _rimGeneration;}
			set {_rimGeneration = value;}
		}

		public AlimentationType AlimentationType
		{
			get {return _alimentationType;}
			set {_alimentationType = value;}
		}

		public BatteryLevel BatteryLevel
		{
			get {return _batteryLevel;}
			set {_batteryLevel = value;}
		}

		public int TimeUtilyBattery
		{
			get {return _timeUtilyBattery;}
			set {_timeUtilyBattery = value;}
		}
		#endregion
		
		/// <summary>
		/// Needs at least 5 bytes. Any other length needs at least 9, and more than 9 needs 13, or
		/// an index read throws IndexOutOfRangeException.
		/// </summary>
		internal ImmediateStatusResponse(byte[] data)
		{
			
			byte[] auxData = new byte[1];
			int i = 0;
			
			auxData[0] = data[i++];
			// A decoded 0 means Out and 1 means In; any other value gives Unknown.
			_bobbinState = (Util.BCDtoInt64(auxData)==0)?BobbinStateType.Out:
				(Util.BCDtoInt64(auxData)==1)?BobbinStateType.In:BobbinStateType.Unknown;

			auxData[0] = data[i++];
			_hasNewFingerprints = (Util.BCDtoInt64(auxData)==0)?false:true;

			auxData[0] = data[i++];
			_hasMarkingPoints = (Util.BCDtoInt64(auxData)==0 ? false : true);
            // Index 3 is never read, so the status code comes from index 4.
            i++; //Alteramos a ordem do SW e HW, por isso demos inversão dos bytes(entre Marcação e registradores)

            auxData[0] = data[i++];

			switch (data.Length)
			{
				case 5 :
					ulong REPMRPStatus = Util.BCDtoInt64(auxData);

					// Codes outside 0 to 3 match no case and leave both states at their enum
					// defaults.
					switch (REPMRPStatus)
					{
						case 0 :
							_repState = REPStateType.NormalOperation;
							_mrpState = MRPStateType.NormalOperation;
							break;
						case 1 :
							_repState = REPStateType.Maintenance;
							_mrpState = MRPStateType.NormalOperation;
							break;
						case 2 :
							_repState = REPStateType.Maintenance;
							_mrpState = MRPStateType.WithoutEmployer;
							break;
						case 3 :
							_repState = REPStateType.Maintenance;
							_mrpState = MRPStateType.WithoutInitialActivation;
							break;
					}
				break;
				default :

					bool isDefined=false;
										
					// The cast accepts any number, so the loop compares names. An undefined
					// value's ToString is its digits, which match no member name, so it becomes
					// Unknown.
					_mrpState = (MRPStateType)Util.BCDtoInt64(auxData);
					
					foreach(object fe in Enum.GetValues(typeof(MRPStateType)))
					{
						if(fe.ToString()==_mrpState.ToString())
						{
							isDefined=true;
							break;
						}
					}
					
					if(!isDefined) _mrpState = MRPStateType.Unknown;

					auxData[0] = data[i++];
					// Unlike MRP, this cast and the ones after it are not checked against defined
					// members.
					_repState = (REPStateType)Util.BCDtoInt64(auxData);
					
					auxData[0] = data[i++];
					_afdGeneration = (AFDGenerationType)Util.BCDtoInt64(auxData);

					auxData[0] = data[i++];
					_rimGeneration = (RIMGenerationType)Util.BCDtoInt64(auxData);

					auxData[0] = data[i++];
					_alimentationType = (AlimentationType)Util.BCDtoInt64(auxData);

					if (data.Length > 9)
					{
						auxData[0] = data[i++];
						switch((ulong)Util.BCDtoInt64(auxData))
						{
							// Codes 0, 1 and 2 give full, intermediate and low; any other code is
							// treated as low too.
							case 0 : _batteryLevel = BatteryLevel.FULL;		
								break;
							case 1 : _batteryLevel = BatteryLevel.INTERMEDIATE;		
								break;
							case 2 : _batteryLevel = BatteryLevel.LOW;		
								break;
							default : 
								_batteryLevel = BatteryLevel.LOW;		
								break;
						}
						// Bytes 10 to 12 fill the first three slots of a 4-byte buffer, and the
						// reversal puts a zero first and flips their order, e.g. 12 34 56 becomes
						// 00 56 34 12 before decoding.
						auxData = new byte[4];
						auxData[0] = data[i++];
						auxData[1] = data[i++];
						auxData[2] = data[i++];
						Array.Reverse(auxData);
						_timeUtilyBattery = (int)Util.BCDtoInt64(auxData);
					}
					break;
			}
		}

		/// <summary>
		/// ToString
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Fields follow the heading one per line, with enums shown by name.
			string str = "Immediate Status Responde";
			str += "\nBobbin State: " + _bobbinState.ToString();
			str += "\nHas New Fingerprints: " + _hasNewFingerprints.ToString();
			str += "\nHas Marking Points: " + _hasMarkingPoints.ToString();
			str += "\nMRP State: " + _mrpState.ToString();
			str += "\nREP State: " + _repState.ToString();
			str += "\nAFD Generation Type: " + _afdGeneration.ToString();
			str += "\nRIM Generation Type: " + _rimGeneration.ToString();
			str += "\nAlimentation Type: " + _alimentationType.ToString();
			str += "\nBattery Level: " + _batteryLevel.ToString();
			str += "\nTime Utily Battery: " + _timeUtilyBattery.ToString();
			return str;
		}
	}
}
