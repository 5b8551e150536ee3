/*
 * Runs request and reply exchanges with time-clock and REP devices over the inherited comm link.
 * Each public operation asks ConcreteFactory for a packet of one MessageType addressed to
 * watchAddress, fills in its Data message, and hands it to SendReceiveData together with the reply
 * types it will accept. SendReceiveData sends the packet, then reads and reassembles bytes until a
 * listed reply with a matching timestamp arrives, making up to three attempts; it resends on busy
 * replies and answers processing replies with a Finished packet, with two timers that raise shared
 * exit flags putting a limit on those waits. Most operations then throw InvalidOperationException
 * unless the reply function is OK. Bulk transfers of credentials, employees, masters, fingerprints
 * and firmware repeat this exchange block by block, consume the caller's queue, raise progress
 * events and check cancel flags between blocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.impl.micropoint;
using org.pelravio.brividex.watchComm.impl.minipoint;
using org.pelravio.brividex.watchComm.impl.biopoint;
using org.pelravio.brividex.watchComm.impl.modem;
using org.pelravio.brividex.watchComm.impl.biolite;
using org.pelravio.brividex.watchComm.impl.printpointli;
using org.pelravio.brividex.watchComm.impl;
using org.pelravio.brividex.watchComm.impl.face;
using System.Timers;
using System.Threading;


namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Implements the AbstractProtocol operations by exchanging packets through comm. Type chooses
    /// which packet classes the factory builds, and it also picks branches in the fingerprint,
    /// lottery-rate and receive code. The fields below belong to the instance and are reset by the
    /// calls that use them, so two calls running at once on one instance reset each other's flags
    /// and timers.
    /// </summary>
    class ConcreteProtocol : AbstractProtocol
    {
        /// <summary>
        /// Stop request for HandlesCardList and HandlesCardListWithCostCenter.
        /// CancelEmployeeTransmission sets it, either method clears it when it starts, and it is
        /// read before each further block, so employees not yet sent stay in the caller's queue.
        /// </summary>
        private bool _cancelEmployeeTransmission = false;
        /// <summary>
        /// Stop request for HandlesCredential. CancelCredentialTransmission sets it and it is read
        /// before each further block; HandlesCredential and HandlesCostCenter both clear it when
        /// they start.
        /// </summary>
        private bool _cancelCredentialTransmission = false;
        /// <summary>
        /// The busy timer raises this on a thread-pool thread once EquipmentUnavailable replies
        /// have kept an exchange waiting for 60 s. SendReceiveData clears it on entry; while it is
        /// up, SendReceiveData throws TimeoutException instead of resending.
        /// </summary>
        private bool _exitEquipmentUnavailableMessage = false;
        /// <summary>
        /// The processing timer raises this the same way after 20 s of Processing replies. While it
        /// is up, SendReceiveData throws TimeoutException instead of sending another Finished
        /// packet.
        /// </summary>
        private bool _exitFinishedProcessingMessage = false;

        /// <summary>
        /// Created on the first Processing reply of an exchange. It is disposed on the next
        /// SendReceiveData entry, when a busy reply arrives, or when it fires; null means no
        /// processing wait is being timed.
        /// </summary>
        private System.Timers.Timer _exitFinishedProcessingTimer;
        /// <summary>
        /// Same lifecycle for EquipmentUnavailable replies: created on the first one, and disposed
        /// on entry, on a Processing reply, or when it fires.
        /// </summary>
        private System.Timers.Timer _exitEquipmentUnavailableTimer;

        #region Metodos Originais
        /// <summary>
        /// Returns the memory format of REP or Watch. 
        /// </summary>
        /// <returns>AbstractMemoryFormat que representa o formato de memória do REP ou do Relógio, de acordo com o protocolo utilizado.</returns>
        public override AbstractMemoryFormat GetMemoryFormat()
        {
            // Only MemoryFormatResponse ends the wait. Invalid is not in the list, so a refusal
            // runs out the timeout on all three attempts and surfaces as TimeoutException.
            ArrayList responseList = new ArrayList(1);
            responseList.Add(MessageType.MemoryFormatResponse);
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryMemoryFormat, watchAddress);
            // The request's TimeStamp is passed as checkMessageNumber. SendReceiveData uses it
            // only for BioPoint and MicroPoint, where GetSpecificFirstPacket picks the reply out
            // of the byte stream. The 8192 is applied through SetSendBufferSize before each send.
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false, 8192, packetToSend.TimeStamp);
            // The cast relies on the factory putting an AbstractMemoryFormat in Data for this
            // reply; any other Data type throws InvalidCastException.
            return (AbstractMemoryFormat)packetReceived.Data;
        }

        public override void RestoreCollectBufferPoint()
        {
            // Listing Invalid next to OK lets a refusal end the wait at once. The Function test
            // below then turns it into InvalidOperationException instead of a timeout. Most
            // commands in this class follow this pattern.
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.RestoreCollectBufferPoint, watchAddress);
            // The three-argument overload sends with maxSizePacket 8192 and checkMessageNumber 0.
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        public override void GetOldStatus()
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OldStatusResponse);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.GetOldStatus, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            // OldStatusResponse passes this test. An Invalid reply, the only other type awaited,
            // fails it and throws.
            if (packetReceived.Function != MessageType.OldStatusResponse && packetReceived.Function != MessageType.Punch)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }


        /// <summary>
        /// Allows you to collect all stored REP ticket but do not remove them from memory. 
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void StartBackupCollect()
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.StartBackupCollect, watchAddress);
            GenericStartBackupCollectMessage msg = (GenericStartBackupCollectMessage)packetToSend.Data;
            // Total asks for the whole backup collect. The overload that takes a date sends ByDate
            // with a StartDate instead, over the same exchange.
            msg.GenericStartBackupCollectType = GenericStartBackupCollectType.Total;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Allows you to collect all stored REP ticket but do not remove them from memory. 
        /// </summary>
        /// <param name="startDate">Start date</param>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void StartBackupCollect(DateTime startDate)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // Same exchange as the parameterless overload; only the collect type and the StartDate
            // written into the message differ.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.StartBackupCollect, watchAddress);
            GenericStartBackupCollectMessage msg = (GenericStartBackupCollectMessage)packetToSend.Data;
            msg.GenericStartBackupCollectType = GenericStartBackupCollectType.ByDate;
            msg.StartDate = (DateTime)startDate;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <returns>Returns the format of card reader.</returns>
        public override GenericCardFormatMessage InquiryCardFormat()
        {
            // As in GetMemoryFormat, only the expected response type is awaited, so an Invalid
            // reply ends in TimeoutException after three attempts rather than in an exception of
            // its own.
            ArrayList responseList = new ArrayList(1);
            responseList.Add(MessageType.CardFormatResponse);
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryCardFormat, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false, 8192, packetToSend.TimeStamp);
            return (GenericCardFormatMessage)packetReceived.Data;
        }

        /// <summary>
        /// Receives data from REP status, telling what period the REP is.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override AbstractStatusMessage GetStatus()
        {
            // Only StatusResponse is awaited, so a refusal from the device shows up as
            // TimeoutException after the three attempts.
            ArrayList responseList = new ArrayList(1);
            responseList.Add(MessageType.StatusResponse);
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.StatusInquiry, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false, 8192, packetToSend.TimeStamp);
            return (AbstractStatusMessage)packetReceived.Data;
        }

        /// <summary>
        /// Receives data from MAC (REP network identification)
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override GetMACResponse GetMAC()
        {
            // Invalid is listed first, so when both kinds sit in the same buffer the Invalid one
            // is taken. Either reply ends the wait and no Function test follows: the accepted
            // reply's Data goes straight into the cast.
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.Invalid);
            responseList.Add(MessageType.GetMACResponse);
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.GetMAC, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            return (GetMACResponse)packetReceived.Data;
        }

        /// <summary>
        /// Consults the REP immediate status, telling if printer, battery, data and equipament is working.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override ImmediateStatusResponse GetImmediateStatus()
        {
            // Either listed reply ends the wait and Function is not tested; the Data of the
            // accepted reply is cast to ImmediateStatusResponse.
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.InquiryImediateStatusResponse);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryImediateStatus, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            return (ImmediateStatusResponse)packetReceived.Data;
        }


        public override PrintPointStatusMessage GetPrintPointStatus()
        {
            // Sends the same StatusInquiry as GetStatus, but also accepts Invalid and casts Data
            // to PrintPointStatusMessage without a Function test.
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.Invalid);
            responseList.Add(MessageType.StatusResponse);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.StatusInquiry, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            return (PrintPointStatusMessage)packetReceived.Data;
        }


        /// <summary>
        /// This and the other methods here that throw NotSupportedException do so before any packet
        /// is built or sent, so the connection is untouched.
        /// </summary>
        public override PrintPointLiStatus GetPrintPointLiStatus()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override BioLiteStatus GetBioLiteStatus()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override FaceStatus GetFaceStatus()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }


        /// <summary>
        /// Programs the date, and daylight saving.
        /// </summary>
        /// <param name="date">Atual date.</param>
        /// <param name="dstBegin">Dayligh Saving beginning.</param>
        /// <param name="dstEnd">Daylight Savig ending.</param>
        /// <exception cref="ArgumentNullException">If the parameter date is null.</exception>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void SetDateTimeAndDST(DateTime? date, DateTime? dstBegin, DateTime? dstEnd)
        {
            // Only date is required; dstBegin and dstEnd are copied into the message as given,
            // null included.
            if (date == null)
            {
                throw new System.ArgumentNullException();
            }

            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.SetDateAndDST, watchAddress);
            GenericSetDateTimeAndDSTMessage msg = (GenericSetDateTimeAndDSTMessage)packetToSend.Data;
            msg.Date = (DateTime)date;
            msg.DSTBegining = dstBegin;
            msg.DSTEnding = dstEnd;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        public override void SetDST(DateTime dstBegin, DateTime dstEnd)
        {
            throw new System.NotSupportedException("This protocol type does not support this function.");
        }

        public override void RemoveDST()
        {
            throw new System.NotSupportedException("This protocol type does not support this function.");
        }

        public override void Set1ToN()
        {
            throw new System.NotSupportedException("This protocol type does not support this function.");
        }

        public override void Set1To1()
        {
            throw new System.NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Programs the date.
        /// </summary>
        /// <param name="date">Atual date.</param>
        /// <exception cref="ArgumentNullException">If the parameter date is null.</exception>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void SetDateTime(DateTime? date)
        {
            if (date == null)
            {
                throw new System.ArgumentNullException();
            }

            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.SetDateTime, watchAddress);
            // Data is cast to PrintPointDateTimeMessage whatever Type is. A factory that builds
            // another message for SetDateTime makes this throw InvalidCastException before
            // anything is sent.
            PrintPointDateTimeMessage msg = (PrintPointDateTimeMessage)packetToSend.Data;
            msg.Date = (DateTime)date;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false, 8192, packetToSend.TimeStamp);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Repositioning the pointer to collect the equipment memory to the first Point Record previous to the date or NSR informed by paramenter.
        /// </summary>
        public override void RepositioningMRPRecordsPointer()
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // Sent with the message as the factory built it. The overloads that take a date or an
            // NSR fill one of those fields first and then send the same request.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.RepositioningMRPRecordsPointer, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Puts the REP in necessity of maintenance.
        /// </summary>
        public override void REPPlacesInMaintenance()
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // No fields are set on the message; the device's OK is the only sign of success.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.REPPlacesInMaintenance, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Cleans the essential variables of the equipment memory.
        /// </summary>
        public override void CleanEssentialVariables()
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CleanEssentialVariables, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Rebuilds the employees table of the equipment memory.
        /// </summary>
        public override void RebuildEmployeesTable()
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.RebuildEmployeesTable, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Repositioning the pointer to collect the equipment memory to the first Point Record previous to the date or NSR informed by paramenter.
        /// </summary>
        public override void RepositioningMRPRecordsPointer(DateTime date)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // Only Date is written; NSR keeps whatever value the factory gave it.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.RepositioningMRPRecordsPointer, watchAddress);
            ((PrintPointRepositioningMRPRecordsPointerMessage)packetToSend.Data).Date = date;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Repositioning the pointer to collect the equipment memory to the first Point Record previous to the date or NSR informed by paramenter.
        /// </summary>
        public override void RepositioningMRPRecordsPointer(string nsr)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // Only NSR is written, exactly as the caller passed it; its format is not checked
            // here.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.RepositioningMRPRecordsPointer, watchAddress);
            ((PrintPointRepositioningMRPRecordsPointerMessage)packetToSend.Data).NSR = nsr;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }


        /// <summary>
        /// Controls included, change or exclude fingerprint.
        /// </summary>
        /// <param name="fingerPrintHandlesType">Operation type (Add, Modify or Delete) of fingerprint.</param>
        /// <param name="pis">PIS of fingerprint owner.</param>
        /// <param name="fingerPrint">Fingerprint.</param>
        /// <param name="fingerPrintType">Fingerprint type.</param>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, string pis, string fingerPrint, EFingerPrintType fingerPrintTypeOne, EFingerPrintType fingerPrintTypeTwo, EfingerPrintSensor sensor)
        {
            // Supplies EFingerPrintHand.Without for both hands and calls the private worker, where
            // Type and sensor choose the packet and whether more blocks follow.
            this.HandlesFingerPrint(fingerPrintHandlesType, pis, fingerPrint, fingerPrintTypeOne, fingerPrintTypeTwo, EFingerPrintHand.Without, EFingerPrintHand.Without, sensor);
        }

        public override void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, string pis, string fingerPrint, EFingerPrintHand fingerPrintHandOne, EFingerPrintHand fingerPrintHandTwo)
        {
            // Fixes the finger types to LeftIndicator and LeftMinimo and the sensor to Fugitsu.
            // Because that sensor is not Ilock, a PrintPoint device gets the HandlesFingerPrint
            // packet, and only a MiniPrint device receives the template in several blocks.
            this.HandlesFingerPrint(fingerPrintHandlesType, pis, fingerPrint, EFingerPrintType.LeftIndicator, EFingerPrintType.LeftMinimo, fingerPrintHandOne, fingerPrintHandTwo, EfingerPrintSensor.Fugitsu);
        }


        /// <summary>
        /// Sends one fingerprint template split into blocks. The first block always goes in the
        /// packet chosen below; on MiniPrint devices, or with an Ilock sensor, the remaining blocks
        /// follow one per packet. Every block must be answered with OK. The first other reply
        /// throws, and the blocks already sent stay sent.
        /// </summary>
        private void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, string pis, string fingerPrint, EFingerPrintType fingerPrintTypeOne, EFingerPrintType fingerPrintTypeTwo, EFingerPrintHand fingerPrintHandOne, EFingerPrintHand fingerPrintHandTwo, EfingerPrintSensor sensor)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend;
            // PrintPoint with any sensor except Ilock uses HandlesFingerPrint. Every other
            // pairing, PrintPoint with Ilock included, uses HandlesFingerPrintGeneric.
            if (Type == WatchProtocolType.PrintPoint && sensor != EfingerPrintSensor.Ilock)
            {
                packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.HandlesFingerPrint, watchAddress);
            }
            else
            {
                packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.HandlesFingerPrintGeneric, watchAddress);
            }

            // Both packet types must carry a PrintPointFingerPrintMessage. This one object is
            // reused for every later block, so its fields carry over from block to block.
            PrintPointFingerPrintMessage msg = (PrintPointFingerPrintMessage)packetToSend.Data;


            msg.FingerPrint = fingerPrint;
            msg.PIS = pis;
            msg.FingerPrintHandlesType = fingerPrintHandlesType;
            msg.FingerprintTypeOne = fingerPrintTypeOne;
            msg.FingerprintTypeTwo = fingerPrintTypeTwo;
            msg.FingerPrintHandOne = fingerPrintHandOne;
            msg.FingerPrintHandTwo = fingerPrintHandTwo;
            msg.FingerPrintSensor = sensor;

            // The block size is set to 960, and each block holds twice that many characters of the
            // template string. Example: a 4000-character template gives 4000 / 1920 = 2 with
            // remainder 160, so BlocksQuantity becomes 3. A null template throws
            // NullReferenceException on Length, and an empty one yields 0 blocks.
            msg.BlockSize = 960;
            msg.BlockNumber = 1;
            msg.BlocksQuantity = (Int16)(fingerPrint.Length / (msg.BlockSize * 2));

            if ((fingerPrint.Length % (msg.BlockSize * 2)) > 0)
            {
                msg.BlocksQuantity++;
            }

            // The first block goes out here even when BlocksQuantity is 0.
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }

            // For the 4000-character example the loop sends blocks 2 and 3. A template of 1920
            // characters or fewer has BlocksQuantity 1, so BlockNumber 2 skips the loop entirely.
            if (Type == WatchProtocolType.MiniPrint || sensor == EfingerPrintSensor.Ilock)
            {
                msg.BlockNumber++;

                while (msg.BlockNumber <= msg.BlocksQuantity)
                {
                    packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.HandlesFingerPrintGeneric, watchAddress);
                    // Replacing the factory's fresh Data with the shared message keeps the
                    // template, the counts and the advanced BlockNumber.
                    packetToSend.Data = msg;
                    packetReceived = SendReceiveData(packetToSend, responseList, false);

                    if (packetReceived.Function != MessageType.OK)
                    {
                        throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                    }

                    msg.BlockNumber++;
                }
            }
        }

        /// <summary>
        /// Controls included, change or exclude fingerprint. 
        /// </summary>
        /// <param name="fingerPrintHandlesType">Operation type (Add, Modify or Delete) of fingerprint.</param>
        /// <param name="employeeID">Employee ID of fingerprint owner.</param>
        /// <param name="fingerPrintType">Fingerprint type.</param>
        /// <param name="fingerPrint">Fingerprint.</param>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, int employeeID, EFingerPrintType fingerPrintType, string fingerPrint)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void ProgramBiometricReaderUse(bool reader1, bool reader2)
        {
            AbstractPacket packetToSend;
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ProgramBiometricReaderUse, watchAddress);

            // BioPoint-specific message. The request's TimeStamp goes along as checkMessageNumber,
            // which SendReceiveData uses to pick the reply.
            BioPointProgramBiometicReaderUse msg = (BioPointProgramBiometicReaderUse)packetToSend.Data;


            msg.Reader1 = reader1;
            msg.Reader2 = reader2;

            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false, 8192, packetToSend.TimeStamp);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        public override void ExcludeBioPointFingerPrint(string cardNumber)
        {
            AbstractPacket packetToSend;
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);
            packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ExcludeBioPointFingerPrint, watchAddress);
            // The card number is the only field that says which fingerprint to remove.
            BioPointExcludeFingerPrintMessage msg = (BioPointExcludeFingerPrintMessage)packetToSend.Data;
            msg.CardNumber = cardNumber;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false, 8192, packetToSend.TimeStamp);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        public override void ExcludeAllBlockedFingerPrints()
        {
            AbstractPacket packetToSend;
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);
            // No fields are set; this single request covers every blocked fingerprint.
            packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ExcludeAllBlockedFingerPrints, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false, 8192, packetToSend.TimeStamp);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Sends a BioPoint template in one packet, with no block splitting. Success is
        /// ConfirmationReceiptBioPointFingerPrint rather than OK, and an Invalid reply throws.
        /// </summary>
        public override void IncludeBioPointFingerPrint(string cardNumber, string fingerprint, EFingerPrintType fingerprintTypeOne, EFingerPrintType fingerprintTypeTwo)
        {
            AbstractPacket packetToSend;

            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.ConfirmationReceiptBioPointFingerPrint);
            responseList.Add(MessageType.Invalid);

            packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.IncludeBioPointFingerPrint, watchAddress);

            BioPointFingerPrintMessage msg = (BioPointFingerPrintMessage)packetToSend.Data;

            msg.Card = cardNumber;
            msg.FingerPrint = fingerprint;
            msg.FingerprintTypeOne = fingerprintTypeOne;
            msg.FingerprintTypeTwo = fingerprintTypeTwo;

            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.ConfirmationReceiptBioPointFingerPrint)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Controls included, change or exclude credential.
        /// </summary>
        /// <param name="actionTypeList">Handles type (Add, Modify or Delete).</param>
        /// <param name="credentialSize">Size credential in bytes.</param>
        /// <param name="usesVersion">Says if these credentials uses version or not.</param>
        /// <param name="credentialQueue">List of credentials.</param>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void HandlesCredential(CredentialListActionType actionTypeList, Int16 credentialSize, bool usesVersion,
                                              Queue<Credential> credentialQueue)
        {
            // Sends the credentials in as many HandlesCredential packets as needed. Each packet
            // gets a copy of everything still queued, and the message reports through
            // GetCredentialsNumberInThisMessage how many it carries; after an OK, that many are
            // dequeued. The caller's queue is consumed: after a cancel it still holds the unsent
            // credentials, and after an Invalid reply it is emptied.
            int totalCounter = credentialQueue.Count;
            int counter = 0;
            // The first packet is block 0, and later ones count up to 99 before wrapping to 0.
            // Example: a transfer of 102 packets numbers them 0 to 99, then 0 and 1.
            byte blockNumber = 0; //número mágico. Todos os blocos são icrementados exceto o primeiro bloco.
            Credential[] aux;
            ArrayList responseList = new ArrayList(2);

            // Cleared on entry, so a cancel requested before the call is forgotten. Only a
            // CancelCredentialTransmission call made while this runs, from another thread or a
            // progress handler, stops the transfer.
            this._cancelCredentialTransmission = false;

            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);
            aux = new Credential[credentialQueue.Count];

            AbstractPacket packetToSend;
            AbstractPacket packetReceived;
            PrintPointCredentialMessage msg;

            packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.HandlesCredential, watchAddress);
            msg = (PrintPointCredentialMessage)packetToSend.Data;
            msg.ActionTypeList = actionTypeList;
            msg.CredentialSize = credentialSize;
            msg.UsesVersion = usesVersion;
            // The snapshot holds the whole remaining queue in order. After an OK, the count the
            // message reports is removed from the front of the queue.
            credentialQueue.CopyTo(aux, 0);
            msg.CredentialVector = aux;
            msg.BlockNumber = blockNumber;

            // Read right after being cleared, so the first packet is skipped only if a cancel
            // lands in between. An empty queue still sends one packet, with an empty vector.
            if (!this._cancelCredentialTransmission)
            {
                packetReceived = SendReceiveData(packetToSend, responseList, false);
                if (packetReceived.Function != MessageType.OK)
                {
                    // Clearing the queue before throwing leaves the caller nothing to resume from,
                    // unlike a cancel.
                    credentialQueue.Clear();
                    throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }
                // Removes the reported count, stopping early if the queue runs out. counter then
                // grows by the reported count itself, and the progress event receives
                // (totalCounter, counter, actionTypeList).
                for (int i = 0; (i < msg.GetCredentialsNumberInThisMessage() && credentialQueue.Count > 0); i++)
                {
                    credentialQueue.Dequeue();
                }
                counter += msg.GetCredentialsNumberInThisMessage();
                CredentialListTransmissionProgressRaiseEvent(totalCounter, counter, actionTypeList);


                // Runs while credentials remain and no cancel has been raised. The OK test always
                // holds here, since any other reply has already thrown.
                while (packetReceived.Function == MessageType.OK && credentialQueue.Count > 0 && !this._cancelCredentialTransmission)
                {
                    // Block numbers wrap after 99, so the byte never goes beyond that value.
                    if (blockNumber == 99)
                    {
                        blockNumber = 0;
                    }
                    else
                    {
                        blockNumber++;
                    }

                    // Each further packet is rebuilt from a fresh snapshot of the shrunken queue,
                    // with the same action, size and version settings.
                    aux = new Credential[credentialQueue.Count];
                    packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.HandlesCredential, watchAddress);
                    msg = (PrintPointCredentialMessage)packetToSend.Data;
                    msg.ActionTypeList = actionTypeList;
                    msg.CredentialSize = credentialSize;
                    msg.UsesVersion = usesVersion;
                    credentialQueue.CopyTo(aux, 0);
                    msg.CredentialVector = aux;
                    msg.BlockNumber = blockNumber;

                    packetReceived = SendReceiveData(packetToSend, responseList, false);

                    if (packetReceived.Function != MessageType.OK)
                    {
                        credentialQueue.Clear();
                        throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                    }

                    for (int i = 0; (i < msg.GetCredentialsNumberInThisMessage() && credentialQueue.Count > 0); i++)
                    {
                        credentialQueue.Dequeue();
                    }
                    counter += msg.GetCredentialsNumberInThisMessage();
                    CredentialListTransmissionProgressRaiseEvent(totalCounter, counter, actionTypeList);
                }
            }
        }

        /// <summary>
        /// Controls included, change or exclude cost center (only used if the equipment support this feature).
        /// </summary>
        /// <param name="actionTypeList">Handles type (Add, Modify or Delete).</param>
        /// <param name="costCenterID">Cost center ID.</param>
        /// <param name="costCenterDescription">Cost center description.</param>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void HandlesCostCenter(CredentialListActionType actionTypeList, int costCenterID, string costCenterDescription)
        {
            // Sends one cost center in a single packet. Clearing _cancelCredentialTransmission
            // here also drops any cancel meant for a HandlesCredential running on this instance.
            ArrayList responseList = new ArrayList(2);

            this._cancelCredentialTransmission = false;

            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend;
            AbstractPacket packetReceived;
            PrintPointCostCenterMessage msg;

            packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.HandlesCostCenter, watchAddress);
            msg = (PrintPointCostCenterMessage)packetToSend.Data;
            msg.ActionTypeList = actionTypeList;
            msg.CostCenterID = costCenterID;
            msg.CostCenterDescription = costCenterDescription;

            packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Used to cancel progress of method HandlesCardList.
        /// </summary>
        public override void CancelEmployeeTransmission()
        {
            // Only raises the flag. The running transfer notices it before its next packet, and
            // the packet already in flight completes.
            _cancelEmployeeTransmission = true;
        }

        /// <summary>
        /// Controls included, change or exclude employee.
        /// </summary>
        /// <param name="actionTypeList">Handles type (Add, Modify or Delete).</param>
        /// <param name="usesPassword">Says if these employees use passwords or not.</param>
        /// <param name="cardQueue">List of employees.</param>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void HandlesCardList(EmployeeListActionType employeeListActionType, bool usesPassword,
                                            Queue<PrintPointEmployee> cardQueue)
        {
            // Same block loop as HandlesCredential, for employees. Each packet carries a snapshot
            // of the remaining queue, GetCardNumberInThisMessage says how many went, and that many
            // are dequeued after an OK. The queue is consumed, partly kept on cancel, and emptied
            // on an Invalid reply.
            int totalCounter = cardQueue.Count;
            int counter = 0;
            // Block numbers wrap from 99 to 0, as in HandlesCredential.
            byte blockNumber = 0; //número mágico. Todos os blocos são icrementados exceto o primeiro bloco.
            PrintPointEmployee[] aux;
            ArrayList responseList = new ArrayList(2);
            // Cleared on entry, like the credential flag, so only a cancel raised during the
            // transfer counts.
            this._cancelEmployeeTransmission = false;

            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);
            aux = new PrintPointEmployee[cardQueue.Count];

            AbstractPacket packetToSend;
            AbstractPacket packetReceived;
            PrintPointHandleEmployeeMessage msg;

            packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.HandlesCard, watchAddress);
            msg = (PrintPointHandleEmployeeMessage)packetToSend.Data;
            msg.ActionTypeEmployeeList = employeeListActionType;
            msg.UsesPassword = usesPassword;
            cardQueue.CopyTo(aux, 0);
            msg.CardVector = aux;
            msg.BlockNumber = blockNumber;

            if (!this._cancelEmployeeTransmission)
            {
                packetReceived = SendReceiveData(packetToSend, responseList, false);
                if (packetReceived.Function != MessageType.OK)
                {
                    cardQueue.Clear();
                    throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");

                }

                for (int i = 0; (i < msg.GetCardNumberInThisMessage() && cardQueue.Count > 0); i++)
                {
                    cardQueue.Dequeue();
                }
                counter += msg.GetCardNumberInThisMessage();
                // The progress event receives the starting count and the running total after each
                // accepted packet.
                EmployeesListTransmissionProgressRaiseEvent(totalCounter, counter, employeeListActionType);

                while (packetReceived.Function == MessageType.OK && cardQueue.Count > 0 && !this._cancelEmployeeTransmission)

                {
                    if (blockNumber == 99)
                    {
                        blockNumber = 0;
                    }
                    else
                    {
                        blockNumber++;
                    }

                    aux = new PrintPointEmployee[cardQueue.Count];
                    packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.HandlesCard, watchAddress);
                    msg = (PrintPointHandleEmployeeMessage)packetToSend.Data;
                    msg.ActionTypeEmployeeList = employeeListActionType;
                    msg.UsesPassword = usesPassword;
                    cardQueue.CopyTo(aux, 0);
                    msg.CardVector = aux;
                    msg.BlockNumber = blockNumber;

                    packetReceived = SendReceiveData(packetToSend, responseList, false);

                    if (packetReceived.Function != MessageType.OK)
                    {
                        cardQueue.Clear();
                        throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                    }

                    for (int i = 0; (i < msg.GetCardNumberInThisMessage() && cardQueue.Count > 0); i++)
                    {
                        cardQueue.Dequeue();
                    }
                    counter += msg.GetCardNumberInThisMessage();
                    EmployeesListTransmissionProgressRaiseEvent(totalCounter, counter, employeeListActionType);
                }
            }

        }

        /// <summary>
        /// Controls included, change or exclude employee (which uses cost center).
        /// </summary>
        /// <param name="actionTypeList">Handles type (Add or Delete).</param>
        /// <param name="cardQueue">List of employees.</param>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void HandlesCardListWithCostCenter(EmployeeListActionType employeeListActionType,
                                                          Queue<PrintPointEmployee> cardQueue)
        {
            // Same employee loop as HandlesCardList, but with HandlesCardWithCostCenter packets.
            // The message has no password flag, and the same _cancelEmployeeTransmission flag
            // stops it.
            int totalCounter = cardQueue.Count;
            int counter = 0;
            byte blockNumber = 0; //número mágico. Todos os blocos são icrementados exceto o primeiro bloco.
            PrintPointEmployee[] aux;
            ArrayList responseList = new ArrayList(2);
            this._cancelEmployeeTransmission = false;

            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);
            aux = new PrintPointEmployee[cardQueue.Count];

            AbstractPacket packetToSend;
            AbstractPacket packetReceived;
            PrintPointHandleEmployeeWithCostCenterMessage msg;

            packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.HandlesCardWithCostCenter, watchAddress);
            msg = (PrintPointHandleEmployeeWithCostCenterMessage)packetToSend.Data;
            msg.ActionTypeEmployeeList = employeeListActionType;
            cardQueue.CopyTo(aux, 0);
            msg.CardVector = aux;
            msg.BlockNumber = blockNumber;

            if (!this._cancelEmployeeTransmission)
            {
                packetReceived = SendReceiveData(packetToSend, responseList, false);
                if (packetReceived.Function != MessageType.OK)
                {
                    cardQueue.Clear();
                    throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");

                }

                for (int i = 0; (i < msg.GetCardNumberInThisMessage() && cardQueue.Count > 0); i++)
                {
                    cardQueue.Dequeue();
                }
                counter += msg.GetCardNumberInThisMessage();
                EmployeesListTransmissionProgressRaiseEvent(totalCounter, counter, employeeListActionType);

                while (packetReceived.Function == MessageType.OK && cardQueue.Count > 0 && !this._cancelEmployeeTransmission)

                {
                    if (blockNumber == 99)
                    {
                        blockNumber = 0;
                    }
                    else
                    {
                        blockNumber++;
                    }

                    aux = new PrintPointEmployee[cardQueue.Count];
                    packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.HandlesCardWithCostCenter, watchAddress);
                    msg = (PrintPointHandleEmployeeWithCostCenterMessage)packetToSend.Data;
                    msg.ActionTypeEmployeeList = employeeListActionType;
                    cardQueue.CopyTo(aux, 0);
                    msg.CardVector = aux;
                    msg.BlockNumber = blockNumber;

                    packetReceived = SendReceiveData(packetToSend, responseList, false);

                    if (packetReceived.Function != MessageType.OK)
                    {
                        cardQueue.Clear();
                        throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                    }

                    for (int i = 0; (i < msg.GetCardNumberInThisMessage() && cardQueue.Count > 0); i++)
                    {
                        cardQueue.Dequeue();
                    }
                    counter += msg.GetCardNumberInThisMessage();
                    EmployeesListTransmissionProgressRaiseEvent(totalCounter, counter, employeeListActionType);
                }
            }
        }

        public override void HandlesCardList(EmployeeListActionType employeeListActionType, Queue<PrintPointLiEmployee> cardQueue)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void HandlesCardList(EmployeeListActionType employeeListActionType, Queue<FaceEmployee> cardQueue)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }


        /// <summary>
        /// Used to cancel progress of method HandlesCredential.
        /// </summary>
        public override void CancelCredentialTransmission()
        {
            // Only raises the flag; HandlesCredential reads it between packets.
            _cancelCredentialTransmission = true;
        }


        /// <summary>
        /// Send display message.
        /// </summary>
        /// <param name="code">Code used to send message.</param>
        /// <param name="message">Message to send.</param>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void SendDisplayMessage(Int16 code, string message)
        {

            // Code and text are sent as given. Unlike ConfigureMessage, the text does not pass
            // through Util.TirarAcentos.
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.SendDisplayMessage, watchAddress);
            PrintPointSendDisplayMessage_Message msg = (PrintPointSendDisplayMessage_Message)packetToSend.Data;
            msg.Code = code;
            msg.Message = message;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        public override void SendParcialSettings(List<ParcialConfiguration> parcialConfigurationList)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // The whole list travels in one packet; nothing here splits it.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ParcialSettings, watchAddress);
            PrintPointParcialConfigurationMessage msg = (PrintPointParcialConfigurationMessage)packetToSend.Data;
            msg.ParcialConfigurationList = parcialConfigurationList;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        public override void SendSettings(List<Configuration> configurationList)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // Same single-packet exchange as SendParcialSettings, with the full Configuration
            // list.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.Settings, watchAddress);
            PrintPointConfigurationMessage msg = (PrintPointConfigurationMessage)packetToSend.Data;
            msg.ConfigurationList = configurationList;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Controls included, change or exclude master.
        /// </summary>
        /// <param name="masterQueue">List of masters.</param>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void SendMasterList(Queue<Master> masterQueue)
        {
            // Each packet is given the whole remaining queue, and each OK removes exactly one
            // master, so N masters take N packets. An empty queue still sends one packet, and then
            // Dequeue throws InvalidOperationException. On an Invalid reply, the failed master
            // stays at the head of the queue.
            ArrayList responseList = new ArrayList(2);

            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend;
            AbstractPacket packetReceived;
            PrintPointIncludeMasterMessage msg;

            packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.Master, watchAddress);
            msg = (PrintPointIncludeMasterMessage)packetToSend.Data;
            // The message gets the live queue itself, not a copy, so each packet sees the queue
            // after the previous dequeue.
            msg.MasterQueue = masterQueue;

            packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }

            masterQueue.Dequeue();


            while (packetReceived.Function == MessageType.OK && masterQueue.Count > 0)
            {
                packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.Master, watchAddress);
                msg = (PrintPointIncludeMasterMessage)packetToSend.Data;
                msg.MasterQueue = masterQueue;

                packetReceived = SendReceiveData(packetToSend, responseList, false);

                if (packetReceived.Function != MessageType.OK)
                {
                    throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }

                masterQueue.Dequeue();
            }
        }


        /// <summary>
        /// Sends employer data to equipment to be used in printing.
        /// </summary>
        /// <param name="employerType">Employer type (CNPJ or CPF).</param>
        /// <param name="cpf_cnpj">CPF or CNPJ.</param>
        /// <param name="cei">CEI. If employer type used is CPF use textEmpty.</param>
        /// <param name="name">Employer or Employee name.</param>
        /// <param name="address"> Address with the following pattern: NUMBER, STREET, DISTRICT, CITY, STATE.</param>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void ChangeEmployer(EmployeerType employerType,
                                           string cpf_cnpj,
                                           string cei,
                                           string name,
                                           string address)
        {
            // All employer fields are copied as given; nothing here checks their format or length.
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ChangeEmployer, watchAddress);
            PrintPointEmployerMessage msg = (PrintPointEmployerMessage)packetToSend.Data;
            msg.EmployerType = employerType;
            msg.CPF_CNPJ = cpf_cnpj;
            msg.CEI = cei;
            msg.Name = name;
            msg.Address = address;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Command to activate the bootloader. If the bootloader already is active nothing happens.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void ActivateBootLoader()
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ActivateBootLoader, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Activates the first execution of MRP.
        /// </summary>
        /// <param name="serialNumber">Serial number.</param>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void FirstActivation(string serialNumber, string password)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // Serial number and password go in one FirstActivation message.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.FirstActivation, watchAddress);
            PrintPointFirstActivationMessage msg = (PrintPointFirstActivationMessage)packetToSend.Data;
            msg.SerialNumber = serialNumber;
            msg.Password = password;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Activates the execution of MRP.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void Activation(string password)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // Uses the PrintPointActivation message, which is a different request from the one
            // sent by the Activation(bool, bool) overload.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.PrintPointActivation, watchAddress);
            PrintPointActivationMessage msg = (PrintPointActivationMessage)packetToSend.Data;
            msg.Password = password;

            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        public override void Activation()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void ExchangeSealREP(string password)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // The password is the only field set in this message.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ExchangeSealREP, watchAddress);
            PrintPointExchangeSealREP msg = (PrintPointExchangeSealREP)packetToSend.Data;
            msg.Password = password;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Sends REP Mac address
        /// </summary>
        /// <param name="macAddressPart1">Mac address part 1</param>
        /// <param name="macAddressPart2">Mac address part 2</param>
        /// <param name="macAddressPart3">Mac address part 3</param>
        /// <param name="macAddressPart4">Mac address part 4</param>
        /// <param name="macAddressPart5">Mac address part 5</param>
        /// <param name="macAddressPart6">Mac address part 6</param>
        public override void SendMacAddress(
                    string macAddressPart1,
                    string macAddressPart2,
                    string macAddressPart3,
                    string macAddressPart4,
                    string macAddressPart5,
                    string macAddressPart6)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // The six parts are strings sent as given; their format is not checked here.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.SendMACAddress, watchAddress);
            PrintPointSendMACAddressMessage msg = (PrintPointSendMACAddressMessage)packetToSend.Data;
            msg.MacAddressPart1 = macAddressPart1;
            msg.MacAddressPart2 = macAddressPart2;
            msg.MacAddressPart3 = macAddressPart3;
            msg.MacAddressPart4 = macAddressPart4;
            msg.MacAddressPart5 = macAddressPart5;
            msg.MacAddressPart6 = macAddressPart6;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Asks for a stored fingerprint and reassembles it from as many blocks as the device
        /// sends. It returns the first reply's message with the characters of later blocks
        /// appended.
        /// </summary>
        public override PrintPointFingerPrintMessage InquiryFingerPrint(InquiryFingerPrintType inquiryFingerPrintType)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.FingerPrintResponse);
            responseList.Add(MessageType.GenericFingerPrintResponse);
            responseList.Add(MessageType.EndFingerPrintRegisters);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend;

            // MiniPrint devices are asked with the generic inquiry; every other type uses
            // InquiryFingerPrint.
            if (Type == WatchProtocolType.MiniPrint)
            {
                packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryGenericFingerprint, watchAddress);
            }
            else
            {
                packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryFingerPrint, watchAddress);
            }


            PrintPointInquiryFingerPrintMessage msg = (PrintPointInquiryFingerPrintMessage)packetToSend.Data;
            msg.InquiryFingerPrintType = inquiryFingerPrintType;
            PrintPointFingerPrintMessage pk = null;
            // A null Data is returned as null with no further exchanges. Data of any type other
            // than PrintPointFingerPrintMessage throws InvalidCastException.
            pk = (PrintPointFingerPrintMessage)SendReceiveData(packetToSend, responseList, false).Data;

            // While the last block number is below BlocksQuantity, a
            // ConfirmationReceiptFingerPrint asks for the next block and its characters are
            // appended. Example: BlocksQuantity 3 and a first reply with block 1 lead to two
            // confirmations, ending at block 3. A reply with null Data inside this loop throws
            // NullReferenceException.
            while (pk != null && pk.BlockNumber < pk.BlocksQuantity)
            {
                packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfirmationReceiptFingerPrint, watchAddress);

                PrintPointFingerPrintMessage aux = (PrintPointFingerPrintMessage)SendReceiveData(packetToSend, responseList, false).Data;
                pk.FingerPrint += aux.FingerPrint;
                pk.BlockNumber = aux.BlockNumber;
            }
            return pk;
        }

        public override List<PrintPointLiFingerPrint> InquiryFingerPrint(int employeeID)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Same reassembly as InquiryFingerPrint, but always with the generic inquiry, whatever
        /// Type is.
        /// </summary>
        public override PrintPointFingerPrintMessage InquiryIris(InquiryFingerPrintType inquiryFingerPrintType)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.FingerPrintResponse);
            responseList.Add(MessageType.GenericFingerPrintResponse);
            responseList.Add(MessageType.EndFingerPrintRegisters);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend;

            packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryGenericFingerprint, watchAddress);

            PrintPointInquiryFingerPrintMessage msg = (PrintPointInquiryFingerPrintMessage)packetToSend.Data;
            msg.InquiryFingerPrintType = inquiryFingerPrintType;
            PrintPointFingerPrintMessage pk = null;
            pk = (PrintPointFingerPrintMessage)SendReceiveData(packetToSend, responseList, false).Data;

            while (pk != null && pk.BlockNumber < pk.BlocksQuantity)
            {
                packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfirmationReceiptFingerPrint, watchAddress);

                PrintPointFingerPrintMessage aux = (PrintPointFingerPrintMessage)SendReceiveData(packetToSend, responseList, false).Data;
                pk.FingerPrint += aux.FingerPrint;
                pk.BlockNumber = aux.BlockNumber;
            }
            return pk;
        }

        /// <summary>
        /// Single exchange. OK and Invalid also end the wait, and the Data of whichever reply
        /// arrived is cast to BioPointFingerPrintMessage. The request's TimeStamp goes along as
        /// checkMessageNumber.
        /// </summary>
        public override BioPointFingerPrintMessage InquiryBioPointFingerPrint()
        {
            ArrayList responseList = new ArrayList(3);
            responseList.Add(MessageType.BioPointFingerPrintResponse);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend;

            packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryBioPointFingerPrint, watchAddress);

            BioPointInquiryFingerPrintMessage msg = (BioPointInquiryFingerPrintMessage)packetToSend.Data;
            BioPointFingerPrintMessage pk = (BioPointFingerPrintMessage)SendReceiveData(packetToSend, responseList, false, 8192, packetToSend.TimeStamp).Data;
            return pk;
        }

        public override List<FaceFingerPrint> InquiryFaceFingerPrint(int employeeID)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Gets the event record.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override PrintPointEvent InquiryPrintPointEvent()
        {
            // OK, EventRegister and Invalid all end the wait without a Function test; the caller
            // gets the Data cast to PrintPointEvent.
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.EventRegister);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryEvent, watchAddress);

            PrintPointEvent evt = (PrintPointEvent)SendReceiveData(packetToSend, responseList, false).Data;
            return evt;
        }

        /// <summary>
        /// Sends confirmation that an event was received.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override PrintPointEvent ConfirmReceiptPrintPointEvent()
        {
            // Same reply handling as InquiryPrintPointEvent, but sent as a ConfirmEvent request.
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.EventRegister);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfirmEvent, watchAddress);

            PrintPointEvent evt = (PrintPointEvent)SendReceiveData(packetToSend, responseList, false).Data;
            return evt;
        }

        public override PrintPointMRPEventLog InquiryPrintPointMRPEventLog()
        {
            // The capacity of 1 is only a starting size; both MRPEventLog and Invalid are awaited.
            ArrayList responseList = new ArrayList(1);
            responseList.Add(MessageType.MRPEventLog);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryMRPEventLog, watchAddress);

            PrintPointMRPEventLog mrpEventLog = (PrintPointMRPEventLog)SendReceiveData(packetToSend, responseList, false).Data;
            return mrpEventLog;
        }


        /// <summary>
        /// Gets the fingerPrint collections (those typed using new and change tabs).
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override PrintPointFingerPrintMessage ConfirmationReceiptFingerPrint()
        {
            // Starts with a confirmation instead of an inquiry, then reassembles further blocks
            // exactly as InquiryFingerPrint does.
            ArrayList responseList = new ArrayList(3);
            responseList.Add(MessageType.FingerPrintResponse);
            responseList.Add(MessageType.GenericFingerPrintResponse);
            responseList.Add(MessageType.EndFingerPrintRegisters);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfirmationReceiptFingerPrint, watchAddress);
            PrintPointFingerPrintMessage pk = (PrintPointFingerPrintMessage)SendReceiveData(packetToSend, responseList, false).Data;

            while (pk != null && pk.BlockNumber < pk.BlocksQuantity)
            {
                packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfirmationReceiptFingerPrint, watchAddress);
                PrintPointFingerPrintMessage aux = (PrintPointFingerPrintMessage)SendReceiveData(packetToSend, responseList, false).Data;
                pk.FingerPrint += aux.FingerPrint;
                pk.BlockNumber = aux.BlockNumber;
            }
            return pk;
        }

        public override BioPointFingerPrintMessage ConfirmationReceiptFingerPrint(short totalPackets, short packetNumber, short packetsCounter)
        {
            ArrayList responseList = new ArrayList(3);
            responseList.Add(MessageType.BioPointFingerPrintResponse);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // The three counters are written into the confirmation as given. One reply is read and
            // cast, with no block loop.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfirmationReceiptBioPointFingerPrint, watchAddress);
            BioPointConfirmationReceiptFingerPrintMessage msg = (BioPointConfirmationReceiptFingerPrintMessage)packetToSend.Data;
            msg.TotalPackets = totalPackets;
            msg.PacketNumber = packetNumber;
            msg.PacketsCounter = packetsCounter;
            BioPointFingerPrintMessage pk = (BioPointFingerPrintMessage)SendReceiveData(packetToSend, responseList, false).Data;
            return pk;
        }

        /// <summary>
        /// Gets the Point Records stored in REP memory. It must have used the second method before (RepositioningMRPRecordsPointer).
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override List<MRPRecord> ConfirmationReceiptMRPRecords()
        {
            // Returns null when the reply has no Data; otherwise returns the records from this one
            // reply.
            ArrayList responseList = new ArrayList(3);
            responseList.Add(MessageType.MRPRegistersResponse);
            responseList.Add(MessageType.EndMRPRegisters);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfirmationReceiptMRPRecords, watchAddress);
            PrintPointMRPRecordsResponse msg = (PrintPointMRPRecordsResponse)SendReceiveData(packetToSend, responseList, false).Data;
            if (msg == null)
            {
                return null;
            }
            return msg.MRPRecords;
        }

        /// <summary>
        /// Gets the employee list stored.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override List<PrintPointEmployee> ConfirmationReceiptEmployeeList()
        {
            // Works like ConfirmationReceiptMRPRecords, for employees: null when there is no Data,
            // otherwise this reply's list.
            ArrayList responseList = new ArrayList(3);
            responseList.Add(MessageType.SendEmployeeRecords);
            responseList.Add(MessageType.EndEmployeeRecords);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfirmationReceiptEmployeeList, watchAddress);
            PrintPointInquiryEmployeeListResponse msg = (PrintPointInquiryEmployeeListResponse)SendReceiveData(packetToSend, responseList, false).Data;
            if (msg == null)
            {
                return null;
            }
            return msg.Employees;
        }

        /// <summary>
        /// Gets registered employer data.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override PrintPointEmployerMessage InquiryEmployeer()
        {
            // Either reply ends the wait, and the Data is cast to PrintPointEmployerMessage
            // without a Function test.
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.InquiryEmployerResponse);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryEmployer, watchAddress);

            PrintPointEmployerMessage msg = (PrintPointEmployerMessage)SendReceiveData(packetToSend, responseList, false).Data;
            return msg;
        }


        /// <summary>
        /// Inquiry REP to get REP Hash.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override RandomNumberResponse InquiryRandomNumber()
        {
            // Unlike most inquiries here, an Invalid reply is tested and thrown before the cast.
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.InquiryRandomNumberResponse);
            responseList.Add(MessageType.Invalid);
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryRandomNumber, watchAddress);

            AbstractPacket answer = SendReceiveData(packetToSend, responseList, false);
            if (answer.Function == MessageType.Invalid)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
            return (RandomNumberResponse)answer.Data;
        }

        /// <summary>
        /// Gets the employee list stored.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override List<PrintPointEmployee> InquiryEmployeeList()
        {
            // The try below turns every failure, timeouts and cast errors included, into
            // InvalidOperationException with the Invalid-reply text, so callers cannot tell these
            // failures apart.
            ArrayList responseList = new ArrayList(3);
            responseList.Add(MessageType.SendEmployeeRecords);
            responseList.Add(MessageType.EndEmployeeRecords);
            responseList.Add(MessageType.Invalid);
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryEmployeeList, watchAddress);

            try
            {
                PrintPointInquiryEmployeeListResponse msg = (PrintPointInquiryEmployeeListResponse)SendReceiveData(packetToSend, responseList, false).Data;
                if (msg == null)
                {
                    return null;
                }
                return msg.Employees;
            }
            catch
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Gets the employee list stored.
        /// </summary>
        public override List<FaceEmployee> InquiryFaceEmployeeList()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Inquiry which the serial number of REP and memory.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override PrintPointInquirySerialNumberOfREPAndMemoryResponse InquirySerialNumberOfREPAndMemory()
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.InquirySerialNumberOfREPAndMemoryResponse);
            responseList.Add(MessageType.Invalid);


            // Either reply ends the wait and no Function test follows; the Data is cast to the
            // serial-number response type.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquirySerialNumberOfREPAndMemory, watchAddress);

            PrintPointInquirySerialNumberOfREPAndMemoryResponse response = (PrintPointInquirySerialNumberOfREPAndMemoryResponse)SendReceiveData(packetToSend, responseList, false).Data;
            return response;
        }

        public override string InquirySerialNumber()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Reads the REP memory.
        /// </summary>
        /// <param name="inquiryChangeEmployed">Used to search changes employed.</param>
        /// <param name="inquirySettingRealTimeClock">Used to search time and date changes.</param>
        /// <param name="inquiryRegistrationMarkingPoint">Used to search all Point Records.</param>
        /// <param name="inquiryChangeCompanyIdentification">Used to search company changes.</param>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override List<MRPRecord> InquiryMRPRecords(bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification)
        {
            // A null date and an empty NSR tell the private overload to set neither start field.
            return InquiryMRPRecords(null, "", inquiryChangeEmployed, inquirySettingRealTimeClock, inquiryRegistrationMarkingPoint, inquiryChangeCompanyIdentification);
        }

        /// <summary>
        /// Reads the REP memory.
        /// </summary>
        /// <param name="startDate">Inital date to look on memory.</param>
        /// <param name="inquiryChangeEmployed">Used to search changes employed.</param>
        /// <param name="inquirySettingRealTimeClock">Used to search time and date changes.</param>
        /// <param name="inquiryRegistrationMarkingPoint">Used to search all Point Records.</param>
        /// <param name="inquiryChangeCompanyIdentification">Used to search company changes.</param>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override List<MRPRecord> InquiryMRPRecords(DateTime startDate, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification)
        {
            return InquiryMRPRecords(startDate, "", inquiryChangeEmployed, inquirySettingRealTimeClock, inquiryRegistrationMarkingPoint, inquiryChangeCompanyIdentification);
        }

        /// <summary>
        /// Reads the REP memory.
        /// </summary>
        /// <param name="startNSR">Inicial NSR to look on memory.</param>
        /// <param name="inquiryChangeEmployed">Used to search changes employed.</param>
        /// <param name="inquirySettingRealTimeClock">Used to search time and date changes.</param>
        /// <param name="inquiryRegistrationMarkingPoint">Used to search all Point Records.</param>
        /// <param name="inquiryChangeCompanyIdentification">Used to search company changes.</param>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override List<MRPRecord> InquiryMRPRecords(string startNSR, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification)
        {
            // An empty startNSR behaves like the overload without a start point.
            return InquiryMRPRecords(null, startNSR, inquiryChangeEmployed, inquirySettingRealTimeClock, inquiryRegistrationMarkingPoint, inquiryChangeCompanyIdentification);
        }

        /// <summary>
        /// Builds one InquiryMRPRegisters request from the start point and the record-type flags.
        /// It returns the records in the first accepted reply, or null if that reply carries no
        /// Data.
        /// </summary>
        private List<MRPRecord> InquiryMRPRecords(DateTime? startDate, string startNSR, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification)
        {
            ArrayList responseList = new ArrayList(3);
            responseList.Add(MessageType.MRPRegistersResponse);
            responseList.Add(MessageType.EndMRPRegisters);
            responseList.Add(MessageType.Invalid);

            // Checked before any packet is built, so no exchange happens unless at least one
            // record type is chosen.
            if (!inquiryChangeEmployed && !inquirySettingRealTimeClock && !inquiryRegistrationMarkingPoint && !inquiryChangeCompanyIdentification)
            {
                throw new ArgumentException("At least one MRP Record Type must be informed.");
            }

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryMRPRegisters, watchAddress);
            PrintPointMRPRecordsMessage msg = (PrintPointMRPRecordsMessage)packetToSend.Data;

            // A start date wins over an NSR. Only the empty string means no NSR: a null startNSR
            // passes the test and is written as null.
            if (startDate != null)
            {
                msg.Date = (DateTime)startDate;
            }
            else if (startNSR != "")
            {
                msg.NSR = startNSR;
            }
            msg.InquiryChangeCompanyIdentification = inquiryChangeCompanyIdentification;
            msg.InquiryChangeEmployed = inquiryChangeEmployed;
            msg.InquiryRegistrationMarkingPoint = inquiryRegistrationMarkingPoint;
            msg.InquirySettingRealTimeClock = inquirySettingRealTimeClock;

            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            // MRPRegistersResponse and EndMRPRegisters both fall through to the Data test; only
            // Invalid throws.
            if (packetReceived.Function == MessageType.Invalid)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }

            if (packetReceived.Data != null)
            {
                PrintPointMRPRecordsResponse result = (PrintPointMRPRecordsResponse)packetReceived.Data;
                return result.MRPRecords;
            }

            return null;
        }

        /// <summary>
        /// Reads the REP memory.
        /// </summary>
        /// <param name="startNSR">Inicial NSR to look on memory.</param>
        public override MRPRecord_RegistrationMarkingPoint[] InquiryMRPRecords(string startNSR, ref bool errorOccurredInProcess)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override FaceLogRecord[] InquiryFaceLogRecords()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void DeleteFaceLogRecords()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override string InquiryFaceTemplate(int employeeID)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void IncludeFaceTemplate(int employeeID, string faceTemplate)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void ExcludeFaceTemplate(int employeeID)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Eets the memory for employee list programming.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void EmployeesTotalProgrammingBegin()
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // This class keeps no state between this call and EmployeesTotalProgrammingEnd, so
            // calling them in order is up to the caller.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.EmployeesTotalProgrammingBegin, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Ends employee list programming and validates memory.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void EmployeesTotalProgrammingEnd()
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.EmployeesTotalProgrammingEnd, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Controls included, change or exclude credential.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void CleanCredentialsList()
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // One command clears the whole credential list; nothing is sent per credential.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CleanCredentialsList, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Clean message displayed to client.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void CleanDisplayMessage()
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CleanDisplayMessage, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Clean cost center list.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void CleanCostCenterList()
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CleanCostCenterList, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Clean master list.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void CleanMasterList()
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CleanMasterList, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Enable, when true, or disable, when false, in batte of bath informations.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void EnableLogDeniedAccess(bool enable)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // Data is cast to GenericEnableLogDeniedAccessMessage whatever Type is.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.EnableLogDeniedAccess, watchAddress);
            ((GenericEnableLogDeniedAccessMessage)packetToSend.Data).Enable = enable;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Exclude all fingerPrint of REP/Watch.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void ExcludeFingerPrintList()
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ExcludeFingerPrintList, watchAddress);
            // The request's TimeStamp goes along as checkMessageNumber, as in GetMemoryFormat.
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false, 8192, packetToSend.TimeStamp);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Exclude all fingerPrint of REP/Watch without a employee.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void ExcludeFingerPrintWithoutEmployee()
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ExcludeFingerPrintWithoutEmployee, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Programs the rate to collect.
        /// <param name="rate">Value between 0 and 59.</param>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void ProgramLotterySampleRate(byte rate, byte inout)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ProgramLotterySampleRate, watchAddress);
            // MicroPoint messages carry both rate and inout; for other types, inout is ignored.
            // Only an Invalid reply throws, which amounts to a non-OK test because only OK and
            // Invalid are awaited.
            if (Type == WatchProtocolType.MicroPoint)
            {
                ((MicroPointProgramLotterySampleRateMessage)packetToSend.Data).Rate = rate;
                ((MicroPointProgramLotterySampleRateMessage)packetToSend.Data).InOut = inout;
            }
            else
            {
                ((GenericProgramLotterySampleRateMessage)packetToSend.Data).Rate = rate;
            }
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function == MessageType.Invalid)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Collects all remain punchs and delete them from memory.
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override ArrayList CollectAll()
        {
            // Drains punches without sending a request: each Punch reply is acknowledged and
            // collected until an Empty reply arrives.
            ArrayList retorno = new ArrayList();
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.Punch);
            responseList.Add(MessageType.Empty);

            while (true)
            {
                // With a null packet nothing is sent, on retries either, so SendReceiveData only
                // listens. receiptRequired makes it answer each accepted Punch with a Received
                // packet carrying that punch's timestamp.
                AbstractPacket packetReceived = SendReceiveData(null, responseList, true);
                if (packetReceived.Function == MessageType.Empty)
                {
                    // An Empty reply has already had its Data replaced by NoDataMessage, so it is
                    // not added. If the device stops answering, TimeoutException escapes and the
                    // punches gathered so far are lost with the local list.
                    break;
                }
                retorno.Add(packetReceived.Data);
            }
            return retorno;
        }

        /// <summary>
        /// Collect current punch, being that just collected will be excluded from memory.
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override AbstractMessage GetCurrentPunch()
        {
            // Two exchanges: SaveBufferPointer must be answered with OK before
            // CollectWithoutRemoving asks for the punch.
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);
            // Abre coleta
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.SaveBufferPointer, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false, 8192, packetToSend.TimeStamp);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }

            responseList = new ArrayList(3);
            responseList.Add(MessageType.Punch);
            responseList.Add(MessageType.Empty);
            responseList.Add(MessageType.Invalid);
            // Coleta Primeira marcação e coloca o ponteiro pra ultima posição do buffer
            AbstractPacket packetToSend2 = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CollectWithoutRemoving, watchAddress);
            // CollectWithoutRemoving is one of the functions whose reply is accepted regardless of
            // timestamp. A null Data and an exact NoDataMessage, which is what an Empty reply is
            // turned into, both give null; the typeof test does not match subclasses.
            AbstractPacket packetReceived2 = SendReceiveData(packetToSend2, responseList, false);

            // Caso retorne vazio, retorna null
            if (packetReceived2.Data == null || typeof(NoDataMessage).Equals(packetReceived2.Data.GetType()))
            {
                return null;
            }
            else
            {
                return packetReceived2.Data;
            }
        }

        /// <summary>
        /// Save the current point pointer.
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void SaveBufferPoint()
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);
            // Abre coleta
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.SaveBufferPointer, watchAddress);
            // Same first step as GetCurrentPunch, with no collect after it.
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false, 8192, packetToSend.TimeStamp);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }


        /// <summary>
        /// Collect next punch without excluding it from equipment memory.
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override AbstractMessage CollectWithoutRemoving()
        {
            ArrayList responseList = new ArrayList(3);
            responseList.Add(MessageType.Punch);
            responseList.Add(MessageType.Empty);
            responseList.Add(MessageType.Invalid);
            // Coleta Primeira marcação e coloca o ponteiro pra ultima posição do buffer
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CollectWithoutRemoving, watchAddress);
            // Accepted whatever its timestamp, like the second step of GetCurrentPunch; Data that
            // is null or a NoDataMessage gives null.
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            // Caso retorne vazio, retorna null
            if (packetReceived.Data == null || typeof(NoDataMessage).Equals(packetReceived.Data.GetType()))
            {
                return null;
            }
            else
            {
                return packetReceived.Data;
            }
        }


        public override void ProgrammPrinterTicket(string cardCode, string name, string id)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ProgrammPrinterTicket, watchAddress);
            var msg = (GenericProgrammPrinterTicketMessage)packetToSend.Data;
            msg.Card = cardCode;
            // Name and id pass through Util.TirarAcentos; the card code is sent as given.
            msg.Name = Util.TirarAcentos(name);
            msg.Id = Util.TirarAcentos(id);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false, 8192, packetToSend.TimeStamp);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Removes current punch from memory.
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override AbstractMessage RemoveCurrentPunch()
        {
            // Sends an Empty packet that answers the last received packet, and returns the punch
            // that comes back, or null.
            ArrayList responseList = new ArrayList(3);
            responseList.Add(MessageType.Punch);
            responseList.Add(MessageType.Empty);
            responseList.Add(MessageType.Invalid);
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.Empty, watchAddress);
            // lastTimeStampRecive is static on AbstractProtocol, so all instances share it.
            // SendReceiveData sets it to the timestamp of each packet it returns.
            packetToSend.TimeStamp = AbstractProtocol.lastTimeStampRecive;
            // Because the request is Empty, the reply is accepted whatever its timestamp.
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            // Caso retorne vazio, retorna null
            if (packetReceived.Data == null || typeof(NoDataMessage).Equals(packetReceived.Data.GetType()))
            {
                return null;
            }
            else
            {
                return packetReceived.Data;
            }
        }

        /// <summary>
        /// Sends the trigger type.
        /// </summary>
        public override void ProgramTriggerType(byte type, uint time)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);
            // Both values go into a GenericProgramTriggerTypeMessage; time is an unsigned value
            // sent as given.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ProgramTriggerType, watchAddress);
            ((GenericProgramTriggerTypeMessage)packetToSend.Data).Type = type;
            ((GenericProgramTriggerTypeMessage)packetToSend.Data).TriggerTime = time;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Collects hardware testing results.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override HardwareTestCollectionResponse HardwareTestCollection(Int16 sequenceNumber)
        {
            // Unlike most inquiries, anything but HardwareTestCollectionResponse throws, so an
            // Invalid reply never reaches the cast.
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.HardwareTestCollectionResponse);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.HardwareTestCollection, watchAddress);
            ((PrintPointHardwareTestCollectionMessage)packetToSend.Data).SequenceNumber = sequenceNumber;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);

            if (packetReceived.Function != MessageType.HardwareTestCollectionResponse)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }

            return (HardwareTestCollectionResponse)packetReceived.Data;
        }

        /// <summary>
        /// Configures card format.
        /// </summary>
        /// <param name="format">Format.</param>
        public override void ConfigureCard(string format)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfigureCard, watchAddress);
            // The format string is sent exactly as given; the four-argument overload below builds
            // one from lengths and flags.
            GenericSetConfigureCard msg = (GenericSetConfigureCard)packetToSend.Data;
            msg.Formato = format;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Configures card format.
        /// </summary>
        /// <param name="idLength">Length of ID.</param>
        /// <param name="hasChecking">Defines if the format expect validation digit.</param>
        public override void ConfigureCard(uint idLength, bool hasChecking)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Configures card format.
        /// </summary>
        /// <param name="idLenghtMinimum">Minimum length of ID.</param>
        /// <param name="idLenghtMaximum">Maximum length of ID.</param>
        /// <param name="hasChecking">Defines if the format expect validation digit.</param>
        /// <param name="way">Defines if the format has way.</param>
        public override void ConfigureCard(uint idLenghtMinimum, uint idLenghtMaximum, bool hasChecking, bool way)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfigureCard, watchAddress);
            GenericSetConfigureCard msg = (GenericSetConfigureCard)packetToSend.Data;
            string format = "";

            if (way)
            {
                msg.Formato += 'V';
            }

            // PadLeft on an empty string yields exactly idLenghtMinimum copies of O.
            format = format.PadLeft(Convert.ToInt32(idLenghtMinimum), Convert.ToChar("O"));
            msg.Formato += format;

            format = "";
            // The difference is unsigned, so a maximum below the minimum wraps to a huge value and
            // Convert.ToInt32 throws OverflowException before anything is sent. Equal values add
            // no I.
            format += format.PadRight(Convert.ToInt32(idLenghtMaximum - idLenghtMinimum), Convert.ToChar("I"));
            msg.Formato += format;

            if (hasChecking)
            {
                msg.Formato += 'C';
            }

            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Sends activation message.
        /// </summary>
        /// <param name="active">Active or not.</param>
        /// <param name="controlled">Control or not (?)</param>
        public override void Activation(bool active, bool controlled)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // Data is cast to GenericActivation for both flags. This is a different request from
            // the one Activation(string) sends.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.Activation, watchAddress);
            ((GenericActivation)packetToSend.Data).Active = active;
            ((GenericActivation)packetToSend.Data).Controlled = controlled;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Configure equipment messages.
        /// </summary>
        /// <param name="TypeMessageSystem">Message type.</param>
        /// <param name="MessageCode">Message code.</param>
        /// <param name="Description">Message description.</param>
        public override void ConfigureMessage(TypeMessageConfigurantion TypeMessageSystem, byte MessageCode, string Description)
        {
            // Passes the enum's default value as the action function.
            ConfigureMessage(TypeMessageSystem, MessageCode, Description, default(TypeActionFunction));
        }

        /// <summary>
        /// Configure equipment messages.
        /// </summary>
        /// <param name="TypeMessageSystem">Message type.</param>
        /// <param name="MessageCode">Message code.</param>
        /// <param name="Description">Message description.</param>
        public override void ConfigureMessage(TypeMessageConfigurantion TypeMessageSystem,                                              byte MessageCode,
                                              string Description, TypeActionFunction typeFunction)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // All four fields go into a GenericConfigureMessage. Only Description passes through
            // Util.TirarAcentos; the type and code are sent as given.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfigureMessage, watchAddress);
            ((GenericConfigureMessage)packetToSend.Data).Type = TypeMessageSystem;
            ((GenericConfigureMessage)packetToSend.Data).MessageCode = MessageCode;
            ((GenericConfigureMessage)packetToSend.Data).Description = Util.TirarAcentos(Description);
            ((GenericConfigureMessage)packetToSend.Data).ActionFunction = typeFunction;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }
        /// <summary>
        /// Configures the master.
        /// </summary>
        /// <param name="Id">Programmer's ID.</param>
        /// <param name="PassWord">Programmer's password.</param>
        /// <param name="PenDriveProgramming">If he has permission to program by pen drive.</param>
        /// <param name="DateTimeUpdated">If he has permission to alter date and hour.</param>
        /// <param name="ProgrammingTechnical">If he has permission of technical programming.</param>
        public override void Master(long Id, int PassWord, bool PenDriveProgramming, bool DateTimeUpdated, bool ProgrammingTechnical)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // Sets one master per call, unlike SendMasterList, and passes the request's TimeStamp
            // as checkMessageNumber.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.Master, watchAddress);
            ((GenericMaster)packetToSend.Data).Id = Id;
            ((GenericMaster)packetToSend.Data).PassWord = PassWord;
            ((GenericMaster)packetToSend.Data).PenDriveProgramming = PenDriveProgramming;
            ((GenericMaster)packetToSend.Data).DateTimeUpdated = DateTimeUpdated;
            ((GenericMaster)packetToSend.Data).ProgrammingTechnical = ProgrammingTechnical;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false, 8192, packetToSend.TimeStamp);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Configure card encrytion.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="vector1">First vector value.</param>
        /// <param name="vector2">Second vector value.</param>
        /// <param name="Verify1">First verify value.</param>
        /// <param name="Verify2">Secont verify value.</param>
        public override void CardEncryption(EGenericEncryptionType encryptionType,
                                            long vector1,
                                            long vector2,
                                            int verify1,
                                            int verify2)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // The as-casts yield null if Data is not a GenericCardEncryption, so a wrong message
            // type throws NullReferenceException at the first assignment rather than
            // InvalidCastException.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CardEncryption, watchAddress);
            (packetToSend.Data as GenericCardEncryption).EncryptionType = encryptionType;
            (packetToSend.Data as GenericCardEncryption).Vector1 = vector1;
            (packetToSend.Data as GenericCardEncryption).Vector2 = vector2;
            (packetToSend.Data as GenericCardEncryption).Verify1 = verify1;
            (packetToSend.Data as GenericCardEncryption).Verify2 = verify2;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false, 8192, packetToSend.TimeStamp);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Clear programming of equiment.
        /// </summary>
        /// <param name="ClearProgramming">Programming to ckear.</param>
        public override void ClearProgramming(TypeClearProgramming ClearProgramming)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // The enum value passed selects what to clear; the request's TimeStamp goes along as
            // checkMessageNumber.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ClearProgramming, watchAddress);
            ((GenericClearProgramming)packetToSend.Data).TypeClearProgramming = ClearProgramming;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false, 8192, packetToSend.TimeStamp);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Configure holidays.
        /// </summary>
        /// <param name="day">Holiday's day.</param>
        /// <param name="month">Holiday's month.</param>
        public override void setHoliday(byte day, byte month)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // Day and month go out as bytes, with no range check here.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.Holiday, watchAddress);
            ((GenericHoliday)packetToSend.Data).Day = day;
            ((GenericHoliday)packetToSend.Data).Month = month;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Add, Change or Remove equipment employeess.
        /// </summary>
        /// <param name="myCard">Checking card.</param>
        public override void setCardList(Card myCard)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // Sends one card per call; the message only has to derive from AbstractCardList.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CardList, watchAddress);

            ((AbstractCardList)packetToSend.Data).Card = myCard;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false, 8192, packetToSend.TimeStamp);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Sends an empty message.
        /// <exception cref="InvalidOperationException">When the REP/Watch has responded with Invalid Message response.</exception>
        public override void sendEmptyMessage()
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // Because the request is Empty, SendReceiveData accepts the reply whatever its
            // timestamp.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.Empty, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Sends the serial number of the equipment.
        /// </summary>
        /// <param name="plateSerialNumber">Plate serial number.</param>
        /// <param name="mrpSerialNumber">MRP serial number.</param>
        /// <param name="mrpSealNumber">Seal number.</param>
        public override void SendSerialNumber(long plateSerialNumber, long mrpSerialNumber, long mrpSealNumber)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // All three numbers go into one PrintPointSendSerialNumberMessage; the string overload
            // below only throws.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.SendSerialNumber, watchAddress);
            PrintPointSendSerialNumberMessage msg = (PrintPointSendSerialNumberMessage)packetToSend.Data;
            msg.PlateSerialNumber = plateSerialNumber;
            msg.MRPSerialNumber = mrpSerialNumber;
            msg.MRPSealNumber = mrpSealNumber;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        public override void SendSerialNumber(string serialNumber)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Removes all cards from a code.
        /// </summary>
        public override void RemoveItemCardList(long Code)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // Code is the only field set, and the request's TimeStamp goes along as
            // checkMessageNumber.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.RemoveItemCardList, watchAddress);
            ((GenericRemoveItemCardList)packetToSend.Data).Code = Code;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false, 8192, packetToSend.TimeStamp);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Updates the shift table of equipment that uses shifts.
        /// </summary>
        /// <param name="shiftTableCollection">Shift collections.</param>
        public override void UpdateShiftTable(ShiftTableCollection shiftTableCollection)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // The whole shift table collection travels in one packet.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ShiftTable, watchAddress);
            ((GenericUpdateShiftTable)packetToSend.Data).ShiftTable = shiftTableCollection;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Update the equipment firmware.
        /// </summary>
        /// <param name="filePath">Server local file path to firmware update.</param>
        public override void UpdateFirmware(string filePath)
        {
            // Works in three phases: a FirmwareTransmissionStart packet announcing size, block
            // size, version and block count; then every block in order; then
            // FirmwareTransmissionEnd. Each packet must be answered with OK, and the first other
            // reply throws, leaving the transfer unfinished.
            AbstractPacket packetToSend, packetReceived;
            PrintPointFirmwareTransmissionStartMessage firmwareTransmissionStartMsg;
            PrintPointSendFirmwareBlockMessage sendFirmwareBlockMsg;

            ArrayList responseList = new ArrayList(2);

            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // Block numbers start at 1 and run up to BlocksQuantity inclusive.
            int blockNumber = 1;

            packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.FirmwareTransmissionStart, watchAddress);
            firmwareTransmissionStartMsg = (PrintPointFirmwareTransmissionStartMessage)packetToSend.Data;
            // Fills the start message's size, block size, version and block count from the file.
            ReadFirmwareBinaryFile(filePath, ref firmwareTransmissionStartMsg);
            packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }

            // The file is read a second time here to supply the block bytes.
            byte[] block, firmwareData = this.OpenFirmwareBinaryFile(filePath);

            while (blockNumber <= firmwareTransmissionStartMsg.BlocksQuantity)
            {
                packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.SendFirmwareBlock, watchAddress);
                sendFirmwareBlockMsg = (PrintPointSendFirmwareBlockMessage)packetToSend.Data;

                sendFirmwareBlockMsg.BlockNumber = blockNumber;

                // Only the last block can be short. Example: a 1300-byte file with 512-byte blocks
                // gives 3 blocks; for block 3, 1300 < 1536, so it holds 1300 - 1024 = 276 bytes. A
                // file of exactly 1024 bytes gives block 2 a full 512 bytes.
                if (firmwareData.Length < firmwareTransmissionStartMsg.BlockSize * blockNumber)
                {
                    block = new byte[firmwareData.Length - (firmwareTransmissionStartMsg.BlockSize * (blockNumber - 1))];
                }
                else
                {
                    block = new byte[firmwareTransmissionStartMsg.BlockSize];
                }
                // Block n starts at offset BlockSize * (n - 1) in the file.
                Array.Copy(firmwareData, firmwareTransmissionStartMsg.BlockSize * (blockNumber - 1), block, 0, block.Length);
                sendFirmwareBlockMsg.Block = block;
                packetReceived = SendReceiveData(packetToSend, responseList, false);
                if (packetReceived.Function != MessageType.OK)
                {
                    throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }

                blockNumber++;
            }

            packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.FirmwareTransmissionEnd, watchAddress);
            packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Fills the start message from the file contents: FileSize, a fixed BlockSize of 512,
        /// FirmwareVersion from the last four bytes, and the block count rounded up.
        /// </summary>
        private void ReadFirmwareBinaryFile(string filePath, ref PrintPointFirmwareTransmissionStartMessage msg)
        {
            byte[] versionPart;
            byte[] firmwareData = this.OpenFirmwareBinaryFile(filePath);

            msg.FileSize = firmwareData.Length;
            msg.BlockSize = 512;

            // The last four bytes are stored in reverse order before Util.BCDtoInt32 reads them,
            // so the file's final byte lands at index 0. A file shorter than four bytes throws
            // IndexOutOfRangeException.
            versionPart = new byte[4];
            versionPart[3] = firmwareData[firmwareData.Length - 4];
            versionPart[2] = firmwareData[firmwareData.Length - 3];
            versionPart[1] = firmwareData[firmwareData.Length - 2];
            versionPart[0] = firmwareData[firmwareData.Length - 1];

            msg.FirmwareVersion = Util.BCDtoInt32(versionPart);

            // Integer division rounded up: 1300 / 512 = 2 with remainder 276, so 3 blocks.
            msg.BlocksQuantity = firmwareData.Length / msg.BlockSize;
            if (firmwareData.Length % msg.BlockSize > 0)
            {
                msg.BlocksQuantity++;
            }
        }

        /// <summary>
        /// Reads the whole file into memory. FileMode.Open throws FileNotFoundException if the file
        /// does not exist.
        /// </summary>
        private byte[] OpenFirmwareBinaryFile(string filePath)
        {
            BinaryReader br = new BinaryReader(File.Open(filePath, FileMode.Open));

            // The length goes through ToString and int.Parse, so a file larger than int.MaxValue
            // bytes throws OverflowException.
            byte[] responseArray = br.ReadBytes(int.Parse(br.BaseStream.Length.ToString()));

            // Closing the reader also closes the FileStream opened by File.Open.
            br.Close();
            br = null;
            return responseArray;
        }

        /// <summary>
        /// Sets the alarm ring to be fire in equipment.
        /// </summary>
        /// <param name="AlarmRing">Collection of alarm.</param>
        public override void AlarmRing(AlarmRingsCollection AlarmRing)
        {
            // Sends one packet per AlarmRings entry. The first non-OK reply throws with the
            // earlier rings already sent, and an empty collection sends nothing.
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);
            AbstractPacket packetToSend;
            AbstractPacket packetReceived;

            foreach (AlarmRings rings in AlarmRing)
            {
                packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.AlarmRings, watchAddress);
                ((GenericAlarmRings)packetToSend.Data).Alarms = rings;
                packetReceived = SendReceiveData(packetToSend, responseList, false);
                if (packetReceived.Function != MessageType.OK)
                {
                    throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }
            }
        }

        /// <summary>
        /// Sets the memory format.
        /// </summary>
        /// <param name="MemoryFormat">Memory format used in memory.</param>
        public override void setMemoryFormat(MemoryFormat MemoryFormat)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // Data is cast to AbstractMemoryFormat, the same type GetMemoryFormat reads back; only
            // its MemoryFormat is changed before sending.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.MemoryFormat, watchAddress);
            ((AbstractMemoryFormat)packetToSend.Data).MemoryFormat = MemoryFormat;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Sets the Alternative code to checking card applications (food, leisure, etc.).
        /// </summary>
        /// <param name="AlternativeCode">Alternative code.</param>
        /// <param name="Code">Code.</param>
        public override void setAlternativeCode(int AlternativeCode, long Code)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            // Both values go in one GenericAlternativeCode message.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.AlternativeCode, watchAddress);
            ((GenericAlternativeCode)packetToSend.Data).AlternativeCode = AlternativeCode;
            ((GenericAlternativeCode)packetToSend.Data).Code = Code;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Removes an Alternative code of checking card applications (food, leisure, etc.).
        /// </summary>
        /// <param name="AlternativeCode">Alternative code.</param>
        public override void removeAlternativeCode(int AlternativeCode)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);
            // Only the alternative code is sent; this is the single-value counterpart of
            // setAlternativeCode.
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.RemoveAlternativeCode, watchAddress);
            ((GenericRemoveAlternativeCode)packetToSend.Data).AlternativeCode = AlternativeCode;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Sets the journey working value.
        /// </summary>
        /// <param name="journeyWorking">The <see cref="T:journeyWorking"></see> to be set</param>
        public override void setJourneyWorking(JourneyWorking journeyWorking)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.JourneyWorking, watchAddress);
            // The factory's Data is replaced by the object that
            // AbstractJourneyWorking.CreatJourneyWorking builds from journeyWorking.
            AbstractJourneyWorking abstractJourneyWorking = AbstractJourneyWorking.CreatJourneyWorking(journeyWorking);
            packetToSend.Data = abstractJourneyWorking;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Deletes all stored data, leaving the equipment "from scratch".
        /// </summary>
        public override void ClearData()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Inquiry the secret unblock code defined in WatchComm.
        /// </summary>
        public override string GetUnlockCode(string lockCode)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Reads the REP memory. It must have executed the first command (AakRegistrationOfBeatPoint) earlier.
        /// </summary>
        public override CardCollection getCard()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }


        /// <summary>
        /// Returns status of modem.
        /// </summary>
        public override ModemSoftwareIdentificationMessage GetModemStatus()
        {
            // Only SoftwareIdentificationResponse ends the wait, so a refusal ends in
            // TimeoutException.
            ArrayList responseList = new ArrayList(1);
            responseList.Add(MessageType.SoftwareIdentificationResponse);
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquirySoftwareIdentification, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            return (ModemSoftwareIdentificationMessage)packetReceived.Data;
        }


        /// <summary>
        /// Command used to terminate connection.
        /// </summary>
        public override void TerminateModemConnection()
        {
            // Only OK is awaited, so the test below can only see OK. Any other reply lets the
            // attempts time out into TimeoutException.
            ArrayList responseList = new ArrayList(1);
            responseList.Add(MessageType.OK);
            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.TerminateConnection, watchAddress);
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }
        #endregion

        /// <summary>
        /// Communication hub. It's responsable for sending and waiting for equipament response about the sending message. Any communication
        /// it's done for this method.
        /// </summary>
        /// <param name="sendPacket">Message to be sent to REP/Watch. IF NULL IS GIVEN, THE EQUIPAMENT CONTINUES PREVIOUS ACTION.</param>
        /// <param name="recvType">Type of Messages that should be returned when found in the communication.</param>
        /// <param name="receiptRequired">Represents that this is a command in which receipt confirmation is required.</param>
        /// <param name="maxSizePacket">Max size packet</param>
        /// <returns>Packet received form REP/Watch.</returns>
        /// <exception cref="DeviceConnectionException">Connection error in Server Mode.</exception>
        protected new AbstractPacket SendReceiveData(AbstractPacket sendPacket, ArrayList recvType, bool receiptRequired, long maxSizePacket, byte checkMessageNumber)
        {
            // Sends sendPacket, if there is one, and reads until a complete reply of one of the
            // recvType functions arrives. The reply must carry the sent timestamp, or any
            // timestamp when nothing was sent or the request was CollectWithoutRemoving or Empty.
            // Each of up to three attempts resends and waits comm.GetTimeOut() milliseconds; busy
            // and processing replies to PrintPointPacket requests extend that wait, within the 60
            // s and 20 s timers. It returns the packet and records its timestamp in
            // lastTimeStampRecive, or throws TimeoutException.
            int retryNumber = 0;
            AbstractPacket packetReceived = null;
            // Timestamp that the accepted reply must carry. It starts at 0 and follows every send,
            // including busy resends and Finished packets.
            byte LastTimestamp = 0;

            // Exit flags and timers left from an earlier exchange are dropped, so this exchange
            // starts with full busy and processing windows.
            this._exitFinishedProcessingMessage = false;
            this._exitEquipmentUnavailableMessage = false;

            if (_exitFinishedProcessingTimer != null)
            {
                _exitFinishedProcessingTimer.Stop();
                _exitFinishedProcessingTimer.Dispose();
                _exitFinishedProcessingTimer = null;
            }

            if (_exitEquipmentUnavailableTimer != null)
            {
                _exitEquipmentUnavailableTimer.Stop();
                _exitEquipmentUnavailableTimer.Dispose();
                _exitEquipmentUnavailableTimer = null;
            }

            // Checked after the timers are cleared; no send is attempted without a communication
            // object.
            if (comm == null)
            {
                throw new InvalidOperationException("Communication interface has a invalid state for this operation.");
            }

            // Each attempt resends the request. A client-mode reconnect or an expired deadline
            // moves on to the next attempt.
            while (retryNumber < 3)
            {
                packetReceived = null;
                // Buffers are fresh for each attempt, so partial bytes from an abandoned attempt
                // are dropped.
                byte[] recive = null;
                byte[] total = null;
                byte[] aux = null;
                int bytesRead = 0;

                if (sendPacket != null)
                {
                    // Every caller in this class passes 8192; a value of 0 would skip this call.
                    if (maxSizePacket != 0)
                    {
                        comm.SetSendBufferSize(maxSizePacket);
                    }
                    comm.Send(sendPacket.GetPacket());
                    // LastSentMessage and LastTimestamp track this send. Later busy resends and
                    // Finished packets update only the timestamp.
                    LastSentMessage = sendPacket.Function;
                    // Ultimo reply enviado
                    LastTimestamp = sendPacket.TimeStamp;
                    // timestamp do packet enviado
                }

                // Deadline for this attempt. Busy and processing replies push it forward by
                // another full timeout.
                DateTime endTime = DateTime.Now.AddMilliseconds(comm.GetTimeOut());
                while (DateTime.Now < endTime)
                {
                    bytesRead = 0;
                    // The buffer is 1024 bytes only when the request is exactly a
                    // PrintPointPacket; the typeof test excludes subclasses. In every other case,
                    // including listening with no request, it is 255 bytes.
                    if (sendPacket == null || !typeof(PrintPointPacket).Equals(sendPacket.GetType()))
                    {
                        recive = new byte[255];
                    }
                    else
                    {
                        recive = new byte[1024];
                    }
                    try
                    {
                        // A read of zero bytes is handled like a failed read, as a broken
                        // connection.
                        bytesRead = comm.Receive(recive);
                        // Se responder 0 é porque a conexão tem um problema. No modo cliente, sempre abrir apos qualquer gravação.
                        // PROCEDIMENTO COM O MODO CLIENTE QUE DEVE SER REPETIDO SEMPRE QUANDO ESSE ERRO ACONTECER
                        // Informa o indice 0 (mais generico), custando mais fechando e abrindo a conexão, mas se não fizer isso,
                        // não tem como controlar quem causou o erro, já que o equipamento não está enviando a resposta pra informar qual erro ocorreu

                        if (bytesRead == 0)
                        {
                            // Client mode closes the connection if it is still open, reopens it,
                            // and breaks out so the next attempt resends. This uses up one of the
                            // three attempts.
                            if (comm.OperationType == OperationType.Client)
                            {
                                if (comm.Connected)
                                {
                                    comm.Close();
                                }
                                comm.Open();
                                break;
                            }
                            else
                            {
                                // Server mode closes the connection, ignoring any error from
                                // Close, and gives up.
                                try
                                {
                                    comm.Close(true);
                                }
                                catch
                                {
                                }

                                // This throw is itself inside the try, so the catch below handles
                                // it, closes again and throws a new DeviceConnectionException;
                                // callers see that type either way.
                                throw new DeviceConnectionException("Connection error in Server Mode.");
                            }
                        }
                    }
                    catch
                    {
                        // PROCEDIMENTO COM O MODO CLIENTE QUE DEVE SER REPETIDO SEMPRE QUANDO ESSE ERRO ACONTECER
                        // Informa o indice 0 (mais generico), custando mais fechando e abrindo a conexão, mas se não fizer isso,
                        // não tem como controlar quem causou o erro, já que o equipamento não está enviando a resposta pra informar qual erro ocorreu
                        if (comm.OperationType == OperationType.Client)
                        {
                            if (comm.Connected)
                            {
                                comm.Close();
                            }
                            comm.Open();
                            break;
                        }
                        else
                        {
                            try
                            {
                                comm.Close(true);
                            }
                            catch
                            {
                            }

                            throw new DeviceConnectionException("Connection error in Server Mode.");
                        }
                    }

                    // Desformatiza bytes enviados pelo equipamento
                    if (sendPacket == null || !typeof(PrintPointPacket).Equals(sendPacket.GetType()))
                    {
                        // Replies to anything but an exact PrintPointPacket go through
                        // Util.FormatPacket, which may change bytesRead, before they are buffered.
                        recive = Util.FormatPacket(recive, ref bytesRead);
                    }

                    // Concatena com o total enviado
                    if (total == null)
                    {
                        // First chunk: the first bytesRead bytes of the receive buffer are copied
                        // into total.
                        total = new byte[bytesRead];
                        int auxCounter1 = 0;
                        foreach (byte by in recive)
                        {
                            total[auxCounter1++] = by;
                            if (auxCounter1 == bytesRead)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Later chunks are appended to the bytes still left in total: only the
                        // bytesRead bytes read, never the unused tail of the receive buffer.
                        byte[] fullArray = new byte[total.Length + bytesRead];
                        int auxCounter1 = 0, auxTotalCounter = 0, auxReciveCounter = 0;
                        for (; auxCounter1 < fullArray.Length; auxCounter1++)
                        {
                            if (auxCounter1 < total.Length)
                            {
                                fullArray[auxCounter1] = total[auxTotalCounter++];
                            }
                            else
                            {
                                fullArray[auxCounter1] = recive[auxReciveCounter++];
                            }
                        }
                        total = fullArray;
                    }

                    // Descobre se tem alguma mensagem completa, mas sem descartar a parte da próxima se tiver
                    ArrayList listReceived;
                    // Divide caso exista determinadas mensagens sendo transmitidas de uma vez só que possuam o comprimento errado
                    if ((Type == WatchProtocolType.BioPoint) || (Type == WatchProtocolType.MicroPoint))
                    {
                        // Writes the buffered length to the console on every pass.
                        Console.WriteLine(total.Length);
                        listReceived = new ArrayList();
                        aux = new byte[0];
                        // BioPoint and MicroPoint take at most one packet per pass from
                        // GetSpecificFirstPacket. It receives checkMessageNumber and, through ref,
                        // leaves the unused bytes in total.
                        if (Type == WatchProtocolType.BioPoint)
                        {
                            aux = new BioPointPacket().GetSpecificFirstPacket(ref total, checkMessageNumber);
                        }
                        else if (Type == WatchProtocolType.MicroPoint)
                        {
                            aux = new MicroPointPacket().GetSpecificFirstPacket(ref total, checkMessageNumber);
                        }
                        // A null result means no complete packet yet; the list stays empty and the
                        // loop waits and reads more.
                        if (aux != null)
                        {
                            listReceived.Add(aux);
                        }
                    }
                    else
                    {
                        // Divide caso exista determinadas mensagens sendo transmitidas de uma vez só que possuam o comprimento errado
                        listReceived = AbstractPacket.GetPackets(ref total);
                    }


                    // Só entra se tiver alguma mensagem completa. Caso contrário, o loop principal faz a espera e lê os demais bytes.
                    if (listReceived.Count > 0)
                    {
                        // Procura se existe algum tipo de resposta que é esperado receber
                        foreach (MessageType recv in recvType)
                        {
                            // Expected types are tried in recvType order. A reply that matches but
                            // fails the timestamp test does not stop the search, so unless a reply
                            // is accepted, aux ends as the result for the last type tried.
                            aux = FindSpecificMessage(listReceived, recv);
                            if (aux != null)
                            {
                                // Cria pacote de resposta baseado no que chegou
                                packetReceived = ConcreteFactory.GetInstance().CreatePacket(this.type, aux);

                                // Se é o mesmo pacote enviado, então pode parar o loop,
                                // pois a mensagem já chegou. Senão, fica aguardando mais a mensagem correspondente.
                                if (LastTimestamp.Equals(packetReceived.TimeStamp) || sendPacket == null || sendPacket.Function == MessageType.CollectWithoutRemoving || sendPacket.Function == MessageType.Empty)
                                {
                                    // An Empty reply is normalized to Function Empty with a
                                    // NoDataMessage, which the collect methods test for.
                                    if (recv == MessageType.Empty)
                                    {
                                        packetReceived.Function = MessageType.Empty;
                                        packetReceived.Data = new NoDataMessage();
                                    }
                                    // Acknowledges the accepted reply with a Received packet
                                    // stamped with its timestamp; only CollectAll asks for this.
                                    if (receiptRequired)
                                    {
                                        SendReceiptPacket(packetReceived);
                                    }
                                    // The accepted packet leaves the loop with aux set, which
                                    // sends control to the return branch below.
                                    break;
                                }
                            }
                        }

                        // Verifica se é uma mensagem de equipamento ocupado
                        // Caso for, verifica se é o mesmo timestamp
                        //          Caso for, aguarda 150 ms sem poder ler a porta serial
                        //                    Reenvia a mensagem e tenta ler novamente.
                        // Caso não seja o mesmo timestamp, volta pro while principal e tenta ler novamente pelo resto do timeout
                        if (aux == null && sendPacket != null && typeof(PrintPointPacket).Equals(sendPacket.GetType()))
                        {
                            // Reached only for PrintPointPacket requests when a complete packet
                            // arrived but no expected reply was accepted; the first check is for
                            // an EquipmentUnavailable reply.
                            aux = FindSpecificMessage(listReceived, MessageType.EquipmentUnavailable);
                            if (aux != null && !_exitEquipmentUnavailableMessage)
                            {
                                // Waits 150 ms, starts the 60 s busy timer if it is not already
                                // running, and stops the processing timer, so a later Processing
                                // reply gets a fresh 20 s.
                                Thread.Sleep(150);

                                if (_exitEquipmentUnavailableTimer == null)
                                {
                                    _exitEquipmentUnavailableTimer = new System.Timers.Timer();
                                    // The 60000 ms interval elapses on a thread-pool thread and
                                    // runs _exitEquipmentUnavailableTimer_Elapsed.
                                    _exitEquipmentUnavailableTimer.Interval = 60000;
                                    _exitEquipmentUnavailableTimer.Elapsed += new System.Timers.ElapsedEventHandler(_exitEquipmentUnavailableTimer_Elapsed);
                                    Console.WriteLine("Iniciou Timer Ocupado: " + DateTime.Now.ToLongTimeString() + ":" + DateTime.Now.Millisecond);
                                    _exitEquipmentUnavailableTimer.Start();
                                }

                                if (_exitFinishedProcessingTimer != null)
                                {
                                    _exitFinishedProcessingTimer.Stop();
                                    _exitFinishedProcessingTimer.Dispose();
                                    _exitFinishedProcessingTimer = null;
                                }

                                // The resend carries a new timestamp and LastTimestamp follows it,
                                // so a late reply to the earlier send no longer counts.
                                sendPacket.TimeStamp = AbstractProtocol.GetTimeStamp();
                                LastTimestamp = sendPacket.TimeStamp;
                                comm.Send(sendPacket.GetPacket());

                                endTime = DateTime.Now.AddMilliseconds(comm.GetTimeOut());
                                // Buffered bytes are dropped, and the deadline restarts a full
                                // timeout from the resend.
                                total = null;
                                if (!typeof(PrintPointPacket).Equals(sendPacket.GetType()))
                                {
                                    recive = new byte[255];
                                }
                                else
                                {
                                    recive = new byte[1024];
                                }
                                aux = null;
                                packetReceived = null;
                            }
                            else
                            {
                                // Once the busy timer has fired, the next pass that holds a
                                // complete packet but no accepted reply throws, whether or not
                                // that packet is a busy reply.
                                if (_exitEquipmentUnavailableMessage)
                                {
                                    throw new System.TimeoutException();
                                }

                                aux = FindSpecificMessage(listReceived, MessageType.Processing);
                                // Verifica se é uma mensagem de equipamento esta processando o comando
                                // Caso for, verifica se é o mesmo timestamp
                                //          Caso for, aguarda 150 ms sem poder ler a porta serial
                                //                    Envia a mensagem do tipo "Finished"
                                //                    Reenvia a mensagem e tenta ler novamente.
                                // Caso não seja o mesmo timestamp, volta pro while principal e tenta ler novamente pelo resto do timeout
                                if (aux != null && !_exitFinishedProcessingMessage)
                                {
                                    // Waits 500 ms, starts the 20 s processing timer once, and
                                    // stops the busy timer, so a later busy reply gets a fresh 60
                                    // s.
                                    Thread.Sleep(500);

                                    if (_exitFinishedProcessingTimer == null)
                                    {
                                        _exitFinishedProcessingTimer = new System.Timers.Timer();
                                        // The 20000 ms interval is handled by
                                        // _exitFinishedProcessingTimer_Elapsed.
                                        _exitFinishedProcessingTimer.Interval = 20000;
                                        _exitFinishedProcessingTimer.Elapsed += new System.Timers.ElapsedEventHandler(_exitFinishedProcessingTimer_Elapsed);
                                        Console.WriteLine("Iniciou Timer processando: " + DateTime.Now.ToLongTimeString() + ":" + DateTime.Now.Millisecond);
                                        _exitFinishedProcessingTimer.Start();
                                    }

                                    if (_exitEquipmentUnavailableTimer != null)
                                    {
                                        _exitEquipmentUnavailableTimer.Stop();
                                        _exitEquipmentUnavailableTimer.Dispose();
                                        _exitEquipmentUnavailableTimer = null;
                                    }

                                    // Answers Processing with a Finished packet under a new
                                    // timestamp. LastTimestamp now belongs to Finished, so the
                                    // next accepted reply must carry that timestamp, not the
                                    // original request's.
                                    AbstractPacket packetFinished = ConcreteFactory.GetInstance().CreatePacket(this.type, MessageType.Finished, watchAddress);
                                    packetFinished.TimeStamp = AbstractProtocol.GetTimeStamp();
                                    LastTimestamp = packetFinished.TimeStamp;
                                    comm.Send(packetFinished.GetPacket());

                                    endTime = DateTime.Now.AddMilliseconds(comm.GetTimeOut());
                                    total = null;
                                    if (!typeof(PrintPointPacket).Equals(sendPacket.GetType()))
                                    {
                                        recive = new byte[255];
                                    }
                                    else
                                    {
                                        recive = new byte[1024];
                                    }
                                    aux = null;
                                    packetReceived = null;
                                }
                                else if (_exitFinishedProcessingMessage)
                                {
                                    // Once the processing timer has fired, the next pass with a
                                    // complete packet but no accepted and no busy reply throws.
                                    throw new System.TimeoutException();
                                }
                            }

                        }
                        else if (packetReceived != null)
                        {
                            // Return path: the accepted reply's timestamp is stored in the static
                            // lastTimeStampRecive, which RemoveCurrentPunch reuses.
                            if (LastTimestamp.Equals(packetReceived.TimeStamp) || sendPacket == null || sendPacket.Function == MessageType.CollectWithoutRemoving || sendPacket.Function == MessageType.Empty)
                            {
                                AbstractProtocol.lastTimeStampRecive = packetReceived.TimeStamp;
                                return packetReceived;
                            }
                            else
                            {
                                // Waits 250 ms before reading again when nothing usable has come
                                // in.
                                Thread.Sleep(250);
                            }
                        }
                        else
                        {
                            Thread.Sleep(250);
                        }
                    }
                    else
                    {
                        Thread.Sleep(250);
                    }
                }

                // caso precise realizar um retry, interrompe todas as ações para enviar novamente.
                retryNumber++;
            }

            // Caso tenha enviado e tentado varias vezes, verifica se o último pacote encontrado é valido ou não.
            // A reply whose timestamp names another request is no answer to this one.
            if (packetReceived == null || !LastTimestamp.Equals(packetReceived.TimeStamp))
            {
                // After the third attempt, the last packet seen is returned only if it carries the
                // latest sent timestamp. When no request was sent, that timestamp is still 0.
                throw new System.TimeoutException();
            }
            else
            {
                AbstractProtocol.lastTimeStampRecive = packetReceived.TimeStamp;
                return packetReceived;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. It only stops the processing timer and raises the exit
        /// flag, which SendReceiveData checks when the next reply is handled. A timer that
        /// SendReceiveData has already dropped does nothing.
        /// </summary>
        private void _exitFinishedProcessingTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (sender != _exitFinishedProcessingTimer)
                return;
            Console.WriteLine("Entrou Timer processando: " + DateTime.Now.ToLongTimeString() + ":" + DateTime.Now.Millisecond);
            _exitFinishedProcessingTimer.Stop();
            _exitFinishedProcessingTimer.Dispose();
            _exitFinishedProcessingTimer = null;
            // The flag stays raised until the next SendReceiveData call clears it on entry.
            _exitFinishedProcessingMessage = true;
        }

        /// <summary>
        /// Busy-timer counterpart of the handler above. It ignores events from a timer that
        /// SendReceiveData has already replaced or dropped, then disposes this timer and raises the
        /// busy exit flag.
        /// </summary>
        private void _exitEquipmentUnavailableTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (sender != _exitEquipmentUnavailableTimer)
                return;
            Console.WriteLine("Entrou Timer ocupado: " + DateTime.Now.ToLongTimeString() + ":" + DateTime.Now.Millisecond);
            _exitEquipmentUnavailableTimer.Stop();
            _exitEquipmentUnavailableTimer.Dispose();
            _exitEquipmentUnavailableTimer = null;
            _exitEquipmentUnavailableMessage = true;
        }

        /// <summary>
        /// Passes checkMessageNumber 0.
        /// </summary>
        protected new AbstractPacket SendReceiveData(AbstractPacket sendPacket, ArrayList recvType, bool receiptRequired, long maxSizePacket)
        {
            return SendReceiveData(sendPacket, recvType, receiptRequired, maxSizePacket, 0);
        }

        /// <summary>
        /// Passes maxSizePacket 8192 and checkMessageNumber 0; most commands in this class call
        /// this overload.
        /// </summary>
        protected new AbstractPacket SendReceiveData(AbstractPacket sendPacket, ArrayList recvType, bool receiptRequired)
        {
            return SendReceiveData(sendPacket, recvType, receiptRequired, 8192);
        }

        /// <summary>
        /// Builds a Received packet for the protocol type, gives it the timestamp of the packet
        /// being acknowledged, and sends it without waiting for an answer. PrintPoint and MiniPrint
        /// share one packet class, and any type not listed throws NotImplementedException.
        /// </summary>
        protected void SendReceiptPacket(AbstractPacket packetReceived)
        {
            AbstractPacket packet = null;
            switch (type)
            {
                case WatchProtocolType.BioPoint:
                    // watchAddress is narrowed to a byte and then widened to int for the BioPoint
                    // factory.
                    packet = BioPointPacket.PacketFactory(MessageType.Received, (int)((byte)watchAddress));
                    break;
                case WatchProtocolType.MicroPoint:
                    packet = MicroPointPacket.PacketFactory(MessageType.Received, (byte)watchAddress);
                    break;
                case WatchProtocolType.MiniPoint:
                    packet = MiniPointPacket.PacketFactory(MessageType.Received, (byte)watchAddress);
                    break;

                case WatchProtocolType.PrintPoint:
                case WatchProtocolType.MiniPrint:
                    packet = PrintPointPacket.PacketFactory(MessageType.Received, (byte)watchAddress);
                    break;
                case WatchProtocolType.Modem:
                    packet = ModemPacket.PacketFactory(MessageType.Received, (byte)watchAddress);
                    break;
                default:
                    throw new NotImplementedException("Protocol type not implemented.");
            }

            packet.TimeStamp = packetReceived.TimeStamp;
            comm.Send(packet.GetPacket());
            // After this, LastSentMessage holds Received rather than the original request.
            LastSentMessage = MessageType.Received;
        }

        internal override byte[] FindSpecificMessage(ArrayList list, MessageType type)
        {
            throw new InvalidOperationException();
        }
    }
}
