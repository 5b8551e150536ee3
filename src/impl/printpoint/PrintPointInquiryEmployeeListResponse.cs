/*
 * Parses the clock's employee list reply into PrintPointEmployee objects, all at once in the
 * constructor; GetData and GetSize throw, so the message is receive-only. Byte 0 is skipped and
 * byte 1 is the employee count in BCD. Then come 61-byte records: six BCD bytes of PIS, 52 name
 * bytes and three BCD bytes of password.
 */
using System;
using System.Text;
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
	/// <summary>
	///  Custom inquiry system employee list message.
    ///  Return list of employees configured in the clock
	/// </summary>
	internal class PrintPointInquiryEmployeeListResponse : AbstractMessage
	{
        public List<PrintPointEmployee> Employees 
        {
            get
            {
                return _employees;
            }
        }
        private List<PrintPointEmployee> _employees = new List<PrintPointEmployee>();

		internal PrintPointInquiryEmployeeListResponse(byte[] data)
		{
            string s_Pis = "";
            string Name = "";
            string Password = "";
            byte[] bkTemp;
            int employeeCount;
            int i = 0;
            int dataIndex = 1;
            int j;

            byte[] byteData = new byte[1];
            byteData[0] =  data[dataIndex++];
            employeeCount = int.Parse(Util.BCDtoInt32(byteData).ToString());
            // Each record is 6 + 52 + 3 = 61 bytes. For example, a count of 2 needs at least 122
            // bytes after index 2, or ArgumentException is thrown before any record is read.
            if (employeeCount < 0 || (long)employeeCount * 61 > data.Length - dataIndex)
            {
                throw new ArgumentException("Invalid employee list length.");
            }

            for (i = 0; i < employeeCount; i++)
            {
                bkTemp = new Byte[6];
                // Bytes are stored from the last slot downward, so the first received byte ends up
                // at index 5 before BCDtoInt64 runs.
                bkTemp[5] = data[dataIndex++];
                bkTemp[4] = data[dataIndex++];
                bkTemp[3] = data[dataIndex++];
                bkTemp[2] = data[dataIndex++];
                bkTemp[1] = data[dataIndex++];
                bkTemp[0] = data[dataIndex++];
                // Left-padding to 12 digits restores the leading zeros lost in the numeric
                // conversion.
                s_Pis = Util.BCDtoInt64(bkTemp).ToString().PadLeft(12, char.Parse("0"));

                //retrieve the employee name
                Name = "";
                // Each byte becomes one character through the default code page, and any padding
                // inside the field stays part of the name.
                for (j = 0; j < 52; j++)
                    Name += System.Text.Encoding.Default.GetChars(new byte[] { data[dataIndex++] })[0];

                bkTemp = new Byte[3];
                bkTemp[2] = data[dataIndex++];
                bkTemp[1] = data[dataIndex++];
                bkTemp[0] = data[dataIndex++];
                // The password is restored to six digits the same way.
                Password = Util.BCDtoInt64(bkTemp).ToString().PadLeft(6, char.Parse("0"));

                PrintPointEmployee e = new PrintPointEmployee();
                e.Pis = s_Pis;
                e.Name = Name;
                e.Password = Password;
                this._employees.Add(e);
            }

		}
				
		
		public override byte[] GetData()
		{
            throw new NotImplementedException();
		}

		public override int GetSize()
		{
            throw new NotImplementedException();
		}
	}
}
