// Stand-in for the vendor's zkemkeeper COM SDK and the clock behind it; not the real SDK.
namespace zkemkeeper
{
    /// <summary>
    /// The SDK members the library calls, with the signatures it calls them with. Every method
    /// returns false on failure; GetLastError then tells why (-2 = not connected, 0 = nothing found).
    /// dwMachineNumber is the watch address and is not used by the stand-in.
    /// </summary>
    public interface IZKEM
    {
        #region Connection and errors

        bool Connect_Net(string IPAdd, int Port);
        void Disconnect();
        bool GetLastError(ref int dwErrorCode);

        #endregion

        #region Device settings and status

        bool EnableDevice(int dwMachineNumber, bool bFlag);
        bool GetDeviceStatus(int dwMachineNumber, int dwStatus, ref int dwValue);
        bool GetFirmwareVersion(int dwMachineNumber, ref string strVersion);
        bool GetDeviceTime(int dwMachineNumber, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute, ref int dwSecond);
        bool SetDeviceTime2(int dwMachineNumber, int dwYear, int dwMonth, int dwDay, int dwHour, int dwMinute, int dwSecond);
        bool SetDaylight(int dwMachineNumber, int support, string BeginTime, string EndTime);
        bool SetDeviceInfo(int dwMachineNumber, int dwInfo, int dwValue);
        bool SetSysOption(int dwMachineNumber, string Option, string Value);
        bool GetSysOption(int dwMachineNumber, string Option, out string Value);
        bool RefreshOptions(int dwMachineNumber);
        bool SetEmployer(int dwMachineNumber, string name, int type, string cpf_cnpj, string cei, string address);
        bool GetEmployer(int dwMachineNumber, out string name, out string type, out string cpf_cnpj, out string cei, out string address);
        bool UnlockREP(int dwMachineNumber);
        bool GetUnlockPwd(string lockCode, ref string unlockCode);

        #endregion

        #region Users and cards

        bool ReadAllUserID(int dwMachineNumber);
        bool GetAllUserInfo(int dwMachineNumber, ref int dwEnrollNumber, ref string Name, ref string Password, ref int Privilege, ref bool Enabled);
        bool SSR_GetAllUserInfo(int dwMachineNumber, out string dwEnrollNumber, out string Name, out string Password, out int Privilege, out bool Enabled);
        bool SSR_GetAllUserInfoEx(int dwMachineNumber, out string dwEnrollNumber, out string Name, out string Password, out int Privilege, out bool Enabled, out string pis, out string cpf);
        bool SetUserInfo(int dwMachineNumber, int dwEnrollNumber, string Name, string Password, int Privilege, bool Enabled);
        bool SSR_SetUserInfo(int dwMachineNumber, string dwEnrollNumber, string Name, string Password, int Privilege, bool Enabled);
        bool SSR_SetUserInfoEx(int dwMachineNumber, string dwEnrollNumber, string Name, string Password, int Privilege, bool Enabled, string pis, string cpf);
        bool SSR_DeleteEnrollDataExt(int dwMachineNumber, string dwEnrollNumber, int dwBackupNumber);
        bool SSR_DeleteEnrollDataExt_BZ400(int dwMachineNumber, string dwEnrollNumber, int dwBackupNumber);
        bool ClearAdministrators(int dwMachineNumber);
        bool SetStrCardNumber(string ACardNumber);
        bool GetStrCardNumber(out string ACardNumber);
        int get_CardNumber(int Index);

        #endregion

        #region Fingerprint and face templates

        bool SetUserTmpStr(int dwMachineNumber, int dwEnrollNumber, int dwFingerIndex, string TmpData);
        bool SetUserTmpExStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, int Flag, string TmpData);
        bool SetUserTmpExStr_BZ400(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, int Flag, string TmpData);
        bool GetUserTmpExStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, out int Flag, out string TmpData, out int TmpLength);
        bool GetUserTmpExStr_BZ400(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, out int Flag, out string TmpData, out int TmpLength);
        bool DelUserTmp(int dwMachineNumber, int dwEnrollNumber, int dwFingerIndex);
        bool SSR_DelUserTmpExt(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex);
        bool FPTempConvertStr(string TmpData1, ref string TmpData2, ref int Size);
        bool SetUserFaceStr(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex, string TmpData, int TmpLength);
        bool GetUserFaceStr(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex, ref string TmpData, ref int TmpLength);
        bool DelUserFace(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex);

        #endregion

        #region Attendance log and REP records

        bool ReadGeneralLogData(int dwMachineNumber);
        bool SSR_GetGeneralLogData(int dwMachineNumber, out string dwEnrollNumber, out int dwVerifyMode, out int dwInOutMode, out int dwYear, out int dwMonth, out int dwDay, out int dwHour, out int dwMinute, out int dwSecond, ref int dwWorkCode);
        bool GetGeneralLogDataStr(int dwMachineNumber, ref int dwEnrollNumber, ref int dwVerifyMode, ref int dwInOutMode, ref string TimeStr);
        bool ClearGLog(int dwMachineNumber);
        bool ClearKeeperData(int dwMachineNumber);
        bool SetSeekPosition(int dwMachineNumber, int position);
        bool GetAttLogs(int dwMachineNumber, out string dwEnrollNumber, out string pis, out int dwYear, out int dwMonth, out int dwDay, out int dwHour, out int dwMinute, out int dwSecond);

        #endregion
    }
}
