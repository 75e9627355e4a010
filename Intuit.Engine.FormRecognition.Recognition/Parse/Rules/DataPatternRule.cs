/*
 * A single pattern rule read from XML attributes: its kind, case handling, main and alternate
 * pattern strings, confidence and lookup string.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
    
  public class DataPatternRule
  {
    public const string ElementName = "Pattern";

    private RulePatternType mType = RulePatternType.Extract;
    /// <summary>
    /// Defaults to true: only a false value is written out, and a missing attribute reads back as
    /// true.
    /// </summary>
    private bool mIgnoreCase = true;
    /// <summary>
    /// Pattern and AltPattern have no DefaultValue, so they are written even when empty.
    /// </summary>
    private string mPattern = string.Empty;
    private string mAltPattern = string.Empty;
    /// <summary>
    /// ConfidenceHelper.MaxDataConfidence must be a compile-time constant because it also appears
    /// in the DefaultValue attribute; a rule holding that confidence omits the attribute.
    /// </summary>
    private int mConfidence = ConfidenceHelper.MaxDataConfidence;
    private string mLookUp = string.Empty;

    public DataPatternRule()
    {
    }


    [XmlAttribute]
    [DefaultValue(RulePatternType.Extract)]
    public RulePatternType Type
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
    public string Pattern
    {
      get { return this.mPattern; }
      set { this.mPattern = value; }
    }

    [XmlAttribute]
    public string AltPattern
    {
      get { return this.mAltPattern; }
      set { this.mAltPattern = value; }
    }

    [XmlAttribute]
    [DefaultValue(ConfidenceHelper.MaxDataConfidence)]
    public int Confidence
    {
      get { return this.mConfidence; }
      set { this.mConfidence = value; }
    }

    [XmlAttribute]
    public string LookUp
    {
      get { return this.mLookUp; }
      set { this.mLookUp = value; }
    }


  }
}
