// Stand-in for the OCR SDK's C API (the RecAPI engine that OCRRecAPISDK wraps): only the functions OCRRecAPISDK
// calls, over handle tables of open files and loaded pages. The work is done by OCRCore
// (tesseract, System.Drawing, LibTiff.NET, PDFsharp, poppler); scanners are OCRCore's virtual
// scanners. No vendor licensing is modelled: the licence call takes any codes.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using OCRCore;

namespace ScanSoft.OmniPage.CSDK
{
	public static class RecAPI
	{
		private class ImageFile
		{
			public string Path;
			public bool Output;
			public IMF_FORMAT Format;
			public List<CorePage> Pages = new List<CorePage>();
			public bool NeedsPassword;
		}

		private class PageState
		{
			public CorePage Page;
			public List<CoreZone> Template;
		}

		private static Dictionary<int, ImageFile> mFiles = new Dictionary<int, ImageFile>();
		private static Dictionary<int, PageState> mPages = new Dictionary<int, PageState>();
		private static int mNextHandle = 1;
		private static string mLastError = string.Empty;
		private static string mUserWords = null;
		private static List<string> mMaintenanceWords = null;

		private static List<CorePage> mFeeder = new List<CorePage>();
		private static RSDII mBitsPerSample = RSDII.RSD_II_GRAYSCALE;
		private static uint mResolution = 300;
		private static RSDST mStartMode = RSDST.RSD_ST_SSM_UI;

		private static RECERR Fail(Exception e)
		{
			mLastError = e.Message;
			return RECERR.API_FAILED;
		}

		private static RECERR Invalid(int handle)
		{
			mLastError = string.Format("Invalid handle {0}", handle);
			return RECERR.API_INVALIDHANDLE;
		}

		private static int NewPage(CorePage page)
		{
			PageState state = new PageState();
			state.Page = page;
			mPages[mNextHandle] = state;
			return mNextHandle++;
		}

		private static CorePage Image(CorePage page, IMAGEINDEX index, Rectangle area)
		{
			Bitmap image = index == IMAGEINDEX.IIDX_BlackWhite ? page.BlackWhite(area) : page.Crop(area);
			return new CorePage(image, page.DpiX, page.DpiY);
		}

		private static CoreFormat Format(IMF_FORMAT format)
		{
			switch (format)
			{
				case IMF_FORMAT.IMF_PNG:
					return CoreFormat.Png;
				case IMF_FORMAT.IMF_JPEG:
					return CoreFormat.Jpeg;
				case IMF_FORMAT.IMF_PDF:
					return CoreFormat.Pdf;
				case IMF_FORMAT.IMF_BMP:
					return CoreFormat.Bmp;
				default:
					return CoreFormat.Tiff;
			}
		}

		#region Engine, errors, settings, dictionary
		public static RECERR kRecSetLicense(string licenseFile, uint code1, uint code2)
		{
			return RECERR.REC_OK;
		}

		/// <summary>
		/// Nothing is initialized here, unlike the SDK's kRecInit, which starts the engine; the
		/// company and product are ignored, and no other call in this stub needs this one first.
		/// </summary>
		public static RECERR kRecInit(string company, string product)
		{
			return RECERR.REC_OK;
		}

		public static RECERR kRecQuit()
		{
			mFiles.Clear();
			mPages.Clear();
			mUserWords = null;
			return RECERR.REC_OK;
		}

		/// <summary>
		/// The settings file is ignored, unlike the SDK, which loads settings from it.
		/// </summary>
		public static RECERR kRecLoadSettings(int sid, string file)
		{
			return RECERR.REC_OK;
		}

		/// <summary>
		/// The text is always the message of the last failure, whatever rc is passed, not a
		/// description of rc itself as the SDK gives.
		/// </summary>
		public static RETCODEINFO kRecGetErrorInfo(RECERR rc, ref string text)
		{
			text = mLastError;
			return rc == RECERR.REC_OK ? RETCODEINFO.RET_OK : RETCODEINFO.RET_ERROR;
		}

		public static RECERR kRecGetLastError(ref int code, StringBuilder description)
		{
			code = mLastError.Length == 0 ? 0 : (int)RECERR.API_FAILED;
			description.Append(mLastError);
			return RECERR.REC_OK;
		}

		public static RECERR kRecOpenMaintenanceUD(int sid)
		{
			mMaintenanceWords = new List<string>();
			return RECERR.REC_OK;
		}

