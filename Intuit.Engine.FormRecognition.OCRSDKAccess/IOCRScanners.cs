using System;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    public interface IOCRScanners
    {
        int Count { get; }

        /// <summary>
        /// Null when no scanner has that name.
        /// </summary>
        IOCRScanner GetScannerByName(string scannerName);

        IOCRScanner GetScanner(int indx);

        /// <summary>
        /// Runs the SDK's scanner install wizard.
        /// </summary>
        void InstallScanner();

        bool IsScannerInstalled();

        IOCRScanner DefaultScanner { get; }
    }
}
