/*
 * Defines the XML-serializable rule set for one form field, plus a typed list of such fields.
 * DocumentField maps its child rule objects to elements and its scalar settings to attributes. Its
 * constructor creates every child object, so XmlSerializer can fill the get-only collections and
 * callers get non-null children by default. DocumentFieldCollection extends CollectionBase and
 * runs an exact-type check from each of its insert, remove, set and validate hooks.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
	public class DocumentField
	{
		public const string ElementName = "Field";
		
		private IdentifyRule mIdentifyField;
		private FieldDataExtractRuleCollection mDataExtracts;
		private DataValidateRuleCollection mDataValidations;
		private ReferenceRuleCollection mReferences;
		private DescriptorRule mDescriptor;
		private MultiZoneRule mMultiZone;
		private string mID = String.Empty;
		private string mMapID = String.Empty;
		/// <summary>
		/// Each field initializer must equal the DefaultValue on its property. XmlSerializer omits
		/// an attribute whose value equals its DefaultValue, and on reading, an absent attribute
		/// keeps the initializer. A mismatch would therefore change the value after a round trip.
		/// </summary>
		private Intuit.Engine.FormRecognition.Recognition.Parse.Rules.RuleDataType mDataType = RuleDataType.Text;
		private Intuit.Engine.FormRecognition.Recognition.Parse.Rules.RuleDataType mLinkDataType = RuleDataType.Default;
		private Intuit.Engine.FormRecognition.Recognition.Parse.Rules.RuleIdentifies mIdentifies = RuleIdentifies.None;
		private bool mCompound = false;
		private string mCompoundLink = String.Empty;
		private bool mOptional = false;
		private bool mStored = true;
		private bool mHasDescriptor = false;
		private RuleZoneType mZoneType = RuleZoneType.Simple;
		private int mCBOrder = -1;
		private int mCBExpected = 0;
		private RuleExtendedSearch mExtendedSearch = RuleExtendedSearch.None;
		/// <summary>
		/// -1 marks a field that is not a zone template field. IsZoneTemplateField tests only for
		/// -1, so 0 and every other value count as set.
		/// </summary>
		private int mZoneTemplateFieldID = -1;
		
		public DocumentField()
		{
			mIdentifyField = new IdentifyRule();
			mDataExtracts = new FieldDataExtractRuleCollection();
			mDataValidations = new DataValidateRuleCollection();
			mReferences = new ReferenceRuleCollection();
			mDescriptor = new DescriptorRule();
			mMultiZone = new MultiZoneRule();
		}
		
		#region "Public Properties"
		/// <summary>
		/// This property is read-only and carries no XML attribute, so it is derived from
		/// ZoneTemplateFieldID and never serialized.
		/// </summary>
		public bool IsZoneTemplateField
		{
			get { return (mZoneTemplateFieldID != -1); }
		}
		
		[XmlElement("IdentifyField")]
		public IdentifyRule IdentifyField
		{
			get { return mIdentifyField; }
			set { mIdentifyField = value; }
		}
		
		/// <summary>
		/// Items are written as repeated DataExtract elements directly inside the field, with no
		/// wrapper element. Deserialization adds items to the existing collection through the
		/// getter.
		/// </summary>
		[XmlElement("DataExtract")]
		public FieldDataExtractRuleCollection DataExtracts
		{
			get { return mDataExtracts; }
		}
		
		[XmlElement("Validate")]
		public DataValidateRuleCollection DataValidations
		{
			get { return mDataValidations; }
		}

		[XmlElement("Reference")]
        public ReferenceRuleCollection References
        {
            get { return mReferences; }
        }

		[XmlElement("Descriptor")]
		public DescriptorRule Descriptor
		{
			get { return mDescriptor; }
			set { mDescriptor = value; }
		}
		
		/// <summary>
		/// The XML element is named IdentifyZone, not MultiZone.
		/// </summary>
		[XmlElement("IdentifyZone")]
		public MultiZoneRule MultiZone
		{
			get { return mMultiZone; }
			set { mMultiZone = value; }
		}
		#endregion
		#region "Public Properties - XmlAttributes"
		[XmlAttribute()] 
		public string ID
		{
			get { return mID; }
			set { mID = value; }
		}

		[XmlAttribute()]
		public string MapID 
		{ 
			get { return mMapID; } 
			set { mMapID = value; } 
		}

		[XmlAttribute()]
		[DefaultValue(RuleDataType.Text)]
		public RuleDataType DataType 
		{ 
			get { return mDataType; } 
			set { mDataType = value; } 
		}

		[XmlAttribute()]
		[DefaultValue(RuleDataType.Default)]
		public RuleDataType LinkDataType 
		{ 
			get { return mLinkDataType; } 
			set { mLinkDataType = value; } 
		}

		[XmlAttribute()] 
		[DefaultValue(RuleIdentifies.None)]
		public RuleIdentifies Identifies 
		{ 
			get { return mIdentifies; } 
			set { mIdentifies = value; } 
		}

		[XmlAttribute()]
		[DefaultValue(false)]
		public bool Optional 
		{ 
			get { return mOptional; } 
			set { mOptional = value; } 
		}

		[XmlAttribute()] 
		[DefaultValue(false)]
		public bool Compound 
		{ 
			get { return mCompound; } 
			set { mCompound = value; } 
		}

		/// <summary>
		/// Because there is no DefaultValue, the empty string is still written, as an empty
		/// attribute.
		/// </summary>
		[XmlAttribute()]
		public string CompoundLink 
		{ 
			get { return mCompoundLink; } 
			set { mCompoundLink = value; } 
		}

		[XmlAttribute()]
		[DefaultValue(true)]
		public bool Stored 
		{ 
			get { return mStored; } 
			set { mStored = value; } 
		}

		[XmlAttribute()]
		[DefaultValue(RuleZoneType.Simple)]
		public RuleZoneType ZoneType 
		{ 
			get { return mZoneType; } 
			set { mZoneType = value; } 
		}
	   
		/// <summary>
		/// This is a separate flag: the constructor creates Descriptor whatever this flag is set
		/// to.
		/// </summary>
		[XmlAttribute()]
		[DefaultValue(false)]
		public bool HasDescriptor 
		{ 
			get { return mHasDescriptor; } 
			set { mHasDescriptor = value; } 
		}

		/// <summary>
		/// CBOrder defaults to -1 while CBExpected defaults to 0. As with the other attributes, a
		/// value equal to its default is left out of the output.
		/// </summary>
		[XmlAttribute()]
		[DefaultValue(-1)]
		public int CBOrder 
		{ 
			get { return mCBOrder; } 
			set { mCBOrder = value; } 
		}

		[XmlAttribute()]
		[DefaultValue(0)]
		public int CBExpected 
		{ 
			get { return mCBExpected; } 
			set { mCBExpected = value; } 
		}
	   
		[XmlAttribute()]
		[DefaultValue(RuleExtendedSearch.None)]
		public RuleExtendedSearch ExtendedSearch 
		{ 
			get { return mExtendedSearch; } 
			set { mExtendedSearch = value; } 
		}

		[XmlAttribute()]
		[DefaultValue(-1)]
		public int ZoneTemplateFieldID 
		{ 
			get { return mZoneTemplateFieldID; } 
			set { mZoneTemplateFieldID = value; } 
		}	   
		#endregion
	}

	public class DocumentFieldCollection : System.Collections.CollectionBase
	{
		private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.Rules.DocumentField";

		public DocumentFieldCollection()
		{
		}
		
		public DocumentField this[int index]
		{
			get { return (DocumentField)List[index]; }
			set { List[index] = value; }
		}
		
		public int Add(DocumentField value)
		{
			return List.Add(value);
		}
		
		public int IndexOf(DocumentField value)
		{
			return List.IndexOf(value);
		}
		
		public void Insert(int index, DocumentField value)
		{
			List.Insert(index, value);
		}
		
		public void Remove(DocumentField value)
		{
			List.Remove(value);
		}
		
		public bool Contains(DocumentField value)
		{
			return List.Contains(value);
		}
		
		/// <summary>
		/// The check compares exact runtime types, so a subclass of DocumentField is rejected.
		/// Type.GetType with a namespace-qualified name resolves only types in the calling assembly
		/// or the core library. That works here because the checked class is declared in this same
		/// assembly.
		/// </summary>
		private void CheckType(object value)
		{
			if(value.GetType() != System.Type.GetType(cCollectedType))
				throw new System.ArgumentException("Value must be of type Intuit.Engine.FormRecognition.Recognition.Parse.Rules.DocumentField.", "value");
		}
		
		protected override void OnInsert ( int index, object value )
		{
			CheckType(value);
		}

		protected override void OnRemove ( int index, object value )
		{
			CheckType(value);
		}

		protected override void OnSet ( int index, object oldValue, object newValue )
		{
			CheckType(newValue);
		}
	    
		/// <summary>
		/// CollectionBase calls OnValidate before OnInsert, OnSet or OnRemove, so each item is
		/// type-checked twice per operation.
		/// </summary>
		protected override void OnValidate ( object value )
		{
			CheckType(value);
		}
	}
}