		public static RECERR kRecAddItemUD(int sid, string section, string word, uint type)
		{
			mMaintenanceWords.Add(word);
			return RECERR.REC_OK;
		}

		/// <summary>
		/// The dictionary file is a word list, one a line, as tesseract takes it.
		/// </summary>
		public static RECERR kRecSaveUD(int sid, string file, bool overwrite)
		{
			File.WriteAllLines(file, mMaintenanceWords.ToArray());
			return RECERR.REC_OK;
		}

		public static RECERR kRecCloseMaintenanceUD(int sid)
		{
			mMaintenanceWords = null;
			return RECERR.REC_OK;
		}

		/// <summary>
		/// A null file goes back to no user words.
		/// </summary>
		public static RECERR kRecSetUserDictionary(int sid, string file, string section)
		{
			mUserWords = file;
			return RECERR.REC_OK;
		}

		/// <summary>
		/// Spell checking is not modelled: this call and the next two ignore their arguments and
		/// only return REC_OK.
		/// </summary>
		public static RECERR kRecSetSpellLanguage(int sid, LANGUAGES language)
		{
			return RECERR.REC_OK;
		}

		public static RECERR kRecSetSpell(int sid, bool spell)
		{
			return RECERR.REC_OK;
		}

		public static RECERR kRecSetSpellCorrection(int sid, bool correction)
		{
			return RECERR.REC_OK;
		}
		#endregion

		#region Files and images
		/// <summary>
		/// Opens an input file, or creates an output file that is written when it is closed. An
		/// encrypted PDF opens, but answers RECERR_INVALIDPDFPASSWORD until its password is set.
		/// </summary>
		public static RECERR kRecOpenImgFile(string file, ref int handle, FILEOPENMODE mode, IMF_FORMAT format)
		{
			ImageFile imageFile = new ImageFile();
			imageFile.Path = file;
			imageFile.Format = format;
			imageFile.Output = mode == FILEOPENMODE.FOM_CREATE;
			try
			{
				if (!imageFile.Output)
				{
					imageFile.NeedsPassword = ImageFiles.IsPdf(file) && !ImageFiles.PdfOpens(file, null);
					if (!imageFile.NeedsPassword)
						imageFile.Pages = ImageFiles.Load(file, null);
				}
			}
			catch (Exception e)
			{
				return Fail(e);
			}
			mFiles[mNextHandle] = imageFile;
			handle = mNextHandle++;
			return imageFile.NeedsPassword ? RECERR.RECERR_INVALIDPDFPASSWORD : RECERR.REC_OK;
		}

		public static RECERR kRecOpenImgFile(string file, out int handle, FILEOPENMODE mode, IMF_FORMAT format, int reserved = 0)
		{
			handle = 0;
			return kRecOpenImgFile(file, ref handle, mode, format);
		}

		public static RECERR kRecGetImgFilePageCount(int handle, ref int count)
		{
			if (!mFiles.ContainsKey(handle))
				return Invalid(handle);
			if (mFiles[handle].NeedsPassword)
				return RECERR.RECERR_INVALIDPDFPASSWORD;
			count = mFiles[handle].Pages.Count;
			return RECERR.REC_OK;
		}

		public static RECERR kRecGetPDFEncLevel(int handle, out ENCRYPT_LEVEL level)
		{
			level = ENCRYPT_LEVEL.ENCRYPT_LEVEL_NONE;
			if (!mFiles.ContainsKey(handle))
				return Invalid(handle);
			switch (ImageFiles.PdfKeyLength(mFiles[handle].Path))
			{
				case 0:
					break;
				case 40:
					level = ENCRYPT_LEVEL.ENCRYPT_LEVEL_40BIT_RC4;
					break;
				case 256:
					level = ENCRYPT_LEVEL.ENCRYPT_LEVEL_256BIT_AES;
					break;
				default:
					level = ENCRYPT_LEVEL.ENCRYPT_LEVEL_128BIT;
					break;
			}
			return RECERR.REC_OK;
		}

		public static RECERR kRecSetPdfPassword(int handle, byte[] password)
		{
			if (!mFiles.ContainsKey(handle))
				return Invalid(handle);
			ImageFile imageFile = mFiles[handle];
			string text = Encoding.ASCII.GetString(password);
			if (!ImageFiles.PdfOpens(imageFile.Path, text))
				return RECERR.RECERR_INVALIDPDFPASSWORD;
			try
			{
				imageFile.Pages = ImageFiles.Load(imageFile.Path, text);
			}
			catch (Exception e)
			{
				return Fail(e);
			}
			imageFile.NeedsPassword = false;
			return RECERR.REC_OK;
		}

