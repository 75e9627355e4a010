// Stand-in for the OCR SDKs' image input and output: System.Drawing (libgdiplus) reads images,
// BitMiracle.LibTiff.NET writes TIFF, PDFsharp writes PDF, and Debian's poppler-utils reads PDF.
// The page resolution is kept here, since libgdiplus loses it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using BitMiracle.LibTiff.Classic;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace OCRCore
{
	public enum CoreFormat
	{
		Tiff,
		TiffG4,
		Png,
		Jpeg,
		Gif,
		Bmp,
		Pdf
	}

	/// <summary>
	/// The PDF is encrypted and the password given (if any) does not open it.
	/// </summary>
	public class PasswordRequiredException : Exception
	{
		public PasswordRequiredException(string file)
			: base("A password is needed to open " + file)
		{
		}
	}

	public sealed class ImageFiles
	{
		public const int DefaultDpi = 300;

		private ImageFiles()
		{
		}

		/// <summary>
		/// Every page of an image file (TIFF frames, or PDF pages rendered at 300 DPI).
		/// </summary>
		public static List<CorePage> Load(string file, string password)
		{
			if (IsPdf(file))
				return LoadPdf(file, password);

			List<CorePage> pages = new List<CorePage>();
			byte[] bytes = File.ReadAllBytes(file);
			using (Image image = Image.FromStream(new MemoryStream(bytes)))
			{
				bool tiff = image.RawFormat.Guid == ImageFormat.Tiff.Guid;
				int frames = tiff ? image.GetFrameCount(FrameDimension.Page) : 1;
				int dpiX = (int)Math.Round(image.HorizontalResolution);
				int dpiY = (int)Math.Round(image.VerticalResolution);
				if (image.RawFormat.Guid == ImageFormat.Bmp.Guid)
				{
					dpiX = (int)Math.Round(BitConverter.ToInt32(bytes, 38) * 0.0254);
					dpiY = (int)Math.Round(BitConverter.ToInt32(bytes, 42) * 0.0254);
				}
				for (int i = 0; i < frames; i++)
				{
					if (tiff)
						image.SelectActiveFrame(FrameDimension.Page, i);
					pages.Add(new CorePage(Copy(image), dpiX, dpiY));
				}
			}
			return pages;
		}

		public static bool IsPdf(string file)
		{
			byte[] head = new byte[4];
			using (FileStream stream = File.OpenRead(file))
				stream.Read(head, 0, 4);
			return Encoding.ASCII.GetString(head) == "%PDF";
		}

		/// <summary>
		/// Whether the PDF opens with the password (null for none); a PDF that fails for any other
		/// reason than its password throws.
		/// </summary>
		public static bool PdfOpens(string file, string password)
		{
			string output;
			string errors;
			if (Run("pdfinfo", PasswordArgument(password) + Quote(file), out output, out errors) == 0)
				return true;
			if (errors.Contains("Incorrect password"))
				return false;
			throw new InvalidOperationException(errors.Trim());
		}

		/// <summary>
		/// The key length of the PDF's standard security handler: 0 when not encrypted, 40 for the
		/// oldest RC4, 256 for AES-256.
		/// </summary>
		public static int PdfKeyLength(string file)
		{
			string text = Encoding.ASCII.GetString(File.ReadAllBytes(file));
			Match filter = Regex.Match(text, @"/Filter\s*/Standard");
			if (!filter.Success)
				return 0;
			int handler = filter.Index;
			int start = text.LastIndexOf("obj", handler);
			string encrypt = text.Substring(start, text.IndexOf("endobj", handler) - start);
			Match version = Regex.Match(encrypt, @"/V\s+(\d)");
			Match length = Regex.Match(encrypt, @"/Length\s+(\d+)");
			int v = version.Success ? int.Parse(version.Groups[1].Value) : 1;
			if (v == 1)
				return 40;
			if (v == 4)
				return 128;
			if (v >= 5)
				return 256;
			return length.Success ? int.Parse(length.Groups[1].Value) : 40;
		}

		private static List<CorePage> LoadPdf(string file, string password)
		{
			if (!PdfOpens(file, password))
				throw new PasswordRequiredException(file);

			string folder = Path.Combine(Path.GetTempPath(), "ocrcore-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try
			{
				string output;
				string errors;
				string arguments = "-r " + DefaultDpi + " -png " + PasswordArgument(password) + Quote(file) + " " + Quote(Path.Combine(folder, "page"));
				if (Run("pdftoppm", arguments, out output, out errors) != 0)
					throw new InvalidOperationException("pdftoppm failed: " + errors);

				string[] files = Directory.GetFiles(folder, "page-*.png");
				Array.Sort(files, StringComparer.Ordinal);
				List<CorePage> pages = new List<CorePage>();
				foreach (string page in files)
				{
					using (Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(page))))
						pages.Add(new CorePage(Copy(image), DefaultDpi, DefaultDpi));
				}
				return pages;
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		/// <summary>
		/// Writes the pages to one file; only TIFF and PDF hold more than the first page.
		/// </summary>
		public static void Save(string file, CoreFormat format, IList<CorePage> pages)
		{
			switch (format)
			{
				case CoreFormat.Tiff:
				case CoreFormat.TiffG4:
					SaveTiff(file, format == CoreFormat.TiffG4, pages);
					break;
				case CoreFormat.Pdf:
					SavePdf(file, pages);
					break;
				case CoreFormat.Png:
					File.WriteAllBytes(file, Png(pages[0]));
					break;
				case CoreFormat.Bmp:
					pages[0].Image.Save(file, ImageFormat.Bmp);
					using (FileStream stream = File.OpenWrite(file))
					{
						stream.Seek(38, SeekOrigin.Begin);
						stream.Write(BitConverter.GetBytes(PerMetre(pages[0].DpiX)), 0, 4);
						stream.Write(BitConverter.GetBytes(PerMetre(pages[0].DpiY)), 0, 4);
					}
					break;
				case CoreFormat.Jpeg:
					pages[0].Image.Save(file, ImageFormat.Jpeg);
					break;
				case CoreFormat.Gif:
					pages[0].Image.Save(file, ImageFormat.Gif);
					break;
			}
		}

		private static void SaveTiff(string file, bool blackWhite, IList<CorePage> pages)
		{
			using (Tiff tiff = Tiff.Open(file, "w"))
			{
				for (int p = 0; p < pages.Count; p++)
				{
					Bitmap image = pages[p].Image;
					int width = image.Width;
					int height = image.Height;
					tiff.SetField(TiffTag.IMAGEWIDTH, width);
					tiff.SetField(TiffTag.IMAGELENGTH, height);
					tiff.SetField(TiffTag.XRESOLUTION, (float)pages[p].DpiX);
					tiff.SetField(TiffTag.YRESOLUTION, (float)pages[p].DpiY);
					tiff.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
					tiff.SetField(TiffTag.ROWSPERSTRIP, height);
					tiff.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
					tiff.SetField(TiffTag.PAGENUMBER, p, pages.Count);

					if (blackWhite)
					{
						bool[] dark = CorePage.DarkPixels(image);
						tiff.SetField(TiffTag.BITSPERSAMPLE, 1);
						tiff.SetField(TiffTag.SAMPLESPERPIXEL, 1);
						tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISWHITE);
						tiff.SetField(TiffTag.COMPRESSION, Compression.CCITTFAX4);
						byte[] row = new byte[(width + 7) / 8];
						for (int y = 0; y < height; y++)
						{
							Array.Clear(row, 0, row.Length);
							for (int x = 0; x < width; x++)
								if (dark[y * width + x])
									row[x / 8] |= (byte)(0x80 >> (x % 8));
							tiff.WriteScanline(row, y);
						}
					}
					else
					{
						tiff.SetField(TiffTag.BITSPERSAMPLE, 8);
						tiff.SetField(TiffTag.SAMPLESPERPIXEL, 3);
						tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.RGB);
						tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
						tiff.SetField(TiffTag.COMPRESSION, Compression.LZW);
						BitmapData data = image.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
						byte[] bytes = new byte[data.Stride * height];
						Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
						image.UnlockBits(data);
						byte[] row = new byte[width * 3];
						for (int y = 0; y < height; y++)
						{
							for (int x = 0; x < width; x++)
							{
								row[x * 3] = bytes[y * data.Stride + x * 3 + 2];
								row[x * 3 + 1] = bytes[y * data.Stride + x * 3 + 1];
								row[x * 3 + 2] = bytes[y * data.Stride + x * 3];
							}
							tiff.WriteScanline(row, y);
						}
					}
					tiff.WriteDirectory();
				}
			}
		}

		/// <summary>
		/// PDFsharp takes no TIFF, so each page goes in as PNG, sized from its own resolution.
		/// </summary>
		private static void SavePdf(string file, IList<CorePage> pages)
		{
			PdfDocument document = new PdfDocument();
			foreach (CorePage page in pages)
			{
				PdfPage pdfPage = document.AddPage();
				double width = page.Image.Width * 72.0 / page.DpiX;
				double height = page.Image.Height * 72.0 / page.DpiY;
				pdfPage.Width = XUnit.FromPoint(width);
				pdfPage.Height = XUnit.FromPoint(height);
				using (XImage image = XImage.FromStream(new MemoryStream(Png(page))))
				using (XGraphics graphics = XGraphics.FromPdfPage(pdfPage))
					graphics.DrawImage(image, 0, 0, width, height);
			}
			document.Save(file);
		}

		/// <summary>
		/// PNG bytes with the page's resolution in a pHYs chunk (libgdiplus writes 96).
		/// </summary>
		private static byte[] Png(CorePage page)
		{
			MemoryStream stream = new MemoryStream();
			page.Image.Save(stream, ImageFormat.Png);
			byte[] png = stream.ToArray();

			MemoryStream result = new MemoryStream();
			result.Write(png, 0, 8);
			int offset = 8;
			while (offset < png.Length)
			{
				int length = (png[offset] << 24) | (png[offset + 1] << 16) | (png[offset + 2] << 8) | png[offset + 3];
				string type = Encoding.ASCII.GetString(png, offset + 4, 4);
				if (type != "pHYs")
					result.Write(png, offset, length + 12);
				if (type == "IHDR")
				{
					byte[] chunk = new byte[13];
					Encoding.ASCII.GetBytes("pHYs").CopyTo(chunk, 0);
					BigEndian(PerMetre(page.DpiX), chunk, 4);
					BigEndian(PerMetre(page.DpiY), chunk, 8);
					chunk[12] = 1;
					byte[] head = new byte[4];
					BigEndian(9, head, 0);
					result.Write(head, 0, 4);
					result.Write(chunk, 0, chunk.Length);
					BigEndian((int)Crc(chunk), head, 0);
					result.Write(head, 0, 4);
				}
				offset += length + 12;
			}
			return result.ToArray();
		}

		private static int PerMetre(int dpi)
		{
			return (int)Math.Round(dpi / 0.0254);
		}

		private static void BigEndian(int value, byte[] bytes, int offset)
		{
			bytes[offset] = (byte)(value >> 24);
			bytes[offset + 1] = (byte)(value >> 16);
			bytes[offset + 2] = (byte)(value >> 8);
			bytes[offset + 3] = (byte)value;
		}

		private static uint Crc(byte[] bytes)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in bytes)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			return crc ^ 0xFFFFFFFF;
		}

		private static Bitmap Copy(Image image)
		{
			Bitmap copy = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb);
			using (Graphics graphics = Graphics.FromImage(copy))
			{
				graphics.Clear(Color.White);
				graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
			}
			return copy;
		}

		private static string PasswordArgument(string password)
		{
			return password == null ? string.Empty : "-upw " + Quote(password) + " ";
		}

		private static string Quote(string text)
		{
			return "\"" + text.Replace("\"", "\\\"") + "\"";
		}

		/// <summary>
		/// Runs a program of the machine and waits for it.
		/// </summary>
		public static int Run(string program, string arguments, out string output, out string errors)
		{
			ProcessStartInfo start = new ProcessStartInfo(program, arguments);
			start.UseShellExecute = false;
			start.RedirectStandardError = true;
			start.RedirectStandardOutput = true;
			using (Process process = Process.Start(start))
			{
				output = process.StandardOutput.ReadToEnd();
				errors = process.StandardError.ReadToEnd();
				process.WaitForExit();
				return process.ExitCode;
			}
		}
	}
}
