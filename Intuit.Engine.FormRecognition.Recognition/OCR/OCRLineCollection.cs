using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
    /// <summary>
    /// This class represents a collection of OCRLine objects.
    /// </summary>
    public class OCRLineCollection : System.Collections.CollectionBase, IComparer
    {
        /// <summary>
        /// OnInsert, OnSet and OnValidate compare against this exact type name, so subclasses of
        /// OCRLine are rejected too.
        /// </summary>
        private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.OCR.OCRLine";
        private OCRLineSortCompare mSortCompare;

        #region Constructors
        

        /// <summary>
        /// Constructor with no arguments.
        /// </summary>
        public OCRLineCollection( )
        {
        }

        public OCRLine this[int index]
        {
            get
            {
                return (OCRLine)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// This is a deep copy: each line is cloned, so changes to the copy do not reach this
        /// collection.
        /// </summary>
        public OCRLineCollection Clone( )
        {
            return FilterLines( null );
        }

        public OCRLineCollection FilterLines( OCRLineFilter filter )
        {
            OCRLineCollection retVal = new OCRLineCollection();

            foreach ( OCRLine line in this )
            {
                // A null filter keeps every line.
                if ( filter == null || filter( line ) )
                {
                    retVal.Add( line.Clone( ) );
                }
            }

            return retVal;
        }

        /// <summary>
        /// This function uses a dynamic object (OCRLineSortCompare) to sort a collection of lines by a user defined heuristic.
        /// </summary>
        /// <param name="sortCompare">(OCRLineSortCompare) Delegate (function) pointer for the custom sort</param>
        /// <returns>N/A</returns>
        /// <exception cref="ArgumentNullException">sortCompare is null</exception>
        public void Sort( OCRLineSortCompare sortCompare )
        {
            if ( sortCompare == null )
            {
                throw new ArgumentNullException( "sortCompare" );
            }
            
            // Compare reads mSortCompare, so the field must be set before InnerList.Sort runs. It
            // is cleared afterwards so that no stale delegate remains.
            mSortCompare = sortCompare;
            InnerList.Sort( this );
            mSortCompare = null;
        }

        /// <summary>
        /// Sorts the collection of lines in the passed in using one of the 
        /// four available sorts (Ascending(X,Y), Ascending(Y,X), Descending(X,Y) 
        /// or Descending(Y,X)).
        /// </summary>
        /// <param name="sortOrient">OCRLineSortOrientation enumeration:(AscendingSortXY, AscendingSortYX, DescendingSortXY, DescendingSortyYX)</param>
        public void Sort( OCRLineSortOrientation sortOrient )
        {
            // A value not listed here leaves the collection unsorted without error.
            switch ( sortOrient )
            {
                case OCRLineSortOrientation.AscendingSortXY:
                    Sort( new OCRLineSortCompare( SortAscendingXY ) );
                    break;
                case OCRLineSortOrientation.AscendingSortYX:
                    Sort( new OCRLineSortCompare( SortAscendingYX ) );
                    break;
                case OCRLineSortOrientation.DescendingSortXY:
                    Sort( new OCRLineSortCompare( SortDescendingXY ) );
                    break;
                case OCRLineSortOrientation.DescendingSortyYX:
                    Sort( new OCRLineSortCompare( SortDescendingYX ) );
                    break;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Wraps CollectionBase Add method and adds the passed in OCRLine object to collection.
        /// </summary>
        /// <param name="value">OCRLine object</param>
        /// <returns>zero based index of the added OCRLine object</returns>
        public int Add( OCRLine value )
        {
            return( List.Add( value ) );
        }

        /// <summary>
        /// Wraps CollectionBase IndexOf method and returns zero based array index if value is in collection.
        /// </summary>
        /// <param name="value">OCRLine Object</param>
        /// <returns>zero based index value of passed in OCRLine object in collection</returns> 
        public int IndexOf( OCRLine value )
        {
            return( List.IndexOf( value) );
        }

        /// <summary>
        /// Wraps CollectionBase Insert method and inserts OCRLine object into collection at specified
        /// zero based index into array.
        /// </summary>
        /// <param name="index">Zero based index of where to place OCRLine value</param>
        /// <param name="value">OCRLine object</param>
        /// <returns>N/A</returns>
        public void Insert( int index, OCRLine value )
        {
            List.Insert( index, value );
        }
        
        /// <summary>
        /// Wraps CollectionBase Remove method and removes OCRLine object from collection.
        /// </summary>
        /// <param name="value">OCRLine object</param>
        /// <returns>N/A</returns>
        public void Remove( OCRLine value )
        {
            List.Remove( value );
        }

        /// <summary>
        /// Wraps CollectionBase Contains method.
        /// </summary>
        /// <param name="value">OCRLine object</param>
        /// <returns>true if value is in collection: else false</returns>
        public bool Contains( OCRLine value )
        {
            return List.Contains( value );
        }
        #endregion

        #region Public Overrides
        /// <summary>
        /// This method performs an actions prior to inserting an object 
        /// in the collection.
        /// </summary>
        /// <param name="index">0 based index to insert item</param>
        /// <param name="value">Field object</param>
        protected override void OnInsert( int index, Object value )
        {
            // The check uses GetType on value, so a null value throws NullReferenceException
            // before the type test.
            if ( value.GetType( ) != System.Type.GetType( cCollectedType ) )
            {
                throw new ArgumentException( "value must be of type OCRLine.", "value" );
            }
        }

        /// <summary>
        /// This method performs an actions prior to removing an object 
        /// in the collection.
        /// </summary>
        /// <param name="index">0 based index to insert item</param>
        /// <param name="value">OCRLine object</param>
        protected override void OnRemove( int index, Object value )
        {
            if ( value.GetType( ) != System.Type.GetType( cCollectedType ) )
            {
                throw new ArgumentException( "value must be of type OCRLine.", "value" );
            }
        }

        /// <summary>
        /// This method performs an actions when setting a value in the collection.
        /// </summary>
        /// <param name="index">0 based index to insert item</param>
        /// <param name="oldValue">Field object</param>
        /// <param name="newValue">new OCRLine object</param>
        protected override void OnSet( int index, Object oldValue, Object newValue )
        {
            if ( newValue.GetType( ) != System.Type.GetType( cCollectedType ) )
            {
                throw new ArgumentException( "newValue must be of type OCRLine.", "newValue" );
            }
        }

        /// <summary>
        /// Performs additional custom processes when validating a value.
        /// </summary>
        /// <param name="value">OCRLine object</param>
        protected override void OnValidate( Object value )
        {
            if ( value.GetType( ) != System.Type.GetType( cCollectedType ) )
            {
                throw new ArgumentException( "value must be of type OCRLine." );
            }
        }
        #endregion

        #region IComparer Members
        /// <summary>
        /// Method of the IComparer interface that will compare two elements that must be of OCRLine type.
        /// </summary>
        /// <param name="x">First OCRLine type object to be compared</param>
        /// <param name="y">Second OCRLine type object to be compared</param>
        /// <returns>Standard compare integer results.  Positive, Negative or Zero</returns>
        public int Compare( object x, object y )
        {
        	// The null checks are for items that might not be in a cell collection because of an exception that may have occured
        	OCRLine xLine = (OCRLine)x;
        	OCRLine yLine = (OCRLine)y;
        	
        	// If both are null, the result is -1. Null items sort ahead of every line.
        	if (xLine == null)
        	    return -1;
        	if (yLine == null)
        	    return 1;
        	    
        	return mSortCompare(xLine, yLine);
        }
        #endregion

        #region static Methods
        private static int SortAscendingXY( OCRLine rl1, OCRLine rl2 )
        {
            int retVal = rl1.StartX - rl2.StartX;

            // Starts within 25 of each other compare equal. For example, StartX 100 and 120 tie.
            // ArrayList.Sort is not stable, so tied lines may end in any order. Chains such as
            // 100, 120, 140 are not transitive, and the resulting order may differ between runs
            // with different input order.
            if ( Math.Abs( retVal ) <= OCRConsts.CloseEnough )
            {
                retVal = 0;
            }

            return retVal;
        }

        private static int SortAscendingYX( OCRLine rl1, OCRLine rl2 )
        {
            int retVal = rl1.StartY - rl2.StartY;

            if ( Math.Abs( retVal ) <= OCRConsts.CloseEnough )
            {
                retVal = 0;
            }

            return retVal;
        }

        private static int SortDescendingXY( OCRLine rl1, OCRLine rl2 )
        {
            int retVal = rl2.StartX - rl1.StartX;

            if ( Math.Abs( retVal ) <= OCRConsts.CloseEnough )
            {
                retVal = 0;
            }

            return retVal;
        }

        private static int SortDescendingYX( OCRLine rl1, OCRLine rl2 )
        {
            // Unlike the other three sorts, this one keys on EndY. It orders lines bottom-up by
            // their lower or later end.
            int retVal = rl2.EndY - rl1.EndY;

            if ( Math.Abs( retVal ) <= OCRConsts.CloseEnough )
            {
                retVal = 0;
            }

            return retVal;
        }

        #endregion
    }
}
