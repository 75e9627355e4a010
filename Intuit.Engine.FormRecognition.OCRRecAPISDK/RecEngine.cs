/*
 * Implements BaseEngine on top of RecAPI. Init lazily sets the license, starts the engine, loads
 * settings and sets the static RAPI flag; each operation calls it first, so callers need no set-up
 * order. ReleaseEngine deletes the temporary dictionary, shuts scanning and the engine down and
 * clears the flag, so the next Init repeats set-up; ReInitializeEngine only releases.
 * InitDictionary resets the user dictionary, then loads the configured one and turns on spelling.
 * DoSaveImagesToPDF appends every page of each source image to one PDF and closes it in all cases.
 */
using System;
using System.IO;
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using ScanSoft.OmniPage.CSDK;

namespace Intuit.Engine.FormRecognition.OCRRecAPISDK
{
	public class RecEngine : BaseEngine
	{
		// Placeholders for the OEM license codes issued with the OCR SDK.
		private const uint LicenseCode1 = 0u;
		private const uint LicenseCode2 = 0u;

		/// <summary>
		/// Path returned by LoadOCRDictionary; null until a dictionary is loaded, and
		/// File.Exists(null) returns false, so release skips deletion then.
		/// </summary>
		private string tempOCRDictionary;

		public RecEngine()
        {
		}

        private bool Init()
        {
             // The flag is static in RAPI, so all RecEngine instances share one set-up.
             if (RAPI.EngineInitialized) 
				return true;

            RAPI.SafeAPICall(RecAPI.kRecSetLicense(LicenseFilename, LicenseCode1, LicenseCode2), "Initializing OCR license");
            RECERR ec = RecAPI.kRecInit(BaseEngine.CompanyName, BaseEngine.ProductName);
            // Besides 0, code 312324 also counts as success; any other code calls kRecQuit before
            // throwing, so a later Init starts again from scratch.
            switch (ec)
            {
                case 0:
                case (RECERR)312324:
                    LoadSettingsFile();
                    RAPI.EngineInitialized = true;
                    break;
                default:
                    RecAPI.kRecQuit();
                    throw new InvalidOperationException(string.Format("Unable to initialize the RecAPI.  {0}", ec));
            }

			// Failure throws, so this returns true whenever it returns.
			return RAPI.EngineInitialized;
        }

        private void LoadSettingsFile()
		{
			// An empty settings filename skips loading.
			if(this.SettingsFilename != string.Empty)
			{
				RAPI.SafeAPICall(RecAPI.kRecLoadSettings(RAPI.SID, this.SettingsFilename), string.Format("Loading settings file {0}", this.SettingsFilename));
			}
		}

        protected override IOCRDocument CreateDoc()
        {
			Init();
            return new RecDocument(mOnGetPassword);
        }

		public override int GetImageFileCount( string imageFilename )
		{
			Init();
			// No password callback is given here; the document is disposed once the count is read.
			using (IOCRDocument doc = new RecDocument(null))
			{
				doc.LoadImage(imageFilename);
				return doc.PageCount;
			}
		}

        protected override void InitDictionary()
        {
			Init();
			// Need to switch back to main user dictionary before adding in temporary one
			RAPI.SafeAPICall(RecAPI.kRecSetUserDictionary(RAPI.SID, null, null), "Resetting user dictionary");
			// With no dictionary filename the engine is left with the reset dictionary and
			// spelling settings unchanged.
			if (UserDictionaryFilename != string.Empty)
			{
				tempOCRDictionary = LoadRecUserDictionary.LoadOCRDictionary(UserDictionaryFilename);
				RAPI.SafeAPICall(RecAPI.kRecSetSpellLanguage(RAPI.SID, LANGUAGES.LANG_AUTO), "Setting language to auto");
				RAPI.SafeAPICall(RecAPI.kRecSetSpell(RAPI.SID, true), "Setting spell");
				RAPI.SafeAPICall(RecAPI.kRecSetSpellCorrection(RAPI.SID, true), "Setting spell correction");
			} 
        }

        protected override void ReleaseEngine()
        {
			if (File.Exists(tempOCRDictionary)) 
				File.Delete(tempOCRDictionary);
            // These return codes are not checked, so release does not throw from them.
            RecAPI.kRecScanQuit();
            RecAPI.kRecCloseMaintenanceUD(RAPI.SID);
            RecAPI.kRecQuit();
			// Cleared so the next Init licenses and starts the engine again.
			RAPI.EngineInitialized = false;
        }

        protected override void DoSaveImagesToPDF(string[] sourceImages, string outputPDFFileName)
        {
            Init();
			// First create pdf file.
			int fileHandle = 0;
			// The same PDF format must be passed to kRecSaveImg below.
			RAPI.SafeAPICall(RecAPI.kRecOpenImgFile(outputPDFFileName, ref fileHandle, FILEOPENMODE.FOM_CREATE, IMF_FORMAT.IMF_PDF), string.Format("Creating image file {0}", outputPDFFileName));
			try
			{
				foreach (string imageFile in sourceImages) 
				{
					using (IOCRDocument doc = new RecDocument(mOnGetPassword))
					{
						doc.LoadImage(imageFile);
						// Each page is written with image index 1, the same index the other
						// classes use.
						foreach (RecPage page in doc.Pages)
							RAPI.SafeAPICall(RecAPI.kRecSaveImg(RAPI.SID, fileHandle, IMF_FORMAT.IMF_PDF, page.PageHandle, (IMAGEINDEX)1, true), 
								string.Format("Saving image to file {0}", imageFile));
					}
				}
			}
			finally
			{
				// Closed even when a source image fails, so the handle is never left open.
				RAPI.SafeAPICall(RecAPI.kRecCloseImgFile(fileHandle), "Error closing image file");
			}
		}

        protected override void ReInitializeEngine()
        {
			// Set-up is lazy: the next call that runs Init restarts the engine.
			ReleaseEngine();
        }

        protected override IOCRScanners CreateScanners()
        {
            Init();
            return new RecScanners();
        }
    }
}
