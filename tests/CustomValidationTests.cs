/*
 * Runs a custom-validation plug-in from the host example's extensions folder in two ways: through
 * the recognition processor on a rendered page, and directly on hand-built summaries. The first
 * test reads a W-2 and looks for a CustomValidation diagnostic. It then expects no diagnostic when
 * the plug-in file is not a library, or when the OCRCustomValidation environment variable is
 * FALSE. Validate turns compact field strings into result and summary files, wraps them in a
 * CVSummary and runs the plug-in launcher, so the per-form tests can read the diagnostics left on
 * each SummaryDocument. The last test calls the plug-in's global checks by reflection.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using Intuit.Engine.FormRecognition.OCRValidation;
using Intuit.Engine.FormRecognition.OCREngine;
using Intuit.Engine.FormRecognition.Recognition;
using Intuit.Engine.FormRecognition.Recognition.Parse;
using Intuit.Engine.FormRecognition.Recognition.Parse.Results;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;
using Xunit;

namespace FormRecognition.Tests
{
	/// <summary>
	/// The shared collection stops these tests from running in parallel with the other engine
	/// tests. They change the process-wide OCRProEngine.Instance.SDKType and, here, an environment
	/// variable.
	/// </summary>
	[Collection("OCR engines")]
	public class CustomValidationTests
	{
		/// <summary>
		/// The plug-in, where the build puts it for the host example.
		/// </summary>
		public static string PluginFolder()
		{
			// Walks up from the test binary's folder until it reaches the folder that holds
			// FormRecognition.sln, because the plug-in path is relative to that root.
			string folder = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(folder, "FormRecognition.sln")))
				folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
			// The result ends with a separator, so callers append the plug-in file name directly,
			// as Validate and the reflection test do.
			return Path.Combine(folder, "examples/Host/extensions/");
		}

		/// <summary>
		/// This is a bare file name. The rules name it inside CustomValidationAssembly, and the
		/// folder comes from the extensions path given to the processor.
		/// </summary>
		private const string Plugin = "Intuit.Engine.FormRecognition.OCRCustomValidation.dll";

		[Fact]
		public void RecognizedW2WithAWrongSsnIsFlaggedUnlessSwitchedOff()
		{
			string folder = TestPages.Folder();
			OCRProEngine.Instance.SDKType = SDKType.RecAPI;
			// Inserts the CustomValidationAssembly element as the last child of DocumentRules,
			// which switches the plug-in on for this rule set.
			string rules = RecognitionTests.W2Rules.Replace("</DocumentRules>", "<CustomValidationAssembly>" + Plugin + "</CustomValidationAssembly></DocumentRules>");
			// The page carries an SSN that the plug-in is expected to flag.
			string image = TestPages.W2(folder, "w2.bmp", "666-12-3456", "52,345.67");
			// Matches the diagnostic the plug-in attaches to the SSN item of the W2 document.
			string flag = "//Document[@DocumentID='W2']/Diagnostic[@Type='CustomValidation' and @ItemID='SSN']";

			Assert.NotNull(RecognitionTests.RecognizeWithExtensions(folder, rules, PluginFolder(), image).SelectSingleNode(flag));
			// A file that is no library is not loaded, and the page is read without the checks.
			string notALibrary = Path.Combine(folder, "bad") + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(notALibrary);
			// The file has the same name as the real plug-in, so only its content differs from the
			// first run.
			File.WriteAllText(notALibrary + Plugin, "not a library");
			Assert.Null(RecognitionTests.RecognizeWithExtensions(folder, rules, notALibrary, image).SelectSingleNode(flag));
			// FALSE switches the checks off even with the real plug-in folder. The finally block
			// passes null, which removes the variable so that later tests in the process run with
			// it unset.
			Environment.SetEnvironmentVariable("OCRCustomValidation", "FALSE");
			try
			{
				Assert.Null(RecognitionTests.RecognizeWithExtensions(folder, rules, PluginFolder(), image).SelectSingleNode(flag));
			}
			finally
			{
				Environment.SetEnvironmentVariable("OCRCustomValidation", null);
			}
		}

		/// <summary>
		/// Runs the entity pass over one entity of result files, each document given as
		/// "FIELD=value|value;FIELD=value", as the recognition assembly wraps them.
		/// </summary>
		private static SummaryDocuments Validate(string form, params string[] documents)
		{
			string folder = TestPages.Folder();
			StringBuilder summary = new StringBuilder("<RecognitionSummary><Entity EntityID='e'>");
			for (int d = 0; d < documents.Length; d++)
			{
				// Result file d.xml names d.pdf as its output image. This keeps the summary's
				// documents in argument order, so documents[d] in the tests is the d-th string.
				StringBuilder result = new StringBuilder("<RecognitionResult DocumentID='" + form + "' EntityID='e' OutputImageFileName='" + d + ".pdf'>");
				foreach (string field in documents[d].Split(';'))
				{
					string[] parts = field.Split('=');
					result.Append("<Field ID='" + parts[0] + "'>");
					foreach (string value in parts[1].Split('|'))
						result.Append("<Value Value='" + value + "' />");
					result.Append("</Field>");
				}
				// The files use fixed names in the test folder, so each call overwrites the last
				// call's files.
				string resultFile = Path.Combine(folder, d + ".xml");
				File.WriteAllText(resultFile, result.Append("</RecognitionResult>").ToString());
				summary.Append("<Document DocumentID='" + form + "' ResultFileName='" + resultFile + "' />");
			}
			string summaryFile = Path.Combine(folder, "summary.xml");
			File.WriteAllText(summaryFile, summary.Append("</Entity></RecognitionSummary>").ToString());

			RecognitionSummary recSummary = RecognitionSummary.Load(summaryFile);
			// The builder gets the same summary object and folder. The empty DocumentRules means
			// no rule file is read for this pass.
			CVSummary cvSummary = new CVSummary(recSummary, new RecResultBuilder(recSummary, folder), new DocumentRules());
			// The tests read diagnostics from recSummary afterwards, so the plug-in's findings are
			// expected on the objects that CVSummary wraps.
			ValidationModuleLauncherFactory.OCRFieldValidationPluginLauncher.LaunchValidationModule(PluginFolder() + Plugin, cvSummary, null);
			// Only entity 'e' is built, so Entities[0] holds every document.
			return recSummary.Entities[0].Documents;
		}

		/// <summary>
		/// Returns true when any CustomValidation diagnostic matches both the field and the line.
		/// The tests pass -1 for a single-valued field and 1 or 2 for the values of a multi-valued
		/// one.
		/// </summary>
		private static bool Flagged(SummaryDocument document, string field, int line)
		{
			foreach (Diagnostic diagnostic in document.Diagnostics)
				if (diagnostic.Type == DiagnosticType.CustomValidation && diagnostic.ItemID == field && diagnostic.Line == line)
					return true;
			return false;
		}

		[Fact]
		public void W2WagesAgreeInCentsAndContinuationReadsItsParentsMedicareWages()
		{
			// SSWAGES 50000.10 plus SSTIPS 1000.20 gives 51000.30, which equals MEDICAREWAGES in
			// cents, so no flag is expected. The second document has only STATEWAGES and is
			// checked against the parent's 51000.30. 40000, under that amount, passes, and 60000,
			// over it, is flagged.
			SummaryDocuments documents = Validate("W2",
				"WAGES=50000;MEDICAREWAGES=51000.30;SSWAGES=50000.10;SSTIPS=1000.20",
				"STATEWAGES=40000|60000");
			Assert.False(Flagged(documents[0], "SSWAGES", -1));
			Assert.False(Flagged(documents[1], "STATEWAGES", 1));
			Assert.True(Flagged(documents[1], "STATEWAGES", 2));
		}

		[Fact]
		public void Form1099RAmountsOverGrossAndIncompleteRowsAreFlagged()
		{
			// GROSSDIST is 1000. LCLDIST 500 passes while 1500 is flagged. FEDTAX 100 plus
			// STAMOUNT 950 gives 1050, which is over 1000. The "1.2.3" value is not counted as an
			// amount.
			SummaryDocuments documents = Validate("1099-R",
				"GROSSDIST=1000;LCLDIST=500|1500;FEDTAX=100;STAMOUNT=950|1.2.3;STDIST=900;PYERSTID=12|34;PYERST=IL|;TOTEMPCONT=1.2.3");
			Assert.False(Flagged(documents[0], "LCLDIST", 1));
			Assert.True(Flagged(documents[0], "LCLDIST", 2));
			// Federal and state withholding together exceed the gross distribution.
			Assert.True(Flagged(documents[0], "FEDTAX", -1));
			// Text with two decimal points is no amount.
			Assert.False(Flagged(documents[0], "STAMOUNT", 2));
			// The same unparsable text on a single-valued field raises no flag either.
			Assert.False(Flagged(documents[0], "TOTEMPCONT", -1));
			// The second payer state ID has no payer state.
			Assert.False(Flagged(documents[0], "PYERSTID", 1));
			Assert.True(Flagged(documents[0], "PYERSTID", 2));
		}

		[Fact]
		public void SsaChecksReadTheValues()
		{
			// In the first document, 100.10 minus 20.20 is 79.90, which matches NETBENEFIT. The
			// second has no repayment, yet its net is 80 against 100 paid, so it is expected to be
			// flagged along with its SSN.
			SummaryDocuments documents = Validate("SSA-1099",
				"BENESSN=123-45-6789;BENEFITPAID=100.10;BENEFITREPAID=20.20;NETBENEFIT=79.90",
				"BENESSN=666-12-3456;BENEFITPAID=100;NETBENEFIT=80");
			Assert.False(Flagged(documents[0], "BENESSN", -1));
			Assert.True(Flagged(documents[1], "BENESSN", -1));
			Assert.False(Flagged(documents[0], "NETBENEFIT", -1));
			Assert.True(Flagged(documents[1], "NETBENEFIT", -1));
		}

		[Fact]
		public void GlobalChecksTellGoodValuesFromBad()
		{
			// Loads the plug-in assembly directly and creates the rules type through its public
			// parameterless constructor.
			Type type = Assembly.LoadFrom(PluginFolder() + Plugin).GetType("Intuit.Engine.FormRecognition.OCRCustomValidation.Global.GlobalCustomValidationRules");
			object rules = Activator.CreateInstance(type);
			// Each row holds a method name, a value it must accept and a value it must reject.
			string[][] cases = {
				new string[] { "Validate_PostalCode", "62701-1234", "6270" },
				new string[] { "Validate_State", "IL", "XX" },
				new string[] { "Validate_EIN", "12-3456789", "07-1234567" },
				new string[] { "Validate_SSN", "123-45-6789", "900-12-3456" },
				new string[] { "Validate_SSN", "123-45-6789", "123-00-6789" },
				new string[] { "ValidateDistCode", "7D", "7Z" },
				new string[] { "ValidateDistCode", "G", "" } };
			foreach (string[] check in cases)
			{
				// The message names the method and its input, so a failing row can be found.
				Assert.True((bool)type.GetMethod(check[0]).Invoke(rules, new object[] { check[1] }), check[0] + " " + check[1]);
				Assert.False((bool)type.GetMethod(check[0]).Invoke(rules, new object[] { check[2] }), check[0] + " " + check[2]);
			}
			// The two-argument checks take the state first. "ZZ" rejects the same tax ID that "IL"
			// accepts.
			Assert.True((bool)type.GetMethod("Validate_PostalCodeForState").Invoke(rules, new object[] { "IL", "62701" }));
			Assert.False((bool)type.GetMethod("Validate_PostalCodeForState").Invoke(rules, new object[] { "IL", "90210" }));
			Assert.True((bool)type.GetMethod("Validate_StateTaxID").Invoke(rules, new object[] { "IL", "1234-5678" }));
			Assert.False((bool)type.GetMethod("Validate_StateTaxID").Invoke(rules, new object[] { "ZZ", "1234-5678" }));
		}
	}
}
