using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
    /// <summary>
    /// Compares and adjusts points by their Y coordinate.
    /// </summary>
    public class HorizontalComparer : IPointComparer
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public HorizontalComparer()
        {
        }

        /// <summary>
        /// The IComparer interface definition used in Arraylist Sort function.
        /// To return the difference of the values of the Y coordinate.
        /// </summary>
        /// <param name="x">first point</param>
        /// <param name="y">second point</param>
        /// <returns>-1 goes first, 0 in any order, 1 second goes first</returns>
        public int Compare(object x, object y)
        {
            // Only used through IPointComparer on the OCR Point class; other element types throw
            // InvalidCastException.
            Point p1 = (Point)x;
            Point p2 = (Point)y;

            // Raw difference is fine for image coordinates; values near int limits would overflow
            // and misorder.
            return p1.Y - p2.Y;
        }

        /// <summary>
        /// To know whether the points will be adjusted.
        /// </summary>
        /// <param name="p1">first point</param>
        /// <param name="p2">second point</param>
        /// <returns>Returns true if the points are adjasted.</returns>
        public bool ShouldAdjust(Point p1, Point p2)
        {
            // Points whose Y values differ by less than 10 pixels are treated as one horizontal
            // row and snapped together.
            return Math.Abs(p1.Y - p2.Y) < 10;
        }

        /// <summary>
        /// Returns the values of the Y coordinate.
        /// </summary>
        /// <param name="p">point</param>
        /// <returns>values of the Y coordinate.</returns>
        public int GetAvgPoint(Point p)
        {
            return p.Y;
        }

        /// <summary>
        /// To set the Y coordinate of the point to the value.
        /// </summary>
        /// <param name="p">Point</param>
        /// <param name="value">New Y coordinate value.</param>
        public void SetAvgPoint(Point p, int value)
        {
            // Point is a class, so this mutates the shared instance held by every line and list
            // that references it.
            p.Y = value;
        }
    }
}
