/*
 * Lengthens the lines held by an OCRLineManager so that ends stopping short of a perpendicular
 * line reach it. For each line, it finds the first perpendicular line the line already crosses and
 * judges from that crossing which ends are free. It then scans the perpendicular collection
 * outward from the crossed line, in collection order, for the first line the current line heads
 * toward but does not yet touch. The start or end is then moved to the computed intersection,
 * changing the OCRLine objects obtained from the manager in place.
 */
#region Using Directives
using System;

using Intuit.Engine.FormRecognition.Recognition.OCR;
#endregion

namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
    /// <summary>
    /// This class tries to line line segments that would normally 
    /// be connected in a form by extending them.
    /// </summary>
    public class OCRLineExtender
    {
        /// <summary>
        /// Which ends of a line are free: Before is the left or top end, After the right or bottom
        /// end.
        /// </summary>
        private enum SearchDirectionOrientation
        {
            Before,
            After,
            Both,
            None
        }

        private OCRLineManager mLineMgr;

        public OCRLineExtender( OCRLineCollection lines )
            : this( new OCRLineManager( lines ) )
        {
        }
        
        public OCRLineExtender( OCRLineManager lineMgr )
        {
            if ( lineMgr == null )
            {
                throw new ArgumentNullException( "lineMgr" );
            }
            
            mLineMgr = lineMgr;
        }
        
        public static void ExtendLines( OCRLineManager lineMgr )
        {
            if ( lineMgr == null )
            {
                throw new ArgumentNullException( "lineMgr" );
            }

            OCRLineExtender lineExt = new OCRLineExtender( lineMgr );

            lineExt.ExtendLines( );
        }
        
        /// <summary>
        /// Each collection is fetched once, so the vertical pass checks against the same horizontal
        /// objects the first loop may already have lengthened.
        /// </summary>
        private void ExtendLines( )
        {
            OCRLineCollection vertLines = mLineMgr.VerticalLines;
            OCRLineCollection horizLine = mLineMgr.HorizontalLines;
            
            foreach ( OCRLine line in horizLine )
            {
                ExtendLine( line, vertLines );
            }
            
            foreach ( OCRLine line in vertLines )
            {
                ExtendLine( line, horizLine );
            }
        }
        
        private void ExtendLine( OCRLine currentLine, OCRLineCollection lines )
        {
            // Jump to function: Get first line that the current line overlaps vertically or horizontally depending on its orientation (e.g. horizontal vs vertical)
            OCRLine intersectingLine = this.FindFirstIntersectingLine( currentLine, lines );

            // Without a crossed perpendicular line there is no anchor to judge free ends from, so
            // the line is left unchanged.
            if ( intersectingLine != null )
            {
                OCRLine residingLine = null;
                OCRLine opposingLine = null;

                // Jump to function: Determine which direction the current line is offset to intersecting line (i.e. 0 if no offset.)
                SearchDirectionOrientation direction = GetSearchDirectionOrientation( currentLine, intersectingLine );

                if ( direction != SearchDirectionOrientation.None )
                {
                    // For a single direction the result goes into residingLine whichever direction
                    // it is; opposingLine is filled only when both ends are free.
                    if ( direction != SearchDirectionOrientation.Both )
                    {
                        // Jump to function: Get next line that current line might intersect (i.e. vertical line starts around x1 and horizontal was found)
                        residingLine = NextApproachingIntersectingLine( currentLine, intersectingLine, lines, direction );
                    }
                    else
                    {
                        residingLine = NextApproachingIntersectingLine( currentLine, intersectingLine, lines, SearchDirectionOrientation.Before );
                        opposingLine = NextApproachingIntersectingLine( currentLine, intersectingLine, lines, SearchDirectionOrientation.After );
                    }

                    // Jump to function - Extend the line from its current position to the point of intersection.
                    if ( residingLine != null )
                    {
                        // A found line lies beyond one end, so ExtendLineToPoint moves that end.
                        // For example, (100,80)-(300,80) with a right-hand vertical at X 350 meets
                        // it at (350,80); StartX 100 is not greater than 350, so the end moves,
                        // giving (100,80)-(350,80).
                        currentLine.ExtendLineToIntersectingLine( residingLine );
                    }
                    if ( opposingLine != null )
                    {
                        currentLine.ExtendLineToIntersectingLine( opposingLine );
                    }
                }
            }
        }

        private OCRLine NextApproachingIntersectingLine( OCRLine currentLine, OCRLine intersectingLine, 
            OCRLineCollection lines, SearchDirectionOrientation direction )
        {
            // ExtendLine splits Both into two calls; None is not rejected here and would take the
            // After branch.
            if ( direction == SearchDirectionOrientation.Both )
            {
                throw new InvalidOperationException( "Cannot search both directions at the same time." );
            }


            // Only horizontal lines search along X; every other orientation searches along Y.
            if ( currentLine.LineOrient == OCRLineOrientation.Horizontal )
            {
                if ( direction == SearchDirectionOrientation.Before )
                {
                    return GetNextLeftVertLineOnXAxis( currentLine, intersectingLine, lines );
                }
                else
                {
                    return GetNextRightVertLineOnXAxis( currentLine, intersectingLine, lines );
                }
            }
            else
            {
                if ( direction == SearchDirectionOrientation.Before )
                {
                    return GetNextUpHorizLineOnYAxis( currentLine, intersectingLine, lines );
                }
                else
                {
                    return GetNextDownHorizLineOnYAxis( currentLine, intersectingLine, lines );
                }
            }
        }
        
        private OCRLine GetNextDownHorizLineOnYAxis( OCRLine vLine, OCRLine hLine1, OCRLineCollection horizLines )
        {
            OCRLine retVal = null;
            
            // Scanning starts just past hLine1; if hLine1 were absent, IndexOf returns -1 and the
            // scan starts at 0.
            for ( int x = horizLines.IndexOf( hLine1 ) + 1; x < horizLines.Count; x++ )
            {
                OCRLine hLine2 = horizLines[x];

                // A horizontal the vertical already crosses, lying at or below its bottom end
                // within CloseEnough, ends the search: that end already meets a line.
                if ( vLine.Intersects( hLine2 ) && ( hLine2.EndY + OCRConsts.CloseEnough ) > vLine.EndY )
                {
                    break;
                }

                // ApproachingIntersection requires three things. The infinite lines must meet at a
                // point with positive X and Y. That point must lie within the horizontal's X span,
                // give or take CloseEnough. The vertical must not already cross the horizontal.
                if ( vLine.ApproachingIntersection( hLine2 ) && 
                    ( hLine2.EndY > vLine.EndY ) )
                {
                    retVal = hLine2;
                    break;
                }
            }

            return retVal;
        }
        
        private OCRLine GetNextUpHorizLineOnYAxis( OCRLine vLine, OCRLine hLine1, OCRLineCollection horizLines )
        {
            OCRLine retVal = null;
            
            for ( int x = horizLines.IndexOf( hLine1 ) - 1; x >= 0; x-- )
            {
                OCRLine hLine2 = horizLines[x];

                // A crossed horizontal at or above the top end, within CloseEnough, stops the
                // upward search.
                if ( vLine.Intersects( hLine2 ) && ( hLine2.EndY - OCRConsts.CloseEnough ) < vLine.StartY )
                {
                    break;
                }

                // Here ApproachingIntersection is the whole acceptance test.
                if ( vLine.ApproachingIntersection( hLine2 ) )
                {
                    retVal = hLine2;
                    break;
                }
            }
            
            return retVal;
        }

        private OCRLine GetNextRightVertLineOnXAxis( OCRLine hLine, OCRLine vertLine, OCRLineCollection vertLines )
        {
            OCRLine retVal = null;

            for ( int x = vertLines.IndexOf( vertLine ) + 1; x < vertLines.Count; x++ )
            {
                OCRLine vLine2 = vertLines[x];
                
                // Stops at a crossed vertical whose X is greater than the right end minus
                // CloseEnough.
                if ( hLine.Intersects( vLine2 ) && ( hLine.EndX - OCRConsts.CloseEnough ) < vLine2.EndX )
                {
                    break;
                }

                // Accepts the first approaching vertical lying strictly right of the right end.
                if ( hLine.ApproachingIntersection( vLine2 ) &&
                    ( vLine2.StartX > hLine.EndX ) )
                {
                    retVal = vLine2;
                    break;
                }
            }

            return retVal;
        }

        private OCRLine GetNextLeftVertLineOnXAxis( OCRLine hLine, OCRLine vertLine, OCRLineCollection vertLines )
        {
            OCRLine retVal = null;
            
            for ( int x = vertLines.IndexOf( vertLine ) - 1; x >= 0; x-- )
            {
                OCRLine vLine2 = vertLines[x];

                // Stops at a crossed vertical more than CloseEnough right of the left end.
                if ( hLine.Intersects( vLine2 ) && ( hLine.StartX + OCRConsts.CloseEnough ) < vLine2.StartX )
                {
                    break;
                }

                // Accepts the first approaching vertical lying strictly left of the left end.
                if ( hLine.ApproachingIntersection( vLine2 ) && vLine2.EndX < hLine.StartX )
                {
                    retVal = vLine2;
                    break;
                }
            }

            return retVal;
        }
        
        /// <summary>
        /// This private function determines if the current line is offset to its vertical or horizontal intersecting line.
        /// </summary>
        /// <param name="currentLine">OCRLine</param>
        /// <param name="intersectingLine">OCRLine</param>
        /// <returns>SearchDirectionOrientation</returns>
        private SearchDirectionOrientation GetSearchDirectionOrientation( OCRLine currentLine, 
            OCRLine intersectingLine )
        {
            if ( currentLine.LineOrient == OCRLineOrientation.Vertical )
            {
                return GetVertLookDirection( currentLine, intersectingLine );
            }
            else
            {
                return GetHorizLookDirection( currentLine, intersectingLine );
            }
        }

        private SearchDirectionOrientation GetVertLookDirection( OCRLine vLine, OCRLine horizLine )
        {   
            // Both ends are free when neither is within CloseEnough of the horizontal's Y. For
            // example, a vertical from Y 50 to 300 against a horizontal at Y 200 gives Both when
            // CloseEnough is below 100.
            if ( Math.Abs( vLine.StartY - horizLine.StartY ) > OCRConsts.CloseEnough &&
                Math.Abs( vLine.EndY - horizLine.EndY ) > OCRConsts.CloseEnough )
            {
                return SearchDirectionOrientation.Both;
            }

            // Otherwise one end sits on the horizontal. A vertical from 50 to 200 against Y 200
            // has its top end free, giving Before when CloseEnough is below 150.
            if ( ( vLine.StartY + OCRConsts.CloseEnough ) < horizLine.StartY )
            {
                return SearchDirectionOrientation.Before;
            }
            
            if ( ( vLine.EndY - OCRConsts.CloseEnough ) > horizLine.StartY )
            {
                return SearchDirectionOrientation.After;
            }
            
            // Both ends lie within CloseEnough of the horizontal, so neither is free.
            return SearchDirectionOrientation.None;
        }
        
        private SearchDirectionOrientation GetHorizLookDirection( OCRLine hLine, OCRLine vertLine )
        {
            // The same rules apply along X: Both when the vertical crosses partway along, Before
            // for a free left end, After for a free right end, None otherwise.
            if ( Math.Abs( hLine.StartX - vertLine.StartX ) > OCRConsts.CloseEnough &&
                Math.Abs( hLine.EndX - vertLine.EndX ) > OCRConsts.CloseEnough )
            {
            	return SearchDirectionOrientation.Both;
            }

            if ( ( hLine.StartX + OCRConsts.CloseEnough ) < vertLine.StartX )
            {
                return SearchDirectionOrientation.Before;
            }
            
            if ( ( hLine.EndX - OCRConsts.CloseEnough ) > vertLine.StartX )
            {
                return SearchDirectionOrientation.After;
            }
            
            return SearchDirectionOrientation.None;
        }
        
        
        /// <summary>
        /// This method searches to the collection of lines passed in for the first line that the passed in line overlaps.
        /// </summary>
        /// <param name="currentLine">Vertical or horizontal line (validated with in function)</param>
        /// <param name="lines">Array of application objects that may be overlapped</param>
        /// <returns>line that was overlapped or NULL</returns>
        private OCRLine FindFirstIntersectingLine( OCRLine currentLine, OCRLineCollection lines )
        {
            OCRLine retVal = null;

            // A horizontal line counts a vertical as crossed when the vertical's X is within its X
            // span and the vertical's span covers its Y, each within CloseEnough. Collection order
            // decides between several crossings; no match returns null.
            foreach ( OCRLine ln in lines )
            {
                if ( currentLine.Intersects( ln ) )
                {
                    retVal = ln;
                    break;
                }
            }

            return retVal;
        }
    }
}
