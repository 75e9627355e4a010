using System;
using ScanSoft.OmniPage.CSDK;
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using Intuit.Engine.FormRecognition.OCRShared;

namespace Intuit.Engine.FormRecognition.OCRRecAPISDK
{
    /// <summary>
    /// Every engine call uses the shared RAPI.SID session, so Initialize must select this scanner
    /// before the other members act on it.
    /// </summary>
    public class RecScanner : IOCRScanner
    {
        /// <summary>
        /// Intializes scanner with scanner name
        /// </summary>
        /// <param name="scannerName">device name ex. \\TWAINDS\SSCAN001</param>
        public RecScanner(string scannerName)
        {
            mScannerName = scannerName;
        }

        /// <summary>
        /// Checks if automatic document feeder is available
        /// </summary>
        public bool IsADFAvailable
        {
            get
            {
                RSDAS lADF = 0;
                RECERR lreturn = RecAPI.kRecGetScanADF(RAPI.SID, ref lADF);
                // A disabled ADF is the only result mapped to false; any other error goes through
                // SafeAPICall and any success means the feeder is treated as available.
                if (lreturn == RECERR.RSD_API_SCAN_ADF_IS_DISABLED)
                    return false;
                RAPI.SafeAPICall(lreturn, "Getting ADF availability");
                return true;
            }
        }
        /// <summary>
        /// Gets or specifies scanner color mode
        /// </summary>
        public ScanColorMode ColorMode
        {
            get
            {
                RSDII lMode = 0;
                RAPI.SafeAPICall(RecAPI.kRecGetScanBitsPerSample(RAPI.SID, ref lMode), "Getting scanner color mode");
                switch (lMode)
                {
                    case RSDII.RSD_II_BINARY:
                        return ScanColorMode.ColorModeBlackWhite;
                    case RSDII.RSD_II_GRAYSCALE:
                        return ScanColorMode.ColorModeGray8;
                    case RSDII.RSD_II_COLOR_24:
                        return ScanColorMode.ColorModeColor24;
                    case RSDII.RSD_II_COLOR_32:
                        return ScanColorMode.Color32;
                    case RSDII.RSD_II_COLOR_FREEFORMAT:
                        return ScanColorMode.FreeFormat;
                    // Any unrecognized engine mode is reported as black and white rather than raising an
                    // error.
                    default:
                        return ScanColorMode.ColorModeBlackWhite;
                }
            }
            set
            {
                RSDII lMode;
                switch (value)
                {
                    case ScanColorMode.ColorModeBlackWhite:
                        lMode = RSDII.RSD_II_BINARY;
                        break;
                    case ScanColorMode.ColorModeGray8:
                        lMode = RSDII.RSD_II_GRAYSCALE;
                        break;
                    case ScanColorMode.ColorModeColor24:
                        lMode = RSDII.RSD_II_COLOR_24;
                        break;
                    case ScanColorMode.Color32:
                        lMode = RSDII.RSD_II_COLOR_32;
                        break;
                    case ScanColorMode.FreeFormat:
                        lMode = RSDII.RSD_II_COLOR_FREEFORMAT;
                        break;
                    default:
                        throw new InvalidOperationException(String.Format("Unhandled scanner color mode value {0}.", value));
                }
                RAPI.SafeAPICall(RecAPI.kRecSetScanBitsPerSample(RAPI.SID, lMode), "Setting scanner color mode");
            }
        }
        /// <summary>
        /// Gets or specifies scanner resolution (dpi)
        /// </summary>
        public int Resolution
        {
            get
            {
                uint lResolution = 0;
                RAPI.SafeAPICall(RecAPI.kRecGetScanResolution(RAPI.SID, ref lResolution), "Getting scanner resolution");
                // Convert.ToInt32 throws OverflowException if the engine reports a value above
                // Int32.MaxValue.
                return System.Convert.ToInt32(lResolution);
            }
            set
            {
                // A negative value makes Convert.ToUInt32 throw OverflowException before the
                // engine is called.
                uint lResolution = System.Convert.ToUInt32(value);
                RAPI.SafeAPICall(RecAPI.kRecSetScanResolution(RAPI.SID, lResolution), "Setting scanner resolution");
            }
        }

