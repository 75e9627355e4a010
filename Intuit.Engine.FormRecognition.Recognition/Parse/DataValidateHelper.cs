/*
 * Checks extracted field data against built-in type rules and configured validation rules.
 * Validate first requires Numeric and Year data to parse as a double and Date data to parse as a
 * DateTime. It then applies the field's own rules and, if they pass, the rules configured for the
 * data type in RecognitionConfig. DoValidationRules applies length, range and comparison rules in
 * order and stops at the first failure. Value rules are collected and pass if any one of them
 * matches.
 */
using System;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
	public sealed class DataValidateHelper
	{
		private DataValidateHelper()
		{
		}
		
		public static bool Validate(DataValidateRuleCollection validations, RuleDataType dataType, string data)
		{
			bool isValid = true;
			
			// Empty data skips every check and counts as valid.
			if (data != string.Empty)
			{
				// Validate this data as this data type is expected...
				switch (dataType)
				{
					case RuleDataType.Numeric:
					case RuleDataType.Year:
						isValid = ValidateNumeric(data);
						break;
          case RuleDataType.Date:
            isValid = ValidateDate(data);
            break;

					default:
						isValid = true;
						break;
				}

				// Do field validations...
				isValid = isValid && DoValidationRules(validations, dataType, data);

				if (isValid)
				{
					// Do data type specific validations...since the specific rules were not defined.
					DataValidateRuleCollection configValidations = RecognitionConfig.Instance.DataTypeValidations(dataType);
					// The type's configured rules run only after the field's rules have passed,
					// and both sets must pass.
					isValid = DoValidationRules(configValidations, dataType, data);
				}
			}

			return isValid;
		}


    /// <summary>
    /// Value holds the minimum and AltValue the maximum length. A bound that is not numeric becomes
    /// -1 and is ignored, e.g. Value "3" with an empty AltValue accepts any data of 3 or more
    /// characters.
    /// </summary>
    private static bool DoValidateLength(string data, DataValidateRule rule)
		{
			bool retVal = false;

			// Check min...
			string minValue = rule.Value;
			string maxValue = rule.AltValue;
			if (!ValidateNumeric(minValue))
			{
				minValue = "-1";
			}

			if (!ValidateNumeric(maxValue))
			{
				maxValue = "-1";
			}

			int iMinLength = Convert.ToInt32(minValue);
			int iMaxLength = Convert.ToInt32(maxValue);

			retVal = (iMinLength == -1 || data.Length >= iMinLength);
			retVal = retVal && (iMaxLength == -1 || data.Length <= iMaxLength);

			return retVal;
		}
		

		/// <summary>
		/// Only Numeric data may use a range rule, and both bounds must parse; otherwise it throws
		/// instead of failing validation. Bounds are inclusive, so Value "0" and AltValue "100"
		/// accept "100" but not "100.5".
		/// </summary>
		private static bool DoValidateRange(string data, RuleDataType dataType, DataValidateRule rule)
		{
			bool retVal = false;
			
			string minValue = rule.Value;
			string maxValue = rule.AltValue;
			data = data.Trim();

			if (dataType != RuleDataType.Numeric)
			{
				throw new ArgumentException(String.Format("Data Validation recieved invalid data type {0} for range validation.", dataType.ToString()));
			}

			if (!ValidateNumeric(minValue))
			{
				throw new ArgumentException("Data Validation recieved invalid range value.", rule.Value);
			}

			if (!ValidateNumeric(maxValue))
			{
				throw new ArgumentException("Data Validation recieved invalid range value.", rule.AltValue);
			}
			
			int minValueInt = Convert.ToInt32(minValue);
			int maxValueInt = Convert.ToInt32(maxValue);

			// Validate as numeric...
			retVal = ValidateNumeric(data);
			if (retVal)
			{
				// Check the range...
				double dataValue = Convert.ToDouble(data);
				retVal = dataValue >= minValueInt && dataValue <= maxValueInt;
			}

			return retVal;
		}


    /// <summary>
    /// Value must be numeric even for Equal, which compares the trimmed data as a case-sensitive
    /// string, so "5.0" does not equal "5". GreaterThan and LessThan compare as doubles and fail on
    /// non-numeric data.
    /// </summary>
    private static bool DoValidateCompare(string data, RuleDataType dataType, DataValidateRule rule)
    {
      bool retVal = false;
			
      string constValue = rule.Value;

      data = data.Trim();

      if (! ValidateNumeric(constValue))
      {
        throw new ArgumentException("Data Validation recieved invalid range value.", rule.Value);
      }

      switch (rule.Type)
      {
        case RuleValidateType.Equal:
          retVal = (string.Compare(data, constValue) == 0);
          break;

        case RuleValidateType.GreaterThan:
          retVal = ValidateNumeric(data) && Convert.ToDouble(data) > Convert.ToDouble(constValue);
          break;

        case RuleValidateType.LessThan:
          retVal = ValidateNumeric(data) && Convert.ToDouble(data) < Convert.ToDouble(constValue);
          break;
      }

      return retVal;
    }


		/// <summary>
		/// An empty Value matches anything; otherwise the trimmed data must equal the trimmed
		/// Value, ignoring case when the rule says so.
		/// </summary>
		private static bool DoValidateValue(string data, DataValidateRule rule)
		{
			bool retVal = true;

			// Use alt value configured dictionary...
			if (rule.Value != string.Empty)
			{
				string val = rule.Value.Trim();
				data = data.Trim();

				// Validate the value...
				retVal = string.Compare(data, val, rule.IgnoreCase) == 0;
			}

			return retVal;
		}


		private static bool DoValidationRules(DataValidateRuleCollection validations, RuleDataType dataType, string data)
		{
			bool retVal = true;

			if (!object.ReferenceEquals(validations, null))
			{
				// Value rules are set aside so they act as a list of allowed values, checked after
				// the other rules.
				DataValidateRuleCollection valueRules = new DataValidateRuleCollection();
				foreach (DataValidateRule rule in validations)
				{
					switch (rule.Type)
					{
						case RuleValidateType.Length:
              retVal = DoValidateLength(data, rule);
							break;

						case RuleValidateType.Range:
							retVal = DoValidateRange(data, dataType, rule);
							break;

						case RuleValidateType.Value:
							// Handle after other rules...
							valueRules.Add(rule);
							break;

            case RuleValidateType.Equal:
            case RuleValidateType.GreaterThan:
            case RuleValidateType.LessThan:
              retVal = DoValidateCompare(data, dataType, rule);
              break;

						// An unknown rule type throws instead of being skipped.
						default:
							throw new ArgumentException(
								string.Format("Data validation recieved unhandled validation type {0}.", rule.Type.ToString())
								);
					}

					// Check validation...
					if (!retVal)
					{
						break;
					}
				}

				// Do value validation if no errors...
				bool valuesMatch = true;
				foreach (DataValidateRule rule in valueRules)
				{
					valuesMatch = DoValidateValue(data, rule);
					if (valuesMatch)
					{
						break;
					}
				}

				retVal = retVal && valuesMatch;
			}

			return retVal;
		}
		
		
		private static bool ValidateNumeric(string data)
		{
			bool retVal = true;
			try
			{
        if (data == string.Empty)
        {
          retVal = false;
        }
        else
        {
				  double value = Convert.ToDouble(data);
        }
			}
			catch
			{
				retVal = false;
			}

			return retVal;
		}

    /// <summary>
    /// Any string Convert.ToDateTime accepts under the current culture counts as a date.
    /// </summary>
    private static bool ValidateDate(string data)
    {
      bool retVal = true;
      try
      {
        DateTime value = Convert.ToDateTime(data);
      }
      catch
      {
        retVal = false;
      }

      return retVal;
    }
	}
}
