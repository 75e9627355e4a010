/*
 * Holds three logging switches, each an XML attribute that starts true. DefaultValue(true) matches
 * the initializers, so XmlSerializer writes an attribute only when it is set to false, and an
 * absent attribute leaves the switch on.
 */
namespace Intuit.Engine.FormRecognition.Recognition.Configuration
{
	/// <summary>
	/// Summary description for LoggingConfiguration.
	/// </summary>
	public class LoggingConfiguration
	{
		#region Constants

		public const string ElementName = "Logging";

		#endregion


		#region Constructors

		public LoggingConfiguration()
		{
		}

		#endregion


		#region Properties

		/// <summary>
		/// Turning any of these switches off takes an explicit false in the XML; leaving the
		/// attribute out never disables it.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute, 
		System.ComponentModel.DefaultValue(true)]
		public bool ModifiedData
		{
			get { return mModifiedData; }
			set { mModifiedData = value; }
		}

		[System.Xml.Serialization.XmlAttribute, 
		System.ComponentModel.DefaultValue(true)]
		public bool BlankData
		{
			get { return mBlankData; }
			set { mBlankData = value; }
		}

		[System.Xml.Serialization.XmlAttribute, 
		System.ComponentModel.DefaultValue(true)]
		public bool UnrecognizedData
		{
			get { return mUnrecognizedData; }
			set { mUnrecognizedData = value; }
		}

		#endregion


		#region Member Variables

		bool mModifiedData = true;

		bool mBlankData = true;

		bool mUnrecognizedData = true;

		#endregion

	}

}
