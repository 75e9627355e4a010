/*
 * A named group of delimiters with a data location and a right-to-left flag, read from XML
 * attributes plus repeated Delimiter child elements.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
  public class DataDelimiterRule
  {
    public const string ElementName = "DataDelimiter";

    private DataDelimitRuleCollection mDelimiters;
    private string mName = string.Empty;
    private RuleDataLocation mLocation = RuleDataLocation.Below;
    private bool mRightToLeft = false;

    /// <summary>
    /// Delimiters has no setter, so the collection must exist before the serializer adds to it.
    /// </summary>
    public DataDelimiterRule()
    {
      mDelimiters = new DataDelimitRuleCollection();
    }
    [XmlAttribute]
    public string Name
    {
      get { return mName; }
      set { this.mName = value; }
    }

    /// <summary>
    /// Keep DefaultValue equal to the field initializer: XmlSerializer omits the attribute when the
    /// value is Below, and reading it back relies on the initializer to restore Below.
    /// </summary>
    [XmlAttribute]
    [DefaultValue(RuleDataLocation.Below)]
    public RuleDataLocation Location
    {
      get { return mLocation; }
      set { mLocation = value; }
    }

    [XmlAttribute]
    [DefaultValue(false)]
    public bool RightToLeft
    {
      get { return mRightToLeft; }
      set { mRightToLeft = value; }
    }

    [XmlElement("Delimiter")]
    public DataDelimitRuleCollection Delimiters
    {
      get { return mDelimiters; }
    }

  }
}
