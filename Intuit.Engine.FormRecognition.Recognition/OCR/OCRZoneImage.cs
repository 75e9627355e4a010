/*
 * Loads a single-page image into the OCR engine, lets it locate zones, and redraws the lines
 * returned by the page's RemoveLines in black on a white 24-bit bitmap the size of the page.
 * CreateZoneImageBitmap drives the whole sequence. The OCR document is disposed as soon as the
 * lines are copied into an OCRLineManager and the bitmap, graphics and pen are created. Optional
 * line creation and extension then run on those copies, against a border inset one pixel from the
 * page edge. The bitmap, graphics and pen are shared fields, so CreateBitmap must run before any
 * drawing, and Dispose releases all three.
 */
namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using Intuit.Engine.FormRecognition.OCREngine;
    using Intuit.Engine.FormRecognition.OCRSDKAccess;

    public class OCRZoneImage : IDisposable
    {
        public OCRZoneImage()
        {
        }

        public Bitmap CreateZoneImageBitmap(string aFilename)
        {
            // Extends lines by default.
            return this.CreateZoneImageBitmap(aFilename, true);
        }

        public Bitmap CreateZoneImageBitmap(string filename, bool extendLines)
        {
            // Only an empty string is rejected here; a null filename goes on to LoadImage.
            if (filename == string.Empty)
            {
                throw new ArgumentNullException("filename");
            }

            OCRLineManager lineMgr;
            Rectangle borderRect;

            using (IOCRDocument ocrDoc = OCRProEngine.Instance.CreateNewDocument())
            {
                ocrDoc.DespeckleMode = false;
                ocrDoc.LoadImage(filename);

                // There should only be 1 image file.
                if (ocrDoc.PageCount != 1)
                {
                    throw new InvalidOperationException("Only expected 1 image page to zone.");
                }

                IOCRPage ocrPage = ocrDoc.Pages[0];
                LocateZones(ocrPage);

                IOCRLines ocrLines = ocrPage.RemoveLines();

                lineMgr = this.CreateOCRLines(ocrLines);
                borderRect = this.GetPageBorderRect(ocrPage);
                // This must run inside the using block, because it reads the page image's size and
                // DPI from a document that is disposed at the closing brace.
                this.CreateBitmap(ocrPage);
            }

            // This runs after the OCR document is gone and works only on the copied lines and the
            // border rectangle.
            AddAdditionalLines(extendLines, lineMgr, borderRect);

            // Create the bitmap. Technically, we don't need to convert to bitmap since the 
            // OCRLine objects are similar to System.Drawing.Lines.
            this.CreateBitmapFromLines(lineMgr.OCRLines);

            // The bitmap stays owned by this instance: a later call or Dispose disposes it, so
            // callers must not keep it past either.
            return this.mZoneBitmap;
        }

        /// <summary>
        /// Exceptions from zone location are swallowed, so a failure there does not stop line
        /// removal and drawing.
        /// </summary>
        private static void LocateZones(IOCRPage ocrPage)
        {
            // Remove any user zones (unlikely but just in case).
            ocrPage.ClearUserZones();
            try
            {
                ocrPage.LocateZones();
            }
            catch
            {
            }
        }

        private static void AddAdditionalLines(bool extendLines, OCRLineManager lineMgr, Rectangle borderRect)
        {
            // The steps run in a fixed order: new lines, extension, finish lines, then border
            // lines. When extendLines is false, only the lines taken from the page are drawn.
            if (extendLines)
            {
                OCRLineCreator.CreateNewLines(lineMgr);
                OCRLineExtender.ExtendLines(lineMgr);
                OCRLineCreator.CreateFinishLines(lineMgr, borderRect);
                OCRLineCreator.CreateBorderLines(lineMgr, borderRect);
            }
        }

        private Rectangle GetPageBorderRect(IOCRPage ocrPage)
        {
            // For a 2550 x 3300 page this gives left 1, top 1, right 2548, bottom 3298.
            return Rectangle.FromLTRB(1, 1, ocrPage.Image.Width - 2, ocrPage.Image.Height - 2);
        }

        public Bitmap ZoneImageBitmap
        {
            get { return this.mZoneBitmap; }
        }

        private void CreateBitmap(IOCRPage ocrPage)
        {
            // A second call first releases what the first one made.
            if (this.mZoneBitmap != null)
            {
                this.mGraphics.Dispose();
                this.mLinePen.Dispose();
                this.mZoneBitmap.Dispose();
            }
            // The resolution is copied from the page so that the saved file keeps the source DPI.
            this.mZoneBitmap = new Bitmap(ocrPage.Image.Width, ocrPage.Image.Height,
                PixelFormat.Format24bppRgb);
            this.mXDPI = ocrPage.Image.DPIX;
            this.mYDPI = ocrPage.Image.DPIY;
            this.mZoneBitmap.SetResolution(this.mXDPI, this.mYDPI);
            // Both operands are int, so at 300 DPI the result is 4, not 4.8; a DPI of zero would
            // throw DivideByZeroException.
            m_XConvert = 1440 / this.mXDPI;
            m_YConvert = 1440 / this.mYDPI;
            this.mGraphics = Graphics.FromImage(this.mZoneBitmap);
            this.mGraphics.Clear(Color.White);
            this.mLinePen = new Pen(Color.Black);
            // This width is replaced by each line's own width when drawing.
            this.mLinePen.Width = cPenWidth;
        }

        private OCRLineManager CreateOCRLines(IOCRLines rlines)
        {
            // Create the OCRLine collection.
            OCRLineManager lineMgr = new OCRLineManager();
            foreach (IOCRLine iline in rlines)
            {
                lineMgr.AddLine(new OCRLine(iline));
            }

            return lineMgr;
        }

        private void CreateBitmapFromLines(OCRLineCollection ocrLines)
        {
            this.CreateBitmapFromLines(ocrLines, false);
        }

        /// <summary>
        /// When the twips flag is set, a coordinate of 1200 with a factor of 4 becomes 300;
        /// otherwise the value passes through unchanged.
        /// </summary>
        private int XCoord(int x)
        {
            if (this.m_ConvertFromTwips == true)
            {
                return Convert.ToInt32(x / m_XConvert);
            }
            return x;
        }

        private int YCoord(int y)
        {
            if (this.m_ConvertFromTwips == true)
            {
                return Convert.ToInt32(y / m_YConvert);
            }
            return y;
        }

        private void CreateBitmapFromLines(OCRLineCollection ocrLines, bool convertFromTwips)
        {
            foreach (OCRLine ocrLine in ocrLines)
            {
                // Set the pen's width.
                this.mLinePen.Width = ocrLine.Width;
                // Draw the line onto the graphics area.
                this.mGraphics.DrawLine(this.mLinePen, XCoord(ocrLine.StartX), YCoord(ocrLine.StartY),
                    XCoord(ocrLine.EndX), YCoord(ocrLine.EndY));
            }
        }

        public void SaveImageToFile(string filename)
        {
            if (filename == string.Empty)
            {
                throw new ArgumentNullException("filename");
            }
            // This needs a bitmap from CreateZoneImageBitmap; before that call, or after Dispose,
            // the field is null.
            this.mZoneBitmap.Save(filename);
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeat calls do nothing, and a second Dispose is harmless because each field is
            // nulled after release.
            if (!this.mDisposed)
            {
                if (disposing)
                {
                    if (this.mGraphics != null)
                    {
                        this.mGraphics.Dispose();
                        this.mGraphics = null;
                    }
                    if (this.mLinePen != null)
                    {
                        this.mLinePen.Dispose();
                        this.mLinePen = null;
                    }
                    if (this.mZoneBitmap != null)
                    {
                        this.mZoneBitmap.Dispose();
                        this.mZoneBitmap = null;
                    }
                }
            }
            this.mDisposed = true;
        }

        #endregion

        #region Variables
        private const int cPenWidth = 3;
        private bool mDisposed = false;
        /// <summary>
        /// Holds 300 until CreateBitmap reads the page's DPI.
        /// </summary>
        private int mXDPI = 300;
        private int mYDPI = 300;
        private System.Drawing.Bitmap mZoneBitmap = null;
        private System.Drawing.Graphics mGraphics = null;
        private System.Drawing.Pen mLinePen = null;
        private double m_XConvert = 0;
        private double m_YConvert = 0;
        private bool m_ConvertFromTwips = false;
        #endregion
    }
}
