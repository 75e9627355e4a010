/*
 * Read-only result for one checkbox: its text, its boolean value and the ZoneSearchDirection in
 * which it was found. All three are fixed at construction, and nothing checks the text for null.
 */
using System;

namespace Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo
{
	/// <summary>
	/// Summary description for RecCheckBoxResult.
	/// </summary>
	[Serializable]
	public class RecCheckBoxResult
	{
		#region Constructors
		
		public RecCheckBoxResult(string text, bool val, ZoneSearchDirection foundDir)
		{
			m_Text = text;
			m_Value = val;
			m_FoundDirection = foundDir;
		}

		#endregion


		#region Properties
		
		public string Text
		{
			get { return m_Text; }
		}

		public bool Value
		{
			get { return m_Value; }
		}

		public ZoneSearchDirection FoundDirection
		{
			get { return m_FoundDirection; }
		}

		#endregion

		#region Member Variables

		string m_Text;
		bool m_Value;
		ZoneSearchDirection m_FoundDirection;

		#endregion  
	}

}
