/*
 * Runs a generated one-field form through the ProEngine wrapper: load, zone, remove ruled lines
 * and recognize. It then joins the text of each flow zone.
 */
using System.Text;
using Intuit.Engine.FormRecognition.OCRIProSDK;
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using Xunit;

namespace FormRecognition.Tests
{
	[Collection("OCR engines")]
	public class ProEngineTests
	{
		[Fact]
		public void PageIsZonedAndRecognized()
		{
			string form = TestPages.Form(TestPages.Folder(), "form.bmp", "45678.90");
			ProEngine engine = new ProEngine();
			try
			{
				// The document is disposed before Release runs in finally, and the engine is
				// released even when an assertion fails.
				using (IOCRDocument doc = engine.CreateDocument())
				{
					doc.LoadImage(form);
					IOCRPage page = doc.Pages[0];
					// This page number is 0-based; Pages[0] reports 0.
					Assert.Equal(0, page.PageNumber);
					Assert.True(page.LocateZones());
					Assert.Equal(1, page.RemoveLines().Count);
					Assert.True(page.Recognize());

					StringBuilder text = new StringBuilder();
					foreach (IOCRZone zone in page.OCRZones)
					{
						Assert.True(zone.IsFlowType);
						text.Append(zone.Characters.Text).Append('\n');
					}
					Assert.Contains("Wages 45678.90", text.ToString());
					Assert.Contains("Employer ACME", text.ToString());
				}
			}
			finally
			{
				engine.Release();
			}
		}
	}
}
