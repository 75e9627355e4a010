/*
 * Draws synthetic form and W-2 pages for the OCR tests and reads results back through external
 * programs. Form and W2 paint text, rules and check boxes onto a white 24-bit bitmap. Save then
 * writes that bitmap as BMP and patches the resolution fields in its header. Run captures a
 * program's standard output, and PdfPages uses it to read the page count that pdfinfo reports.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace FormRecognition.Tests
{
	/// <summary>
	/// Renders 300-DPI test pages and runs the machine's tools on the files the engines write.
	/// </summary>
	public static class TestPages
	{
		public static string Folder()
		{
			// A GUID in the name gives each caller its own empty folder, so tests never see each
			// other's files.
			string folder = Path.Combine(Path.GetTempPath(), "frtest-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// A form with two labelled values, a ruled line under them, and a ticked and an empty
		/// check box (each 60 pixels square, at 1500,700 and 1700,700). Saved as BMP with 300 DPI
		/// written into its header (libgdiplus writes 96).
		/// </summary>
		public static string Form(string folder, string name, string wages)
		{
			// At 300 DPI, 2000 by 1000 pixels is about 6.7 by 3.3 inches.
			using (Bitmap page = new Bitmap(2000, 1000, PixelFormat.Format24bppRgb))
			{
				using (Graphics g = Graphics.FromImage(page))
				using (Font font = new Font("DejaVu Sans", 48, FontStyle.Regular, GraphicsUnit.Pixel))
				{
					g.Clear(Color.White);
					g.DrawString("Wages", font, Brushes.Black, 100, 100);
					g.DrawString(wages, font, Brushes.Black, 600, 100);
					g.DrawString("Employer", font, Brushes.Black, 100, 300);
					g.DrawString("ACME", font, Brushes.Black, 600, 300);
					// A filled bar 5 pixels tall forms the ruled line below both rows.
					g.FillRectangle(Brushes.Black, 100, 500, 1600, 5);
					using (Pen pen = new Pen(Color.Black, 4))
					{
						g.DrawRectangle(pen, 1500, 700, 60, 60);
						g.DrawRectangle(pen, 1700, 700, 60, 60);
					}
					// Only the outline at 1500 is filled, making it the ticked box; the one at
					// 1700 stays an empty outline.
					g.FillRectangle(Brushes.Black, 1500, 700, 60, 60);
				}
				return Save(page, folder, name);
			}
		}

		private static string Save(Bitmap page, string folder, string name)
		{
			string file = Path.Combine(folder, name);
			page.Save(file, ImageFormat.Bmp);
			// OpenWrite opens the existing file without truncating it, so only the eight bytes
			// written below change.
			using (FileStream stream = File.OpenWrite(file))
			{
				// Offset 38 is the horizontal pixels-per-metre field of a BMP info header (the
				// 14-byte file header plus 24 bytes), and the vertical field follows it directly.
				stream.Seek(38, SeekOrigin.Begin);
				// 11811 pixels per metre is 300 DPI, since 300 / 0.0254 ≈ 11811.02; GetBytes
				// yields the little-endian order that BMP needs when run on a little-endian
				// machine.
				stream.Write(BitConverter.GetBytes(11811), 0, 4);
				stream.Write(BitConverter.GetBytes(11811), 0, 4);
			}
			return file;
		}

		/// <summary>
		/// A W-2 page: each box a ruled rectangle with its label above its value; box 13 holds an
		/// empty and a ticked check box.
		/// </summary>
		public static string W2(string folder, string name, string ssn, string wages)
		{
			using (Bitmap page = new Bitmap(2400, 1200, PixelFormat.Format24bppRgb))
			{
				using (Graphics g = Graphics.FromImage(page))
				using (Font label = new Font("DejaVu Sans", 30, FontStyle.Regular, GraphicsUnit.Pixel))
				using (Font value = new Font("DejaVu Sans", 44, FontStyle.Regular, GraphicsUnit.Pixel))
				using (Pen pen = new Pen(Color.Black, 3))
				{
					g.Clear(Color.White);
					Box(g, pen, label, value, 100, 100, 1000, 200, "a Employee's social security number", ssn);
					Box(g, pen, label, value, 100, 300, 1000, 200, "b Employer identification number (EIN)", "12-3456789");
					Box(g, pen, label, value, 100, 500, 1000, 300, "c Employer's name, address, and ZIP code", "ACME WIDGETS INC");
					Box(g, pen, label, value, 1200, 100, 1000, 200, "1 Wages, tips, other compensation", wages);
					Box(g, pen, label, value, 1200, 300, 1000, 200, "2 Federal income tax withheld", "6,789.01");
					Box(g, pen, label, value, 1200, 500, 1000, 200, "Date of issue", "01.31.2024");
					// Box 13 gets no value text, because its two check boxes are drawn separately
					// below.
					Box(g, pen, label, value, 1200, 700, 1000, 200, "13 Statutory employee    Retirement plan", string.Empty);
					using (Pen box = new Pen(Color.Black, 4))
					{
						g.DrawRectangle(box, 1260, 780, 60, 60);
						g.DrawRectangle(box, 1660, 780, 60, 60);
					}
					// Filling only the box at 1660 leaves the one at 1260 empty, giving the
					// empty-then-ticked order the summary describes.
					g.FillRectangle(Brushes.Black, 1660, 780, 60, 60);
				}
				return Save(page, folder, name);
			}
		}

		private static void Box(Graphics g, Pen pen, Font label, Font value, int x, int y, int width, int height, string caption, string text)
		{
			g.DrawRectangle(pen, x, y, width, height);
			g.DrawString(caption, label, Brushes.Black, x + 20, y + 20);
			// Values start 90 pixels below the box top, which clears the 30-pixel caption drawn at
			// 20.
			g.DrawString(text, value, Brushes.Black, x + 40, y + 90);
		}

		public static string Run(string program, string arguments)
		{
			ProcessStartInfo start = new ProcessStartInfo(program, arguments);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			using (Process process = Process.Start(start))
			{
				// Output is read to the end before WaitForExit, because waiting first could block
				// for good if the program fills the pipe buffer.
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		public static int PdfPages(string file)
		{
			// Quoting the path keeps a folder name with spaces as one argument.
			foreach (string line in Run("pdfinfo", "\"" + file + "\"").Split('\n'))
				if (line.StartsWith("Pages:"))
					return int.Parse(line.Substring(6).Trim());
			// -1 is returned when no line starts with "Pages:", so a failed pdfinfo run shows up
			// as a wrong count instead of an exception.
			return -1;
		}
	}
}
