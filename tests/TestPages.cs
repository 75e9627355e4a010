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
					g.FillRectangle(Brushes.Black, 100, 500, 1600, 5);
					using (Pen pen = new Pen(Color.Black, 4))
					{
						g.DrawRectangle(pen, 1500, 700, 60, 60);
						g.DrawRectangle(pen, 1700, 700, 60, 60);
					}
					g.FillRectangle(Brushes.Black, 1500, 700, 60, 60);
				}
				string file = Path.Combine(folder, name);
				page.Save(file, ImageFormat.Bmp);
				using (FileStream stream = File.OpenWrite(file))
				{
					stream.Seek(38, SeekOrigin.Begin);
					stream.Write(BitConverter.GetBytes(11811), 0, 4);
					stream.Write(BitConverter.GetBytes(11811), 0, 4);
				}
				return file;
			}
		}

		public static string Run(string program, string arguments)
		{
			ProcessStartInfo start = new ProcessStartInfo(program, arguments);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			using (Process process = Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		public static int PdfPages(string file)
		{
			foreach (string line in Run("pdfinfo", "\"" + file + "\"").Split('\n'))
				if (line.StartsWith("Pages:"))
					return int.Parse(line.Substring(6).Trim());
			return -1;
		}
	}
}
