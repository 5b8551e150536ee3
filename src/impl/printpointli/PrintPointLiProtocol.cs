/*
 * Drives a PrintPointLi clock through the zkemkeeper SDK object held by the comm channel, and
 * every public operation runs one or more SDK calls inside the same retry loop. On failure the
 * loop reads the SDK's last error. A code other than CONNECTION_ERROR goes straight to
 * VerifyError, while a connection error triggers Reconnect and another try until the third such
 * failure, which also goes to VerifyError. VerifyError reads the last error again and turns it
 * into an exception; it returns quietly only for code 0, and the caller then ends with whatever it
 * had gathered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.api;
using System.Threading;
using System.Windows.Forms;
using org.pelravio.brividex.watchComm.impl.printpoint;
using zkemkeeper;

namespace org.pelravio.brividex.watchComm.impl.printpointli
{
    internal class PrintPointLiProtocol : ConcreteProtocol
    {
        /// <summary>
        /// Only this code leads to Reconnect and a retry; every other code ends the operation at
        /// once.
        /// </summary>
        private const short CONNECTION_ERROR = -2;
        /// <summary>
        /// These three codes get their own messages in VerifyError.
        /// </summary>
        private const short MRP_WRITE_ERROR = 102;
        private const short INVALID_UNLOCK_PASSWORD = 103;
        private const short WITHOUT_PASSWORD = 104;
        /// <summary>
        /// Index passed to SetDeviceInfo by both Set1ToN, with value 0, and Set1To1, with value 1.
        /// </summary>
        private const short SET_DEVICE_INFO_1_TO_1 = 35;
        /// <summary>
        /// Privilege values: 2 is read back as IsMaster and written for masters, and 0 is written
        /// for every other employee.
        /// </summary>
        private const int MASTER_EMPLOYEE = 2;
        private const int COMMOM_EMPLOYEE = 0;

        public PrintPointLiProtocol(IComm comm, int address)
        {
            Comm = comm;
            // Marks the channel as driven through the SDK object, which all methods here use via
            // comm.ZkemkeeperObject.
            Comm.Zkemkeeper = true;
            watchAddress = address;
            type = WatchProtocolType.PrintPointLi;
        }

        /// <summary>
        /// Asks a new CZKEM instance, not the connected one, for the unlock password that matches
        /// the given lock code; the result is "" if the SDK leaves ret untouched.
        /// </summary>
        public override string GetUnlockCode(string lockCode)
        {
            string ret = "";
            CZKEM pp = new CZKEM();
            pp.GetUnlockPwd(lockCode, ref ret);
            return ret;
        }

        public override void Activation()
        {
            bool success = false;
            short times = 0;
            int err = 0;

            // The assignment inside the condition retries until UnlockREP succeeds. Connection
            // failures go 1 then Reconnect, 2 then Reconnect, 3 then VerifyError, so there are at
            // most three attempts and two reconnects.
            while ((success = comm.ZkemkeeperObject.UnlockREP(watchAddress)) != true)
            {
                comm.ZkemkeeperObject.GetLastError(ref err);
                if (err != CONNECTION_ERROR)
                {
                    VerifyError();
                    return;
                }

                times++;
                if (times == 3)
                {
                    VerifyError();
                    return;
                }

                Reconnect();
            }
        }

        public override void SendSerialNumber(String serialNumber)
        {
            bool success = false;
            short times = 0;
            int err = 0;

            // Writes the serial number through the "~SerialNumber" option, using the same
            // three-attempt loop as Activation.
            while ((success = comm.ZkemkeeperObject.SetSysOption(watchAddress, "~SerialNumber", serialNumber)) != true)
            {
                comm.ZkemkeeperObject.GetLastError(ref err);
                if (err != CONNECTION_ERROR)
                {
                    VerifyError();
                    return;
                }

                times++;
                if (times == 3)
                {
                    VerifyError();
                    return;
                }

                Reconnect();
            }
        }

        public override String InquirySerialNumber()
        {
            String serialNumber;
            bool success = false;
            short times = 0;
            int err = 0;

            while ((success = comm.ZkemkeeperObject.GetSysOption(watchAddress, "~SerialNumber", out serialNumber)) != true)
            {
                comm.ZkemkeeperObject.GetLastError(ref err);
                if (err != CONNECTION_ERROR)
                {
                    VerifyError();
                    break;
                }

                times++;
                if (times == 3)
                {
                    VerifyError();
                    break;
                }

                Reconnect();
            }

            // Returns "" when the loop ended without a successful read and VerifyError did not
            // throw.
            return success == true ? serialNumber : "";
        }

        public override void ChangeEmployer(EmployeerType employerType, string cpf_cnpj, string cei, string name, string address)
        {
            short times = 0;
            int err = 0;
            bool success = false;

            // Any type other than CNPJ is sent as CPF, and the enum is passed as its int value.
            employerType = employerType == EmployeerType.CNPJ ? EmployeerType.CNPJ : EmployeerType.CPF;

            while ((success = comm.ZkemkeeperObject.SetEmployer(watchAddress, name, (int)employerType, cpf_cnpj, cei, address)) != true)
            {
                comm.ZkemkeeperObject.GetLastError(ref err);
                if (err != CONNECTION_ERROR)
                {
                    VerifyError();
                    return;
                }

                times++;
                if (times == 3)
                {
                    VerifyError();
                    return;
                }

                Reconnect();
            }
        }

        /// <summary>
        /// Reads the employer with the same retry rules, copying each read into ret before checking
        /// whether it succeeded.
        /// </summary>
        public override PrintPointEmployerMessage InquiryEmployeer()
        {            
            short times = 0;
            int err = 0;
            bool success = false;
            // ret is returned whatever the outcome, so a caller gets an object even when every
            // read failed and VerifyError returned.
            PrintPointEmployerMessage ret = new PrintPointEmployerMessage();

            while (true)
            {
                // The fields are copied even on failure, so a failed read can still leave partial
                // values in ret. The type is parsed only from a successful read, and a non-numeric
                // one makes short.Parse throw.
                success = comm.ZkemkeeperObject.GetEmployer(watchAddress, out string name, out string type, out string cpf_cnpj, out string cei, out string address);
                ret.Name = name;
                ret.EmployerType = (EmployeerType)(success ? short.Parse(type) : 0);
                // Uses the same coercion as ChangeEmployer: any parsed value other than CNPJ reads
                // back as CPF.
                ret.EmployerType = ret.EmployerType == EmployeerType.CNPJ ? EmployeerType.CNPJ : EmployeerType.CPF;
                ret.CPF_CNPJ = cpf_cnpj;
                ret.CEI = cei;
                ret.Address = address;

                if (success == true)
                    break;

                comm.ZkemkeeperObject.GetLastError(ref err);
                if (err != CONNECTION_ERROR)
                {
                    VerifyError();
                    break;
                }

                times++;
                if (times == 3)
                {
                    VerifyError();
                    break;
                }

                Reconnect();
            }

            return ret;
        }

        public override void SetDST(DateTime dstBegin, DateTime dstEnd)
        {
            bool success = false;
            short times = 0;
            int err = 0;

            // The pass succeeds only when every option write and the refresh succeed.
            while (true)
            {
                success = comm.ZkemkeeperObject.SetSysOption(watchAddress, "~DSTF", "1");
                success &= comm.ZkemkeeperObject.SetSysOption(watchAddress, "DaylightSavingTimeOn", "1");
                // Begin and end are sent as month, day, hour and minute, two digits each, with the
                // year dropped: month 3, day 5 at 2:30 gives "03050230". Because &= does not
                // short-circuit, every call runs in each pass even after one fails, and a retry
                // repeats them all.
                success &= comm.ZkemkeeperObject.SetDaylight(watchAddress, 1,
                    dstBegin.Month.ToString().PadLeft(2, '0') + dstBegin.Day.ToString().PadLeft(2, '0') + dstBegin.Hour.ToString().PadLeft(2, '0') + dstBegin.Minute.ToString().PadLeft(2, '0'),
                    dstEnd.Month.ToString().PadLeft(2, '0') + dstEnd.Day.ToString().PadLeft(2, '0') + dstEnd.Hour.ToString().PadLeft(2, '0') + dstEnd.Minute.ToString().PadLeft(2, '0'));
                success &= comm.ZkemkeeperObject.RefreshOptions(watchAddress);
                if (success == true)
                {
                    break;
                }

                comm.ZkemkeeperObject.GetLastError(ref err);

                if (err != CONNECTION_ERROR)
                {
                    VerifyError();
                    break;
                }

                times++;
                if (times == 3)
                {
                    VerifyError();
                    break;
                }

                Reconnect();
            }
        }

        public override void RemoveDST()
        {
            bool success = false;
            short times = 0;
            int err = 0;

            while (true)
            {
                // Only switches daylight saving off and refreshes the options; the range set by
                // SetDST is neither sent again nor cleared here.
                success = comm.ZkemkeeperObject.SetSysOption(watchAddress, "DaylightSavingTimeOn", "0");
                success &= comm.ZkemkeeperObject.RefreshOptions(watchAddress);
                if (success == true)
                {
                    break;
                }

                comm.ZkemkeeperObject.GetLastError(ref err);

                if (err != CONNECTION_ERROR)
                {
                    VerifyError();
                    break;
                }

                times++;
                if (times == 3)
                {
                    VerifyError();
                    break;
                }

                Reconnect();
            }
        }

        public override void SetDateTime(DateTime? date)
        {
            // Casting a null date throws InvalidOperationException before any device call; the
            // seconds are sent as given.
            DateTime newDate = (DateTime)date;
            bool success = false;
            short times = 0;
            int err = 0;

            while (true)
            {
                success = comm.ZkemkeeperObject.SetDeviceTime2(watchAddress,
                                                               newDate.Year, newDate.Month, newDate.Day, newDate.Hour, newDate.Minute, newDate.Second);
                if (success == true)
                    break;

                comm.ZkemkeeperObject.GetLastError(ref err);
                if (err != CONNECTION_ERROR)
                {
                    VerifyError();
                    break;
                }

                times++;
                if (times == 3)
                {
                    VerifyError();
                    break;
                }

                Reconnect();
            }

        }

        public override void Set1ToN()
        {
            bool success = false;
            short times = 0;
            int err = 0;

            // Writes 0 to the same device info index that Set1To1 sets to 1.
            while ((success = comm.ZkemkeeperObject.SetDeviceInfo(watchAddress, SET_DEVICE_INFO_1_TO_1, COMMOM_EMPLOYEE)) != true)
            {
                comm.ZkemkeeperObject.GetLastError(ref err);
                if (err != CONNECTION_ERROR)
                {
                    VerifyError();
                    break;
                }

                times++;
                if (times == 3)
                {
                    VerifyError();
                    break;
                }

                Reconnect();
            }

        }

        public override void CleanMasterList()
        {
            bool success = false;
            short times = 0;
            int err = 0;

            while (true)
            {
                // ClearAdministrators is retried as a whole under the same three-attempt rule.
                success = comm.ZkemkeeperObject.ClearAdministrators(watchAddress);

                if (success == true)
                {
                    break;
                }

                comm.ZkemkeeperObject.GetLastError(ref err);

                if (err != CONNECTION_ERROR)
                {
                    VerifyError();
                    break;
                }

                times++;
                if (times == 3)
                {
                    VerifyError();
                    break;
                }

                Reconnect();
            }
        }

        public override void Set1To1()
        {
            bool success = false;
            short times = 0;
            int err = 0;

            while (true)
            {
                success = comm.ZkemkeeperObject.SetDeviceInfo(watchAddress, SET_DEVICE_INFO_1_TO_1, 1);

                if (success == true)
                    break;

                comm.ZkemkeeperObject.GetLastError(ref err);

                if (err != CONNECTION_ERROR)
                {
                    VerifyError();
                    break;
                }

                times++;
                if (times == 3)
                {
                    VerifyError();
                    break;
                }

                Reconnect();
            }

        }

        /// <summary>
        /// Reads eight status counters, the firmware version and the MRP version in one pass; a
        /// failed pass repeats all ten queries.
        /// </summary>
        public override PrintPointLiStatus GetPrintPointLiStatus()
        {
            PrintPointLiStatus status = new PrintPointLiStatus();
            // Each pass sets the flag from its first query and each &= adds the next call's
            // result, so one failed query fails that pass only.
            bool success = true;
            short times = 0;
            int capacity = 0, err = 0;
            string fwVer = "", mrpVersion="";

            while (true)
            {
                // capacity is reused for every query, and each field copies it right after its own
                // query, so a query that fails leaves that field holding the previous query's
                // value.
                success = comm.ZkemkeeperObject.GetDeviceStatus(watchAddress, PrintPointLiStatus.STATUS_RECORD_CAPACITY, ref capacity);
                status.RecordsCapacity = capacity;
                success &= comm.ZkemkeeperObject.GetDeviceStatus(watchAddress, PrintPointLiStatus.STATUS_FINGERPRINT_CAPACITY, ref capacity);
                status.FingerprintCapacity = capacity;
                success &= comm.ZkemkeeperObject.GetDeviceStatus(watchAddress, PrintPointLiStatus.STATUS_USERS_CAPACITY, ref capacity);
                status.UsersCapacity = capacity;
                success &= comm.ZkemkeeperObject.GetDeviceStatus(watchAddress, PrintPointLiStatus.STATUS_MASTER_OCCUPATION, ref capacity);
                status.MasterOccupation = capacity;
                success &= comm.ZkemkeeperObject.GetDeviceStatus(watchAddress, PrintPointLiStatus.STATUS_PASSWORD_OCCUPATION, ref capacity);
                status.PasswordOccupation = capacity;
                success &= comm.ZkemkeeperObject.GetDeviceStatus(watchAddress, PrintPointLiStatus.STATUS_FINGERPRINT_OCCUPATION, ref capacity);
                status.FingerprintOccupation = capacity;
                success &= comm.ZkemkeeperObject.GetDeviceStatus(watchAddress, PrintPointLiStatus.STATUS_USER_OCCUPATION, ref capacity);
                status.UserOccupation = capacity;
                success &= comm.ZkemkeeperObject.GetDeviceStatus(watchAddress, PrintPointLiStatus.STATUS_RECORDS_TOTAL, ref capacity);
                status.RecordsTotal = capacity;
                success &= comm.ZkemkeeperObject.GetFirmwareVersion(watchAddress, ref fwVer);
                status.FirmwareVersion = fwVer;
                success &= comm.ZkemkeeperObject.GetSysOption(watchAddress, "mrpversion", out mrpVersion);
                // The MRP version is upper-cased, stripped of "VER" and trimmed, so "Ver 1.05 "
                // becomes "1.05".
                status.MRPVersion = mrpVersion.ToUpper().Replace("VER","").Trim();
                if (success == true)
                {
                    break;
                }

                comm.ZkemkeeperObject.GetLastError(ref err);
                if (err != CONNECTION_ERROR)
                {
                    VerifyError();
                    break;
                }

                times++;
                if (times == 3)
                {
                    VerifyError();
                    break;
                }

                Reconnect();
            }

            return status;
        }

        /// <summary>
        /// Downloads marking records starting at the record number given in startNSR.
        /// </summary>
        public override MRPRecord_RegistrationMarkingPoint[] InquiryMRPRecords(string startNSR, ref bool errorOccurredInProcess)
        {
            short times = 0;
            int err = 0, year = 0, month = 0, day = 0, hour = 0, minute = 0, second = 0;
            DateTime start;
            List<MRPRecord_RegistrationMarkingPoint> ret = new List<MRPRecord_RegistrationMarkingPoint>();
            String nsr = "";
            String pis = "";

            // The download starts on a fresh connection: the SDK is disconnected and reconnected,
            // with Application.DoEvents between the steps to keep the UI thread pumping messages.
            comm.ZkemkeeperObject.Disconnect();
            Application.DoEvents();
            comm.ZkemkeeperObject.Connect_Net(comm.IPAddress, comm.IPPort);
            Application.DoEvents();

            // startNSR must be a decimal integer, or int.Parse throws; the seek is repeated after
            // each Reconnect so a retry starts from the same record.
            comm.ZkemkeeperObject.SetSeekPosition(watchAddress, int.Parse(startNSR));

            while (true)
            {
                start = DateTime.Now;
                while (comm.ZkemkeeperObject.GetAttLogs(watchAddress, out nsr, out pis, out year, out month, out day, out hour, out minute, out second) == true)
                {
                    MRPRecord_RegistrationMarkingPoint record = new MRPRecord_RegistrationMarkingPoint();
                    record.NSR = nsr;
                    record.Pis = pis;
                    // Seconds are not kept, so each marking time is truncated to the minute.
                    record.DateTimeMarkingPoint = new DateTime(year, month, day, hour, minute, 0);
                    ret.Add(record);

                    // Every tenth record pumps the UI message queue so a long download does not
                    // freeze the window.
                    if (ret.Count % 10 == 0)
                        Application.DoEvents();
                }

                if (ret.Count != 0)
                {
                    comm.ZkemkeeperObject.GetLastError(ref err);
                    // Once any record has been read the loop ends. Error codes 0 and 1 count as a
                    // normal end of the log, and any other code sets errorOccurredInProcess. On
                    // the exits that do not assign the flag, it keeps the caller's value.
                    errorOccurredInProcess = err != 0 && err != 1;
                    break;
                }

                comm.ZkemkeeperObject.GetLastError(ref err);

                if (err != CONNECTION_ERROR)
                {
                    VerifyError();
                    break;
                }

                times++;
                TimeSpan span = DateTime.Now.Subtract(start);
                // A connection error that ends the empty read in under a second is not retried; it
                // is reported through errorOccurredInProcess.
                if (span.TotalSeconds < 1)
                {
                    errorOccurredInProcess = true;
                    break;
                }

                // Because the quick-failure exit is checked first, only reads that took at least a
                // second are retried, up to the third connection failure.
                if (times == 3)
                {
                    VerifyError();
                    break;
                }

                Reconnect();
                comm.ZkemkeeperObject.SetSeekPosition(watchAddress, int.Parse(startNSR));
            }

            return ret.ToArray();
        }

        public override void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, int employeeID, EFingerPrintType fingerPrintType, String fingerPrint)
        {
            bool success = false;
            short times = 0;
            int err = 0;

            while (true)
            {
                // Include writes the template with flag 1, and every other action deletes the
                // template for that finger type; the employee ID is passed to the SDK as a decimal
                // string.
                if (fingerPrintHandlesType == CredentialListActionType.Include)
                {
                    success = comm.ZkemkeeperObject.SetUserTmpExStr_BZ400(watchAddress, employeeID.ToString(), (int)fingerPrintType, 1, fingerPrint);
                }
                else
                {
                    success = comm.ZkemkeeperObject.SSR_DelUserTmpExt(watchAddress, employeeID.ToString(), (int)fingerPrintType);
                }

                if (success == true)
                {
                    break;
                }

                comm.ZkemkeeperObject.GetLastError(ref err);

                if (err != CONNECTION_ERROR)
                {
                    VerifyError();
                    break;
                }

                times++;
                if (times == 3)
                {
                    VerifyError();
                    break;
                }

                Reconnect();
            }
        }

        public override List<PrintPointLiFingerPrint> InquiryFingerPrint(int employeeID)
        {
            short times = 0;
            int err = 0;
            DateTime start;
            List<PrintPointLiFingerPrint> FPList = new List<PrintPointLiFingerPrint>();

            while (true)
            {
                start = DateTime.Now;
                // Every value of EFingerPrintType is tried, and only the ones the device returns
                // are kept.
                foreach (EFingerPrintType efp in Enum.GetValues(typeof(EFingerPrintType)))
                {
                    int flag;
                    string fp;
                    int fpLength;
                    if (comm.ZkemkeeperObject.GetUserTmpExStr_BZ400(watchAddress, employeeID.ToString(), (int)efp, out flag, out fp, out fpLength))
                    {
                        PrintPointLiFingerPrint fingerPrint = new PrintPointLiFingerPrint();
                        fingerPrint.FingerPrintType = efp;
                        fingerPrint.FingerPrint = fp;
                        fingerPrint.EmployeeID = employeeID;
                        FPList.Add(fingerPrint);
                    }
                }

                // An empty list means either no fingerprints or a failed read; the list is only
                // retried while it is empty, so a retry cannot add duplicates.
                if (FPList.Count != 0)
                {
                    break;
                }

                comm.ZkemkeeperObject.GetLastError(ref err);

                if (err != CONNECTION_ERROR)
                {
                    VerifyError();
                    break;
                }

                times++;
                TimeSpan span = DateTime.Now.Subtract(start);
                // As in InquiryMRPRecords, a failure within a second returns the empty list
                // without calling VerifyError.
                if (span.TotalSeconds < 1)
                {
                    break;
                }

                if (times == 3)
                {
                    VerifyError();
                    break;
                }

                Reconnect();
            }

            return FPList;
        }

        public override List<PrintPointEmployee> InquiryEmployeeList()
        {
            bool success = false;
            short times = 0;
            int err = 0;
            DateTime start;
            List<PrintPointEmployee> ret = new List<PrintPointEmployee>();
            string codigoStr, nome, senha, pis, cpf;

            while (true)
            {
                // ReadAllUserID is issued before each pass; the loop below then pulls users one at
                // a time until SSR_GetAllUserInfoEx returns false.
                comm.ZkemkeeperObject.ReadAllUserID(watchAddress);
                start = DateTime.Now;
                while (success = comm.ZkemkeeperObject.SSR_GetAllUserInfoEx(watchAddress, out codigoStr, out nome, out senha, out int privilege, out bool isEnabled, out pis, out cpf))
                {
                    PrintPointLiEmployee employee = new PrintPointLiEmployee();
                    // A user ID that is not a decimal integer makes int.Parse throw and aborts the
                    // whole listing.
                    employee.EmployeeID = int.Parse(codigoStr);
                    employee.Name = nome;
                    employee.Password = senha;
                    employee.IsMaster = privilege == MASTER_EMPLOYEE;
                    employee.Pis = pis;
                    employee.Cpf = cpf;
                    // The credential is taken from get_CardNumber(0) right after each user is read
                    // and stored as a string.
                    employee.Credential = comm.ZkemkeeperObject.get_CardNumber(0).ToString();

                    ret.Add(employee);                    
                }
                if (ret.Count != 0)                    
                    break;                    

                comm.ZkemkeeperObject.GetLastError(ref err);

                if (err != CONNECTION_ERROR)
                {
                    VerifyError();
                    break;
                }

                times++;
                TimeSpan span = DateTime.Now.Subtract(start);
                // A quick empty result returns the empty list without an error, as in
                // InquiryFingerPrint.
                if (span.TotalSeconds < 1)
                {
                    break;
                }

                if (times == 3)
                {
                    VerifyError();
                    break;
                }
                Reconnect();
            }

            return ret;
        }

        /// <summary>
        /// Sends or deletes each queued employee in turn, and each employee gets its own retry
        /// loop.
        /// </summary>
        public override void HandlesCardList(EmployeeListActionType employeeListActionType, Queue<PrintPointLiEmployee> cardQueue)
        {
            int count = 0;
            bool sucess;
            short times = 0;
            int err = 0;

            // times is counted across the whole queue, not per employee.
            foreach (PrintPointLiEmployee employee in cardQueue)
            {
                sucess = false;
                count++;
                while (true)
                {
                    if (employeeListActionType == EmployeeListActionType.Include)
                    {
                        sucess = comm.ZkemkeeperObject.SetStrCardNumber(employee.Credential);
                        // Because &= does not short-circuit, SSR_SetUserInfoEx runs even if
                        // setting the card number failed; masters are stored with privilege 2 and
                        // others with 0.
                        sucess &= comm.ZkemkeeperObject.SSR_SetUserInfoEx(watchAddress, employee.EmployeeID.ToString(), employee.Name, employee.Password, employee.IsMaster ? MASTER_EMPLOYEE : COMMOM_EMPLOYEE, true, employee.Pis, employee.Cpf);

                    }
                    else
                    {
                        // Any action other than Include deletes the employee's enrollment data,
                        // passing 12 as the last argument.
                        sucess = comm.ZkemkeeperObject.SSR_DeleteEnrollDataExt_BZ400(watchAddress, employee.EmployeeID.ToString(), 12);
                    }

                    if (sucess == true)
                    {
                        break;
                    }

                    comm.ZkemkeeperObject.GetLastError(ref err);

                    if (err != CONNECTION_ERROR)
                    {
                        VerifyError();
                        break;
                    }

                    times++;
                    if (times == 3)
                    {
                        VerifyError();
                        break;
                    }

                    Reconnect();

                }
                // The progress event fires after each employee, whether or not its write
                // succeeded, with the queue size and the running count; cardQueue is only
                // iterated, not dequeued.
                EmployeesListTransmissionProgressRaiseEvent(cardQueue.Count, count, employeeListActionType);
            }
        }

        private void Reconnect()
        {
            // Waits 500 ms, disconnects, waits 250 ms and reconnects to the channel's IP address
            // and port. The result of Connect_Net is not checked, so a failed reconnect shows up
            // as the next attempt's failure.
            System.Threading.Thread.Sleep(500);
            comm.ZkemkeeperObject.Disconnect();
            System.Threading.Thread.Sleep(250);
            comm.ZkemkeeperObject.Connect_Net(comm.IPAddress, comm.IPPort);
        }

        private void VerifyError()
        {
            int err = 0;
            // The error is read again here rather than passed in, so this relies on the SDK still
            // holding the code that made the caller stop. Code 0 returns, which lets the caller
            // finish without throwing. Code -2 becomes DeviceConnectionException, and any code
            // without a case becomes a generic Exception.
            comm.ZkemkeeperObject.GetLastError(ref err);
            switch (err)
            {
                case MRP_WRITE_ERROR:
                    throw new Exception("MRP Write Error.");
                case INVALID_UNLOCK_PASSWORD:
                    throw new Exception("The unlock password is invalid.");
                case WITHOUT_PASSWORD:
                    throw new Exception("Please enter your password on-screen of clock.");
                case CONNECTION_ERROR:
                    throw new DeviceConnectionException("Connection Error.");
                case 0:
                    return;
                default:
                    throw new Exception("An unexpected error occurred.");
            }
        }
    }
}
