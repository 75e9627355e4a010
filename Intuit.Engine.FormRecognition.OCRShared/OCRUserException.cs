/*
 * Exception subclass distinct from OCRException, so a catch clause can tell them apart; it only
 * forwards a message and optional inner exception.
 */
using System;

namespace Intuit.Engine.FormRecognition.OCRShared
{
    public class OCRUserException : Exception
    {
        public OCRUserException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public OCRUserException(string message)
            : base(message)
        {
        }
    }
}
