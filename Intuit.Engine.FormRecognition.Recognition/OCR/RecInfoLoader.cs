/*
 * Loads an OCR document into a RecInfo page by page, and subclasses supply only the per-page zone
 * loading. CreateRecInfo checks its arguments, creates the RecInfo and calls LoadDocumentResults.
 * For each OCR page, LoadDocumentResults creates a RecPage and has LoadPageResults fill its zones.
 * It then attaches the page's file names and original zones and adds the page to the RecInfo.
 */
using System;

using Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo;
using Intuit.Engine.FormRecognition.OCRSDKAccess;

namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
public abstract class RecInfoLoader 
    {
    protected abstract void LoadPageResults(IOCRPage ocrPage, RecPage recPage);

    public RecInfo CreateRecInfo(OriginalZoneCollection[] docZones, IOCRDocument ocrDoc, string imageFilename, string imageOutputDirectory, string[] savedImageFilenames, string[] checkBoxImageFilenames)
        {
        if (ocrDoc == null) throw new ArgumentNullException("ocrDoc");
        if (imageFilename == String.Empty) throw new ArgumentNullException("imageFilename");
        if (imageOutputDirectory == String.Empty) throw new ArgumentNullException("imageOutputDirectory");

        RecInfo recInfo = new RecInfo(imageFilename);

        LoadDocumentResults(docZones, ocrDoc, recInfo, imageOutputDirectory, savedImageFilenames, checkBoxImageFilenames);

        return recInfo;
        }

    protected virtual void LoadDocumentResults(OriginalZoneCollection[] docZones, IOCRDocument ocrDoc, RecInfo recInfo, string imageOutputDirectory, string[] savedImageFilenames, string[] checkBoxImageFilename)
        {
        int PageIndex = 0;
        foreach (IOCRPage ocrPage in ocrDoc.Pages)
            {
            // Page numbers are shifted by one, so an OCR page numbered 0 becomes RecPage 1.
            RecPage recPage = new RecPage(ocrPage.PageNumber+1);
            
            LoadPageResults(ocrPage, recPage);
            // The arrays are indexed by the page's position in ocrDoc.Pages, not by PageNumber, so
            // each needs an entry for every page or an IndexOutOfRangeException is thrown.
            recPage.PreferredXMLFileName = savedImageFilenames[PageIndex];
            recPage.ImageFileName = savedImageFilenames[PageIndex];
            recPage.CheckboxImageFilename = checkBoxImageFilename[PageIndex];

            // This runs after LoadPageResults, so LinkZones is called on a page whose RecZones are
            // already filled.
            InitializeRecPage(recPage, docZones[PageIndex]);
            recInfo.RecPages.Add( recPage );

            PageIndex++;
            }
        }

    protected void InitializeRecPage(RecPage recPage, OriginalZoneCollection oZones)
        {
        recPage.OriginalZones = oZones;
        recPage.LinkZones();
        }
    }
}
