/*
 * Describes one document's parsing rules: a name, a multi-page flag, and child lists of
 * DataDelimiter and Field elements, each list created up front and exposed without a setter.
 */
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
  public class Document
  {
    public const string ElementName = "Document";

    private DocumentFieldCollection mFields;
    private DataDelimiterRuleCollection mDataDelimiters;
    private string mName = string.Empty;
    private bool mMultiPage = false;

    public Document()
    {
      mFields = new DocumentFieldCollection();
      mDataDelimiters = new DataDelimiterRuleCollection();
    }

    [XmlAttribute]
    public string Name
    {
      get { return mName; }
      set { this.mName = value; }
    }

    /// <summary>
    /// Omitted from the XML when false, so only a true value is written; a missing attribute reads
    /// back as false from the initializer.
    /// </summary>
    [XmlAttribute]
    [DefaultValue(false)]
    public bool MultiPage
    {
      get { return mMultiPage; }
      set { this.mMultiPage = value; }
    }

    [XmlElement("DataDelimiter")]
    public DataDelimiterRuleCollection DataDelimiters
    {
      get { return this.mDataDelimiters; }
    }

    [XmlElement("Field")]
    public DocumentFieldCollection Fields
    {
      get { return mFields; }
    }

  }
}
