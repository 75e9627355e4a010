/*
 * Holds one extracted text value with its original text, a descriptor, two confidence scores and a
 * line number, all serialized as XML attributes. ResultValues is a CollectionBase list that
 * rejects any element whose runtime type is not exactly ResultValue: every CollectionBase hook
 * calls CheckType. CopyTo appends Clone results to another collection, so the target gets new
 * objects. The Value and OriginalValue setters each fill the other while it is empty, so the order
 * in which they are assigned decides the outcome.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Results
{
	/// <summary>
	/// A single extracted value, which keeps the first text it was given alongside any later edits.
	/// </summary>
	public class ResultValue
	{
        public const string ElementName = "Value";
		private string mValue = string.Empty;
		/// <summary>
		/// Starts empty, so the first Value set fills it. Setting Value to "" leaves it empty, and
		/// a later "A" then fills it.
		/// </summary>
		private string mOriginalValue = string.Empty;
		private string mDescriptor = string.Empty;
		/// <summary>
		/// Field initializers bypass the setters' clamping; both confidences start at the maximum.
		/// </summary>
		private int mDataConfidence = ConfidenceHelper.MaxDataConfidence;
		private int mDescriptorConfidence = ConfidenceHelper.MaxDataConfidence;
        /// <summary>
        /// Nothing limits this value; negative or zero lines are stored as given.
        /// </summary>
        private int mLine = 1;

		public ResultValue()
		    {
		    }

        /// <summary>
        /// Line and DescriptorConfidence are not copied, so a clone gets 1 and 100 for them.
        /// </summary>
        public ResultValue Clone()
            {
            ResultValue clone = new ResultValue();
            // Value is assigned first, so OriginalValue is briefly set to it. The next line then
            // overwrites it with the source's own OriginalValue, even an empty one.
            clone.Value = this.Value;
            clone.OriginalValue = this.OriginalValue;
            clone.Descriptor = this.Descriptor;
            clone.DataConfidence = this.DataConfidence;

            return clone;
            }

        [XmlAttribute]
        public string Value
		    {
		    get    
		        {
                return mValue;
		        }
		    set
		        {
                mValue = value;
                // Value and OriginalValue each fill the other while it is empty. Setting Value "A"
                // and then "B" leaves OriginalValue as "A".
                if ( mOriginalValue == String.Empty || mOriginalValue == null)
                    {
                    mOriginalValue = mValue;
                    }
		        }
		    }
        [XmlAttribute]
        public string OriginalValue
            {
            get    
                {
                return mOriginalValue;
                }
            set
                {
                mOriginalValue = value;
                // Mirrors the Value setter. Setting OriginalValue to "A" while Value is empty
                // makes Value "A"; if Value is already "B", only OriginalValue changes.
                if ( mValue == String.Empty || mValue == null )
                    {
                    mValue = mOriginalValue;
                    }
                }
            }
        [XmlAttribute]
        public int DataConfidence
		    {
		    get    
		        {
                return mDataConfidence;
		        }
            set
                {
                // The value is clamped to the range 0 to 100, so -5 becomes 0 and 150 becomes 100.
                mDataConfidence = Math.Min( Math.Max(ConfidenceHelper.MinDataConfidence, value), ConfidenceHelper.MaxDataConfidence );
                }
		    }
        [XmlAttribute]
        public int DescriptorConfidence
            {
            get    
                {
                return mDescriptorConfidence;
                }
            set
                {
                // Uses the same MinDataConfidence and MaxDataConfidence bounds as DataConfidence.
                mDescriptorConfidence = Math.Min( Math.Max(ConfidenceHelper.MinDataConfidence, value), ConfidenceHelper.MaxDataConfidence );
                }
            }
        [XmlAttribute]
        public string Descriptor
            {
            get    
                {
                return mDescriptor;
                }
            set
                {
                mDescriptor = value;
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
    }

    /// <summary>
    /// Accepts only exact ResultValue instances.
    /// </summary>
    public class ResultValues : CollectionBase
    {
        private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.Results.ResultValue";
         
        public ResultValues()
	    {		
		}

        public ResultValue this[int index] 
        {
            get 
            {
                return (ResultValue)List[index]; 
            }
            set 
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Appends clones into target without clearing it first.
        /// </summary>
        public void CopyTo( ResultValues target )
        {
            for ( int x=0; x<this.Count; x++)
            {
                // The cast holds because CheckType runs on every insert and set, so each stored
                // element is a ResultValue.
                ResultValue clone = ( (ResultValue) this.List[x]).Clone();
                target.Add( clone );    
            }
        }

        public int Add(ResultValue value) 
        {
            return List.Add(value);
        }        
        
        public int IndexOf(ResultValue value) 
        {
            return List.IndexOf(value);
        }
        
        public void Insert(int index, ResultValue value) 
        {
            List.Insert(index, value);
        }
        
        public void Remove(ResultValue value) 
        {
            List.Remove(value);
        }
        
        public bool Contains(ResultValue value) 
        {
            return List.Contains(value);
        }
		
		private void CheckType( Object value )
		{
			// The exact type comparison also rejects subclasses of ResultValue. A null value
			// throws a NullReferenceException from GetType, not an ArgumentException.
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
		
        /// <summary>
        /// CollectionBase calls OnValidate before the specific hooks on insert, set and remove, so
        /// each element is checked twice per operation.
        /// </summary>
        protected override void OnValidate(Object value) 
        {
		    CheckType( value );
        }
     }
}
