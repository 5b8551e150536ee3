/*
 * Drives a BioPoint device for the ConcreteProtocol operations, mostly by calling the Zkemkeeper
 * object held by the comm with the watch address as the first argument. The constructor flags the
 * comm for Zkemkeeper use and stores the address and protocol type that later calls read.
 * GetCurrentPunch, RemoveCurrentPunch and RemoveItemCardList go through SendReceiveData with a
 * list of accepted reply types instead. Most device calls that return false are turned into
 * exceptions, but the two bulk reads return an empty collection. Operations this device path lacks
 * throw NotSupportedException or NotImplementedException.
 */
using System;
using System.Collections;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.biolite;
using org.pelravio.brividex.watchComm.impl.printpointli;

namespace org.pelravio.brividex.watchComm.impl.biopoint
{
    /// <summary>
    /// Protocol for the BioLite of BioPoint, based on the zkemkeeper.
    /// </summary>
    internal class BioLiteProtocol: ConcreteProtocol
    {
        /// <summary>
        /// The comm is flagged for Zkemkeeper use before any device call is made. The address
        /// stored here is the first argument of every Zkemkeeper call below.
        /// </summary>
        public BioLiteProtocol(IComm comm, int address)
        {
            this.Comm = comm;
            this.Comm.Zkemkeeper = true;
            this.watchAddress = address;
            this.type = WatchProtocolType.BioPoint;
        }

        /// <summary>
        /// Fills a BioLiteStatus with eight counters queried by the status codes defined in
        /// PrintPointLiStatus, then adds the firmware version and the device clock. The single
        /// sStatus variable is reused for every counter, so each property must be assigned right
        /// after its own query, before the next call overwrites it.
        /// </summary>
        public override BioLiteStatus GetBioLiteStatus()
        {
            BioLiteStatus BLS = new BioLiteStatus();
            Boolean isGo = true;
            int sStatus = 0;
            String sFirmwareVersion = "";
            int intYear = 0, intMonth = 0, intDay = 0, intHour = 0, intMinute = 0, intSecond = 0;

            // The &= operator does not short-circuit, so every query below still runs after one
            // fails; the combined result is checked only after all ten calls are done.
            isGo &= this.comm.ZkemkeeperObject.GetDeviceStatus(this.watchAddress, PrintPointLiStatus.STATUS_RECORD_CAPACITY, ref sStatus);
            BLS.RecordsCapacity = sStatus;

            isGo &= this.comm.ZkemkeeperObject.GetDeviceStatus(this.watchAddress, PrintPointLiStatus.STATUS_RECORDS_TOTAL, ref sStatus);
            BLS.RecordsOccupation = sStatus;

            isGo &= this.comm.ZkemkeeperObject.GetDeviceStatus(this.watchAddress, PrintPointLiStatus.STATUS_FINGERPRINT_CAPACITY, ref sStatus);
            BLS.FingerprintCapacity = sStatus;

            isGo &= this.comm.ZkemkeeperObject.GetDeviceStatus(this.watchAddress, PrintPointLiStatus.STATUS_FINGERPRINT_OCCUPATION, ref sStatus);
            BLS.FingerprintOccupation = sStatus;

            isGo &= this.comm.ZkemkeeperObject.GetDeviceStatus(this.watchAddress, PrintPointLiStatus.STATUS_USERS_CAPACITY, ref sStatus);
            BLS.UsersCapacity = sStatus;

            isGo &= this.comm.ZkemkeeperObject.GetDeviceStatus(this.watchAddress, PrintPointLiStatus.STATUS_USER_OCCUPATION, ref sStatus);
            BLS.UsersOccupation = sStatus;

            isGo &= this.comm.ZkemkeeperObject.GetDeviceStatus(this.watchAddress, PrintPointLiStatus.STATUS_MASTER_OCCUPATION, ref sStatus);
            BLS.MasterOccupation = sStatus;

            isGo &= this.comm.ZkemkeeperObject.GetDeviceStatus(this.watchAddress, PrintPointLiStatus.STATUS_PASSWORD_OCCUPATION, ref sStatus);
            BLS.PasswordOccupation = sStatus;

            isGo &= this.comm.ZkemkeeperObject.GetFirmwareVersion(this.watchAddress, ref sFirmwareVersion);
            BLS.FirmwareVersion = sFirmwareVersion;

            isGo &= this.comm.ZkemkeeperObject.GetDeviceTime(this.watchAddress, ref intYear, ref intMonth, ref intDay, ref intHour, ref intMinute, ref intSecond);
            // The DateTime is built before isGo is checked. If GetDeviceTime fails and leaves the
            // values at their zero start, the constructor throws ArgumentOutOfRangeException
            // before the generic exception below is reached.
            BLS.DeviceDateTime = new DateTime(intYear, intMonth, intDay, intHour, intMinute, intSecond);

            // One generic Exception stands for any failed query without saying which one, and the
            // partly filled status object is discarded.
            if (!isGo)
            {
                throw new Exception("An unexpected error occurred.");
            }

            return BLS;
        }

