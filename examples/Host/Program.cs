/*
 * A console host for the FormRecognition engine. Main picks a command from the arguments and
 * passes the matching interface to its handler: recognizing, scanning or PDF making. The finally
 * block releases the engine on usage errors and exceptions too. Recognize sets the rules and
 * summary files, reads options and images from the fifth argument on, and runs recognition into
 * the results file with console progress. Exit codes are 0 for success, 1 for usage and 2 for a
 * failure caught in Recognize or Scan. Pdf does not catch, so its exceptions leave Main.
 */
using System;
using Intuit.Engine.FormRecognition;
using Intuit.Engine.FormRecognition.Interface;

namespace HostExample
{
	/// <summary>
	/// Does the host application's part: creates FormRecognition and works through
	/// IFormRecognition and the interfaces it hands out.
	/// </summary>
	class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			IFormRecognition formRecognition = new FormRecognition();
			try
			{
				if (args.Length >= 5 && args[0] == "recognize")
					return Recognize(formRecognition.Recognize, args);
				if (args.Length == 1 && args[0] == "scanners")
					return Scanners(formRecognition.Scan);
				// The third argument is allowed only as --hide-ui, so hideUI is true exactly when
				// that flag is present.
				if ((args.Length == 2 || (args.Length == 3 && args[2] == "--hide-ui")) && args[0] == "scan")
					return Scan(formRecognition.Scan, args[1], args.Length == 3);
				if (args.Length >= 3 && args[0] == "pdf")
					return Pdf(formRecognition.PDFMaker, args);

				Console.WriteLine("usage: Host recognize RULES SUMMARY RESULTS [--dictionary FILE] [--extensions PATH] [--debug] (IMAGE... | --folder DIR MASK)");
				Console.WriteLine("       Host scanners");
				Console.WriteLine("       Host scan NAME [--hide-ui]");
				Console.WriteLine("       Host pdf OUT IMAGE...");
				return 1;
			}
			finally
			{
				formRecognition.ReleaseEngine();
			}
		}

		static int Recognize(IRecognize recognize, string[] args)
		{
			try
			{
				recognize.SetFormRulesFile(args[1]);
				recognize.SetSummaryFile(args[2]);
				// Options and image paths may be mixed in any order after the results file. Given
				// recognize r s out --folder in *.tif a.tif, it adds the folder and mask first,
				// then a.tif.
				for (int i = 4; i < args.Length; i++)
				{
					if (args[i] == "--dictionary")
						recognize.SetDictionaryFile(args[++i]);
					else if (args[i] == "--extensions")
						recognize.SetExtensionsPath(args[++i]);
					else if (args[i] == "--debug")
						recognize.SetDebugMode(true);
					else if (args[i] == "--folder")
					{
						recognize.AddImageFiles(args[i + 1], args[i + 2]);
						// Skips the folder and mask; the loop's i++ then moves past them, three
						// places in all.
						i += 2;
					}
					else
						recognize.AddImageFile(args[i]);
				}
				// args[3] is the results file. Recognition starts only after every option and
				// image has been set.
				recognize.RecognizeImagesWithProgress(args[3], new ConsoleProgress());
			}
			catch (Exception)
			{
				// Prints the engine's LastException, not the exception caught here.
				Console.WriteLine("failed: {0}", recognize.LastException);
				return 2;
			}
			return 0;
		}

		static int Scanners(IScan scan)
		{
			int count = scan.GetScannerCount();
			Console.WriteLine("{0} scanner(s)", count);
			for (int i = 0; i < count; i++)
				Console.WriteLine(scan.GetScanner(i));
			return 0;
		}

		static int Scan(IScan scan, string name, bool hideUI)
		{
			try
			{
				// Prints the file name of the acquired image.
				Console.WriteLine(scan.AcquireImage(name, hideUI).Filename);
			}
			catch (Exception)
			{
				Console.WriteLine("failed: {0}", scan.LastException);
				return 2;
			}
			return 0;
		}

		static int Pdf(IPDFMaker maker, string[] args)
		{
			// Images are added from the third argument on, in order. The PDF is written to args[1]
			// once all of them are added.
			for (int i = 2; i < args.Length; i++)
				maker.AddImageFile(args[i]);
			maker.CreatePDF(args[1]);
			Console.WriteLine(args[1]);
			return 0;
		}
	}

	/// <summary>
	/// Prints each progress callback.
	/// </summary>
	class ConsoleProgress : IProgress
	{
		/// <summary>
		/// Each callback only prints its arguments.
		/// </summary>
		public void SetTotalPages(int pagecount) { Console.WriteLine("total pages {0}", pagecount); }
		public void StartPage(int page) { Console.WriteLine("start page {0}", page); }
		public void EndPage(int page) { Console.WriteLine("end page {0}", page); }
		public void SetDocumentCount(int doccount) { Console.WriteLine("documents {0}", doccount); }
		public void StartDocument(int docnum, string docname) { Console.WriteLine("start document {0} {1}", docnum, docname); }
		public void EndDocument(int docnum, string docname) { Console.WriteLine("end document {0} {1}", docnum, docname); }
		public void SetDocumentPageCount(int pagecount) { Console.WriteLine("document pages {0}", pagecount); }
		public void StartDocumentPage(int page) { Console.WriteLine("start document page {0}", page); }
		public void EndDocumentPage(int page) { Console.WriteLine("end document page {0}", page); }
		public void SetActionMessage(string action) { Console.WriteLine("action: {0}", action); }
		public void SetPageOCRPercentage(int percentage) { Console.WriteLine("page OCR {0}%", percentage); }
		public void Complete() { Console.WriteLine("complete"); }
	}
}
