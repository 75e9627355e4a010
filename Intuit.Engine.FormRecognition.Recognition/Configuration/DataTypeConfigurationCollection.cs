/*
 * Typed list of DataTypeConfiguration entries built on CollectionBase. The public methods forward
 * to the inner List. CollectionBase calls the overridden hooks around each change, so every
 * insert, set, remove and validation passes through CheckType before the list is touched.
 */
using System;

namespace Intuit.Engine.FormRecognition.Recognition.Configuration
{
	/// <summary>
	/// Summary description for DataTypeConfigurationCollection.
	/// </summary>
	public class DataTypeConfigurationCollection : System.Collections.CollectionBase
	{
		#region Constants

		const string	cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Configuration.DataTypeConfiguration";

		#endregion


		#region Constructors

		public DataTypeConfigurationCollection()
		{
		}

		#endregion


		#region Properties

		public DataTypeConfiguration this[int index]
		{
			get {return (DataTypeConfiguration)List[index];}
			set {List[index] = value;}
		}

		#endregion


		#region Methods

		public int Add(DataTypeConfiguration value)
		{
			return List.Add(value);
		}

		public int IndexOf(DataTypeConfiguration value)
		{
			return List.IndexOf(value);
		}

		public void Insert(int index, DataTypeConfiguration value)
		{
			List.Insert(index, value);
		}

		public void Remove(DataTypeConfiguration value)
		{
			List.Remove(value);
		}

		public bool Contains(DataTypeConfiguration value)
		{
			return List.Contains(value);
		}

		/// <summary>
		/// Compares the exact runtime type with the type named by cCollectedType, so an instance of
		/// a subclass is also rejected. A null item fails at the GetType call with a
		/// NullReferenceException, not with this ArgumentException.
		/// </summary>
		private void CheckType(object value)
		{
			if (value.GetType() != System.Type.GetType(cCollectedType))
			{
				throw new System.ArgumentException("Value must be of type Intuit.Engine.FormRecognition.Recognition.Configuration.DataTypeConfiguration.", "value");
			}
		}

		protected override void OnInsert(int index, object value)
		{
			CheckType(value);
		}

		protected override void OnRemove(int index, object value)
		{
			CheckType(value);
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			CheckType(newValue);
		}

		protected override void OnValidate(object value)
		{
			// OnValidate runs before OnInsert, OnSet and OnRemove for changes made through List,
			// so a wrong type fails here first and the later hooks repeat the same check.
			CheckType(value);
		}

		#endregion

	}

}
