namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    /// <summary>
    /// The colour depths a scanner can scan at.
    /// </summary>
    public enum ScanColorMode
    {
        ColorModeBlackWhite,
        ColorModeGray4,
        ColorModeGray8,
        ColorModeColor8,
        ColorModeColor24,
        Color32,
        FreeFormat
    }
}
