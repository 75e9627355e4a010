/*
 * Holds an ordered list of IOCRUserZone objects in CollectionBase's inner list, read and written
 * by index. The typed Add, Insert and indexer setter keep each element an IOCRUserZone, and the
 * cast in the getter depends on that.
 */
using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
	public class OCRUserZones :  System.Collections.CollectionBase, IOCRUserZones
	{
		private const string cCollectedType = "Intuit.Engine.FormRecognition.OCRSDKAccess.IOCRUserZone";

		
		public OCRUserZones()
		{
		}

        public int Add(IOCRUserZone value)
        {
            return(List.Add(value));
        }
		
        public int IndexOf(IOCRUserZone value)
        {
            return(List.IndexOf(value));
        }
		
        public void Insert(int index, IOCRUserZone value)
        {
            // Valid indexes run from 0 to Count; inserting at 0 in a two-item list moves the old
            // items to 1 and 2.
            List.Insert(index, value);
        }
		
        public void Remove(IOCRUserZone value)
        {
            List.Remove(value);
        }
		
        public bool Contains(IOCRUserZone value)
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
        /// Left empty, so null zones are accepted.
        /// </summary>
        protected override void OnValidate(Object value)
        {
        }
        public IOCRUserZone this[int indx]
        {
            get 
            {
                return ((IOCRUserZone)List[indx]); 
            }
            
            set 
            {
                List[indx]=value;
            }
        }	
	}
}
