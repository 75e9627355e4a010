namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    public enum ScannerUIControl
    {
        scannerUIControlFull,
        Mixed = scannerUIControlFull,
        OCSUIC_UserControlled = scannerUIControlFull,
        scannerUIControlLimited,
        ApplicationOnly = scannerUIControlLimited,
        OCSUIC_Allow = scannerUIControlLimited,
        scannerUIControlNotSupported,
        NativeOnly = scannerUIControlNotSupported
    }
}
