using IProPlus;

using Intuit.Engine.FormRecognition.OCRSDKAccess;

namespace Intuit.Engine.FormRecognition.OCRIProSDK
{
  /// <summary>
  /// The ResetOCREngine is a delegate for a method that
  /// resets the RecognitionEngine.
  /// </summary>
  public delegate IProPlus.IEngine ResetOCREngine();

  /// <summary>
  /// The SaveEngineDictionaryToDocument is a delegate for a method that
  /// saves the given engine dictionary to the given document.
  /// </summary>
  public delegate void SaveEngineDictionaryToDocument(string dictionaryName, IProPlus.Document doc);
}
