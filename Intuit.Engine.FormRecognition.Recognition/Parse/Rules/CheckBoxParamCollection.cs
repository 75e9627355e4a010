/*
 * A list of CheckBoxParam entries that rejects any other runtime type on insert, set, remove and
 * validate, and finds an entry by its reference name.
 */
using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
  public class CheckBoxParamCollection : CollectionBase
  {
    private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.Rules.CheckBoxParam";

    public CheckBoxParamCollection()
    {
    }

    /// <summary>
    /// Returns the first entry whose ReferenceName equals name, ignoring case under the current
    /// culture, or null if none does; with entries Box and BOX in that order, Find of box returns
    /// Box. Two nulls compare equal, so a null name finds an entry whose ReferenceName was set to
    /// null.
    /// </summary>
    public CheckBoxParam Find(string name)
    {
      CheckBoxParam retval = null;
      foreach (CheckBoxParam param in this)
      {
        if (string.Compare(param.ReferenceName, name, true) == 0)
        {
          retval = param;
          break;
        }
      }

      return retval;
    }

    public CheckBoxParam this[int index]
    {
      get { return (CheckBoxParam)(this.List[index]); }
      set { this.List[index] = value; }
    }
    public int Add(CheckBoxParam value)
    {
      return this.List.Add(value);
    }
    public int IndexOf(CheckBoxParam value)
    {
      return List.IndexOf(value);
    }
    public void Insert(int index, CheckBoxParam value)
    {
      this.List.Insert(index, value);
    }
    public void Remove(CheckBoxParam value)
    {
      this.List.Remove(value);
    }
    public bool Contains(CheckBoxParam value)
    {
      return this.List.Contains(value);
    }
    /// <summary>
    /// The comparison is exact, so an instance of a class derived from CheckBoxParam is refused
    /// with ArgumentException.
    /// </summary>
    private void CheckType(object value)
    {
      if (value.GetType() != System.Type.GetType(cCollectedType))
        throw new System.ArgumentException("Value must be of type Intuit.Engine.FormRecognition.Recognition.Parse.Rules.CheckBoxParam.", "value");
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
