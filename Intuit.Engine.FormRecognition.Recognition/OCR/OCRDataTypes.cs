using System.Drawing;
using System.Collections;
using System.Collections.Generic;

namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
    /// <summary>
    /// OCR Line sorting orientation
    /// </summary>
    public enum OCRLineSortOrientation
    {
        AscendingSortXY,
        AscendingSortYX,
        DescendingSortXY,
        /// <summary>
        /// Spelled with an extra "y"; callers must use this exact name.
        /// </summary>
        DescendingSortyYX
    }

    /// <summary>
    /// Decides whether two points are close enough that one should be shifted to line up with the
    /// other.
    /// </summary>
    public interface IAdjuster
    {
       bool ShouldAdjust(Point p1, Point p2);
    }

    /// <summary>
    /// Combines a point with an average quantity that represents some neighboring property
    /// </summary>
    public interface IPointComparer : IComparer, IAdjuster
    {
        /// <summary>
        /// Returns the stored neighbourhood average for a point, so comparisons can use it.
        /// </summary>
        int GetAvgPoint (Point p);
        void SetAvgPoint (Point p, int value);
    }

    /// <summary>
    /// Operators used by OperateOn.
    /// </summary>
    public enum OCRLineCompareType
    {
        Less,
        Greater,
        LessOrEqual,
        GreaterOrEqual
    }

    /// <summary>
    /// Specifies a line's orientation
    /// </summary>
    public enum OCRLineOrientation
    {
        Horizontal,
        Vertical,
        Diagonal,
    }

    /// <summary>
    /// Specifies a line's start and end coordinates[x->StartX, Y->StartY]
    /// </summary>
    public enum OCRLineCoordinate
    {
        StartX,
        StartY,
        EndX,
        EndY
    }

    /// <summary>
    /// Specifies the direction of a scan
    /// </summary>
    public enum ScanDirection
    {
        /// <summary>
        /// Done marks the end of a scan rather than a direction.
        /// </summary>
        Right,
        Down,
        Left,
        Up,
        Done
    }

    /// <summary>
    /// Follows IComparer convention: negative, zero or positive for the order of the two lines.
    /// </summary>
    public delegate int OCRLineSortCompare(OCRLine line1, OCRLine line2);

    /// <summary>
    /// Returns true when the line should be kept by the filter.
    /// </summary>
    public delegate bool OCRLineFilter(OCRLine testLine);
}
