using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
	/// <summary>
	/// Summary description for PointSorter.
	/// </summary>
	internal class PointSorter : IComparer
	{
		/// <summary>
        /// The IComparer interface definition used in Arraylist Sort function.
        /// Compares first with y coordinate than x coordinate.
		/// </summary>
		/// <param name="x">first point</param>
		/// <param name="y">second point</param>
		/// <returns>-1 goes first, 0 in any order, 1 second goes first</returns>
		public int Compare(Object x, Object y)
		{		
            Point p1 = (Point)x;
            Point p2 = (Point)y;

            // compare y coordinate first
            if (p1.Y < p2.Y)
            {
                return -1;
            }
            if (p1.Y > p2.Y)
            {
                return 1;
            }

            // compare x coordinate next
            if (p1.X < p2.X)
            {
                return -1;
            }
            if (p1.X > p2.X)
            {
                return 1;
            }

            // points are equal
            return 0;
        }

	}
}