		public static RECERR kRecCloseImgFile(int handle)
		{
			if (!mFiles.ContainsKey(handle))
				return Invalid(handle);
			ImageFile imageFile = mFiles[handle];
			mFiles.Remove(handle);
			if (imageFile.Output)
			{
				try
				{
					ImageFiles.Save(imageFile.Path, Format(imageFile.Format), imageFile.Pages);
				}
				catch (Exception e)
				{
					return Fail(e);
				}
			}
			return RECERR.REC_OK;
		}

		/// <summary>
		/// Loads one page (zero-based index) of an open file.
		/// </summary>
		public static RECERR kRecLoadImg(int sid, int fileHandle, out int pageHandle, int pageIndex)
		{
			pageHandle = 0;
			if (!mFiles.ContainsKey(fileHandle))
				return Invalid(fileHandle);
			ImageFile imageFile = mFiles[fileHandle];
			if (imageFile.NeedsPassword)
				return RECERR.RECERR_INVALIDPDFPASSWORD;
			// A page index out of range throws here, where the SDK's C API returns an error code
			// instead.
			CorePage page = imageFile.Pages[pageIndex];
			pageHandle = NewPage(Image(page, IMAGEINDEX.IIDX_Original, page.Bounds));
			return RECERR.REC_OK;
		}

		/// <summary>
		/// Scans the next page from the selected scanner's feeder (the file handle is -1).
		/// </summary>
		public static RECERR kRecLoadImg(int sid, int fileHandle, ref int pageHandle, int pageCount, int reserved = 0)
		{
			// The page count is ignored, so each call takes exactly one page off the feeder; the
			// page is the image file as loaded, untouched by the resolution or bits per sample set
			// earlier, unlike a real scan.
			if (mFeeder.Count == 0)
				return RECERR.RSD_NO_MORE_PAGES;
			pageHandle = NewPage(mFeeder[0]);
			mFeeder.RemoveAt(0);
			return RECERR.REC_OK;
		}

		public static RECERR kRecFreeImg(int pageHandle)
		{
			if (!mPages.Remove(pageHandle))
				return Invalid(pageHandle);
			return RECERR.REC_OK;
		}

		public static RECERR kRecPreprocessImg(int sid, int pageHandle)
		{
			// The image is left as it is and only the handle is checked, where the SDK
			// preprocesses the page.
			return mPages.ContainsKey(pageHandle) ? RECERR.REC_OK : Invalid(pageHandle);
		}

		public static RECERR kRecGetImgInfo(int sid, int pageHandle, IMAGEINDEX index, ref IMG_INFO info)
		{
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			CorePage page = mPages[pageHandle].Page;
			// Only size and DPI are filled, whatever index is asked; other IMG_INFO fields keep
			// what the caller passed in.
			info.Size.cx = page.Image.Width;
			info.Size.cy = page.Image.Height;
			info.DPI.cx = page.DpiX;
			info.DPI.cy = page.DpiY;
			return RECERR.REC_OK;
		}

		/// <summary>
		/// Adds the page to an output file.
		/// </summary>
		public static RECERR kRecSaveImg(int sid, int fileHandle, IMF_FORMAT format, int pageHandle, IMAGEINDEX index, bool append)
		{
			if (!mFiles.ContainsKey(fileHandle))
				return Invalid(fileHandle);
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			CorePage page = mPages[pageHandle].Page;
			// The format and append arguments are ignored here: the page always joins the file's
			// list, and the format given when the file was opened decides how it is written.
			mFiles[fileHandle].Pages.Add(Image(page, index, page.Bounds));
			return RECERR.REC_OK;
		}

		public static RECERR kRecSaveImgArea(int sid, int fileHandle, IMF_FORMAT format, int pageHandle, IMAGEINDEX index, RECT rect, bool append)
		{
			if (!mFiles.ContainsKey(fileHandle))
				return Invalid(fileHandle);
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			Rectangle area = Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
			mFiles[fileHandle].Pages.Add(Image(mPages[pageHandle].Page, index, area));
			return RECERR.REC_OK;
		}