        /// <summary>
        /// Maps the wrapper UI mode to the engine start-mode flag and throws for unmapped values,
        /// so callers receive a single flag that can be tested against a capability mask.
        /// </summary>
        public RSDST GetEngineUIMode(ScannerUIMode scannerUIMode)
        {
            RSDST engineUIMode;
            switch (scannerUIMode)
            {
                case ScannerUIMode.scannerUIModeSilent:
                    engineUIMode = RSDST.RSD_ST_APP_UI;
                    break;
                case ScannerUIMode.scannerUIModeForce:
                    engineUIMode = RSDST.RSD_ST_NATIVE_UI;
                    break;
                case ScannerUIMode.scannerUIModeDefault:
                    engineUIMode = RSDST.RSD_ST_SSM_UI;
                    break;
                default:
                    throw new InvalidOperationException(String.Format("Unhandled scanner UI mode value {0}.", scannerUIMode));
            }
            return engineUIMode;
        }

        /// <summary>
        /// Checks whether the specified UI option is available
        /// </summary>
        /// <param name="scannerUIMode">ScannerUIMode enum (silent, force or default)</param>
        public bool IsUIModeAvailable(ScannerUIMode scannerUIMode)
        {
            RSDST capabilities = 0;
            RAPI.SafeAPICall(RecAPI.kRecGetScanStartModeCapa(RAPI.SID, ref capabilities), "Getting scanner start modes");
            RSDST engineUIMode = GetEngineUIMode(scannerUIMode);
            // The capability value is a bit mask; the mode is available when its flag is set, for
            // example a mask holding APP_UI and NATIVE_UI makes the default (SSM) mode unavailable.
            if ((capabilities & engineUIMode) == 0)
                return false;
            return true;
        }

        public ScannerUIMode UIMode
        {
            get
            {
                // Defaults to the default (SSM) mode when the engine returns a start mode outside the
                // three mapped values.
                ScannerUIMode mode = ScannerUIMode.scannerUIModeDefault;
                RSDST lMode = 0;
                RAPI.SafeAPICall(RecAPI.kRecGetScanStartMode(RAPI.SID, ref lMode), "Getting current scanner start mode");
                switch (lMode)
                {
                    case RSDST.RSD_ST_APP_UI:
                        mode = ScannerUIMode.scannerUIModeSilent;
                        break;
                    case RSDST.RSD_ST_NATIVE_UI:
                        mode = ScannerUIMode.scannerUIModeForce;
                        break;
                    case RSDST.RSD_ST_SSM_UI:
                        mode = ScannerUIMode.scannerUIModeDefault;
                        break;
                }
                return mode;
            }
            set
            {
                RSDST mode = GetEngineUIMode(value);
                RAPI.SafeAPICall(RecAPI.kRecSetScanStartMode(RAPI.SID, mode), "Setting current scanner start mode");
            }
        }

        public ScannerUIControl UIControl
        {
            get
            {
                ScannerUIControl uIControl = ScannerUIControl.scannerUIControlFull;
                RSDST uiModes = 0;
                RAPI.SafeAPICall(RecAPI.kRecGetScanStartModeCapa(RAPI.SID, ref uiModes), "Getting scanner start modes");
                bool hasApp = ((uiModes & RSDST.RSD_ST_APP_UI) != 0);
                bool hasSSM = ((uiModes & RSDST.RSD_ST_SSM_UI) != 0);
                bool hasNative = ((uiModes & RSDST.RSD_ST_NATIVE_UI) != 0);
                // Application or SSM without native gives limited control; with native as well
                // gives full. Native alone gives not supported; an empty mask keeps the full default.
                if (hasApp || hasSSM)
                    if (!hasNative)
                        uIControl = ScannerUIControl.scannerUIControlLimited;
                if (hasApp || hasSSM)
                    if (hasNative)
                        uIControl = ScannerUIControl.scannerUIControlFull;
                if (!hasApp && !hasSSM && hasNative)
                    uIControl = ScannerUIControl.scannerUIControlNotSupported;
                return uIControl;
            }
        }

        public void ActivateADF()
        {
            // Does nothing when the feeder is reported as disabled.
            if (!IsADFAvailable)
                return;

            // Set scanner to its defaults
            RAPI.SafeAPICall(RecAPI.kRecSetScanDefaults(RAPI.SID), "Setting scanner to defaults");

            RSDPS lSource = 0;
            RAPI.SafeAPICall(RecAPI.kRecGetScanPaperSourceCapa(RAPI.SID, ref lSource), "Getting scanner paper sources");

            // Set paper source to feeder
            RSDPS lPaperSource;
            // Falls back to flatbed when the ADF flag is absent, then adds simplex and duplex
            // flags whenever the device reports them, so both may be set together.
            if ((lSource & RSDPS.RSD_PS_ADF) != 0) lPaperSource = RSDPS.RSD_PS_ADF;
            else lPaperSource = RSDPS.RSD_PS_FLATBED;
            if ((lSource & RSDPS.RSD_PS_SIMPLEX) != 0) lPaperSource |= RSDPS.RSD_PS_SIMPLEX;
            if ((lSource & RSDPS.RSD_PS_DUPLEX) != 0) lPaperSource |= RSDPS.RSD_PS_DUPLEX;
            RECERR scanErr = RecAPI.kRecSetScanPaperSource(RAPI.SID, lPaperSource);
            // An incompatible scanner is turned into a user-facing exception here rather than
            // passing through CheckRecError.
            if (scanErr == RECERR.RSD_COM_SCANNER_IS_INCOMPATIBLE)
                throw new Intuit.Engine.FormRecognition.OCRShared.OCRUserException("The selected scanner or driver is not compatible with SDAE. Please choose another scanner or scanner driver.");
            RAPI.CheckRecError(scanErr, "Setting scanner paper source", true);
        }
        
