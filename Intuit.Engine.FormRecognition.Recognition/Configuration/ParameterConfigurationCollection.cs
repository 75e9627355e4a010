/*
 * Typed list of ParameterConfiguration entries built on CollectionBase. The public methods forward
 * to the inner List. CollectionBase calls the overridden hooks around each change, so every path
 * that adds, replaces or removes an item goes through CheckType first.
 */
using System;

namespace Intuit.Engine.FormRecognition.Recognition.Configuration
{
	/// <summary>
	/// Summary description for ParameterConfigurationCollection.
	/// </summary>
	public class ParameterConfigurationCollection : System.Collections.CollectionBase
	{
		#region Constants

		const string	cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Configuration.ParameterConfiguration";

		#endregion


		#region Constructors

		public ParameterConfigurationCollection()
		{
		}

		#endregion


		#region Properties

		public ParameterConfiguration this[int index]
		{
			get {return (ParameterConfiguration)List[index];}
			set {List[index] = value;}
		}

		#endregion


		#region Methods

		public int Add(ParameterConfiguration value)
		{
			return List.Add(value);
		}

		public int IndexOf(ParameterConfiguration value)
		{
			return List.IndexOf(value);
		}

		public void Insert(int index, ParameterConfiguration value)
		{
			List.Insert(index, value);
		}

		public void Remove(ParameterConfiguration value)
		{
			List.Remove(value);
		}

		public bool Contains(ParameterConfiguration value)
		{
			return List.Contains(value);
		}

		/// <summary>
		/// Requires the exact type resolved from cCollectedType, so subclasses are refused as well.
		/// A null item throws a NullReferenceException at GetType before any ArgumentException
		/// could be built.
		/// </summary>
		private void CheckType(object value)
		{
			if (value.GetType() != System.Type.GetType(cCollectedType))
			{
				throw new System.ArgumentException("Value must be of type Intuit.Engine.FormRecognition.Recognition.Configuration.ParameterConfiguration.", "value");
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

		/// <summary>
		/// Add, Insert and the indexer setter all reach OnValidate before the inner list changes,
		/// so a rejected item leaves the collection as it was.
		/// </summary>
		protected override void OnValidate(object value)
		{
			CheckType(value);
		}

		#endregion
	}

}