		/// <summary>
		/// Saves the page to a file; with append, a TIFF that is there gets it as its next page.
		/// </summary>
		public static RECERR kRecSaveImgF(int sid, string file, IMF_FORMAT format, int pageHandle, IMAGEINDEX index, bool append)
		{
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			try
			{
				List<CorePage> pages = new List<CorePage>();
				if (append && File.Exists(file) && Format(format) == CoreFormat.Tiff)
					pages = ImageFiles.Load(file, null);
				CorePage page = mPages[pageHandle].Page;
				pages.Add(Image(page, index, page.Bounds));
				ImageFiles.Save(file, Format(format), pages);
			}
			catch (Exception e)
			{
				return Fail(e);
			}
			return RECERR.REC_OK;
		}
		#endregion

		#region Zones, recognition, results
		/// <summary>
		/// The text blocks found on the page become its zones.
		/// </summary>
		public static RECERR kRecLocateZones(int sid, int pageHandle)
		{
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			try
			{
				mPages[pageHandle].Page.LocateZones(mUserWords);
			}
			catch (Exception e)
			{
				return Fail(e);
			}
			return RECERR.REC_OK;
		}

		/// <summary>
		/// The recognized zones replace the page's zones.
		/// </summary>
		public static RECERR kRecCopyOCRZones(int pageHandle)
		{
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			CorePage page = mPages[pageHandle].Page;
			page.Zones = new List<CoreZone>();
			foreach (CoreZone zone in page.OCRZones)
				page.Zones.Add(new CoreZone(zone.Rect, zone.Checkbox));
			return RECERR.REC_OK;
		}

		public static RECERR kRecGetZoneCount(int pageHandle, out int count)
		{
			count = 0;
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			count = mPages[pageHandle].Page.Zones.Count;
			return RECERR.REC_OK;
		}

		public static RECERR kRecGetZoneInfo(int pageHandle, IMAGEINDEX index, out ZONE zone, int zoneIndex)
		{
			zone = new ZONE();
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			CoreZone coreZone = mPages[pageHandle].Page.Zones[zoneIndex];
			zone.rectBBox = Rect(coreZone.Rect);
			zone.fm = coreZone.Checkbox ? FILLINGMETHOD.FM_COMB : FILLINGMETHOD.FM_FLOWINGTEXT;
			zone.rm = coreZone.Checkbox ? RECOGNITIONMODULE.RM_ALPHANUMERIC : RECOGNITIONMODULE.RM_OMNIFONT;
			// The type is ZT_FLOWTEXT for every zone; a check box zone is told only by FM_COMB
			// with RM_ALPHANUMERIC.
			zone.type = ZONETYPE.ZT_FLOWTEXT;
			return RECERR.REC_OK;
		}

		public static RECERR kRecGetZoneLayout(int pageHandle, IMAGEINDEX index, out RECT[] rects, int zoneIndex)
		{
			rects = new RECT[0];
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			// The layout is always the zone's one bounding rectangle, where the SDK can describe a
			// zone by several rectangles.
			rects = new RECT[] { Rect(mPages[pageHandle].Page.Zones[zoneIndex].Rect) };
			return RECERR.REC_OK;
		}

		private static RECT Rect(Rectangle rectangle)
		{
			RECT rect = new RECT();
			rect.left = rectangle.Left;
			rect.top = rectangle.Top;
			rect.right = rectangle.Right;
			rect.bottom = rectangle.Bottom;
			return rect;
		}

		public static RECERR kRecDeleteAllZones(int pageHandle)
		{
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			mPages[pageHandle].Page.Zones.Clear();
			return RECERR.REC_OK;
		}

		/// <summary>
		/// A zone filled as FM_COMB is read as a check box; position -1 appends.
		/// </summary>
		public static RECERR kRecInsertZone(int pageHandle, IMAGEINDEX index, ref ZONE zone, int position)
		{
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			List<CoreZone> zones = mPages[pageHandle].Page.Zones;
			Rectangle rect = Rectangle.FromLTRB(zone.rectBBox.left, zone.rectBBox.top, zone.rectBBox.right, zone.rectBBox.bottom);
			zones.Insert(position < 0 ? zones.Count : position, new CoreZone(rect, zone.fm == FILLINGMETHOD.FM_COMB));
			return RECERR.REC_OK;
		}

		public static RECERR kRecSaveZones(int pageHandle, string file)
		{
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			ResultXml.SaveZones(file, mPages[pageHandle].Page.Zones);
			return RECERR.REC_OK;
		}

