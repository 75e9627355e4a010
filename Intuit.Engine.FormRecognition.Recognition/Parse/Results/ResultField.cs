/*
 * Describes one recognized field for XML output: its ID, confidence, zone region and values, plus
 * a FieldFound flag that is kept in memory only. ResultFields holds such fields, and its change
 * hooks reject any object that is not exactly a ResultField. FindByID looks a field up by ID.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Results
{
	public class ResultField
	{
        public const string ElementName = "Field";
	    private string       mID = string.Empty;
	    /// <summary>
	    /// A new field starts at ConfidenceHelper's maximum data confidence rather than zero.
	    /// </summary>
	    private int          mFieldConfidence = ConfidenceHelper.MaxDataConfidence;
	    private ResultValues mValues = null;
	    private ResultZoneRegion mZoneRegion = null;
        private bool mFieldFound = false;

        
	    /// <summary>
	    /// Region and values are exposed without setters, so they are never null, and XmlSerializer
	    /// fills them in place on load.
	    /// </summary>
	    public ResultField()
	    {
            mZoneRegion = new ResultZoneRegion();
            mValues = new ResultValues();
	    }
	   
        [XmlAttribute]
		public string ID
		    {
		    get    
		        {
                return mID;
		        }
		    set
		        {
                mID = value;
		        }
		    }
        [XmlAttribute]
        public int FieldConfidence
		    {
		    get    
		        {
                return mFieldConfidence;
		        }
		    set
		        {
                mFieldConfidence = value;
		        }
		    }
        
        [XmlElement("ZoneRegion")]
        public ResultZoneRegion ZoneRegion
            {
            get    
                {
                return mZoneRegion;
                }
            }

        [XmlElement("Value")]
        public ResultValues Values
            {
            get    
                {
                return this.mValues;
                }
            }

        /// <summary>
        /// Not written to XML, so a field loaded from a file reports false.
        /// </summary>
        [XmlIgnore]
        public bool FieldFound
		    {
		    get    
		        {
                return this.mFieldFound;
		        }
		    set
		        {
                this.mFieldFound = value;
		        }
		    }
    }

    public class ResultFields : CollectionBase
    {
        private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.Results.ResultField";
      
        public ResultFields()
        {
        
        }

        public ResultField this[int index] 
        {
            get 
            {
                return (ResultField)List[index]; 
            }
            set 
            {
                List[index] = value;
            }
        }

        public int Add(ResultField value) 
        {
            return List.Add(value);
        }        
        
        public int IndexOf(ResultField value) 
        {
            return List.IndexOf(value);
        }
        
        public void Insert(int index, ResultField value) 
        {
            List.Insert(index, value);
        }
        
        public void Remove(ResultField value) 
        {
            List.Remove(value);
        }
        
        public bool Contains(ResultField value) 
        {
            return List.Contains(value);
        }
        
        
        /// <summary>
        /// A linear scan returning the first field whose ID matches exactly, including case, or
        /// null when none does or the collection is empty.
        /// </summary>
        public ResultField FindByID(string ID) 
        {
            foreach ( ResultField field in List )
            {
                if ( field.ID == ID ) return field;
            }
            return null;
        }


        /// <summary>
        /// Exact type comparison, so subclasses are rejected too.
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
