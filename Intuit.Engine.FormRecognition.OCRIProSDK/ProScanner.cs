using System;
using System.Diagnostics;

using Intuit.Engine.FormRecognition.OCRSDKAccess;

namespace Intuit.Engine.FormRecognition.OCRIProSDK
{
/// <summary>
/// Wraps one engine scanner. Every member reads or writes the wrapped object directly, so nothing
/// is cached here.
/// </summary>
public class ProScanner : IOCRScanner
{
  private IProPlus.Scanner mScanner;

  /// <summary>
  /// A null scanner is rejected here, so no member needs to test mScanner for null.
  /// </summary>
  public ProScanner(IProPlus.Scanner scanner)
  {
	if(scanner == null)
	{
	  throw new ArgumentNullException("scanner");
	}
	mScanner = scanner;
  }

  public string Name
  {
	get
	{
	  return mScanner.Name;
	}
  }

  public bool IsADFAvailable
  {
	get
	{
	  // AvailablePaperSources is a bit set, and either ADF flag counts, duplex or simplex.
	  long availablePaperSources = mScanner.AvailablePaperSources;
	  if((availablePaperSources & (int)IProPlus.RSDPS.RSDPS_ADF_DUPLEX) != 0 ||
		(availablePaperSources & (int)IProPlus.RSDPS.RSDPS_ADF_SIMPLEX) != 0)
	  {
		return true;
	  }
	  return false;
	}
  }

  public ScanColorMode ColorMode
  {
	get
	{
	  switch(mScanner.ColorMode)
	  {
		case IProPlus.RSDII.RSDII_BW:
		  return ScanColorMode.ColorModeBlackWhite;
		case IProPlus.RSDII.RSDII_GRAY4:
		  return ScanColorMode.ColorModeGray4;
		case IProPlus.RSDII.RSDII_GRAY8:
		  return ScanColorMode.ColorModeGray8;
		case IProPlus.RSDII.RSDII_COLOR8:
		  return ScanColorMode.ColorModeColor8;
		case IProPlus.RSDII.RSDII_COLOR24:
		  return ScanColorMode.ColorModeColor24;
		default:
		  // Engine modes with no mapping read back as black and white instead of throwing, while
		  // the setter throws for unmapped values.
		  return ScanColorMode.ColorModeBlackWhite;
	  }
	}
	set
	{
	  switch(value)
	  {
		case ScanColorMode.ColorModeBlackWhite:
		  mScanner.ColorMode = IProPlus.RSDII.RSDII_BW;
		  break;
		case ScanColorMode.ColorModeGray4:
		  mScanner.ColorMode = IProPlus.RSDII.RSDII_GRAY4;
		  break;
		case ScanColorMode.ColorModeGray8:
		  mScanner.ColorMode = IProPlus.RSDII.RSDII_GRAY8;
		  break;
		case ScanColorMode.ColorModeColor8:
		  mScanner.ColorMode = IProPlus.RSDII.RSDII_COLOR8;
		  break;
		case ScanColorMode.ColorModeColor24:
		  mScanner.ColorMode = IProPlus.RSDII.RSDII_COLOR24;
		  break;
		default:
		  throw new InvalidOperationException(string.Format("Unhandled scanner color mode value {0}.", value));
	  }
	}
  }

  public int Resolution
  {
	get
	{
	  return mScanner.Resolution;
	}
	set
	{
	  mScanner.Resolution = value;
	}
  }

  /*
  If none of these bits are set, we are dealing with a 
  scanner for which the SDK cannot control the UI (twain, desktop, and now Mac twain),
  in which case we return scannerUIControlNotSupported.
  */

  public ScannerUIControl UIControl
  {
	get
	{
	  // Silent or default without force gives limited, and with force gives full. No bits gives
	  // not supported. Force alone keeps this initial full value.
	  ScannerUIControl uiControl = ScannerUIControl.scannerUIControlFull;
	  int availableUIModes = mScanner.AvailableUIModes;
	  bool silentAvailable = (availableUIModes & (int)IProPlus.RSDST.RSDST_SILENT) != 0;
	  bool defaultAvailable = (availableUIModes & (int)IProPlus.RSDST.RSDST_DEFAULT) != 0;
	  bool forceAvailable = (availableUIModes & (int)IProPlus.RSDST.RSDST_FORCE) != 0;

	  if((silentAvailable || defaultAvailable) && !forceAvailable)
	  {
		uiControl = ScannerUIControl.scannerUIControlLimited;
	  }

	  if((silentAvailable || defaultAvailable) && forceAvailable)
	  {
		uiControl = ScannerUIControl.scannerUIControlFull;
	  }

	  if(!silentAvailable && !defaultAvailable && !forceAvailable)
	  {
		uiControl = ScannerUIControl.scannerUIControlNotSupported;
	  }

	  return uiControl;
	}
  }

