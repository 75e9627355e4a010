/*
 * Gives plugins read and flag access to one recognized form's fields; the launcher itself only
 * calls GetFormName to choose a plugin.
 */
namespace Intuit.Engine.FormRecognition.OCRValidation
{
	public interface IOCRDocument
	{
		string GetFormName();
		
		bool FieldExists(string fieldName);
		
		string GetFieldData(string fieldName);
		
		string GetDescriptorData(string fieldName);
		
		string GetFieldData(string fieldName, int index);
		
		string GetDescriptorData(string fieldName, int index);

		int GetMaxDataCount(string fieldName);
		
		void FlagField(string fieldName);

		void FlagField(string fieldName, int index, OCRValidateApplicableTo applyTo);
	}
}
