/*
 * Each read returns a new launcher, so callers never share search state.
 */
namespace Intuit.Engine.FormRecognition.OCRValidation
{
	public class ValidationModuleLauncherFactory
	{
		public static IValidationModuleLauncher OCRFieldValidationPluginLauncher
		{
			get { return new ValidationModuleLauncher(); }
		}
	}
}
