/*
 * Models keyword-based identification as a tree. Each IdentifyRule holds keywords, nested
 * IdentifyRule groups and a Logical attribute, and IdentifyRuleCollection is the
 * exact-type-checked list the groups live in. The constructor creates both child collections, so
 * XmlSerializer can add deserialized items through the get-only properties.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
	public class IdentifyRule
	{
		public const string ElementName = "Identify";

		private KeywordRuleCollection mKeywords;
		private IdentifyRuleCollection mIdentifyRules;
		/// <summary>
		/// The default is and. Because this matches the DefaultValue below, the attribute is left
		/// out of the XML while it is unchanged, and an absent attribute reads back as and.
		/// </summary>
		private Intuit.Engine.FormRecognition.Recognition.Parse.Rules.RuleLogical mLogical = RuleLogical.and;		
		
		public IdentifyRule()
		{
			mKeywords = new KeywordRuleCollection();
			mIdentifyRules = new IdentifyRuleCollection();
		}	
		
		[XmlAttribute()] 
		[DefaultValue(RuleLogical.and)]
		public RuleLogical Logical 
		{ 
			get { return mLogical; } 
			set { mLogical = value; } 
		}

		[XmlElement("Keyword")]
		public KeywordRuleCollection Keywords
		{
			get { return mKeywords; }
		}
		
		/// <summary>
		/// Nested groups are IdentifyRule instances. Each KeywordGroup element therefore has the
		/// same shape as its parent and can itself contain further groups.
		/// </summary>
		[XmlElement("KeywordGroup")]
		public IdentifyRuleCollection IdentifyRules
		{
			get { return mIdentifyRules; }
		}
	}
	
	public class IdentifyRuleCollection : System.Collections.CollectionBase
	{
		private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.Rules.IdentifyRule";

		public IdentifyRuleCollection()
		{
		}
		
		public IdentifyRule this[int index]
		{
			get { return (IdentifyRule)List[index]; }
			set { List[index] = value; }
		}
		
		public int Add(IdentifyRule value)
		{
			return List.Add(value);
		}
		
		public int IndexOf(IdentifyRule value)
		{
			return List.IndexOf(value);
		}
		
		public void Insert(int index, IdentifyRule value)
		{
			List.Insert(index, value);
		}
		
		public void Remove(IdentifyRule value)
		{
			List.Remove(value);
		}
		
		public bool Contains(IdentifyRule value)
		{
			return List.Contains(value);
		}
		
		private void CheckType(object value)
		{
			// The check compares exact types, so subclasses of IdentifyRule cannot be added to
			// this list.
			if(value.GetType() != System.Type.GetType(cCollectedType))
				throw new System.ArgumentException("Value must be of type Intuit.Engine.FormRecognition.Recognition.Parse.Rules.IdentifyRule.", "value");
		}
		
		protected override void OnInsert ( int index, object value )
		{
			CheckType(value);
		}

		protected override void OnRemove ( int index, object value )
		{
			CheckType(value);
		}

		protected override void OnSet ( int index, object oldValue, object newValue )
		{
			CheckType(newValue);
		}
	    
		protected override void OnValidate ( object value )
		{
			CheckType(value);
		}
	}
}
