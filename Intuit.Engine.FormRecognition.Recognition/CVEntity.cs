/*
 * Wraps one summary entity for custom validation. The constructor builds a CVDocuments over the
 * entity's documents at once, passing on the shared result builder and document rules, and
 * OCRDocuments returns that same collection on every call.
 */
using Intuit.Engine.FormRecognition.OCRValidation;
using Intuit.Engine.FormRecognition.Recognition.Parse.Results;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;

namespace Intuit.Engine.FormRecognition.Recognition
{
  /// <summary>
  /// Exposes one summary entity and its documents to custom validation modules.
  /// </summary>
  public class CVEntity : IOCREntity
  {
    SummaryEntity mEntity;
    CVDocuments mDocuments;

    public CVEntity(SummaryEntity entity, RecResultBuilder resultBuilder, DocumentRules documentRules)
    {
      mEntity = entity;
      mDocuments = new CVDocuments(mEntity.Documents, resultBuilder, documentRules);
    }

    public IOCRDocuments OCRDocuments
    {
      get { return mDocuments; }
    }

    public string GetFormName()
    {
      return "";
    }
  }
}
