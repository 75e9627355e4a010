/*
 * How much of a scanner's dialog can be controlled: fully, in part, or not at all.
 */
namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    public enum ScannerUIControl
    {
        scannerUIControlFull,
        scannerUIControlLimited,
        scannerUIControlNotSupported
    }
}
