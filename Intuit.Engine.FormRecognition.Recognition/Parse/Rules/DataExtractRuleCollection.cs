/*
 * Typed list of DataExtractRule objects; the overridden CollectionBase hooks send every insert,
 * replacement and removal through CheckType, so only exact DataExtractRule instances are stored.
 */
using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
  public class DataExtractRuleCollection : CollectionBase
  {
    private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.Rules.DataExtractRule";

    public DataExtractRuleCollection()
    {
    }
    /// <summary>
    /// The getter casts without a check, relying on the hooks having kept other types out; an index
    /// outside 0 to Count-1 throws ArgumentOutOfRangeException.
    /// </summary>
    public DataExtractRule this[int index]
    {
      get { return (DataExtractRule)(this.List[index]); }
      set { this.List[index] = value; }
    }
    public int Add(DataExtractRule value)
    {
      return this.List.Add(value);
    }
    public int IndexOf(DataExtractRule value)
    {
      return List.IndexOf(value);
    }
    public void Insert(int index, DataExtractRule value)
    {
      this.List.Insert(index, value);
    }
    public void Remove(DataExtractRule value)
    {
      this.List.Remove(value);
    }
    public bool Contains(DataExtractRule value)
    {
      return this.List.Contains(value);
    }
    /// <summary>
    /// The name must stay equal to the class's full name, or Type.GetType finds nothing and no item
    /// passes.
    /// </summary>
    private void CheckType(object value)
    {
      if (value.GetType() != System.Type.GetType(cCollectedType))
        throw new System.ArgumentException("Value must be of type Intuit.Engine.FormRecognition.Recognition.Parse.Rules.DataExtractRule.", "value");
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
