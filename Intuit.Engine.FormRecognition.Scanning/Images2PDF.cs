/*
 * Collects image file paths in the order they are added and hands them all to the OCR engine in
 * one call, which writes them into a single PDF. Duplicate paths are kept, and the list is not
 * cleared after CreatePDF.
 */
using System.Collections;
using Intuit.Engine.FormRecognition.OCREngine;
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using Intuit.Engine.FormRecognition.OCRShared;

namespace Intuit.Engine.FormRecognition.Scanning
{
  public class Images2PDF
  {
    private ArrayList imageFiles;

    public Images2PDF()
    {
      imageFiles = new ArrayList();
    }

    public void AddImageFile(string fileName)
    {
      imageFiles.Add(fileName);
    }

    public void CreatePDF(string outputFileName)
    {
      string[] fileNames = imageFiles.ToArray(typeof(string)) as string[];
      OCRProEngine.Instance.SDKEngine.SaveImagesToPDF(fileNames,outputFileName);
    }

  }
}
