using System;
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using Intuit.Engine.FormRecognition.OCRShared;

namespace Intuit.Engine.FormRecognition.OCREngine
{
	/// <summary>
	/// How should we access the SDK, via IPro or RecAPI 
	/// </summary>
	public enum SDKType
	{
		/// <summary>
		/// IPro is pinned to zero, so a default SDKType value is IPro. The broker constructor still
		/// always assigns a type explicitly.
		/// </summary>
		IPro=0,
		RecAPI,
	}

	/// <summary>
	/// Factory method used to create the correct IOCREngine depending upon the SDKType
	/// </summary>
	public class SDKAccessFactory
	{
		/// <summary>
		/// The private constructor keeps callers to the static factory method.
		/// </summary>
		private SDKAccessFactory()
		{
		}

		/// <summary>
		/// Creates an IOCREngine based upon the provided sdkType.
		/// </summary>
		/// <param name="sdkType"></param>
		/// <returns></returns>
		public static IOCREngine CreateSDKEngine( SDKType sdkType )
		{
			switch (sdkType)
			{
				case SDKType.IPro:
					return new OCRIProSDK.ProEngine();
				case SDKType.RecAPI:
					return new OCRRecAPISDK.RecEngine();
				default:
					// Reached only for values cast to SDKType outside the two declared members.
					throw new InvalidOperationException( string.Format( "Unhandled OCR engine type {0}", sdkType ) );
			}
		}
	}

	// NOTE: Implementation of OCR Broker.
	sealed public class OCRProEngine
	{
		private static readonly object mLockObj = new object();
		private const string cOCRSDKEnv = "OCRSDK";

		/// <summary>
		/// Singleton reference to the object.
		/// </summary>
		static private OCRProEngine mInstance = null;
		/// <summary>
		/// Undelying SDK Type.
		/// </summary>
		private SDKType mSDKType;

		/// <summary>
		/// Reference to the underlying SDK engine.
		/// </summary>
		private IOCREngine mOCREngine = null;

		private OCRProEngine()
		{
			// NOTE: Check for environment variable to change from default to ScanSoft SDK.
			string val = System.Environment.GetEnvironmentVariable( cOCRSDKEnv );
			// The comparison ignores case, so "ipro" or "IPRO" selects IPro. An unset variable or
			// any other text falls back to RecAPI.
			if ((val != null) && (val.ToLower() == SDKType.IPro.ToString().ToLower()))
				mSDKType = SDKType.IPro;
			else
				mSDKType = SDKType.RecAPI;
		}

		/// <summary>
		/// Singleton instance method.
		/// </summary>
		public static OCRProEngine Instance
		{
			get
			{
				// The lock keeps creation single. Without it two threads could each construct a
				// broker and read the environment separately.
				lock (mLockObj)
				{
					if (mInstance == null)
					{
						mInstance = new OCRProEngine();
					}

					return mInstance;
				}
			}
		}

		/// <summary>
		/// Set or Get the engine SDKType.  Note that this method will force a release
		/// of the underyling OCREngine when the SDKType is set and is different than
		/// the current SDKType setting.
		/// </summary>
		public SDKType SDKType
		{
			get
			{
				return mSDKType;
			}
			set
			{
				// Setting the same type does nothing and keeps the current engine. A different
				// type releases the engine first, so the next SDKEngine access builds the new
				// kind.
				if (mSDKType != value)
				{
					Release();
					mSDKType = value;
				}
			}
		}

        /// <summary>
        /// Called the first time the IOCREngine is accessed to create the IOCREngine.
        /// </summary>
        public IOCREngine SDKEngine
        {
            get
            {
                if (mOCREngine == null)
                {
                    // The engine is built lazily from whatever type is set at this moment.
                    mOCREngine = SDKAccessFactory.CreateSDKEngine( mSDKType );
                    // Registers Release with the indirect hook. After a release the field is null,
                    // so the next access recreates the engine and registers again.
                    OCREngineIndirect.InitEngineRelease(new OCREngineReleaseDelegate(Release));                    
                }

                return mOCREngine;
            }
        }

