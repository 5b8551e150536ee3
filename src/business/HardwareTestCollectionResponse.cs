/*
 * Decodes a hardware-test reply from the watch into a log sequence, a log count, an optional test
 * type and one result per tested device. The internal constructor walks the byte array once with a
 * single cursor. It reads a fixed header, then a series of variable-length device records, each
 * naming its device and its data length. Results for devices that are not present keep their
 * default value. The object is read-only afterwards: GetData and GetSize throw, so it can only be
 * inspected through its properties or ToString.
 */
using System;
using org.pelravio.brividex.watchComm.impl;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("3F248905-DC47-4c45-9335-7FB2D02FE288") ]
	public class HardwareTestCollectionResponse : org.pelravio.brividex.watchComm.api.AbstractMessage
	{
        //  The  curent hardware log sequence.
        private short _logSequence;
        /// <summary>
        /// Taken from byte 0 of the reply after Util.BCDtoInt32, narrowed to short.
        /// </summary>
        public short LogSequence { get { return _logSequence; } }

        //  The count of hardware logs in the date range.  
        private short _logsCount;
        /// <summary>
        /// Taken from byte 1 of the reply after Util.BCDtoInt32, narrowed to short.
        /// </summary>
        public short LogsCount { get { return _logsCount; } }
        
        // From here repetitive logs
        private EPrintPointHardwareTestType _hardwareTestType;
        /// <summary>
        /// Set only when the reply has a third byte; with a two-byte reply it keeps the enum's zero
        /// value.
        /// </summary>
        public EPrintPointHardwareTestType HardwareTestType { get { return _hardwareTestType; } }
        
        /// <summary>
        /// This and every result field below is written only when a record with the matching device
        /// code appears. Devices missing from the reply keep the zero value of
        /// EPrintPointHardwareTestResultType, and a device code that repeats overwrites the earlier
        /// result with the later one.
        /// </summary>
        private EPrintPointHardwareTestResultType _displayTestResult;
        public EPrintPointHardwareTestResultType DisplayTestResult { get { return _displayTestResult; } }
        
        private EPrintPointHardwareTestResultType _keyBoardTestResult;
        public EPrintPointHardwareTestResultType KeyBoardTestResult { get { return _keyBoardTestResult; } }
        
        private EPrintPointHardwareTestResultType _usb1TestResult;
        public EPrintPointHardwareTestResultType USB1TestResult { get { return _usb1TestResult; } }
        
        private EPrintPointHardwareTestResultType _usb2TestResult;
        public EPrintPointHardwareTestResultType USB2TestResult { get { return _usb2TestResult; } }
        
        private EPrintPointHardwareTestResultType _communicationTestResult;
        public EPrintPointHardwareTestResultType CommunicationTestResult { get { return _communicationTestResult; } }
        
        private EPrintPointHardwareTestResultType _cabinetSensorTestResult;
        public EPrintPointHardwareTestResultType CabinetSensorTestResult { get { return _cabinetSensorTestResult; } }
        
        private EPrintPointHardwareTestResultType _energySensorTestResult;
        public EPrintPointHardwareTestResultType EnergySensorTestResult { get { return _energySensorTestResult; } }
        
        private EPrintPointHardwareTestResultType _littlePaperSensorTestResult;
        public EPrintPointHardwareTestResultType LittlePaperSensorTestResult { get { return _littlePaperSensorTestResult; } }
        
        private EPrintPointHardwareTestResultType _noPaperSensorTestResult;
        public EPrintPointHardwareTestResultType NoPaperSensorTestResult { get { return _noPaperSensorTestResult; } }
        
        private EPrintPointHardwareTestResultType _cardReaderTestResult;
        public EPrintPointHardwareTestResultType CardReaderTestResult { get { return _cardReaderTestResult; } }
        
        private EPrintPointHardwareTestResultType _magneticReaderTestResult;
        public EPrintPointHardwareTestResultType MagneticReaderTestResult { get { return _magneticReaderTestResult; } }
        
        private EPrintPointHardwareTestResultType _biometricReaderTestResult;
        public EPrintPointHardwareTestResultType BiometricReaderTestResult { get { return _biometricReaderTestResult; } }
        
        private EPrintPointHardwareTestResultType _mrp1MemoryTestResult;
        public EPrintPointHardwareTestResultType MRP1MemoryTestResult { get { return _mrp1MemoryTestResult; } }
        
        private EPrintPointHardwareTestResultType _mrp2MemoryTestResult;
        public EPrintPointHardwareTestResultType MRP2MemoryTestResult { get { return _mrp2MemoryTestResult; } }
        
        private EPrintPointHardwareTestResultType _framMemoryTestResult;
        public EPrintPointHardwareTestResultType FRAMMemoryTestResult { get { return _framMemoryTestResult; } }
        
        private EPrintPointHardwareTestResultType _flash1MemoryTestResult;
        public EPrintPointHardwareTestResultType Flash1MemoryTestResult { get { return _flash1MemoryTestResult; } }
        
        private EPrintPointHardwareTestResultType _flash2MemoryTestResult;
        public EPrintPointHardwareTestResultType Flash2MemoryTestResult { get { return _flash2MemoryTestResult; } }
        
        private EPrintPointHardwareTestResultType _sdCardMemoryTestResult;
        public EPrintPointHardwareTestResultType SDCardMemoryTestResult { get { return _sdCardMemoryTestResult; } }
        
        /// <summary>
        /// Expected layout: byte 0 is the log sequence, byte 1 the count, and byte 2 the test type
        /// if present. After that come records of the form device code, length, then length bytes
        /// of data whose first byte holds the result.
        /// </summary>
        internal HardwareTestCollectionResponse(byte [] data)
        {
            // Number of data bytes in the current record; the cursor is moved past them so the
            // next pass starts on the following record's device code.
            Int32 BCDDataLength;
            EPrintPointHardwareTestDeviceType deviceCode;

            // Anything shorter than the two header bytes is rejected before reading, so the two
            // unconditional reads below cannot run off the array.
            if ((data == null) || (data.Length < 2))
                throw new InvalidOperationException("Invalid or null message");

            // One single-byte buffer is reused for every conversion, because the Util helpers take
            // an array rather than a single byte.
            byte[] param = { 0x00 };
            int pointer = 0;
            param[0] = data[pointer++];
            _logSequence = (short)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);

            param[0] = data[pointer++];
            _logsCount = (short)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);

            // The test type byte is optional; with exactly two bytes the loop below also never
            // runs.
            if (pointer < data.Length) {
                param[0] = data[pointer++];
                _hardwareTestType = (EPrintPointHardwareTestType)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);                
            }

            // A record needs at least its device code and length bytes, so the loop stops when
            // fewer than two bytes remain. A single trailing byte is therefore never read.
            while (pointer + 1 < data.Length) {
                param[0] = data[pointer++];
                deviceCode = (EPrintPointHardwareTestDeviceType)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);

                param[0] = data[pointer++];
                // The length goes through BCDtoInt64, then a string, then int.Parse. A converted
                // value outside the int range would make int.Parse throw OverflowException.
                BCDDataLength = int.Parse(org.pelravio.brividex.watchComm.impl.Util.BCDtoInt64(param).ToString()) ;

                // Ends the walk when the length converts to a negative number, or when the record
                // has no byte left after its length. The results read so far are kept.
                if ((BCDDataLength < 0) || (pointer >= data.Length))
                    break;
                
                // Each known device reads one result byte at the cursor. Unknown codes fall to
                // default and store nothing, yet their data is still skipped by the length step
                // below.
                switch (deviceCode) {
                    case EPrintPointHardwareTestDeviceType.Display:
                        param[0] = data[pointer++];
                        _displayTestResult = (EPrintPointHardwareTestResultType)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);
                        // Undoing the increment leaves the cursor on the first data byte. Adding
                        // BCDDataLength then lands exactly on the next record's device code,
                        // however long the data part is.
                        pointer--;   /* the whole result is stepped over below */
                        break;
                    case EPrintPointHardwareTestDeviceType.Keyboard:
                        param[0] = data[pointer++];
                        _keyBoardTestResult = (EPrintPointHardwareTestResultType)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);
                        pointer--;   /* the whole result is stepped over below */
                        break;
                    case EPrintPointHardwareTestDeviceType.USB1:
                        param[0] = data[pointer++];
                        _usb1TestResult = (EPrintPointHardwareTestResultType)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);
                        pointer--;   /* the whole result is stepped over below */
                        break;
                    case EPrintPointHardwareTestDeviceType.USB2:
                        param[0] = data[pointer++];
                        _usb2TestResult = (EPrintPointHardwareTestResultType)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);
                        pointer--;   /* the whole result is stepped over below */
                        break;
                    case EPrintPointHardwareTestDeviceType.Communication:
                        param[0] = data[pointer++];
                        _communicationTestResult = (EPrintPointHardwareTestResultType)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);
                        pointer--;   /* the whole result is stepped over below */
                        break;
                    case EPrintPointHardwareTestDeviceType.CabinetSensor:
                        param[0] = data[pointer++];
                        _cabinetSensorTestResult = (EPrintPointHardwareTestResultType)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);
                        pointer--;   /* the whole result is stepped over below */
                        break;
                    case EPrintPointHardwareTestDeviceType.EnergySensor:
                        param[0] = data[pointer++];
                        _energySensorTestResult = (EPrintPointHardwareTestResultType)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);
                        pointer--;   /* the whole result is stepped over below */
                        break;
                    case EPrintPointHardwareTestDeviceType.LittlePaperSensor:
                        param[0] = data[pointer++];
                        _littlePaperSensorTestResult = (EPrintPointHardwareTestResultType)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);
                        pointer--;   /* the whole result is stepped over below */
                        break;
                    case EPrintPointHardwareTestDeviceType.NopaperSensor:
                        param[0] = data[pointer++];
                        _noPaperSensorTestResult = (EPrintPointHardwareTestResultType)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);
                        pointer--;   /* the whole result is stepped over below */
                        break;
                    case EPrintPointHardwareTestDeviceType.CardReader:
                        param[0] = data[pointer++];
                        _cardReaderTestResult = (EPrintPointHardwareTestResultType)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);
                        pointer--;   /* the whole result is stepped over below */
                        break;
                    case EPrintPointHardwareTestDeviceType.MagneticReader:
                        param[0] = data[pointer++];
                        _magneticReaderTestResult = (EPrintPointHardwareTestResultType)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);
                        pointer--;   /* the whole result is stepped over below */
                        break;
                    case EPrintPointHardwareTestDeviceType.BiometricReader:
                        param[0] = data[pointer++];
                        _biometricReaderTestResult = (EPrintPointHardwareTestResultType)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);
                        pointer--;   /* the whole result is stepped over below */
                        break;
                    case EPrintPointHardwareTestDeviceType.MRP1Memory:
                        param[0] = data[pointer++];
                        _mrp1MemoryTestResult = (EPrintPointHardwareTestResultType)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);
                        pointer--;   /* the whole result is stepped over below */
                        break;
                    case EPrintPointHardwareTestDeviceType.MRP2Memory:
                        param[0] = data[pointer++];
                        _mrp2MemoryTestResult = (EPrintPointHardwareTestResultType)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);
                        pointer--;   /* the whole result is stepped over below */
                        break;
                    case EPrintPointHardwareTestDeviceType.FRAMMemory:
                        param[0] = data[pointer++];
                        _framMemoryTestResult = (EPrintPointHardwareTestResultType)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);
                        pointer--;   /* the whole result is stepped over below */
                        break;
                    case EPrintPointHardwareTestDeviceType.Flash1Memory:
                        param[0] = data[pointer++];
                        _flash1MemoryTestResult = (EPrintPointHardwareTestResultType)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);
                        pointer--;   /* the whole result is stepped over below */
                        break;
                    case EPrintPointHardwareTestDeviceType.Flash2Memory:
                        param[0] = data[pointer++];
                        _flash2MemoryTestResult = (EPrintPointHardwareTestResultType)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);
                        pointer--;   /* the whole result is stepped over below */
                        break;
                    case EPrintPointHardwareTestDeviceType.SDCardMemory:
                        param[0] = data[pointer++];
                        _sdCardMemoryTestResult = (EPrintPointHardwareTestResultType)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(param);
                        pointer--;   /* the whole result is stepped over below */
                        break;
                    default:
                        break;
                }
                
               // Trace for an 8-byte reply. The header leaves the cursor at 3. The device is read
               // from byte 3 and the length from byte 4, moving the cursor to 5; the result is
               // read at 5 and the cursor returns to 5. If the length converts to 1, the cursor
               // moves to 6. Next pass: 6+1<8, so the device is read from 6 and the length from 7,
               // putting the cursor at 8, and the check above ends the loop. With a length of
               // zero, the byte just read as a result is read again as the next device code.
               pointer = pointer + BCDDataLength;
            }            
        }

        /// <summary>
        /// Método herdado da classe abstrata obrigatório
        /// mas não aplicável neste contexto.
        /// </summary>
        /// <returns></returns>
        public override byte[] GetData()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Método herdado da classe abstrata obrigatório
        /// mas não aplicável neste contexto.
        /// </summary>
        /// <returns></returns>
        public override int GetSize()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Lists every field, including those the reply never set. Those print as whatever the zero
        /// value of their enum formats to.
        /// </summary>
        public override string ToString()
        {
            string info = "Hardware Test Collection Response";

            info += "\nLog Sequence: " + _logSequence.ToString();
            info += "\nLogs Count: " + _logsCount.ToString();
            info += "\nHardware Test Type: " + _hardwareTestType.ToString();
            info += "\nDisplay Test Result: " + _displayTestResult.ToString();
            info += "\nKeyBoard Test Result: " + _keyBoardTestResult.ToString();
            info += "\nUSB1 Test Result: " + _usb1TestResult.ToString();
            info += "\nUSB2 Test Result: " + _usb2TestResult.ToString();
            info += "\nCommunication Test Result: " + _communicationTestResult.ToString();
            info += "\nCabinet Sensor Test Result: " + _cabinetSensorTestResult.ToString();
            info += "\nEnergy Sensor Test Result: " + _energySensorTestResult.ToString();
            info += "\nLittle Paper Sensor Test Result: " + _littlePaperSensorTestResult.ToString();
            info += "\nNo Paper Sensor Test Result: " + _noPaperSensorTestResult.ToString();
            info += "\nCard Reader Test Result: " + _cardReaderTestResult.ToString();
            info += "\nMagnetic Reader Test Result: " + _magneticReaderTestResult.ToString();
            info += "\nBiometric Reader Test Result: " + _biometricReaderTestResult.ToString();
            info += "\nMRP1 Memory Test Result: " + _mrp1MemoryTestResult.ToString();
            info += "\nMRP2 Memory Test Result: " + _mrp2MemoryTestResult.ToString();
            info += "\nFRAM Memory Test Result: " + _framMemoryTestResult.ToString();
            info += "\nFlash1 Memory Test Result: " + _flash1MemoryTestResult.ToString();
            info += "\nFlash2 Memory Test Result: " + _flash2MemoryTestResult.ToString();
            info += "\nSD Card Memory Test Result: " + _sdCardMemoryTestResult.ToString();

            return info;
        }
    }
}
