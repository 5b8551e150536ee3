/*
 * Drives a face-recognition time clock through the Zkemkeeper COM object reached via comm. Each
 * method passes the watch address to one or more SDK calls and turns a false result into a generic
 * Exception. Multi-step operations combine results with &=, so every call still runs and the
 * failure is reported once at the end. Reads that can legitimately return nothing go through
 * VerifyNothingFound, which uses the SDK's last error code to tell "empty" apart from failure.
 * Device output is mapped into FaceStatus, FaceEmployee, FaceFingerPrint and FaceLogRecord
 * objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.printpointli;
using Exception = System.Exception;

namespace org.pelravio.brividex.watchComm.impl.face
{
    internal class FaceProtocol : ConcreteProtocol
    {
        /// <summary>
        /// This device-info index is written by both Set1ToN and Set1To1. Only the value written
        /// differs: 0 for 1:N and 1 for 1:1.
        /// </summary>
        private const short SET_DEVICE_INFO_1_TO_1 = 35;
        /// <summary>
        /// These are the privilege levels written to and read from the device. Any role other than
        /// 2 is read back as a non-master employee.
        /// </summary>
        private const int MASTER_EMPLOYEE = 2;
        private const int COMMOM_EMPLOYEE = 0;

        public FaceProtocol(IComm comm, int address)
        {
            Comm = comm;
            // Must be set before any call below, since every method calls through
            // comm.ZkemkeeperObject.
            Comm.Zkemkeeper = true;
            this.watchAddress = address;
            type = WatchProtocolType.Face;
        }

        #region IPrintPoint Membros

        public override void SetDateTime(DateTime? date)
        {
            // Casting the nullable argument means a null date throws InvalidOperationException
            // before the device is contacted.
            DateTime UPDATE_DATE = (DateTime)date;
            bool commandExecutedSuccessfully = false;

            commandExecutedSuccessfully = comm.ZkemkeeperObject.SetDeviceTime2
                (
                        this.watchAddress,
                        UPDATE_DATE.Year,
                        UPDATE_DATE.Month,
                        UPDATE_DATE.Day,
                        UPDATE_DATE.Hour,
                        UPDATE_DATE.Minute,
                        UPDATE_DATE.Second
                    );

            if (!commandExecutedSuccessfully)
                throw new Exception("An unexpected error occurred.");

        }

        public override void SetDST(DateTime dstBegin, DateTime dstEnd)
        {
            bool commandExecutedSuccessfully = false;
            commandExecutedSuccessfully =
                comm.ZkemkeeperObject.SetSysOption(this.watchAddress, "~DSTF", "1");

            commandExecutedSuccessfully = 
                comm.ZkemkeeperObject.SetSysOption(this.watchAddress, "~DSTF", "1");

            // The &= operator still evaluates its right-hand call when the left side is already
            // false. So every step is sent and one combined result is checked at the end.
            commandExecutedSuccessfully &=
                comm.ZkemkeeperObject.SetSysOption
                    (this.watchAddress, "DaylightSavingTimeOn", "1");
            
            // Begin and end are each sent as an eight-digit MMddHHmm string, with no year. For
            // example, 9 March at 02:00 becomes "03090200".
            commandExecutedSuccessfully &=
                comm.ZkemkeeperObject.SetDaylight
                 (
                    this.watchAddress,
                    1,
                    dstBegin.Month.ToString().PadLeft(2, char.Parse("0")) +
                    dstBegin.Day.ToString().PadLeft(2, char.Parse("0")) +
                    dstBegin.Hour.ToString().PadLeft(2, char.Parse("0")) +
                    dstBegin.Minute.ToString().PadLeft(2, char.Parse("0")),

                    dstEnd.Month.ToString().PadLeft(2, char.Parse("0")) +
                    dstEnd.Day.ToString().PadLeft(2, char.Parse("0")) +
                    dstEnd.Hour.ToString().PadLeft(2, char.Parse("0")) +
                    dstEnd.Minute.ToString().PadLeft(2, char.Parse("0"))
                 );

            // This refreshes the device's options so that the new daylight-saving values take
            // effect. Its result is folded into the same success flag.
            commandExecutedSuccessfully &=
                comm.ZkemkeeperObject.RefreshOptions(this.watchAddress);

            if (!commandExecutedSuccessfully)
                throw new Exception("An unexpected error occurred.");
        }

        /// <summary>
        /// Only the on/off option is cleared. The daylight dates stored by SetDST are left in
        /// place.
        /// </summary>
        public override void RemoveDST()
        {
            bool commandExecutedSuccessfully = false;

            commandExecutedSuccessfully =
                comm.ZkemkeeperObject.SetSysOption
                    (this.watchAddress, "DaylightSavingTimeOn", "0");

            commandExecutedSuccessfully &=
                comm.ZkemkeeperObject.RefreshOptions(this.watchAddress);

            if (!commandExecutedSuccessfully)
                throw new Exception("An unexpected error occurred.");
        }

        public override void Set1ToN()
        {
            bool commandExecutedSuccessfully = false;

            commandExecutedSuccessfully = 
                    comm.ZkemkeeperObject.SetDeviceInfo
                        (this.watchAddress, SET_DEVICE_INFO_1_TO_1, 0);

            if (!commandExecutedSuccessfully)
                throw new Exception("An unexpected error occurred.");
        }

        public override void Set1To1()
        {
            bool commandExecutedSuccessfully = false;

            commandExecutedSuccessfully =
                    comm.ZkemkeeperObject.SetDeviceInfo
                        (this.watchAddress, SET_DEVICE_INFO_1_TO_1, 1);

            if (!commandExecutedSuccessfully)
                throw new Exception("An unexpected error occurred.");
        }

        /// <summary>
        /// Removes administrator status on the device through a single SDK call.
        /// </summary>
        public override void CleanMasterList()
        {
            bool commandExecutedSuccessfully = false;

            commandExecutedSuccessfully =
                    comm.ZkemkeeperObject.ClearAdministrators(this.watchAddress);

            if (!commandExecutedSuccessfully)
                throw new Exception("An unexpected error occurred.");
        }

        /// <summary>
        /// Each counter is read into the same deviceStatus variable and copied out immediately, so
        /// the copy must follow its call. One failed read fails the whole status, but only after
        /// all reads have run.
        /// </summary>
        public override FaceStatus GetFaceStatus()
        {
            FaceStatus faceStatus = new FaceStatus();
            bool commandExecutedSuccessfully = true;
            int deviceStatus = 0;
            string firmwareVersion = "";
            int year = 0;
            int month = 0;
            int day = 0;
            int hour = 0;
            int minute = 0;
            int second = 0;

            // Gets the Records Capacity
            commandExecutedSuccessfully &=
                comm.ZkemkeeperObject.GetDeviceStatus(this.watchAddress, PrintPointLiStatus.STATUS_RECORD_CAPACITY, ref deviceStatus);
            faceStatus.RecordsCapacity = deviceStatus;

            // Gets the Records Occupation
            commandExecutedSuccessfully &=
                comm.ZkemkeeperObject.GetDeviceStatus(this.watchAddress, PrintPointLiStatus.STATUS_RECORDS_TOTAL, ref deviceStatus);
            faceStatus.RecordsOccupation = deviceStatus;

            // Gets the Fingerprints Capacity
            commandExecutedSuccessfully &=
                comm.ZkemkeeperObject.GetDeviceStatus(this.watchAddress, PrintPointLiStatus.STATUS_FINGERPRINT_CAPACITY, ref deviceStatus);
            faceStatus.FingerprintCapacity = deviceStatus;

            // Gets the Occupation of Fingerprints
            commandExecutedSuccessfully &=
                comm.ZkemkeeperObject.GetDeviceStatus(this.watchAddress, PrintPointLiStatus.STATUS_FINGERPRINT_OCCUPATION, ref deviceStatus);
            faceStatus.FingerprintOccupation = deviceStatus;

            // Gets the User Capacity
            commandExecutedSuccessfully &=
                comm.ZkemkeeperObject.GetDeviceStatus(this.watchAddress, PrintPointLiStatus.STATUS_USERS_CAPACITY, ref deviceStatus);
            faceStatus.UsersCapacity = deviceStatus;
            
            // Gets the User Occupation
            commandExecutedSuccessfully &=
                comm.ZkemkeeperObject.GetDeviceStatus(this.watchAddress, PrintPointLiStatus.STATUS_USER_OCCUPATION, ref deviceStatus);
            faceStatus.UsersOccupation = deviceStatus;
           
            // Gets the Master Occupation
            commandExecutedSuccessfully &=
                comm.ZkemkeeperObject.GetDeviceStatus(this.watchAddress, PrintPointLiStatus.STATUS_MASTER_OCCUPATION, ref deviceStatus);
            faceStatus.MasterOccupation = deviceStatus;

            // Gets the Password Occupancy
            commandExecutedSuccessfully &=
                comm.ZkemkeeperObject.GetDeviceStatus(this.watchAddress, PrintPointLiStatus.STATUS_PASSWORD_OCCUPATION, ref deviceStatus);
            faceStatus.PasswordOccupation = deviceStatus;
           
            // Gets the Firmware Version
            commandExecutedSuccessfully &=
                comm.ZkemkeeperObject.GetFirmwareVersion(this.watchAddress, ref firmwareVersion);
            faceStatus.FirmwareVersion = firmwareVersion;

            // Gets the Device Date/Time.
            commandExecutedSuccessfully &=
                comm.ZkemkeeperObject.GetDeviceTime(this.watchAddress, ref year, ref month, ref day, ref hour, ref minute, ref second);
            // The device clock arrives as six separate integers and is combined here into one
            // DateTime.
            faceStatus.DeviceDateTime = new DateTime(year, month, day, hour, minute, second);
           
          
            if (!commandExecutedSuccessfully)
                throw new Exception("An unexpected error occurred.");

            return faceStatus;
        }

        /// <summary>
        /// The queue is only enumerated, not dequeued, so the caller's queue keeps its items. Any
        /// action other than Include deletes. The first failure throws and stops the loop, leaving
        /// earlier entries already applied on the device.
        /// </summary>
        public override void HandlesCardList(EmployeeListActionType employeeListActionType, Queue<FaceEmployee> cardQueue)
        {
            int index = 0;
            bool commandExecutedSuccessfully;

            foreach (FaceEmployee employee in cardQueue)
            {

                commandExecutedSuccessfully = false;

                index++;

                //Inclui Empregado
                if (employeeListActionType == EmployeeListActionType.Include)
                {
                    // The card number is passed through SetStrCardNumber just before
                    // SSR_SetUserInfo, whose arguments carry no card. The result of this call is
                    // not checked.
                    comm.ZkemkeeperObject.SetStrCardNumber(employee.Credential);

                    commandExecutedSuccessfully =
                        comm.ZkemkeeperObject.SSR_SetUserInfo(
                        this.watchAddress,                           //-- Numero de endereço do relogio
                        employee.EmployeeID.ToString(),              //-- EnrollNumber
                        employee.Name,
                        employee.Password,
                        employee.IsMaster ? MASTER_EMPLOYEE : COMMOM_EMPLOYEE, // Nivel Administrador
                        true);                                  //-- True Habilita o Empregado

                }
                else
                {

                    commandExecutedSuccessfully =
                        comm.ZkemkeeperObject.SSR_DeleteEnrollDataExt(
                        this.watchAddress,
                        employee.EmployeeID.ToString(),
                    12);
                }

                if (!commandExecutedSuccessfully)
                    throw new Exception("An unexpected error occurred.");


                // Progress is reported after each successful entry with a 1-based index. For
                // example, with 3 items the reports are (3,1), (3,2) and (3,3).
                this.EmployeesListTransmissionProgressRaiseEvent(cardQueue.Count, index, employeeListActionType);
            }

        }

        /// <summary>
        /// ReadAllUserID must succeed first. The loop then pulls one user per SSR_GetAllUserInfo
        /// call until it returns false, so a device with no users yields an empty list.
        /// </summary>
        public override List<FaceEmployee> InquiryFaceEmployeeList()
        {
            bool commandExecutedSuccessfully;
            bool enabled = false;
            string name = "";
            string password = "";
            string employeeID = "";
            int role = 0;
            List<FaceEmployee> employeeList = new List<FaceEmployee>();

            commandExecutedSuccessfully = comm.ZkemkeeperObject.ReadAllUserID(this.watchAddress);

            if (!commandExecutedSuccessfully)
                throw new Exception("An unexpected error occurred.");

            while (comm.ZkemkeeperObject.SSR_GetAllUserInfo
                    (this.watchAddress,
                     out employeeID,
                     out name,
                     out password,
                     out role,
                     out enabled)
                )

            {
                string cardNumber = "";
                FaceEmployee faceEmployee = new FaceEmployee();

                // The enroll number must parse as an int, so a non-numeric ID on the device throws
                // FormatException.
                faceEmployee.EmployeeID = int.Parse(employeeID);
                faceEmployee.Name = name;
                faceEmployee.Password = password;
                faceEmployee.IsMaster =  role == MASTER_EMPLOYEE ? true : false;
                // The card number is fetched right after each user read, so it belongs to the user
                // just returned. Its success is not checked.
                comm.ZkemkeeperObject.GetStrCardNumber(out cardNumber);
                faceEmployee.Credential = cardNumber;
                employeeList.Add(faceEmployee);
            }

            return employeeList;
                
        }

        /// <summary>
        /// Include writes the template string for the given finger index with a flag of 0. Any
        /// other action deletes that finger's template.
        /// </summary>
        public override void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, int employeeID, printpoint.EFingerPrintType fingerPrintType,
            string fingerPrint)
        {
            bool commandExecutedSuccessfully = false;

            //Inclui digital
            if (fingerPrintHandlesType == CredentialListActionType.Include)
            {

                commandExecutedSuccessfully =
                    comm.ZkemkeeperObject.SetUserTmpExStr(
                    this.watchAddress,
                    employeeID.ToString(),
                    (int)fingerPrintType,                            //-- Indice da digital
                    0,
                    fingerPrint);

            }
            else
                commandExecutedSuccessfully =
                    comm.ZkemkeeperObject.SSR_DelUserTmpExt(
                    this.watchAddress,
                    employeeID.ToString(),
                    (int)fingerPrintType);

            if (!commandExecutedSuccessfully)
                throw new Exception("An unexpected error occurred.");
        }
        #endregion

        #region IPrintPoint Members

        /// <summary>
        /// Every EFingerPrintType value is tried in turn. A finger with no template, or any read
        /// that returns false, is silently skipped, so the list holds only the fingers that were
        /// read and may be empty.
        /// </summary>
        public override List<FaceFingerPrint> InquiryFaceFingerPrint(int employeeID)
        {

            List<FaceFingerPrint> fingerPrint = new List<FaceFingerPrint>();

            string templateData = "";
            int templateLen = 0;
            int flag = 0;

            foreach (printpoint.EFingerPrintType item in Enum.GetValues(typeof(printpoint.EFingerPrintType)))
            {
                if (comm.ZkemkeeperObject.GetUserTmpExStr(
                    this.watchAddress,
                    employeeID.ToString(),
                    (int)item,                            //-- Indice da digital
                    out flag,
                    out templateData,
                    out templateLen))
                {
                    FaceFingerPrint f = new FaceFingerPrint();
                    f.FingerPrintType = item;
                    f.FingerPrint = templateData;
                    f.EmployeeID = employeeID;

                    fingerPrint.Add(f);
                }
            }

            return fingerPrint;
        }

        public override FaceLogRecord[] InquiryFaceLogRecords()
        {
            List<FaceLogRecord> recordList = new List<FaceLogRecord>();
            int year = 0, 
                month = 0, 
                day = 0, 
                hour = 0, 
                minute = 0,
                second = 0, 
                verifyMode = 0, 
                inOutMode = 0,
                workCode = 0;


            string enrollNumber = "";

            // A failed bulk read is treated as "no records" when the last error is 0. The loop
            // below then finds nothing, and an empty array is returned.
            if (!comm.ZkemkeeperObject.ReadGeneralLogData(this.watchAddress))
                VerifyNothingFound();

            while (comm.ZkemkeeperObject.SSR_GetGeneralLogData(this.watchAddress,
                out enrollNumber,
                out verifyMode,
                out inOutMode,
                out year,
                out month,
                out day,
            out hour,
                out minute,
            out second,
                ref workCode))
            {
                FaceLogRecord record = new FaceLogRecord();

                // Only the enroll number and timestamp are kept. The verify mode, in/out mode and
                // work code returned by the device are discarded.
                record.EmployeeId = enrollNumber;

                record.DateTimeMarkingPoint = new DateTime
                    (year, month, day, hour, minute, second);

                recordList.Add(record);

                // Every tenth record pumps the Windows Forms message queue, so a UI thread calling
                // this is not frozen during a long download.
                if ((recordList.Count % 10) == 0)
                    System.Windows.Forms.Application.DoEvents();
            }



            return recordList.ToArray();
        }

        #endregion

        #region IPrintPoint Membros


        /// <summary>
        /// Clears the device's attendance log through a single SDK call.
        /// </summary>
        public override void DeleteFaceLogRecords()
        {
            bool commandExecutedSuccessfully = false;

            commandExecutedSuccessfully =
                comm.ZkemkeeperObject.ClearGLog(this.watchAddress);

            if (!commandExecutedSuccessfully)
                throw new Exception("An unexpected error occurred.");
        }

        #endregion

        #region IPrintPoint Membros


        /// <summary>
        /// An employee with no face template gets the empty initial string; any other failure is
        /// raised.
        /// </summary>
        public override string InquiryFaceTemplate(int employeeID)
        {
            string FaceStr = "";  
            int TmpLength = 0;       
           
            if (!comm.ZkemkeeperObject.GetUserFaceStr(this.watchAddress, employeeID.ToString(), 
                50, ref FaceStr, ref TmpLength))
                VerifyNothingFound();
    
            return FaceStr;

        }

        /// <summary>
        /// The template string's own length is passed as the template length, and the same face
        /// index of 50 is used as in the read and delete calls.
        /// </summary>
        public override void IncludeFaceTemplate(int employeeID, string faceTemplate)
        {
            bool commandExecutedSuccessfully = false;

            commandExecutedSuccessfully = comm.ZkemkeeperObject.SetUserFaceStr
                    (this.watchAddress, employeeID.ToString(), 50, faceTemplate, faceTemplate.Length);

            if (!commandExecutedSuccessfully)
                throw new Exception("An unexpected error occurred.");

        }

        public override void ExcludeFaceTemplate(int employeeID)
        {
            bool commandExecutedSuccessfully = false;

            commandExecutedSuccessfully = comm.ZkemkeeperObject.DelUserFace(
                this.watchAddress, employeeID.ToString(), 50);
            if (!commandExecutedSuccessfully)
                throw new Exception("An unexpected error occurred.");
        }

        /// <summary>
        /// Called after a read failed: a last error of 0 means the device found nothing, and any
        /// other code is raised.
        /// </summary>
        private void VerifyNothingFound()
        {
            // This reads the SDK's last error code. Zero means the preceding read failed only
            // because nothing was stored, and the caller then continues with its default result.
            int err = 0;
            comm.ZkemkeeperObject.GetLastError(ref err);
            if (err != 0)
                throw new Exception("An unexpected error occurred.");
        }

        #endregion
    }
}
