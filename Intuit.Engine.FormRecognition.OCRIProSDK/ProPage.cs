using System;
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using Intuit.Engine.FormRecognition.OCRShared;
using IProPlus;

namespace Intuit.Engine.FormRecognition.OCRIProSDK
{		
	/// <summary>
	/// IProPlus OCR Page object.
	/// </summary>
	public class ProPage : Intuit.Engine.FormRecognition.OCRSDKAccess.IOCRPage, IDisposable
	{
		private bool mDisposed = false;
		private IProPlus.Page mPage;
		/// <summary>
		/// Starts valid and is set false only when LocateZones fails; nothing sets it back to true.
		/// </summary>
		private bool mIsValidPage = true;

		/// <summary>
		/// Constructor which accepts an iProPlus page.
		/// </summary>
		/// <param name="page"></param>
		public ProPage(IProPlus.Page page)
		{
			if(page == null)
			{
				throw new ArgumentNullException("page");		
			}
			mPage= page;
		}

		/// <summary>
		/// Destructor.
		/// </summary>
		~ProPage()
		{
			Dispose(false);
		}

		#region IDisposable Members

		/// <summary>
		/// Dispose Method.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		#endregion

		#region IOCRPage Members

		/// <summary>
		/// Returns the number of OCRZones in the Page.
		/// </summary>
		public int OCRZoneCount
		{
			get
			{

				return mPage.OCRZones.Count;
			}
		}

		/// <summary>
		/// Returns false if locating the zones of the page failed.
		/// </summary>
		public bool IsValidPage()
		{
			return mIsValidPage;
		}

		/// <summary>
		/// Returns a collection of all of the Page's OCRZones.
		/// </summary>
		public IOCRZones OCRZones
		{
			get
			{
				// Each read builds new ProOCRZone wrappers that refer to the page by index, so a
				// zone's index shifts if the engine's zone list changes.
				OCRZones zones = new OCRZones();

				for(int i = 0; i < mPage.OCRZones.Count; i++)
				{
					ProOCRZone pZone = new ProOCRZone(mPage, i);
					zones.Add(pZone);
				}
				return zones;
			}
		}

		/// <summary>
		/// Returns an IOCRImage object which represents the content type of the Image.
		/// </summary>
		public IOCRImage Image
		{
			get
			{
				return new ProImage(mPage);
			}
		}

		/// <summary>
		/// Creates a form template from the page. Used in conjunction with the SaveFormTemplate
		/// and ApplyFormTemplate method.
		/// </summary>
		public void CreateFormTemplate()
		{
			mPage.CreateFormTemplate();
		}

		/// <summary>
		/// After creating a form template via the CreateFormTemplate() method, save it to a file.
		/// </summary>
		/// <param name="filename"></param>
		public void SaveFormTemplate(string filename)
		{
			mPage.SaveFormTemplate(filename, false);
		}

		/// <summary>
		/// After saving a form template, you may want to apply it to other Document images. This method
		/// is used to accomplish this.
		/// </summary>
		/// <param name="filename"></param>
		public void ApplyFormTemplate(string filename)
		{			
			mPage.ApplyFormTemplate(filename, false);
		}

		/// <summary>
		/// After creating a form template via the CreateFormTemplate() method and applying it to another page,
		/// the LocateZones method is called to locate the text in the template.
		/// </summary>
		public bool LocateZones()
		{
			try
			{
				mPage.LocateZones();

				// Every user zone is switched to the multiple-module setting after locating, which
				// overrides the barcode module set for Template zones in CreateUserZone.
				foreach(IProPlus.UserZone z in mPage.UserZones)
					z.Module = IProPlus.tagRECOGNITIONMODULE.IMGMOD_MULTIPLE;
			}
			catch
			{
				this.mIsValidPage = false;
				return false;
			}
			return true;
		}

		/// <summary>
		/// This method simply OCR's the content of the Page.
		/// </summary>
		public bool Recognize()
		{
			// Always returns true; an engine failure surfaces as an exception rather than false.
			mPage.Recognize();
			
            return true;
		}

		/// <summary>
		/// This method converts the content of a page which has been OCR'ed to XML.
		/// </summary>
		/// <param name="filename"></param>
		public void ConvertToXml(string filename)
		{
			mPage.ConvertToDirectTXT(filename, IProPlus.tagDTXTOUTPUTFORMATS.DTXTOUTF_XML);
		}

