namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    public enum ScannerUIMode
    {
        /// <summary>
        /// The scanner's own dialog is hidden.
        /// </summary>
        scannerUIModeSilent,
        scannerUIModeDefault,
        scannerUIModeForce
    }
}
