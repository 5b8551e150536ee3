/*
 * Carries one partial configuration change as a type tag plus two untyped values, and checks that
 * the values fit the tag. Callers set ConfigurationType, Field1 and Field2, then call
 * ValidateFieldParameters. That method throws ArgumentException on a mismatch and otherwise
 * returns without changing anything. A tag with no case in the switch passes with no check.
 */
using System;
using org.pelravio.brividex.watchComm.impl.printpoint;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [GuidAttribute("775A6F41-1E79-49D2-84DF-A7C4FA5304B9")]
    public class ParcialConfiguration
    {
        private ParcialConfigurationType _parcialConfigurationType;
        private Object _field1;
        private Object _field2;
        
        public ParcialConfigurationType ConfigurationType
        {
            get { return _parcialConfigurationType; }
            set { _parcialConfigurationType = value; }
        }
        public Object Field1
        {
            get { return _field1; }
            set { _field1 = value; }
        }
        public Object Field2
        {
            get { return _field2; }
            set { _field2 = value; }
        }
        public void ValidateFieldParameters()
        {
            switch (_parcialConfigurationType)
            {
                case (ParcialConfigurationType.DST):
                    {
                        // For DST, Field1 is required and must be exactly a DateTime; Field2 may
                        // be null, but otherwise it must also be a DateTime.
                        if (!typeof(DateTime).Equals(_field1.GetType()))
                            throw new ArgumentException("Field1 requires the DateTime Type.");
                        if (_field2 != null && !typeof(DateTime).Equals(_field2.GetType()))
                            throw new ArgumentException("Field2 requires the DateTime Type.");
                        break;
                    }
                case (ParcialConfigurationType.PrinterAdvanceSize):
                    {
                        try
                        {
                            // The unboxing cast throws when Field1 is null or holds an
                            // incompatible type, and the catch turns any such failure into an
                            // ArgumentException; the unboxed value itself is discarded.
                            EPrintPointAdvanceSizeType p = (EPrintPointAdvanceSizeType)_field1;
                        }
                        catch
                        {
                            throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointAdvanceSizeType Type.");
                        }
                        break;
                    }
                case (ParcialConfigurationType.PrinterCutType):
                    {
                        try
                        {
                            // Same check as for the advance size, but against the cut-type enum.
                            EPrintPointCutType p = (EPrintPointCutType)_field1;
                        }
                        catch
                        {
                            throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointCutType Type.");
                        }
                        break;
                    }
            }
        }
    }
}
