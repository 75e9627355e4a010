/*
 * Extracts a number from a field's text and records its confidence and an optional descriptor.
 * DoExtractData runs the Numeric patterns and builds the value through GetMultiMatchValue, which
 * joins digit groups that matched separately. It then transforms the value and averages confidence
 * with the match. SupportsMultiLine and SupportsDescriptor report to the base extractor that
 * multi-line text and descriptors are supported.
 */
using System;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;
using Intuit.Engine.FormRecognition.Recognition.Parse.Results;
using System.Text.RegularExpressions;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
	public class DataNumericExtractor : DataBaseExtractor
	{
		public DataNumericExtractor(DocumentField docField, DataExtractRule dataExtractRule)
		{
			Initialize(docField, dataExtractRule);
		}


    protected override bool SupportsMultiLine()
    {
      return true;
    }


    protected override bool SupportsDescriptor()
    {
      return true;
    }


		//--

		protected override bool DoExtractData(ResultValue resValue, string dataText)
		{
			bool retVal = false;

			MatchResult match = DataExtractHelper.ExtractPatterns(dataText, RuleDataType.Numeric, ExtractRule);
			if (MatchSuccess(match))
			{
        retVal = true;

				resValue.OriginalValue = GetMultiMatchValue(dataText, match);
				resValue.Value = DataExtractHelper.TransformPatterns(resValue.OriginalValue, DocField.DataType, ExtractRule);
				resValue.DataConfidence = ConfidenceHelper.AverageConfidence(resValue.DataConfidence, match.Confidence);

        // Short circuit data confidence based on location..
        ConfidenceHelper.AdjustCaptureConfidence(resValue, match);

        // Add multicapture descriptor
        int confidence = resValue.DescriptorConfidence;
        
        // The descriptor confidence passes through a local because a property cannot be passed by
        // ref; it is written back afterwards.
        resValue.Descriptor = ExtractDescriptor(this.DocField.Descriptor, dataText, match.Match, ref confidence);
        resValue.DescriptorConfidence = confidence;
			}

			return retVal;
		}


    private bool HasDecimal(string text)
		{
      return text.IndexOf(".") > -1;
		}
    

    /// <summary>
    /// Joins successive matches into one number until a decimal point is seen, keeping the gap
    /// between matches only when it is exactly "," or ".". For example, "1", then "," then "234.56"
    /// gives "1,234.56". A match containing "." is still appended but ends the joining, so later
    /// matches are ignored.
    /// </summary>
    private string GetMultiMatchValue(string dataText, MatchResult match)
    {
      string match1 = match.Value;
      string match2 = string.Empty;

      bool decimalAtLeft = this.HasDecimal(match1);

      Match m1 = match.Match;
      Match m2 = match.Match.NextMatch();

      //JIRA 229-005, support for multiple captures...
      while ((m2 != null) && m2.Success && (!decimalAtLeft))
      {
        decimalAtLeft = this.HasDecimal(m2.Value);

        //use the expression that resolves right or left
        if (this.ExtractRule.MatchResolve == RuleMatchResolve.RightToLeft)
        {
          // With RightToLeft resolution the gap is read from m2 to m1, and each new match is
          // placed to the left of what has been built.
          match2 = DataExtractHelper.ExtractBetween(dataText, m2, m1);
        }
        else
        {
          match2 = DataExtractHelper.ExtractBetween(dataText, m1, m2);
        }

        // keep only the separators...
        if ((match2 != ",") && (match2 != "."))
        {
          match2 = string.Empty;
        }

        //combine the matches, in the proper order...
        if (this.ExtractRule.MatchResolve == RuleMatchResolve.RightToLeft)
        {
          match1 = m2.Value + match2 + match1;
        }
        else
        {
          match1 = match1 + match2 + m2.Value;
        }
        
        // m1 tracks the match joined last, so the next gap is measured from it.
        m1 = m2;

        //get next match...
        m2 = m2.NextMatch();
      }
      
      return match1;
    }
	}
}
