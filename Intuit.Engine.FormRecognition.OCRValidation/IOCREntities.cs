using System.Collections;

namespace Intuit.Engine.FormRecognition.OCRValidation
{
	/// <summary>
	/// The entities of a summary; each item is an IOCREntity.
	/// </summary>
	public interface IOCREntities : IEnumerable
	{
	}
}
