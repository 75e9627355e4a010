/*
 * Typed list of Document rule objects with exact-type checks on each change; it has no lookup, so
 * finding a document by Name means scanning the indexer.
 */
using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
  public class DocumentCollection : CollectionBase
  {
    private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.Rules.Document";

    public DocumentCollection()
    {
    }
    public Document this[int index]
    {
      get { return (Document)(this.List[index]); }
      set { this.List[index] = value; }
    }
    public int Add(Document value)
    {
      return this.List.Add(value);
    }
    public int IndexOf(Document value)
    {
      return List.IndexOf(value);
    }
    public void Insert(int index, Document value)
    {
      this.List.Insert(index, value);
    }
    /// <summary>
    /// Throws ArgumentException if the document is not in the list; Document does not override
    /// Equals, so matching is by reference.
    /// </summary>
    public void Remove(Document value)
    {
      this.List.Remove(value);
    }
    public bool Contains(Document value)
    {
      return this.List.Contains(value);
    }
    /// <summary>
    /// Throws ArgumentException when the runtime type is not exactly Document, and
    /// NullReferenceException for a null item.
    /// </summary>
    private void CheckType(object value)
    {
      if (value.GetType() != System.Type.GetType(cCollectedType))
        throw new System.ArgumentException("Value must be of type Intuit.Engine.FormRecognition.Recognition.Parse.Rules.Document.", "value");
    }
    protected override void OnInsert(int index, object value)
    {
      CheckType(value);
    }
    protected override void OnRemove(int index, object value)
    {
      CheckType(value);
    }
    protected override void OnSet(int index, object oldValue, object newValue)
    {
      CheckType(newValue);
    }
    protected override void OnValidate(object value)
    {
      CheckType(value);
    }

  }
}
