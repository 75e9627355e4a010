/*
 * Read-only column and row span of a table cell, each given as a from and a to index. The
 * constructor stores the four values as passed, with no ordering or range check.
 */
using System;

namespace Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo
{
	/// <summary>
	/// Summary description for RecCellInfo.
	/// </summary>
	[Serializable]
	public class RecCellInfo
	{
		public RecCellInfo(int colFrom, int colTo, int rowFrom, int rowTo)
		{
			mColFrom = colFrom;
			mColTo = colTo;
			mRowFrom = rowFrom;
			mRowTo = rowTo;
		}

		public int ColFrom
		{
			get { return mColFrom; }
		}

		public int ColTo
		{
			get { return mColTo; }
		}

		public int RowFrom
		{
			get { return mRowFrom; }
		}

		public int RowTo
		{
			get { return mRowTo; }
		}

		#region Member Variables

		int mColFrom;

		int mColTo;

		int mRowFrom;

		int mRowTo;

		#endregion
	}
}
