using System;
using System.IO;
using System.Configuration;
using ScanSoft.OmniPage.CSDK;
using Intuit.Engine.FormRecognition.OCRSDKAccess;

namespace Intuit.Engine.FormRecognition.OCRRecAPISDK
{
	/// <summary>
	/// A page object represents a single page in an image file.  
	/// It contains zones that refer to an area within a given image which contain
	/// various OCR filling methods.
	/// </summary>
	public  class RecPage : IOCRPage
	{
		#region Variables
		private bool	mDisposed;

		///<summary>Image handle</summary>
		private int		mImageHandle;
		///<summary>Page number</summary>
		private int		mPageIndex;
		///<summary>Page handle</summary>
		private int		mPageHandle;

		///<summary>Underlying user zones</summary>
		private OCRUserZones	mUserZones			= null;
		///<summary>Underlying removed lines</summary>
		private OCRLines		mRemovedLines		= null;
		#endregion Variables

		#region Construction/Destruction
		public RecPage(int imageHandle, int pageIndex)
		{
			mImageHandle = imageHandle;
			mPageIndex = pageIndex;
			InitPage();
		}

		~RecPage()
		{
			Dispose(false);
		}
		#endregion Construction/Destruction

		#region IDisposable Members
		public void Dispose()
		{
			Dispose(true);
		}
		#endregion

		#region Properties		
		///<summary>Retrieves the OCR engines page handle.</summary>
		internal int PageHandle
		{
			get {return mPageHandle;}
		}

		///<summary>Retrieves the OCR engines page index number (base one).</summary>
		internal int PageIndex
		{
			get {return mPageIndex;}
		}

		///<summary>Retrieves the OCR engines image handle.</summary>
		internal int ImageHandle
		{
			get {return mImageHandle;}
		}
		#endregion Properties		


		#region Methods
		/// <summary>
		/// The load must come first because it fills mPageHandle, which preprocessing then uses.
		/// Both steps run from the constructor, so a RecPage always holds a loaded, preprocessed
		/// page until it is disposed.
		/// </summary>
		private void InitPage()
		{
			// Load the specified page
			RAPI.SafeAPICall(RecAPI.kRecLoadImg(RAPI.SID, mImageHandle, out mPageHandle, mPageIndex),
				string.Format("Loading page {0}", mPageIndex));	

			// Let the engine decide what kind of page this is
			RAPI.SafeAPICall(RecAPI.kRecPreprocessImg(RAPI.SID, mPageHandle), 
				string.Format("Preprocessing page {0}",  mPageIndex));
		}
		#endregion Methods

		#region	IOCRPage
		/// <summary>
		///  This function is not really implmented for the OmniPage
		///  SDK.  Currently there are no erroneous conditions to 
		///  check.  In a production application the OCR zones could
		///  be verified.
		/// </summary>
		/// <returns>True</returns>
		public bool IsValidPage()
		{
			return true;
		}

		/// <summary>
		/// The page number within this page, zero based.
		/// </summary>
		public int PageNumber
		{
			get { return mPageIndex; }
		}

		/// <summary>
		/// Gets an object representing the image loaded.  This object gives
		/// access to all the image editting facilities provided by the vender.
		/// </summary>
		public IOCRImage Image
		{
			// Each access builds a new RecImage over the same image, page index and page handle.
			// Those handles stay owned by this page.
			get {return new RecImage(mImageHandle, mPageIndex, mPageHandle);}
		}

		/// <summary>
		///	Retrieves a collection of the image areas (zones) identified on the
		/// page as candidate areas for OCR recognition.  The results reflect the
		/// location of pre-form recognition locations.
		///	</summary>
		public IOCRZones OCRZones
		{
			get
			{
				// The user zone cache is filled before the OCR zones are copied. UserZones then
				// keeps returning that earlier snapshot until ClearUserZones or CreateUserZone
				// resets it.
				LoadUserZones();
				RAPI.SafeAPICall(RecAPI.kRecCopyOCRZones(mPageHandle), 
					"Copying OCR zones to user zones");

				int zoneCount;
				RAPI.SafeAPICall(RecAPI.kRecGetZoneCount(mPageHandle, out zoneCount), 
					"Getting zone count");

				OCRZones rzones = new OCRZones();

				int iii;
				ZONE	zone;
				RECT[]	rects;
				// Zone indexes run from 0 to zoneCount - 1. Info and layout are both read in
				// original image coordinates.
				for (iii = 0; iii < zoneCount; iii++)
				{
					RAPI.SafeAPICall(RecAPI.kRecGetZoneInfo(mPageHandle, IMAGEINDEX.IIDX_Original, out zone, iii), 
						string.Format("Getting zone {0} information", iii));
					RAPI.SafeAPICall(RecAPI.kRecGetZoneLayout(mPageHandle, IMAGEINDEX.IIDX_Original, out rects, iii), 
						string.Format("Getting zone {0} information", iii));
					rzones.Add(new RecOCRZone(zone, rects, mPageHandle));
				}

				return rzones;
			}
		}

