/*
 * An exception type that carries an InvalidMessageType and uses that value's enum name as the
 * exception message. The value is fixed by the constructor and exposed through a read-only
 * property. It is COM-visible through its Guid and its dual class interface.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    [Guid("D1F90E19-F057-4D13-BDA4-870F4F9E7162")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class InvalidMessageException : Exception
    {

        #region Atributos de Classe

        private InvalidMessageType _invalidMessageType;

        #endregion

        #region Metodos de Instancia

        /// <summary>
        /// Passing the enum's ToString() to the base class makes Message equal the value's name.
        /// </summary>
        public InvalidMessageException(InvalidMessageType invalidMessageType)
            : base(invalidMessageType.ToString())
        {
            _invalidMessageType = invalidMessageType;
        }

        #endregion

        #region Propriedades - DataFields

        public InvalidMessageType InvalidMessageType
        {
            get { return _invalidMessageType; }
        }

        #endregion

    }
}
