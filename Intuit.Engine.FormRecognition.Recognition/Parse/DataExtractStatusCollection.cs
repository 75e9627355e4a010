/*
 * A list that holds only DataExtractStatus objects, built on CollectionBase. The indexer and Add
 * cast to and from the inner list. The CollectionBase hooks check the type of each value that is
 * inserted or set. ContainsStatusType checks the list front to back.
 */
using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
  /// <summary>
  /// Typed list of DataExtractStatus.
  /// </summary>
  public class DataExtractStatusCollection : CollectionBase
  {
    private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.DataExtractStatus";

    public DataExtractStatusCollection()
    {
    }

    /// <summary>
    /// True when any status in the list is of the given type.
    /// </summary>
    public bool ContainsStatusType(DataExtractStatusType statusType)
    {
      foreach (DataExtractStatus status in this)
      {
        if (status.StatusType == statusType)
          return true;
      }
      return false;
    }

    public DataExtractStatus this[int index]
    {
      get { return (DataExtractStatus)(this.List[index]); }
      set { this.List[index] = value; }
    }
    public int Add(DataExtractStatus value)
    {
      return this.List.Add(value);
    }
    private void CheckType(object value)
    {
      // The type is looked up by its full name on every check. Only an exact runtime match passes,
      // so a subclass of DataExtractStatus is rejected. A null value fails at GetType with
      // NullReferenceException.
      if (value.GetType() != System.Type.GetType(cCollectedType))
        throw new System.ArgumentException("Value must be of type Intuit.Engine.FormRecognition.Recognition.Parse.DataExtractStatus.", "value");
    }
    protected override void OnInsert(int index, object value)
    {
      CheckType(value);
    }
    protected override void OnSet(int index, object oldValue, object newValue)
    {
      CheckType(newValue);
    }
    /// <summary>
    /// CollectionBase also calls this on Remove, so removing an object of another type throws
    /// ArgumentException.
    /// </summary>
    protected override void OnValidate(object value)
    {
      CheckType(value);
    }
  }
}
