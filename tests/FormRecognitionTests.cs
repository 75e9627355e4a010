/*
 * Drives the component's public entry point. FormRecognition hands out IRecognize and IPDFMaker
 * objects. Start writes the shared W-2 rules, sets the summary path and adds one image. The tests
 * then check, in turn, the progress callback order, how a failure is stored in LastException, how
 * a host-supplied password opens an encrypted PDF, and the dump files that debug mode writes. Each
 * test that recognizes pages calls ReleaseEngine afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Intuit.Engine.FormRecognition;
using Intuit.Engine.FormRecognition.Interface;
using Intuit.Engine.FormRecognition.OCRShared;
using Xunit;

namespace FormRecognition.Tests
{
	[Collection("OCR engines")]
	public class FormRecognitionTests
	{
		/// <summary>
		/// Records only document and document-page events with their numbers, so the expected list
		/// captures their order and nesting. Page totals, messages and percentages are ignored.
		/// </summary>
		private class RecordingProgress : IProgress
		{
			public List<string> Calls = new List<string>();
			public void SetTotalPages(int pagecount) { }
			public void StartPage(int page) { }
			public void EndPage(int page) { }
			public void SetDocumentCount(int doccount) { Calls.Add("documents " + doccount); }
			public void StartDocument(int docnum, string docname) { Calls.Add("start document " + docnum); }
			public void EndDocument(int docnum, string docname) { Calls.Add("end document " + docnum); }
			public void SetDocumentPageCount(int pagecount) { }
			public void StartDocumentPage(int page) { Calls.Add("start page " + page); }
			public void EndDocumentPage(int page) { Calls.Add("end page " + page); }
			public void SetActionMessage(string action) { }
			public void SetPageOCRPercentage(int percentage) { }
			public void Complete() { Calls.Add("complete"); }
		}

		/// <summary>
		/// Hands out Passwords in order. Once the list is used up, it returns false with a null
		/// password. Asked counts every call, including the one that refuses.
		/// </summary>
		private class Answers : IPermissionAccess
		{
			public string[] Passwords;
			public int Asked = 0;
			public bool GetPassword(string prompt, out string password)
			{
				password = Asked < Passwords.Length ? Passwords[Asked] : null;
				// Asked is compared before it is incremented. With two passwords, calls one and
				// two return true and a third would return false.
				return Asked++ < Passwords.Length;
			}
		}

		/// <summary>
		/// Writes W2Rules to folder/rules.xml and the summary to folder/summary.xml. Both are fixed
		/// names, so a second Start in the same folder overwrites them.
		/// </summary>
		private static IRecognize Start(IFormRecognition formRecognition, string folder, string image)
		{
			string rules = Path.Combine(folder, "rules.xml");
			File.WriteAllText(rules, RecognitionTests.W2Rules);
			IRecognize recognize = formRecognition.Recognize;
			recognize.SetFormRulesFile(rules);
			recognize.SetSummaryFile(Path.Combine(folder, "summary.xml"));
			recognize.AddImageFile(image);
			return recognize;
		}

		[Fact]
		public void RecognizeReportsProgressAndWritesTheSummary()
		{
			string folder = TestPages.Folder();
			IFormRecognition formRecognition = new Intuit.Engine.FormRecognition.FormRecognition();
			IRecognize recognize = Start(formRecognition, folder, TestPages.W2(folder, "w2.bmp", "123-45-6789", "52,345.67"));
			RecordingProgress progress = new RecordingProgress();
			recognize.RecognizeImagesWithProgress(Path.Combine(folder, "out"), progress);
			formRecognition.ReleaseEngine();

			// Document and page numbers start at 1. The expected list has document page 1 started
			// and ended twice inside document 1.
			Assert.Equal(new string[] { "documents 1", "start document 1", "start page 1", "end page 1", "start page 1", "end page 1", "end document 1", "complete" }, progress.Calls.ToArray());
			XmlDocument summary = new XmlDocument();
			summary.Load(Path.Combine(folder, "summary.xml"));
			Assert.NotNull(summary.SelectSingleNode("//Document[@DocumentID='W2']"));
		}

		[Fact]
		public void FailuresAreKeptInLastException()
		{
			IRecognize recognize = new Intuit.Engine.FormRecognition.FormRecognition().Recognize;
			// The ArgumentException for a missing rules file is thrown wrapped in OCRException.
			// The same instance is kept in LastException.
			OCRException wrapped = Assert.Throws<OCRException>(delegate { recognize.SetFormRulesFile("/nowhere/rules.xml"); });
			Assert.Same(wrapped, recognize.LastException);
			Assert.IsType<ArgumentException>(wrapped.InnerException);
		}

		[Fact]
		public void ProtectedPdfOpensWithThePasswordTheHostGives()
		{
			string folder = TestPages.Folder();
			IFormRecognition formRecognition = new Intuit.Engine.FormRecognition.FormRecognition();
			string plain = Path.Combine(folder, "plain.pdf");
			string locked = Path.Combine(folder, "locked.pdf");
			IPDFMaker maker = formRecognition.PDFMaker;
			maker.AddImageFile(TestPages.W2(folder, "w2.bmp", "123-45-6789", "52,345.67"));
			maker.CreatePDF(plain);
			// Encrypts the PDF with user password "secret", owner password "owner" and a 256-bit
			// key.
			TestPages.Run("qpdf", "--encrypt secret owner 256 -- \"" + plain + "\" \"" + locked + "\"");

			IRecognize recognize = Start(formRecognition, folder, locked);
			Answers answers = new Answers();
			// "wrong" is rejected first and "secret" opens the file, so exactly two asks are
			// expected. PermissionAccess is set on the concrete Recognize class.
			answers.Passwords = new string[] { "wrong", "secret" };
			((Recognize)recognize).PermissionAccess = answers;
			recognize.RecognizeImages(Path.Combine(folder, "out"));
			Assert.Equal(2, answers.Asked);
			XmlDocument summary = new XmlDocument();
			summary.Load(Path.Combine(folder, "summary.xml"));
			Assert.NotNull(summary.SelectSingleNode("//Document[@DocumentID='W2']"));

			recognize = Start(formRecognition, folder, locked);
			answers = new Answers();
			// With no passwords, the first ask refuses. Recognition then throws OCRUserException
			// and stores it in LastException.
			answers.Passwords = new string[0];
			((Recognize)recognize).PermissionAccess = answers;
			OCRUserException refused = Assert.Throws<OCRUserException>(delegate { recognize.RecognizeImages(Path.Combine(folder, "out")); });
			Assert.Same(refused, recognize.LastException);
			formRecognition.ReleaseEngine();
		}

		[Fact]
		public void DebugModeWritesItsDumps()
		{
			string folder = TestPages.Folder();
			// A unique base name ensures that the dumps checked in the temp folder come from this
			// run.
			string name = "debug-" + Guid.NewGuid().ToString("N");
			IFormRecognition formRecognition = new Intuit.Engine.FormRecognition.FormRecognition();
			IRecognize recognize = Start(formRecognition, folder, TestPages.W2(folder, name + ".bmp", "123-45-6789", "52,345.67"));
			recognize.SetDebugMode(true);
			try
			{
				recognize.RecognizeImages(Path.Combine(folder, "out"));
			}
			finally
			{
				// Debug mode is switched back off even when recognition throws.
				recognize.SetDebugMode(false);
				formRecognition.ReleaseEngine();
			}
			// The dumps are named after the image's base name and written to the temp folder. The
			// .txt dump holds recognized text.
			Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), name + ".bmk")));
			Assert.Contains("Wages", File.ReadAllText(Path.Combine(Path.GetTempPath(), name + ".txt")));
		}
	}
}
