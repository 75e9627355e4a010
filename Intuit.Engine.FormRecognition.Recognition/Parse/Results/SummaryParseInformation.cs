/*
 * Holds the summary results of a parse as XML-serializable objects. Each SummaryEntity carries an
 * ID, a name and a SummaryDocuments list, and each SummarySourceImage carries a file name, a
 * recognized flag and a Diagnostics list. The three collection classes wrap CollectionBase so that
 * every insert, set, remove and validation first checks that the item's runtime type is exactly
 * the type named in a string constant. SummaryEntities also finds an entity by ID. Each owning
 * object creates its collection in the constructor and exposes it without a setter, so
 * XmlSerializer adds into that instance when reading.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Results
{
  public class SummaryDocuments : CollectionBase
  {
    /// <summary>
    /// Resolved with Type.GetType on each check, so this name must stay equal to the class's full
    /// name; otherwise nothing resolves and no item can match.
    /// </summary>
    private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.Results.SummaryDocument";

    public SummaryDocuments()
    {
    }
    /// <summary>
    /// Setting runs OnValidate and then OnSet before the slot is written, so an object of the wrong
    /// type throws and leaves the list unchanged.
    /// </summary>
    public SummaryDocument this[int index]
    {
      get { return (SummaryDocument)(this.List[index]); }
      set { this.List[index] = value; }
    }
    /// <summary>
    /// Returns the zero-based index where the item landed, which is the old Count; CollectionBase
    /// runs OnValidate and then OnInsert, so the type check happens twice per add.
    /// </summary>
    public int Add(SummaryDocument value)
    {
      return this.List.Add(value);
    }
    public int IndexOf(SummaryDocument value)
    {
      return List.IndexOf(value);
    }
    public void Insert(int index, SummaryDocument value)
    {
      this.List.Insert(index, value);
    }
    public void Remove(SummaryDocument value)
    {
      // CollectionBase throws ArgumentException when the value is not in the list, after the type
      // check has passed.
      this.List.Remove(value);
    }
    public bool Contains(SummaryDocument value)
    {
      return this.List.Contains(value);
    }
    /// <summary>
    /// Requires the exact runtime type, so a subclass is rejected with ArgumentException; a null
    /// value makes GetType throw NullReferenceException, because OnValidate is overridden without
    /// the base null check.
    /// </summary>
    private void CheckType(object value)
    {
      if (value.GetType() != System.Type.GetType(cCollectedType))
      {
        throw new System.ArgumentException("Value must be of type Intuit.Engine.FormRecognition.Recognition.Parse.Results.SummaryDocument.", "value");
      }
    }
    protected override void OnInsert(int index, object value)
    {
      CheckType(value);
    }
    protected override void OnRemove(int index, object value)
    {
      CheckType(value);
    }
    /// <summary>
    /// Only the incoming value is checked, not the one being replaced.
    /// </summary>
    protected override void OnSet(int index, object oldValue, object newValue)
    {
      CheckType(newValue);
    }
    protected override void OnValidate(object value)
    {
      CheckType(value);
    }

  }

  // Entity
  public class SummaryEntities : CollectionBase
  {
    private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.Results.SummaryEntity";

    public SummaryEntities()
    {
    }
    /// <summary>
    /// Linear scan returning the first entity whose EntityID equals entityID by ordinal,
    /// case-sensitive comparison, or null when nothing matches or the list is empty; looking up a1
    /// does not find A1. A null entityID matches an entity whose EntityID was never set.
    /// </summary>
    public SummaryEntity Find(string entityID)
    {
      SummaryEntity entity = null;
      int pos = -1;
      for (int i = 0; i < base.Count; i++)
      {
        entity = (SummaryEntity)this.List[i];
        if (entity.EntityID == entityID)
        {
          pos = i;
          break;
        }
      }

      // pos stays -1 unless the loop broke on a match.
      if (pos != -1)
      {
        return (SummaryEntity)this.List[pos];
      }
      else
      {
        return null;
      }
    }
    public SummaryEntity this[int index]
    {
      get { return (SummaryEntity)(this.List[index]); }
      set { this.List[index] = value; }
    }
    public int Add(SummaryEntity value)
    {
      return this.List.Add(value);
    }
    public int IndexOf(SummaryEntity value)
    {
      return List.IndexOf(value);
    }
    public void Insert(int index, SummaryEntity value)
    {
      this.List.Insert(index, value);
    }
    public void Remove(SummaryEntity value)
    {
      this.List.Remove(value);
    }
    public bool Contains(SummaryEntity value)
    {
      return this.List.Contains(value);
    }
    private void CheckType(object value)
    {
      if (value.GetType() != System.Type.GetType(cCollectedType))
      {
        throw new System.ArgumentException("Value must be of type Intuit.Engine.FormRecognition.Recognition.Parse.Results.SummaryEntity.", "value");
      }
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
  public class SummaryEntity
  {
    public const string ElementName = "Entity";

    private string mEntityID;
    private string mEntityName;
    private SummaryDocuments mDocuments = null;

    /// <summary>
    /// Documents has no setter, so the list must exist before XmlSerializer adds the deserialized
    /// Document elements to it; callers can rely on it never being null.
    /// </summary>
    public SummaryEntity()
    {
      mDocuments = new SummaryDocuments();
    }

    [XmlAttribute]
    public string EntityID
    {
      get { return this.mEntityID; }
      set { this.mEntityID = value; }
    }

    [XmlAttribute]
    public string EntityName
    {
      get { return this.mEntityName; }
      set { this.mEntityName = value; }
    }


    /// <summary>
    /// Items are written as sibling Document elements directly inside the entity, with no wrapper
    /// element.
    /// </summary>
    [XmlElement("Document")]
    public SummaryDocuments Documents
    {
      get { return this.mDocuments; }
    }


  }



  // Section : SourceImage
  public class SummarySourceImage
  {
    public const string ElementName = "SourceImage";

    private string mImageFileName;
    /// <summary>
    /// Assigned only in the constructor, so Diagnostics never returns null.
    /// </summary>
    private Diagnostics mDiagnostics = null;
    private bool mRecognized;

    [XmlElement("Diagnostic")]
    public Diagnostics Diagnostics
    {
      get { return this.mDiagnostics; }
    }

    /// <summary>
    /// The XML attribute takes the property's spelling, ImageFilename, not the field's.
    /// </summary>
    [XmlAttribute]
    public string ImageFilename
    {
      get { return this.mImageFileName; }
      set { this.mImageFileName = value; }
    }

    /// <summary>
    /// Written as true or false; when the attribute is absent on read, the false set by the
    /// constructor stays.
    /// </summary>
    [XmlAttribute]
    public bool Recognized
    {
      get { return this.mRecognized; }
      set { this.mRecognized = value; }
    }

    public SummarySourceImage()
    {
      mDiagnostics = new Diagnostics();
      mRecognized = false;
    }
  }


  public class SummarySourceImages : CollectionBase
  {
    private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.Results.SummarySourceImage";

    public SummarySourceImages()
    {
    }
    public SummarySourceImage this[int index]
    {
      get { return (SummarySourceImage)(this.List[index]); }
      set { this.List[index] = value; }
    }
    public int Add(SummarySourceImage value)
    {
      return this.List.Add(value);
    }
    public int IndexOf(SummarySourceImage value)
    {
      return List.IndexOf(value);
    }
    public void Insert(int index, SummarySourceImage value)
    {
      this.List.Insert(index, value);
    }
    public void Remove(SummarySourceImage value)
    {
      this.List.Remove(value);
    }
    public bool Contains(SummarySourceImage value)
    {
      return this.List.Contains(value);
    }
    private void CheckType(object value)
    {
      if (value.GetType() != System.Type.GetType(cCollectedType))
      {
        throw new System.ArgumentException("Value must be of type Intuit.Engine.FormRecognition.Recognition.Parse.Results.SummarySourceImage.", "value");
      }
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
