/*
 * Holds one COM-visible record of three fixed-width strings and four yes/no permission flags. Each
 * string setter pads its value on the left with zeros to the field width, then keeps only the
 * leftmost characters of that width, so a value that has been set always reads back at exactly
 * that width.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("16B43E66-3E3B-44a1-A26A-4CFFA1264CC6")]
	public class Master
	{
		private string _Pis;
		public string Pis
		{
			get
			{
				return _Pis;
			}
			set
			{
				// Pads to 12 with leading zeros, then keeps the first 12. For example, "123"
				// becomes "000000000123", while a 14-character value loses its last two
				// characters. A null value throws.
				_Pis = value.PadLeft(12, char.Parse("0")).Substring(0, 12);
			}
		}

		private string _Card;
		public string Card
		{
			get
			{
				return _Card;
			}
			set
			{
				// Same pad-then-truncate rule as Pis, at width 20.
				_Card = value.PadLeft(20, char.Parse("0")).Substring(0, 20);
			}
		}

		private string _Password;
		public string Password
		{
			get
			{
				return _Password;
			}
			set
			{
				// Same rule at width 6, so "1234567" becomes "123456".
				_Password = value.PadLeft(6, char.Parse("0")).Substring(0, 6);
			}
		}

		private bool _hasTechniquesProgrammingPermission;
		public bool HasTechniquesProgrammingPermission
		{
			get
			{
				return _hasTechniquesProgrammingPermission;
			}
			set
			{
				_hasTechniquesProgrammingPermission = value;
			}
		}

		private bool _hasDataAndTimePermission;
		public bool HasDataAndTimePermission
		{
			get
			{
				return _hasDataAndTimePermission;
			}
			set
			{
				_hasDataAndTimePermission = value;
			}
		}

		private bool _hasPenDriveProgrammingPermission;
		public bool HasPenDriveProgrammingPermission
		{
			get
			{
				return _hasPenDriveProgrammingPermission;
			}
			set
			{
				_hasPenDriveProgrammingPermission = value;
			}
		}

		private bool _hasBobbinChangePermission;
		public bool HasBobbinChangePermission
		{
			get
			{
				return _hasBobbinChangePermission;
			}
			set
			{
				_hasBobbinChangePermission = value;
			}
		}
	}
}
