using System.Collections;

namespace Intuit.Engine.FormRecognition.OCRValidation
{
	/// <summary>
	/// The documents of one set; each item is an IOCRDocument.
	/// </summary>
	public interface IOCRDocuments : IEnumerable
	{
	}
}