		/// <summary>
		/// Clears all existing user zones.
		/// </summary>
		public void ClearUserZones()
		{
			// Dropping the cache makes the next UserZones call reload the zones from the engine.
			// That reload finds none after the delete.
			mUserZones = null;
			RAPI.SafeAPICall(RecAPI.kRecDeleteAllZones(mPageHandle), 
				string.Format("Clearing all zones"));
		}

		/// <summary>
		/// Creates a new zone for recognition of data.  Zones are either used in
		/// a template or after recognition for user zone recognition.  The language
		/// recognition is only used if Language Lock-Down is enabled in the 
		/// recognition options.
		/// </summary>
		/// <param name="left">Left zone location</param>
		/// <param name="top">Top zone location</param>
		/// <param name="right">Right zone location</param>
		/// <param name="bottom">Bottom zone location</param>
		/// <param name="zoneType">Type of OCR session. </param>
		public void CreateUserZone(int left, int top, int right, int bottom, ZoneCreationType zoneType)
		{
			// The cache is dropped first so the new zone shows up on the next UserZones call.
			mUserZones = null;
			ZONE zone = new ZONE();
			zone.rectBBox = new RECT();
			// Only Template and Auto are accepted. Any other value throws before the engine is
			// touched.
			switch (zoneType)
			{
				case ZoneCreationType.Template:
					zone.fm = FILLINGMETHOD.FM_COMB;
					zone.rm = RECOGNITIONMODULE.RM_ALPHANUMERIC;
					break;
				case ZoneCreationType.Auto:
					zone.fm = FILLINGMETHOD.FM_FLOWINGTEXT;
					zone.rm = RECOGNITIONMODULE.RM_OMNIFONT;
					break;
				default:
					throw new ArgumentOutOfRangeException("Invalid ZoneCreation Type");
			}
			// Coordinates go to the engine as given, in original image coordinates, with no check
			// that left < right or top < bottom.
			zone.rectBBox.left = left;
			zone.rectBBox.top = top;
			zone.rectBBox.right = right;
			zone.rectBBox.bottom = bottom;


			RAPI.SafeAPICall(RecAPI.kRecInsertZone(mPageHandle, IMAGEINDEX.IIDX_Original,
				ref zone, -1), "Creating new zone");
		}

		///<summary>Retrieves user zones otherwise known as template zones.</summary>
		public IOCRUserZones UserZones
		{
			get 
			{
				LoadUserZones();
				return mUserZones;
			}
		}

		/// <summary> 
		/// Locates zones in the current image.
		/// </summary> 
		/// <returns>True if success</returns> 
		public bool LocateZones()
		{
			// Failure is reported as false rather than through SafeAPICall. Only a RECERR of zero
			// counts as success.
			RECERR nRet = RecAPI.kRecLocateZones(RAPI.SID, mPageHandle );
			return ( nRet == 0 );
		}

		/// <summary> 
		///  Recognizes zones in the image.
		/// </summary> 
		/// <returns>True if success</returns> 
		public bool Recognize()
		{
			RECERR nRet = RecAPI.kRecRecognize(RAPI.SID, mPageHandle, null);
			return ( nRet == 0 );
		}

		/// <summary> 
		///  Converts the recognized results to an xml file.
		/// </summary> 
		/// <param name="filename">Destination file for converting results</param> 
		public void ConvertToXml(string filename)
		{
			// The output format has to be set on the session first, because the conversion call
			// below takes no format argument.
			RAPI.SafeAPICall(RecAPI.kRecSetDTXTFormat(RAPI.SID, DTXTOUTPUTFORMATS.OF_XMLFORMAT),
				"Setting XML recognition output type.");
			// File.Delete does not throw when the file is absent, so a first save works. An
			// existing file is removed before conversion writes to that path.
			File.Delete(filename);
			// The conversion takes an array of page handles. A one-element array converts only
			// this page.
			int[] pagehandle = new int[1];
			pagehandle[0] = mPageHandle;
			RAPI.SafeAPICall(RecAPI.kRecConvert2DTXT(RAPI.SID, ref pagehandle, filename),
				string.Format("Saving XML results to {0}", filename)); 
		}


		/// <summary> 
		///  Creates an automatic form template based on the current zones in the image.
		/// </summary> 
		public void CreateFormTemplate()
		{
			RAPI.SafeAPICall(RecAPI.kRecCreateFormTemplate(RAPI.SID, mPageHandle), 
				"Creating form template");
		}

