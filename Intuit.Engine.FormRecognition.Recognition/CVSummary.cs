using Intuit.Engine.FormRecognition.OCRValidation;
using Intuit.Engine.FormRecognition.Recognition.Parse.Results;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;

namespace Intuit.Engine.FormRecognition.Recognition
{
  /// <summary>
  /// Exposes the recognition summary to custom validation modules.
  /// </summary>
  public class CVSummary : IOCRSummary
  {
    RecognitionSummary mRecSummary;
    CVEntities mEntities;

    /// <summary>
    /// The whole entity and document wrapper tree is built eagerly from the summary at this point.
    /// </summary>
    public CVSummary(RecognitionSummary recSummary, RecResultBuilder resultBuilder, DocumentRules documentRules)
    {
      mRecSummary = recSummary;
      mEntities = new CVEntities(mRecSummary.Entities, resultBuilder, documentRules);
    }

    public IOCREntities OCREntities
    {
      get { return mEntities; }
    }

    /// <summary>
    /// Saves every document of every entity.
    /// </summary>
    public void Save()
    {
      foreach (CVEntity entity in mEntities)
      {
        // The documents are walked as CVDocuments, which is what Save needs.
        foreach (CVDocument document in entity.OCRDocuments)
        {
          // Every document is saved, including ones the validation module never touched.
          document.Save();
        }
      }
    }
  }
}
