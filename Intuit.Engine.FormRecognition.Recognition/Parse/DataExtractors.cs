/*
 * Extracts field values from recognized text: address parts (street, city, state, zip, country),
 * booleans, dates and rule-driven expressions. Each concrete extractor calls Initialize in its
 * constructor to set DocField and ExtractRule, then overrides DoExtractData to fill a
 * ResultValue's OriginalValue, Value and confidences and to report success. The address helpers
 * build on each other: DoExtractAddress calls DoExtractCity, which strips a state found by
 * DoExtractState; DoExtractCountry calls DoExtractZip, which also uses DoExtractState. Every
 * helper takes confidence by ref and folds pattern-match confidences into it through
 * ConfidenceHelper averaging and adjustment factors.
 */
namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
    using System;
    using Intuit.Engine.FormRecognition.Recognition.Parse.Results;
    using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;
    /// <summary>
    /// Shared address parsing for extractors whose fields are parts of a postal address.
    /// </summary>
    public abstract class DataNameAddressExtractor : DataBaseExtractor
    {
        /// <summary>
        /// Keeps the text to the right of an Address pattern match, then cuts it off at the city
        /// found by DoExtractCity, so the result is the street portion. The returned confidence is
        /// the running confidence averaged with the city confidence, so a missing city feeds 0 into
        /// that final average.
        /// </summary>
        protected string DoExtractAddress(string dataText, ref int confidence)
        {
            string result = string.Empty;
            // Starts at the maximum so DoExtractCity's penalties and averages apply to a full
            // score.
            int cityConfidence = ConfidenceHelper.MaxDataConfidence;
            string city = DoExtractCity(dataText, ref cityConfidence);

            // An empty city means the city step found nothing, so it must not lend any confidence
            // to the address.
            if (city == string.Empty)
                cityConfidence = 0;

            MatchResult matchResult = DataExtractHelper.ExtractPatterns(dataText, RuleDataType.Address);
            if (MatchSuccess(matchResult))
            {
                result = DataExtractHelper.ExtractRightOf(dataText, matchResult, true);
                confidence = ConfidenceHelper.AverageConfidence(confidence, matchResult.Confidence);

                if (city != string.Empty)
                {
                    // The city is escaped so characters such as periods match literally, and
                    // word-bounded so a city that is part of a longer word does not cut the street
                    // text.
                    city = ExpressionHelper.Escape(city);
                    city = ExpressionHelper.ApplyWordBoundary(city);
                    matchResult = ExpressionHelper.RunMatch(result, city);
                    if (MatchSuccess(matchResult))
                    {
                        // Everything before the city is taken as the street address.
                        result = DataExtractHelper.ExtractLeftOf(result, matchResult.Match);
                    }
                    else
                    {
                        // A city was extracted but does not appear after the address anchor, so
                        // the cut could not be made and the full right-hand text is kept.
                        confidence = ConfidenceHelper.AdjustConfidence(confidence, ConfidenceHelper.MediumDecreaseFactor);
                    }
                }
                else
                {
                    // If we don't get the city name then it may be combined with street address.
                    // we should not worry much if this field is in conjunction with others
                    if (DocField.DataType == RuleDataType.Address)
                    {
                        // The status is raised only when this field itself is an address; when
                        // DoExtractAddress is only a helper, no diagnostic is added.
                        AddStatus(DataExtractStatusType.AddressCityCombined, -1,
                                DiagnosticApplicableTo.Field);
                    }
                    confidence = ConfidenceHelper.AdjustConfidence(confidence, ConfidenceHelper.HighDecreaseFactor);
                }
            }
            // Runs even when no Address pattern matched; in that case the result stays empty while
            // the confidence is still blended with the city score.
            confidence = ConfidenceHelper.AverageConfidence(cityConfidence, confidence);

            return result.Trim();
        }

        /// <summary>
        /// Finds the state with DoExtractState and returns only the text to the left of its last
        /// occurrence, so "Springfield, IL" yields "Springfield,". The text is returned unchanged
        /// when no state is found or the state cannot be located again.
        /// </summary>
        private string DoCitySubExtractState(string dataText, ref int confidence)
        {
            string state = this.DoExtractState(dataText, ref confidence);
            if (state != string.Empty)
            {
                state = ExpressionHelper.ApplyWordBoundary(state);
                // RightToLeft takes the last occurrence, so a state abbreviation that also appears
                // earlier in a street or name is not used as the cut point.
                MatchResult matchState = ExpressionHelper.RunMatch(dataText, state,
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
                if (MatchSuccess(matchState))
                {
                    dataText = DataExtractHelper.ExtractLeftOf(dataText, matchState);
                }
                else
                {
                    // The state pattern matched, but the word-bounded state text was not found
                    // again, so the text is left uncut with a small penalty.
                    confidence = ConfidenceHelper.AdjustConfidence(confidence, ConfidenceHelper.LowDecreaseFactor);
                }//else
            }//if
            else
            {
                // No state at all gives a larger penalty than a state that cannot be relocated.
                confidence = ConfidenceHelper.AdjustConfidence(confidence, ConfidenceHelper.HighDecreaseFactor);
                //If we don't get the state then it _might_ be combined with city.
                if (DocField.DataType == RuleDataType.City)
                {
                    AddStatus(DataExtractStatusType.CityStateCombined, -1,
                            DiagnosticApplicableTo.Field);
                }
            }

            return dataText;
        }

        /// <summary>
        /// Removes a leading street address by keeping the text after the rightmost Address pattern
        /// match, then scores how well the remainder fits the city word limit. For example, with
        /// maxWords 2 and 4 remaining words, confidence is reduced by 2 times MultiDecreaseFactor;
        /// at or under the limit it gets a small increase.
        /// </summary>
        private string DoCitySubExtractAddress(string dataText, int maxWords, ref int confidence)
        {
            MatchResult matchResult = DataExtractHelper.ExtractPatterns(dataText, RuleDataType.Address,
                                                                RuleMatchResolve.RightToLeft);
            if (MatchSuccess(matchResult))
            {
                dataText = DataExtractHelper.ExtractRightOf(dataText, matchResult.Match, false);

                // Capture adjustment comes before averaging, so the match's own confidence is
                // blended into an already capture-adjusted value.
                confidence = ConfidenceHelper.AdjustCaptureConfidence(confidence, matchResult);
                confidence = ConfidenceHelper.AverageConfidence(confidence, matchResult.Confidence);
            }//if

            int wordCount = DataExtractHelper.WordCount(dataText);
            if (wordCount > maxWords)
                confidence = ConfidenceHelper.AdjustConfidence
                    (confidence, (wordCount - maxWords) * ConfidenceHelper.MultiDecreaseFactor);
            else
                confidence = ConfidenceHelper.AdjustConfidence(confidence, ConfidenceHelper.LowIncreaseFactor);

            return dataText;
        }

        /// <summary>
        /// Narrows the text to a city in stages: it drops the state and what follows it, keeps only
        /// the last line, drops any street address, falls back to a City pattern if too many words
        /// remain, and finally caps the result at the configured word count.
        /// </summary>
        protected string DoExtractCity(string dataText, ref int confidence)
        {
            int maxWordCount = 0;
            try
            {
                // MaxWords comes from configuration; a missing or unparseable value ends up as 0
                // here and is then raised to 1 below, so the limit is always at least one word.
                maxWordCount = Convert.ToInt32 
                    (RecognitionConfig.Instance.DataTypeParameter(RuleDataType.City, "MaxWords").Trim());
            }
            catch
            {
                maxWordCount = 0;
            }
            maxWordCount = Math.Max(maxWordCount, 1);

            int stateConfidence = ConfidenceHelper.MaxDataConfidence; //high by default in case there is no state prefixed
            dataText = DoCitySubExtractState(dataText, ref stateConfidence);
            // The state score is folded in first, so a missing state lowers the city confidence
            // before any city-specific matching.
            confidence = ConfidenceHelper.AverageConfidence(stateConfidence, confidence);

            MatchResult matchResult = null;

            // RightToLeft finds the last newline, so only the final line is considered for the
            // city.
            matchResult = ExpressionHelper.RunMatch(dataText, "\\n", System.Text.RegularExpressions.RegexOptions.RightToLeft);
            if (MatchSuccess(matchResult))
            {
                //If there is a newline, common pattern is desciptor, name, address and city, state, zip are on the same line
                //For now, we need to be simple and work best for both scenarios when desriptor is prefixed or not
                dataText = DataExtractHelper.ExtractRightOf(dataText, matchResult.Match, false);
            }//if

            // maxWordCount also drives the word penalties inside the address step.
            dataText = DoCitySubExtractAddress(dataText, maxWordCount, ref confidence);

            int wordCount = DataExtractHelper.WordCount(dataText);
            // A second narrowing step runs only when the text still exceeds the word limit after
            // the address was removed.
            if (wordCount > maxWordCount)
            {
                //If there still is a need to strip off
                matchResult = DataExtractHelper.ExtractPatterns(dataText, RuleDataType.City,
                                                RuleMatchResolve.Default);
                if (MatchSuccess(matchResult))
                {
                    dataText = DataExtractHelper.ExtractRightOf(dataText, matchResult.Match, false);
                    confidence = ConfidenceHelper.AverageConfidence(confidence, matchResult.Confidence);
                }
                else
                {
                    // No City pattern matched while the text is still too long, so the oversized
                    // text is kept with a high penalty.
                    confidence = ConfidenceHelper.AdjustConfidence(confidence, ConfidenceHelper.HighDecreaseFactor);
                }
            }//if

            string result = dataText.Trim();
            wordCount = DataExtractHelper.WordCount(result);

            // Uses >= so that a result exactly at the limit still raises the CityThreshold status;
            // the penalty factor is then (wordCount - maxWordCount) times MultiDecreaseFactor,
            // which is 0 in that case.
            if (wordCount >= maxWordCount)
            {
                confidence = ConfidenceHelper.AdjustConfidence
                        (confidence, (wordCount - maxWordCount) * ConfidenceHelper.MultiDecreaseFactor);

                if (wordCount > maxWordCount)
                {
                    //And now we need to work backwards...
                    result = DataExtractHelper.ExtractWords(result, maxWordCount, true);
                }//if

                if (DocField.DataType == RuleDataType.City)
                {//if
                    AddStatus(DataExtractStatusType.CityThreshold, -1,
                        DiagnosticApplicableTo.Field);
                }//if
            }//if

            // An empty city is still returned, but with a high penalty.
            if (result == string.Empty)
            {
                confidence = ConfidenceHelper.AdjustConfidence(confidence, ConfidenceHelper.HighDecreaseFactor);
            }

            // Cutting at the state usually leaves the comma from a "City, ST" layout, so one
            // trailing comma is dropped.
            if (result.EndsWith(","))
            {
                result = result.Substring(0, result.Length - 1);
            }//if
            return result.Trim();
        }

        /// <summary>
        /// Returns the value of the rightmost State pattern match, or an empty string with
        /// confidence unchanged when nothing matches.
        /// </summary>
        protected string DoExtractState(string dataText, ref int confidence)
        {
            string value = string.Empty;

            MatchResult matchResult = DataExtractHelper.ExtractPatterns
                (dataText, RuleDataType.State, RuleMatchResolve.RightToLeft);
            if (MatchSuccess(matchResult))
            {
                value = matchResult.Value;
                confidence = ConfidenceHelper.AverageConfidence(confidence, matchResult.Confidence);
            }

            return value.Trim();
        }

        /// <summary>
        /// Searches for the zip only to the right of the state, so digits in a street number before
        /// the state are skipped. A missing or unlocatable state sets the state score to 0, a
        /// missing zip sets the zip score to 0, and the result is their average.
        /// </summary>
        protected string DoExtractZip(string dataText, ref int confidence)
        {
            string value = string.Empty;

            // State confidence is kept apart from the caller's confidence and merged only at the
            // end.
            int stateConfidence = ConfidenceHelper.MaxDataConfidence;
            string state = DoExtractState(dataText, ref stateConfidence);

            MatchResult matchResult = null;
            if (state != string.Empty)
            {
                state = ExpressionHelper.ApplyWordBoundary(state);
                matchResult = ExpressionHelper.RunMatch(dataText, state);
                if (MatchSuccess(matchResult))
                {
                    // Without a located state, the zip patterns search the whole text instead.
                    dataText = DataExtractHelper.ExtractRightOf(dataText, matchResult);
                }//if
                else
                {
                    stateConfidence = 0; //not accurate
                }
            }
            else
            {
                stateConfidence = 0; //not accurate
            }

            // Runs whether or not the state was found; only its search range differs.
            matchResult = DataExtractHelper.ExtractPatterns(dataText, RuleDataType.Zip);
            if (MatchSuccess(matchResult))
            {
                value = matchResult.Value;
                confidence = ConfidenceHelper.AverageConfidence(confidence, matchResult.Confidence);
                confidence = ConfidenceHelper.AdjustCaptureConfidence(confidence, matchResult);
            }
            else
            {
                confidence = 0;
            }

            confidence = ConfidenceHelper.AverageConfidence(stateConfidence, confidence);
            return value.Trim();
        }

        /// <summary>
        /// Finds the zip with DoExtractZip and looks for a Country pattern only after the last
        /// occurrence of that zip. The caller's confidence is penalized when the zip or country
        /// cannot be found, then averaged with the zip confidence.
        /// </summary>
        protected string DoExtractCountry(string dataText, ref int confidence)
        {
            int zipConfidence = ConfidenceHelper.MaxDataConfidence;
            string zip = this.DoExtractZip(dataText, ref zipConfidence);
            string value = string.Empty;

            // The zip is escaped and word-bounded so its characters match literally and only as a
            // whole token.
            zip = ExpressionHelper.Escape(zip);
            zip = ExpressionHelper.ApplyWordBoundary(zip);
            MatchResult matchResult = ExpressionHelper.RunMatch(dataText,
                zip, System.Text.RegularExpressions.RegexOptions.RightToLeft);
            if (MatchSuccess(matchResult))
            {
                dataText = DataExtractHelper.ExtractRightOf(dataText, matchResult);
                matchResult = DataExtractHelper.ExtractPatterns(dataText, RuleDataType.Country);
                if (MatchSuccess(matchResult))
                {
                    value = matchResult.Value;
                    confidence = ConfidenceHelper.AverageConfidence(confidence, matchResult.Confidence);
                    confidence = ConfidenceHelper.AdjustCaptureConfidence(confidence, matchResult);
                }
                else
                {
                    // The zip was located but nothing after it matched a country.
                    confidence = ConfidenceHelper.AdjustConfidence(confidence, ConfidenceHelper.MediumDecreaseFactor);
                }
            }
            else
            {
                confidence = ConfidenceHelper.AdjustConfidence(confidence, ConfidenceHelper.HighDecreaseFactor);
            }

            // Zip confidence is blended last, so a weak zip lowers the country score even when the
            // country matched well.
            confidence = ConfidenceHelper.AverageConfidence(confidence, zipConfidence);
            return value.Trim();
        }
    }

    /// <summary>
    /// Address-part extractor that picks which helper to run from the field's data type.
    /// </summary>
    public class DataAddressExtractor : DataNameAddressExtractor
    {
        public DataAddressExtractor(DocumentField docField, DataExtractRule rule)
        {
            Initialize(docField, rule);
        }

        protected override bool DoExtractData(ResultValue resValue, string dataText)
        {
            bool isSuccess = false;

            // The helpers start from the value's existing data confidence and the result is
            // written back after the switch.
            int confidence = resValue.DataConfidence;

            switch (DocField.DataType)
            {
                case RuleDataType.Address:
                    {
                        resValue.OriginalValue = DoExtractAddress(dataText, ref confidence);
                        // OriginalValue keeps the extracted text and Value holds the version
                        // rewritten by the rule's transform patterns.
                        resValue.Value = DataExtractHelper.TransformPatterns(
                            resValue.OriginalValue,
                            DocField.DataType,
                            ExtractRule);
                        break;
                    }

                case RuleDataType.City:
                    {
                        resValue.OriginalValue = DoExtractCity(dataText, ref confidence);
                        resValue.Value = DataExtractHelper.TransformPatterns(
                            resValue.OriginalValue,
                            DocField.DataType,
                            ExtractRule);
                        break;
                    }

                case RuleDataType.State:
                    {
                        resValue.OriginalValue = DoExtractState(dataText, ref confidence);
                        resValue.Value =
                            DataExtractHelper.TransformPatterns(
                                resValue.OriginalValue,
                                DocField.DataType,
                                ExtractRule);
                        break;
                    }

                case RuleDataType.Zip:
                    {
                        resValue.OriginalValue = DoExtractZip(dataText, ref confidence);
                        resValue.Value = DataExtractHelper.TransformPatterns(
                            resValue.OriginalValue,
                            DocField.DataType,
                            ExtractRule);
                        break;
                    }

                case RuleDataType.Country:
                    {
                        resValue.OriginalValue = DoExtractCountry(dataText, ref confidence);
                        resValue.Value = DataExtractHelper.TransformPatterns(
                            resValue.OriginalValue,
                            DocField.DataType,
                            ExtractRule);
                        break;
                    }

                default:
                    // Any non-address data type is rejected instead of producing an empty value.
                    throw new ArgumentException(
                            string.Format("Invalid enumeration value {0}.",
                                    DocField.DataType.ToString()),
                                    "DataType");
            }//switch

            resValue.DataConfidence = confidence;
            // Success depends on the transformed Value, not on OriginalValue, so a transform that
            // empties the text counts as failure.
            isSuccess = resValue.Value != string.Empty;
            return isSuccess;
        }
    }

    /// <summary>
    /// Boolean extractor that treats blank text as false.
    /// </summary>
    public class DataBooleanExtractor : DataBaseExtractor
    {
        public DataBooleanExtractor(DocumentField docField, DataExtractRule dataExtractRule)
        {
            Initialize(docField, dataExtractRule);
        }

        protected override bool DoExtractData(ResultValue resValue, string dataText)
        {
            bool isSuccess = false;

            // Blank input is replaced by the false string so the boolean patterns and transforms
            // still have a value to work on.
            resValue.OriginalValue = dataText.Trim();
            if (resValue.OriginalValue == string.Empty)
                resValue.OriginalValue = bool.FalseString;

            MatchResult matchResult = DataExtractHelper.ExtractPatterns
                (resValue.OriginalValue, DocField.DataType, ExtractRule);
            if (MatchSuccess(matchResult))
            {
                isSuccess = true;
                resValue.OriginalValue = matchResult.Value;
                // The capture adjustment is applied to the ResultValue itself rather than to a
                // local confidence.
                ConfidenceHelper.AdjustCaptureConfidence(resValue, matchResult);
            }//if
            else
            {
                // When no pattern matched, the call succeeds only if the original text was blank,
                // which was turned into the false string above; other unmatched text fails.
                isSuccess = dataText.Trim() == string.Empty;
            }//else

            // The transform runs in both branches, so Value is set even on failure.
            resValue.Value = DataExtractHelper.TransformPatterns
                        (resValue.OriginalValue, DocField.DataType, this.ExtractRule);
            return isSuccess;
        }
    }

    /// <summary>
    /// Date extractor that finds a numeric month, day and year and rewrites the separators into one
    /// configured form.
    /// </summary>
    public class DataDateExtractor : DataBaseExtractor
    {
        const string DateMonthPattern = @"[\d]{1,2}";
        const string DateDayPattern = @"[\d]{1,2}";
        /// <summary>
        /// Matches one or two pairs of digits, which allows a two- or four-digit year.
        /// </summary>
        const string DateCenturyPattern = @"(\d\d){1,2}";

        public DataDateExtractor(DocumentField docField, DataExtractRule dataExtractRule)
        {
            Initialize(docField, dataExtractRule);
        }

        /// <summary>
        /// Builds a character class from the AcceptedSeperators setting, repeated from 1 up to the
        /// MinSeperators value. A setting below 1 is raised to 1, so separators "/-" with a value
        /// of 2 give "[/-]{1,2}".
        /// </summary>
        private static string DateSeparatorPattern()
        {
            string separators = RecognitionConfig.Instance.DataTypeParameter
                                (RuleDataType.Date, "AcceptedSeperators");
            int minSeparators = Convert.ToInt32
                (RecognitionConfig.Instance.DataTypeParameter(RuleDataType.Date, "MinSeperators"));
            if (minSeparators < 1) minSeparators = 1;
            return @"[" + separators + "]{1," + minSeparators.ToString() + "}";
        }

        /// <summary>
        /// Joins month, separator, day, separator and year into one pattern. The configuration is
        /// read again on each call.
        /// </summary>
        public static string DateExtractPattern()
        {
            string separator = DateSeparatorPattern();
            return
                    DateMonthPattern + // Month is a 1 to 2 digit
                    separator +
                    DateDayPattern + // Day is a 1 to 2 digit
                    separator +
                    DateCenturyPattern; //Years is 4 digit, or if broken up 2 digits at a time
        }

        /// <summary>
        /// The transform pattern is the same separator class, so exactly the runs of separators
        /// accepted during extraction are replaced.
        /// </summary>
        public static string DateTransformPattern()
        {
            return DateSeparatorPattern();
        }

        protected override bool DoExtractData(ResultValue resValue, string dataText)
        {
            bool isSuccess = false;

            MatchResult matchResult = ExpressionHelper.RunMatch
                (dataText, DateExtractPattern());
            if (MatchSuccess(matchResult))
            {
                isSuccess = true;
                resValue.OriginalValue = matchResult.Value.Trim();
                resValue.Value = resValue.OriginalValue;
                ConfidenceHelper.AdjustCaptureConfidence(resValue, matchResult);

                // Unify the separator between day, month, and year
                string separator = RecognitionConfig.Instance.DataTypeParameter
                    (RuleDataType.Date, "DateSeperator");
                // Each run of accepted separators in Value becomes the configured DateSeperator,
                // while OriginalValue keeps the text as matched.
                resValue.Value = ExpressionHelper.RunReplace
                                (resValue.Value, DateTransformPattern(), separator);

                // The descriptor is searched relative to the date match; its confidence is passed
                // by ref and stored back on the value.
                int confidence = resValue.DescriptorConfidence;
                resValue.Descriptor = ExtractDescriptor
                    (DocField.Descriptor, dataText, matchResult.Match, ref confidence);
                resValue.DescriptorConfidence = confidence;
            }

            // When no date matches, resValue is left unchanged and the call fails.
            return isSuccess;
        }
    }

    /// <summary>
    /// Generic extractor that applies the rule's patterns for the field's data type and also
    /// supports multi-line text and descriptors.
    /// </summary>
    public class DataExpressionExtractor : DataBaseExtractor
    {
        public DataExpressionExtractor(DocumentField docField, DataExtractRule dataExtractRule)
        {
            this.Initialize(docField, dataExtractRule);
        }

        protected override bool SupportsMultiLine()
        {
            return true;
        }

        protected override bool SupportsDescriptor()
        {
            return true;
        }

        protected override bool DoExtractData(ResultValue resValue, string dataText)
        {
            bool isSuccess = false;

            try
            {
                MatchResult matchResult = null;
                RuleDataType dataType = DocField.DataType;

                // An Expression field linked to another data type uses that type's patterns and
                // transforms instead of the Expression ones.
                if (DocField.DataType == RuleDataType.Expression &&
                        DocField.LinkDataType != RuleDataType.Default)
                {
                    dataType = DocField.LinkDataType;
                }
                matchResult = DataExtractHelper.ExtractPatterns(dataText, dataType,
                    ExtractRule);
                if (MatchSuccess(matchResult))
                {
                    isSuccess = true;

                    resValue.Value = matchResult.Value.Trim();
                    resValue.OriginalValue = resValue.Value;
                    // The match confidence is averaged into the data confidence before the capture
                    // adjustment is applied.
                    resValue.DataConfidence = ConfidenceHelper.AverageConfidence(
                        resValue.DataConfidence, matchResult.Confidence);
                    ConfidenceHelper.AdjustCaptureConfidence(resValue, matchResult);
                    // Value is transformed after OriginalValue has been copied, so OriginalValue
                    // keeps the trimmed matched text.
                    resValue.Value = DataExtractHelper.TransformPatterns(
                        resValue.Value, dataType, ExtractRule);

                    int confidence = resValue.DescriptorConfidence;
                    resValue.Descriptor = ExtractDescriptor
                        (DocField.Descriptor, dataText, matchResult.Match, ref confidence);
                    resValue.DescriptorConfidence = confidence;
                }//if
            }//try
            catch
            {
                // The call still counts as a success, but with empty values and zero confidence,
                // so a bad rule is reported through the status rather than thrown to the caller.
                isSuccess = true;
                AddStatus(DataExtractStatusType.InvalidExpression,
                    -1, DiagnosticApplicableTo.FieldAndDescriptor);
                resValue.Value = string.Empty;
                resValue.OriginalValue = resValue.Value;
                resValue.DataConfidence = 0;
                resValue.DescriptorConfidence = 0;
            }//catch

            return isSuccess;
        }
    }//DataExpressionExtractor
}
