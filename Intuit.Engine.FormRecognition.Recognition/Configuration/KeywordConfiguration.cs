/*
 * Holds three integer keyword settings, each read from an XML attribute and starting at 0. Nothing
 * here checks their range or applies them.
 */
namespace Intuit.Engine.FormRecognition.Recognition.Configuration
{
	/// <summary>
	/// Summary description for KeywordConfiguration.
	/// </summary>
	public class KeywordConfiguration
	{
		#region Constants

		public const string ElementName = "Keyword";

		#endregion


		#region Constructors

		public KeywordConfiguration()
		{
		}
		#endregion


		#region Properties

		/// <summary>
		/// DefaultValue matches the 0 initializer, so a zero value is left out when serialized and
		/// a missing attribute reads back as 0. The same holds for the two properties below.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute,
		System.ComponentModel.DefaultValue(0)]
		public int MissedCharRate
		{
			get { return mMissedCharRate; }
			set { mMissedCharRate = value; }
		}

		[System.Xml.Serialization.XmlAttribute,
		System.ComponentModel.DefaultValue(0)]
		public int ExpansionCharRate
		{
			get { return mExpansionCharRate; }
			set { mExpansionCharRate = value; }
		}

		[System.Xml.Serialization.XmlAttribute,
		System.ComponentModel.DefaultValue(0)]
		public int MinKeywordAllowed
		{
			get { return mMinKeywordAllowed; }
			set { mMinKeywordAllowed = value; }
		}

		#endregion


		#region Member Variables

		int mMissedCharRate = 0;

		int mExpansionCharRate = 0;

		int mMinKeywordAllowed = 0;

		#endregion

	}

}