  /*
  GetEngineUIMode converts a ScannerUIMode into an RSDST.*/
  public IProPlus.RSDST GetEngineUIMode(ScannerUIMode scannerUIMode)
  {
	IProPlus.RSDST engineUIMode;

	switch(scannerUIMode)
	{
	  case ScannerUIMode.scannerUIModeSilent:
		engineUIMode = IProPlus.RSDST.RSDST_SILENT;
		break;
	  case ScannerUIMode.scannerUIModeDefault:
		engineUIMode = IProPlus.RSDST.RSDST_DEFAULT;
		break;
	  case ScannerUIMode.scannerUIModeForce:
		engineUIMode = IProPlus.RSDST.RSDST_FORCE;
		break;
	  default:
		throw new InvalidOperationException(string.Format("Unhandled scanner UI mode value {0}.", scannerUIMode));
	}

	return engineUIMode;
  }
  
  public ScannerUIMode UIMode
  {
	get
	{
	bool useDefaultUI;
	// useDefaultUI is fetched only to fill the out parameter. An unrecognised engine mode reads as
	// default.
	IProPlus.RSDST engineUIMode = mScanner.GetUIMode(out useDefaultUI);
	ScannerUIMode uiMode = ScannerUIMode.scannerUIModeDefault;
	switch(engineUIMode)
	{
	  case IProPlus.RSDST.RSDST_SILENT:
		uiMode = ScannerUIMode.scannerUIModeSilent;
		break;
	  case IProPlus.RSDST.RSDST_FORCE:
		uiMode = ScannerUIMode.scannerUIModeForce;
		break;
	  case IProPlus.RSDST.RSDST_DEFAULT:
		uiMode = ScannerUIMode.scannerUIModeDefault;
		break;
	}

	return uiMode;
	}
	set
	{
	  // GetEngineUIMode throws for an unmapped value before the scanner is touched.
	  mScanner.SetUIMode(GetEngineUIMode(value), false);
	}
  }

  public bool IsUIModeAvailable(ScannerUIMode scannerUIMode)
  {
	int availableUIModes = mScanner.AvailableUIModes;
	// An unmapped mode throws here rather than returning false.
	IProPlus.RSDST engineUIMode = GetEngineUIMode(scannerUIMode);

	return ((availableUIModes & (int)engineUIMode) != 0);
  }

  public void ActivateADF()
  {
	if(!IsADFAvailable)
	{
	  return;
	}

	// Set the scanner's paper source to ADF.
	// Depending on the type of scanners associated with
	// the installed version of the Windows TWAIN_32 DSM,
	// ADF_SIMPLEX, ADF_DUPLEX, or both ADF options may be available.
	// The following code sets Paper Source to either
	// ADF_DUPLEX if it is available or ADF_SIMPLEX if that is
	// the only ADF type available.

	// First, get a list of all available paper sources,
	// because after we call SetDefaults, any paper source except
	// FLATBED will become invalid.
	long availablePaperSources = mScanner.AvailablePaperSources;

	// Set Defaults before setting Paper Source,
	// to ensure that all values are initialized to valid defaults.
	mScanner.SetDefaults();

	// Now set the paper source to valid ADF.
	if((availablePaperSources & (int)IProPlus.RSDPS.RSDPS_ADF_DUPLEX) != 0)
	{
	  // Duplex is chosen whenever its bit is set, even if simplex is also available.
	  mScanner.PaperSource = IProPlus.RSDPS.RSDPS_ADF_DUPLEX;
	}
	else
	{
	  // IsADFAvailable was checked on entry, so one of the two ADF bits is expected here.
	  Debug.Assert((availablePaperSources & (int)IProPlus.RSDPS.RSDPS_ADF_SIMPLEX) != 0,
		"There should be a valid Paper Source available here.");

	  mScanner.PaperSource = IProPlus.RSDPS.RSDPS_ADF_SIMPLEX;
	}

	int availableADFModes = mScanner.AvailableADFModes;
	if((availableADFModes & (int)IProPlus.RSDPS.RSDPS_AUTO) != 0)
	{
	  mScanner.ADFMode = IProPlus.RSDPS.RSDPS_AUTO;
	}

	// This is tested after auto, so manual wins when both modes are available. If neither is
	// available, ADFMode keeps whatever SetDefaults left.
	if((availableADFModes & (int)IProPlus.RSDPS.RSDPS_MANUAL) != 0)
	{
	  mScanner.ADFMode = IProPlus.RSDPS.RSDPS_MANUAL;
	}
  }

  public void Initialize()
  {
	mScanner.Init(false, "");
  }

  /// <summary>
  /// Only the two TIFF formats are mapped, and any other format throws before scanning starts. The
  /// result is true whenever the engine call returns, so a failed scan shows up only as an
  /// exception.
  /// </summary>
  public bool ScanPages(ScanFileFormat scanFileFormat, string filename)
  {
	IProPlus.tagIMF_FORMAT format;

	switch(scanFileFormat)
	{
	  case ScanFileFormat.FormatTIFF_MMR:
		format = IProPlus.tagIMF_FORMAT.tagIMF_FORMAT_TIFF_G4;
		break;
	  case ScanFileFormat.FormatTIFF_LZW:
		format = IProPlus.tagIMF_FORMAT.tagIMF_FORMAT_TIFFPACK_AUTO;
		break;
	  default:
		throw new InvalidOperationException(string.Format("Unhandled scan file format value {0}.", scanFileFormat));
	}

	mScanner.ScanPages(filename, format, false, false);

	return true;
  }
}
}
