/*
 * Static helpers that rescale recognition confidence on a 0 to 100 scale. The int AdjustConfidence
 * overload applies a signed percentage change, clamps the result and rounds it. The ResultValue
 * and ResultValues overloads write that result back into DataConfidence, and
 * AdjustCaptureConfidence turns extra regex matches into a penalty through the same overload.
 */
using System;
using System.Text.RegularExpressions;
using Intuit.Engine.FormRecognition.Recognition.Parse.Results;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
	public sealed class ConfidenceHelper
	{
		// Max and min confidence
		public const int MinDataConfidence		= 0;
		/// <summary>
		/// These are the bounds that AdjustConfidence clamps every result to.
		/// </summary>
		public const int MaxDataConfidence		= 100;
		
		// Confidence adjustment factors
		public const int LowIncreaseFactor		= 20;
		public const int MediumIncreaseFactor	= 30;
		public const int HighIncreaseFactor		= 40;
		
		public const int LowDecreaseFactor		= -20;
		public const int MediumDecreaseFactor	= -30;
		public const int HighDecreaseFactor		= -40;

		public const int MultiDecreaseFactor	= -10;
		public const int ValidationFactor		= -25;
		public const int MultiZoneFactor		= -50;

		// OCR confidence adjustment factor
		public const int DropCharFactor			= -10;
		
		/// <summary>
		/// The private constructor stops the class from being instantiated, since every member is
		/// static or const.
		/// </summary>
		private ConfidenceHelper()
		{
		}

		#region "Public Methods"
		public static int AverageConfidence(int confidence1, int confidence2)
		{
			// The int sum is halved as a double, and Math.Round sends midpoints to the even
			// number: 85 and 90 give 87.5 and then 88, and 86 and 91 give 88.5 and then 88. This
			// method applies no clamping.
			double conf;
	
			conf = confidence1+confidence2;
			conf = conf/2.0;
			return Convert.ToInt32(Math.Round(conf, 0));
		}

		public static int AdjustConfidence(int confidence, double percentOf)
		{
			double conf = confidence;
			
			// percentOf is a signed percentage of the current value, not of the scale. For
			// example, 80 with -25 becomes 60, and 90 with +20 becomes 108, which the next line
			// clamps to 100.
			conf = (conf * percentOf/100.0) + conf;
			conf = Math.Min(Math.Max(conf, MinDataConfidence), MaxDataConfidence);
			return Convert.ToInt32(Math.Round(conf, 0));
		}
		
		public static void AdjustConfidence(ResultValue resValue, double percentOf)
		{
			resValue.DataConfidence = AdjustConfidence(resValue.DataConfidence, percentOf);  
		}

		public static void AdjustConfidence(ResultValues resValues, double percentOf)
		{
			foreach(ResultValue resValue in resValues)
				AdjustConfidence(resValue, percentOf);  
		}
		
		public static int AdjustCaptureConfidence(int confidence, MatchResult match)
		{
			if(object.ReferenceEquals(match, null) == false)
			{
				int ListCount = 0;
				// Counting starts after the first match, so only the further matches are counted.
				// Each one lowers confidence by 10 percent of its value: three extra matches turn
				// 80 into 56, and ten or more clamp it to 0. A null match leaves the confidence
				// unchanged.
				for(Match m = match.Match.NextMatch(); m != null && m.Success; m = m.NextMatch())
				{
					ListCount++;
				}
				if(ListCount > 0)
					confidence = ConfidenceHelper.AdjustConfidence(confidence, (ConfidenceHelper.DropCharFactor * ListCount));
			}
			return confidence;
		}
		
		public static void AdjustCaptureConfidence(ResultValue resValue, MatchResult match)
		{
			resValue.DataConfidence = AdjustCaptureConfidence(resValue.DataConfidence, match);
		}
		#endregion
	}
}
