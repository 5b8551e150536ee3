/*
 * Numeric reasons for rejecting a message, running from 1 to 20; no member is 0, so the default
 * value names no reason.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum InvalidMessageType
    {
        UnknownFunction = 1,
        InvalidData = 2,
        OutOfMemory = 3,
        /// <summary>
        /// The numbering skips 4, so casting 4 to this type gives an unnamed value.
        /// </summary>
        CardWithMoreDigitsThanProgrammed = 5,
        FailureBiometricModule = 6,
        InvalidFingerprint = 7,
        DuplicateFingerprint = 8,
        FieldNotInformed = 9,
        InvalidProtocol = 10,
        EquipmentWasNotActivated = 11,
        EquipmentAlreadyActivated = 12,
        FunctionNotPermitted = 13,
        EquipmentWithoutEmployer = 14,
        EquipmentNotViolated = 15,
        InvalidPassword = 16,
        CapacityExceededOfBiometricModule = 17,
        BiometricModuleReturnedError = 18,
        MRPReturnedError = 19,
        WithoutDataToBeTransmitted = 20
    }
}