		/// <summary>
		/// Clears all UserZone objects
		/// </summary>
		public void ClearUserZones()
		{
			mPage.UserZones.RemoveAll();
		}

		/// <summary>
		/// Creates IProPlus UserZones in the Page.
		/// If used in conjuction the <see cref="IOCRUserZone"/> and <see cref="IOCRUserZones"/>
		/// properties, you can modify the properties of zones already defined.
		/// </summary>
		public void CreateUserZone(int left, int top, int right, int bottom, Intuit.Engine.FormRecognition.OCRSDKAccess.ZoneCreationType zoneType)
		{
			// The zone is added before the type is checked, so an invalid zoneType throws with an
			// empty zone already left in UserZones.
			IProPlus.UserZone z = mPage.UserZones.Add(IProPlus.tagZONETYPE.ZT_RECT, -1);

			switch (zoneType)
			{
				case Intuit.Engine.FormRecognition.OCRSDKAccess.ZoneCreationType.Auto:
					z.FillingMethod = IProPlus.tagFILLINGMETHOD.FM_AUTOMATIC_SIMPLE;
					z.Module = IProPlus.tagRECOGNITIONMODULE.IMGMOD_MULTIPLE;
					break;

				case Intuit.Engine.FormRecognition.OCRSDKAccess.ZoneCreationType.Template:
					// Template zones use checkbox filling with the barcode module, which
					// LocateZones later replaces.
					z.FillingMethod = IProPlus.tagFILLINGMETHOD.FM_CHECKBOX_RECOGNITION;
					z.Module = IProPlus.tagRECOGNITIONMODULE.IMGMOD_BARCODE;
					break;
                default:
                    throw new System.ArgumentOutOfRangeException("Invalid ZoneCreation Type");
			}

			IProPlus.IPRORECT rect;
			rect.left = left;
			rect.top = top;
			// Bounds are inclusive, so left 10 and right 19 give a width of 10; right less than
			// left yields a width of zero or less.
			rect.Width = (right - left) + 1;
			rect.Height = (bottom - top) + 1;

			z.AddRect(ref rect);
		}

		public IOCRUserZones UserZones
		{
			get
			{
				// Returns new wrappers on every read, so changes made through them act on the
				// engine zones but the collection itself is not kept.
				OCRUserZones zones = new OCRUserZones();

				foreach(IProPlus.UserZone zone in mPage.UserZones)
					zones.Add(new ProUserZone(zone));

				return zones;
			}
		}

		/// <summary>
		/// Saves the Page UserZones (along with the TemplateSettings for the zone) as a template
		/// </summary>
		/// <param name="filename">The filename</param>
		public void SaveZoneTemplate(string filename)
		{
			mPage.UserZones.SaveTemplate(filename, true);
		}

		/// <summary>
		/// Returns the page number of the Page object.
		/// </summary>
		public int PageNumber
		{
			get
			{
				return mPage.PageNumber;
			}
		}

		/// <summary>
		/// Given page area coordinates and an ImageType in various image formats,
		/// this method saves a cropped image.
		/// </summary>
		/// <param name="imgType">The type of image to save.</param>
		/// <param name="filename">The filename to save the image.</param>
		/// <param name="left">The left bound of the selected portion of the page.</param>
		/// <param name="top">The top bound of the selected portion of the page.</param>
		/// <param name="right">The right bound of the selected portion of the page.</param>
		/// <param name="bottom">The bottom bound of the selected portion of the page.</param>
		public void SaveImageArea(ImageType imgType, string filename, int left, int top, int right, int bottom)
		{
			IProPlus.IPRORECT rect;
			rect.left = left;
			rect.top = top;
			// Same inclusive bounds as CreateUserZone: top 0 and bottom 99 give a height of 100.
			rect.Width = (right - left) + 1;
			rect.Height = (bottom - top) + 1;

			switch (imgType)
			{
				case Intuit.Engine.FormRecognition.OCRSDKAccess.ImageType.Tiff:
					mPage.SaveImageArea(filename, IProPlus.tagIMF_FORMAT.IMF_TIF, ref rect, IProPlus.tagIMAGEINDEX.IMAGE_INDEX_NATIVE, false);
					break;
				case Intuit.Engine.FormRecognition.OCRSDKAccess.ImageType.Gif:
					mPage.SaveImageArea(filename, IProPlus.tagIMF_FORMAT.IMF_GIF, ref rect, IProPlus.tagIMAGEINDEX.IMAGE_INDEX_NATIVE, false);
					break;
				case Intuit.Engine.FormRecognition.OCRSDKAccess.ImageType.Png:
					mPage.SaveImageArea(filename, IProPlus.tagIMF_FORMAT.IMF_PNG, ref rect, IProPlus.tagIMAGEINDEX.IMAGE_INDEX_NATIVE, false);
					break;
				case Intuit.Engine.FormRecognition.OCRSDKAccess.ImageType.BMP:
					mPage.SaveImageArea(filename, IProPlus.tagIMF_FORMAT.IMF_BMP, ref rect, IProPlus.tagIMAGEINDEX.IMAGE_INDEX_NATIVE, false);
					break;
				default:
					// Only Tiff, Gif, Png and BMP are supported; any other ImageType throws before
					// anything is written.
					throw new System.InvalidOperationException(String.Format("Unable to save image type {0}.", imgType));
			}
		}

