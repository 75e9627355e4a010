using System;

using Intuit.Engine.FormRecognition.OCRSDKAccess;

using Iproplus = IProPlus;

namespace Intuit.Engine.FormRecognition.OCRIProSDK
{
    public class ProEngine : BaseEngine
    {
        // Placeholder: supply the licensed engine key.
        private const int ProPlusLicenseKey = 0;

        private Iproplus.IEngine mProPlusEngine = null;

        public ProEngine()
        {
        }

        /// <summary>
        /// Saves the provided images to a PDF file. 
        /// </summary>
        /// <param name="sourceImages">Array of input image files to be converted.</param>
        /// <param name="outputPDFFileName">The PDF output file.</param>
        protected override void DoSaveImagesToPDF(String[] sourceImages, String outputPDFFileName)
        {
            Iproplus.tagIMF_FORMAT format = Iproplus.tagIMF_FORMAT.IMF_PDF;
            // The document is disposed when the block ends, after SaveImages has written the PDF;
            // no dictionary handler is passed, so no user dictionary is saved into it.
            using (ProDocument retDoc = new ProDocument(this.ProPlusEngine.Documents, null, this.SettingsFilename))
            {
                foreach (string sourceImage in sourceImages)
                {
                    retDoc.LoadImage(sourceImage);
                }
                // All loaded images go into one PDF in the order given in sourceImages.
                retDoc.Document.SaveImages(outputPDFFileName, format, true, default(Iproplus.RUNPAGE), null, null, null);
            }
        }

        /// <summary>
        /// Creates a new OCR document with its dictionary initialized.
        /// </summary>
        /// <returns>A new IOCRDocument.</returns>
        protected override IOCRDocument CreateDoc()
        {
            // This call initializes the engines dictionary and sets the
            // current engine dictionary ini file name. These are needed
            // by the call to InitializeDocumentDictionary that is passed as
            // a delegate into the ProDocument ctor.
            SaveEngineDictionaryToDocument dictionaryHandler = null;
            // A handler is passed only when a dictionary exists; with null, ProDocument gets no
            // way to copy the engine dictionary into the document.
            if (this.DictionaryExists)
            {
                dictionaryHandler = new SaveEngineDictionaryToDocument(this.InitializeDocumentDictionary);
            }

            return new ProDocument(this.ProPlusEngine.Documents, dictionaryHandler, this.SettingsFilename);
        }

        /// <summary>
        /// Force the next time this class uses the engine to re-initialize it with the fresh dictionary file.
        /// </summary>
        protected override void InitDictionary()
        {
            // Does nothing before the engine exists; the ProPlusEngine getter calls this again
            // right after creating the engine, so the dictionary is loaded then.
            if (false == this.DictionaryExists || this.mProPlusEngine == null)
            {
                return;
            }

            // Replaces the engine's whole user dictionary with the contents of the file.
            Intuit.Engine.FormRecognition.OCRIProSDK.LoadUserDictionary.LoadOCRDictionary(this.ProPlusEngine, this.UserDictionaryFilename);
        }

        /// <summary>
        /// This call reinits the engine inorder to support a one engine method.
        /// </summary>
        protected override void ReInitializeEngine()
        {
            // Releasing only clears the field; the next ProPlusEngine access creates and
            // initializes a fresh engine with the current license and dictionary files.
            this.ReleaseEngine();
        }

        /// <summary>
        /// This call releases and reinitializes the engine so the updated dictionary 
        /// and license string will be picked up. It calls ReInitializeEngine is delivered 
        /// to the ctor as a ResetOCREngine delegate so we never 
        /// call the engine directly.
        /// </summary>
        private Iproplus.IEngine ReStartEngine()
        {
            // There is a possiblity that the dictionary and/or the license 
            // file has changed so restart the engine to load it up.
            this.ReInitializeEngine();
            // Now we have a current engine as the last thing we did in
            // ReInitializeEngine.
            return this.ProPlusEngine;
        }

        private void InitializeDocumentDictionary(string dictName, Iproplus.Document doc)
        {
            // Uses the field directly, so this must only run once the engine exists, as it does
            // when ProDocument calls it after receiving the engine's Documents.
            this.mProPlusEngine.UDManager.SaveAs(dictName, doc);
        }

        /// <summary>
        /// Create COM instance of the engine.
        /// </summary>
        private Iproplus.IEngine ProPlusEngine
        {
            get
            {
                if (null == mProPlusEngine)
                {
                    // Lazy creation: every access goes through this getter, so after ReleaseEngine
                    // the next caller gets a new engine with its timeout set and its dictionary
                    // loaded.
                    mProPlusEngine = new Iproplus.EngineClass();
                    string sDict = this.LicenseFilename;
                    mProPlusEngine.Init(CompanyName, ProductName, sDict, ProPlusLicenseKey, 11032006);
                    //  a timeout is used to indicate how much time the engine can spend on 
                    // documents that are corrupt or causing exceptions
                    // timeout is measured in milliseconds 
                    // only change minutes - leave seconds and milliseconds at 0
                    TimeSpan timeOut = new TimeSpan(0, 5, 0);

                    // this property must be set before reading any characters out of the document
                    mProPlusEngine.TimeOut = Convert.ToInt32(timeOut.TotalMilliseconds);

                    // This init call needs to be in this method to adjust with the one engine approach 
                    this.InitDictionary();
                }

                return mProPlusEngine;
            }
        }

        /// <summary>
        /// Create an COM instance of the scanner.
        /// </summary>
        protected override IOCRScanners CreateScanners()
        {
            // The scanners get a delegate instead of this engine object so they can force a
            // restart and receive the new engine instance.
            return new ProScanners(this.ProPlusEngine, new ResetOCREngine(this.ReStartEngine));
        }

        /// <summary>
        /// Release COM interface to engine.
        /// </summary>
        protected override void ReleaseEngine()
        {
            if (mProPlusEngine != null)
            {
                // Since the engine is a singleton a user dictionary could exist. Close it.
                mProPlusEngine.UDManager.Close();
                // Dropping the reference alone does not free the COM object; the forced collection
                // and finalizer wait below release it before a new engine is created.
                mProPlusEngine = null;
            }
            // Runs even when no engine existed, so the user dictionary file name is cleared on
            // every release.
            this.ReleaseUserDictionaryFilename();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
