/*
 * Presents one recognized letter record as an IOCRCharacter, exposing its code, confidence and
 * bounding box, plus the guess array handed in by its owner.
 */
using System;
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using ScanSoft.OmniPage.CSDK;

namespace Intuit.Engine.FormRecognition.OCRRecAPISDK
{
	public class RecCharacter : IOCRCharacter
	{
		#region private members
		LETTER m_Letter;
		char[]	m_Guesses;
		#endregion

		#region constructor
		public RecCharacter(LETTER letter, char[] guesses)
		{
			m_Letter = letter;
			m_Guesses = guesses;
		}
		#endregion

		#region properties
		public char CharValue
		{
			// Convert.ToChar throws OverflowException if the code is outside 0 to 65535.
			get { return Convert.ToChar(m_Letter.code); }
		}

		public int ASCIIValue 
		{
			get { return m_Letter.code; }
		}

		public char[]  Guesses 
		{
			get { return m_Guesses; }
		}

		public int Confidence
		{
			// Only the low seven bits of err are kept, giving 0 to 127; for example err 0x85
			// yields 5.
			get { return m_Letter.err & 0x7F; }
		}

		public double PointSize
		{
			get { return m_Letter.pointSize; }
		}

		public int Top
		{
			get { return m_Letter.top; }
		}

		public int Bottom
		{
			// Bottom is inclusive: top 10 and height 5 give 14.
			get { return m_Letter.top + m_Letter.height - 1; }
		}

		public int Width
		{
			get { return m_Letter.width; }
		}

		public int Right
		{
			// Right is inclusive: left 10 and width 5 give 14.
			get { return m_Letter.left + m_Letter.width - 1; }
		}

		public int Height
		{
			get { return m_Letter.height; }
		}

		public int Left
		{
			get { return m_Letter.left; }
		}
		#endregion
	}  // RecCharacter
} // Intuit.Engine.FormRecognition.OCRRecAPISDK
