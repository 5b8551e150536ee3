/*
 * Decodes a device reply holding a batch of MRP records of one type into a list of MRPRecord
 * objects. Byte 0 is skipped, byte 1 holds the record count in BCD and byte 2 the record type as a
 * raw byte. Records follow back to back, each starting with a five-byte NSR, and the type decides
 * how many bytes follow and which subclass is built. One index walks the buffer and every read
 * advances it, so each case must consume exactly its record's length. GetData and GetSize both
 * throw, so the object only decodes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using zkemkeeper;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    class PrintPointMRPRecordsResponse : AbstractMessage
    {
        /// <summary>
        /// Filled once by the constructor in reply order. The property returns this same list, so
        /// changes made by callers show up here.
        /// </summary>
        private List<MRPRecord> _mrpRecords = new List<MRPRecord>();
        public List<MRPRecord> MRPRecords
        {
            get
            {
                return _mrpRecords;
            }
        }

        internal PrintPointMRPRecordsResponse(byte[] data)
        {
            byte[] dataBuffer = new byte[5];
            byte[] fieldBuffer;
            byte[] clockBuffer;
            uint temp;
            int quantity;
            int day, month, year, hour, minutes;
            String nsr;
            EPrintPointMRPRecordType recordType;
            int count = 0;
            // Starts at 1, so byte 0 is never read; from here on, index always points at the next
            // unread byte.
            int index = 1;

            temp = Util.BCDtoInt32(new byte[1] { data[index++] });
            // The BCD count is decoded to an unsigned value and converted to int through its text.
            // A count of 0 leaves the list empty.
            quantity = int.Parse(temp.ToString());
            // The type byte is cast directly, not BCD-decoded, and applies to every record in the
            // reply.
            recordType = (EPrintPointMRPRecordType)data[index++];
            // Reading past the end of data, for example when the count exceeds the records
            // present, throws IndexOutOfRangeException.
            while (count < quantity)
            {
                // The NSR bytes are stored in reverse before decoding, then padded to ten digits,
                // so a decoded 42 becomes 0000000042.
                dataBuffer[4] = data[index++];
                dataBuffer[3] = data[index++];
                dataBuffer[2] = data[index++];
                dataBuffer[1] = data[index++];
                dataBuffer[0] = data[index++];
                nsr = Util.BCDtoInt64(dataBuffer).ToString().PadLeft(10, Char.Parse("0"));

                // A type with no case below consumes only the NSR, so the next record is read from
                // the byte that follows it.
                switch (recordType)
                {
                    case EPrintPointMRPRecordType.ChangeCompanyIdentification:
                        MRPRecord_ChangeCompanyIdentification changeCompanyIdentification = new MRPRecord_ChangeCompanyIdentification();
                        changeCompanyIdentification.NSR = nsr;
                        temp = Util.BCDtoInt32(new byte[1] { data[index++] });
                        day = int.Parse(temp.ToString());
                        temp = Util.BCDtoInt32(new byte[1] { data[index++] });
                        month = int.Parse(temp.ToString());
                        // With the year at bytes i and i+1, index++ moves to i+1. The initializer
                        // reads data[i+1], then after index-- reads data[i], leaving index at i+1,
                        // and the next index++ moves past the year to i+2. The two year bytes are
                        // thus swapped, as other multi-byte fields are.
                        index++;
                        fieldBuffer = new byte[2] { data[index--], data[index++] };
                        temp = Util.BCDtoInt32(fieldBuffer);
                        year = int.Parse(temp.ToString());
                        index++;
                        temp = Util.BCDtoInt32(new byte[1] { data[index++] });
                        hour = int.Parse(temp.ToString());
                        temp = Util.BCDtoInt32(new byte[1] { data[index++] });
                        minutes = int.Parse(temp.ToString());
                        // The timestamp carries no seconds; decoded values outside valid ranges
                        // make the DateTime constructor throw ArgumentOutOfRangeException.
                        changeCompanyIdentification.RecordingDateTime = new DateTime(year, month, day, hour, minutes, 0);
                        // Employer type is one BCD byte cast to the enum with no range check.
                        changeCompanyIdentification.EmployerType = (EmployeerType)Util.BCDtoInt32(new byte[1] { data[index++] });
                        fieldBuffer = new byte[7];
                        fieldBuffer[6] = data[index++];
                        fieldBuffer[5] = data[index++];
                        fieldBuffer[4] = data[index++];
                        fieldBuffer[3] = data[index++];
                        fieldBuffer[2] = data[index++];
                        fieldBuffer[1] = data[index++];
                        fieldBuffer[0] = data[index++];
                        // Cpf_cnpj is seven reversed BCD bytes and is not padded, so its leading
                        // zeros are dropped; Cei below is padded to 12 digits.
                        changeCompanyIdentification.Cpf_cnpj = Util.BCDtoInt64(fieldBuffer).ToString();
                        fieldBuffer = new byte[6];
                        fieldBuffer[5] = data[index++];
                        fieldBuffer[4] = data[index++];
                        fieldBuffer[3] = data[index++];
                        fieldBuffer[2] = data[index++];
                        fieldBuffer[1] = data[index++];
                        fieldBuffer[0] = data[index++];
                        changeCompanyIdentification.Cei = Util.BCDtoInt64(fieldBuffer).ToString().PadLeft(12, Char.Parse("0"));
                        // Name and address are fixed widths of 150 and 100 bytes, each byte
                        // decoded as one character with Encoding.Default and appended, with
                        // trailing padding kept. A whole record of this type spans 275 bytes
                        // including the NSR.
                        for (int i = 0; i < 150; i++)
                        {
                            changeCompanyIdentification.Name += Encoding.Default.GetChars(new byte[1] { data[index++] })[0];
                        }
                        for (int i = 0; i < 100; i++)
                        {
                            changeCompanyIdentification.Address += Encoding.Default.GetChars(new byte[1] { data[index++] })[0];
                        }
                        _mrpRecords.Add(changeCompanyIdentification);
                        break;
                    case EPrintPointMRPRecordType.ChangeEmployed:
                        MRPRecord_ChangeEmployee changeEmployee = new MRPRecord_ChangeEmployee();
                        changeEmployee.NSR = nsr;
                        temp = Util.BCDtoInt32(new byte[1] { data[index++] });
                        day = int.Parse(temp.ToString());
                        temp = Util.BCDtoInt32(new byte[1] { data[index++] });
                        month = int.Parse(temp.ToString());
                        index++;
                        fieldBuffer = new byte[2] { data[index--], data[index++] };
                        temp = Util.BCDtoInt32(fieldBuffer);
                        year = int.Parse(temp.ToString());
                        index++;
                        temp = Util.BCDtoInt32(new byte[1] { data[index++] });
                        hour = int.Parse(temp.ToString());
                        temp = Util.BCDtoInt32(new byte[1] { data[index++] });
                        minutes = int.Parse(temp.ToString());
                        changeEmployee.DateTimeRecordingRegistry = new DateTime(year, month, day, hour, minutes, 0);
                        if (Encoding.Default.GetChars(new byte[1] { data[index] })[0] == Char.Parse("I"))
                        {
                            changeEmployee.ChangeEmployeeType = ChangeEmployeeType.Inclusion;
                        }
                        else if (Encoding.Default.GetChars(new byte[1] { data[index] })[0] == Char.Parse("A"))
                        {
                            changeEmployee.ChangeEmployeeType = ChangeEmployeeType.Alteration;
                        }
                        else
                        {
                            changeEmployee.ChangeEmployeeType = ChangeEmployeeType.Exclusion;
                        }
                        index++;
                        fieldBuffer = new byte[6];
                        fieldBuffer[5] = data[index++];
                        fieldBuffer[4] = data[index++];
                        fieldBuffer[3] = data[index++];
                        fieldBuffer[2] = data[index++];
                        fieldBuffer[1] = data[index++];
                        fieldBuffer[0] = data[index++];
                        changeEmployee.Pis = Util.BCDtoInt64(fieldBuffer).ToString().PadLeft(12, Char.Parse("0"));
                        // The name is 52 fixed bytes, so a record of this type spans 70 bytes
                        // including the NSR.
                        for (int i = 0; i < 52; i++)
                        {
                            changeEmployee.Name += Encoding.Default.GetChars(new byte[1] { data[index++] })[0];
                        }
                        _mrpRecords.Add(changeEmployee);
                        break;
                    case EPrintPointMRPRecordType.RegistrationMarkingPoint:
                        MRPRecord_RegistrationMarkingPoint registrationMarkingPoint = new MRPRecord_RegistrationMarkingPoint();
                        registrationMarkingPoint.NSR = nsr;
                        temp = Util.BCDtoInt32(new byte[1] { data[index++] });
                        day = int.Parse(temp.ToString());
                        temp = Util.BCDtoInt32(new byte[1] { data[index++] });
                        month = int.Parse(temp.ToString());
                        index++;
                        fieldBuffer = new byte[2] { data[index--], data[index++] };
                        temp = Util.BCDtoInt32(fieldBuffer);
                        year = int.Parse(temp.ToString());
                        index++;
                        temp = Util.BCDtoInt32(new byte[1] { data[index++] });
                        hour = int.Parse(temp.ToString());
                        temp = Util.BCDtoInt32(new byte[1] { data[index++] });
                        minutes = int.Parse(temp.ToString());
                        registrationMarkingPoint.DateTimeMarkingPoint = new DateTime(year, month, day, hour, minutes, 0);
                        fieldBuffer = new byte[6];
                        fieldBuffer[5] = data[index++];
                        fieldBuffer[4] = data[index++];
                        fieldBuffer[3] = data[index++];
                        fieldBuffer[2] = data[index++];
                        fieldBuffer[1] = data[index++];
                        fieldBuffer[0] = data[index++];
                        // The PIS is padded to 12 digits; a marking record is 17 bytes including
                        // the NSR.
                        registrationMarkingPoint.Pis = Util.BCDtoInt64(fieldBuffer).ToString().PadLeft(12, Char.Parse("0"));
                        _mrpRecords.Add(registrationMarkingPoint);
                        break;
                    // A clock-setting record carries two timestamps, the time before the setting
                    // and the time set. Each is laid out as day, month, swapped two-byte year,
                    // hour and minute, making 17 bytes in all.
                    case EPrintPointMRPRecordType.SettingRealTimeClock:
                        MRPRecord_SettingRealTimeClock settingRealTimeClock = new MRPRecord_SettingRealTimeClock();
                        settingRealTimeClock.NSR = nsr;
                        clockBuffer = new byte[1] { data[index++] };
                        temp = Util.BCDtoInt32(clockBuffer);
                        day = int.Parse(temp.ToString());
                        clockBuffer = new byte[1] { data[index++] };
                        temp = Util.BCDtoInt32(clockBuffer);
                        month = int.Parse(temp.ToString());
                        index++;
                        clockBuffer = new byte[2] { data[index--], data[index++] };
                        temp = Util.BCDtoInt32(clockBuffer);
                        year = int.Parse(temp.ToString());
                        index++;
                        clockBuffer = new byte[1] { data[index++] };
                        temp = Util.BCDtoInt32(clockBuffer);
                        hour = int.Parse(temp.ToString());
                        clockBuffer = new byte[1] { data[index++] };
                        temp = Util.BCDtoInt32(clockBuffer);
                        minutes = int.Parse(temp.ToString());
                        settingRealTimeClock.DateTimeBeforeSetting = new DateTime(year, month, day, hour, minutes, 0);

                        clockBuffer = new byte[1] { data[index++] };
                        temp = Util.BCDtoInt32(clockBuffer);
                        day = int.Parse(temp.ToString());
                        clockBuffer = new byte[1] { data[index++] };
                        temp = Util.BCDtoInt32(clockBuffer);
                        month = int.Parse(temp.ToString());
                        index++;
                        clockBuffer = new byte[2] { data[index--], data[index++] };
                        temp = Util.BCDtoInt32(clockBuffer);
                        year = int.Parse(temp.ToString());
                        index++;
                        clockBuffer = new byte[1] { data[index++] };
                        temp = Util.BCDtoInt32(clockBuffer);
                        hour = int.Parse(temp.ToString());
                        clockBuffer = new byte[1] { data[index++] };
                        temp = Util.BCDtoInt32(clockBuffer);
                        minutes = int.Parse(temp.ToString());
                        settingRealTimeClock.DateTimeSetting = new DateTime(year, month, day, hour, minutes, 0);
                        _mrpRecords.Add(settingRealTimeClock);
                        break;
                }
                // count rises whether or not the type matched a case, so the loop ends after
                // exactly quantity records.
                count++;
            }
        }

        /// <summary>
        /// Encoding and sizing both throw NotImplementedException; this type only decodes.
        /// </summary>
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
