/*
 * Top-level input to the summary launch; its entities are walked in order.
 */
namespace Intuit.Engine.FormRecognition.OCRValidation
{
	public interface IOCRSummary
	{
		IOCREntities OCREntities { get; }
	}
}
