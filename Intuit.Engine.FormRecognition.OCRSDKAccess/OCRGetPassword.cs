using System;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    /// <summary>
    /// Asks for the password of an encrypted document; false means none was given.
    /// </summary>
    public delegate bool OCRGetPassword(string prompt, out string password);
}
