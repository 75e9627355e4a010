/*
 * Wraps an IProPlus Characters collection as an IOCRCharacters list. The constructor copies each
 * engine character into a ProCharacter, and Text builds a string from the engine's character codes
 * on first read, then caches it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using IProPlus;
using Intuit.Engine.FormRecognition.OCRSDKAccess;

namespace Intuit.Engine.FormRecognition.OCRIProSDK
{
	public class ProCharacters : System.Collections.CollectionBase, Intuit.Engine.FormRecognition.OCRSDKAccess.IOCRCharacters
	{
		private IProPlus.Characters mChars;
		/// <summary>
		/// An empty value means the text has not been built yet, so an empty character set is
		/// rebuilt on every read.
		/// </summary>
		private string mText = string.Empty;

		/// <summary>
		/// Constructor which passes an IProPlus Characters object.
		/// </summary>
		public ProCharacters(IProPlus.Characters chars)
		{
			mChars = chars;
			foreach(IProPlus.Character c in mChars)
				this.Add(new ProCharacter(c));

		}

		/// <summary>
		/// Returns the OCR'ed text of the Zone which represents the Characters.
		/// </summary>
		public string Text
		{
			get
			{
				if(mText == string.Empty)
				{
					StringBuilder sb = new StringBuilder();

					// This reads the engine collection rather than the list, so Add, Insert or
					// Remove never change Text.
					foreach(IProPlus.Character c in mChars)
					{
						char ch = System.Convert.ToChar(c.Code);
						sb.Append(ch);
					}

					mText = sb.ToString();
				}
				return mText;
			}
		}

		#region CollectionBase Impl
		public int Add(IOCRCharacter value)
		{
			return List.Add(value);
		}

		public int IndexOf(IOCRCharacter value)
		{
			return List.IndexOf(value);
		}

		public void Insert(int index, IOCRCharacter value)
		{
			List.Insert(index, value);
		}

		public void Remove(IOCRCharacter value)
		{
			List.Remove(value);
		}

		public bool Contains(IOCRCharacter value)
		{
			return List.Contains(value);
		}

		protected override void OnInsert(int index, Object value)
		{
		}
		protected override void OnRemove(int index, Object value)
		{
		}
		protected override void OnSet(int index, Object oldValue, Object newValue)
		{
		}
		/// <summary>
		/// Left empty, so the base null check no longer runs and null entries are accepted.
		/// </summary>
		protected override void OnValidate(Object value)
		{
		}

		public IOCRCharacter this[int indx]
		{
			get { return (IOCRCharacter)List[indx]; }
			set { List[indx] = value; }
		}
		#endregion CollectionBase Impl

	}
}
