/*
 * Stores a ruled line's two end points and its width as values fixed by the constructor; no member
 * can change them afterwards, so an instance never changes once built.
 */
namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    /// <summary>
    /// A ruled line removed from a page.
    /// </summary>
    public class OCRLine : IOCRLine
    {
        private int mStartX;
        private int mStartY;
        private int mEndX;
        private int mEndY;
        private int mWidth;

        /// <summary>
        /// The ends are kept in the order given and never swapped, so StartX may exceed EndX and
        /// StartY may exceed EndY.
        /// </summary>
        public OCRLine(int startX, int startY, int endX, int endY, int width)
        {
            mStartX = startX;
            mStartY = startY;
            mEndX = endX;
            mEndY = endY;
            mWidth = width;
        }

        public int StartX
        {
            get { return mStartX; }
        }

        public int StartY
        {
            get { return mStartY; }
        }

        public int EndX
        {
            get { return mEndX; }
        }

        public int EndY
        {
            get { return mEndY; }
        }

        public int Width
        {
            get { return mWidth; }
        }
    }
}
