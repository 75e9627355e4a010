/*
 * Describes one extraction: a list of Pattern elements, where to look for the data, and how to
 * resolve several matches, with Below and Default assumed when those attributes are absent.
 */
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
  public class DataExtractRule
  {
    public const string ElementName = "DataExtract";

    private DataPatternRuleCollection mDataPatterns;
    private RuleDataLocation mLocation = RuleDataLocation.Below;
    /// <summary>
    /// An attribute equal to its DefaultValue is skipped on output, and the field initializer
    /// supplies it on input, so the two must agree.
    /// </summary>
    private RuleMatchResolve mMatchResolve = RuleMatchResolve.Default; 
    
    public DataExtractRule()
    {
      mDataPatterns = new DataPatternRuleCollection();
    }

    [XmlElement("Pattern")]
    public DataPatternRuleCollection DataPatterns
    {
      get { return mDataPatterns; }
    }

    [XmlAttribute]
    [DefaultValue(RuleDataLocation.Below)]
    public RuleDataLocation Location
    {
      get { return mLocation; }
      set { this.mLocation = value; }
    }

    [XmlAttribute]
    [DefaultValue(RuleMatchResolve.Default)]
    public RuleMatchResolve MatchResolve
    {
      get { return mMatchResolve; }
      set { this.mMatchResolve = value; }
    }    
  }
}
