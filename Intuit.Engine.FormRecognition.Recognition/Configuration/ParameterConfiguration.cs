/*
 * Name and value pair for one Parameter element, both read from XML attributes. The fields start
 * as empty strings, so an element missing either attribute gives an empty string rather than null;
 * the setters still accept null.
 */
namespace Intuit.Engine.FormRecognition.Recognition.Configuration
{
	/// <summary>
	/// Summary description for ParameterConfiguration.
	/// </summary>
	public class ParameterConfiguration
	{
		#region Constants

		public const string ElementName = "Parameter";

		#endregion


		#region Constructors

		public ParameterConfiguration()
		{
		}

		#endregion


		#region Properties

		[System.Xml.Serialization.XmlAttribute]
		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		[System.Xml.Serialization.XmlAttribute]
		public string Value
		{
			get { return mValue; }
			set { mValue = value; }
		}

		#endregion


		#region Member Variables

		string	mName = string.Empty;
		
		string	mValue = string.Empty;

		#endregion

	}

}
