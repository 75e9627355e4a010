/*
 * Typed list of DataPatternRule objects kept in insertion order, which is the order the serializer
 * writes and reads the repeated Pattern elements of a DataExtractRule.
 */
using System;
using System.Collections;
namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
  public class DataPatternRuleCollection : CollectionBase
  {
    private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.Rules.DataPatternRule";

    public DataPatternRuleCollection()
    {
    }
    public DataPatternRule this[int index]
    {
      get { return (DataPatternRule)(this.List[index]); }
      set { this.List[index] = value; }
    }
    /// <summary>
    /// Validates twice, through OnValidate and then OnInsert, before the item is stored.
    /// </summary>
    public int Add(DataPatternRule value)
    {
      return this.List.Add(value);
    }
    public int IndexOf(DataPatternRule value)
    {
      return List.IndexOf(value);
    }
    public void Insert(int index, DataPatternRule value)
    {
      this.List.Insert(index, value);
    }
    public void Remove(DataPatternRule value)
    {
      this.List.Remove(value);
    }
    public bool Contains(DataPatternRule value)
    {
      return this.List.Contains(value);
    }
    /// <summary>
    /// Exact type comparison: an instance of a class derived from DataPatternRule throws
    /// ArgumentException.
    /// </summary>
    private void CheckType(object value)
    {
      if (value.GetType() != System.Type.GetType(cCollectedType))
        throw new System.ArgumentException("Value must be of type Intuit.Engine.FormRecognition.Recognition.Parse.Rules.DataPatternRule.", "value");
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
