namespace Intuit.Engine.FormRecognition.OCRValidation
{
	/// <summary>
	/// Data a host may hand to the checks; the hosts pass null.
	/// </summary>
	public interface ICustomData
	{
	}
}
