/*
 * Typed list of DataDelimiterRule objects, type-checked on every change, with a lookup by rule
 * name.
 */
using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
  public class DataDelimiterRuleCollection : CollectionBase
  {
    private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.Rules.DataDelimiterRule";

    public DataDelimiterRuleCollection()
    {
    }

    /// <summary>
    /// Linear search by Name using a culture-aware comparison that ignores case; it returns the
    /// first match, or null when none matches or the list is empty. Duplicate names are allowed, so
    /// if amount appears earlier in the list, a later rule named Amount is never returned.
    /// </summary>
    public DataDelimiterRule Find(string name)
    {
      DataDelimiterRule retval = null;
      foreach (DataDelimiterRule rule in this)
      {
        if (string.Compare(rule.Name, name, true) == 0)
        {
          retval = rule;
          break;
        }
      }

      return retval;
    }


    public DataDelimiterRule this[int index]
    {
      get { return (DataDelimiterRule)(this.List[index]); }
      set { this.List[index] = value; }
    }
    public int Add(DataDelimiterRule value)
    {
      return this.List.Add(value);
    }
    public int IndexOf(DataDelimiterRule value)
    {
      return List.IndexOf(value);
    }
    public void Insert(int index, DataDelimiterRule value)
    {
      this.List.Insert(index, value);
    }
    public void Remove(DataDelimiterRule value)
    {
      this.List.Remove(value);
    }
    public bool Contains(DataDelimiterRule value)
    {
      return this.List.Contains(value);
    }
    /// <summary>
    /// Any mismatch, a derived class included, throws ArgumentException; a null item throws
    /// NullReferenceException from GetType.
    /// </summary>
    private void CheckType(object value)
    {
      if (value.GetType() != System.Type.GetType(cCollectedType))
        throw new System.ArgumentException("Value must be of type Intuit.Engine.FormRecognition.Recognition.Parse.Rules.DataDelimiterRule.", "value");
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
