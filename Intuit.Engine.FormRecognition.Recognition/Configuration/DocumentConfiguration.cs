/*
 * Holds the document-level EntityOrganization setting, which is read from an XML attribute.
 */
namespace Intuit.Engine.FormRecognition.Recognition.Configuration
{
	/// <summary>
	/// Summary description for DocumentConfiguration.
	/// </summary>
	public class DocumentConfiguration
	{
		#region Constants

		public const string ElementName = "Document";

		#endregion


		#region Constructors

		public DocumentConfiguration()
		{
		}

		#endregion


		#region Properties

		/// <summary>
		/// The attribute is left out on output when the value equals GroupUndefined, and a document
		/// without it keeps GroupUndefined from the field initializer.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute,
		System.ComponentModel.DefaultValue(EntityOrganization.GroupUndefined)]
		public EntityOrganization EntityOrganization
		{
			get { return mEntityOrganization; }
			set { mEntityOrganization = value; }
		}

		#endregion


		#region Member Variables

		EntityOrganization mEntityOrganization = EntityOrganization.GroupUndefined;

		#endregion

	}

}
