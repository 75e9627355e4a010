/*
 * Describes a single keyword test as an XML element. The keyword text is the element's content,
 * and Logical and Compare are attributes. KeywordRuleCollection holds these rules in an
 * exact-type-checked list whose hooks run on add, insert, set and remove alike.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
	public class KeywordRule
	{
		public const string ElementName = "Keyword";

		private Intuit.Engine.FormRecognition.Recognition.Parse.Rules.RuleLogical mLogical = RuleLogical.and;
		private Intuit.Engine.FormRecognition.Recognition.Parse.Rules.RuleCompareType mCompare = RuleCompareType.Equal;
		private string mValue = String.Empty;
		
		public KeywordRule()
		{
		}

		[XmlAttribute()]
		[DefaultValue(RuleLogical.and)]
		public RuleLogical Logical 
		{ 
			get { return mLogical; } 
			set { mLogical = value; } 
		}

		/// <summary>
		/// Because of the DefaultValue, a Compare of Equal is omitted on output. An absent
		/// attribute reads back as Equal through the field initializer.
		/// </summary>
		[XmlAttribute()]
		[DefaultValue(RuleCompareType.Equal)]
		public RuleCompareType Compare
		{
			get { return mCompare; }
			set { mCompare = value; }
		}

		/// <summary>
		/// XmlText maps this property to the element's content. For example, a Keyword element
		/// containing the text abc gets a Value of abc.
		/// </summary>
		[XmlText()]
		public string Value
		{
			get { return mValue; }
			set { mValue = value; }
		}
	}
	
	public class KeywordRuleCollection : System.Collections.CollectionBase
	{
		private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.Rules.KeywordRule";

		public KeywordRuleCollection()
		{
		}
		
		public KeywordRule this[int index]
		{
			get { return (KeywordRule)List[index]; }
			set { List[index] = value; }
		}
		
		public int Add(KeywordRule value)
		{
			return List.Add(value);
		}
		
		public int IndexOf(KeywordRule value)
		{
			return List.IndexOf(value);
		}
		
		public void Insert(int index, KeywordRule value)
		{
			List.Insert(index, value);
		}
		
		public void Remove(KeywordRule value)
		{
			List.Remove(value);
		}
		
		public bool Contains(KeywordRule value)
		{
			return List.Contains(value);
		}
		
		/// <summary>
		/// A value of the wrong type throws ArgumentException, naming value as the parameter.
		/// </summary>
		private void CheckType(object value)
		{
			if(value.GetType() != System.Type.GetType(cCollectedType))
				throw new System.ArgumentException("Value must be of type Intuit.Engine.FormRecognition.Recognition.Parse.Rules.KeywordRule.", "value");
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
