/*
 * Loads a dictionary XML file and checks that sections and words keep their document order. Each
 * word type reads as one of two values: Normal and NotRequired both give Normal, and Required and
 * Picky both give Picky.
 */
using System.IO;
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using Xunit;

namespace FormRecognition.Tests
{
	public class OCRSDKAccessTests
	{
		[Fact]
		public void DictionaryFileLoadsSectionsWordsAndBothTypeSpellings()
		{
			// The temp file is deleted right after loading, so every assertion reads only the
			// returned object.
			string file = Path.GetTempFileName();
			File.WriteAllText(file,
				"<Dictionary>" +
				"<Section Name=\"Employers\"><Word Type=\"Normal\">Acme</Word><Word Type=\"Required\">W-2</Word></Section>" +
				"<Section Name=\"Boxes\"><Word Type=\"NotRequired\">Acme</Word><Word Type=\"Picky\">SSA-1099</Word></Section>" +
				"</Dictionary>");

			Dictionary dictionary = LoadDictionaryXml.LoadDictionaryTerms(file);
			File.Delete(file);

			Assert.Equal(2, dictionary.Section.Length);
			Assert.Equal("Boxes", dictionary.Section[1].Name);
			Assert.Equal("Acme", dictionary.Section[1].Word[0].Value);
			Assert.Equal(DictionarySectionWordType.Normal, dictionary.Section[0].Word[0].Type);
			Assert.Equal(DictionarySectionWordType.Normal, dictionary.Section[1].Word[0].Type);
			Assert.Equal(DictionarySectionWordType.Picky, dictionary.Section[0].Word[1].Type);
			Assert.Equal(DictionarySectionWordType.Picky, dictionary.Section[1].Word[1].Type);
		}
	}
}