        public string UserDictionaryFilename
        {
            // Reading or writing this creates the engine if needed. The value belongs to that
            // engine, so it is gone after a release or a type change.
            get { return SDKEngine.UserDictionaryFilename; }
            set { SDKEngine.UserDictionaryFilename = value; }
        }

        /// <summary>
		/// Re-initializes the OCRSDKs
		/// </summary>
		/// <remarks>scanSoft SDKs require you to uninitialize/initialize the OCRs once the dictionaries
		/// have been modified.</remarks>
		public void ReInitialize()
		{
			// Does nothing when no engine exists yet and does not force one to be created.
			if (mOCREngine != null)
				mOCREngine.ReInitialize();
		}

		/// <summary>
		/// Uninitializes the OCR SDK to prevent the loss of documents due to memory shortages
		/// </summary>
		/// <remarks>it is important to uninitialize the SDK between tests so that the OCR
		/// can release the internal memory.  If this is not done, then the OCR initialization will fail</remarks>
		/// <exception cref="OCRSDKUnInitializeException">An exception could be thrown if the underlying
		/// SDK throws an exception while attempting to release resources.</exception>
		public void Release()
		{
            if (mOCREngine != null)
            {
                mOCREngine.Release();
                // Clearing the field lets SDKEngine create a fresh engine later. If the engine's
                // Release throws, the field stays set.
                mOCREngine = null;
            }
		}

		/// <summary>
        /// Opens a new document from an image file
		/// </summary>
		/// <param name="imageFileName">an image filename of one of the following types: tiff, png, jpg, bmp.</param>
		/// <returns>a IOCRDocument object</returns>
		/// <remarks>Note that scanSoft processes tiff and pdf images in the same manner. 
		/// It automatically detects them by analyzing the file structure.</remarks>
		/// <exception cref="OCRSDKOpenDocException">This method will throw an exception if
		/// the open document fails</exception>
        /// <exception cref="OCRDocErrorException">This method will throw an exception if the
        /// underlying OCR reports a document error.</exception>
		public IOCRDocument CreateNewDocument( string imageFileName )
		{
			return CreateNewDocument( imageFileName, false );
		}

        public IOCRDocument CreateNewDocument( string imageFilename, bool loadSettings )
        {
            IOCRDocument doc = CreateNewDocument( loadSettings );
            try
            {
                doc.LoadImage( imageFilename );

            }
            catch (Exception ex)
            {
                // The document is disposed on a load failure so the caller never receives a
                // half-loaded one. The exception is then passed on.
                doc.Dispose();
                throw ex;
            }
            return doc;
        }

        public IOCRDocument CreateNewDocument()
        {
            return CreateNewDocument( false );
        }

        public IOCRDocument CreateNewDocument( bool loadSettings )
        {
            IOCRDocument doc = SDKEngine.CreateDocument();
            if (loadSettings)
            {
                // Settings load only on request. Loading may invoke the password delegate for
                // encrypted documents. A failed load disposes the document, as a failed image load
                // does.
                try
                {
                    doc.LoadSettings();
                }
                catch
                {
                    doc.Dispose();
                    throw;
                }
            }

            return doc;
        }

		/// <summary>
		/// This method gets the number of pages in the image file for processing.
		/// </summary>
		/// <param name="imageFilename">The image file to get the page count from.</param>
		/// <returns>The number of pages in the image file.</returns>
		public int GetImageFilePageCount( string imageFilename )
		{
			return SDKEngine.GetImageFileCount( imageFilename );
		}

        /// <summary>
        /// Delegate to invoke to request a password from the user when an encrypted document is detected.  
        /// The Delegate will be called when either LoadImage or LoadSettings is processed.
        /// 
        /// The method must have the following signature:
        /// bool GetPassword(string prompt, out string password);
        /// 
        /// Return false to indicate that no password is available.
        /// </summary>
        public OCRGetPassword OnGetPassword
        {
            // The delegate is stored on the engine, so it must be set again after a release or a
            // type switch.
            get { return SDKEngine.OnGetPassword; }
            set { SDKEngine.OnGetPassword = value; }
        }

	}
}
