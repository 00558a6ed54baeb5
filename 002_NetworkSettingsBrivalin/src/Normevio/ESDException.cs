using System;

namespace Normevio
{
    public class ESDException : Exception
    {
        public static ESDError last_error = ESDError.SUCCESS;

    public ESDException(ESDError error) { last_error = error; base_exception = null; }
    public ESDException(ESDError error, Exception innerException) { last_error = error; base_exception = innerException; }
    public override Exception GetBaseException() { return base_exception; }

    private Exception base_exception;

    public override string Message 
    {
        get
        {
            // The text comes from the static last error, not from the error given to this
            // instance, so a later exception changes the text of earlier ones.
            switch (last_error)
            {
                case ESDError.BAD_REQUEST_CODE: return "BAD_REQUEST_CODE";
                default: return base.Message;
            }
        }
    }

   }
}