		/// <summary> 
		///  Saves the form template to disk.  
		/// </summary> 
		/// <param name="filename">Destination template file.</param> 
		public void SaveFormTemplate(string filename)
		{
			RAPI.SafeAPICall(RecAPI.kRecSaveFormTemplate(RAPI.SID, mPageHandle, filename), 
				string.Format("Saving zone template to file {0}", filename));
		}

		/// <summary> 
		///  Applies a form template to the current image.  This will
		///  replace all the current zones if the given template 
		///  is valid.
		/// </summary> 
		/// <param name="filename">Source template to apply</param> 
		public void ApplyFormTemplate(string filename)
		{
			RAPI.SafeAPICall(RecAPI.kRecApplyFormTemplateFile(RAPI.SID, mPageHandle, filename), 
				string.Format("Applying form template file {0}",  filename));
		}

		/// <summary> 
		///  Removes lines in the form as a proprocess step to improve recognition. In the
		///  event of checkboxes touching the form lines this may improve the recognition 
		///  quality.
		/// </summary> 
		public IOCRLines RemoveLines()
		{
			// Line removal runs at most once per page. Later calls return the same cached list
			// without touching the image again.
			if (mRemovedLines == null)
			{
				RAPI.SafeAPICall(RecAPI.kRecLineRemoval(RAPI.SID, mPageHandle, null), 
					"Removing lines");
				mRemovedLines = new OCRLines();

				int lineCount;
				RAPI.SafeAPICall(RecAPI.kRecGetLineCount(mPageHandle, out lineCount), 
					"Getting removed line count");

				int iii;
				RLINE rline;
				for (iii = 0; iii < lineCount; iii++)
				{
					RAPI.SafeAPICall(RecAPI.kRecGetLineInfo(mPageHandle, IMAGEINDEX.IIDX_Original, out rline, iii),
						"Getting removed line info");
					// Line ends and width are in original image coordinates. The width cast to int
					// drops any fractional part.
					mRemovedLines.Add(new OCRLine(rline.start.x, rline.start.y, 
						rline.end.x, rline.end.y, (int) rline.width));
				}
			}

			return mRemovedLines;
		}

		/// <summary> 
		///  Saves the fields zones for the current page
		/// </summary> 
		/// <param name="filename">Destination for the data</param> 
		public void SaveZoneTemplate(string filename)
		{
			int zoneCount;
			RAPI.SafeAPICall(RecAPI.kRecGetZoneCount(mPageHandle, out zoneCount), 
				"Getting zone count");

			// This code must be called in order to save zone templates properly.
			if (zoneCount != 0)
			{
				RAPI.SafeAPICall(RecAPI.kRecSaveZones(mPageHandle, filename), 
					string.Format("Saving zones to file {0}", filename));
			}
			else
			{
				// With no user zones on the page, the engine's own OCR zones are saved instead, so
				// the file is written either way.
				RAPI.SafeAPICall(RecAPI.kRecSaveOCRZones(mPageHandle, filename), 
					string.Format("Saving zones to file {0}", filename));
			}
		}

		/// <summary> 
		///  Saves a area of the current image in a off screen image state which has 
		///  clean up and preprocess to save.
		/// </summary> 
		/// <param name="imgType">Image file type to save</param>
		/// <param name="filename">Destination for the data</param> 
		/// <param name="left">Left of image area</param> 
		/// <param name="top">Top of image area</param> 
		/// <param name="right">Right of image area</param> 
		/// <param name="bottom">Bottom of image area</param> 
		public void SaveImageArea(ImageType imgType, string filename, int left, int top, int right, int bottom)
		{
			IMF_FORMAT imgFormat;
			int outputImage;

			switch (imgType)
			{
				case ImageType.Tiff:
					imgFormat = IMF_FORMAT.IMF_TIFF;
					break;
				case ImageType.PDF:
					imgFormat = IMF_FORMAT.IMF_PDF;
					break;
				case ImageType.Jpeg:
					imgFormat = IMF_FORMAT.IMF_JPEG;
					break;
				case ImageType.BMP:
					imgFormat = IMF_FORMAT.IMF_BMP;
					break;
				default:
					throw new InvalidOperationException(string.Format("Unable to save image type {0}.", imgType));
			}

			// The area is taken from the original image, not the black/white one.
			RECT rect = new RECT();
			rect.left = left;
			rect.top = top;
			rect.right = right;
			rect.bottom = bottom;

			// The file is created, written and closed in that order, closed even when the write
			// fails. The handle from the open is valid only until the close.
			RAPI.SafeAPICall(RecAPI.kRecOpenImgFile(filename, out outputImage, 
				FILEOPENMODE.FOM_CREATE, imgFormat), 
				string.Format("Creating image file {0}", filename));

			try
			{
				RAPI.SafeAPICall(RecAPI.kRecSaveImgArea(RAPI.SID, outputImage, imgFormat, mPageHandle, 
					IMAGEINDEX.IIDX_Original, rect, false), 
					string.Format("Saving image area to {0}", filename));
			}
			finally
			{
				RAPI.SafeAPICall(RecAPI.kRecCloseImgFile(outputImage), "Error closing image file");
			}
		}

