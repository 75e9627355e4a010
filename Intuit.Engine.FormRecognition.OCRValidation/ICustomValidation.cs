/*
 * Plugins implement this; the launcher only calls the three-argument Execute, passing null
 * documents in single-document mode.
 */
namespace Intuit.Engine.FormRecognition.OCRValidation
{
	public interface ICustomValidation
	{
		bool Execute(IOCRDocuments documents, IOCRDocument document, ICustomData customData);

        bool Execute(IOCRDocument document, ICustomData customData);
	}
}
