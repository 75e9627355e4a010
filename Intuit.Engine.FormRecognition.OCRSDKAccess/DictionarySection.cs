/*
 * One named Section element of a user dictionary, with its Word elements.
 */
using System.Xml.Serialization;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    public class DictionarySection
    {
        [XmlAttribute]
        public string Name;

        [XmlElement("Word")]
        public DictionarySectionWord[] Word = new DictionarySectionWord[0];
    }
}
