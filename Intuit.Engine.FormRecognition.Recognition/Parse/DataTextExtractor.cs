/*
 * Passes a field's text through as its value, applying only the configured pattern transforms to
 * Value while OriginalValue keeps the raw text. Extraction succeeds whenever the text is not
 * empty, and multi-line text is reported as supported.
 */
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;
using Intuit.Engine.FormRecognition.Recognition.Parse.Results;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
	public class DataTextExtractor : DataBaseExtractor
	{
		public DataTextExtractor(DocumentField docField, DataExtractRule dataExtractRule)
		{
			Initialize(docField, dataExtractRule);
		}


		//--

    protected override bool SupportsMultiLine()
    {
      return true;
    }


		//--

		protected override bool DoExtractData(ResultValue resValue, string dataText)
		{
			bool retVal = false;

      resValue.Value = dataText;
			resValue.OriginalValue = resValue.Value;

			retVal = dataText != string.Empty;
			resValue.Value = DataExtractHelper.TransformPatterns(resValue.Value, DocField.DataType, ExtractRule);

			return retVal;
		}
	}
}
