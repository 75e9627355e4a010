/*
 * Describes a named reference of a given RuleReferenceType, serialized as Name and Type
 * attributes. ReferenceRuleCollection is an exact-type-checked list of these rules. DocumentField
 * exposes such a list as repeated Reference elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
	public class ReferenceRule
	{
		public const string ElementName = "Reference";
		
		/// <summary>
		/// DataDelimiter is both the initial value and the DefaultValue, so an omitted Type
		/// attribute reads back as DataDelimiter.
		/// </summary>
		private Intuit.Engine.FormRecognition.Recognition.Parse.Rules.RuleReferenceType mType = RuleReferenceType.DataDelimiter;
		private string mName = string.Empty;
		
		public ReferenceRule()
		{
		}

		/// <summary>
		/// Because there is no DefaultValue, the empty initial name is still written, as an empty
		/// attribute.
		/// </summary>
		[XmlAttribute()]
		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}
		
		[XmlAttribute()]
		[DefaultValue(RuleReferenceType.DataDelimiter)]
		public RuleReferenceType Type
		{
			get { return mType; }
			set { mType = value; }
		}
	}
	
	public class ReferenceRuleCollection : System.Collections.CollectionBase
	{
		private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.Rules.ReferenceRule";

		public ReferenceRuleCollection()
		{
		}
		
		public ReferenceRule this[int index]
		{
			get { return (ReferenceRule)List[index]; }
			set { List[index] = value; }
		}
		
		public int Add(ReferenceRule value)
		{
			return List.Add(value);
		}
		
		public int IndexOf(ReferenceRule value)
		{
			return List.IndexOf(value);
		}
		
		public void Insert(int index, ReferenceRule value)
		{
			List.Insert(index, value);
		}
		
		public void Remove(ReferenceRule value)
		{
			List.Remove(value);
		}
		
		public bool Contains(ReferenceRule value)
		{
			return List.Contains(value);
		}
		
		private void CheckType(object value)
		{
			if(value.GetType() != System.Type.GetType(cCollectedType))
				throw new System.ArgumentException("Value must be of type Intuit.Engine.FormRecognition.Recognition.Parse.Rules.ReferenceRule.", "value");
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
	    
		/// <summary>
		/// CollectionBase runs this before OnInsert, OnSet and OnRemove, so each item is checked
		/// twice per change.
		/// </summary>
		protected override void OnValidate ( object value )
		{
			CheckType(value);
		}
	}
}
