/*
 * Exception raised when the device connection fails; only this assembly can construct it.
 */
using System;

namespace org.pelravio.brividex.watchComm.api
{
    public class DeviceConnectionException : Exception
    {
        internal DeviceConnectionException(String message) : base(message)
        {
        }
    }
}
