/*
 * Loads a plugin assembly from a path and runs matching validations on a summary or one document.
 */
namespace Intuit.Engine.FormRecognition.OCRValidation
{
	public interface IValidationModuleLauncher
	{
		bool LaunchValidationModule(string assemblyFile, IOCRSummary ocrSummary, ICustomData customData);

        bool LaunchValidationModule(string assemblyFile, IOCRDocument ocrDocument, ICustomData customData);
	}
}
