/*
 * The word kinds of a dictionary. Required is another name for Picky, and NotRequired for Normal.
 */
namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    public enum DictionarySectionWordType
    {
        Picky,
        Required = Picky,
        Normal,
        NotRequired = Normal
    }
}