		///<summary>Convenience method to save an entire preprocessed image.</summary>
		private void SavePageImage(ImageType imgType, string filename, bool blackwhite)
		{
			// The flag only picks which engine image is written. The file type comes from imgType.
			IMAGEINDEX imgIndex;
			if (blackwhite)
				imgIndex = IMAGEINDEX.IIDX_BlackWhite;
			else
				imgIndex = IMAGEINDEX.IIDX_Original;

			IMF_FORMAT imgFormat;
			int outputImage;

			switch (imgType)
			{
				case ImageType.Tiff:
					imgFormat = IMF_FORMAT.IMF_TIFF;
					break;
				case ImageType.Jpeg:
					imgFormat = IMF_FORMAT.IMF_JPEG;
					break;
				case ImageType.PDF:
					imgFormat = IMF_FORMAT.IMF_PDF;
					break;
				default:
					throw new InvalidOperationException(string.Format("Unable to save image type {0}.", imgType));
			}

			RAPI.SafeAPICall(RecAPI.kRecOpenImgFile(filename, out outputImage, 
				FILEOPENMODE.FOM_CREATE, imgFormat), 
				string.Format("Creating image file {0}", filename));

			try
			{
				RAPI.SafeAPICall(RecAPI.kRecSaveImg(RAPI.SID, outputImage, imgFormat, mPageHandle, 
					imgIndex, false), 
					string.Format("Saving image to file {0}", filename));
			}
			finally
			{
				RAPI.SafeAPICall(RecAPI.kRecCloseImgFile(outputImage), "Error closing image file");
			}
		}

		/// <summary> 
		/// Saves an on-screen image (grayscale) to a file in 
		/// Tiff, Bitmap, Jpeg, Pdf, or PlainText format. 
		/// Retains the processing state. 
		/// </summary> 
		/// <param name="imgType">Image file type to save</param>
		/// <param name="filename">File to save the image</param>
		public void SaveImage(ImageType imgType, string filename)
		{
			SavePageImage(imgType, filename, false);
		}

		/// <summary> 
		/// Saves an on-screen image (black/white) to a file in 
		/// Tiff, Bitmap, Jpeg, Pdf, or PlainText format. 
		/// Retains the processing state. 
		/// </summary> 
		/// <param name="imgType">Image file type to save</param>
		/// <param name="filename">File to save the image</param>
		public void SaveBWImage(ImageType imgType, string filename)
		{
			SavePageImage(imgType, filename, true);
		}
		#endregion IOCRPage	

		#region Helper Methods
		/// <summary>
		/// Only an explicit Dispose frees the engine page. The finalizer path only marks the object
		/// disposed. Calls after the first do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if (!this.mDisposed)
			{
				//	Dispose managed and unmanaged resources.
				if (disposing)
				{
					// Zero means no page is held. It is reset after freeing so the handle is never
					// freed twice.
					if (mPageHandle != 0)
					{
						mUserZones = null;

						RAPI.SafeAPICall(RecAPI.kRecFreeImg(mPageHandle), 
							"Error closing page handle.");
						mPageHandle = 0;
					}
				}
			}
			mDisposed = true;
		}

		///<summary>Avoids loading user zones unless needed for pre-recognition work.</summary>
		private void LoadUserZones()
		{
			// The list is built once and cached. Code that changes zones sets mUserZones to null
			// to force a rebuild.
			if (mUserZones == null)
			{
				mUserZones = new OCRUserZones();

				int zoneCount;
				RAPI.SafeAPICall(RecAPI.kRecGetZoneCount(mPageHandle, out zoneCount), 
					"Getting zone count");

				int iii;
				ZONE	zone;
				for (iii = 0; iii < zoneCount; iii++)
				{
					RAPI.SafeAPICall(RecAPI.kRecGetZoneInfo(mPageHandle,
						IMAGEINDEX.IIDX_Original, out zone, iii), 
						string.Format("Getting zone {0} information", iii));
					mUserZones.Add(new RecUserZone(zone));
				}
			}
		}
		#endregion Helper Methods
	}
}
