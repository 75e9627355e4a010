// Stand-in for a scanner (a device): each subfolder of the folder named by OCR_SCANNERS is a
// scanner of that name, and its image files, in name order, are the pages in its feeder.
using System;
using System.Collections.Generic;
using System.IO;

namespace OCRCore
{
	public sealed class VirtualScanners
	{
		public const string Setting = "OCR_SCANNERS";

		private VirtualScanners()
		{
		}

		/// <summary>
		/// The scanner names; none without the setting.
		/// </summary>
		public static string[] Names()
		{
			string root = Environment.GetEnvironmentVariable(Setting);
			if (root == null || !Directory.Exists(root))
				return new string[0];
			List<string> names = new List<string>();
			foreach (string folder in Directory.GetDirectories(root))
				names.Add(Path.GetFileName(folder));
			names.Sort(StringComparer.Ordinal);
			return names.ToArray();
		}

		public static bool Exists(string name)
		{
			return Array.IndexOf(Names(), name) >= 0;
		}

		/// <summary>
		/// The pages in the scanner's feeder, one per image file page.
		/// </summary>
		public static List<CorePage> Feeder(string name)
		{
			string[] files = Directory.GetFiles(Path.Combine(Environment.GetEnvironmentVariable(Setting), name));
			Array.Sort(files, StringComparer.Ordinal);
			List<CorePage> pages = new List<CorePage>();
			foreach (string file in files)
				pages.AddRange(ImageFiles.Load(file, null));
			return pages;
		}
	}
}
