namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    public enum ScanFileFormat
    {
        /// <summary>
        /// Multi-page TIFF, G4 compressed.
        /// </summary>
        FormatTIFF_MMR,
        Tiff = FormatTIFF_MMR,
        OCSFF_MultiPageTIFF = FormatTIFF_MMR,
        FormatTIFF_LZW,
        Png
    }
}
