/*
 * Declares FieldDataExtractRule as a DataExtractRule subtype with no members of its own, plus a
 * typed list for it. The list's hooks check the exact runtime type. As a result, a plain
 * DataExtractRule or any other subclass is rejected, even though it has the same members.
 */
using System;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
	public class FieldDataExtractRule : DataExtractRule
	{
		public FieldDataExtractRule(){}	
	}

	
	public class FieldDataExtractRuleCollection : System.Collections.CollectionBase
	{
		private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.Rules.FieldDataExtractRule";

		public FieldDataExtractRuleCollection()
		{
		}
		
		public FieldDataExtractRule this[int index]
		{
			get { return (FieldDataExtractRule)List[index]; }
			set { List[index] = value; }
		}
		
		public int Add(FieldDataExtractRule value)
		{
			return List.Add(value);
		}
		
		public int IndexOf(FieldDataExtractRule value)
		{
			return List.IndexOf(value);
		}
		
		public void Insert(int index, FieldDataExtractRule value)
		{
			List.Insert(index, value);
		}
		
		public void Remove(FieldDataExtractRule value)
		{
			List.Remove(value);
		}
		
		public bool Contains(FieldDataExtractRule value)
		{
			return List.Contains(value);
		}
		
		private void CheckType(object value)
		{
			// Resolving the type by name works only because the checked class is declared in this
			// same assembly.
			if(value.GetType() != System.Type.GetType(cCollectedType))
				throw new System.ArgumentException("Value must be of type Intuit.Engine.FormRecognition.Recognition.Parse.Rules.FieldDataExtractRule.", "value");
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
