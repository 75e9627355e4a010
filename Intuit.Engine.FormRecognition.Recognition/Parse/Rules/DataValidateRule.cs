/*
 * A validation rule read from XML attributes: the kind of check, whether case is ignored, and a
 * value plus an alternate value, starting from Value, true and empty strings.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
  public class DataValidateRule
  {
    public const string ElementName = "Validate";

    /// <summary>
    /// Type and IgnoreCase carry DefaultValue attributes that match these initializers, so default
    /// values are left out of the XML and restored from here on read; change each pair together.
    /// </summary>
    private RuleValidateType mType = RuleValidateType.Value;
    private bool mIgnoreCase = true;
    private string mValue = string.Empty;
    private string mAltValue = string.Empty;

    public DataValidateRule()
    {
    }

    [XmlAttribute]
    [DefaultValue(RuleValidateType.Value)]
    public RuleValidateType Type
    {
      get { return this.mType; }
      set { this.mType = value; }
    }

    [XmlAttribute]
    [DefaultValue(true)]
    public bool IgnoreCase
    {
      get { return this.mIgnoreCase; }
      set { this.mIgnoreCase = value; }
    }

    [XmlAttribute]
    public string Value
    {
      get { return this.mValue; }
      set { this.mValue = value; }
    }

    [XmlAttribute]
    public string AltValue
    {
      get { return this.mAltValue; }
      set { this.mAltValue = value; }
    }


  }
}