        /// <summary>
        /// Sets the device clock, then optionally the daylight-saving window. The clock is written
        /// before the DST arguments are checked, so a call with dstBegin but no dstEnd has already
        /// changed the time when ArgumentNullException is thrown. A dstEnd passed without dstBegin
        /// is ignored.
        /// </summary>
        public override void SetDateTimeAndDST(DateTime? date, DateTime? dstBegin, DateTime? dstEnd)
        {
            Boolean isGo = false;
            string _begin;
            string _end;

            if(!date.HasValue)
                throw new ArgumentNullException();

            isGo = this.comm.ZkemkeeperObject.SetDeviceTime2(watchAddress,
                                                               date.Value.Year,
                                                               date.Value.Month,
                                                               date.Value.Day,
                                                               date.Value.Hour,
                                                               date.Value.Minute,
                                                               date.Value.Second);

            if (!isGo)
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");

            if (dstBegin.HasValue) {
                if (!dstEnd.HasValue)
                    throw new ArgumentNullException();

                // Each DST bound becomes an eight-character MMddHHmm string with zero padding,
                // dropping year and seconds; for example 9 March at 02:00 gives "03090200".
                _begin = dstBegin.Value.Month.ToString("00") +
                         dstBegin.Value.Day.ToString("00") +
                         dstBegin.Value.Hour.ToString("00") +
                         dstBegin.Value.Minute.ToString("00");

                _end =   dstEnd.Value.Month.ToString("00") +
                         dstEnd.Value.Day.ToString("00") +
                         dstEnd.Value.Hour.ToString("00") +
                         dstEnd.Value.Minute.ToString("00");

                isGo = this.comm.ZkemkeeperObject.SetDaylight(watchAddress, 1, _begin, _end);

                if (!isGo)
                    throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Callers get NotImplementedException here, while other unsupported operations below use
        /// NotSupportedException, so code that catches only one of these types misses the other.
        /// </summary>
        public override void EnableLogDeniedAccess(bool enable)
        {
            throw new NotImplementedException("MessageType not supported.");
        }

        public override void ProgramLotterySampleRate(byte rate, byte inout)
        {
            throw new NotImplementedException("MessageType not supported.");
        }

        /// <summary>
        /// Loads the device's general log with ReadGeneralLogData, then pulls one record per
        /// GetGeneralLogDataStr call until that call returns false. If the load fails, the method
        /// returns an empty list, which the caller cannot tell apart from a device with no records.
        /// </summary>
        public override ArrayList CollectAll()
        {
            BioLiteConcretePunchMessage punch = null;
            ArrayList punches = new ArrayList();

            if (this.comm.ZkemkeeperObject.ReadGeneralLogData(this.watchAddress))
            {
                int sEnrollNumber = 0;
                int sVerifyMode = 0;
                int sInOutMode = 0;
                string sTimeString = "";
                bool hasCollect = false;

                hasCollect = this.comm.ZkemkeeperObject.GetGeneralLogDataStr(this.WatchAddress,
                                                              ref sEnrollNumber,
                                                              ref sVerifyMode,
                                                              ref sInOutMode,
                                                              ref sTimeString);

                while (hasCollect)
                {
                    // Only the enroll number and the time string are kept in each punch; the
                    // verify and in/out modes are read and dropped.
                    punch = new BioLiteConcretePunchMessage();
                    // Convert.ToDateTime parses the device's time string with the current culture,
                    // and Convert.ToUInt64 throws OverflowException for a negative enroll number.
                    // Either failure ends the collection, and the punches gathered so far are
                    // lost.
                    punch.Date = Convert.ToDateTime(sTimeString);
                    punch.ID = Convert.ToUInt64(sEnrollNumber);
                    punches.Add(punch);
                    hasCollect = this.comm.ZkemkeeperObject.GetGeneralLogDataStr(this.WatchAddress,
                                                                  ref sEnrollNumber,
                                                                  ref sVerifyMode,
                                                                  ref sInOutMode,
                                                                  ref sTimeString);
                }
            }
            return punches;
        }

        /// <summary>
        /// Passes a null packet to SendReceiveData and accepts either a Punch or an Empty reply,
        /// returning its message. It differs from RemoveCurrentPunch only in the last argument to
        /// SendReceiveData.
        /// </summary>
        public override AbstractMessage GetCurrentPunch()
        {

            ArrayList allowed = new ArrayList(2);
            allowed.Add(MessageType.Punch);
            allowed.Add(MessageType.Empty);
            AbstractPacket received = SendReceiveData(null, allowed, false);
            return received.Data;
        }

        public override AbstractMessage RemoveCurrentPunch()
        {

            ArrayList allowed = new ArrayList(2);
            allowed.Add(MessageType.Punch);
            allowed.Add(MessageType.Empty);
            AbstractPacket received = SendReceiveData(null, allowed, true);
            return received.Data;
        }

        public override void ProgramTriggerType(byte type, uint time)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void ConfigureCard(uint idLength, bool hasChecking)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void ConfigureCard(uint idLenghtMinimum, uint idLenghtMaximum, bool hasChecking, bool way)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// EnableDevice receives active directly, and a false result from the device becomes
        /// InvalidOperationException.
        /// </summary>
        public override void Activation(bool active, bool controlled)
        {

            bool ret = this.comm.ZkemkeeperObject.EnableDevice(watchAddress, active);

            if (!ret)
                throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        public override void ConfigureMessage(TypeMessageConfigurantion TypeMessageSystem, byte MessageCode, string Description)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void ConfigureMessage(TypeMessageConfigurantion TypeMessageSystem, byte MessageCode, string Description, TypeActionFunction typeFunction)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// A false result from ClearKeeperData becomes InvalidOperationException; ClearData uses
        /// ClearGLog instead.
        /// </summary>
        public override void ClearProgramming(TypeClearProgramming ClearProgramming)
        {
            if (!this.comm.ZkemkeeperObject.ClearKeeperData(this.watchAddress))
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        public override void setHoliday(byte day, byte month)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Writes the user record first and then each fingerprint template, so a template failure
        /// throws after the user and any earlier templates are already stored on the device. A card
        /// is rejected up front only when it has no templates and its Code is the empty string.
        /// </summary>
        public override void setCardList(Card myCard)
        {
            if (myCard.Template.Count() == 0 && myCard.Code == "")
            {
                throw new ArgumentNullException("Template and Code not has value.");
            }

            // Code must parse as an int, since getCard reads it back from the enroll number. A
            // non-numeric Code makes Convert.ToInt32 throw FormatException before anything is
            // written.
            bool ret = this.comm.ZkemkeeperObject.SetUserInfo(watchAddress,
                                                                 Convert.ToInt32(myCard.Code),
                                                                 myCard.Name,
                                                                 Convert.ToString(myCard.PassWord),
                                                                 Convert.ToInt32(myCard.MasterCard),
                                                                 true);

            if(ret)
            {

                if (myCard.Template.Count() > 0)
                {
                    string tmpData = "";
                    int tmpLength = 0;

                    foreach (Template item in myCard.Template)
                    {
                        // Any stored template for the finger given by DedoDigital is deleted
                        // before writing. Neither this result nor the result of FPTempConvertStr
                        // is checked; only the return of SetUserTmpStr decides whether the loop
                        // goes on.
                        this.comm.ZkemkeeperObject.DelUserTmp(watchAddress,
                                                                 Convert.ToInt32(myCard.Code),
                                                                 Convert.ToInt32(item.DedoDigital)
                                                                 );

                        this.comm.ZkemkeeperObject.FPTempConvertStr(item.Digital, ref tmpData, ref tmpLength);

                        ret = this.comm.ZkemkeeperObject.SetUserTmpStr(watchAddress,
                                                                 Convert.ToInt32(myCard.Code),
                                                                 Convert.ToInt32(item.DedoDigital),
                                                                 tmpData);

                        if (!ret)
                        {
                            throw new Exception("Template not acceted ");
                        }
                    }
                }
            }
            else
            {
                throw new Exception("Card not acceted ");
            }
        }

        public override void sendEmptyMessage()
        {
            throw new NotImplementedException("MessageType not supported.");
        }

        /// <summary>
        /// Unlike most of this class, this method builds a packet through ConcreteFactory and sends
        /// it with SendReceiveData. OK and Invalid are both accepted as replies, and any reply
        /// other than OK then becomes InvalidOperationException.
        /// </summary>
        public override void RemoveItemCardList(long Code)
        {
            ArrayList allowed = new ArrayList(2);
            allowed.Add(MessageType.OK);
            allowed.Add(MessageType.Invalid);

            // The data of the packet the factory returns for this type must be a
            // GenericRemoveItemCardList, or the cast below throws InvalidCastException.
            AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.RemoveItemCardList, this.watchAddress);

            ((GenericRemoveItemCardList)packet.Data).Code = Code;

            AbstractPacket received = SendReceiveData(packet, allowed, false);


            if (received.Function != MessageType.OK)
                throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        public override void UpdateShiftTable(ShiftTableCollection shiftTableCollection)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void AlarmRing(AlarmRingsCollection AlarmRing)
        {

        }

        public override void setMemoryFormat(MemoryFormat MemoryFormat)
        {
            throw new NotImplementedException("MessageType not supported.");
        }

        public override void setAlternativeCode(int AlternativeCode, long Code)
        {
            throw new NotImplementedException("MessageType not supported.");
        }

        public override void removeAlternativeCode(int AlternativeCode)
        {
            throw new NotImplementedException("MessageType not supported.");
        }

        public override void setJourneyWorking(JourneyWorking journeyWorking)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Uses ClearGLog, whereas ClearProgramming calls ClearKeeperData, and reports a false
        /// result as a plain Exception rather than InvalidOperationException.
        /// </summary>
        public override void ClearData()
        {
            bool retCleanData;

            retCleanData = this.comm.ZkemkeeperObject.ClearGLog(this.watchAddress);


            if (!retCleanData)
            {
                throw new Exception("Not clear record data.");
            }
        }

        /// <summary>
        /// Loads all user IDs with ReadAllUserID, then reads users one by one with GetAllUserInfo
        /// until that call returns false; a failed load gives an empty collection. Each card gets
        /// only the code, the name and the master flag. The flag is true when the privilege equals
        /// TypeMasterCard.Master as an int, and the password and enabled values are read and
        /// dropped.
        /// </summary>
        public override CardCollection getCard()
        {
            int enrollNumber = 0;
            string name = "";
            string password = "";
            int Privil = 0;
            bool enabled = false;
            
            CardCollection CardCollection =  new CardCollection();

            if(this.comm.ZkemkeeperObject.ReadAllUserID(this.watchAddress))
            {
                bool hasUser = this.comm.ZkemkeeperObject.GetAllUserInfo(this.watchAddress, ref enrollNumber, ref name, ref password, ref Privil, ref enabled);
                while(hasUser)
                {
                   Card MyCard = new Card();

 	                MyCard.Code = Convert.ToString(enrollNumber);
                    MyCard.Name = name;
                    MyCard.IsMaster = Privil == Convert.ToInt32(TypeMasterCard.Master);
                    CardCollection.Add(MyCard);

                    hasUser = this.comm.ZkemkeeperObject.GetAllUserInfo(this.watchAddress, ref enrollNumber, ref name, ref password, ref Privil, ref enabled);
                }
            } 

            return CardCollection;
        }
    }
}
