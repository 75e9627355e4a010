/*
 * Covers the map library's XML helpers and its request and reply classes. XmlFormatter turns
 * labels into element names, escapes text and converts bytes to and from hex. Requests are mapped
 * to qdbapi XML through ToXml, and replies are read back through XmlSerializer.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Intuit.Jalrato.Map.Core.Xml;
using Intuit.Jalrato.Map.Features.QuickBase.Util;
using Xunit;

namespace FormRecognition.Tests
{
	public class JalratoTests
	{
		[Fact]
		public void FormatterEscapesTextAndRoundTripsHex()
		{
			// Spaces and hyphens in the label become underscores, and the text is escaped.
			Assert.Equal("<Box_1_Wages>a &lt; b &amp; c</Box_1_Wages>", XmlFormatter.Create("Box 1-Wages", "a < b & c"));
			// A name that would start with a digit gets a leading underscore.
			Assert.Equal("<_1099_Box>x</_1099_Box>", XmlFormatter.Create("1099 Box", "x"));
			// A control character becomes two hex digits followed by a space.
			Assert.Equal("01 ", XmlFormatter.CreateValue("\u0001"));

			byte[] data = Encoding.UTF8.GetBytes("W-2 \u00e9");
			// The round trip must restore every byte, including the two-byte UTF-8 é.
			Assert.Equal(data, XmlFormatter.ConvertFromHex(XmlFormatter.ConvertToHex(data)));
		}

		[Fact]
		public void RequestsAndRepliesMapToQdbapiXml()
		{
			// ToXml writes the ticket, fid from the last argument, and each name/value pair as its
			// own element, unescaped on reading. No dbid element is written.
			SetFieldPropertiesInput request = new SetFieldPropertiesInput("tk", "db1", new NameValuePair[] { new NameValuePair("label", "a<b") }, 6);
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(request.ToXml());

			Assert.Equal("qdbapi", doc.DocumentElement.Name);
			Assert.Equal("tk", doc.DocumentElement["ticket"].InnerText);
			Assert.Equal("6", doc.DocumentElement["fid"].InnerText);
			Assert.Equal("a<b", doc.DocumentElement["label"].InnerText);
			Assert.Null(doc.DocumentElement["dbid"]);

			// true maps to "1", the double 2.5 to "2.5", and a null value stays null.
			Assert.Equal("1", new FidAndValue(7, true).value);
			Assert.Equal("2.5", new FieldNameAndValue("amount", 2.5).value);
			Assert.Null(new FieldNameAndValue("note", null).value);

			// The reply's rid elements become an int array, and the nested variables map to
			// tableStructured.variableCollection.
			ImportFromCSVOutput import = (ImportFromCSVOutput)new XmlSerializer(typeof(ImportFromCSVOutput)).Deserialize(
				new StringReader("<qdbapi><rids><rid>4</rid><rid>5</rid></rids></qdbapi>"));
			Assert.Equal(new int[] { 4, 5 }, import.rids);
			GetSchemaOutput schema = (GetSchemaOutput)new XmlSerializer(typeof(GetSchemaOutput)).Deserialize(
				new StringReader("<qdbapi><table><variables><var name='total'>7</var></variables></table></qdbapi>"));
			Assert.Equal("total", schema.tableStructured.variableCollection.variables[0].name);
		}
	}
}
