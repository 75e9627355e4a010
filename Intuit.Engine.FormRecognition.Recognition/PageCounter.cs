using Intuit.Engine.FormRecognition.Recognition.Parse;
using Intuit.Engine.FormRecognition.OCREngine;

namespace Intuit.Engine.FormRecognition.Recognition
{
  /// <summary>
  /// Provides capabilities to calculate the total number of pages inside a set of images.
  /// </summary>
  public class PageCounter
  {
    /// <summary>
    /// Private constructor, so the class is used only through its static method.
    /// </summary>
    private PageCounter() {}

    /// <summary>
    /// Gets a count of the pages of data in the given image file.
    /// </summary>
    /// <param name="imageFilename"></param>
    /// <returns>Total count of pages.</returns>
    public static int ImagePageCount(string imageFilename)
    {
      // Relies on the shared engine instance, so the engine must be usable before pages are
      // counted.
      return OCRProEngine.Instance.GetImageFilePageCount(imageFilename);
    }
  }
}
