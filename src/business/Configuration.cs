/*
 * Holds one device setting as a type tag plus up to five untyped values, and checks that those
 * values fit the tag. A caller sets ConfigurationType and whichever of Field1–Field5 that type
 * needs, then calls ValidateFieldParameters. That method throws ArgumentException at the first
 * field whose runtime type or range does not match, and returns quietly otherwise. The class is
 * exposed to COM with a fixed Guid and an automatically generated dual interface, so COM clients
 * see the same properties and method.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.impl.printpoint;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// The fixed Guid gives the COM class a stable identity across builds, and AutoDual generates a
    /// class interface that supports both early-bound and late-bound calls.
    /// </summary>
    [Guid("3706A057-2C50-478a-AA31-66CA1A9EC8B1")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Configuration
    {
        /// <summary>
        /// This tag alone decides which of the five fields ValidateFieldParameters inspects and
        /// which runtime types it demands of them.
        /// </summary>
        private EConfigurationType _ConfigurationType;
        /// <summary>
        /// The fields are typed as Object so that one class can carry any setting's payload. The
        /// real type is checked only at run time by ValidateFieldParameters, not when a field is
        /// assigned.
        /// </summary>
        private Object _Field1;
        private Object _Field2;
        private Object _Field3;
        private Object _Field4;
        private Object _Field5;

        public EConfigurationType ConfigurationType
        {
            get { return _ConfigurationType; }
            set { this._ConfigurationType = value; }
        }

        public Object Field1
        {
            get { return _Field1; }
            set { this._Field1 = value; }
        }

        public Object Field2
        {
            get { return _Field2; }
            set { this._Field2 = value; }
        }

        public Object Field3
        {
            get { return _Field3; }
            set { this._Field3 = value; }
        }

        public Object Field4
        {
            get { return _Field4; }
            set { this._Field4 = value; }
        }

        public Object Field5
        {
            get { return _Field5; }
            set { this._Field5 = value; }
        }

        #region Metodos

        public Configuration() { }

        /// <summary>
        /// Validation only reads the fields and changes no state. It throws ArgumentException with
        /// a message naming the offending field, and it succeeds silently when the tag's
        /// requirements are met.
        /// </summary>
        public void ValidateFieldParameters()
        {

            // Any ConfigurationType with no case below falls through the switch untouched. It
            // passes with no checks at all, whatever the fields hold.
            switch (_ConfigurationType)
            {
                // A daylight-saving setting needs two DateTime values in Field1 and Field2. The
                // else-if means Field2 is only examined once Field1 has passed.
                case EConfigurationType.DST:
                    if (_Field1 == null || !typeof(DateTime).Equals(_Field1.GetType()))
                        throw new ArgumentException("Field1 requires the DateTime Type.");
                    else if (_Field2 == null || !typeof(DateTime).Equals(_Field2.GetType()))
                        throw new ArgumentException("Field2 requires the DateTime Type.");
                    break;

                // Every type in this group is an on/off switch and needs a boxed Boolean in
                // Field1. Fields 2 to 5 are ignored.
                case EConfigurationType.Enabled2Of5Intercalary:
                case EConfigurationType.Enabled2of5Brivevan:
                case EConfigurationType.Enabled3Of9:
                case EConfigurationType.EnabledMagneticBRIVEVAN:
                case EConfigurationType.SpecialFormatMagneticBRIVEVAN1:
                case EConfigurationType.EnabledABA:
                case EConfigurationType.SpecialFormatABA1:
                case EConfigurationType.EnabledWiegand26Bits:
                case EConfigurationType.EnabledWiegandParityRead:
                case EConfigurationType.EnabledSpecialWiegand32Bits:
                case EConfigurationType.EnabledWiegand35Bits:
                case EConfigurationType.EnabledEan13:
                case EConfigurationType.EnabledWiegand34Bits:
                case EConfigurationType.CardEnabled:
                case EConfigurationType.KeyBoardEnabled:
                case EConfigurationType.IdentificationEnabled:
                    // The check compares exact runtime types, so there is no widening or
                    // conversion. For example, Field1 = 1 (a boxed Int32) fails here even though
                    // it could stand for true.
                    if (_Field1 == null || !typeof(Boolean).Equals(_Field1.GetType()))
                        throw new ArgumentException("Field1 requires the Boolean Type.");
                    break;

                // Every format type in this group needs a String in Field1. The string's content
                // and length are not checked here.
                case EConfigurationType.Format2Of5Intercalary:
                case EConfigurationType.Format2of5Brivevan:
                case EConfigurationType.Format3Of9:
                case EConfigurationType.FormatMagneticBRIVEVAN:
                case EConfigurationType.FormatABA:
                case EConfigurationType.FormatWiegand26Bits:
                case EConfigurationType.FormatSmartCard:
                case EConfigurationType.FormatWiegand35Bits:
                case EConfigurationType.FormatWiegand37Bits:
                case EConfigurationType.FormatEan13:
                case EConfigurationType.FormatWiegand34Bits:
                    if (_Field1 == null || !typeof(String).Equals(_Field1.GetType()))
                        throw new ArgumentException("Field1 requires the String Type.");
                    break;

                // An unboxing cast serves as the type test here. A null Field1, or a boxed value
                // of an incompatible type, makes the cast throw, and the catch turns either
                // failure into an ArgumentException. The local variable exists only to force the
                // cast.
                case EConfigurationType.SmartCardUseType:
                    try { EPrintPointSmartCardUseType type = (EPrintPointSmartCardUseType)_Field1; }
                    catch { throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointSmartCardUseType Type."); }
                    break;

                case EConfigurationType.Wiegand37BitsUseType:
                    try { EPrintPointWiegand37BitsUseType type = (EPrintPointWiegand37BitsUseType)_Field1; }
                    catch { throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointWiegand37BitsUseType Type."); }
                    break;

                case EConfigurationType.ShowCredentialInDisplay:
                case EConfigurationType.SmartCardSector:
                case EConfigurationType.SmartCardBlock:
                case EConfigurationType.SmartCardOffSet:
                case EConfigurationType.SmartCardDigitsNumber:
                    // These types need a boxed Int16 exactly. For example, an Int32 such as 3 is
                    // rejected, while (short)3 is accepted.
                    if (_Field1 == null || !typeof(Int16).Equals(_Field1.GetType()))
                        throw new ArgumentException("Field1 requires the Int16 Type.");
                    break;

                case EConfigurationType.SmartCardEncryptedKey:
                    if (_Field1 == null || !typeof(String).Equals(_Field1.GetType()))
                        throw new ArgumentException("Field1 requires the String Type.");
                    break;

                // The personalization mode is checked first. Fields 2 and 3 are required only for
                // some modes.
                case EConfigurationType.PersonalizationType:
                    try { EPrintPointPersonalizationType type = (EPrintPointPersonalizationType)_Field1; }
                    catch { throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointPersonalizationType Type."); }
                    // This second cast cannot fail, because the try above already proved that
                    // Field1 unboxes to the enum. Only the B0 mode skips the Int32 checks on
                    // Field2 and Field3.
                    if ((EPrintPointPersonalizationType)_Field1 != EPrintPointPersonalizationType.B0)
                    {
                        if (_Field2 == null || !typeof(Int32).Equals(_Field2.GetType()))
                            throw new ArgumentException("Field2 requires the Int32 Type.");
                        if (_Field3 == null || !typeof(Int32).Equals(_Field3.GetType()))
                            throw new ArgumentException("Field3 requires the Int32 Type.");
                    }
                    break;

                // Field1 must be a Byte from 0 to 10. Because Byte is unsigned, only the upper
                // bound needs a test. For example, (byte)11 is rejected and (byte)10 is accepted.
                case EConfigurationType.SecurityLevelSagem:
                    if (_Field1 == null || !typeof(Byte).Equals(_Field1.GetType()))
                        throw new ArgumentException("Field1 requires the Byte Type.");
                    else if (Convert.ToByte(_Field1) > 10)
                        throw new ArgumentException("Field1 value between 0 to 10.");
                    break;

                // Same rule as above, but the upper limit is 12. For example, (byte)12 is accepted
                // and (byte)13 is rejected.
                case EConfigurationType.SecurityLevelSuprema:
                    if (_Field1 == null || !typeof(Byte).Equals(_Field1.GetType()))
                        throw new ArgumentException("Field1 requires the Byte Type.");
                    else if (Convert.ToByte(_Field1) > 12)
                        throw new ArgumentException("Field1 value between 0 to 12.");
                    break;

                // Field1 selects the encryption mode. Every mode except Off also needs the four
                // parameters checked below.
                case EConfigurationType.EncryptionType:
                    try { EPrintPointEncryptionType type = (EPrintPointEncryptionType)_Field1; }
                    catch { throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointEncryptionType Type."); }
                    if ((EPrintPointEncryptionType)_Field1 != EPrintPointEncryptionType.Off)
                    {
                        // The checks run in order: Int64 in Field2 and Field3, then Int16 in
                        // Field4 and Field5. Because they are chained with else-if, only the first
                        // mismatch is reported.
                        if (_Field2 == null || !typeof(Int64).Equals(_Field2.GetType()))
                            throw new ArgumentException("Field2 requires the Int64 Type.");
                        else if (_Field3 == null || !typeof(Int64).Equals(_Field3.GetType()))
                            throw new ArgumentException("Field3 requires the Int64 Type.");
                        else if (_Field4 == null || !typeof(Int16).Equals(_Field4.GetType()))
                            throw new ArgumentException("Field4 requires the Int16 Type.");
                        else if (_Field5 == null || !typeof(Int16).Equals(_Field5.GetType()))
                            throw new ArgumentException("Field5 requires the Int16 Type.");
                    }
                    break;

                case EConfigurationType.EnergyPrinter:
                    try { EPrintPointEnergyPrinter type = (EPrintPointEnergyPrinter)_Field1; }
                    catch { throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointEnergyPrinter Type."); }
                    break;

                // Field1 must be a Byte, but unlike the security levels, no range is enforced.
                case EConfigurationType.LenghtBobbin:
                    if (_Field1 == null || !typeof(Byte).Equals(_Field1.GetType()))
                        throw new ArgumentException("Field1 requires the Byte Type.");
                    break;

                case EConfigurationType.PrinterCutType:
                    try { EPrintPointCutType type = (EPrintPointCutType)_Field1; }
                    catch { throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointCutType Type."); }
                    break;

                case EConfigurationType.PrinterAdvanceSize:
                    try { EPrintPointAdvanceSizeType type = (EPrintPointAdvanceSizeType)_Field1; }
                    catch { throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointAdvanceSizeType Type."); }
                    break;

                // The card and keyboard variants share one enum and one check.
                case EConfigurationType.CardAccessType:
                case EConfigurationType.keyBoardAccessType:
                    try { EPrintPointAccessType type = (EPrintPointAccessType)_Field1; }
                    catch { throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointAccessType Type."); }
                    break;

                case EConfigurationType.CardAuthenticationType:
                case EConfigurationType.keyBoardAuthenticationType:
                    try { EPrintPointAuthenticationType type = (EPrintPointAuthenticationType)_Field1; }
                    catch { throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointAuthenticationType Type."); }
                    break;

                case EConfigurationType.IdentificationAuthenticationTypeIdentification:
                    try { EPrintPointAuthenticationTypeIdentification type = (EPrintPointAuthenticationTypeIdentification)_Field1; }
                    catch { throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointAuthenticationTypeIdentification Type."); }
                    break;

                case EConfigurationType.Authentication:
                    try { EPrintPointBiometricAuthenticationType type = (EPrintPointBiometricAuthenticationType)_Field1; }
                    catch { throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointBiometricAuthenticationType Type."); }
                    break;

            }

        }

        #endregion

    }
}
