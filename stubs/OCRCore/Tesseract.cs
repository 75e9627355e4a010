// Stand-in for the OCR SDKs' recognition: hands the page to Debian's tesseract-ocr and reads its
// hOCR output (text blocks, and letters with their boxes and confidences).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Xml;

namespace OCRCore
{
	public class HocrPage
	{
		public List<Rectangle> Blocks = new List<Rectangle>();
		public List<CoreLetter> Letters = new List<CoreLetter>();
	}

	public sealed class Tesseract
	{
		private Tesseract()
		{
		}

		/// <summary>
		/// Recognizes a page; userWords, when not null, names a file of words (one a line) for the
		/// language model.
		/// </summary>
		public static HocrPage Read(Bitmap image, int dpi, string userWords)
		{
			string folder = Path.Combine(Path.GetTempPath(), "ocrcore-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try
			{
				string input = Path.Combine(folder, "page.png");
				string output = Path.Combine(folder, "page");
				image.Save(input, ImageFormat.Png);

				string arguments = string.Format(CultureInfo.InvariantCulture, "\"{0}\" \"{1}\" --dpi {2}", input, output, dpi);
				if (userWords != null && File.Exists(userWords))
					arguments += string.Format(" --user-words \"{0}\"", userWords);
				arguments += " -c hocr_char_boxes=1 hocr";

				string messages;
				string errors;
				if (ImageFiles.Run("tesseract", arguments, out messages, out errors) != 0)
					throw new InvalidOperationException("tesseract failed: " + errors);
				return Parse(output + ".hocr");
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		private static HocrPage Parse(string file)
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Ignore;
			settings.XmlResolver = null;
			XmlDocument doc = new XmlDocument();
			using (XmlReader reader = XmlReader.Create(file, settings))
				doc.Load(reader);

			HocrPage page = new HocrPage();
			int line = 0;
			int word = 0;
			Walk(doc.DocumentElement, page, ref line, ref word);
			return page;
		}

		private static void Walk(XmlNode node, HocrPage page, ref int line, ref int word)
		{
			foreach (XmlNode child in node.ChildNodes)
			{
				XmlElement element = child as XmlElement;
				if (element == null)
					continue;

				string kind = element.GetAttribute("class");
				string title = element.GetAttribute("title");
				if (kind == "ocr_carea")
					page.Blocks.Add(Box(title, "bbox"));
				else if (kind == "ocr_line" || kind == "ocr_header" || kind == "ocr_caption" || kind == "ocr_textfloat")
					line++;
				else if (kind == "ocrx_word")
					word++;
				else if (kind == "ocrx_cinfo")
				{
					foreach (char c in element.InnerText)
					{
						CoreLetter letter = new CoreLetter();
						letter.Code = c;
						letter.Box = Box(title, "x_bboxes");
						letter.Confidence = (int)Math.Round(Number(title, "x_conf"));
						letter.Line = line;
						letter.Word = word;
						page.Letters.Add(letter);
					}
					continue;
				}
				Walk(element, page, ref line, ref word);
			}
		}

		private static string[] Property(string title, string name)
		{
			foreach (string part in title.Split(';'))
			{
				string[] words = part.Trim().Split(' ');
				if (words[0] == name)
					return words;
			}
			return null;
		}

		private static Rectangle Box(string title, string name)
		{
			string[] words = Property(title, name);
			int left = int.Parse(words[1], CultureInfo.InvariantCulture);
			int top = int.Parse(words[2], CultureInfo.InvariantCulture);
			int right = int.Parse(words[3], CultureInfo.InvariantCulture);
			int bottom = int.Parse(words[4], CultureInfo.InvariantCulture);
			return Rectangle.FromLTRB(left, top, right, bottom);
		}

		private static double Number(string title, string name)
		{
			string[] words = Property(title, name);
			return words == null ? 0 : double.Parse(words[1], CultureInfo.InvariantCulture);
		}
	}
}
