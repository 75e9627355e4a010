/*
 * Builds automatic zones on an OCR page from the page's ruling lines. The method takes the lines
 * off the page, wraps them in a manager and adds created, extended, finish and border lines within
 * a rectangle inset by one pixel. It then converts the lines to Line objects and runs
 * RectangleFixer on them. Finally it optionally saves a debug bitmap and creates one Auto zone per
 * valid rectangle.
 */
using System.Collections;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo;
using Intuit.Engine.FormRecognition.OCRShared;

using LineCollection = System.Collections.ArrayList;

namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
    public class ZoneMaker
    {
        #region Public Functions

        /// <summary>
        /// Constructor
        /// </summary>
        public ZoneMaker()
		{
		}
        
        #endregion

		private OCRLineManager CreateOCRLines(IOCRLines rlines)
		{
			OCRLineManager llineMgr = new OCRLineManager();
			OCRLine llOCRLine;

			foreach (IOCRLine line in rlines)
			{
				llOCRLine = new OCRLine(line);
				llineMgr.AddLine(llOCRLine);
			}

			return llineMgr;
		}

		private Rectangle GetPageBorderRect(IOCRPage ocrPage)
		{
			// A 1000x800 image gives left 1, top 1, right 998 and bottom 798.
			return Rectangle.FromLTRB(1, 1,
				ocrPage.Image.Width - 2, ocrPage.Image.Height - 2);
		}

		private static void AddAdditionalLines(bool extendLines, OCRLineManager lineMgr, Rectangle borderRect)
		{
			// When extendLines is false this does nothing; CreateZones always passes true.
			if ( extendLines )
			{
				OCRLineCreator.CreateNewLines(lineMgr);
				OCRLineExtender.ExtendLines(lineMgr);

				OCRLineCreator.CreateFinishLines(lineMgr, borderRect);
				OCRLineCreator.CreateBorderLines(lineMgr, borderRect);
			}
		}

		public void CreateZones(IOCRPage ocrPage)
		{
			ocrPage.LocateZones();
			IOCRLines rlines = ocrPage.RemoveLines();
			ocrPage.ClearUserZones();

			// convert lines to OCRLine objects
			OCRLineManager lineMgr = CreateOCRLines(rlines);

			// get the border of the page
			Rectangle borderRect = GetPageBorderRect(ocrPage);

			// add additional lines, new, extended from existing, background, 
			// border
			AddAdditionalLines(true, lineMgr, borderRect);

			// convert lines to Line objects
			LineCollection lines = new LineCollection();
			foreach (OCRLine line in lineMgr.OCRLines)
			{
				Line l = new Line(line.StartX, line.StartY, line.EndX, line.EndY);
				lines.Add(l);
			}

			RectangleFixer rectFixer = new RectangleFixer();
			// The returned list is the same object that ValidRectangles exposes, which is read
			// below.
			rectFixer.Fix(lines);

			// The debug image is produced before any zones are created, from the fixer's final
			// state.
			ZoneMakerDebugInfo(rectFixer, ocrPage);

			foreach (Rektangle rek in rectFixer.ValidRectangles)
			{
				// The rectangle is passed as two corner coordinates, not as a position with a
				// width and height.
				ocrPage.CreateUserZone(rek.X1, rek.Y1, rek.X2, rek.Y2, ZoneCreationType.Auto);
			}
		}

		public void ZoneMakerDebugInfo(RectangleFixer rectFixer, IOCRPage ocrPage)
		{
			// When debugging is off, no file is written and nothing is rendered.
			if (!RecognitionConfig.Instance.Debug)
			{
				return;
			}

			string filelocation = OCRUtil.GetTempFilename(Path.GetTempPath(), ".bmp");
			ZoneMakerDebugImage debuginfo = new ZoneMakerDebugImage(rectFixer, ocrPage.Image.Width, ocrPage.Image.Height);
			debuginfo.Save(filelocation);
		}
    }
}
