namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    /// <summary>
    /// File types a page or an area of it is saved as.
    /// </summary>
    public enum ImageType
    {
        Tiff,
        Gif,
        Png,
        Jpeg,
        PDF,
        BMP
    }
}