		public static RECERR kRecSaveOCRZones(int pageHandle, string file)
		{
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			ResultXml.SaveZones(file, mPages[pageHandle].Page.OCRZones);
			return RECERR.REC_OK;
		}

		/// <summary>
		/// A form template is the page's zones.
		/// </summary>
		public static RECERR kRecCreateFormTemplate(int sid, int pageHandle)
		{
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			mPages[pageHandle].Template = new List<CoreZone>(mPages[pageHandle].Page.Zones);
			return RECERR.REC_OK;
		}

		public static RECERR kRecSaveFormTemplate(int sid, int pageHandle, string file)
		{
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			PageState state = mPages[pageHandle];
			ResultXml.SaveZones(file, state.Template != null ? state.Template : state.Page.Zones);
			return RECERR.REC_OK;
		}

		public static RECERR kRecApplyFormTemplateFile(int sid, int pageHandle, string file)
		{
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			try
			{
				mPages[pageHandle].Page.Zones = ResultXml.LoadZones(file);
			}
			catch (Exception e)
			{
				return Fail(e);
			}
			return RECERR.REC_OK;
		}

		public static RECERR kRecLineRemoval(int sid, int pageHandle, object parameters)
		{
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			// The line-removal parameters are ignored.
			mPages[pageHandle].Page.RemoveLines();
			return RECERR.REC_OK;
		}

		public static RECERR kRecGetLineCount(int pageHandle, out int count)
		{
			count = 0;
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			count = mPages[pageHandle].Page.Lines.Count;
			return RECERR.REC_OK;
		}

		public static RECERR kRecGetLineInfo(int pageHandle, IMAGEINDEX index, out RLINE line, int lineIndex)
		{
			line = new RLINE();
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			CoreLine found = mPages[pageHandle].Page.Lines[lineIndex];
			line.start.x = found.Start.X;
			line.start.y = found.Start.Y;
			line.end.x = found.End.X;
			line.end.y = found.End.Y;
			line.width = found.Width;
			return RECERR.REC_OK;
		}

		public static RECERR kRecRecognize(int sid, int pageHandle, object parameters)
		{
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			try
			{
				// The recognition parameters are ignored; only the user word list reaches
				// tesseract.
				mPages[pageHandle].Page.Recognize(mUserWords);
			}
			catch (Exception e)
			{
				return Fail(e);
			}
			return RECERR.REC_OK;
		}

		/// <summary>
		/// Every letter of the page's recognized zones, in zone order.
		/// </summary>
		public static RECERR kRecGetLetters(int pageHandle, IMAGEINDEX index, ref LETTER[] letters)
		{
			if (!mPages.ContainsKey(pageHandle))
				return Invalid(pageHandle);
			CorePage page = mPages[pageHandle].Page;
			List<LETTER> list = new List<LETTER>();
			foreach (CoreZone zone in page.OCRZones)
			{
				foreach (CoreLetter coreLetter in zone.Letters)
				{
					LETTER letter = new LETTER();
					letter.code = coreLetter.Code;
					letter.err = coreLetter.Confidence & 0x7F;
					// The point size comes from the letter box's height, not from the font: a box
					// 50 pixels high at 300 dpi gives 50 * 72 / 300 = 12.
					letter.pointSize = coreLetter.Box.Height * 72 / page.DpiY;
					letter.left = coreLetter.Box.Left;
					letter.top = coreLetter.Box.Top;
					letter.width = coreLetter.Box.Width;
					letter.height = coreLetter.Box.Height;
					list.Add(letter);
				}
			}
			letters = list.ToArray();
			return RECERR.REC_OK;
		}

		/// <summary>
		/// No alternative characters are offered.
		/// </summary>
		public static RECERR _kRecGetChoiceStr(int pageHandle, ref char[] choices)
		{
			choices = new char[0];
			return mPages.ContainsKey(pageHandle) ? RECERR.REC_OK : Invalid(pageHandle);
		}

		public static RECERR kRecSetDTXTFormat(int sid, DTXTOUTPUTFORMATS format)
		{
			return RECERR.REC_OK;
		}

