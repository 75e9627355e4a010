/*
 * Typed, binary-serializable list of RecCheckBoxResult items built on CollectionBase. The public
 * methods forward to the inner List. Each overridden hook requires the exact RecCheckBoxResult
 * type, so any insert, replacement or removal with another type throws an ArgumentException before
 * the list changes.
 */
using System;

namespace Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo
{
	/// <summary>
	/// Summary description for RecCheckBoxResultCollection.
	/// </summary>
	[Serializable]
	public class RecCheckBoxResultCollection : System.Collections.CollectionBase
	{
		#region Constants

		const string	cCollectedType = "Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo.RecCheckBoxResult";

		#endregion


		#region Constructors

		public RecCheckBoxResultCollection()
		{
		}

		#endregion


		#region Methods

		public RecCheckBoxResult this[int index]
		{
			get {return (RecCheckBoxResult)List[index];}
			set {List[index] = value;}
		}

		public int Add(RecCheckBoxResult value)
		{
			return List.Add(value);
		}

		public int IndexOf(RecCheckBoxResult value)
		{
			return List.IndexOf(value);
		}

		public void Insert(int index, RecCheckBoxResult value)
		{
			List.Insert(index, value);
		}

		public void Remove(RecCheckBoxResult value)
		{
			List.Remove(value);
		}

		public bool Contains(RecCheckBoxResult value)
		{
			return List.Contains(value);
		}

		/// <summary>
		/// Uses an exact type comparison, so a subclass of RecCheckBoxResult is rejected as well.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			if (value.GetType() != System.Type.GetType(cCollectedType))
			{
				throw new System.ArgumentException("value must be of type RecCheckBoxResult.", "value");
			}
		}

		protected override void OnRemove(int index, object value)
		{
			if (value.GetType() != System.Type.GetType(cCollectedType))
			{
				throw new System.ArgumentException("value must be of type RecCheckBoxResult.", "value");
			}
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			if (newValue.GetType() != System.Type.GetType(cCollectedType))
			{
				throw new System.ArgumentException("newValue must be of type RecCheckBoxResult.", "newValue");
			}
		}

		/// <summary>
		/// Runs before OnInsert, OnSet and OnRemove for changes made through List, so this is where
		/// a wrong type first fails. A null item throws at GetType rather than here with the
		/// ArgumentException.
		/// </summary>
		protected override void OnValidate(object value)
		{
			if (value.GetType() != System.Type.GetType(cCollectedType))
			{
				throw new System.ArgumentException("value must be of type RecCheckBoxResult.");
			}
		}

		#endregion

	}

}
