/*
 * One scanner the SDK exposes, with its name, feeder availability, colour, resolution and dialog
 * settings, and the calls that set it up, turn on its feeder and scan pages into a file.
 */
using System;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    public interface IOCRScanner
    {
        string Name { get; }

        bool IsADFAvailable { get; }

        ScanColorMode ColorMode { get; set; }

        int Resolution { get; set; }

        ScannerUIControl UIControl { get; }

        ScannerUIMode UIMode { get; set; }

        bool IsUIModeAvailable(ScannerUIMode scannerUIMode);

        void ActivateADF();

        void Initialize();

        /// <summary>
        /// Scans every page the scanner gives into one file.
        /// </summary>
        bool ScanPages(ScanFileFormat scanFileFormat, string filename);
    }
}
