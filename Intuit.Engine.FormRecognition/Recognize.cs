using System;
using Intuit.Engine.FormRecognition.Recognition;
using Intuit.Engine.FormRecognition.OCRShared;
using Intuit.Engine.FormRecognition.Interface;

namespace Intuit.Engine.FormRecognition
{
	/// <summary>
	/// Summary description for Recognize.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.Guid("FDE1B078-B654-4bf0-8CC1-DD54C51346A3")]
	public class Recognize : Intuit.Engine.FormRecognition.Interface.IRecognize
	{
		/// <summary>
		/// Recognition Processor
		/// </summary>
		private RecognitionProcessor mRecognitionProcessor;

		/// <summary>
		/// Reference to client's progress object.
		/// </summary>
		private IProgress mProgress;

		/// <summary>
		/// Last exception that occurred, or null if none.
		/// </summary>
		private System.Exception mLastException;

		/// <summary>
		/// Client's permission access interface
		/// </summary>
		private IPermissionAccess mPermissionAccess = null;

		/// <summary>
		/// Constructor
		/// Create recognition processor and hook up its progress delegates
		/// </summary>
		public Recognize()
		{
			// Create recognition processor
			mRecognitionProcessor = new RecognitionProcessor();

			// Set recognition processor's progress delegates
			mRecognitionProcessor.Progress.OnProgressSetTotalPages = new ProgressSetTotalPages(SetTotalPages);
			// All progress callbacks route through this instance so they can be dropped silently
			// when no client progress object is set.
			mRecognitionProcessor.Progress.OnProgressStartPage = new ProgressStartPage(StartPage);
			mRecognitionProcessor.Progress.OnProgressEndPage = new ProgressEndPage(EndPage);
			mRecognitionProcessor.Progress.OnProgressSetDocumentCount = new ProgressSetDocumentCount(SetDocumentCount);
			mRecognitionProcessor.Progress.OnProgressStartDocument = new ProgressStartDocument(StartDocument);
			mRecognitionProcessor.Progress.OnProgressEndDocument = new ProgressEndDocument(EndDocument);
			mRecognitionProcessor.Progress.OnProgressSetDocumentPageCount = new ProgressSetDocumentPageCount(SetDocumentPageCount);
			mRecognitionProcessor.Progress.OnProgressStartDocumentPage = new ProgressStartDocumentPage(StartDocumentPage);
			mRecognitionProcessor.Progress.OnProgressEndDocumentPage = new ProgressEndDocumentPage(EndDocumentPage);
			mRecognitionProcessor.Progress.OnProgressSetActionMessage = new ProgressSetActionMessage(SetActionMessage);
			mRecognitionProcessor.Progress.OnProgressSetPageOCRPercentage = new ProgressSetPageOCRPercentage(SetPageOCRPercentage);
			mRecognitionProcessor.Progress.OnProgressComplete = new ProgressComplete(Complete);
		}

		/// <summary>
		/// Set total pages, client's progess interface
		/// </summary>
		/// <param name="pagecount"></param>
		public void SetTotalPages(int pagecount)
		{
			// mProgress is null outside RecognizeImagesWithProgress and when the client passed
			// null, so every forwarder must check it.
			if(!System.Object.ReferenceEquals(mProgress, null))
			{
				mProgress.SetTotalPages(pagecount);
			}
		}

		/// <summary>
		/// Start page, client's progess interface
		/// </summary>
		/// <param name="page"></param>
		public void StartPage(int page)
		{
			if(!System.Object.ReferenceEquals(mProgress, null))
			{
				mProgress.StartPage(page);
			}
		}

		/// <summary>
		/// End page, client's progess interface
		/// </summary>
		/// <param name="page"></param>
		public void EndPage(int page)
		{
			if(!System.Object.ReferenceEquals(mProgress, null))
			{
				mProgress.EndPage(page);
			}
		}

		/// <summary>
		/// Set document count, client's progess interface
		/// </summary>
		/// <param name="doccount"></param>
		public void SetDocumentCount(int doccount)
		{
			if(!System.Object.ReferenceEquals(mProgress, null))
			{
				mProgress.SetDocumentCount(doccount);
			}
		}

		/// <summary>
		/// Start document, client's progess interface
		/// </summary>
		/// <param name="docnum"></param>
		/// <param name="docname"></param>
		public void StartDocument(int docnum, string docname)
		{
			if(!System.Object.ReferenceEquals(mProgress, null))
			{
				mProgress.StartDocument(docnum, docname);
			}
		}

