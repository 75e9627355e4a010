/*
 * A static loader that reads a user dictionary XML file into the Dictionary classes. Its private
 * constructor keeps it from being instantiated.
 */
using System.IO;
using System.Xml.Serialization;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    public sealed class LoadDictionaryXml
    {
        private LoadDictionaryXml()
        {
        }

        /// <summary>
        /// Reads a user dictionary file.
        /// </summary>
        public static Dictionary LoadDictionaryTerms(string file)
        {
            // The using block closes the reader, even when deserialization throws.
            using (StreamReader reader = new StreamReader(file))
            {
                return (Dictionary)new XmlSerializer(typeof(Dictionary)).Deserialize(reader);
            }
        }
    }
}
