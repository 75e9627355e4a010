/*
 * Adds synthetic lines to an OCRLineManager so that loose line ends can be closed into boxes.
 * CreateLines takes the lines that stick out past the outermost perpendicular line on one side. It
 * sorts them along the other axis and joins each one's outer end to the next end that lines up
 * within OCRConsts.CloseEnough. The static helpers call AddLine on the manager directly: with the
 * joined lines, with a rectangle's four edges, or with segments that carry the outermost lines to
 * a rectangle's edges.
 */
#region Using Directives
using System;
using System.Drawing;

using Intuit.Engine.FormRecognition.Recognition.OCR;
#endregion

namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
    public class OCRLineCreator
    {
        /// <summary>
        /// Supplies the candidate lines and the outermost lines used as limits; the instance
        /// methods only read from it.
        /// </summary>
        private OCRLineManager m_LineMgr;
        /// <summary>
        /// Accumulates joining lines and is never cleared, so a second CreateNewLines call on the
        /// same instance appends the same lines again.
        /// </summary>
        private OCRLineCollection m_CreatedLines;

        public OCRLineCreator( OCRLineCollection lines )
            : this( new OCRLineManager( lines ) )
        {
        }

        public OCRLineCreator( OCRLineManager lineMgr )
        {
            if ( lineMgr == null )
            {
                throw new ArgumentNullException( "lineMgr" );
            }
            m_LineMgr = lineMgr;
            m_CreatedLines = new OCRLineCollection( );
        }

        public static void CreateNewLines( OCRLineManager lineMgr )
        {
            if ( lineMgr == null )
            {
                throw new ArgumentNullException( "lineMgr" );
            }

            // Lines reach the manager only after all four passes finish, so no pass sees another
            // pass's output.
            OCRLineCreator lineCreator = new OCRLineCreator( lineMgr );

            OCRLineCollection newLines = lineCreator.CreateNewLines();

            foreach ( OCRLine ln in newLines )
            {
                lineMgr.AddLine( ln );
            }
        }

        public OCRLineCollection CreateNewLines( )
        {
            // Example: horizontals starting at (40,100), (42,200) and (300,300), with the
            // left-most vertical further right than 300, all qualify. The first is joined to the
            // second by (40,100)-(42,200) when 2 is within CloseEnough; the second joins nothing
            // when 258 is not.
            CreateLines( m_LineMgr.HorizontalLines, m_LineMgr.LeftMostVerticalLine, OCRLineCoordinate.StartX, OCRLineCompareType.Less, OCRLineSortOrientation.AscendingSortYX );
            CreateLines( m_LineMgr.HorizontalLines, m_LineMgr.RightMostVerticalLine, OCRLineCoordinate.EndX, OCRLineCompareType.Greater, OCRLineSortOrientation.AscendingSortYX );
            CreateLines( m_LineMgr.VerticalLines, m_LineMgr.TopMostHorizontalLine, OCRLineCoordinate.StartY, OCRLineCompareType.Less, OCRLineSortOrientation.AscendingSortXY );
            CreateLines( m_LineMgr.VerticalLines, m_LineMgr.BottomMostHorizontalLine, OCRLineCoordinate.EndY, OCRLineCompareType.Greater, OCRLineSortOrientation.AscendingSortXY );

            return m_CreatedLines;
        }

        /// <summary>
        /// Adds the top, left, bottom and right edges in that order; rect (10,20,100,50) gives
        /// (10,20)-(110,20), (10,20)-(10,70), (10,70)-(110,70) and (110,20)-(110,70).
        /// </summary>
        public static void CreateBorderLines(OCRLineManager lineMgr, Rectangle rect)
        {
            OCRLineCollection borderLines = new OCRLineCollection( );
            
            borderLines.Add( new OCRLine( rect.Left, rect.Top, rect.Left + rect.Width, rect.Top, OCRConsts.DefaultLineWidth ) );
            borderLines.Add( new OCRLine( rect.Left, rect.Top, rect.Left, rect.Top + rect.Height, OCRConsts.DefaultLineWidth ) );
            borderLines.Add( new OCRLine( rect.Left, rect.Top + rect.Height, rect.Left + rect.Width, rect.Top + rect.Height, OCRConsts.DefaultLineWidth ) );
            borderLines.Add( new OCRLine( rect.Left + rect.Width, rect.Top, rect.Left + rect.Width, rect.Top + rect.Height, OCRConsts.DefaultLineWidth ) );

            foreach ( OCRLine ln in borderLines )
            {
                lineMgr.AddLine( ln );
            }
        }

        private void CreateLines( OCRLineCollection lines, OCRLine compareLine, OCRLineCoordinate comparePoint, 
            OCRLineCompareType compareType, OCRLineSortOrientation orientation )
        {
            // With no outer line on this side there is nothing to compare against, so the pass
            // adds nothing.
            if ( compareLine == null )
            {
                return;
            }
            
            // Holds the same OCRLine objects as lines, not clones; only the joining lines are new.
            OCRLineCollection testLines = new OCRLineCollection( );
            
            foreach ( OCRLine ln in lines )
            {
                if ( ln.CompareOCRLineCoordinate( compareLine, comparePoint, compareType ) )
                {
                    testLines.Add( ln );
                }
            }
            
            // The comparers treat start coordinates within CloseEnough as equal, and ArrayList
            // sorting is not stable, so such near ties may come out in either order.
            testLines.Sort( orientation );
            
            OCRLine originLine = null;
            OCRLine terminateLine = null;
            OCRLine testLine = null;
            
            for ( int x = 0; x < testLines.Count; x++ )
            {
                originLine = testLines[x];
                terminateLine = null;
                // The lines after the origin are scanned and the first match within 25 wins, so
                // each line of a group joins the next one.
                for ( int y = x + 1; y < testLines.Count; y++ )
                {
                    testLine = testLines[y];
                    if ( Math.Abs( originLine.CoordinateValue( comparePoint ) - testLine.CoordinateValue( comparePoint ) ) <= OCRConsts.CloseEnough)
                    {
                        terminateLine = testLine;
                        break;
                    }
                }

                if ( terminateLine != null )
                {
                    // Joins start points for StartX/StartY and end points for EndX/EndY, using the
                    // origin's width; the result need not be exactly axis-aligned, since the two
                    // ends only agree within CloseEnough.
                    m_CreatedLines.Add( new OCRLine( originLine.PointByOCRLineCoordinate( comparePoint ), 
                        terminateLine.PointByOCRLineCoordinate( comparePoint ), originLine.Width ) );
                }
            }
        }
        
        /// <summary>
        /// Horizontal extremes get segments from rect.Left to their start and from their end to
        /// rect.Right at their own Y; vertical extremes get the same along Y. Top-most
        /// (50,30)-(400,30) with rect X from 0 to 500 gains (0,30)-(50,30) and (400,30)-(500,30). A
        /// line already at the edge yields a zero-length segment.
        /// </summary>
        public static void CreateFinishLines( OCRLineManager mgr, Rectangle rect )
        {
            if ( mgr == null )
            {
                throw new ArgumentNullException( "mgr" );
            }

            OCRLine line = mgr.TopMostHorizontalLine;
            if ( line != null )
            {
                mgr.AddLine( new OCRLine( rect.Left, line.StartY, line.StartX, line.StartY, line.Width ) );
                mgr.AddLine( new OCRLine( line.EndX, line.EndY, rect.Right, line.EndY, line.Width ) );
            }
            
            line = mgr.BottomMostHorizontalLine;
            if ( line != null )
            {
                mgr.AddLine( new OCRLine( rect.Left, line.StartY, line.StartX, line.StartY, line.Width ) );
                mgr.AddLine( new OCRLine( line.EndX, line.EndY, rect.Right, line.EndY, line.Width ) );
            }
            
            line = mgr.LeftMostVerticalLine;
            if ( line != null )
            {
                mgr.AddLine( new OCRLine( line.StartX, rect.Top, line.StartX, line.StartY, line.Width ) );
                mgr.AddLine( new OCRLine( line.EndX, line.EndY, line.EndX, rect.Bottom, line.Width ) );
            }
            
            line = mgr.RightMostVerticalLine;
            if ( line != null )
            {            
                mgr.AddLine( new OCRLine( line.StartX, rect.Top, line.StartX, line.StartY, line.Width ) );
                mgr.AddLine( new OCRLine( line.EndX, line.EndY, line.EndX, rect.Bottom, line.Width ) );
            }
        }
    }
}
