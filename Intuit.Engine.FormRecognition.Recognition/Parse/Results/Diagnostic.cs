/*
 * Holds the XML-serializable result of recognizing one document. RecognitionResult carries the
 * document's IDs and names, image file details, confidence, fields and diagnostics, and saves or
 * loads itself through SerializeHelper. Diagnostic is one message with a type, item ID, line and
 * scope. Diagnostics is a CollectionBase whose change hooks accept only exact Diagnostic
 * instances. Clone and CopyTo copy messages into another collection without sharing instances.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Results
{
	public class Diagnostic
	{
        public const string ElementName = "Diagnostic";
	    private string mText;
        private string mItemID;
        /// <summary>
        /// A new diagnostic is informational, applies to a field and has Line -1 until set.
        /// </summary>
        private DiagnosticType mType = DiagnosticType.Information;
        private int mLine = -1;
        private DiagnosticApplicableTo mApplyTo = DiagnosticApplicableTo.Field;
	    public Diagnostic()
	    {
	    
	    }

        /// <summary>
        /// Every field is a string, enum or int, so the copy shares no mutable state with the
        /// original.
        /// </summary>
        public Diagnostic Clone()
        {
            Diagnostic clone = new Diagnostic();
            clone.Text = this.Text;
            clone.Type = this.Type;
            clone.ItemID = this.ItemID;
            clone.mLine = this.Line;
            clone.ApplyTo = this.ApplyTo;

            return clone;
        }


        [XmlAttribute]
        public DiagnosticType Type 
        {
            get
            {
                return mType;
            }
            set
            {
                mType = value;
            }
        }

        [XmlAttribute]
        public string Text
        {
            get
            {
                return mText;
            }
            set
            {
                mText = value;
            }
        }

        [XmlAttribute]
        public string ItemID
        {
            get
            {
                return mItemID;
            }
            set
            {
                mItemID = value;
            }
        }
        
        [XmlAttribute]
        public int Line
            {
            get
                {
                return mLine;
                }
            set
                {
                mLine = value;
                }
            }
  
        /// <summary>
        /// With this default, XmlSerializer leaves ApplyTo out of the XML when it is Field, and the
        /// field initializer restores Field on load.
        /// </summary>
        [XmlAttribute]
		[DefaultValue(DiagnosticApplicableTo.Field)]
        public DiagnosticApplicableTo ApplyTo
            {
            get
                {
                return mApplyTo;
                }
            set
                {
                mApplyTo = value;
                }
            }
    }

    public class Diagnostics : CollectionBase
	{
        private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.Results.Diagnostic";

		public Diagnostics()
		{
		
		}

        /// <summary>
        /// Appends a clone of each item without clearing target, so entries already in target stay
        /// ahead of the copies.
        /// </summary>
        public void CopyTo( Diagnostics target )
        {
            for ( int x=0; x<this.Count; x++)
            {
                Diagnostic clone = ( (Diagnostic) this.List[x]).Clone();
                target.Add( clone );    
            }
        }

        /// <summary>
        /// Writes go through List, so OnSet and OnValidate type-check the new value.
        /// </summary>
        public Diagnostic this[int index] 
        {
            get 
            {
                return (Diagnostic)List[index]; 
            }
            set 
            {
                List[index] = value;
            }
        }

        public int Add(Diagnostic value) 
        {
            return List.Add(value);
        }        
        
        public int IndexOf(Diagnostic value) 
        {
            return List.IndexOf(value);
        }
        
        public void Insert(int index, Diagnostic value) 
        {
            List.Insert(index, value);
        }
        
        public void Remove(Diagnostic value) 
        {
            List.Remove(value);
        }
        
        public bool Contains(Diagnostic value) 
        {
            return List.Contains(value);
        }
		
		/// <summary>
		/// Compares exact types, so a subclass of Diagnostic is rejected too, and a null value
		/// fails because GetType is called on it.
		/// </summary>
		private void CheckType( Object value )
		{
			if ( value.GetType() != Type.GetType(cCollectedType) )
			{
				throw new ArgumentException("Value must be of type " +
					cCollectedType + ".", "value");
			}
		}
        
        //
        //	To validate the values for the collection use the OnInsert, OnRemove, OnValidate and OnSet
        //
        protected override void OnInsert(int index, Object value) 
		{
			// CollectionBase calls these hooks for changes made through List, so Add, Insert,
			// Remove and the indexer setter are all type-checked.
			CheckType( value );
		}
        
		protected override void OnRemove(int index, object value) 
		{
			CheckType( value );
		}

		protected override void OnSet(int index, object oldValue, object newValue) 
		{
			CheckType( newValue );
		}
		
		protected override void OnValidate(Object value) 
		{
			CheckType( value );
		}
		}
	}

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Results
{
    [XmlRoot(Namespace="", IsNullable=false)]
	public class RecognitionResult
	{
		/// <summary>
		/// Each ID and name starts as ResultConst.UndefinedID, which SetIdentifies tests for, and
		/// the file names start as empty strings.
		/// </summary>
		private string mDocumentID = string.Empty;
        private string mEntityID = ResultConst.UndefinedID;
        private string mEntityName = ResultConst.UndefinedID;
        private string mIssuerID = ResultConst.UndefinedID;
        private string mIssuerName = ResultConst.UndefinedID;
	    private string mSourceImageFileName = string.Empty;
        private string mOutputImageFileName = string.Empty;
	    private int    mSourceImagePage     = 0;
        private int    mConfidence          = 0;
        private Diagnostics mDiagnostics = null;
        private ResultFields mFields = null;

		/// <summary>
		/// Both collections are exposed only through getters, so they are never null, and
		/// XmlSerializer fills them by adding to them on load.
		/// </summary>
		public RecognitionResult()
		{
		    mDiagnostics = new Diagnostics();
            mFields = new ResultFields();
		}

        public void Save( String fileName)
            {            
            SerializeHelper.Serialize( fileName, this );
            }
        
        /// <summary>
        /// The as cast yields null instead of throwing if the deserialized object is not a
        /// RecognitionResult.
        /// </summary>
        public static RecognitionResult Load( String fileName)
            {
            return SerializeHelper.Deserialize( fileName, typeof(RecognitionResult) ) as RecognitionResult;
            }

        /// <summary>
        /// IDs are first-wins and names last-wins: with EntityID still undefined, a call with 123
        /// sets it and a later call with 456 is ignored, while every EntityName call overwrites.
        /// None does nothing, and any other enum value throws ArgumentException.
        /// </summary>
        public void SetIdentifies( RuleIdentifies identifies, String fieldValue)
        {
            switch (identifies)
            {
                case RuleIdentifies.None:
                    break;
                    
                case RuleIdentifies.EntityID:
                    if (this.EntityID == ResultConst.UndefinedID) EntityID = fieldValue;
                    break;

                case RuleIdentifies.EntityName:
                    EntityName = fieldValue;
                    break;
                    
                case RuleIdentifies.IssuerID:
                    if (this.IssuerID == ResultConst.UndefinedID) IssuerID = fieldValue;
                    break;

                case RuleIdentifies.IssuerName:
                    IssuerName = fieldValue;
                    break;

                default:
                    throw new ArgumentException("RecognitionResult.SetIdentifies received unhandled enumeration value.", "identifies");
            }
        }

        [XmlAttribute]
		public string DocumentID
		    {
		    get    
		        {
                return mDocumentID;
		        }
            set
                {
                mDocumentID = value;
                }
		    }
        [XmlAttribute]
        public string EntityID
            {
            get    
                {
                return mEntityID;
                }
            set
                {
                mEntityID = value;
                }
            }

        [XmlAttribute]
        public string EntityName
            {
            get    
                {
                return mEntityName;
                }
            set
                {
                mEntityName = value;
                }
            }
        [XmlAttribute]
        public string IssuerID
            {
            get    
                {
                return mIssuerID;
                }
            set
                {
                mIssuerID = value;
                }
            }

        [XmlAttribute]
        public string IssuerName
            {
            get    
                {
                return mIssuerName;
                }
            set
                {
                mIssuerName = value;
                }
            }
        [XmlAttribute]
        public int Confidence
		    {
		    get    
		        {
                return mConfidence;
		        }
            set
                {
                mConfidence = value;
                }
		    }
        [XmlAttribute]
        public string SourceImageFileName
		    {
		    get    
		        {
                return mSourceImageFileName;
		        }
            set
                {
                mSourceImageFileName = value;
                }
		    }
        [XmlAttribute]
        public string OutputImageFileName
            {
            get    
                {
                return mOutputImageFileName;
                }
            set
                {
                mOutputImageFileName = value;
                }
            }
        [XmlAttribute]
        public int SourceImagePage
		    {
		    get    
		        {
                return mSourceImagePage;
		        }
            set
                {
                mSourceImagePage = value;
                }
		    }
        
        /// <summary>
        /// Each diagnostic is written inline as a repeated Diagnostic element, with no wrapper
        /// around the collection.
        /// </summary>
        [XmlElement("Diagnostic")]
        public Diagnostics Diagnostics
		    {
		    get    
		        {
                return mDiagnostics;
		        }
		    }
        
        /// <summary>
        /// Fields are written the same way, as repeated Field elements.
        /// </summary>
        [XmlElement("Field")]
        public ResultFields Fields
            {
            get    
                {
                return mFields;
                }
            }
    }
}
