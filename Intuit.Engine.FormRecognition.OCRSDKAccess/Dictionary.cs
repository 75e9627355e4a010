using System.Xml.Serialization;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    /// <summary>
    /// A user dictionary file:
    /// &lt;Dictionary&gt;&lt;Section Name="…"&gt;&lt;Word Type="Normal"&gt;term&lt;/Word&gt;&lt;/Section&gt;&lt;/Dictionary&gt;
    /// </summary>
    [XmlRoot("Dictionary")]
    public class Dictionary
    {
        [XmlElement("Section")]
        public DictionarySection[] Section = new DictionarySection[0];
    }
}
