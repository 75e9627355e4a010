/*
 * Argument to the indexed FlagField overload; the launcher never reads it itself.
 */
namespace Intuit.Engine.FormRecognition.OCRValidation
{
	public enum OCRValidateApplicableTo
	{
		Field,
		Descriptor,
		FieldAndDescriptor,
		Form
	}
}
