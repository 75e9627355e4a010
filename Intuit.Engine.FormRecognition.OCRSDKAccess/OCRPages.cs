/*
 * Holds an ordered list of IOCRPage objects and owns their disposal. ClearPages disposes each page
 * and then empties the list. Dispose() runs ClearPages once through the Dispose(bool) pattern,
 * while the finalizer passes false and leaves the pages alone.
 */
using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    public class OCRPages :  System.Collections.CollectionBase, IOCRPages, IDisposable 
    {
        #region Public API
        public OCRPages()
        {
        }
        ~OCRPages()
        {
            // Passes false because other managed objects, the pages included, may already have
            // been finalized, so they are not touched here.
            Dispose(false);
        }

        public int Add(IOCRPage value)
        {
            return(List.Add(value));
        }
		
        public int IndexOf(IOCRPage value)
        {
            return(List.IndexOf(value));
        }
		
        public void Insert(int index, IOCRPage value)
        {
            List.Insert(index, value);
        }
		
        public void Remove(IOCRPage value)
        {
            // Removes without disposing; only ClearPages disposes pages, so a removed page is left
            // for the caller to release.
            List.Remove(value);
        }
		
        public bool Contains(IOCRPage value)
        {
			return(List.Contains(value));
        }

        public void ClearPages()
        {
            foreach( IOCRPage page in this.List)
                page.Dispose();
            // Emptied after the loop so that each page is disposed before the list drops its
            // reference to it.
            this.List.Clear();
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
        public IOCRPage this[int indx]
        {
            get 
            {
                return ((IOCRPage)List[indx]); 
            }
            
            set 
            {
                List[indx]=value;
            }
        }	
        #endregion
        #region IDisposable Implementation

        bool mDisposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if( !this.mDisposed )
            {
                if( disposing )
                {
                    ClearPages();
                }
            }
            // Set on every call, so a second Dispose() finds it true and skips ClearPages.
            mDisposed = true;
        }
        #endregion
    }
}
