/*
 * Typed, binary-serializable list of RecPage items built on CollectionBase. The public methods
 * forward to the inner List. Each overridden hook requires the exact RecPage type, so an insert,
 * replacement or removal with any other type throws an ArgumentException before the list changes.
 * RecInfo keeps one of these per image file.
 */
using System;

namespace Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo
{
	/// <summary>
	/// Summary description for RecPageCollection.
	/// </summary>
	[Serializable]
	public class RecPageCollection : System.Collections.CollectionBase
	{
		#region Constants

		const string	cCollectedType = "Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo.RecPage";

		#endregion


		#region Constructors

		public RecPageCollection()
		{
		}

		#endregion


		#region Properties

		public RecPage this[int index]
		{
			get {return (RecPage)List[index];}
			set {List[index] = value;}
		}

		#endregion


		#region Methods

		public int Add(RecPage value)
		{
			return List.Add(value);
		}

		public int IndexOf(RecPage value)
		{
			return List.IndexOf(value);
		}

		public void Insert(int index, RecPage value)
		{
			List.Insert(index, value);
		}

		public void Remove(RecPage value)
		{
			List.Remove(value);
		}

		public bool Contains(RecPage value)
		{
			return List.Contains(value);
		}

		/// <summary>
		/// Compares the exact runtime type, so a subclass of RecPage is refused as well.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			if (value.GetType() != System.Type.GetType(cCollectedType))
			{
				throw new System.ArgumentException("value must be of type RecPage.", "value");
			}
		}

		protected override void OnRemove(int index, object value)
		{
			if (value.GetType() != System.Type.GetType(cCollectedType))
			{
				throw new System.ArgumentException("value must be of type RecPage.", "value");
			}
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			if (newValue.GetType() != System.Type.GetType(cCollectedType))
			{
				throw new System.ArgumentException("newValue must be of type RecPage.", "newValue");
			}
		}

		/// <summary>
		/// Runs before the other hooks for changes made through List, so a wrong type fails here
		/// first. A null page throws at GetType instead of raising the ArgumentException.
		/// </summary>
		protected override void OnValidate(object value)
		{
			if (value.GetType() != System.Type.GetType(cCollectedType))
			{
				throw new System.ArgumentException("value must be of type RecPage.");
			}
		}
		#endregion

	}

}
