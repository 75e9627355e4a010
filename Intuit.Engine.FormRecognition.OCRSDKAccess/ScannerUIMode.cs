namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    public enum ScannerUIMode
    {
        /// <summary>
        /// The scanner's own dialog is hidden.
        /// </summary>
        scannerUIModeSilent,
        ApplicationUI = scannerUIModeSilent,
        OCSM_TransferSettingsHideUI = scannerUIModeSilent,
        scannerUIModeDefault,
        SSMUI = scannerUIModeDefault,
        OCSM_SettingsOnly = scannerUIModeDefault,
        scannerUIModeForce,
        NativeUI = scannerUIModeForce
    }
}
