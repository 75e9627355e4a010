namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    /// <summary>
    /// Auto zones are read as text; Template zones are read as check marks ("1" or "0").
    /// </summary>
    public enum ZoneCreationType
    {
        Auto,
        Template
    }
}
