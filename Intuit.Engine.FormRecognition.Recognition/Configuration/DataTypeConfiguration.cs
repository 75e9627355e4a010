/*
 * Holds one data type's XML settings: its rule data type name plus the parameters, pattern rules
 * and validation rules listed under it. The constructor creates all three collections, so they are
 * never null. They are get-only, so XmlSerializer fills them by calling Add on the instances made
 * here.
 */
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;

namespace Intuit.Engine.FormRecognition.Recognition.Configuration
{
	/// <summary>
	/// Summary description for DataTypeConfiguration.
	/// </summary>
	public class DataTypeConfiguration
	{
		#region Constants

		public const string ElementName = "DataType";

		#endregion


		#region Constructors

		public DataTypeConfiguration()
		{
			mParameters = new ParameterConfigurationCollection();
			mPatterns = new DataPatternRuleCollection();
			mValidates = new DataValidateRuleCollection();
		}

		#endregion


		#region Properties

		/// <summary>
		/// With XmlElement on a collection, each Parameter element sits directly under the DataType
		/// element, with no wrapping list element; Pattern and Validate work the same way.
		/// </summary>
		[System.Xml.Serialization.XmlElement("Parameter")]		
		public ParameterConfigurationCollection Parameters
		{
			get { return mParameters; }
		}

		[System.Xml.Serialization.XmlElement("Pattern")]
		public DataPatternRuleCollection Patterns
		{
			get { return mPatterns; }
		}

		[System.Xml.Serialization.XmlElement("Validate")]
		public DataValidateRuleCollection Validates
		{
			get { return mValidates; }
		}

		/// <summary>
		/// XmlSerializer leaves out the Name attribute when it equals Text, and a missing attribute
		/// keeps the Text value from the field initializer.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute, 
		System.ComponentModel.DefaultValue(RuleDataType.Text)]
		public RuleDataType Name
		{
			get { return mName; }
			set { mName = value; }
		}

		#endregion


		#region Member Variables

		ParameterConfigurationCollection	mParameters;

		DataPatternRuleCollection			mPatterns;

		DataValidateRuleCollection			mValidates;

		RuleDataType						mName = RuleDataType.Text;

		#endregion
	}

}