        public void Initialize()
        {
            bool selected = false;
            RECERR scanErr = RecAPI.kRecSetScannerSelected(RAPI.SID, mScannerName, ref selected);
            // A device-not-ready result when selecting the scanner is reported to the user as an
            // incompatible scanner; other errors go through CheckRecError.
            if (scanErr == RECERR.RSD_COM_DEV_NOT_READY)
                throw new OCRUserException("The selected scanner or driver is not compatible with SDAE. Please choose another scanner or scanner driver.");
            RAPI.CheckRecError(scanErr, String.Format("Setting scanner to {0}", mScannerName), true);
            return;
        }

        public string Name
        {
            get { return mScannerName; }
        }
        
        /// <summary>
        /// Scan pages of the document currently placed in the scanner's document feeder.
        /// </summary>
        /// <param name="scanFileFormat">File format for the scanned images</param>
        /// <param name="filename">Full path name of destination file. If filename already exists it is overwritten.</param>
        /// <returns>True if at least one page was scanned, false if there were no pages (without error)</returns>
        public bool ScanPages(ScanFileFormat scanFileFormat, string filename)
        {
            RSDPS paper_source_mode = 0;
            RSDAS adfState = 0;
            int imageHandle = 0;

            IMF_FORMAT engineScanFileFormat;
            switch (scanFileFormat)
            {
                case ScanFileFormat.Png:
                    engineScanFileFormat = IMF_FORMAT.IMF_PNG;
                    break;
                case ScanFileFormat.FormatTIFF_MMR:
                    engineScanFileFormat = IMF_FORMAT.IMF_TIFFZIP;
                    break;
                default:
                    throw new System.InvalidOperationException(String.Format("Unhandled scan file format {0}.", scanFileFormat));
            }

            RAPI.SafeAPICall(RecAPI.kRecGetScanPaperSourceCapa(RAPI.SID, ref paper_source_mode), "Getting scanner paper sources");

            do
            {
                // The feeder check runs only when the paper-source capabilities hold the ADF flag;
                // without it, each pass goes straight to loading a page and relies on the
                // end-of-loop ADF status to stop.
                if ((paper_source_mode & RSDPS.RSD_PS_ADF) != 0)
                { // ADF
                    RAPI.SafeAPICall(RecAPI.kRecGetScanADF(RAPI.SID, ref adfState), "Getting scanner ADF status");
                    switch (adfState)
                    {
                        case RSDAS.RSD_AS_HAS_DOCUMENTS:
                        case RSDAS.RSD_AS_FULL:
                            break;
                        default:
                            return false;
                    }
                }

                // Scan an image
                if (RAPI.SafeAPICall(RecAPI.kRecLoadImg(RAPI.SID, -1, ref imageHandle, 1), "Scanning page") == RECERR.RSD_NO_MORE_PAGES)
                    return false;

                // Every page is saved to the same filename; the last argument set to true is
                // passed on each pass, so whether pages accumulate or replace each other depends
                // on how the engine treats it.
                try
                {
                    RAPI.SafeAPICall(RecAPI.kRecSaveImgF(RAPI.SID, filename, engineScanFileFormat, imageHandle, IMAGEINDEX.IMAGES_INDEX_NATIVE, true), "Saving scanned image to file");
                }
                finally
                {
                    // The image handle is released, even when the save fails, before the next
                    // load reuses the same variable, so each pass frees exactly the page it loaded.
                    RAPI.SafeAPICall(RecAPI.kRecFreeImg(imageHandle), "Releasing scanned page");
                }

                // Check ADF
                RAPI.SafeAPICall(RecAPI.kRecGetScanADF(RAPI.SID, ref adfState), "Getting ADF status");

            } while (adfState == RSDAS.RSD_AS_HAS_DOCUMENTS || adfState == RSDAS.RSD_AS_FULL);

            return true;
        }

        private string mScannerName;
    }
}
