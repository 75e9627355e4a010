using System;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    /// <summary>
    /// One OCR SDK behind the engine broker.
    /// </summary>
    public interface IOCREngine
    {
        string UserDictionaryFilename { get; set; }

        OCRGetPassword OnGetPassword { get; set; }

        IOCRDocument CreateDocument();

        int GetImageFileCount(string imageFilename);

        /// <summary>
        /// Restarts the SDK so changed dictionaries and scanners are picked up.
        /// </summary>
        void ReInitialize();

        void Release();

        IOCRScanners Scanners { get; }

        void SaveImagesToPDF(string[] sourceImages, string outputPDFFileName);
    }
}
