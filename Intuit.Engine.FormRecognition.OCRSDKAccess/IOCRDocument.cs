using System;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    /// <summary>
    /// The pages loaded from one or more image files.
    /// </summary>
    public interface IOCRDocument : IDisposable
    {
        /// <summary>
        /// Appends every page of the image file.
        /// </summary>
        void LoadImage(string imageFilename);

        void LoadSettings();

        void InitializeDictionary();

        int PageCount { get; }

        IOCRPages Pages { get; }

        bool DespeckleMode { get; set; }
    }
}
