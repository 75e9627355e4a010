/*
 * Wraps the logging switches under a Diagnostic element. The constructor supplies a default
 * LoggingConfiguration, so Logging is not null on a fresh object, although the setter accepts any
 * value, null included.
 */
namespace Intuit.Engine.FormRecognition.Recognition.Configuration
{
	/// <summary>
	/// Summary description for DiagnosticConfiguration.
	/// </summary>
	public class DiagnosticConfiguration
	{
		#region Constants

		public const string ElementName = "Diagnostic";

		#endregion


		#region Constructors

		public DiagnosticConfiguration()
		{
			mLogging = new LoggingConfiguration();
		}

		#endregion


		#region Properties

		/// <summary>
		/// Configuration information for logging.
		/// </summary>
		[System.Xml.Serialization.XmlElement("Logging")]
		public LoggingConfiguration Logging
		{
			get { return mLogging; }
			set { mLogging = value; }
		}

		#endregion


		#region Member Variables

		LoggingConfiguration	mLogging;

		#endregion

	}

}
