/*
 * Runs the recognition processor end to end on rendered pages and checks the summary and result
 * files it writes. It also has unit checks on ruled-line geometry, keyword and validation rules,
 * and number-to-words conversion. Recognize writes the rules, runs the processor into folder/out
 * and reloads summary.xml. Result follows a Document's ResultFileName to its result file. Engine
 * choice and auto-zoning are process-wide, so tests that change them restore RecAPI and false in
 * finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using Intuit.Engine.FormRecognition.OCREngine;
using Intuit.Engine.FormRecognition.Recognition;
using Intuit.Engine.FormRecognition.Recognition.OCR;
using Intuit.Engine.FormRecognition.Recognition.Parse;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;
using Xunit;

namespace FormRecognition.Tests
{
	[Collection("OCR engines")]
	public class RecognitionTests
	{
		/// <summary>
		/// The SSN field identifies the entity and the EIN field the issuer, which is why the
		/// summary nests the W2 under Entity 123-45-6789 with that IssuerID. Other tests splice
		/// extra XML in with Replace on "&lt;/Document&gt;" and "&lt;/DocumentRules&gt;", so each
		/// of those tags must appear exactly once.
		/// </summary>
		public const string W2Rules =
			"<DocumentRules><Document Name='W2'>" +
			"<Field ID='Box a' MapID='SSN' DataType='SSN' Identifies='EntityID'><IdentifyField><Keyword>social security number</Keyword></IdentifyField><DataExtract /></Field>" +
			"<Field ID='Box b' MapID='FEDIDNUMBER' DataType='EIN' Identifies='IssuerID'><IdentifyField><Keyword>Employer identification number</Keyword></IdentifyField><DataExtract /></Field>" +
			"<Field ID='Box 1' MapID='WAGES' DataType='Numeric'><IdentifyField><Keyword>Wages, tips, other compensation</Keyword></IdentifyField><DataExtract /></Field>" +
			"<Field ID='Box 2' MapID='FEDTAXWH' DataType='Numeric'><IdentifyField><Keyword>Federal income tax withheld</Keyword></IdentifyField><DataExtract /></Field>" +
			"<Field ID='Issued' MapID='ISSUED' DataType='Date' Optional='true'><IdentifyField><Keyword>Date of issue</Keyword></IdentifyField><DataExtract /></Field>" +
			"</Document></DocumentRules>";

		/// <summary>
		/// Runs the processor on the images as the component joins it, and returns the summary.
		/// </summary>
		public static XmlDocument Recognize(string folder, string rules, params string[] images)
		{
			return RecognizeWithExtensions(folder, rules, null, images);
		}

		/// <summary>
		/// A null extensionsPath skips SetExtensionsPath. The rules file and summary use fixed
		/// names in folder, so each run overwrites the last run's files.
		/// </summary>
		public static XmlDocument RecognizeWithExtensions(string folder, string rules, string extensionsPath, params string[] images)
		{
			string rulesFile = Path.Combine(folder, "rules.xml");
			File.WriteAllText(rulesFile, rules);
			RecognitionProcessor processor = new RecognitionProcessor();
			processor.SetFormRulesFilename(rulesFile);
			processor.SetSummaryFilename(Path.Combine(folder, "summary.xml"));
			if (extensionsPath != null)
				processor.SetExtensionsPath(extensionsPath);
			foreach (string image in images)
				processor.AddImageFile(image);
			processor.RecognizeImages(Path.Combine(folder, "out"));

			XmlDocument summary = new XmlDocument();
			summary.Load(Path.Combine(folder, "summary.xml"));
			return summary;
		}

		public static XmlDocument Result(XmlDocument summary, string documentID)
		{
			// Takes the first Document with that ID and loads the result file its ResultFileName
			// points to.
			XmlElement document = (XmlElement)summary.SelectSingleNode("//Document[@DocumentID='" + documentID + "']");
			XmlDocument result = new XmlDocument();
			result.Load(document.GetAttribute("ResultFileName"));
			return result;
		}

		private static string Value(XmlDocument result, string mapID)
		{
			// Result files key fields by MapID rather than by rule ID, so "WAGES" here matches the
			// field declared as 'Box 1'.
			return ((XmlElement)result.SelectSingleNode("//Field[@ID='" + mapID + "']/Value")).GetAttribute("Value");
		}

		[Fact]
		public void W2IsReadAndAnUnrelatedPageIsWarned()
		{
			string folder = TestPages.Folder();
			OCRProEngine.Instance.SDKType = SDKType.RecAPI;
			string other = TestPages.Form(folder, "other.bmp", "1.00");
			// Two images: the W-2 and an unrelated form that no rule should match.
			XmlDocument summary = Recognize(folder, W2Rules, TestPages.W2(folder, "w2.bmp", "123-45-6789", "52,345.67"), other);

			Assert.NotNull(summary.SelectSingleNode("//Entity[@EntityID='123-45-6789']/Document[@DocumentID='W2' and @IssuerID='12-3456789']"));
			XmlDocument result = Result(summary, "W2");
			Assert.Equal("123-45-6789", Value(result, "SSN"));
			// The page shows "52,345.67", and the result stores it without the comma.
			Assert.Equal("52345.67", Value(result, "WAGES"));
			// TestPages.W2 takes only the SSN and wages, so the withholding and issue date
			// expected here come from its fixed content.
			Assert.Equal("6789.01", Value(result, "FEDTAXWH"));
			Assert.Equal("01/31/2024", Value(result, "ISSUED"));

			// A page matching no document is listed as a SourceImage with Recognized false and a
			// warning diagnostic.
			XmlElement unrelated = (XmlElement)summary.SelectSingleNode("//SourceImage[@ImageFilename='" + other + "']");
			Assert.Equal("false", unrelated.GetAttribute("Recognized"));
			Assert.Contains("did not recognize", ((XmlElement)unrelated.SelectSingleNode("Diagnostic[@Type='Warning']")).GetAttribute("Text"));
		}

		/// <summary>
		/// IPro runs with auto-zoning off and RecAPI with it on, and both must read the same wages.
		/// </summary>
		[Theory]
		[InlineData(SDKType.IPro, false)]
		[InlineData(SDKType.RecAPI, true)]
		public void OtherEnginePathsReadTheSameW2(SDKType engine, bool autoZoning)
		{
			string folder = TestPages.Folder();
			OCRProEngine.Instance.SDKType = engine;
			RecognitionConfig.Instance.AutoZoning = autoZoning;
			try
			{
				XmlDocument summary = Recognize(folder, W2Rules, TestPages.W2(folder, "w2.bmp", "123-45-6789", "52,345.67"));
				Assert.Equal("52345.67", Value(Result(summary, "W2"), "WAGES"));
			}
			finally
			{
				RecognitionConfig.Instance.AutoZoning = false;
				OCRProEngine.Instance.SDKType = SDKType.RecAPI;
			}
		}

		[Theory]
		[InlineData(SDKType.RecAPI)]
		[InlineData(SDKType.IPro)]
		public void CheckBoxFieldSaysWhichBoxIsTicked(SDKType engine)
		{
			string folder = TestPages.Folder();
			OCRProEngine.Instance.SDKType = engine;
			// Adds a Boolean field tied to a CheckBox reference. A Checkbox element with the same
			// ReferenceName and its size and fill settings is placed after "</Document>", inside
			// DocumentRules.
			string rules = W2Rules.Replace("</Document>",
				"<Field ID='Box 13' MapID='RETIREMENTPLAN' DataType='Boolean' CBOrder='2' CBExpected='2'><IdentifyField><Keyword>Retirement plan</Keyword></IdentifyField><DataExtract /><Reference Name='Box13' Type='CheckBox' /></Field></Document>" +
				"<Checkbox ReferenceName='Box13' HorizontalWindowSizeX='20' HorizontalWindowSizeY='20' MaximumLineLength='150' FillPercentage='80' CheckboxArea='4100' CheckboxAreaTolerance='30' CheckboxRatio='100' CheckboxRatiolTolerance='15' />");
			try
			{
				string page = TestPages.W2(folder, "w2.bmp", "123-45-6789", "52,345.67");
				// Snapshots the .tmp files before the run. Afterwards, every .tmp file must be one
				// that already existed.
				List<string> temporary = new List<string>(Directory.GetFiles(Path.GetTempPath(), "*.tmp"));
				XmlDocument result = Result(Recognize(folder, rules, page), "W2");
				XmlElement value = (XmlElement)result.SelectSingleNode("//Field[@ID='RETIREMENTPLAN']/Value");
				// The ticked box is read as "True" with confidence 100.
				Assert.Equal("True", value.GetAttribute("Value"));
				Assert.Equal("100", value.GetAttribute("DataConfidence"));
				// The check-box area's image is not left in the temp folder.
				foreach (string file in Directory.GetFiles(Path.GetTempPath(), "*.tmp"))
					Assert.Contains(file, temporary);
			}
			finally
			{
				OCRProEngine.Instance.SDKType = SDKType.RecAPI;
			}
		}

		[Fact]
		public void RuledLinesMeetWhereTheyCross()
		{
			// The rising line is y = x, and the crossing line is y = 500 - 2(x - 100). Solving
			// gives 3x = 700, so x is about 233.3, reported as (233, 233).
			OCRLine rising = new OCRLine(100, 100, 300, 300, 3);
			OCRLine top = new OCRLine(100, 100, 500, 100, 3);
			OCRLine upright = new OCRLine(300, 50, 300, 400, 3);
			Assert.Equal(new Point(233, 233), rising.IntersectionPoint(new OCRLine(100, 500, 300, 100, 3)));
			Assert.Equal(new Point(300, 300), rising.IntersectionPoint(upright));

			OCRLine bottom = new OCRLine(100, 300, 500, 300, 3);
			Assert.False(top.LinesIntersect(bottom));
			Assert.True(top.IsParallel(bottom));
			Assert.False(top.IsParallel(upright));

			OCRLine stub = new OCRLine(100, 200, 150, 200, 3);
			// The stub spans x 100 to 150. It reaches the upright at x 120 but ends far from the
			// one at x 500.
			Assert.False(stub.ReallyCloseToBothLines(new OCRLine(120, 100, 120, 300, 3), new OCRLine(500, 100, 500, 300, 3)));

			// Extending toward (600, 98) moves only the end to x 600, though the point is 2 pixels
			// off the line; the start stays at 100.
			top.ExtendLineToPoint(new Point(600, 98));
			Assert.Equal(100, top.StartX);
			Assert.Equal(600, top.EndX);
		}

		[Fact]
		public void CityEndsAtTheLastState()
		{
			string folder = TestPages.Folder();
			// "LA PLACE LA 70068" holds "LA" twice, and the city must stop before the last one.
			XmlDocument summary = Recognize(folder,
				"<DocumentRules><Document Name='Place'><Field ID='City' MapID='CITY' DataType='City'><IdentifyField><Keyword>Wages</Keyword></IdentifyField><DataExtract Location='RightOf' /></Field></Document></DocumentRules>",
				TestPages.Form(folder, "a.bmp", "LA PLACE LA 70068"));
			Assert.Equal("LA PLACE", Value(Result(summary, "Place"), "CITY"));
		}

		[Fact]
		public void KeywordsAndValidationsFollowTheirRules()
		{
			// Terms combine left to right: (Alpha and Beta) or Gamma; a first child joined by or.
			XmlSerializer serializer = new XmlSerializer(typeof(IdentifyRule));
			IdentifyRule rule = (IdentifyRule)serializer.Deserialize(new StringReader(
				"<IdentifyRule><Keyword>Alpha</Keyword><Keyword Logical='and'>Beta</Keyword><Keyword Logical='or'>Gamma</Keyword></IdentifyRule>"));
			// (Alpha and Beta) is false on "Gamma", but "or Gamma" makes the whole rule true.
			Assert.True(IdentifyEvaluator.Evaluate("Gamma", rule, new MatchResults()));
			rule = (IdentifyRule)serializer.Deserialize(new StringReader(
				"<IdentifyRule><Keyword>Alpha</Keyword><KeywordGroup Logical='or'><Keyword>Gamma</Keyword></KeywordGroup></IdentifyRule>"));
			Assert.True(IdentifyEvaluator.Evaluate("Gamma", rule, new MatchResults()));

			// Extended search keeps each compare type's own expressions.
			MatchResult match;
			// Equal and Contains are both tested with extended search on.
			Assert.True(new KeywordEvaluator().Evaluate("Zebra", RuleCompareType.Equal, "Zebra", true, out match));
			Assert.True(new KeywordEvaluator().Evaluate("Zebra", RuleCompareType.Contains, "XZebraX", true, out match));
			// ExpressionComparer is not public, so it is created by reflection with nonPublic set
			// to true. It rates these two patterns as equal.
			System.Collections.IComparer comparer = (System.Collections.IComparer)Activator.CreateInstance(
				typeof(KeywordEvaluator).Assembly.GetType("Intuit.Engine.FormRecognition.Recognition.Parse.ExpressionComparer"), true);
			Assert.Equal(0, comparer.Compare(new Regex("ab.c"), new Regex("ab.d")));

			// 6789.01 lies within 1 to 100000 and is over 900, so both rules pass.
			DataValidateRuleCollection validations = new DataValidateRuleCollection();
			DataValidateRule range = new DataValidateRule();
			range.Type = RuleValidateType.Range;
			range.Value = "1";
			range.AltValue = "100000";
			validations.Add(range);
			DataValidateRule greater = new DataValidateRule();
			greater.Type = RuleValidateType.GreaterThan;
			greater.Value = "900";
			validations.Add(greater);
			Assert.True(DataValidateHelper.Validate(validations, RuleDataType.Numeric, "6789.01"));

			// Words are capitalized and separated by spaces.
			Assert.Equal("Twelve", ConvertHelper.NumericToTextWords(12));
			Assert.Equal("Forty Five", ConvertHelper.NumericToTextWords(45));
		}

		[Fact]
		public void MissingImageFileIsRefused()
		{
			RecognitionProcessor processor = new RecognitionProcessor();
			// A path that does not exist is refused when it is added, before any recognition runs.
			Assert.Throws<ArgumentException>(delegate { processor.AddImageFile("/nowhere/w2.tif"); });
		}
	}
}
