/*
 * Exception subclass that only forwards a message, and optionally an inner exception, to the base
 * Exception.
 */
using System;

namespace Intuit.Engine.FormRecognition.OCRShared
{
    public class OCRException : Exception
    {
        public OCRException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public OCRException(string message)
            : base(message)
        {
        }
    }
}
