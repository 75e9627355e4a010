/*
 * Scans pages through the OCR engine's scanner collection into a temporary TIFF file and returns
 * its path. AcquireImage calls InitializeScanner, which first makes sure a scanner is installed,
 * then picks the default or a named scanner, initializes it, activates the ADF and sets its UI
 * mode. The scanner collection is cached in mScanners. Installing a scanner clears that cache and
 * reinitializes the engine, so the next lookup fetches a fresh collection.
 */
using System;
using Intuit.Engine.FormRecognition.OCREngine;
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using Intuit.Engine.FormRecognition.OCRShared;

namespace Intuit.Engine.FormRecognition.Scanning
{
  /// <summary>
  /// Helps interfacing with a scanner.
  /// </summary>
  /// <remarks>This class wraps basic scanning functionality and is built with ease of use in mind</remarks>
  public class ImageScanner
  {
    #region Methods

    /// <summary>
    /// Returns String.Empty when ScanPages reports failure. Throws ArgumentException if no matching
    /// scanner is found. With hideUI set, it also fixes the resolution at 300 and the color mode at
    /// 8-bit gray.
    /// </summary>
    public string AcquireImage(string scannerName, bool hideUI)
    {
      IOCRScanner scanner = InitializeScanner(scannerName);
      if (hideUI) 
      {
        HideUI(scanner);
        scanner.Resolution = 300;
        scanner.ColorMode = ScanColorMode.ColorModeGray8;
      }
      string imageFile = OCRUtil.GetTempFilename(".tif");
      if (!scanner.ScanPages(ScanFileFormat.FormatTIFF_MMR, imageFile))
        return String.Empty;

      // In debug mode a copy goes to a second temp file, but the first file's path is still the
      // one returned.
      if (OCRUtil.DebugMode) 
      {
        System.IO.File.Copy(imageFile, OCRUtil.GetTempFilename(".tif"), true);
      }

      return imageFile;
    }

    public void InitializeScanning()
    {
      if (!GetScanners().IsScannerInstalled())
      {
        InstallScanner();
      } 
    }

    #endregion

    #region Private Methods
    private void HideUI(IOCRScanner scanner)
    {
      // Silent mode is set only when the scanner offers full or limited UI control. Otherwise the
      // mode chosen by SetScannerUIMode stays.
      if (scanner.UIControl == ScannerUIControl.scannerUIControlFull || scanner.UIControl == ScannerUIControl.scannerUIControlLimited) 
      {
        scanner.UIMode = ScannerUIMode.scannerUIModeSilent;
      }
    }

    private IOCRScanners GetScanners()
    {
      if (mScanners == null)
      {
        mScanners = OCRProEngine.Instance.SDKEngine.Scanners;
      }
      return mScanners;
    }

    private void ResetOCREngine()
    {
      mScanners = null;
      OCRProEngine.Instance.SDKEngine.ReInitialize();
    }

    private IOCRScanner InitializeScanner(string scannerName)
    {
      InitializeScanning();

      IOCRScanner scanner = null;
      // Only an exact empty string selects the default scanner. Null does not equal String.Empty,
      // so it goes to GetScannerByName.
      if (scannerName == String.Empty)
      {
        scanner = GetScanners().DefaultScanner;
      }
      else
      {
        scanner = GetScanners().GetScannerByName(scannerName);
      }
      if (scanner == null)
      {
        throw new ArgumentException("Scanner could not be located");
      }
      scanner.Initialize();
      scanner.ActivateADF();
      // This runs before HideUI in AcquireImage, so a silent mode set there overrides this
      // default.
      SetScannerUIMode(scanner);
      return scanner;
    }

    private void SetScannerUIMode(IOCRScanner scanner) 
    {
      if (scanner.IsUIModeAvailable(ScannerUIMode.scannerUIModeDefault)) 
      {
        scanner.UIMode = ScannerUIMode.scannerUIModeDefault;
      }
    }

    #endregion

    #region Scanner selection

    public int GetScannerCount()
    {
      return GetScanners().Count;
    }

    public string GetScanner(int index)
    {
      return GetScanners().GetScanner(index).Name;
    }

    #endregion
  

    #region Scanner installation

    public void InstallScanner()
    {
      GetScanners().InstallScanner();
      // The cached collection was fetched before the install, so it is cleared here.
      ResetOCREngine();
    }

    #endregion

    private IOCRScanners mScanners = null;
  }
}