		/// <summary>
		/// Save the colored image to the data model filename.
		/// </summary>
		/// <param name="filename"></param>
		public void SaveImage(ImageType imgType, string filename)
		{
			this.SavePageImage(imgType, filename, false);
		}

		/// <summary>
		/// Save the black and white image to the data model filename.
		/// </summary>
		/// <param name="filename"></param>
		public void SaveBWImage(ImageType imgType, string filename)
		{
			this.SavePageImage(imgType, filename, true);
		}

		/// <summary>
		/// Saves the current page image.
		/// </summary>
		/// <param name="imgType">The type of image to save.</param>
		/// <param name="filename">The filename to save the image.</param>
		/// <param name="blackwhite">Saves the black and white image.</param>
		private void SavePageImage(ImageType imgType, string filename, bool blackwhite)
		{
			tagIMAGEINDEX index;

			// The black and white image is taken from the second image slot; the colour image is
			// the native one.
			if(blackwhite)
				index = tagIMAGEINDEX.IMAGE_INDEX_SECOND;
			else
				index = tagIMAGEINDEX.IMAGE_INDEX_NATIVE;

			switch (imgType)
			{
				case Intuit.Engine.FormRecognition.OCRSDKAccess.ImageType.Tiff:
					mPage.SaveImage(filename, IProPlus.tagIMF_FORMAT.IMF_TIF, index, false);
					break;
				case Intuit.Engine.FormRecognition.OCRSDKAccess.ImageType.Gif:
					mPage.SaveImage(filename, IProPlus.tagIMF_FORMAT.IMF_GIF, index, false);
					break;
				case Intuit.Engine.FormRecognition.OCRSDKAccess.ImageType.Png:
					mPage.SaveImage(filename, IProPlus.tagIMF_FORMAT.IMF_PNG, index, false);
					break;
				case Intuit.Engine.FormRecognition.OCRSDKAccess.ImageType.PDF:
					mPage.SaveImage(filename, IProPlus.tagIMF_FORMAT.IMF_PDF, index, false);
					break;
				default:
					throw new System.InvalidOperationException(String.Format("Unable to save image type {0}.", imgType));
			}
		}

		/// <summary>
		/// Removes the lines from the image which was loaded into memory and returns
		/// them as OCRLine instances.
		/// </summary>
		public IOCRLines RemoveLines()
		{
			OCRLines lines = new OCRLines();

			IProPlus.RemovedLines removedlines;
			removedlines = mPage.RemoveLines();

			OCRLine line;
			foreach(IProPlus.RemovedLine pline in removedlines)
			{
				// Each removed ruling line is copied into an OCRLine, so the result does not
				// depend on the engine's collection.
				line = new OCRLine( pline.StartX, pline.StartY, pline.EndX, pline.EndY, pline.Width);
				lines.Add(line);
			}
			return lines;
		}

		#endregion

		/// <summary>
		/// Clean-up.
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{			
			if(!mDisposed)
			{
				if (disposing)
				{
					// Only drops the reference; the page itself remains owned by its document.
					if(this.mPage != null) 
					{
						this.mPage = null;
					}		
				}
			}
			
			mDisposed = true;
		}
	}
}
