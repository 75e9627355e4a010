/*
 * Pairs a regex Match with an integer confidence score. Success, Index, Length and Value read
 * straight from that Match, so they need a non-null one, while Confidence can still be changed
 * after construction.
 */
using System;
using System.Text.RegularExpressions;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
	public class MatchResult
	{
		#region Private Member Variables

		private Match		mMatch		= null;
		private int			mConfidence	= 0;

		#endregion

		#region Class Constructors

		public MatchResult(Match match, int confidence)
		{
			mMatch		= match;
			mConfidence = confidence;
		}

		#endregion

		#region Public Member Methods

		public Match Match
		{
			get { return mMatch; }
		}

		/// <summary>
		/// Reports only the regex outcome, so a successful match with zero confidence still counts
		/// as a success.
		/// </summary>
		public bool Success
		{
			get { return mMatch.Success; }
		}

		public int Index
		{
			get	{ return mMatch.Index; }
		}
		public int Length
		{
			get	{ return mMatch.Length; }
		}
		public string Value
		{
			get	{ return mMatch.Value; }
		}

		public int Confidence
		{
			get { return this.mConfidence;  }
			set { this.mConfidence = value; }
		}

		#endregion
	}
}
