/*
 * Abstract base for the two OCR SDK engines. It keeps the settings, licence and dictionary file
 * names and the password callback, and passes every SDK call to the abstract hooks a subclass
 * supplies. The scanner list is built on the first read of Scanners and kept until ReInitialize or
 * Release drops it. Setting UserDictionaryFilename calls InitDictionary at once, so the hook can
 * read the new name, and ReInitialize sets the name again after the engine restarts.
 */
using System;
using System.IO;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    /// <summary>
    /// What both SDK engines share: the settings, licence and dictionary files, the password
    /// callback and the scanner list. Each engine supplies the SDK calls through the hooks.
    /// </summary>
    public abstract class BaseEngine : IOCREngine
    {
        public static readonly string CompanyName = "Intuit";
        public static readonly string ProductName = "FormRecognition";

        protected OCRGetPassword mOnGetPassword = null;

        private string mSettingsFilename = string.Empty;
        private string mLicenseFilename = string.Empty;
        private string mUserDictionaryFilename = string.Empty;
        private IOCRScanners mScanners = null;

        /// <summary>
        /// The SDK's native files sit beside its assembly; the scanning calls find them on the
        /// search path.
        /// </summary>
        public static void CheckSDKPath()
        {
            // The folder of the assembly that holds BaseEngine is used as the SDK folder.
            string sdkPath = Path.GetDirectoryName(typeof(BaseEngine).Assembly.Location);
            string path = Environment.GetEnvironmentVariable("PATH");
            // This is a plain substring test, so the folder also counts as present when it appears
            // inside a longer PATH entry.
            if (path == null || path.IndexOf(sdkPath) < 0)
            {
                // The folder is put ahead of the existing entries so it is searched first. Only
                // this process's environment changes.
                Environment.SetEnvironmentVariable("PATH", sdkPath + Path.PathSeparator + path);
            }
        }

        public string SettingsFilename
        {
            get { return mSettingsFilename; }
            set { mSettingsFilename = value; }
        }

        public string LicenseFilename
        {
            get { return mLicenseFilename; }
            set { mLicenseFilename = value; }
        }

        /// <summary>
        /// Setting it loads the dictionary into the engine.
        /// </summary>
        public string UserDictionaryFilename
        {
            get { return mUserDictionaryFilename; }
            set
            {
                mUserDictionaryFilename = value;
                InitDictionary();
            }
        }

        public bool DictionaryExists
        {
            // An empty name returns false before the disk is checked.
            get { return mUserDictionaryFilename != string.Empty && File.Exists(mUserDictionaryFilename); }
        }

        /// <summary>
        /// This clears the name without calling InitDictionary, unlike the setter, so nothing is
        /// loaded into the engine.
        /// </summary>
        protected void ReleaseUserDictionaryFilename()
        {
            mUserDictionaryFilename = string.Empty;
        }

        public OCRGetPassword OnGetPassword
        {
            get { return mOnGetPassword; }
            set { mOnGetPassword = value; }
        }

        public IOCRDocument CreateDocument()
        {
            IOCRDocument doc = CreateDoc();
            // Every document made here gets the dictionary. GetImageFileCount calls CreateDoc
            // directly and skips this step.
            doc.InitializeDictionary();
            return doc;
        }

        public virtual int GetImageFileCount(string imageFilename)
        {
            // The temporary document is disposed as soon as its PageCount has been read.
            using (IOCRDocument doc = CreateDoc())
            {
                doc.LoadImage(imageFilename);
                return doc.PageCount;
            }
        }

        /// <summary>
        /// Restarts the engine with the same dictionary, and drops the scanner list.
        /// </summary>
        public void ReInitialize()
        {
            // The name is copied first, so it survives even if the engine hook empties it through
            // ReleaseUserDictionaryFilename.
            string dictionary = mUserDictionaryFilename;
            // The cached list is dropped so the next Scanners read builds a new one from the
            // restarted engine.
            mScanners = null;
            ReInitializeEngine();
            if (dictionary != string.Empty)
            {
                // The name is set through the property so InitDictionary loads it into the
                // restarted engine. An empty name skips the reload.
                UserDictionaryFilename = dictionary;
            }
        }

        public void Release()
        {
            // After Release, the next Scanners read would call CreateScanners again.
            mScanners = null;
            ReleaseEngine();
        }

        public IOCRScanners Scanners
        {
            get
            {
                // The list is built lazily and then reused until ReInitialize or Release sets it
                // back to null.
                if (mScanners == null)
                {
                    mScanners = CreateScanners();
                }
                return mScanners;
            }
        }

        public void SaveImagesToPDF(string[] sourceImages, string outputPDFFileName)
        {
            DoSaveImagesToPDF(sourceImages, outputPDFFileName);
        }

        protected abstract IOCRDocument CreateDoc();

        protected abstract void DoSaveImagesToPDF(string[] sourceImages, string outputPDFFileName);

        protected abstract void InitDictionary();

        protected abstract void ReInitializeEngine();

        protected abstract IOCRScanners CreateScanners();

        protected abstract void ReleaseEngine();
    }
}
