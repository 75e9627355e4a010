using System;
using System.IO;
using System.Text;
using OCRSDKAccess = Intuit.Engine.FormRecognition.OCRSDKAccess;
using OCRShared = Intuit.Engine.FormRecognition.OCRShared;
using ScanSoft.OmniPage.CSDK;

namespace Intuit.Engine.FormRecognition.OCRRecAPISDK
{
	public class RecDocument : OCRSDKAccess.IOCRDocument, IDisposable
	{
		private const string cDocumentOpenPasswordText = "password";
		private const string cCopyPermissionPasswordText = "Copy Permission password";
		private int mImageHandle = 0;
		private int mPageCount = 0;
		private OCRSDKAccess.IOCRPages mPages = null;
		private OCRSDKAccess.OCRGetPassword mOnGetPassword;

		public RecDocument(OCRSDKAccess.OCRGetPassword onGetPassword)
		{
			this.mOnGetPassword = onGetPassword;
		}

		~RecDocument()
		{
			Dispose(false);
		}

		bool mDisposed = false;
		protected virtual void Dispose(bool disposing)
		{
			if (!mDisposed)
			{
				// Only the disposing path releases the pages and the image handle.
				if (disposing)
				{
					if (this.mImageHandle != 0)
					{
						// if the pages object exists then dispose of it
						if (this.mPages != null)
						{
							mPages.Dispose();
							mPages = null;
							this.mPageCount = 0;
						}

						RAPI.SafeAPICall(RecAPI.kRecCloseImgFile(this.mImageHandle), "Error closing image file");
						this.mImageHandle = 0;
					}
				}
			}

			mDisposed = true;
		}

		public void LoadImage(string filename)
		{
			RECERR recErr = RAPI.SafeAPICall(RecAPI.kRecOpenImgFile(filename, ref this.mImageHandle, FILEOPENMODE.FOMD_READ, IMF_FORMAT.IMF_UNKNOWN), ("Unable to open image file " + filename));
			// Only an invalid-PDF-password result leads to prompting; the handle filled by this
			// open is then used for the password and the page count.
			if (recErr == RECERR.RECERR_INVALIDPDFPASSWORD)
			{
				ResolvePassword(filename);
			}

			RAPI.SafeAPICall(RecAPI.kRecGetImgFilePageCount(this.mImageHandle, ref this.mPageCount), "Error accessing page count.");
		}

		void ResolvePassword(string filename)
		{
			// abort if user ignored our request to provide the missing password
			if (mOnGetPassword == null) return;

			string filenameFriendly = System.IO.Path.GetFileName(filename);
			// initial prompt message for the 1st password prompt
			string reason = cDocumentOpenPasswordText;

			ENCRYPT_LEVEL encryption;
			RAPI.SafeAPICall(RecAPI.kRecGetPDFEncLevel(this.mImageHandle, out encryption),
				"Error determining PDF password protection level.");

			// 40-bit RC4 switches the prompt to the copy-permission wording; every other level
			// keeps the plain password wording.
			if (encryption == ENCRYPT_LEVEL.ENCRYPT_LEVEL_40BIT_RC4)
			{
				reason = cCopyPermissionPasswordText;
			}
			string prompt = String.Format(
				"The file '{0}' is {1} protected.  Please enter the password below.",
					filenameFriendly,
					reason);

			RECERR recErr;
			string password;
			byte[] passwordUTF8;
			bool success = false;

			// 1 + 2 chances to enter a valid password
			for (int i=0; i<3; i++)
			{
				// abort if user cancels entering the password
				if (!mOnGetPassword(prompt, out password)) break;

				// NOTE:
				// source is english -> no conversion needed
				passwordUTF8 = Encoding.ASCII.GetBytes(password);

				recErr = RAPI.SafeAPICall(RecAPI.kRecSetPdfPassword(this.mImageHandle, passwordUTF8),
					"Error setting PDF password.");

				// continue ouside of 3-chances loop if password is correct
				if (recErr != RECERR.RECERR_INVALIDPDFPASSWORD)
				{
					success = true;
					break;
				}

				// ask again if password is invalid
				prompt = "The password entered was incorrect.  Please try again.";
			}

			// prompt failed?
			if (!success)
			{
				string msg = String.Format(
					"The password provided for file '{0}' was incorrect.  Source Doc Auto-Entry cannot open the file.",
					filenameFriendly);

				throw new OCRShared.OCRUserException(msg);
			}
		}

		/// <summary>
		/// The number of pages in the loaded image file.
		/// </summary>
		public int PageCount
		{
			get { return this.mPageCount; }
		}

		public OCRSDKAccess.IOCRPages Pages
		{
			get
			{
				// Pages are built once from mPageCount and cached, so LoadImage must run first.
				// Before that the collection is empty.
				if (this.mPages == null)
				{
					// create page objects
					OCRSDKAccess.OCRPages pages = new OCRSDKAccess.OCRPages();
					for (int i = 0; i < mPageCount; ++i)
					{
						// Each page shares mImageHandle, which is why Dispose releases the pages
						// before closing the file.
						pages.Add(new RecPage(mImageHandle, i));
					}
					this.mPages = pages;
				}

				return mPages;
			}
		}

		public bool DespeckleMode
		{
			get { throw new InvalidOperationException("Not implemented."); }
			set { throw new InvalidOperationException("Not implemented."); }
		}

		public void LoadSettings()
		{
		}

		public void InitializeDictionary()
		{
		}

		public void Dispose()
		{
			Dispose(true);
		}
	}
}
