using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
    /// <summary>
    /// Summary description for PossiblePointSorter.
    /// </summary>
    public class PossiblePointSorter : IComparer
    {
        private ScanDirection m_ScanDirection;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="direction">scan direction</param>
        public PossiblePointSorter(ScanDirection direction)
        {
            m_ScanDirection = direction;
        }

        /// <summary>
        /// The IComparer interface definition used in Arraylist Sort function.
        /// Compares based on the scan direction.
        /// </summary>
        /// <param name="x">first point</param>
        /// <param name="y">second point</param>
        /// <returns>-1 goes first, 0 in any order, 1 second goes first</returns>
        public int Compare(object x, object y)
        {
            Point p1 = (Point)x;
            Point p2 = (Point)y;

            // Sorts nearest-first in the scan direction, so the first element is the closest
            // neighbour.
            switch(m_ScanDirection)
            {
                case ScanDirection.Right:
                    return p1.X - p2.X;
                case ScanDirection.Down:
                    return p1.Y - p2.Y;
                case ScanDirection.Left:
                    return p2.X - p1.X;
                case ScanDirection.Up:
                    return p2.Y - p1.Y;
                default:
                    // ScanDirection.Done or any other value throws here; callers must not sort
                    // with it.
                    throw new ArgumentNullException("Invalid direction.");
            }
        }
    }
}
