namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    /// <summary>
    /// The names of both SDKs, paired by meaning.
    /// </summary>
    public enum ScanColorMode
    {
        ColorModeBlackWhite,
        Binary = ColorModeBlackWhite,
        ColorModeGray4,
        ColorModeGray8,
        GrayScale = ColorModeGray8,
        OCPCM_Grayscale = ColorModeGray8,
        ColorModeColor8,
        ColorModeColor24,
        Color = ColorModeColor24,
        Color32,
        FreeFormat
    }
}
