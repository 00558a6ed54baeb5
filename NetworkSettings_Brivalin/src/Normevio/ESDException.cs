using System;

namespace Normevio
{
    public class ESDException : Exception
    {
        public static ESDError last_error = ESDError.SUCCESS;

    public ESDException(ESDError error) { last_error = this.error = error; base_exception = null; }
    public ESDException(ESDError error, Exception innerException) : base(null, innerException) { last_error = this.error = error; base_exception = innerException; }
    public override Exception GetBaseException() { return base_exception == null ? this : base_exception.GetBaseException(); }

    private Exception base_exception;
    private ESDError error;

    public override string Message 
    {
        get
        {
            // The text comes from the error given to this instance; last_error only tells the
            // callers the most recent one.
            switch (error)
            {
                case ESDError.BAD_REQUEST_CODE: return "BAD_REQUEST_CODE";
                default: return base.Message;
            }
        }
    }

   }
}
