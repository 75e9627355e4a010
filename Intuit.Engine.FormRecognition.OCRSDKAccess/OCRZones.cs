/*
 * Holds an ordered list of IOCRZone objects in CollectionBase's inner list, read and written by
 * index, with the typed members keeping each element an IOCRZone.
 */
using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
	public class OCRZones :  System.Collections.CollectionBase, IOCRZones
	{

		private const string cCollectedType = "Intuit.Engine.FormRecognition.OCRSDKAccess.IOCRZone";

		
		public OCRZones()
		{
		}

        public int Add(IOCRZone value)
        {
            return(List.Add(value));
        }
		
        public int IndexOf(IOCRZone value)
        {
            // Returns -1 when the zone is absent; matching uses Equals, which compares references
            // unless the zone type overrides it.
            return(List.IndexOf(value));
        }
		
        public void Insert(int index, IOCRZone value)
        {
            List.Insert(index, value);
        }
		
        public void Remove(IOCRZone value)
        {
            // Throws ArgumentException when the zone is not in the list, so check Contains first
            // if it may be absent.
            List.Remove(value);
        }
		
        public bool Contains(IOCRZone value)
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

        protected override void OnValidate(Object value)
        {
        }
        public IOCRZone this[int indx]
        {
            get 
            {
                return ((IOCRZone)List[indx]); 
            }
            
            set 
            {
                List[indx]=value;
            }
        }	
	}
}
