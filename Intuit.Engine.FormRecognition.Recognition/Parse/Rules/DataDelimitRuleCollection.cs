/*
 * Typed list of DataDelimitRule objects over CollectionBase; each Add, Insert, indexer set, Remove
 * and RemoveAt runs CheckType, which throws ArgumentException for any object whose runtime type is
 * not exactly DataDelimitRule.
 */
using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
  public class DataDelimitRuleCollection : CollectionBase
  {
    private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.Rules.DataDelimitRule";

    public DataDelimitRuleCollection()
    {
    }
    public DataDelimitRule this[int index]
    {
      get { return (DataDelimitRule)(this.List[index]); }
      set { this.List[index] = value; }
    }
    /// <summary>
    /// The returned index is the old Count, the position the item was appended at.
    /// </summary>
    public int Add(DataDelimitRule value)
    {
      return this.List.Add(value);
    }
    public int IndexOf(DataDelimitRule value)
    {
      return List.IndexOf(value);
    }
    public void Insert(int index, DataDelimitRule value)
    {
      this.List.Insert(index, value);
    }
    /// <summary>
    /// Throws ArgumentException when value is not in the list; DataDelimitRule does not override
    /// Equals, so only the same instance counts as present.
    /// </summary>
    public void Remove(DataDelimitRule value)
    {
      this.List.Remove(value);
    }
    public bool Contains(DataDelimitRule value)
    {
      return this.List.Contains(value);
    }
    private void CheckType(object value)
    {
      if (value.GetType() != System.Type.GetType(cCollectedType))
        throw new System.ArgumentException("Value must be of type Intuit.Engine.FormRecognition.Recognition.Parse.Rules.DataDelimitRule.", "value");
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
