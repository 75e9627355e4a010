/*
 * Groups related documents; entity-mode plugins receive this OCRDocuments set as context.
 */
namespace Intuit.Engine.FormRecognition.OCRValidation
{
	public interface IOCREntity
	{
		IOCRDocuments OCRDocuments { get; }

		string GetFormName();
	}
}
