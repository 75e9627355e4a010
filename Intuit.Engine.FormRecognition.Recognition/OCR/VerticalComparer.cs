using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
    /// <summary>
    /// Compares and adjusts points by their X coordinate.
    /// </summary>
    public class VerticalComparer : IPointComparer
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public VerticalComparer()
        {
        }

        /// <summary>
        /// The IComparer interface definition used in Arraylist Sort function.
        /// To return the difference of the values of the X coordinate.
        /// </summary>
        /// <param name="x">first point</param>
        /// <param name="y">second point</param>
        /// <returns>-1 goes first, 0 in any order, 1 second goes first</returns>
        public int Compare(object x, object y)
        {
            Point p1 = (Point)x;
            Point p2 = (Point)y;

            return p1.X - p2.X;
        }

        /// <summary>
        /// To know whether the points will be adjusted.
        /// </summary>
        /// <param name="p1">first point</param>
        /// <param name="p2">second point</param>
        /// <returns>Returns true if the points are adjasted.</returns>
        public bool ShouldAdjust(Point p1, Point p2)
        {
            // Points whose X values differ by less than 10 pixels are treated as one vertical
            // column and snapped together.
            return Math.Abs(p1.X - p2.X) < 10;
        }

        /// <summary>
        /// Returns the values of the X coordinate.
        /// </summary>
        /// <param name="p">point</param>
        /// <returns>values of the X coordinate.</returns>
        public int GetAvgPoint(Point p)
        {
            return p.X;
        }

        /// <summary>
        /// To set the X coordinate of the point to the value.
        /// </summary>
        /// <param name="p">Point</param>
        /// <param name="value">New X coordinate value.</param>
        public void SetAvgPoint(Point p, int value)
        {
            // Mutates the shared Point in place, moving every line that holds it.
            p.X = value;
        }
    }
}
