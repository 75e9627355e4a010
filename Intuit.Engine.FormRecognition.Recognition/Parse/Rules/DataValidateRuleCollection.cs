/*
 * Typed list of DataValidateRule objects with the same exact-type checks as the other collections,
 * plus CopyFrom for filling it from another such list.
 */
using System;
using System.Collections;
namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
  public class DataValidateRuleCollection : CollectionBase
  {
    private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.Rules.DataValidateRule";

    public DataValidateRuleCollection()
    {
    }
    public DataValidateRule this[int index]
    {
      get { return (DataValidateRule)(this.List[index]); }
      set { this.List[index] = value; }
    }

    /// <summary>
    /// Copies references, not clones, so both lists end up sharing the same rule objects. With
    /// clear false the items are appended after the existing ones, duplicates included; with clear
    /// true the list is emptied first. Passing this same collection with clear true leaves it
    /// empty, because Clear runs before the copy loop.
    /// </summary>
    public void CopyFrom(DataValidateRuleCollection validates, bool clear)
    {
      // Clear goes through OnClear, which is not overridden, so no type check runs here; a null
      // validates throws only after this clear has already happened.
      if (clear)
      {
        this.Clear();
      }
      foreach (DataValidateRule rule in validates)
      {
        this.Add(rule);    
      }
    }

    public int Add(DataValidateRule value)
    {
      return this.List.Add(value);
    }
    public int IndexOf(DataValidateRule value)
    {
      return List.IndexOf(value);
    }
    public void Insert(int index, DataValidateRule value)
    {
      this.List.Insert(index, value);
    }
    public void Remove(DataValidateRule value)
    {
      this.List.Remove(value);
    }
    public bool Contains(DataValidateRule value)
    {
      return this.List.Contains(value);
    }
    private void CheckType(object value)
    {
      if (value.GetType() != System.Type.GetType(cCollectedType))
        throw new System.ArgumentException("Value must be of type Intuit.Engine.FormRecognition.Recognition.Parse.Rules.DataValidateRule.", "value");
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
