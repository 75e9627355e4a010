/*
 * Wraps a set of summary entities for custom validation. The constructor builds one CVEntity per
 * entity up front and passes each one the same result builder and document rules. Enumeration then
 * yields those wrappers in the source order.
 */
using System.Collections;
using Intuit.Engine.FormRecognition.OCRValidation;
using Intuit.Engine.FormRecognition.Recognition.Parse.Results;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;

namespace Intuit.Engine.FormRecognition.Recognition
{
  /// <summary>
  /// Exposes the summary entities to custom validation modules.
  /// </summary>
  public class CVEntities : IOCREntities, IEnumerable
  {
    SummaryEntities mEntities;
    ArrayList entityList = new ArrayList();

    public CVEntities(SummaryEntities entities, RecResultBuilder resultBuilder, DocumentRules documentRules)
    {
      mEntities = entities;
      foreach (SummaryEntity entity in mEntities)
      {
        entityList.Add(new CVEntity(entity, resultBuilder, documentRules));
      }
    }

    public IEnumerator GetEnumerator()
    {
      return entityList.GetEnumerator();
    }
  }
}
