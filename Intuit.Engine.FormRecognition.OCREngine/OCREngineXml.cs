using System.Xml;
using Intuit.Engine.FormRecognition.OCRSDKAccess;

namespace Intuit.Engine.FormRecognition.OCREngine
{
	/// <summary>
	/// This class contains the constant values used to navigate the XML which
	/// is typically returned with the data from OCR.
	/// </summary>   
	public class OCREngineXml
	{
		#region OCR XML constant definitions
		public const string NSPrefix = "OCR";
		// NOTE: This is the namespace used in the ProEngine XML.
		public const string OCRNamespace = "http://www.scansoft.com/omnipage/xml/ssdoc-schema3.xsd";

		// Create the namespace manager with our "expected" namespaces
		public static XmlNamespaceManager OCRNamespaceResolver( XmlNameTable nameTable )
		{
			// The manager is built on the caller's name table so that prefix and namespace lookups
			// match the names already atomized by the reader parsing the results.
			XmlNamespaceManager nsMgr = new XmlNamespaceManager( nameTable );
			// XPath queries must write elements as "OCR:name". This is the only mapping added, so
			// unprefixed names will not match namespaced elements.
			nsMgr.AddNamespace( NSPrefix, OCRNamespace );
			return nsMgr;
		}
		#endregion
	}
}
