#region Using Directives
using System;
using System.Drawing;

using Intuit.Engine.FormRecognition.OCRSDKAccess;
#endregion

namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
    /// <summary>
    /// This class represents a line within a form.
    /// </summary>
    public class OCRLine
    {
        /// <summary>
        /// Copies the five values once; later changes to the source line do not reach this object.
        /// </summary>
        public OCRLine( IOCRLine line )
            : this( line.StartX, line.StartY, line.EndX, line.EndY, line.Width )
        {
        }

        public OCRLine( Point xy1, Point xy2, int width )
            : this( xy1.X, xy1.Y, xy2.X, xy2.Y, width )
        {
        }

        /// <summary>
        /// Nothing orders the points, so StartX may exceed EndX. The checks below that compare
        /// StartX with EndX take Start as the left or top end.
        /// </summary>
        public OCRLine( int startX, int startY, int endX, int endY, int width )
        {
            m_StartX = startX;
            m_StartY = startY;
            m_EndX = endX;
            m_EndY = endY;
            m_Width = width;
        }

        /// <summary>
        /// Clone is a full copy because every field is an int. The collection's Clone and
        /// FilterLines rely on this so that callers can extend copies without touching the
        /// originals.
        /// </summary>
        public OCRLine Clone( )
        {
            return new OCRLine( m_StartX, m_StartY, m_EndX, m_EndY, m_Width );
        }
        #region Public Properties
        /// <summary>
        /// Returns the coordinate point x1,y1 as a Point object.
        /// </summary>
        /// <value>xy1 Point (StartX, StartY)</value>
        public Point StartPoint
        {
            get
            {
                return new Point( m_StartX, m_StartY );
            }
        }

        /// <summary>
        /// Returns the coordinate point x2,y2 as a Point object.
        /// </summary>
        /// <value>End Point Object (x2,y2)</value>
        public Point EndPoint
        {
            get
            {
                return new Point( m_EndX, m_EndY );
            }
        }

        /// <summary>
        /// Retrieves the value of the passed in line coordinate value.
        /// </summary>
        /// <param name="lnCoord">OCRLineCoordinate value (Valid Values are StartX, EndX, StartY and EndY)</param>
        /// <returns></returns>
        public int CoordinateValue( OCRLineCoordinate lnCoord )
        {
            switch ( lnCoord )
            {
                case OCRLineCoordinate.StartX:
                    return m_StartX;

                case OCRLineCoordinate.EndX:
                    return m_EndX;

                case OCRLineCoordinate.StartY:
                    return m_StartY;

                case OCRLineCoordinate.EndY:
                    return m_EndY;

                default:
                    throw new InvalidOperationException( String.Format( "Unhandled coordinate value type {0}.", lnCoord.ToString( ) ) );
            }
        }

        /// <summary>
        /// Retrieves a point value based upon the passed in line coordinate structure.
        /// </summary>
        /// <param name="lnCoord">OCRLineCoordinate value (Valid Values are StartX, EndX, StartY and EndY)</param>
        /// <returns></returns>
        public Point PointByOCRLineCoordinate( OCRLineCoordinate lnCoord )
        {
            // StartX and StartY both select the start point, and EndX and EndY both select the end
            // point. The creator uses this to join the near ends of lines on one side.
            switch ( lnCoord )
            {
                case OCRLineCoordinate.StartX:
                case OCRLineCoordinate.StartY:
                    return new Point( m_StartX, m_StartY );

                case OCRLineCoordinate.EndX:
                case OCRLineCoordinate.EndY:
                    return new Point( m_EndX, m_EndY );

                default:
                    throw new InvalidOperationException( String.Format( "Unhandled coordinate value type {0}.", lnCoord.ToString( ) ) );
            }
        }

        /// <summary>
        /// Compares two lines based upon a defined set of criteria.
        /// </summary>
        /// <param name="line">OCRLine object</param>
        /// <param name="lnCoord">OCRLineCoordinate enumeration</param>
        /// <param name="compareType">OCRLineCompareType enumeration</param>
        /// <returns></returns>
        public bool CompareOCRLineCoordinate( OCRLine line, OCRLineCoordinate lnCoord, OCRLineCompareType compareType )
        {
            // Compares only the one coordinate named by lnCoord. For example, Less with StartX is
            // true when this line starts left of the given line.
            switch ( compareType )
            {
                case OCRLineCompareType.Greater:
                    return ( this.CoordinateValue( lnCoord ) > line.CoordinateValue( lnCoord ) );

                case OCRLineCompareType.GreaterOrEqual:
                    return ( this.CoordinateValue( lnCoord ) >= line.CoordinateValue( lnCoord ) );

                case OCRLineCompareType.Less:
                    return ( this.CoordinateValue( lnCoord ) < line.CoordinateValue( lnCoord ) );

                case OCRLineCompareType.LessOrEqual:
                    return ( this.CoordinateValue( lnCoord ) <= line.CoordinateValue( lnCoord ) );
                default:
                    throw new InvalidOperationException( String.Format( "Unhandled compare type {0}.", compareType.ToString( ) ) );
            }
        }   
        /// <summary>
        /// Length navigation operator returns length of sloping line by calculating the hypotenuse value of slope (x,y).
        /// </summary>
        public int Length
        {
            // Uses the Euclidean length, rounded by Convert.ToInt32. For example, (0,0) to (3,4)
            // gives 5. The sum of squares is int arithmetic, so very large coordinates would
            // overflow.
            get
            {
                int a = m_EndX - m_StartX;
                int b = m_EndY - m_StartY;

                return Convert.ToInt32( Math.Sqrt( a * a + b * b ) );
            }
        }

        /// <summary>
        /// Determines whether the widest vertical extents of two lines are in range.
        /// </summary>
        /// <param name="testLine">OCRLine object</param>
        /// <returns>bool true if vertical edges of line are within plus or minus 25 of current line: else false</returns>
        /// <exception cref="ArgumentNullException">Thrown if testLine is null</exception>
        public bool IntersectsVertically( OCRLine testLine )
        {
            // Tests this line, read as horizontal, against a vertical testLine. testLine.StartX
            // must fall within this line's X span widened by 25. This line's StartY must be no
            // higher than testLine.StartY - 25, and its EndY no lower than testLine.EndY + 25. For
            // example, this line (100,200)-(400,200) and testLine (390,150)-(390,300) give true.
            if ( testLine == null )
            {
                throw new ArgumentNullException( "testLine" );
            }

            if (( StartX - OCRConsts.CloseEnough) <= testLine.StartX && (EndX + OCRConsts.CloseEnough) >= testLine.StartX && 
                (testLine.StartY - OCRConsts.CloseEnough) <= StartY && (testLine.EndY + OCRConsts.CloseEnough) >= EndY )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the widest horizontal extents of two lines are in range.
        /// </summary>
        /// <param name="testLine">OCRLine object</param>
        /// <returns>bool true if horizontal edges of line are within plus or minus 25 of current line: else false</returns>
        public bool IntersectsHorizontally( OCRLine testLine )
        {
            // This is the mirror of IntersectsVertically for a vertical line tested against a
            // horizontal testLine. testLine.StartY must fall within this line's Y span ±25, and
            // this line's X ends must lie within testLine's X span ±25. There is no null check
            // here, so a null testLine throws NullReferenceException.
            if ( ( StartY - OCRConsts.CloseEnough ) <= testLine.StartY && ( EndY + OCRConsts.CloseEnough ) >= testLine.StartY
                && ( testLine.StartX - OCRConsts.CloseEnough ) <= StartX && ( testLine.EndX + OCRConsts.CloseEnough ) >= EndX )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The method picks the test by this line's orientation, so testLine is expected to run the
        /// other way. A diagonal line falls to the horizontal-extent test.
        /// </summary>
        public bool Intersects( OCRLine testLine )
        {
            if ( this.LineOrient == OCRLineOrientation.Horizontal )
            {
                return IntersectsVertically( testLine );
            }
            else
            {
                return IntersectsHorizontally( testLine );
            }
        }

        public bool ReallyCloseToBothLines( OCRLine line1, OCRLine line2 )
        {
            if ( this.IntersectsVertically( line1 ) && this.IntersectsVertically( line2 ) )
            {
                return true;
            }
            // Either line hit is enough when this line is at least half as long as the gap
            // between the two lines.
            if ( ( this.IntersectsVertically( line1 ) || this.IntersectsVertically( line2 ) ) && ( this.EndX - this.StartX ) >= ( line2.StartX - line1.EndX ) * .5 )
            {
                return true;
            }
            
         
            return false;
        }
        
        /// <summary>
        /// Formats line information into string for output (i.e. "x1.y1.x2.y2-Orientation")
        /// </summary>
        /// <returns>Formatted string:</returns>
        public override string ToString( )
        {
            string lnOrient;

            if ( this.LineOrient == OCRLineOrientation.Horizontal )
                lnOrient = "H";
            else if ( this.LineOrient == OCRLineOrientation.Vertical )
                lnOrient = "V";
            else
                lnOrient = "D";

            return String.Format( "{0}.{1}.{2}.{3}-{4}", m_StartX, m_StartY, m_EndX, m_EndY, lnOrient );
        }

        /// <summary>
        /// Returns line details as a string in the format (x1.y1.x2.y2-Orientation).
        /// </summary>
        public string CoordsAsString
        {
            get
            {
                return ToString( );
            }
        }

        /// <summary>
        /// Compares passed in line with current line and determines if value of points are equal.
        /// </summary>
        /// <param name="testLine">OCRLine to be compared to current line</param>
        /// <returns>true if all elements of lines are equal: false if not</returns>
        public bool EqualLine( OCRLine testLine )
        {
            // Width is not compared, so lines with the same ends but different widths count as
            // equal.
            return ( this.StartX == testLine.StartX && this.EndX == testLine.EndX 
                && this.StartY == testLine.StartY && this.EndY == testLine.EndY );
        } 
        

        /// <summary>
		/// Gets or sets X coordinate of starting point of line
		/// </summary>
		public int StartX
		{
			get
			{
				return m_StartX;
			}

			set
			{
				m_StartX = value;
			}
		}

		/// <summary>
		/// Gets or sets X ending coordinate of line.
		/// </summary>
		public int EndX
		{
			get
			{
				return m_EndX;
			}

			set
			{
				m_EndX = value;
			}
		}


		/// <summary>
        /// Gets or sets Y coordinate of starting point of line
		/// </summary>
		public int StartY
		{
			get
			{
				return m_StartY;
			}

			set
			{
				m_StartY = value;
			}
		}

		/// <summary>
        /// Gets or sets Y ending coordinate of line.
		/// </summary>
		public int EndY
		{
			get
			{
				return m_EndY;
			}

			set
			{
				m_EndY = value;
			}
		}

        /// <summary>
        /// Determines if the line is horizontal or vertical.  If it is horizontal or vertical
        /// a new property (NaN or Infinity) is returned.  Positive infinity is returned for 
        /// vertical lines
        /// </summary>
        /// <returns>slope value (calculation is y2-y1)/(x2-x1)</returns>
        public double Slope
        {
            // The near-horizontal test comes first. A segment within 25 on both axes therefore
            // gives NaN, never infinity, and this matches the order in LineOrient.
            get
            {
                if ( Math.Abs( m_EndY - m_StartY ) <= OCRConsts.CloseEnough )
                {
                    // If the y values are equal then we do not have a valid slope value
                    return double.NaN; 
                }
                else if ( Math.Abs( m_EndX - m_StartX ) <= OCRConsts.CloseEnough )
                {
                    return double.PositiveInfinity;
                }

                // This is reached only when |dy| > 25 and |dx| > 25, so the divisor is never zero.
                return (double)( m_EndY - m_StartY ) / ( m_EndX - m_StartX );
            }
        }
        
        /// <summary>
        /// Only finite slopes pass. NaN marks a near-horizontal line and PositiveInfinity a
        /// near-vertical one.
        /// </summary>
        public static bool IsValidSlope( double slope )
        {
            return !double.IsPositiveInfinity( slope ) && !double.IsNaN( slope );
        }

        public double YIntercept
        {
            get
            {
                if ( !IsValidSlope( Slope ) )
                {
                    // If the y values are equal then we do not have a valid slope value
                    return double.NaN;
                }
                
                // Solves y = m·x + b for b at the start point. For example, slope 2 with start
                // (10,50) gives 30.
                return StartY - Slope * StartX;
                
            }
        }

        /// <summary>
        /// IntersectionPoint returns (0,0) for no intersection. Any result on or left of x = 0, or
        /// on or above y = 0, is therefore treated as no intersection.
        /// </summary>
        public bool LinesIntersect( OCRLine line )
        {
            Point pt = IntersectionPoint( line );

            return pt.X > 0 && pt.Y > 0;
        }

        public Point IntersectionPoint( OCRLine line )
        {
            Point retVal = new Point( );
            
            // Equal slopes, or two near-horizontal lines (NaN slopes, which never compare equal),
            // are parallel and have no intersection.
            double slope = line.Slope;
            
            if ( slope == Slope || ( double.IsNaN( slope ) && double.IsNaN( Slope ) ) )
            {
                return retVal;
            }

            if ( IsValidSlope( slope ) && IsValidSlope( Slope ) )
            {
                // Uses x = (b2 - b1) / (m1 - m2), rounded to the nearest pixel. Slopes equal on
                // both sides return early, so the divisor is non-zero here.
                retVal.X = Convert.ToInt32( Math.Round( ( line.YIntercept - YIntercept ) / ( Slope - line.Slope ), 0 ) );
                if ( Math.Abs( Slope ) < Math.Abs( line.Slope ) )
                {
                    retVal.Y = Convert.ToInt32( Math.Round( Slope * retVal.X + YIntercept, 0 ) );
                }
                else
                {
                    retVal.Y = Convert.ToInt32( Math.Round( line.Slope * retVal.X + line.YIntercept, 0 ) );
                }
            }
            else
            {
                // At least one line is near-horizontal or near-vertical here. The point takes the
                // horizontal line's Y and the other line's X.
                if ( this.LineOrient == OCRLineOrientation.Horizontal )
                {
                    retVal.X = line.StartX;
                    retVal.Y = this.StartY;
                }
                else if ( IsValidSlope( Slope ) && double.IsPositiveInfinity( slope ) )
                {
                    // This line is diagonal and the other vertical: the point is on this line at
                    // the other line's X.
                    retVal.X = line.StartX;
                    retVal.Y = Convert.ToInt32( Math.Round( Slope * retVal.X + YIntercept, 0 ) );
                }
                else
                {
                    retVal.X = this.StartX;
                    retVal.Y = line.EndY;
                }
            }
            
            return retVal;
        }

        public bool ActualIntersectionPoint( OCRLine line )
        {
            // The horizontal branch checks the point's Y against the other line's Y span ±25. The
            // vertical branch checks its X against the other line's X span ±25. A diagonal line
            // always gets false.
            Point pt = IntersectionPoint( line );
            
            if ( this.LineOrient == OCRLineOrientation.Horizontal )
                return line.StartY - OCRConsts.CloseEnough <= pt.Y && line.EndY + OCRConsts.CloseEnough >= pt.Y;
            else if ( this.LineOrient == OCRLineOrientation.Vertical )
                return line.StartX - OCRConsts.CloseEnough <= pt.X && line.EndX + OCRConsts.CloseEnough >= pt.X;

            return false;
        }

        public void ExtendLineToPoint( Point intersectPoint )
        {
            // Points with a coordinate of 0 or less are ignored, which covers the (0,0)
            // no-intersection result.
            if ( ( intersectPoint.X > 0 ) && ( intersectPoint.Y > 0 ) )
            {
                // If the point lies before the start along the line's run (either axis for a
                // diagonal line), the start moves; otherwise the end moves. For example, line
                // (100,50)-(300,50) with point (60,50) becomes (60,50)-(300,50).
                if ( ( LineOrient != OCRLineOrientation.Vertical && m_StartX > intersectPoint.X ) ||
                    ( LineOrient != OCRLineOrientation.Horizontal && m_StartY > intersectPoint.Y ) )
                {
                    m_StartX = intersectPoint.X;
                    m_StartY = intersectPoint.Y;
                    return;
                }

                m_EndX = intersectPoint.X;
                m_EndY = intersectPoint.Y;
            }
        }

        public OCRLineOrientation LineOrient
        {
            get
            {
                // The horizontal test comes first, so a short segment within 25 on both axes
                // counts as horizontal.
                if ( Math.Abs( m_StartY - m_EndY ) <= OCRConsts.CloseEnough )
                {
                    return OCRLineOrientation.Horizontal;
                }
                if ( Math.Abs( m_StartX - m_EndX ) <= OCRConsts.CloseEnough )
                {
                    return OCRLineOrientation.Vertical;
                }

                return OCRLineOrientation.Diagonal; //Diagonal Check
            }
        }
        
        /// <summary>
        /// Modifies the current line to extend to the point of intersection.
        /// </summary>
        /// <param name="line">The line that the current line intersects.</param>
        public void ExtendLineToIntersectingLine( OCRLine line )
        {
            Point intersectPt = IntersectionPoint( line );

            ExtendLineToPoint( intersectPt );
        }

        /// <summary>
        /// True only when the extended lines would meet (LinesIntersect), the segments do not
        /// already overlap within the tolerance, and the meeting point falls within the other
        /// line's span ±25.
        /// </summary>
        public bool ApproachingIntersection( OCRLine line )
        {
            if ( this.LineOrient == OCRLineOrientation.Horizontal )
            {
                return LinesIntersect( line ) && !IntersectsVertically( line ) && ActualIntersectionPoint( line );
            }
            else
            {
                return LinesIntersect( line ) && !IntersectsHorizontally( line ) && ActualIntersectionPoint( line );
            }
        }

        /// <summary>
        /// Checks for potential parallel line segments and returns its results.
        /// </summary>
        /// <param name="testLine">OCRLine object</param>
        public bool IsParallel( OCRLine testLine )
        {
            if ( !this.LinesIntersect( testLine ) )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Lines of different orientation never match. Same-orientation lines match when both ends
        /// lie within 5 along their run, and their offset across the run is ignored.
        /// </summary>
        public bool CongruentLineSegments( OCRLine testLine )
        {
            if ( this.LineOrient != testLine.LineOrient )
            {
                return false;
            }

            if ( this.LineOrient == OCRLineOrientation.Horizontal )
            {
                return Math.Abs( m_StartX - testLine.StartX ) <= 5 &&
                    Math.Abs( m_EndX - testLine.EndX ) <= 5;
            }
            else if ( this.LineOrient == OCRLineOrientation.Vertical )
            {
                return Math.Abs( m_StartY - testLine.StartY ) <= 5 &&
                    Math.Abs( m_EndY - testLine.EndY ) <= 5;
            }
            else
            {
                // Diagonal lines cannot be compared on a single axis, so the method throws instead
                // of returning false.
                throw new InvalidOperationException( "Unable to compare diagonal line segments." );
            }
        }

        public bool SharesEndPoint( OCRLine testLine, int range )
        {
            // All four end pairings are tried, so the direction of either line does not matter.
            bool retVal = ComparePoints( this.StartPoint, testLine.StartPoint, range ) ||
                ComparePoints( this.EndPoint, testLine.EndPoint, range ) ||
                ComparePoints( this.StartPoint, testLine.EndPoint, range ) ||
                ComparePoints( this.EndPoint, testLine.StartPoint, range );

            return retVal;
        }

        public static bool ComparePoints( Point pt1, Point pt2, int range )
        {
            return Math.Abs( pt1.X - pt2.X ) <= range && Math.Abs( pt1.Y - pt2.Y ) <= range;
        }

        public static Point SharedEndPoint( OCRLine line1, OCRLine line2, int range )
        {
            // The checks run in a fixed order and always return line1's point, not line2's. (0,0)
            // means no shared end.
            if ( ComparePoints( line1.StartPoint, line2.StartPoint, range ) )
            {
                return line1.StartPoint;
            }
            if ( ComparePoints( line1.EndPoint, line2.EndPoint, range ) )
            {
                return line1.EndPoint;
            }
            if ( ComparePoints( line1.StartPoint, line2.EndPoint, range ) )
            {
                return line1.StartPoint;
            }
            if ( ComparePoints( line1.EndPoint, line2.StartPoint, range ) )
            {
                return line1.EndPoint;
            }

            return new Point( 0, 0 );
        }

        public Point OppositePoint( Point pt1, int range )
        {
            // If pt1 is near neither end, the start point is returned.
            if ( ComparePoints( pt1, this.StartPoint, range ) )
            {
                return this.EndPoint;
            }
            else
            {
                return this.StartPoint;
            }
        }

        public int Width
        {
            get
            {
                return m_Width;
            }
        }
#endregion

        #region Private Fields
        private int m_StartX;
        private int m_EndX;
        private int m_StartY;
        private int m_EndY;
        private int m_Width;
        #endregion
    }
}