		public static RECERR kRecConvert2DTXT(int sid, ref int[] pageHandles, string file)
		{
			// The format set by kRecSetDTXTFormat is ignored, so every conversion writes the XML
			// of ResultXml.Write; a bad handle returns before any file is written.
			List<CorePage> pages = new List<CorePage>();
			foreach (int pageHandle in pageHandles)
			{
				if (!mPages.ContainsKey(pageHandle))
					return Invalid(pageHandle);
				pages.Add(mPages[pageHandle].Page);
			}
			ResultXml.Write(file, pages);
			return RECERR.REC_OK;
		}
		#endregion

		#region Scanning
		public static RECERR kRecScanInit(IntPtr window, string iniFile, SCAN_INI flags, object reserved)
		{
			// Nothing is set up; the window, ini file and flags are ignored.
			return RECERR.REC_OK;
		}

		public static RECERR kRecScanQuit()
		{
			mFeeder.Clear();
			return RECERR.REC_OK;
		}

		/// <summary>
		/// The virtual scanners' names, then an empty name.
		/// </summary>
		public static RECERR kRecGetScanners(int sid, ref string[] names)
		{
			string[] scanners = VirtualScanners.Names();
			for (int i = 0; i < names.Length; i++)
				names[i] = i < scanners.Length ? scanners[i] : string.Empty;
			return RECERR.REC_OK;
		}

		/// <summary>
		/// The driver-install wizard does nothing.
		/// </summary>
		public static RECERR kRecScannerWizard(IntPtr window, string product)
		{
			return RECERR.REC_OK;
		}

		/// <summary>
		/// Selecting a scanner puts its pages in the feeder.
		/// </summary>
		public static RECERR kRecSetScannerSelected(int sid, string name, ref bool selected)
		{
			if (!VirtualScanners.Exists(name))
			{
				mLastError = "No scanner named " + name;
				return RECERR.RSD_SCANNER_NOT_FOUND;
			}
			try
			{
				mFeeder = VirtualScanners.Feeder(name);
			}
			catch (Exception e)
			{
				return Fail(e);
			}
			selected = true;
			return RECERR.REC_OK;
		}

		public static RECERR kRecSetScanDefaults(int sid)
		{
			// The stored bits per sample, resolution and start mode are left as they are, not
			// reset to defaults.
			return RECERR.REC_OK;
		}

		public static RECERR kRecGetScanADF(int sid, ref RSDAS state)
		{
			state = mFeeder.Count > 0 ? RSDAS.RSD_AS_HAS_DOCUMENTS : RSDAS.RSD_AS_EMPTY;
			return RECERR.REC_OK;
		}

		public static RECERR kRecGetScanPaperSourceCapa(int sid, ref RSDPS sources)
		{
			// The capabilities are fixed: every virtual scanner reports a feeder, simplex only.
			sources = RSDPS.RSD_PS_ADF | RSDPS.RSD_PS_SIMPLEX;
			return RECERR.REC_OK;
		}

		public static RECERR kRecSetScanPaperSource(int sid, RSDPS source)
		{
			// The paper source is ignored.
			return RECERR.REC_OK;
		}

		public static RECERR kRecGetScanBitsPerSample(int sid, ref RSDII mode)
		{
			mode = mBitsPerSample;
			return RECERR.REC_OK;
		}

		public static RECERR kRecSetScanBitsPerSample(int sid, RSDII mode)
		{
			// Kept only to be read back; feeder pages are not converted to this mode.
			mBitsPerSample = mode;
			return RECERR.REC_OK;
		}

		public static RECERR kRecGetScanResolution(int sid, ref uint resolution)
		{
			resolution = mResolution;
			return RECERR.REC_OK;
		}

		public static RECERR kRecSetScanResolution(int sid, uint resolution)
		{
			// Kept only to be read back; feeder pages keep the DPI of their image files.
			mResolution = resolution;
			return RECERR.REC_OK;
		}

		public static RECERR kRecGetScanStartModeCapa(int sid, ref RSDST modes)
		{
			// The start modes offered are fixed, and the mode set below is only stored.
			modes = RSDST.RSD_ST_APP_UI | RSDST.RSD_ST_NATIVE_UI | RSDST.RSD_ST_SSM_UI;
			return RECERR.REC_OK;
		}

		public static RECERR kRecGetScanStartMode(int sid, ref RSDST mode)
		{
			mode = mStartMode;
			return RECERR.REC_OK;
		}

		public static RECERR kRecSetScanStartMode(int sid, RSDST mode)
		{
			mStartMode = mode;
			return RECERR.REC_OK;
		}
		#endregion
	}
}
