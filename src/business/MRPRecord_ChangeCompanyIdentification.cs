/*
 * Read-only view of an MRP record for a change of company identification. The properties are
 * public to read but have internal setters, and the constructor is internal, so only code in the
 * same assembly can create and fill an instance. ToString turns the record into labelled lines for
 * display.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.impl.printpoint;

namespace org.pelravio.brividex.watchComm.business
{
	/// <summary>
	///	Summary description for MRPRecord_ChangeCompanyIdentification.
	/// </summary>
	[GuidAttribute("C507F070-2BFD-4ca4-B466-5CD6BEA624BA"), 
	ClassInterface(ClassInterfaceType.AutoDual)]

	public class MRPRecord_ChangeCompanyIdentification : MRPRecord
	{
		public System.DateTime RecordingDateTime
		{
			get
			{
				return this._recordingDateTime;
			}
			internal set
			{
				this._recordingDateTime = value;
			}
		}
		private System.DateTime _recordingDateTime;

		public EmployeerType EmployerType
		{
			get
			{
				return this._employerType;
			}
			internal set
			{
				this._employerType = value;
			}
		}
		private EmployeerType _employerType;

		public string Cpf_cnpj
		{
			get
			{
				return this._cpf_cnpj;
			}
			internal set
			{
				this._cpf_cnpj = value;
			}
		}
		private string _cpf_cnpj;

		public string Cei
		{
			get
			{
				return this._cei;
			}
			internal set
			{
				this._cei = value;
			}
		}
		private string _cei;

		public string Name
		{
			get
			{
				return this._name;
			}
			internal set
			{
				this._name = value;
			}
		}
		private string _name;

		public string Address
		{
			get
			{
				return this._address;
			}
			internal set
			{
				this._address = value;
			}
		}
		private string _address;

		/// <summary>
		/// Every field keeps its default (null strings, default date) until the internal setters
		/// run.
		/// </summary>
		internal MRPRecord_ChangeCompanyIdentification()
		{}

		public override string ToString()
		{
			string message = "MRP Record - Change Company Identification";
			message = message + "\nNSR: " + this.NSR;
			// Date and time use the current culture's short formats, which usually leave out
			// seconds.
			message = message + "\nRecording DateTime: " + this._recordingDateTime.ToShortDateString() + " " + this._recordingDateTime.ToShortTimeString();
			message = message + "\nEmployer Type: " + this.EmployerType.ToString();
			// A string field left null prints as nothing after its label, because concatenation
			// treats null as empty.
			message = message + "\nCPF / CNPJ: " + this.Cpf_cnpj;
			message = message + "\nCEI: " + this.Cei;
			message = message + "\nName: " + this.Name;
			message = message + "\nAddress: " + this.Address;
			return message;
		}
	}
}