		/// <summary>
		/// End document, client's progess interface
		/// </summary>
		/// <param name="docnum"></param>
		/// <param name="docname"></param>
		public void EndDocument(int docnum, string docname)
		{
			if(!System.Object.ReferenceEquals(mProgress, null))
			{
				mProgress.EndDocument(docnum, docname);
			}
		}

		/// <summary>
		/// Set document page count, client's progess interface
		/// </summary>
		/// <param name="pagecount"></param>
		public void SetDocumentPageCount(int pagecount)
		{
			if(!System.Object.ReferenceEquals(mProgress, null))
			{
				mProgress.SetDocumentPageCount(pagecount);
			}
		}

		/// <summary>
		/// Start document page, client's progess interface
		/// </summary>
		/// <param name="page"></param>
		public void StartDocumentPage(int page)
		{
			if(!System.Object.ReferenceEquals(mProgress, null))
			{
				mProgress.StartDocumentPage(page);
			}
		}

		/// <summary>
		/// End document page, client's progess interface
		/// </summary>
		/// <param name="page"></param>
		public void EndDocumentPage(int page)
		{
			if (!System.Object.ReferenceEquals(mProgress, null))
			{
				mProgress.EndDocumentPage(page);
			}
		}

		/// <summary>
		/// Set action message, client's progess interface
		/// </summary>
		/// <param name="action"></param>
		public void SetActionMessage(string action)
		{
			if(!System.Object.ReferenceEquals(mProgress, null))
			{
				mProgress.SetActionMessage(action);
			}
		}

		/// <summary>
		/// Set page OCR percentage, client's progess interface
		/// </summary>
		/// <param name="percentage"></param>
		public void SetPageOCRPercentage(int percentage)
		{
			if(!System.Object.ReferenceEquals(mProgress, null))
			{
				mProgress.SetPageOCRPercentage(percentage);
			}
		}

		/// <summary>
		/// Progess complete, client's progess interface
		/// </summary>
		public void Complete()
		{
			if(!System.Object.ReferenceEquals(mProgress, null))
			{
				mProgress.Complete();
			}
		}

		/// <summary>
		/// Rules Form to be used to map form image text to fields.
		/// </summary>
		/// <param name="rulesFileName">the rules form</param>
		public void SetFormRulesFile(string rulesFileName)
		{
			try
			{
				// Any failure is wrapped in OCRException and also kept in LastException, so COM
				// clients that only see an HRESULT can still read the cause.
				mRecognitionProcessor.SetFormRulesFilename(rulesFileName);
			}
			catch (System.Exception e)
			{
				// The inner exception keeps the original cause; the message names only the failing
				// call.
				mLastException = new OCRException("SetFormRulesFile failed.", e);
				throw mLastException;
			}
		}

		/// <summary>
		/// Summary file where rollup results are written.
		/// </summary>
		/// <param name="summaryFileName"></param>
		public void SetSummaryFile(string summaryFileName)
		{
			try
			{
				mRecognitionProcessor.SetSummaryFilename(summaryFileName);
			}
			catch (System.Exception e)
			{
				mLastException = new OCRException("SetSummaryFile failed.", e);
				throw mLastException;
			}
		}

		/// <summary>
		/// Dictionary corrections file. XML file with entries that map 
		/// image text to alternative text intended to correct errors.
		/// </summary>
		/// <param name="dictionaryFilename">the dictionary file</param>
		public void SetDictionaryFile(string dictionaryFilename)
		{
			try
			{
				mRecognitionProcessor.SetDictionaryFilename(dictionaryFilename);
			}
			catch (System.Exception e)
			{
				mLastException = new OCRException("SetDictionaryFile failed.", e);
				throw mLastException;
			}
		}

		/// <summary>
		/// Extensions path, which is used for debugging and should not be set in production.
		/// </summary>
		/// <param name="extensionsPath"></param>
		public void SetExtensionsPath(string extensionsPath)
		{
			try
			{
				mRecognitionProcessor.SetExtensionsPath(extensionsPath);
			}
			catch (System.Exception e)
			{
				mLastException = new OCRException("SetExtensionsPath failed.", e);
				throw mLastException;
			}
		}

