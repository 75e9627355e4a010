/*
 * Holds an ordered list of IOCRLine objects in CollectionBase's inner list, addressed by index.
 * The typed Add, Insert and indexer setter keep every element an IOCRLine, and the cast in the
 * getter depends on that.
 */
using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    public class OCRLines :System.Collections.CollectionBase, IOCRLines
    {
        public OCRLines() { }

        public int Add(IOCRLine value)
        {
            // Returns the new element's index: 0 for the first Add on an empty list, then 1.
            return(List.Add(value));
        }
		
        public int IndexOf(IOCRLine value)
        {
            return(List.IndexOf(value));
        }
		
        public void Insert(int index, IOCRLine value)
        {
            List.Insert(index, value);
        }
		
        public void Remove(IOCRLine value)
        {
            List.Remove(value);
        }
		
        public bool Contains(IOCRLine value)
        {
            return(List.Contains(value));
        }

        protected override void OnInsert(int index, Object value)
        {
        }

        protected override void OnRemove(int index, Object value)
        {
        }

        protected override void OnSet(int index, Object oldValue, Object newValue)
        {
        }

        /// <summary>
        /// Left empty, so the base check that rejects null is dropped and null lines are accepted.
        /// </summary>
        protected override void OnValidate(Object value)
        {
        }
        public IOCRLine this[int indx]
        {
            get 
            {
                return ((IOCRLine)List[indx]); 
            }
            
            set 
            {
                List[indx]=value;
            }
        }
    }
}
