// Stand-in for the vendor's zkemkeeper COM SDK and the clock behind it; not the real SDK.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace zkemkeeper
{
    /// <summary>
    /// In-memory SDK object. Connect_Net selects the device kept for that address (made on first
    /// use), so every object connected to one address sees the same users, templates and logs.
    /// The read buffers (user list, attendance log, REP seek position) and the card number belong
    /// to the object, as in the SDK; a reconnect clears the read buffers.
    /// </summary>
    public class CZKEM : IZKEM
    {
        /// <summary>Last error: the call found nothing, or succeeded.</summary>
        private const int OK = 0;
        /// <summary>Last error: no device connected.</summary>
        private const int NOT_CONNECTED = -2;
        /// <summary>Last error: unknown argument value (a status item, or a finger index outside 0-9).</summary>
        private const int PARAMETER_ERROR = 4;
        /// <summary>Last error: the unlock password is invalid (INVALID_UNLOCK_PASSWORD in PrintPointLiProtocol).</summary>
        private const int INVALID_UNLOCK_PASSWORD = 103;

        private static readonly Dictionary<string, Device> devices = new Dictionary<string, Device>();

        private Device device;
        private int lastError;
        private List<User> userBuffer;
        private int userCursor;
        private List<Punch> logBuffer;
        private int logCursor;
        private int seekNsr;
        private string cardNumber = "";

        #region Device state

        private class User
        {
            internal string Enroll, Name, Password, Card = "", Pis = "", Cpf = "";
            internal int Privilege;
            internal bool Enabled;
        }

        private class Punch
        {
            internal string Enroll;
            internal int VerifyMode, InOutMode, WorkCode;
            internal DateTime Time;
        }

        private class RepRecord
        {
            internal int Nsr;
            internal string Pis;
            internal DateTime Time;
        }

        /// <summary>
        /// What one clock holds. A fresh clock has no users or logs, its time is the moment it was
        /// made, and it carries its own firmware and MRP versions.
        /// </summary>
        private class Device
        {
            internal const string FirmwareVersion = "Ver 6.60 (stand-in)";
            internal const int FingerprintCapacity = 3000, UserCapacity = 5000, RecordCapacity = 100000;

            internal readonly List<User> Users = new List<User>();
            internal readonly Dictionary<(string, int), (int Flag, string Data)> Fingers = new Dictionary<(string, int), (int, string)>();
            internal readonly Dictionary<(string, int), (string Data, int Length)> Faces = new Dictionary<(string, int), (string, int)>();
            internal readonly List<Punch> Log = new List<Punch>();
            internal readonly List<RepRecord> Rep = new List<RepRecord>();
            internal int LastNsr;
            internal DateTime Time = DateTime.Now;
            internal readonly Dictionary<string, string> Options = new Dictionary<string, string> { { "mrpversion", "Ver 1.0" } };
            internal readonly Dictionary<int, int> Info = new Dictionary<int, int>();
            internal int DaylightSupport;
            internal string DaylightBegin, DaylightEnd;
            internal string EmployerName = "", EmployerCpfCnpj = "", EmployerCei = "", EmployerAddress = "";
            internal int EmployerType;
            internal bool Enabled = true;

            internal User FindUser(string enroll)
            {
                return Users.Find(u => u.Enroll == enroll);
            }

            internal void RemoveTemplates(string enroll)
            {
                foreach (var key in Fingers.Keys.Where(k => k.Item1 == enroll).ToList())
                    Fingers.Remove(key);
                foreach (var key in Faces.Keys.Where(k => k.Item1 == enroll).ToList())
                    Faces.Remove(key);
            }
        }

        private static Device GetDevice(string ip)
        {
            lock (devices)
            {
                if (!devices.TryGetValue(ip, out Device d))
                    devices[ip] = d = new Device();
                return d;
            }
        }

        /// <summary>
        /// Records a punch made by someone at the clock kept for ip: an attendance entry
        /// (verify mode 1, in/out mode 0, work code 0) and a REP record numbered with the next NSR.
        /// </summary>
        public static void AddPunch(string ip, string enrollNumber, string pis, DateTime time)
        {
            Device d = GetDevice(ip);
            d.Log.Add(new Punch { Enroll = enrollNumber, VerifyMode = 1, InOutMode = 0, WorkCode = 0, Time = time });
            d.Rep.Add(new RepRecord { Nsr = ++d.LastNsr, Pis = pis, Time = time });
        }


        #endregion

        #region Helpers

        private bool Done(bool result = true)
        {
            lastError = OK;
            return result;
        }

        private bool Fail(int code)
        {
            lastError = code;
            return false;
        }

        /// <summary>
        /// Runs action on the connected device, or fails with NOT_CONNECTED.
        /// </summary>
        private bool OnDevice(Func<Device, bool> action)
        {
            return device == null ? Fail(NOT_CONNECTED) : Done(action(device));
        }

        private bool SetUser(string enroll, string name, string password, int privilege, bool enabled, bool withCard, string pis, string cpf)
        {
            return OnDevice(d =>
            {
                User u = d.FindUser(enroll);
                if (u == null)
                    d.Users.Add(u = new User { Enroll = enroll });
                u.Name = name;
                u.Password = password;
                u.Privilege = privilege;
                u.Enabled = enabled;
                if (withCard)
                    u.Card = cardNumber;
                if (pis != null)
                    u.Pis = pis;
                if (cpf != null)
                    u.Cpf = cpf;
                return true;
            });
        }

        /// <summary>
        /// Returns the next user of the buffer filled by ReadAllUserID and makes its card the
        /// current card number; null at the end.
        /// </summary>
        private User NextUser()
        {
            if (device == null || userBuffer == null || userCursor >= userBuffer.Count)
                return null;
            User u = userBuffer[userCursor++];
            cardNumber = u.Card;
            return u;
        }

        private Punch NextPunch()
        {
            if (device == null || logBuffer == null || logCursor >= logBuffer.Count)
                return null;
            return logBuffer[logCursor++];
        }

        private bool SetTemplate(string enroll, int finger, int flag, string data)
        {
            if (device != null && (finger < 0 || finger > 9))
                return Fail(PARAMETER_ERROR);
            return OnDevice(d =>
            {
                d.Fingers[(enroll, finger)] = (flag, data);
                return true;
            });
        }

        private bool GetTemplate(string enroll, int finger, out int flag, out string data, out int length)
        {
            (int Flag, string Data) t = (0, "");
            bool ok = OnDevice(d => d.Fingers.TryGetValue((enroll, finger), out t));
            flag = ok ? t.Flag : 0;
            data = ok ? t.Data : "";
            length = data.Length;
            return ok;
        }

        private bool DeleteTemplate(string enroll, int finger)
        {
            return OnDevice(d => d.Fingers.Remove((enroll, finger)));
        }

        /// <summary>
        /// Removes the user with all its templates, which is what backup number 12 (the only value
        /// the library passes) means.
        /// </summary>
        private bool DeleteEnrollData(string enroll)
        {
            return OnDevice(d =>
            {
                d.RemoveTemplates(enroll);
                return d.Users.RemoveAll(u => u.Enroll == enroll) > 0;
            });
        }

        #endregion

        #region Connection and errors

        public bool Connect_Net(string IPAdd, int Port)
        {
            device = GetDevice(IPAdd);
            userBuffer = null;
            logBuffer = null;
            seekNsr = 0;
            return Done();
        }

        public void Disconnect()
        {
            device = null;
            userBuffer = null;
            logBuffer = null;
        }

        public bool GetLastError(ref int dwErrorCode)
        {
            dwErrorCode = lastError;
            return true;
        }

        #endregion

        #region Device settings and status

        public bool EnableDevice(int dwMachineNumber, bool bFlag)
        {
            return OnDevice(d =>
            {
                d.Enabled = bFlag;
                return true;
            });
        }

        /// <summary>
        /// 1 admins, 2 users, 3 fingerprints, 4 passwords, 6 attendance records, 7/8/9 capacities.
        /// </summary>
        public bool GetDeviceStatus(int dwMachineNumber, int dwStatus, ref int dwValue)
        {
            if (device == null)
                return Fail(NOT_CONNECTED);
            switch (dwStatus)
            {
                case 1: dwValue = device.Users.Count(u => u.Privilege == 2); break;
                case 2: dwValue = device.Users.Count; break;
                case 3: dwValue = device.Fingers.Count; break;
                case 4: dwValue = device.Users.Count(u => !string.IsNullOrEmpty(u.Password)); break;
                case 6: dwValue = device.Log.Count; break;
                case 7: dwValue = Device.FingerprintCapacity; break;
                case 8: dwValue = Device.UserCapacity; break;
                case 9: dwValue = Device.RecordCapacity; break;
                default: return Fail(PARAMETER_ERROR);
            }
            return Done();
        }

        public bool GetFirmwareVersion(int dwMachineNumber, ref string strVersion)
        {
            if (device == null)
                return Fail(NOT_CONNECTED);
            strVersion = Device.FirmwareVersion;
            return Done();
        }

        public bool GetDeviceTime(int dwMachineNumber, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute, ref int dwSecond)
        {
            if (device == null)
                return Fail(NOT_CONNECTED);
            DateTime t = device.Time;
            dwYear = t.Year;
            dwMonth = t.Month;
            dwDay = t.Day;
            dwHour = t.Hour;
            dwMinute = t.Minute;
            dwSecond = t.Second;
            return Done();
        }

        public bool SetDeviceTime2(int dwMachineNumber, int dwYear, int dwMonth, int dwDay, int dwHour, int dwMinute, int dwSecond)
        {
            return OnDevice(d =>
            {
                d.Time = new DateTime(dwYear, dwMonth, dwDay, dwHour, dwMinute, dwSecond);
                return true;
            });
        }

        /// <summary>
        /// BeginTime and EndTime are MMddHHmm strings.
        /// </summary>
        public bool SetDaylight(int dwMachineNumber, int support, string BeginTime, string EndTime)
        {
            return OnDevice(d =>
            {
                d.DaylightSupport = support;
                d.DaylightBegin = BeginTime;
                d.DaylightEnd = EndTime;
                return true;
            });
        }


        public bool SetDeviceInfo(int dwMachineNumber, int dwInfo, int dwValue)
        {
            return OnDevice(d =>
            {
                d.Info[dwInfo] = dwValue;
                return true;
            });
        }


        public bool SetSysOption(int dwMachineNumber, string Option, string Value)
        {
            return OnDevice(d =>
            {
                d.Options[Option] = Value;
                return true;
            });
        }

        /// <summary>
        /// An option never set gives false with an empty value and error 0.
        /// </summary>
        public bool GetSysOption(int dwMachineNumber, string Option, out string Value)
        {
            string value = "";
            bool ok = OnDevice(d => d.Options.TryGetValue(Option, out value));
            Value = value ?? "";
            return ok;
        }

        public bool RefreshOptions(int dwMachineNumber)
        {
            return OnDevice(d => true);
        }

        public bool SetEmployer(int dwMachineNumber, string name, int type, string cpf_cnpj, string cei, string address)
        {
            return OnDevice(d =>
            {
                d.EmployerName = name;
                d.EmployerType = type;
                d.EmployerCpfCnpj = cpf_cnpj;
                d.EmployerCei = cei;
                d.EmployerAddress = address;
                return true;
            });
        }

        /// <summary>
        /// type is the employer type number as text ("0" while no employer was set).
        /// </summary>
        public bool GetEmployer(int dwMachineNumber, out string name, out string type, out string cpf_cnpj, out string cei, out string address)
        {
            name = type = cpf_cnpj = cei = address = "";
            if (device == null)
                return Fail(NOT_CONNECTED);
            name = device.EmployerName;
            type = device.EmployerType.ToString(CultureInfo.InvariantCulture);
            cpf_cnpj = device.EmployerCpfCnpj;
            cei = device.EmployerCei;
            address = device.EmployerAddress;
            return Done();
        }

        /// <summary>
        /// The clock's lock: the stand-in has no unlock code, so the clock stays locked.
        /// </summary>
        public bool UnlockREP(int dwMachineNumber)
        {
            return device == null ? Fail(NOT_CONNECTED) : Fail(INVALID_UNLOCK_PASSWORD);
        }

        /// <summary>
        /// The vendor's unlock-code routine: the stand-in makes no code and leaves unlockCode as it is.
        /// </summary>
        public bool GetUnlockPwd(string lockCode, ref string unlockCode)
        {
            return Fail(INVALID_UNLOCK_PASSWORD);
        }

        #endregion

        #region Users and cards

        /// <summary>
        /// Copies the user list into this object's buffer and starts walking it from the top.
        /// </summary>
        public bool ReadAllUserID(int dwMachineNumber)
        {
            return OnDevice(d =>
            {
                userBuffer = d.Users.ToList();
                userCursor = 0;
                return true;
            });
        }

        public bool GetAllUserInfo(int dwMachineNumber, ref int dwEnrollNumber, ref string Name, ref string Password, ref int Privilege, ref bool Enabled)
        {
            User u = NextUser();
            if (u == null)
                return device == null ? Fail(NOT_CONNECTED) : Done(false);
            dwEnrollNumber = int.Parse(u.Enroll);
            Name = u.Name;
            Password = u.Password;
            Privilege = u.Privilege;
            Enabled = u.Enabled;
            return Done();
        }

        public bool SSR_GetAllUserInfo(int dwMachineNumber, out string dwEnrollNumber, out string Name, out string Password, out int Privilege, out bool Enabled)
        {
            return SSR_GetAllUserInfoEx(dwMachineNumber, out dwEnrollNumber, out Name, out Password, out Privilege, out Enabled, out _, out _);
        }

        public bool SSR_GetAllUserInfoEx(int dwMachineNumber, out string dwEnrollNumber, out string Name, out string Password, out int Privilege, out bool Enabled, out string pis, out string cpf)
        {
            User u = NextUser();
            dwEnrollNumber = Name = Password = pis = cpf = "";
            Privilege = 0;
            Enabled = false;
            if (u == null)
                return device == null ? Fail(NOT_CONNECTED) : Done(false);
            dwEnrollNumber = u.Enroll;
            Name = u.Name;
            Password = u.Password;
            Privilege = u.Privilege;
            Enabled = u.Enabled;
            pis = u.Pis;
            cpf = u.Cpf;
            return Done();
        }

        /// <summary>
        /// Adds or updates the user; the card is left as it is.
        /// </summary>
        public bool SetUserInfo(int dwMachineNumber, int dwEnrollNumber, string Name, string Password, int Privilege, bool Enabled)
        {
            return SetUser(dwEnrollNumber.ToString(CultureInfo.InvariantCulture), Name, Password, Privilege, Enabled, false, null, null);
        }

        /// <summary>
        /// Adds or updates the user with the card number set by SetStrCardNumber.
        /// </summary>
        public bool SSR_SetUserInfo(int dwMachineNumber, string dwEnrollNumber, string Name, string Password, int Privilege, bool Enabled)
        {
            return SetUser(dwEnrollNumber, Name, Password, Privilege, Enabled, true, null, null);
        }

        /// <summary>
        /// Adds or updates the user, with pis, cpf and the card number set by SetStrCardNumber.
        /// </summary>
        public bool SSR_SetUserInfoEx(int dwMachineNumber, string dwEnrollNumber, string Name, string Password, int Privilege, bool Enabled, string pis, string cpf)
        {
            return SetUser(dwEnrollNumber, Name, Password, Privilege, Enabled, true, pis, cpf);
        }

        public bool SSR_DeleteEnrollDataExt(int dwMachineNumber, string dwEnrollNumber, int dwBackupNumber)
        {
            return DeleteEnrollData(dwEnrollNumber);
        }

        public bool SSR_DeleteEnrollDataExt_BZ400(int dwMachineNumber, string dwEnrollNumber, int dwBackupNumber)
        {
            return DeleteEnrollData(dwEnrollNumber);
        }

        /// <summary>
        /// Every user keeps its data but loses any privilege.
        /// </summary>
        public bool ClearAdministrators(int dwMachineNumber)
        {
            return OnDevice(d =>
            {
                d.Users.ForEach(u => u.Privilege = 0);
                return true;
            });
        }

        /// <summary>
        /// Sets the card number that the next SSR_SetUserInfo or SSR_SetUserInfoEx stores.
        /// </summary>
        public bool SetStrCardNumber(string ACardNumber)
        {
            cardNumber = ACardNumber;
            return Done();
        }

        /// <summary>
        /// The card of the user the last user read returned.
        /// </summary>
        public bool GetStrCardNumber(out string ACardNumber)
        {
            ACardNumber = cardNumber;
            return Done();
        }

        /// <summary>
        /// The current card number as a number; 0 when it is empty or not a number.
        /// </summary>
        public int get_CardNumber(int Index)
        {
            return int.TryParse(cardNumber, out int card) ? card : 0;
        }

        #endregion

        #region Fingerprint and face templates

        /// <summary>
        /// Stores the template with flag 1 (valid).
        /// </summary>
        public bool SetUserTmpStr(int dwMachineNumber, int dwEnrollNumber, int dwFingerIndex, string TmpData)
        {
            return SetTemplate(dwEnrollNumber.ToString(CultureInfo.InvariantCulture), dwFingerIndex, 1, TmpData);
        }

        public bool SetUserTmpExStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, int Flag, string TmpData)
        {
            return SetTemplate(dwEnrollNumber, dwFingerIndex, Flag, TmpData);
        }

        public bool SetUserTmpExStr_BZ400(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, int Flag, string TmpData)
        {
            return SetTemplate(dwEnrollNumber, dwFingerIndex, Flag, TmpData);
        }

        public bool GetUserTmpExStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, out int Flag, out string TmpData, out int TmpLength)
        {
            return GetTemplate(dwEnrollNumber, dwFingerIndex, out Flag, out TmpData, out TmpLength);
        }

        public bool GetUserTmpExStr_BZ400(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, out int Flag, out string TmpData, out int TmpLength)
        {
            return GetTemplate(dwEnrollNumber, dwFingerIndex, out Flag, out TmpData, out TmpLength);
        }

        public bool DelUserTmp(int dwMachineNumber, int dwEnrollNumber, int dwFingerIndex)
        {
            return DeleteTemplate(dwEnrollNumber.ToString(CultureInfo.InvariantCulture), dwFingerIndex);
        }

        public bool SSR_DelUserTmpExt(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex)
        {
            return DeleteTemplate(dwEnrollNumber, dwFingerIndex);
        }

        /// <summary>
        /// Converts a template string to the device format: here a plain copy with its length.
        /// </summary>
        public bool FPTempConvertStr(string TmpData1, ref string TmpData2, ref int Size)
        {
            TmpData2 = TmpData1;
            Size = TmpData1.Length;
            return Done();
        }

        public bool SetUserFaceStr(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex, string TmpData, int TmpLength)
        {
            return OnDevice(d =>
            {
                d.Faces[(dwEnrollNumber, dwFaceIndex)] = (TmpData, TmpLength);
                return true;
            });
        }

        /// <summary>
        /// Leaves TmpData and TmpLength as they are when there is no face template at that index.
        /// </summary>
        public bool GetUserFaceStr(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex, ref string TmpData, ref int TmpLength)
        {
            (string Data, int Length) face = (TmpData, TmpLength);
            bool ok = OnDevice(d => d.Faces.TryGetValue((dwEnrollNumber, dwFaceIndex), out face));
            if (ok)
            {
                TmpData = face.Data;
                TmpLength = face.Length;
            }
            return ok;
        }

        public bool DelUserFace(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex)
        {
            return OnDevice(d => d.Faces.Remove((dwEnrollNumber, dwFaceIndex)));
        }

        #endregion

        #region Attendance log and REP records

        /// <summary>
        /// Copies the attendance log into this object's buffer and starts walking it from the top.
        /// </summary>
        public bool ReadGeneralLogData(int dwMachineNumber)
        {
            return OnDevice(d =>
            {
                logBuffer = d.Log.ToList();
                logCursor = 0;
                return true;
            });
        }

        public bool SSR_GetGeneralLogData(int dwMachineNumber, out string dwEnrollNumber, out int dwVerifyMode, out int dwInOutMode, out int dwYear, out int dwMonth, out int dwDay, out int dwHour, out int dwMinute, out int dwSecond, ref int dwWorkCode)
        {
            Punch p = NextPunch();
            if (p == null)
            {
                dwEnrollNumber = "";
                dwVerifyMode = dwInOutMode = dwYear = dwMonth = dwDay = dwHour = dwMinute = dwSecond = 0;
                return device == null ? Fail(NOT_CONNECTED) : Done(false);
            }
            dwEnrollNumber = p.Enroll;
            dwVerifyMode = p.VerifyMode;
            dwInOutMode = p.InOutMode;
            dwYear = p.Time.Year;
            dwMonth = p.Time.Month;
            dwDay = p.Time.Day;
            dwHour = p.Time.Hour;
            dwMinute = p.Time.Minute;
            dwSecond = p.Time.Second;
            dwWorkCode = p.WorkCode;
            return Done();
        }

        /// <summary>
        /// TimeStr is "yyyy-MM-dd HH:mm:ss".
        /// </summary>
        public bool GetGeneralLogDataStr(int dwMachineNumber, ref int dwEnrollNumber, ref int dwVerifyMode, ref int dwInOutMode, ref string TimeStr)
        {
            Punch p = NextPunch();
            if (p == null)
                return device == null ? Fail(NOT_CONNECTED) : Done(false);
            dwEnrollNumber = int.Parse(p.Enroll);
            dwVerifyMode = p.VerifyMode;
            dwInOutMode = p.InOutMode;
            TimeStr = p.Time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return Done();
        }

        /// <summary>
        /// Empties the attendance log; REP records stay.
        /// </summary>
        public bool ClearGLog(int dwMachineNumber)
        {
            return OnDevice(d =>
            {
                d.Log.Clear();
                return true;
            });
        }

        /// <summary>
        /// Empties users, templates, the attendance log and the REP records. NSR numbering goes on.
        /// </summary>
        public bool ClearKeeperData(int dwMachineNumber)
        {
            return OnDevice(d =>
            {
                d.Users.Clear();
                d.Fingers.Clear();
                d.Faces.Clear();
                d.Log.Clear();
                d.Rep.Clear();
                return true;
            });
        }

        /// <summary>
        /// The next GetAttLogs returns the first REP record whose NSR is position or above.
        /// </summary>
        public bool SetSeekPosition(int dwMachineNumber, int position)
        {
            return OnDevice(d =>
            {
                seekNsr = position;
                return true;
            });
        }

        /// <summary>
        /// Returns the next REP record; dwEnrollNumber receives its NSR.
        /// </summary>
        public bool GetAttLogs(int dwMachineNumber, out string dwEnrollNumber, out string pis, out int dwYear, out int dwMonth, out int dwDay, out int dwHour, out int dwMinute, out int dwSecond)
        {
            RepRecord r = device?.Rep.Find(x => x.Nsr >= seekNsr);
            if (r == null)
            {
                dwEnrollNumber = pis = "";
                dwYear = dwMonth = dwDay = dwHour = dwMinute = dwSecond = 0;
                return device == null ? Fail(NOT_CONNECTED) : Done(false);
            }
            seekNsr = r.Nsr + 1;
            dwEnrollNumber = r.Nsr.ToString(CultureInfo.InvariantCulture);
            pis = r.Pis;
            dwYear = r.Time.Year;
            dwMonth = r.Time.Month;
            dwDay = r.Time.Day;
            dwHour = r.Time.Hour;
            dwMinute = r.Time.Minute;
            dwSecond = r.Time.Second;
            return Done();
        }

        #endregion
    }
}
