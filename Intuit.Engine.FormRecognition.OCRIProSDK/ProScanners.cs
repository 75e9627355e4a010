/*
 * Wraps the engine's scanner collection behind IOCRScanners, building a new ProScanner wrapper on
 * each lookup. The engine reference can be replaced: after the scanner wizard runs, the reset
 * delegate returns a fresh engine, and every later call reads scanners from it.
 */
using System;

using Intuit.Engine.FormRecognition.OCRSDKAccess;

namespace Intuit.Engine.FormRecognition.OCRIProSDK
{
  public class ProScanners : IOCRScanners
  {
	private IProPlus.IEngine mProPlusEngine;
	/// <summary>
	/// Invoked by ResetEngine; its result replaces mProPlusEngine.
	/// </summary>
	private ResetOCREngine mResetOCREngine;

	public ProScanners(IProPlus.IEngine ocrEngine, ResetOCREngine resetEngine)
	{
	  if(ocrEngine == null)
	  {
		throw new ArgumentNullException("ocrEngine");
	  }
	  if(resetEngine == null)
	  {
		throw new ArgumentNullException("resetEngine");
	  }
	  mProPlusEngine = ocrEngine;
	  mResetOCREngine = resetEngine;
	}

	public int Count
	{
	  get
	  {
		return mProPlusEngine.Scanners.Count;
	  }
	}
	/// <summary>
	/// Returns the first scanner whose name compares equal under culture-sensitive CompareTo, or
	/// null if none does; a null name matches nothing, since CompareTo(null) returns 1.
	/// </summary>
	public IOCRScanner GetScannerByName(string scannerName)
	{
	  foreach(IProPlus.Scanner scanner in mProPlusEngine.Scanners)
	  {
		if(scanner.Name.CompareTo(scannerName) == 0)
		{
		  return new ProScanner(scanner);
		}
	  }
	  return null;
	}
	/// <summary>
	/// Valid indices run from 0 to Count - 1, so with two scanners index 2 throws.
	/// </summary>
	public IOCRScanner GetScanner(int indx)
	{
	  if(indx >= 0 && indx < mProPlusEngine.Scanners.Count)
	  {
		return new ProScanner(mProPlusEngine.Scanners[indx]);
	  }
	  throw new ArgumentOutOfRangeException(
		string.Format("Scanner index {0} is invalid.", indx));
	}

	public void InstallScanner()
	{
	  mProPlusEngine.Scanners.ScannerWizard("Intuit", 0);
	  // Count and both lookups then see the newly installed scanners.
	  ResetEngine();
	}

	/*
	  You need to reset the engine for this call to "re-enumerate" scanners.
	*/
	private void ResetEngine()
	{
	  mProPlusEngine = mResetOCREngine();
	}

	public bool IsScannerInstalled()
	{
	  return Count > 0;
	}

	/// <summary>
	/// Throws when no scanner exists, unlike GetScannerByName, which returns null.
	/// </summary>
	public IOCRScanner DefaultScanner
	{
	  get
	  {
		if(IsScannerInstalled())
		{
		  return this.GetScanner(0);
		}

		throw new InvalidOperationException("No scanner detected.");
	  }
	}
  }
}
