/*
 * Drives recognition of image files against one set of document rules and gathers the results in a
 * single recognition summary. The constructor loads the rules and prepares the result directory.
 * Process is then called once per image: it runs the engine-specific OCR step and hands its output
 * to a RecInfoProcessor, which writes into the shared summary. ExtensionsPath decides whether
 * custom validation runs and where its assembly is, so it must be set before Process and
 * FinalizeImageProcessing to take effect. FinalizeImageProcessing runs custom validation and then
 * a per-document confidence check that can add a low-quality warning, and SaveSummary writes the
 * summary out.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using Intuit.Engine.FormRecognition.OCREngine;
using Intuit.Engine.FormRecognition.Recognition.Parse;
using Intuit.Engine.FormRecognition.Recognition.Parse.Results;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;
using Intuit.Engine.FormRecognition.Recognition.OCR;
using Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo;

using Intuit.Engine.FormRecognition.OCRValidation;
using Intuit.Engine.FormRecognition.Recognition;

namespace Intuit.Engine.FormRecognition.Recognition
{
  /// <summary>
  /// Provides capability to process image file and return results.
  /// </summary>
  public class ProcessImageFile
  {
    /// <summary>
    /// Percentage of suspect items above which a document gets a low-quality form warning; a
    /// percentage exactly equal to it does not trigger one.
    /// </summary>
    public int cConfidenceThresholdPercentage = 50;
    /// <summary>
    /// Confidence value that counts as certain; any field, data or descriptor confidence other than
    /// exactly this marks the item suspect.
    /// </summary>
    public int cAbsolutelySure = 100;

    string mResultDirectory = null;
    string mRulesFileName = null;
    string mExtensionsPath = null;
    string mCVAssemblyFilePath = null;
    /// <summary>
    /// One summary is shared by every Process call and both finalize steps, so results from all
    /// images accumulate here.
    /// </summary>
    RecognitionSummary mRecSummary = null;
    DocumentRules mDocumentRules = null;
    bool mCustomValidation = false;

    public ProcessImageFile( string rulesFileName, string resultDirectory )
    {
      if ( rulesFileName.Length == 0 )
        throw new ArgumentNullException("rulesFilename");

      if ( resultDirectory.Length == 0 )
        throw new ArgumentNullException("resultDirectory");

      mRulesFileName = rulesFileName;
      // The result directory is made absolute, given a trailing backslash and created if missing.
      mResultDirectory = EnsureValidPath(resultDirectory);
      mRecSummary = new RecognitionSummary();
      // The rules are loaded once and reused for parsing, custom validation and the confidence
      // check.
      mDocumentRules = SerializeHelper.Deserialize(mRulesFileName, typeof(DocumentRules)) as DocumentRules;
    }

    public void FinalizeImageProcessing()
    {
      RecognitionProgress.ActionMessage = "Finalizing recognition process.";
      try
      {
        // Custom validation runs before the confidence check, which counts CustomValidation
        // diagnostics among a document's errored fields.
        ProcessCustomValidation();
        CheckFormConfidence();
      }
      catch(Exception ex)
      {
        // A failure from either step is rewrapped, so callers see an InvalidOperationException
        // with the original as its inner exception.
        throw new InvalidOperationException(string.Format("Custom validation failed ({0})", ex.Message), ex);
      }
    }

    public string ExtensionsPath
    {
      get { return mExtensionsPath; }
      set
      {
        mExtensionsPath = value;
        // A null or empty value leaves the custom validation flag and assembly path as they were;
        // otherwise the path is normalized and the flag recomputed.
        if ( mExtensionsPath != null && mExtensionsPath.Length != 0 )
        {
          mExtensionsPath = FixPath(mExtensionsPath);
          CheckToAllowCustomValidation();
          if ( mCustomValidation )
          {
            // FixPath guarantees a trailing backslash, so the assembly name from the rules is
            // simply appended.
            mCVAssemblyFilePath = mExtensionsPath + mDocumentRules.CustomValidationAssembly;
          }
        }
      }
    }

    /// <summary>
    /// Custom validation is on by default. If the OCRCustomValidation environment variable is set,
    /// only the value TRUE, in any letter case, keeps it on. It is always off when the rules name
    /// no validation assembly.
    /// </summary>
    void CheckToAllowCustomValidation()
    {
      mCustomValidation = true;
      string cv = Environment.GetEnvironmentVariable("OCRCustomValidation");
      if ( cv != null )
      {
        cv = cv.ToUpper();
        mCustomValidation = ( cv == "TRUE" );
      }

      if (mDocumentRules.CustomValidationAssembly == null || mDocumentRules.CustomValidationAssembly.Length == 0)
        mCustomValidation = false;
    }

    void ProcessCustomValidation()
    {
      if ( !mCustomValidation )
        return;

      RecResultBuilder resultBuilder = new RecResultBuilder(mRecSummary, mResultDirectory);
      CVSummary cvSummary = new CVSummary(mRecSummary, resultBuilder, mDocumentRules);
      try
      {
        IValidationModuleLauncher launcher = ValidationModuleLauncherFactory.OCRFieldValidationPluginLauncher;
        launcher.LaunchValidationModule(mCVAssemblyFilePath, cvSummary, null);
      }
      finally
      {
        // Every wrapped document is saved even if the validation module throws, so whatever it
        // changed before failing is written out.
        cvSummary.Save();
      }
    }

    void CheckFormConfidence()
    {
      // For each document, check field confidence, if we all results for a document less some threshold
      // add a warning diagnostic
      RecResultBuilder resultBuilder = new RecResultBuilder(mRecSummary, mResultDirectory);
      foreach (SummaryEntity entity in mRecSummary.Entities)
      {
        foreach (SummaryDocument sumDoc in entity.Documents)
        {
          CheckDocFormConfidence(sumDoc, resultBuilder);
        }
      }
    }

    /// <summary>
    /// Compares the number of suspect items in a document with the number of items checked. When
    /// the share exceeds the threshold, it adds a low-quality warning to both the summary document
    /// and its result file. Documents with no matching rules are skipped.
    /// </summary>
    void CheckDocFormConfidence(SummaryDocument document, RecResultBuilder resultBuilder)
    {
      // Load the document
      Document docRules = FindDocumentRules(document.DocumentID);
      if ( docRules == null )
        return;

      RecognitionResult recResult = RecognitionResult.Load(document.ResultFileName);

      // Set up a list of errored fields
      StringCollection fields = new StringCollection();
      // Starts from the distinct item IDs that carry an Error or CustomValidation diagnostic,
      // ignoring diagnostics on the form itself.
      foreach (Diagnostic diag in document.Diagnostics)
      {
        if (!fields.Contains(diag.ItemID))
          if (diag.ItemID != "Form")
            if (diag.Type == DiagnosticType.Error || diag.Type == DiagnosticType.CustomValidation)
              fields.Add(diag.ItemID);
      }

      // Get a total count of confidence
      int totFields = docRules.Fields.Count;
      // Starting from one count per rule field, each field found in the result has its count and
      // suspect entries replaced by per-item ones.
      foreach (DocumentField field in docRules.Fields)
        AddEachSuspectField(field, recResult, fields, ref totFields);

      // Test the off condition
      if (PercentOf(fields.Count, totFields) > cConfidenceThresholdPercentage)
      {
        string docErrorMessage = DiagMessage.LowQualityForm;

        // Add our diagnostic to the document
        resultBuilder.AddDiagnostic(document.Diagnostics, docErrorMessage, "Form", DiagnosticType.Warning);
        // Add our diagnostic to the result document
        try
        {
          resultBuilder.AddDiagnostic(recResult.Diagnostics, docErrorMessage, "Form", DiagnosticType.Warning);
        }
        finally 
        {
          // The result file is saved even if adding the diagnostic throws.
          recResult.Save(document.ResultFileName);
        }
      }
    }

    /// <summary>
    /// Replaces a found field's single count with one count per value plus one per non-empty
    /// descriptor. It adds the field's ID once for each suspect item, so the list ends up counting
    /// suspect items rather than holding a set. Fields missing from the result keep their one
    /// count. Example: a field with confidence 100 and two values, one at 100 and one at 80 with a
    /// descriptor at 100, turns its count of 1 into 3 and adds its ID once.
    /// </summary>
    void AddEachSuspectField(DocumentField field, RecognitionResult recResult, StringCollection fields, ref int totFields)
    {
      // Get the field from result
      ResultField recField = recResult.Fields.FindByID(field.MapID);
      if (recField == null)
        return;

      bool isSuspect = fields.Contains(field.MapID);
      // The ID is removed so it comes back only once per suspect item below; a field already
      // flagged by a diagnostic makes every one of its values and descriptors suspect.
      fields.Remove(field.MapID);
      totFields--;

      // A field whose own confidence is not certain likewise makes all its values and descriptors
      // suspect.
      if (!isSuspect && recField.FieldConfidence != cAbsolutelySure)
        isSuspect = true;

      // Add an extra count for an empty field not flagged as suspect
      foreach (ResultValue val in recField.Values)
      {
        totFields++;
        // Check if the data is in error or it meets the threshold    
        if (isSuspect || val.DataConfidence != cAbsolutelySure)
          fields.Add(field.MapID);

        if (val.Descriptor != string.Empty)
        {
          if (isSuspect || val.DescriptorConfidence != cAbsolutelySure)
            fields.Add(field.MapID);

          totFields++;
        }
      }
    }

    Document FindDocumentRules(string docName)
    {
      foreach (Document doc in mDocumentRules.Documents)
      {
        if (doc.Name == docName)
          return doc;
      }
      return null;
    }

    /// <summary>
    /// Returns 0 when nothing was counted; otherwise rounds to a whole percent, for example 3
    /// flagged of 5 gives 60, which passes the threshold of 50.
    /// </summary>
    int PercentOf(int flaggedFields, int totFields)
    {
      if (totFields == 0)
        return 0;

      double f = flaggedFields;
      double t = totFields;
      double r = (f / t) * 100.0;
      return Convert.ToInt32(r);
    }

    /// <summary>
    /// Chooses the form processor for the SDK that the shared engine reports; any other SDK type
    /// throws.
    /// </summary>
    OCRProcessForm CreateProcessForm()
    {
      // Determine settings to access dictionaries to correct
      SDKType sdkType = OCRProEngine.Instance.SDKType;
      switch(sdkType)
      {
        case SDKType.IPro:
          return new OCRProcessFormIPro();
        case SDKType.RecAPI:
          return new OCRProcessFormRecAPI();
        default:
          throw new InvalidOperationException(string.Format("Unhandled OCR engine type {0}", OCRProEngine.Instance.SDKType));
      }
    }

    /// <summary>
    /// Processes one image in four steps: engine OCR, optional debug dumps to the temp directory,
    /// parsing into the shared summary, and deletion of each page's checkbox image file.
    /// </summary>
    public void Process(string imageFilename)
    {
      OCRProcessForm proc = CreateProcessForm();

      // Perform the ocr process with display
      RecInfo recInfo = proc.ProcessImageFile(imageFilename, mResultDirectory);

      // If debugging, write the RecInfo structure to file
      if (RecognitionConfig.Instance.Debug)
      {
        recInfo.SaveToFile(Path.GetTempPath() + Path.GetFileNameWithoutExtension(imageFilename) + ".bmk");
      }

      // If debugging, write the ocr results to an output file
      if (RecognitionConfig.Instance.Debug)
      {
        string ocrEngineFilename = Path.GetTempPath() + Path.ChangeExtension(Path.GetFileName(imageFilename), ".txt");
        recInfo.OutputDocumentResults(ocrEngineFilename);
      }

      // Load up the recognition process module
      RecognitionProgress.ActionMessage = "Initializing document parsing.";
      RecInfoProcessor processor = new RecInfoProcessor(mRecSummary, mDocumentRules, mResultDirectory);
      // The assembly path is handed over only when custom validation is enabled.
      if (mCustomValidation)
        processor.CVAssemblyFilePath = mCVAssemblyFilePath;

      // Process the document regions to extract data
      processor.Process(recInfo);

      // Cleanup checkboxes
      CleanupExtraImageFiles(recInfo);
    }

    void CleanupExtraImageFiles(RecInfo ocrResults)
    {
      foreach (RecPage recPage in ocrResults.RecPages )
        File.Delete(recPage.CheckboxImageFilename);
    }

    /// <summary>
    /// Save the summary result file.
    /// </summary>
    /// <param name="summaryFileName"></param>
    public void SaveSummary(string summaryFileName)
    {
      mRecSummary.Save(summaryFileName);
    }
    #region Static Helper Functions

    /// <summary>
    /// Makes the path absolute and ensures it ends with a backslash, so file names can be appended
    /// directly.
    /// </summary>
    static string FixPath(string aPath)
    {
      aPath = Path.GetFullPath( aPath );
      if ( aPath.Length == 0 )
        throw new ArgumentException("Path must be specified.");

      if ( aPath[ aPath.Length - 1 ] != '\\' )
        aPath += "\\";

      return aPath;
    }

    /// <summary>
    /// Returns the path in FixPath form, creating the directory first if it does not exist.
    /// </summary>
    static string EnsureValidPath( string aPath )
    {
      aPath = FixPath( aPath );
      if ( !Directory.Exists( aPath ) )
      {
        Directory.CreateDirectory( aPath );
      }
      return aPath;
    }
    #endregion
  }
}
