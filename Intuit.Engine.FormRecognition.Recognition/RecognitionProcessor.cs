/*
 * Serves as the front end for a recognition run. The caller registers a rules file, a summary
 * file, an optional extensions path and the image files, then calls RecognizeImages. That method
 * builds one ProcessImageFile, reports progress through the RecognitionProgress singleton and
 * processes each image in the order added. It then finalizes and saves the summary, even when
 * processing fails. Password requests from the OCR engine are routed through GetPassword to a
 * callback the caller supplies.
 */
using System;
using System.IO;
using System.Collections;
using Intuit.Engine.FormRecognition.OCREngine;
using Intuit.Engine.FormRecognition.OCRSDKAccess;

namespace Intuit.Engine.FormRecognition.Recognition
{
  /// <summary>
  /// Contains the callback function to get a password during ocr recognition process. If the return result is true, the
  /// password is populated.
  /// </summary>
  public delegate bool ProcessorGetPassword(string prompt, out string password);

  /// <summary>
  /// Provides the capability to recognition cumsum forms. This is the main interface to the recognition process.
  /// </summary>
  public class RecognitionProcessor
  {
    /// <summary>
    /// Image paths in the order added; duplicates are kept and processed again.
    /// </summary>
    ArrayList mImageFiles;
    string mFormRulesFile = null;
    string mSummaryFile = null;
    string mExtensionsPath = null;

    ProcessorGetPassword mOnGetPassword = null;

    public RecognitionProcessor()
    {
      this.mImageFiles = new ArrayList();
      // Loads the embedded configuration into the shared RecognitionConfig, so constructing a
      // processor replaces any configuration loaded earlier.
      RecognitionConfig.Instance.Initialize();
    }

    public bool Debug
    {
      get { return RecognitionConfig.Instance.Debug; }
      set { RecognitionConfig.Instance.Debug = value; }
    }

    public RecognitionProgress Progress
    {
      get { return RecognitionProgress.Instance; }
    }

    public void SetFormRulesFilename(string rulesFileName)
    {
      // Setters check existence right away, so a bad path fails during setup rather than partway
      // through a run.
      if ( !File.Exists(rulesFileName) )
        throw new ArgumentException(String.Format("Form rules file {0} does not exist.", rulesFileName));

      this.mFormRulesFile = rulesFileName;
    }

    public void SetSummaryFilename(string summaryFileName)
    {
      // Only the containing directory has to exist at this point.
      string svPath = Path.GetDirectoryName(summaryFileName);
      if ( !Directory.Exists(svPath) )
        throw new ArgumentException(String.Format("Summary file directory {0} does not exist.", svPath));

      this.mSummaryFile = summaryFileName;
    }

    public void SetDictionaryFilename(string dictionaryFilename)
    {
      OCRProEngine.Instance.UserDictionaryFilename = dictionaryFilename;
    }

    public void SetExtensionsPath(string extensionsPath)
    {
      if ( !Directory.Exists(extensionsPath) )
        throw new ArgumentException(String.Format("Extensions file path {0} does not exist.", extensionsPath));

      mExtensionsPath = extensionsPath;
    }

    public void AddImageFile(string imageFilename)
    {
      if ( !File.Exists(imageFilename) ) 
        throw new ArgumentException(String.Format("Image file {0} does not exist.", imageFilename));

      this.mImageFiles.Add(imageFilename);
    }

    public void AddImageFiles(string imagePath, string imageFileMask)
    {
      if ( !Directory.Exists(imagePath) ) 
        throw new ArgumentException(String.Format("Image directory {0} does not exist.", imagePath));

      if ( imageFileMask.Length == 0)
        throw new ArgumentException("Must specify a valid image filename mask.");

      // Every file matching the mask goes through AddImageFile, in the order Directory.GetFiles
      // returns them.
      string[] filenames = Directory.GetFiles(imagePath, imageFileMask);
      foreach(string filename in filenames )
      {
        AddImageFile(filename);
      }
    }

    public void RecognizeImages(string resultsDirectory)
    {
      // Get ready to recognize
      RecognitionProgress.Reset();

      // Load up the rules
      ProcessImageFile processor = new ProcessImageFile(this.mFormRulesFile, resultsDirectory);
      try
      {
        // A null extensions path leaves custom validation off for this run.
        processor.ExtensionsPath = mExtensionsPath;
        RecognitionProgress.ActionMessage = "Initializing recognition process";
        RecognitionProgress.DocumentCount = this.mImageFiles.Count;
        // GetTotalPages reads every image for its page count before any is processed, and the
        // reported total is twice that count.
        RecognitionProgress.TotalPages = GetTotalPages() * 2;
        // Document numbers sent to progress start at 1.
        int docnum = 1;
        foreach ( string filename in this.mImageFiles )
        {
          RecognitionProgress.StartDocument(docnum, filename);
          processor.Process(filename);
          RecognitionProgress.EndDocument(docnum++, filename);
        }
        processor.FinalizeImageProcessing();
      }
      finally
      {
        // The summary is saved even if processing or finalizing throws, but Complete is reported
        // only when the run succeeds.
        processor.SaveSummary(this.mSummaryFile);
      }
      RecognitionProgress.Complete();
    }

    private int GetTotalPages()
    {
      int totalPages = 0;
      foreach(string imageFilename in this.mImageFiles)
      {
        totalPages += PageCounter.ImagePageCount(imageFilename);
      }
      return totalPages;
    }

    public bool GetPassword(string prompt, out string password)
    {
      password = "";
      // With no callback registered, this returns false with an empty password.
      return ( mOnGetPassword != null ) && mOnGetPassword(prompt, out password);
    }

    public void SetGetPassword(ProcessorGetPassword onGetPassword)
    {
      mOnGetPassword = onGetPassword;
      // The engine calls this instance's GetPassword, which forwards to the stored callback;
      // passing null keeps the engine hook but makes every request return false.
      OCRProEngine.Instance.OnGetPassword = new OCRGetPassword(this.GetPassword);
    }
  }
}
