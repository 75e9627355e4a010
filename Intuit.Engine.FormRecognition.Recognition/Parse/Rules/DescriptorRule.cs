/*
 * Groups the extraction and validation rules for one descriptor together with its data type, which
 * is Text when the attribute is absent. Both lists are created in the constructor and filled by
 * the serializer from repeated DataExtract and Validate elements.
 */
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
  public class DescriptorRule
  {
    public const string ElementName = "Descriptor";

    private DataExtractRuleCollection mDataExtracts;
    private DataValidateRuleCollection mDataValidations;
    private RuleDataType mDataType = RuleDataType.Text;

    public DescriptorRule()
    {
      mDataExtracts = new DataExtractRuleCollection();
      mDataValidations = new DataValidateRuleCollection();
    }

    [XmlAttribute]
    [DefaultValue(RuleDataType.Text)]
    public RuleDataType DataType
    {
      get { return mDataType; }
      set { mDataType = value; }
    }

    [XmlElement("DataExtract")]
    public DataExtractRuleCollection DataExtracts
    {
      get { return mDataExtracts; }
    }
    
    [XmlElement("Validate")]
    public DataValidateRuleCollection DataValidations
    {
      get { return mDataValidations; }
    }
  }
}
