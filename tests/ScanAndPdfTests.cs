/*
 * Runs the scanner and PDF paths once for each OCR engine type. The scanner test expects every
 * subfolder of the folder named by OCR_SCANNERS to count as a scanner, with rendered pages in
 * Feeder as its input. Both tests set the SDK type on the shared engine singleton first and
 * release it in finally, so a failed assertion does not leave that state behind for the next test.
 */
using System;
using System.IO;
using Intuit.Engine.FormRecognition;
using Intuit.Engine.FormRecognition.OCREngine;
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using Xunit;

namespace FormRecognition.Tests
{
	/// <summary>
	/// Tests in one xUnit collection never run in parallel, which keeps them from fighting over the
	/// engine singleton.
	/// </summary>
	[Collection("OCR engines")]
	public class ScanAndPdfTests
	{
		[Theory]
		[InlineData(SDKType.RecAPI)]
		[InlineData(SDKType.IPro)]
		public void ScannersComeFromTheFolderAndScanTheirFeeder(SDKType engine)
		{
			string folder = TestPages.Folder();
			Directory.CreateDirectory(Path.Combine(folder, "Desk"));
			string feeder = Path.Combine(folder, "Feeder");
			Directory.CreateDirectory(feeder);
			TestPages.Form(feeder, "1.bmp", "1.00");
			TestPages.Form(feeder, "2.bmp", "2.00");
			Environment.SetEnvironmentVariable("OCR_SCANNERS", folder);
			OCRProEngine.Instance.SDKType = engine;
			try
			{
				Scan scan = new Scan();
				Assert.Equal(2, scan.GetScannerCount());
				// Index 1 is expected to be Feeder, with Desk before it.
				Assert.Equal("Feeder", scan.GetScanner(1));

				// Both bitmaps in Feeder are expected to end up as pages of the one image file
				// returned.
				string tiff = scan.AcquireImage("Feeder", true).Filename;
				Assert.Equal(2, OCRProEngine.Instance.GetImageFilePageCount(tiff));

				// A scanner that doesn't exist must throw, and that same exception object must
				// also be kept in LastException.
				Exception thrown = Assert.ThrowsAny<Exception>(delegate { scan.AcquireImage("Nowhere", true); });
				Assert.Same(thrown, scan.LastException);

				IOCRScanners scanners = OCRProEngine.Instance.SDKEngine.Scanners;
				// Installing is expected to leave the count at two rather than add a scanner.
				scanners.InstallScanner();
				Assert.Equal(2, scanners.Count);
			}
			finally
			{
				Environment.SetEnvironmentVariable("OCR_SCANNERS", null);
				OCRProEngine.Instance.Release();
			}
		}

		[Theory]
		[InlineData(SDKType.RecAPI)]
		[InlineData(SDKType.IPro)]
		public void PdfMakerJoinsImagesAndRefusesEmptyNames(SDKType engine)
		{
			string folder = TestPages.Folder();
			OCRProEngine.Instance.SDKType = engine;
			try
			{
				PDFMaker maker = new PDFMaker();
				maker.AddImageFile(TestPages.Form(folder, "a.bmp", "1.00"));
				maker.AddImageFile(TestPages.Form(folder, "b.bmp", "2.00"));
				string pdf = Path.Combine(folder, "out.pdf");
				maker.CreatePDF(pdf);
				Assert.Equal(2, TestPages.PdfPages(pdf));

				// An empty name and a null path are both expected to be rejected as
				// ArgumentNullException, not as plain ArgumentException.
				Assert.Throws<ArgumentNullException>(delegate { maker.AddImageFile(string.Empty); });
				Assert.Throws<ArgumentNullException>(delegate { maker.CreatePDF(null); });
			}
			finally
			{
				OCRProEngine.Instance.Release();
			}
		}
	}
}
