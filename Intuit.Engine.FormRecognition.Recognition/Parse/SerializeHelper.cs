/*
 * Writes any object to an XML file and reads one back using XmlSerializer, closing the file stream
 * in a finally block even when serialization throws.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
	public sealed class SerializeHelper
	{
		private SerializeHelper()
		{ }
		public static void Serialize(string fileName, Object obj)
		{
			// StreamWriter creates the file or overwrites an existing one.
			StreamWriter streamWriter = new StreamWriter(fileName);
			try
			{
				XmlSerializer serializer = new XmlSerializer(obj.GetType());
				serializer.Serialize(streamWriter, obj);
			}
			finally
			{
				streamWriter.Close();
			}
		}
		public static Object Deserialize(string fileName, System.Type type)
		{
			StreamReader streamReader = new StreamReader(fileName);
			try
			{
				XmlSerializer serializer = new XmlSerializer(type);
				return serializer.Deserialize(streamReader);
			}
			finally
			{
				streamReader.Close();
			}
		}
	}
}
