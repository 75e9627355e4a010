/*
 * Drives RecEngine directly. One page goes through zoning, line removal, recognition and XML
 * export. Page counting and multi-source PDF output are checked, including a source that fails
 * partway. Finally, OnGetPassword is tested against an encrypted PDF. Each test releases its
 * engine in finally, after disposing the document.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Intuit.Engine.FormRecognition.OCRRecAPISDK;
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using Intuit.Engine.FormRecognition.OCRShared;
using OCRCore;
using Xunit;

namespace FormRecognition.Tests
{
	[Collection("OCR engines")]
	public class RecEngineTests
	{
		[Fact]
		public void PageIsZonedLinesRemovedAndRecognized()
		{
			string folder = TestPages.Folder();
			string form = TestPages.Form(folder, "form.bmp", "45678.90");
			RecEngine engine = new RecEngine();
			try
			{
				using (IOCRDocument doc = engine.CreateDocument())
				{
					doc.LoadImage(form);
					Assert.Equal(1, doc.PageCount);
					IOCRPage page = doc.Pages[0];
					// The generated form is drawn at 300 DPI.
					Assert.Equal(300, page.Image.DPIX);
					Assert.True(page.LocateZones());
					Assert.NotEqual(0, page.UserZones.Count);

					IOCRLines lines = page.RemoveLines();
					Assert.Equal(1, lines.Count);
					// The form carries one ruled line near y 500 to 505, about 1590 to 1600 pixels
					// long.
					Assert.InRange(lines[0].StartY, 500, 505);
					Assert.InRange(lines[0].EndX - lines[0].StartX, 1590, 1600);

					Assert.True(page.Recognize());
					string all = new string(Letters(page));
					Assert.Contains("Wages", all);
					Assert.Contains("45678.90", all);

					string xml = Path.Combine(folder, "page.xml");
					page.ConvertToXml(xml);
					XmlDocument result = new XmlDocument();
					result.Load(xml);
					XmlNamespaceManager ns = new XmlNamespaceManager(result.NameTable);
					// XPath needs the namespace bound to a prefix. "OCR" is this test's own choice
					// and must match the queries below.
					ns.AddNamespace("OCR", "http://www.scansoft.com/omnipage/xml/ssdoc-schema3.xsd");
					bool found = false;
					// Looks for the text zone whose line holds the word ACME.
					foreach (XmlElement zone in result.SelectNodes("//OCR:zones/OCR:textZone", ns))
					{
						if (zone.SelectSingleNode("OCR:ln/OCR:wd[.='ACME']", ns) != null)
						{
							found = true;
							// The block starts at the label, 100 pixels in: 480 twips at 300 DPI.
							Assert.InRange(int.Parse(zone.GetAttribute("l")), 450, 600);
						}
					}
					Assert.True(found);
				}
			}
			finally
			{
				engine.Release();
			}
		}

		/// <summary>
		/// Reads only the first zone, so both "Wages" and the amount are expected in OCRZones[0].
		/// </summary>
		private static char[] Letters(IOCRPage page)
		{
			List<char> letters = new List<char>();
			foreach (IOCRCharacter c in page.OCRZones[0].Characters)
				letters.Add(c.CharValue);
			return letters.ToArray();
		}

		[Fact]
		public void PagesAreCountedAndWrittenToPdf()
		{
			string folder = TestPages.Folder();
			string first = TestPages.Form(folder, "a.bmp", "1.00");
			string second = TestPages.Form(folder, "b.bmp", "2.00");
			string tiff = Path.Combine(folder, "two.tif");
			// Two single-page images are written as a two-page TIFF G4.
			List<CorePage> pages = ImageFiles.Load(first, null);
			pages.AddRange(ImageFiles.Load(second, null));
			ImageFiles.Save(tiff, CoreFormat.TiffG4, pages);

			RecEngine engine = new RecEngine();
			try
			{
				Assert.Equal(2, engine.GetImageFileCount(tiff));

				string pdf = Path.Combine(folder, "out.pdf");
				engine.SaveImagesToPDF(new string[] { tiff, first }, pdf);
				// The TIFF's two pages plus the one from first make 3.
				Assert.Equal(3, TestPages.PdfPages(pdf));

				// A source that fails still closes the output, holding the pages before it.
				string partial = Path.Combine(folder, "partial.pdf");
				Assert.ThrowsAny<System.Exception>(delegate { engine.SaveImagesToPDF(new string[] { first, Path.Combine(folder, "none.bmp") }, partial); });
				Assert.Equal(1, TestPages.PdfPages(partial));
			}
			finally
			{
				engine.Release();
			}
		}

		[Fact]
		public void EncryptedPdfAsksForThePasswordUntilItIsRight()
		{
			string folder = TestPages.Folder();
			string form = TestPages.Form(folder, "form.bmp", "1.00");
			string plain = Path.Combine(folder, "plain.pdf");
			string locked = Path.Combine(folder, "locked.pdf");
			RecEngine engine = new RecEngine();
			try
			{
				engine.SaveImagesToPDF(new string[] { form }, plain);
				TestPages.Run("qpdf", "--encrypt secret owner 256 -- \"" + plain + "\" \"" + locked + "\"");

				List<string> prompts = new List<string>();
				string[] answers = { "wrong", "secret" };
				// Answers by the number of prompts so far: "wrong" first, then "secret".
				engine.OnGetPassword = delegate(string prompt, out string password)
				{
					password = answers[prompts.Count];
					prompts.Add(prompt);
					return true;
				};
				using (IOCRDocument doc = engine.CreateDocument())
				{
					doc.LoadImage(locked);
					Assert.Equal(1, doc.PageCount);
				}
				Assert.Equal(2, prompts.Count);
				// The first prompt names the file, and the retry prompt says the password was
				// incorrect.
				Assert.Contains("locked.pdf", prompts[0]);
				Assert.Contains("incorrect", prompts[1]);

				// A callback that refuses makes LoadImage throw OCRUserException.
				engine.OnGetPassword = delegate(string prompt, out string password)
				{
					password = null;
					return false;
				};
				using (IOCRDocument doc = engine.CreateDocument())
					Assert.Throws<OCRUserException>(delegate { doc.LoadImage(locked); });
			}
			finally
			{
				engine.Release();
			}
		}
	}
}
