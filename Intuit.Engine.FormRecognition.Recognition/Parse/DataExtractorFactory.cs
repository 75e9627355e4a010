using System;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
	/// <summary>
	/// Picks the extractor for a field by its data type. Types without an extractor of their own
	/// (Year, SSN, EIN, StateID, Phone, Expression) are read by the configuration's patterns for
	/// the type, through the expression extractor.
	/// </summary>
	public sealed class DataExtractorFactory
	{
		private DataExtractorFactory()
		{
		}

		public static DataBaseExtractor CreateExtractor(DocumentField docField, DataExtractRule dataExtractRule)
		{
			switch (docField.DataType)
			{
				case RuleDataType.Default:
				case RuleDataType.Text:
					return new DataTextExtractor(docField, dataExtractRule);
				case RuleDataType.Numeric:
					return new DataNumericExtractor(docField, dataExtractRule);
				case RuleDataType.Date:
					return new DataDateExtractor(docField, dataExtractRule);
				case RuleDataType.Boolean:
					return new DataBooleanExtractor(docField, dataExtractRule);
				case RuleDataType.Address:
				case RuleDataType.City:
				case RuleDataType.State:
				case RuleDataType.Zip:
				case RuleDataType.Country:
					return new DataAddressExtractor(docField, dataExtractRule);
				case RuleDataType.Name:
				case RuleDataType.FirstName:
				case RuleDataType.LastName:
				case RuleDataType.NameSuffix:
					return new DataNameExtractor(docField, dataExtractRule);
				default:
					return new DataExpressionExtractor(docField, dataExtractRule);
			}
		}
	}
}
