namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    public enum ScanFileFormat
    {
        /// <summary>
        /// Multi-page TIFF, G4 compressed.
        /// </summary>
        FormatTIFF_MMR,
        FormatTIFF_LZW,
        Png
    }
}
