/*
 * One Word element, with its Type attribute and the term as element text.
 */
using System.Xml.Serialization;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    public class DictionarySectionWord
    {
        [XmlAttribute]
        public DictionarySectionWordType Type;

        [XmlText]
        public string Value;
    }
}
