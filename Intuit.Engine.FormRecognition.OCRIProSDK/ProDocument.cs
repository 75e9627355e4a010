using System;
using IProPlus;
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using Intuit.Engine.FormRecognition.OCRShared;

namespace Intuit.Engine.FormRecognition.OCRIProSDK
{
	/// <summary>
	/// ProDoucument is a wrapper for IProPlus.Document.
	/// </summary>
	public class ProDocument : Intuit.Engine.FormRecognition.OCRSDKAccess.IOCRDocument, IDisposable
	{
		private const string cDictName = "UserDictionary";

		private IProPlus.Document mDocument;
		private IProPlus.Documents mDocs;
		private OCRPages mPages = null;
		private SaveEngineDictionaryToDocument mSaveDictionaryToDoc;
		private string mSettingsFilename;

		private bool mDisposed = false;

		/// <summary>
		/// Constructor. Creates an OCR Document.
		/// </summary>
		public ProDocument(IProPlus.Documents docs, SaveEngineDictionaryToDocument saveDictToDoc, string settingsFilename)
		{
			mDocs = docs;
			// Each ProDocument adds its own document to the shared collection, and only
			// Dispose(true) removes it again.
			mDocument = docs.Add();

			// Recognition defaults to the multiple-module setting unless a loaded settings file or
			// a zone overrides it.
			mDocument.DefaultRecognitionModule = IProPlus.tagRECOGNITIONMODULE.IMGMOD_MULTIPLE;

			mSaveDictionaryToDoc = saveDictToDoc;
			mSettingsFilename = settingsFilename;
		}

		/// <summary>
		/// Destructor.
		/// </summary>
		~ProDocument()
		{
			Dispose(false);
		}

		#region Properties

		/// <summary>
		/// DeSpeckle Mode
		/// </summary>
		public bool DespeckleMode
		{
			get	{	return mDocument.DespeckleMode;	}
			set { mDocument.DespeckleMode = value; }
		}

		#endregion

		/// <summary>
		/// Loads the document image to be OCR'ed.
		/// </summary>
		/// <param name="imageFilename">The full path and filename of the document image.</param>
		public void LoadImage(string imageFilename)
		{
			// Checks for a missing file up front so the caller gets a readable OCRUserException
			// instead of an engine error.
			if(!System.IO.File.Exists(imageFilename))			
				throw new OCRUserException(String.Format("File {0} does not exist.", imageFilename));            
			
			OCRUtil.SafetyOpen(imageFilename, 60000);

			Document.LoadImage(imageFilename, -1, -1);
			// An image that loads without error but yields no pages is treated as a failed load.
			if(Document.Pages.Count == 0)
			{
				throw new OCRUserException(String.Format("Unable to load document image {0}.", imageFilename));
			}
		}

		/// <summary>
		/// Enables spell checking and correction, and attaches the user dictionary supplied at
		/// object initialization to the mDocument.
		/// </summary>
		public void InitializeDictionary()
		{
			// if no dictionary was specified, back out
            if (mSaveDictionaryToDoc == null)
				return;

			// Spell checking and correction are switched on only when a dictionary delegate was
			// supplied.
			Document.Check = true;
			Document.Correction = true;
			Document.SpellLanguage = IProPlus.tagLANGUAGES.LANG_DEFAULT;
			// The delegate must store the dictionary in the document under cDictName before
			// SetUserDictionary refers to that name.
			mSaveDictionaryToDoc(cDictName, mDocument);
			Document.SetUserDictionary(cDictName, true, null);
		}


		/// <summary>
		/// Able to load settings to a document.
		/// </summary>
		public void LoadSettings()
		{
			// load input settings
			Document.LoadSettings(this.mSettingsFilename); 
		}

		/// <summary>
		/// Returns the number of pages in the document.
		/// </summary>
		public int PageCount
		{
			get
			{
				return Document.Pages.Count;
			}
		}

		/// <summary>
		///  Returns a Pages collection which contains all Page objects.
		/// </summary>
		public IOCRPages Pages
		{
			get 
			{
				// Built once on first read; pages added to the document later are not reflected in
				// this cache.
				if(this.mPages == null)
				{
					this.mPages = new OCRPages();
					foreach(IProPlus.Page page in Document.Pages)
						this.mPages.Add(new ProPage(page));
				}
					
				return this.mPages;			
			}
		}

		/// <summary>
		/// Returns the IProPlus Document utilized.
		/// </summary>
		public IProPlus.Document Document
		{
			get
			{
				return mDocument;
			}
		}

		#region IDisposable Members

		/// <summary>
		/// Must be public.
		/// </summary>
		public void Dispose()
		{			
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.Collect();
		}

		/// <summary>
		/// Basic dispose method.
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{			
			// The finalizer path only sets the flag, so the document stays in mDocs unless
			// Dispose() is called explicitly.
			if(!mDisposed)
			{
				if (disposing)
				{
					if(this.mDocument != null)
					{
                        if (this.mPages != null)
                        {
                            // Pages are cleared before the document is removed, so no cached
                            // wrapper outlives its document here.
                            this.mPages.ClearPages();
                        }
						this.mDocs.Remove(mDocument);
						this.mDocument = null;
						this.mDocs = null;
					}
				}
			}

			mDisposed = true;
		}

		#endregion
	}
}
