/*
 * Keeps a private list of OCR lines and derives two sorted views from it: vertical lines, and
 * horizontal lines that span more than 128 in X. Lines enter only through the constructor or
 * AddLine, which store clones and drop both cached views. The next read of HorizontalLines or
 * VerticalLines then rebuilds that view by filtering and sorting. The four extreme-line properties
 * read the first or last entry of those views, and LogLineInfo writes the full list and freshly
 * filtered views to a text file.
 */
using Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo;
using System;
using System.IO;
namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
    public class OCRLineManager
    {
        /// <summary>
        /// Every line added so far, held as clones; both filtered views are built from this list.
        /// </summary>
        private OCRLineCollection m_Lines;
        /// <summary>
        /// Cached result of GetHorizontalLines; null means it is rebuilt on the next read of
        /// HorizontalLines.
        /// </summary>
        private OCRLineCollection m_HorizLines;
        private OCRLineCollection m_VertLines;
        /// <summary>
        /// Chains with null, which leaves an empty list.
        /// </summary>
        public OCRLineManager() : this(null)
        {
        }
        public OCRLineManager(OCRLineCollection lines)
        {
            this.m_Lines = new OCRLineCollection();
            if (lines != null)
            {
                this.AddLines(lines);
            }
        }
        /// <summary>
        /// Returns the stored collection itself; the cached views are reset only by AddLine, not by
        /// changes made through this reference.
        /// </summary>
        public OCRLineCollection OCRLines
        {
            get
            {
                return this.m_Lines;
            }
        }
        public void AddLines(OCRLineCollection lines)
        {
            if (lines == null)
            {
                throw new ArgumentNullException("lines");
            }
            foreach (OCRLine line in lines)
            {
                this.AddLine(line);
            }
        }
        /// <summary>
        /// Either view may need the new line, so both caches are dropped; they are rebuilt lazily,
        /// so many adds in a row cost one rebuild.
        /// </summary>
        public void AddLine(OCRLine line)
        {
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }
            this.m_Lines.Add(line.Clone());
            this.m_HorizLines = null;
            this.m_VertLines = null;
        }
        /// <summary>
        /// Writes three sections to the named file, replacing any existing one. The views are
        /// computed fresh here instead of being read from the cache, so logging leaves cached state
        /// as it was.
        /// </summary>
        public void LogLineInfo(string fileName)
        {
            if (fileName == string.Empty)
            {
                throw new ArgumentNullException("aFilename");
            }
            using (TextWriter textWriter = new StreamWriter(fileName))
            {
                textWriter.WriteLine("Original Lines:");
                this.LogLineInfo(textWriter, this.m_Lines);
                textWriter.WriteLine("--------------");
                textWriter.WriteLine("Horizontal Lines:");
                this.LogLineInfo(textWriter, this.GetHorizontalLines(this.m_Lines));
                textWriter.WriteLine("--------------");
                textWriter.WriteLine("Vertical Lines:");
                this.LogLineInfo(textWriter, this.GetVerticalLines(this.m_Lines));
            }
        }
        public void LogLineInfo(TextWriter writer, OCRLineCollection lines)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            if (lines == null)
            {
                throw new ArgumentNullException("lines");
            }
            foreach (OCRLine line in lines)
            {
                // Writes one text line per entry: start and end coordinates, then the line's own
                // ToString text.
                writer.WriteLine(string.Format("SX={0}, SY={1}, EX={2}, EY={3} - {4}", new object[]
                {
                    line.StartX,
                    line.StartY,
                    line.EndX,
                    line.EndY,
                    line.ToString()
                }));
            }
        }
        /// <summary>
        /// Built on first read and kept until the next AddLine.
        /// </summary>
        public OCRLineCollection VerticalLines
        {
            get
            {
                if (this.m_VertLines == null)
                {
                    this.m_VertLines = this.GetVerticalLines(this.m_Lines);
                }
                return this.m_VertLines;
            }
        }
        private OCRLineCollection GetVerticalLines(OCRLineCollection ocrLines)
        {
            // Keeps only lines whose orientation is Vertical, with no length limit, then sorts
            // with AscendingSortXY; LeftMostVerticalLine and RightMostVerticalLine depend on this
            // order.
            OCRLineCollection lines = ocrLines.FilterLines(new OCRLineFilter(OCRLineManager.IsVerticalLine));
            lines.Sort(OCRLineSortOrientation.AscendingSortXY);
            return lines;
        }
        private static bool IsVerticalLine(OCRLine ocrLine)
        {
            return ocrLine.LineOrient == OCRLineOrientation.Vertical;
        }
        public OCRLineCollection HorizontalLines
        {
            get
            {
                if (this.m_HorizLines == null)
                {
                    this.m_HorizLines = this.GetHorizontalLines(this.m_Lines);
                }
                return this.m_HorizLines;
            }
        }
        private OCRLineCollection GetHorizontalLines(OCRLineCollection ocrLines)
        {
            // Same pattern with AscendingSortYX; TopMostHorizontalLine and
            // BottomMostHorizontalLine take the ends of this order.
            OCRLineCollection lines = ocrLines.FilterLines(new OCRLineFilter(OCRLineManager.IsHorizontalLine));
            lines.Sort(OCRLineSortOrientation.AscendingSortYX);
            return lines;
        }
        private static bool IsHorizontalLine(OCRLine ocrLine)
        {
            // A horizontal line must also span more than 128 in X: StartX 100 to EndX 300 (span
            // 200) is kept, while 100 to 200 (span 100) is dropped; Math.Abs lets reversed lines
            // count the same.
            return ocrLine.LineOrient == OCRLineOrientation.Horizontal && Math.Abs(ocrLine.EndX - ocrLine.StartX) > 128;
        }
        /// <summary>
        /// First entry of the sorted VerticalLines view, or null when there are no vertical lines;
        /// reading it builds the view if needed.
        /// </summary>
        public OCRLine LeftMostVerticalLine
        {
            get
            {
                OCRLineCollection verticalLines = this.VerticalLines;
                if (verticalLines.Count > 0)
                {
                    return verticalLines[0];
                }
                return null;
            }
        }
        /// <summary>
        /// Last entry of the same view, or null when it is empty; with one vertical line, this and
        /// LeftMostVerticalLine return the same object.
        /// </summary>
        public OCRLine RightMostVerticalLine
        {
            get
            {
                OCRLineCollection verticalLines = this.VerticalLines;
                if (verticalLines.Count > 0)
                {
                    return verticalLines[verticalLines.Count - 1];
                }
                return null;
            }
        }
        /// <summary>
        /// First entry of the sorted HorizontalLines view, or null when no line passes the
        /// horizontal filter.
        /// </summary>
        public OCRLine TopMostHorizontalLine
        {
            get
            {
                OCRLineCollection horizontalLines = this.HorizontalLines;
                if (horizontalLines.Count > 0)
                {
                    return horizontalLines[0];
                }
                return null;
            }
        }
        /// <summary>
        /// Last entry of that view, or null when it is empty; with one qualifying line it matches
        /// TopMostHorizontalLine.
        /// </summary>
        public OCRLine BottomMostHorizontalLine
        {
            get
            {
                OCRLineCollection horizontalLines = this.HorizontalLines;
                if (horizontalLines.Count > 0)
                {
                    return horizontalLines[horizontalLines.Count - 1];
                }
                return null;
            }
        }
    }
}
