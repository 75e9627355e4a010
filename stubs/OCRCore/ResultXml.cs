// Stand-in for the OCR SDKs' result and template files: the recognized zones as XML (zones in
// twips, lines and words), and zone templates as plain XML of the rectangles.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace OCRCore
{
	public sealed class ResultXml
	{
		public const string Namespace = "http://www.scansoft.com/omnipage/xml/ssdoc-schema3.xsd";

		private ResultXml()
		{
		}

		/// <summary>
		/// One page element a page, each recognized zone a textZone with l, t, r, b in twips (1440
		/// an inch) holding ln elements of wd elements.
		/// </summary>
		public static void Write(string file, IList<CorePage> pages)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = (XmlElement)doc.AppendChild(doc.CreateElement("document", Namespace));
			foreach (CorePage page in pages)
			{
				XmlElement zones = (XmlElement)root.AppendChild(doc.CreateElement("page", Namespace)).AppendChild(doc.CreateElement("zones", Namespace));
				foreach (CoreZone zone in page.OCRZones)
				{
					XmlElement textZone = (XmlElement)zones.AppendChild(doc.CreateElement("textZone", Namespace));
					textZone.SetAttribute("l", Twips(zone.Rect.Left, page.DpiX));
					textZone.SetAttribute("t", Twips(zone.Rect.Top, page.DpiY));
					textZone.SetAttribute("r", Twips(zone.Rect.Right, page.DpiX));
					textZone.SetAttribute("b", Twips(zone.Rect.Bottom, page.DpiY));

					XmlElement line = null;
					XmlElement word = null;
					CoreLetter last = null;
					foreach (CoreLetter letter in zone.Letters)
					{
						if (last == null || letter.Line != last.Line)
							line = (XmlElement)textZone.AppendChild(doc.CreateElement("ln", Namespace));
						if (last == null || letter.Word != last.Word || letter.Line != last.Line)
							word = (XmlElement)line.AppendChild(doc.CreateElement("wd", Namespace));
						word.InnerText += letter.Code;
						last = letter;
					}
				}
			}
			doc.Save(file);
		}

		private static string Twips(int pixels, int dpi)
		{
			return ((long)pixels * 1440 / dpi).ToString(CultureInfo.InvariantCulture);
		}

		public static void SaveZones(string file, IList<CoreZone> zones)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = (XmlElement)doc.AppendChild(doc.CreateElement("Zones"));
			foreach (CoreZone zone in zones)
			{
				XmlElement element = (XmlElement)root.AppendChild(doc.CreateElement("Zone"));
				element.SetAttribute("l", zone.Rect.Left.ToString(CultureInfo.InvariantCulture));
				element.SetAttribute("t", zone.Rect.Top.ToString(CultureInfo.InvariantCulture));
				element.SetAttribute("r", zone.Rect.Right.ToString(CultureInfo.InvariantCulture));
				element.SetAttribute("b", zone.Rect.Bottom.ToString(CultureInfo.InvariantCulture));
				element.SetAttribute("checkbox", zone.Checkbox ? "true" : "false");
			}
			doc.Save(file);
		}

		public static List<CoreZone> LoadZones(string file)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			List<CoreZone> zones = new List<CoreZone>();
			foreach (XmlElement element in doc.DocumentElement.ChildNodes)
			{
				Rectangle rect = Rectangle.FromLTRB(Number(element, "l"), Number(element, "t"), Number(element, "r"), Number(element, "b"));
				zones.Add(new CoreZone(rect, element.GetAttribute("checkbox") == "true"));
			}
			return zones;
		}

		private static int Number(XmlElement element, string name)
		{
			return int.Parse(element.GetAttribute(name), CultureInfo.InvariantCulture);
		}
	}
}
