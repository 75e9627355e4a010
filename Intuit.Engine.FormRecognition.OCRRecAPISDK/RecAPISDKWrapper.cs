/*
 * Builds an OCR user dictionary from a terms file and routes engine return codes through one
 * shared error check. LoadOCRDictionary opens dictionary maintenance, adds each distinct word
 * under one section with a type flag, saves the result to a temporary file and closes maintenance.
 * It then makes that file the active user dictionary and returns its path so the caller can delete
 * it later. RAPI holds the read-only session id and the engine-initialized flag that RecEngine
 * shares, and passes every wrapped call through CheckRecError, which returns allowed codes and
 * throws on the rest.
 */
using System;
using ScanSoft.OmniPage.CSDK;
using System.Collections;
using System.IO;
using System.Text;
using Intuit.Engine.FormRecognition.OCRSDKAccess;

namespace Intuit.Engine.FormRecognition.OCRRecAPISDK
{
	public class LoadRecUserDictionary
	{
		#region constructor
		private LoadRecUserDictionary()
		{}
		#endregion

		public static string LoadOCRDictionary(string dictionaryTermsFile)
		{
			// Maintenance must be open before kRecAddItemUD is used; it is closed only after the
			// save, and the file is activated only after that.
			RAPI.SafeAPICall(RecAPI.kRecOpenMaintenanceUD(RAPI.SID), "Opening user dictionary maintenance");
			uint wordType;
			Dictionary userDictionary = LoadDictionaryXml.LoadDictionaryTerms(dictionaryTermsFile);

			string sectionName = "UserWords";

			// Tracks words already added so a word repeated within or across sections is added
			// once, with the type of its first occurrence; IndexOf is a linear scan.
			ArrayList addedWords = new ArrayList();

			foreach (DictionarySection dictionarySection in userDictionary.Section) 
				foreach (DictionarySectionWord word in dictionarySection.Word) 
					if (addedWords.IndexOf(word.Value) < 0)
					{
						// Picky maps to flag 0 and Normal to 1; any other type throws and stops
						// the load.
						switch (word.Type)
						{
							case DictionarySectionWordType.Picky:
								wordType = 0;
								break;
							case DictionarySectionWordType.Normal:
								wordType = 1;
								break;
							default:
								throw new InvalidOperationException(string.Format("Unhandled dictionary word type {0}.", word.Type));
						}
						RAPI.SafeAPICall(RecAPI.kRecAddItemUD(RAPI.SID, sectionName, word.Value, wordType), "Adding word to user dictionary");                        
						addedWords.Add(word.Value);
					}

			// GetTempFileName creates an empty file that kRecSaveUD then writes; RecEngine deletes
			// it at release.
			string tempFileName = Path.GetTempFileName();
			RAPI.SafeAPICall(RecAPI.kRecSaveUD(RAPI.SID, tempFileName, false), string.Format("Saving user dictionary to {0}", tempFileName));
			RAPI.SafeAPICall(RecAPI.kRecCloseMaintenanceUD(RAPI.SID), "Closing user dictionary maintenance");

			// The section name must match the one the words were added under.
			RAPI.SafeAPICall(RecAPI.kRecSetUserDictionary(RAPI.SID, tempFileName, sectionName), "Setting user dictionary");
			return tempFileName;
		}
	}

	public class RAPI
	{
		private static int mSID = 0;

		private static bool mEngineInitialized = false;

		public static bool EngineInitialized
		{
			get { return RAPI.mEngineInitialized; }
			set { RAPI.mEngineInitialized = value; }
		}

		public static int SID 
		{
			get { return mSID; }
		}

		private RAPI()
		{}

		/// <summary>
		/// Defaults ignorePassword to true, so a missing PDF password comes back as a code instead
		/// of an exception.
		/// </summary>
		public static RECERR SafeAPICall(RECERR rc, string errormsg)
		{
			return SafeAPICall(rc, errormsg, true);
		}

		public static RECERR SafeAPICall(RECERR rc, string errormsg, bool ignorePassword)
		{
			return CheckRecError(rc, errormsg, ignorePassword);
		}

		/// <param name="ignorePassword">If true then an indication that a password is needed will
		/// be returned rather than throwing an exception (in cases where it is expected that
		/// the password will be given at some later time).</param>
		public static RECERR CheckRecError(RECERR rc, string errormsg, bool ignorePassword)
		{
			// RSD_NO_MORE_PAGES is returned whatever ignorePassword is, so callers can detect the
			// end of pages without catching.
			if (rc == RECERR.RSD_NO_MORE_PAGES)
			{
				return rc;
			}
			else if (!(rc == 0 || (rc == RECERR.RECERR_INVALIDPDFPASSWORD && ignorePassword)))
			{
				// Details from both kRecGetErrorInfo and kRecGetLastError are put into the
				// exception message alongside the caller's text and the raw code.
				int ErrorCode = 0;
				String ExplanationOfError = null;
				RETCODEINFO retcodeinfo = RecAPI.kRecGetErrorInfo(rc, ref ExplanationOfError);
				StringBuilder Desc = new StringBuilder();
				RecAPI.kRecGetLastError(ref ErrorCode, Desc);
				throw new InvalidOperationException(string.Format("RecAPI Error: {0}.  {1}-{2}-{3}-{4}", errormsg, rc, ErrorCode, retcodeinfo, Desc.ToString()));
			}

			return rc;
		}

	} // RAPI
} // Intuit.Engine.FormRecognition.OCRRecAPISDK
