/*
 * Base flow for recognizing a multi-page image file into a RecInfo. ProcessImageFile first saves
 * every page twice: a PDF in the output directory, and a TIFF in the temp directory that is then
 * copied next to the PDF. A second pass lets the subclass's ProcessImagePage zone and recognize
 * each page, collecting its flow zones and writing the page's XML beside the PDF. A loader picked
 * by CreateRecInfoLoader then builds the RecInfo from the per-page zone collections and file
 * arrays, all indexed by page order.
 */
using System;
using System.IO;
using Intuit.Engine.FormRecognition.OCREngine;
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using Intuit.Engine.FormRecognition.OCRShared;
using Intuit.Engine.FormRecognition.Recognition.Configuration;
using Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo;
namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
    public abstract class OCRProcessForm
    {
        /// <summary>
        /// Set by ProcessImageFile; SavePageImage and subclasses read it only during or after that
        /// call.
        /// </summary>
        private string mOutputDirectory;
        private string mImageFilename;
        public RecInfo ProcessImageFile(string imageFilename, string imageOutputDirectory)
        {
            if (imageFilename == string.Empty)
            {
                throw new ArgumentNullException("imageFilename");
            }
            if (imageOutputDirectory == string.Empty)
            {
                throw new ArgumentNullException("imageOutputDirectory");
            }
            // Stored before any page work because SavePageImage and subclass ProcessImagePage read
            // them through fields.
            this.mImageFilename = imageFilename;
            this.mOutputDirectory = imageOutputDirectory;
            RecognitionProgress.ActionMessage = "Creating Recognition Document";
            this.CopyDebugFile(imageFilename, "originalimage" + Path.GetExtension(imageFilename), 0);
            using (IOCRDocument ocrDocument = OCRProEngine.Instance.CreateNewDocument(imageFilename, true))
            {
                int pageCount = ocrDocument.PageCount;
                int pageIndex = 0;
                // Both arrays are indexed by enumeration position; the second pass uses the same
                // order to find each page's PDF.
                string[] pageImageFiles = new string[pageCount];
                string[] checkBoxImageFiles = new string[pageCount];
                foreach (IOCRPage ocrPage in ocrDocument.Pages)
                {
                    pageImageFiles[pageIndex] = this.SavePageImage(imageFilename, ocrPage);
                    checkBoxImageFiles[pageIndex] = this.SaveCheckBoxPageImage(imageFilename, ocrPage);
                    // The TIFF is copied beside the PDF with the same base name and a .tif
                    // extension, overwriting any existing file.
                    string sourceFileName = Path.ChangeExtension(pageImageFiles[pageIndex], ".tif");
                    File.Copy(checkBoxImageFiles[pageIndex], sourceFileName, true);
                    pageIndex++;
                }
                RecognitionInfo.OriginalZoneCollection[] zoneCollections = new RecognitionInfo.OriginalZoneCollection[pageCount];
                int zoneIndex = 0;
                pageIndex = 0;
                RecognitionProgress.DocumentPageCount = pageCount;
                foreach (IOCRPage ocrPage in ocrDocument.Pages)
                {
                    // PageNumber is zero-based, so progress and messages show it plus one.
                    int pageNumber = ocrPage.PageNumber + 1;
                    RecognitionProgress.StartDocumentPage(pageNumber);
                    RecognitionProgress.PageOCRPercentage = 0;
                    RecognitionProgress.ActionMessage = string.Format("Recognizing page {0} of {1}", pageNumber, pageCount);
                    RecognitionInfo.OriginalZoneCollection originalZoneCollection = new RecognitionInfo.OriginalZoneCollection();
                    this.ProcessImagePage(ocrPage, originalZoneCollection);
                    // Written after ProcessImagePage has recognized the page, beside its PDF with
                    // a .sml extension.
                    string path = Path.ChangeExtension(pageImageFiles[pageIndex], ".sml");
                    ocrPage.ConvertToXml(path);
                    // zoneIndex and pageIndex advance together, so zone collection k belongs to
                    // page image k.
                    zoneCollections[zoneIndex++] = originalZoneCollection;
                    RecognitionProgress.PageOCRPercentage = 100;
                    RecognitionProgress.EndDocumentPage(pageNumber);
                    pageIndex++;
                }
                RecognitionProgress.ActionMessage = "Creating Recognition Information";
                RecInfoLoader recInfoLoader = this.CreateRecInfoLoader();
                // Returned inside the using block, so the loader reads the document before it is
                // disposed.
                return recInfoLoader.CreateRecInfo(zoneCollections, ocrDocument, imageFilename, this.mOutputDirectory, pageImageFiles, checkBoxImageFiles);
            }
        }
        protected string OutputDirectory
        {
            get
            {
                return this.mOutputDirectory;
            }
        }
        protected string ImageFilename
        {
            get
            {
                return this.mImageFilename;
            }
        }
        /// <summary>
        /// Any ResultAPI value other than IPro or SimpleXml throws; subclasses may override the
        /// choice.
        /// </summary>
        protected virtual RecInfoLoader CreateRecInfoLoader()
        {
            switch (RecognitionConfig.Instance.ResultAPI)
            {
            case OCRResultAPI.IPro:
                return new RecInfoIProLoader();
            case OCRResultAPI.SimpleXml:
                return new RecInfoXMLLoader();
            default:
                throw new InvalidOperationException(string.Format("Unhandled result type {0} in CreateRecInfoLoader().", RecognitionConfig.Instance.ResultAPI));
            }
        }
        /// <summary>
        /// The Debug save is a separate file in the temp directory named with the one-based page
        /// number; its path is then replaced, so the returned path is always the new .pdf in the
        /// output directory.
        /// </summary>
        protected string SavePageImage(string imageName, IOCRPage ocrPage)
        {
            string fileName = string.Empty;
            if (RecognitionConfig.Instance.Debug)
            {
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(imageName);
                int pageNumber = ocrPage.PageNumber + 1;
                fileName = Path.Combine(Path.GetTempPath(), pageNumber + "-" + fileNameWithoutExtension + ".pdf");
                ocrPage.SaveImage(ImageType.PDF, fileName);
            }
            fileName = OCRUtil.GetTempFilename(this.mOutputDirectory, ".pdf");
            ocrPage.SaveImage(ImageType.PDF, fileName);
            // The prefix here uses the zero-based PageNumber, unlike the one-based Debug name
            // above.
            this.CopyDebugFile(fileName, "image.pdf", ocrPage.PageNumber);
            return fileName;
        }
        /// <summary>
        /// Unlike SavePageImage, the returned TIFF sits in the temp directory rather than the
        /// output directory.
        /// </summary>
        private string SaveCheckBoxPageImage(string imageName, IOCRPage ocrPage)
        {
            string fileName;
            if (RecognitionConfig.Instance.Debug)
            {
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(imageName);
                int pageNumber = ocrPage.PageNumber + 1;
                fileName = Path.Combine(Path.GetTempPath(), pageNumber + "-checkboximage" + fileNameWithoutExtension + ".tif");
                ocrPage.SaveImage(ImageType.Tiff, fileName);
            }
            fileName = OCRUtil.GetTempFilename(".tif");
            ocrPage.SaveImage(ImageType.Tiff, fileName);
            return fileName;
        }
        /// <summary>
        /// Does nothing unless Debug is on; then copies to temp path, pageNum, dash and destFile,
        /// overwriting: page 0 and "image.pdf" give "&lt;temp&gt;0-image.pdf".
        /// </summary>
        protected void CopyDebugFile(string sourceFile, string destFile, int pageNum)
        {
            if (RecognitionConfig.Instance.Debug)
            {
                string destFileName = string.Format("{0}{1}-{2}", Path.GetTempPath(), pageNum, destFile);
                File.Copy(sourceFile, destFileName, true);
            }
        }
        /// <summary>
        /// Called once per page in order; both subclasses add flow zones to oZones and recognize
        /// the page, and the base writes the page XML right after this returns.
        /// </summary>
        protected abstract void ProcessImagePage(IOCRPage ocrPage, RecognitionInfo.OriginalZoneCollection oZones);
    }
}
