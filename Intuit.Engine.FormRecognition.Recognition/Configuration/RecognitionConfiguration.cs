/*
 * Root object of the recognition settings XML. It groups the document, keyword and diagnostic
 * sections, the list of data types and the OCR result API choice. The constructor creates every
 * section and sets ResultAPI to IPro, so a file that leaves a section out still yields an object
 * with defaults in place of nulls.
 */
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;

namespace Intuit.Engine.FormRecognition.Recognition.Configuration
{
	/// <summary>
	/// Summary description for RecognitionConfiguration.
	/// </summary>
	[System.Xml.Serialization.XmlRoot(Namespace="", IsNullable=false)]
	public class RecognitionConfiguration
	{
		public RecognitionConfiguration()
		{
			mDocument = new DocumentConfiguration();
			mKeyword = new KeywordConfiguration();
			mDiagnostic = new DiagnosticConfiguration();
			mDataTypes = new DataTypeConfigurationCollection();
			mResultAPI = OCRResultAPI.IPro;
		}

		#region Properties

		[System.Xml.Serialization.XmlElement("Document")]
		public DocumentConfiguration Document
		{
			get { return mDocument; }
			set { mDocument = value; }
		}
		
		[System.Xml.Serialization.XmlElement("Keyword")]
		public KeywordConfiguration Keyword
		{
			get { return mKeyword; }
			set { mKeyword = value; }
		}

		[System.Xml.Serialization.XmlElement("Diagnostic")]
		public DiagnosticConfiguration Diagnostic
		{
			get { return mDiagnostic; }
			set { mDiagnostic = value; }
		}
		
		/// <summary>
		/// Get-only. XmlSerializer adds each DataType element found directly under the root into
		/// the collection created in the constructor.
		/// </summary>
		[System.Xml.Serialization.XmlElement("DataType")]
		public DataTypeConfigurationCollection DataTypes
		{
			get	{ return mDataTypes; }
		}

		/// <summary>
		/// Written as a child element, not an attribute. It has no DefaultValue, so it is always
		/// serialized.
		/// </summary>
		[System.Xml.Serialization.XmlElement("ResultAPI")]
		public OCRResultAPI ResultAPI
		{
			get	{ return mResultAPI; }
			set	{ mResultAPI = value; }
		}

		#endregion

		#region Member Variables

		DocumentConfiguration			mDocument;

		KeywordConfiguration			mKeyword;

		DiagnosticConfiguration			mDiagnostic;

		DataTypeConfigurationCollection	mDataTypes;

		OCRResultAPI					mResultAPI;

		#endregion

	}

}
