/*
 * Detects checkboxes inside one zone of a single-page image and records whether each is ticked.
 * Process writes the DPI-scaled settings to a temporary XML file, crops the zone (or a matching
 * original zone) to a BMP, and runs the native ProcessImage on it, which leaves a results XML file
 * in the temp directory. The returned rectangles, shifted back into page coordinates, replace the
 * page's user zones. The page is then recognized, and each zone's text becomes one
 * RecCheckBoxResult on the RecZone.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Intuit.Engine.FormRecognition.OCREngine;
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using Intuit.Engine.FormRecognition.OCRShared;
using Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo;
namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
	public class OCRProcessCheckBoxZone
	{
		/// <summary>
		/// Fixed name of the file the native library writes into the results directory.
		/// </summary>
		private const string cResultsFileName = "xboxrslt.xml";
		/// <summary>
		/// Nothing is returned directly; after the call, results are read from resultsDirectory
		/// under cResultsFileName.
		/// </summary>
		[DllImport("KFLOCR.DLL", EntryPoint = "ProcessImage", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		private static extern void ProcessImage(string imageFileName, string parametersFilename, string resultsDirectory);
		/// <summary>
		/// Returns the path of a new temp .ocr file; the caller owns it and must delete it, as
		/// Process does in its finally block.
		/// </summary>
		private static string CreateParameterFile(OCROMRParameters parameters, int targetDPI)
		{
			XMLOMRParameters omrParameters = new XMLOMRParameters();
			// Settings are held as 300 DPI values; a 200 DPI page gives ratio 0.667, so a window
			// size of 30 becomes 20.
			int baseDPI = 300;
			double area = OCRProcessCheckBoxZone.AdjustAreaForDPI(targetDPI, baseDPI, parameters.CheckboxArea);
			omrParameters.AcceptableCheckboxArea = Convert.ToInt32(Math.Round(area));
			// Tolerances, ratio and fill percentage are copied unscaled.
			omrParameters.AcceptableCheckboxAreaTolerance = parameters.CheckboxAreaTolerance;
			omrParameters.AcceptableCheckboxRatio = parameters.CheckboxRatio;
			omrParameters.AcceptableCheckboxRatiolTolerance = parameters.CheckboxRatiolTolerance;
			omrParameters.FillPercentage = parameters.FillPercentage;
			double ratio = (double)targetDPI / baseDPI;
			omrParameters.HorizontalWindowSizeX = OCRProcessCheckBoxZone.AdjustPixelsForDPI(ratio, parameters.HorizontalWindowSizeX);
			omrParameters.HorizontalWindowSizeY = OCRProcessCheckBoxZone.AdjustPixelsForDPI(ratio, parameters.HorizontalWindowSizeY);
			omrParameters.MaximumLineLength = OCRProcessCheckBoxZone.AdjustPixelsForDPI(ratio, parameters.MaximumLineLength);
			string tempFilename = OCRUtil.GetTempFilename(".ocr");
			omrParameters.Debug = RecognitionConfig.Instance.Debug;
			// FileMode.CreateNew throws if the temp name already exists instead of overwriting it.
			FileStream fileStream = new FileStream(tempFilename, FileMode.CreateNew);
			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(XMLOMRParameters));
				xmlSerializer.Serialize(fileStream, omrParameters);
			}
			finally
			{
				fileStream.Close();
			}
			return tempFilename;
		}
		private static int AdjustPixelsForDPI(double ratio, int pixels)
		{
			return Convert.ToInt32(Math.Round(pixels * ratio));
		}
		/// <summary>
		/// Scales an area by the square of the ratio through its side length: area 900 at 150 DPI
		/// gives side 30, times 0.5 is 15, squared is 225.
		/// </summary>
		private static double AdjustAreaForDPI(int targetDPI, int baseDPI, int originalArea)
		{
			double ratio = (double)targetDPI / baseDPI;
			double area = originalArea;
			area = Math.Sqrt(area);
			area *= ratio;
			return area * area;
		}
		public void Process(RecognitionInfo.OriginalZoneCollection oZones, string imageFilename, RecognitionInfo.RecZone recZone, OCROMRParameters parameters)
		{
			OCRProcessCheckBoxZone.CheckParameters(imageFilename, recZone, parameters);
			using (IOCRDocument ocrDocument = OCRProEngine.Instance.CreateNewDocument(imageFilename))
			{
				// Only page 0 is processed, so any other page count is rejected before a parameter
				// file is written.
				if (ocrDocument.PageCount != 1)
				{
					throw new InvalidOperationException("OCRDocument must have 1 page only.");
				}
				IOCRPage ocrPage = ocrDocument.Pages[0];
				// Only the page's horizontal DPI is used, for X and Y settings alike.
				string parametersFilename = OCRProcessCheckBoxZone.CreateParameterFile(parameters, ocrPage.Image.DPIX);
				try
				{
					RecognitionInfo.RecBaseZone checkBoxZone = OCRProcessCheckBoxZone.GetCheckBoxZone(recZone, oZones);
					XMLKFLOCRResults results = OCRProcessCheckBoxZone.ProcessCheckboxes(checkBoxZone, ocrPage, parametersFilename);
					// Set before results are checked, so a zone in which no boxes were found still
					// counts as processed.
					recZone.CheckboxRecognized = true;
					if (results != null)
					{
						// Recognition runs only when at least one rectangle came back; otherwise
						// CheckBoxes gets no entries.
						if (OCRProcessCheckBoxZone.CreateZones(results, checkBoxZone.Top, checkBoxZone.Left, ocrPage))
						{
							ocrPage.Recognize();
							OCRProcessCheckBoxZone.CreateCheckboxResults(ocrPage, recZone);
						}
					}
				}
				finally
				{
					// Runs even when detection or recognition throws, so the parameter file never
					// outlives the call.
					File.Delete(parametersFilename);
				}
			}
		}
		/// <summary>
		/// The choice follows the engine's SDK type at run time, not the ResultAPI setting.
		/// </summary>
		private static void CreateCheckboxResults(IOCRPage page, RecognitionInfo.RecZone recZone)
		{
			if (OCRProEngine.Instance.SDKType == SDKType.IPro)
			{
				OCRProcessCheckBoxZone.CreateIProCheckboxResults(page, recZone);
				return;
			}
			OCRProcessCheckBoxZone.CreateRecAPICheckboxResults(page, recZone);
		}
		/// <summary>
		/// For zone i this reads character i of that zone's trimmed text: if zone 1's text is "01",
		/// character 1 is '1' and the box is ticked; text shorter than i+1 characters gives an
		/// unticked box.
		/// </summary>
		private static void CreateRecAPICheckboxResults(IOCRPage page, RecognitionInfo.RecZone recZone)
		{
			for (int i = 0; i < page.OCRZones.Count; i++)
			{
				IOCRCharacters characters = page.OCRZones[i].Characters;
				string text = characters.Text.Trim();
				bool ticked = false;
				if (i < text.Length)
				{
					ticked = (text[i] == '1');
				}
				RecognitionInfo.RecCheckBoxResult result = new RecognitionInfo.RecCheckBoxResult(string.Empty, ticked, RecognitionInfo.ZoneSearchDirection.Up);
				recZone.CheckBoxes.Add(result);
			}
		}
		/// <summary>
		/// Here a box is ticked only when the zone's whole trimmed text is exactly "1"; any other
		/// text, including empty, gives unticked.
		/// </summary>
		private static void CreateIProCheckboxResults(IOCRPage page, RecognitionInfo.RecZone recZone)
		{
			foreach (IOCRZone ocrZone in page.OCRZones)
			{
				IOCRCharacters characters = ocrZone.Characters;
				RecognitionInfo.RecCheckBoxResult result = new RecognitionInfo.RecCheckBoxResult(string.Empty, characters.Text.Trim() == "1", RecognitionInfo.ZoneSearchDirection.Up);
				recZone.CheckBoxes.Add(result);
			}
		}
		/// <summary>
		/// Returns false and leaves the page's existing user zones untouched when no rectangles
		/// came back.
		/// </summary>
		private static bool CreateZones(XMLKFLOCRResults results, int offsetY, int offsetX, IOCRPage page)
		{
			if (results.XMLOMRRectangle == null || results.XMLOMRRectangle.Length == 0)
			{
				return false;
			}
			// Existing user zones are removed so recognition covers only the detected boxes, one
			// zone per rectangle in result order.
			page.ClearUserZones();
			XMLKFLOCRResultsXMLOMRRectangle[] rectangles = results.XMLOMRRectangle;
			for (int i = 0; i < rectangles.Length; i++)
			{
				XMLKFLOCRResultsXMLOMRRectangle rectangle = rectangles[i];
				// Rectangles are relative to the cropped image, so the crop's top-left is added
				// back: a box at Left 10 in a crop starting at X 500 lands at 510.
				int top = rectangle.Top + offsetY;
				int left = rectangle.Left + offsetX;
				int right = rectangle.Right + offsetX;
				int bottom = rectangle.Bottom + offsetY;
				page.CreateUserZone(left, top, right, bottom, ZoneCreationType.Template);
			}
			if (RecognitionConfig.Instance.Debug)
			{
				page.SaveZoneTemplate(string.Format("{0}{1}-checkboxes.zon", Path.GetTempPath(), page.PageNumber));
			}
			return true;
		}
		/// <summary>
		/// Returns the first original zone, in collection order, whose WithIn(recZone) is true; if
		/// none matches, the RecZone itself is the crop area.
		/// </summary>
		private static RecognitionInfo.RecBaseZone GetCheckBoxZone(RecognitionInfo.RecBaseZone recZone, RecognitionInfo.OriginalZoneCollection oZones)
		{
			RecognitionInfo.RecBaseZone result = recZone;
			foreach (RecognitionInfo.OriginalZone originalZone in oZones)
			{
				if (originalZone.WithIn(recZone))
				{
					result = originalZone;
					break;
				}
			}
			return result;
		}
		private static XMLKFLOCRResults ProcessCheckboxes(RecognitionInfo.RecBaseZone recZone, IOCRPage page, string parametersfileName)
		{
			string tempFileName = Path.GetTempFileName();
			string tempPath = Path.GetTempPath();
			// Only the zone's rectangle is saved, which is why CreateZones later adds the zone's
			// offset back.
			page.SaveImageArea(ImageType.BMP, tempFileName, recZone.Left, recZone.Top, recZone.Right, recZone.Bottom);
			// The temp directory also serves as the results directory, so the results file has a
			// fixed path there.
			OCRProcessCheckBoxZone.ProcessImage(tempFileName, parametersfileName, tempPath);
			XMLKFLOCRResults result = OCRProcessCheckBoxZone.LoadResults(tempPath + cResultsFileName);
			// The results file and the zone image are removed after loading so a later call cannot
			// read stale results; if loading throws they are left behind.
			File.Delete(tempPath + cResultsFileName);
			File.Delete(tempFileName);
			return result;
		}
		/// <summary>
		/// Runs before any engine or file work, so a rejected call leaves no temp files behind.
		/// </summary>
		private static void CheckParameters(string imageFilename, RecognitionInfo.RecZone recZone, OCROMRParameters parameters)
		{
			if (imageFilename == string.Empty)
			{
				throw new ArgumentNullException("imageFilename");
			}
			if (recZone == null)
			{
				throw new ArgumentNullException("recZone");
			}
			if (parameters == null)
			{
				throw new ArgumentNullException("parameters");
			}
		}
		/// <summary>
		/// A missing results file throws from the FileStream constructor before deserializing.
		/// </summary>
		private static XMLKFLOCRResults LoadResults(string fileName)
		{
			XMLKFLOCRResults result = null;
			FileStream fileStream = new FileStream(fileName, FileMode.Open);
			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(XMLKFLOCRResults));
				result = (xmlSerializer.Deserialize(fileStream) as XMLKFLOCRResults);
			}
			finally
			{
				fileStream.Close();
			}
			return result;
		}
	}
}
