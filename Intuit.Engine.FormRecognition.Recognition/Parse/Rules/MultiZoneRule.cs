/*
 * Holds the XML-bound settings of a multi-zone identify rule on top of IdentifyRule: where data
 * sits relative to a match, how many zones are expected, and whether values must be unique.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
	public class MultiZoneRule : IdentifyRule
	{
		/// <summary>
		/// Hides the inherited constant, so code that reads it through this type gets this type's
		/// own element name.
		/// </summary>
		public new const string ElementName = "IdentifyZone";

		private RuleDataLocation mLocation = RuleDataLocation.Below;
		private int mExpectedZones = 0;
		private bool mUniqueValues = false;
		
		public MultiZoneRule() : base()
		{
		}		
		
		/// <summary>
		/// Each DefaultValue matches its field's initial value, so XmlSerializer leaves unchanged
		/// settings out of the output.
		/// </summary>
		[XmlAttribute()] 
		[DefaultValue(RuleDataLocation.Below)]
		public RuleDataLocation Location 
		{ 
			get { return mLocation; } 
			set { mLocation = value; } 
		}
	   
		[XmlAttribute()]
		[DefaultValue(0)]
		public int ExpectedZones 
		{ 
			get { return mExpectedZones; } 
			set { mExpectedZones = value; } 
		}

		[XmlAttribute()]
		[DefaultValue(false)]
		public bool UniqueValues
		{
			get { return mUniqueValues; }
			set { mUniqueValues = value; }
		}
		
		/// <summary>
		/// True when there is at least one keyword or group, so a zone rule with neither is
		/// skipped.
		/// </summary>
		public bool NeedsEvaluate
		{
			get { return (Keywords.Count > 0) | (IdentifyRules.Count > 0); }
		}
	}
}