		/// <summary>
		/// Add a single image file to be recognized. May be tif, jpg, bmp file. May be multi-page. 
		/// Adjusts rotation automatically. 
		/// Look for password protected, single user PDF files to unlock in the process.
		/// </summary>
		/// <param name="imageFilename">name of the image file</param>
		public void AddImageFile(string imageFilename)
		{
			try
			{
				// Files are only queued here; password prompts for protected PDFs happen later,
				// during RecognizeImages.
				mRecognitionProcessor.AddImageFile(imageFilename);
			}
			catch (System.Exception e)
			{
				mLastException = new OCRException("AddImageFile failed.", e);
				throw mLastException;
			}
		}

		/// <summary>
		/// Add a single directory of image files to be recognized. May be tif, jpg, bmp, pdf files, may be multi-page. 
		/// Adjusts rotation automatically. 
		/// Look for password protected, single user PDF files to unlock in the process.
		/// </summary>
		/// <param name="imagePath">name of the image path</param>
		/// <param name="imageFileMask">image mask - match image files else skip</param>
		public void AddImageFiles(string imagePath, string imageFileMask)
		{
			try
			{
				mRecognitionProcessor.AddImageFiles(imagePath, imageFileMask);
			}
			catch (System.Exception e)
			{
				mLastException = new OCRException("AddImageFiles failed.", e);
				throw mLastException;
			}
		}

		/// <summary>
		/// Debug mode - write internal status to a log file.
		/// </summary>
		/// <param name="debugOn">true = debugging on, false = debugging off</param>
		public void SetDebugMode(bool debugOn)
		{
			// Not wrapped in try, so a failure here does not update LastException.
			mRecognitionProcessor.Debug = debugOn;
		}

		/// <summary>
		/// Recognize a set of images
		/// </summary>
		/// <param name="resultsDirectory">The directory for output results</param>
		public void RecognizeImages(string resultsDirectory)
		{
			// A null progress object makes every progress callback a no-op for this run.
			RecognizeImagesWithProgress(resultsDirectory, null);
		}
		
		/// <summary>
		/// Recognize a set of images
		/// </summary>
		/// <param name="resultsDirectory"></param>
		/// <param name="progress"></param>
		public void RecognizeImagesWithProgress(string resultsDirectory, IProgress progress)
		{
			try
			{
				// Save client progress delegates for the time of the call
				mProgress = progress;

				// A client-supplied PermissionAccess set beforehand is kept; the dialog-based
				// default is created only when none was given.
				if (mPermissionAccess == null)
				{
					// If required: create permission access object
					mPermissionAccess = new Intuit.Engine.FormRecognition.PermissionAccess();
				}

				// Set client getpassword delegate
				mRecognitionProcessor.SetGetPassword(new ProcessorGetPassword(GetPassword));

				// Recognize
				mRecognitionProcessor.RecognizeImages(resultsDirectory);
			}
			catch (OCRUserException e)
			{
				// Give user exceptions distinctive exception type
				mLastException = e;
				// OCRUserException is rethrown as is, not wrapped, so clients can tell user-caused
				// failures from internal ones.
				throw mLastException;
			}
			catch (System.Exception e)
			{
				// The inner message is copied into the new message because COM clients often see
				// only the top-level text.
				mLastException = new OCRException("RecognizeImages failed: " + e.Message, e);
				throw mLastException;
			}
			finally
			{
				// Cleared in finally so no callbacks reach the client's progress object after the
				// call returns or fails.
				mProgress = null;
			}
		}

		/// <summary>
		/// Get password method - returns client password dialog response results
		/// </summary>
		/// <param name="prompt">prompt, e.g. owner name</param>
		/// <param name="password">password output, read by caller</param>
		/// <returns>true if OK, false if cancel</returns>
		public bool GetPassword(string prompt, out string password) 
		{
			password = "";
			// With no PermissionAccess the processor gets false, the same as a user cancel.
			return (mPermissionAccess != null && mPermissionAccess.GetPassword(prompt, out password));
		}

		/// <summary>
		/// LastException handling
		/// </summary>
		public System.Exception LastException
		{
			get 
			{
				return mLastException;
			}
		}

		/// <summary>
		/// Permission Access
		/// </summary>
		public IPermissionAccess PermissionAccess
		{
			get { return mPermissionAccess; }
			// Setting null here is undone on the next recognition run, which recreates the default
			// dialog handler.
			set { mPermissionAccess = value; }
		}

	}
}
