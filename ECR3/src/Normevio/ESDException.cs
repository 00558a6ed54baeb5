using System;

namespace Normevio
{
    /// <summary>Custom exception</summary>
    public class ESDException : Exception
    {
        /// <summary>Last Error</summary>
        public static ESDError last_error;
        /// <summary>
        /// Kept apart from InnerException, which stays null.
        /// </summary>
        private Exception base_exception;
        /// <summary>Code</summary>
        public int ErrorCode;

        /// <summary>Constructor - on error you will have the Error Code thrown in the Message Error</summary>
        /// <param name="error">Error Code</param>
        public ESDException(ESDError error)
        {
            ErrorCode = (int)error;
            // Static, so it holds the most recent error from any instance; ESD.Ping resets it to
            // SUCCESS.
            last_error = error;
            base_exception = null;
        }
        /// <summary>Constructor - on error you will have the Error Code thrown in the Message Error</summary>
        /// <param name="error">Error Code</param>
        /// <param name="innerException">Base exception</param>
        public ESDException(ESDError error, Exception innerException)
        {
            ErrorCode = (int)error;
            last_error = error;
            base_exception = innerException;
        }
        /// <summary>Return Message Exception</summary>
        /// <returns>The exception</returns>
        public override Exception GetBaseException()
        {
            // This exception itself when no inner exception was given.
            return base_exception ?? this;
        }

        /// <summary>Return Message Error</summary>
        public override string Message
        {
            get
            {
                string message = string.Empty;
                switch ((ESDError)ErrorCode)
                {
                    case ESDError.SUCCESS: message = "Operation completed successfully."; break;
                    case ESDError.INVALID_STATUS: message = "Invalid status bytes received from the device."; break;
                    case ESDError.PORT_NOT_OPEN: message = "The serial port is not open."; break;
                    case ESDError.TIMEOUT: message = "Timeout while waiting for fiscal device response."; break;
                    case ESDError.CRC: message = "CRC error."; break;
                    case ESDError.BAD_INPUT_DATA: message = "Incorrect input data."; break;
                    case ESDError.BAD_RESPONSE: message = "Wrong response content; Communication error."; break;
                    case ESDError.NACK: message = "Negative response."; break;
                    case ESDError.DEVICE_BUSY: message = "The device is busy; Try again later."; break;
                    // Codes not named above are looked up in ESD's device error tables.
                    default: message = ESD.err_text(ErrorCode); break;
                }
                // E.g. code 26 prints "Error # 26 (0x1A)" followed by the text.
                return string.Format("Error # {0} (0x{1:X2})\n{2}", ErrorCode, ErrorCode, message);
            }
        }

    }
}
