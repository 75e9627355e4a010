/*
 * Extracts a full name, first name, last name or name suffix from a field's recognized text and
 * scores its confidence. DoExtractData first looks for an address with the inherited
 * DoExtractAddress and keeps only the text left of it. It then branches on the field's data type:
 * first and last names go through DoExtractNamePart, which cuts off a trailing suffix and chooses
 * words around a middle initial. Confidence is passed along each step as a ref int and adjusted
 * with ConfidenceHelper factors. When an address was found, the address confidence is averaged in
 * at the end.
 */
using System;
using System.Text.RegularExpressions;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;
using Intuit.Engine.FormRecognition.Recognition.Parse.Results;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
	public class DataNameExtractor : DataNameAddressExtractor
	{
		public DataNameExtractor(DocumentField docField, DataExtractRule dataExtractRule)
		{
      Initialize(docField, dataExtractRule);
		}


		//--

		private int GetMaxNameWords()
		{
			// Reads the MaxWords parameter configured for this field's data type. A missing, blank
			// or non-numeric setting falls back to 0, and the Math.Max clamp keeps the result at
			// least 1.
			int iMaxWords = 0;

			try
			{
				iMaxWords = Convert.ToInt32(RecognitionConfig.Instance.DataTypeParameter(this.DocField.DataType, "MaxWords").Trim());
			}
			catch
			{
				iMaxWords = 0;
			}
			return Math.Max(iMaxWords, 1);
		}


    //--

    protected string DoExtractNameSuffix(string dataText, ref int confidence)
    {
      // Returns the suffix matched by the NameSuffix patterns, or an empty string when none
      // matches. Only on a match is confidence averaged with the match's confidence and then
      // adjusted for the capture.
      string nameSuffix = string.Empty;
      MatchResult match = null;

      match = DataExtractHelper.ExtractPatterns(dataText, RuleDataType.NameSuffix);
      if (MatchSuccess(match))
      {
        nameSuffix = match.Value;
        confidence = ConfidenceHelper.AverageConfidence(confidence, match.Confidence);
        confidence = ConfidenceHelper.AdjustCaptureConfidence(confidence, match);
      }
      return nameSuffix.Trim();
    }


    /// <summary>
    /// A word counts as an initial when it is one character, or two characters ending in a period,
    /// e.g. "J" or "J."; an empty string does not count.
    /// </summary>
    private bool IsMiddleInitial(string s)
    {
      return (s.Length == 1 || ((s.Length == 2) && s.EndsWith(".")));
    }


    /// <summary>
    /// Looks only at the word ExtractWord returns for position 2 of the name text.
    /// </summary>
    private bool HasMiddleInitial(string namePart)
    {
      return IsMiddleInitial(DataExtractHelper.ExtractWord(namePart, 2, false));
    }


    /// <summary>
    /// Works on the text left of any trailing suffix and picks the first-name or last-name words
    /// from it. Confidence is adjusted by word count and finally averaged with the suffix
    /// confidence.
    /// </summary>
    private string DoExtractNamePart(string dataText, ref int confidence)
    {
      //alpha left of suffix
      string text = dataText;
      MatchResult suffixMatch = null;
      int suffixConfidence = ConfidenceHelper.MaxDataConfidence;
      int maxWords = 0;

      //if suffix exists, trim suffix from string
      string nameSuffix = DoExtractNameSuffix(dataText, ref suffixConfidence);
      // The suffix is escaped and wrapped in \b so it matches as a whole literal word; an empty
      // suffix turns into the bare pattern \b.
      nameSuffix = ExpressionHelper.Escape(nameSuffix);
      nameSuffix = ExpressionHelper.ApplyWordBoundary(nameSuffix);

      // Check for suffix pattern before first name is extracted
      suffixMatch = ExpressionHelper.RunMatch(dataText, nameSuffix, RegexOptions.RightToLeft);
      if (MatchSuccess(suffixMatch))
      {
        text = DataExtractHelper.ExtractLeftOf(dataText, suffixMatch);
      }
      // Set when an initial is found at position 2; it later decides whether a name longer than
      // MaxWords is penalized.
      bool IsFirmName = false;
      //--

      if ((this.DocField.DataType == RuleDataType.FirstName) ||
          (this.DocField.DataType == RuleDataType.LastName)  )
      {
        // Clean up the text...
        text = text.Trim();
        // Splitting an empty string still yields one field, so blank text falls to the
        // single-field branch below.
        string[] fields = text.Split(' ');
        if (fields.Length > 1)
        {
          // Check for middle initial...
          bool wasMiddle = HasMiddleInitial(text);
          if (wasMiddle)
          {
            IsFirmName = true;  
          }
          bool foundMiddle = false;
          text = string.Empty;
          // For FirstName, the loop keeps only fields[0] unless wasMiddle is set. With wasMiddle
          // it appends fields up to and including the first initial, e.g. John, A, Smith gives
          // "John A".
          for (int ii = 0; ii < fields.Length; ii++)
          {
            // Capture first name...
            if (this.DocField.DataType == RuleDataType.FirstName)
            {
              // Capture this piece...
              text += " " + fields[ii];
              // Check for a middle initial-- if there is one encountered, stop...
              if (IsMiddleInitial(fields[ii]))
              {
                break;
              }
              else
              {
                // Keep capturing if the second field is a "middle name..."
                if (wasMiddle)
                {
                  continue;
                }
                else
                {
                  break;
                }
              }
            }

            // Capture last name...
            foundMiddle = foundMiddle || (!wasMiddle && (ii > 0)) || IsMiddleInitial(fields[ii]);
            if ((! IsMiddleInitial(fields[ii])) && foundMiddle)
            {
              text += " " + fields[ii];
            }
            
          }
          
          //check embedded words, should be no more then configured embedded words
          text = text.Trim();
          maxWords = this.GetMaxNameWords();
          int wordCount = DataExtractHelper.WordCount(text);
          // Each word over the limit multiplies MultiDecreaseFactor, e.g. 4 words with MaxWords 2
          // pass twice the factor. When an initial was seen the excess is not penalized, and it
          // gets the same low increase as a name within the limit.
          if (wordCount > maxWords)
          {
            if (!IsFirmName)
            {
              confidence = ConfidenceHelper.AdjustConfidence(confidence, (wordCount - maxWords) * ConfidenceHelper.MultiDecreaseFactor);
            }
            else
            {
              confidence = ConfidenceHelper.AdjustConfidence(confidence, ConfidenceHelper.LowIncreaseFactor);
            }
          }
          else
          {
            confidence = ConfidenceHelper.AdjustConfidence(confidence, ConfidenceHelper.LowIncreaseFactor);
          }
        }
        else
        {
          // Blank text gets HighDecreaseFactor and a single word gets LowDecreaseFactor.
          if (text == string.Empty)
          {
            confidence = ConfidenceHelper.AdjustConfidence(confidence, ConfidenceHelper.HighDecreaseFactor);
          }
          else
          {
            confidence = ConfidenceHelper.AdjustConfidence(confidence, ConfidenceHelper.LowDecreaseFactor);
          }
        }
      }
      else
      {
        // DoExtractData calls this method only for FirstName and LastName, so this branch applies
        // to any other caller.
        confidence = ConfidenceHelper.AdjustConfidence(confidence, ConfidenceHelper.HighDecreaseFactor);
      }

      // When no suffix matched, suffixConfidence is still MaxDataConfidence, and that is the value
      // averaged in.
      confidence = ConfidenceHelper.AverageConfidence(confidence, suffixConfidence);
      return text.Trim();
    }
		

		//--

		protected override bool DoExtractData(ResultValue resValue, string dataText)
		{
			// Returns true when the chosen extraction yields non-empty text. Confidence starts
			// from the value already on resValue.
			bool retVal = false;
			int confidence = resValue.DataConfidence;
      int confidenceAddress = ConfidenceHelper.MaxDataConfidence;
      
			//--
    
			string text = string.Empty;
			MatchResult match = null;

      //check for address data, remove address data....
      string address = DoExtractAddress(dataText, ref confidenceAddress);
      if (address != string.Empty)
      {
        // The found address is escaped and searched for literally, and only the text left of it is
        // kept as the name. If the address cannot be found again, the whole text is used with a
        // high confidence decrease.
        address = ExpressionHelper.Escape(address);

        match = ExpressionHelper.RunMatch(dataText, address);
        if (MatchSuccess(match))
        {
          text = DataExtractHelper.ExtractLeftOf(dataText, match.Match);
        }
        else
        {
          //if specifii address was not matched, use complete text passthru
          text = dataText;
          confidence = ConfidenceHelper.AdjustConfidence(confidence, ConfidenceHelper.HighDecreaseFactor);
        }
      }
      else
      {
        text = dataText;
      }
			
			//--

			switch(DocField.DataType)
			{
				// A full name is taken as is, with no suffix handling or confidence change.
				case RuleDataType.Name:
          resValue.OriginalValue = text;
					break;

				case RuleDataType.FirstName:
				case RuleDataType.LastName:
          resValue.OriginalValue = DoExtractNamePart(text, ref confidence);
					break;

				case RuleDataType.NameSuffix:
          resValue.OriginalValue = DoExtractNameSuffix(text, ref confidence);
					break;

				default:
					// Any other data type is not handled by this extractor and throws.
					throw new ArgumentException(
						String.Format("The name extractor recieved an unhandled data type for field {0}.", DocField.ID),
						DocField.DataType.ToString()
						);
					
			}

			retVal = resValue.OriginalValue != string.Empty;
			// OriginalValue keeps the raw extracted text and Value holds its pattern-transformed
			// form.
			resValue.Value = DataExtractHelper.TransformPatterns(resValue.OriginalValue, DocField.DataType, ExtractRule);
			resValue.DataConfidence = confidence;

      // Without an address, confidenceAddress stays at MaxDataConfidence and is not used.
      if (address != string.Empty)
      {
        resValue.DataConfidence = ConfidenceHelper.AverageConfidence(confidenceAddress, resValue.DataConfidence);
      }
			return retVal;
		}
	}
}
