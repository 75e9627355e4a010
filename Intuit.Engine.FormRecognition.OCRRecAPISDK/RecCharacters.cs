/*
 * Wraps an array of letter records as an indexable, enumerable collection of RecCharacter objects
 * and builds their concatenated text on first request.
 */
using System.Collections;
using System.Text;
using ScanSoft.OmniPage.CSDK;
using Intuit.Engine.FormRecognition.OCRSDKAccess;

namespace Intuit.Engine.FormRecognition.OCRRecAPISDK
{
	public class RecCharacters : IOCRCharacters
	{
		#region private members
		ArrayList m_Characters;
		string mText = string.Empty;
		#endregion

		#region constructor
		public RecCharacters(LETTER[] letters, char[] guesses)
		{
			m_Characters = new ArrayList();
			// Every character receives a reference to the same guesses array.
			foreach (LETTER letter in letters)
				m_Characters.Add(new RecCharacter(letter, guesses));
		}
		#endregion

		#region IOCRCharacters Members

		public string Text
		{
			get 
			{
				// The text is cached after the first build; with no letters it stays empty and is
				// rebuilt on each read.
				if (mText == string.Empty)
				{
					StringBuilder sb = new StringBuilder();
					foreach (IOCRCharacter c in m_Characters)
						sb.Append(c.CharValue);
					mText = sb.ToString();
				}
				return mText;
			}
		}

		public IOCRCharacter this[int indx]
		{
			// An index out of range throws from ArrayList.
			get { return m_Characters[indx] as IOCRCharacter; }
		}

		public int Count
		{
			get { return m_Characters.Count; }
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return m_Characters.GetEnumerator();
		}
		#endregion
	}
}
