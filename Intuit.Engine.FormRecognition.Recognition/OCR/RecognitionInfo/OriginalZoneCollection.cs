/*
 * Typed, binary-serializable list of OriginalZone items built on CollectionBase. The public
 * methods forward to the inner List. CollectionBase calls the overridden hooks around every
 * change, and each hook demands the exact OriginalZone type before the inner list is modified.
 */
using System;

namespace Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo
{
	/// <summary>
	/// Summary description for OriginalZoneCollection.
	/// </summary>
	[Serializable]
	public class OriginalZoneCollection : System.Collections.CollectionBase
	{
		#region Constants

		const string	cCollectedType = "Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo.OriginalZone";

		#endregion


		#region Constructors

		public OriginalZoneCollection()
		{
		}

		#endregion


		#region Properties

		public OriginalZone this[int index]
		{
			get {return (OriginalZone)List[index];}
			set {List[index] = value;}
		}

		#endregion


		#region Methods

		public int Add(OriginalZone value)
		{
			return List.Add(value);
		}

		public int IndexOf(OriginalZone value)
		{
			return List.IndexOf(value);
		}

		public void Insert(int index, OriginalZone value)
		{
			List.Insert(index, value);
		}

		public void Remove(OriginalZone value)
		{
			List.Remove(value);
		}

		public bool Contains(OriginalZone value)
		{
			return List.Contains(value);
		}

		/// <summary>
		/// Compares the exact runtime type, so subclasses of OriginalZone are refused too.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			if (value.GetType() != System.Type.GetType(cCollectedType))
			{
				throw new System.ArgumentException("value must be of type OriginalZone.", "value");
			}
		}

		protected override void OnRemove(int index, object value)
		{
			if (value.GetType() != System.Type.GetType(cCollectedType))
			{
				throw new System.ArgumentException("value must be of type OriginalZone.", "value");
			}
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			if (newValue.GetType() != System.Type.GetType(cCollectedType))
			{
				throw new System.ArgumentException("newValue must be of type OriginalZone.", "newValue");
			}
		}

		/// <summary>
		/// OnValidate runs before the other hooks for changes made through List, so it is the first
		/// check to fail. Null items throw at GetType instead of reaching the ArgumentException.
		/// </summary>
		protected override void OnValidate(object value)
		{
			if (value.GetType() != System.Type.GetType(cCollectedType))
			{
				throw new System.ArgumentException("value must be of type OriginalZone.");
			}
		}

		#endregion

	}

}
