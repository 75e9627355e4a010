using System;
using System.Collections;


namespace Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo
{
	/// <summary>
	/// Collection of RecZone objects.
	/// </summary>
	[Serializable]
	public class RecZoneCollection : CollectionBase
	{
		/// <summary>
		/// Compared with the exact runtime type, so subclasses of RecZone are rejected by every
		/// handler below.
		/// </summary>
		const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo.RecZone";

		/// <summary>
		/// Constructor
		/// </summary>
		public RecZoneCollection()
		{
		}
 
		/// <summary>
		/// Get RecZone at passed in index
		/// </summary>
		public RecZone this[int index]
		{
			get
			{
				return (RecZone)List[index];
			}
			set 
			{
				List[index] = value;
			}
		}
  
		/// <summary>
		/// Add a RecZone
		/// </summary>
		public int Add(RecZone value)
		{
			return(List.Add( value ));
		}
  
		/// <summary>
		/// Get index of the passed in RecZone
		/// </summary>
		public int IndexOf(RecZone value)
		{
			return(List.IndexOf(value));
		}
  
		/// <summary>
		/// Insert a RecZone at the passed in index
		/// </summary>
		public void Insert(int index, RecZone value)
		{
			List.Insert(index, value);
		}
  
		/// <summary>
		/// Remove a RecZone
		/// </summary>
		public void Remove(RecZone value)
		{
			List.Remove(value);
		}
  
		/// <summary>
		/// Is this collection contains passed in RecZone
		/// </summary>
		public bool Contains(RecZone value)
		{
			return( List.Contains(value) );
		}
  
		/// <summary>
		/// On Insert handler.
		/// </summary>
		protected override void OnInsert(int index, Object value)
		{
			// Type.GetType resolves this name only if the type is reachable from the calling
			// assembly; a null result makes every insert fail.
			if (value.GetType() != Type.GetType(cCollectedType))
			{
				throw new ArgumentException("value must be of type RecZone.", "value");
			}
		}
  
		/// <summary>
		/// On Remove handler.
		/// </summary>
		protected override void OnRemove(int index, Object value)
		{
			if (value.GetType() != Type.GetType(cCollectedType))
			{
				throw new ArgumentException("value must be of type RecZone.", "value");
			}
		}
  
		/// <summary>
		/// On Set handler.
		/// </summary>
		protected override void OnSet(int index, Object oldValue, Object newValue)
		{
			if (newValue.GetType() != Type.GetType(cCollectedType))
			{
				throw new ArgumentException("newValue must be of type RecZone.", "newValue");
			}
		}
  
		/// <summary>
		/// On Validate handler.
		/// </summary>
		protected override void OnValidate(Object value)
		{
			// OnValidate runs for adds, inserts, sets and removes, so a null value throws
			// NullReferenceException here before any ArgumentException.
			if (value.GetType() != Type.GetType(cCollectedType))
			{
				throw new ArgumentException("value must be of type RecZone.");
			}
		}
	}
}
