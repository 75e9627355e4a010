/*
 * Top-level recognition result for one image file, holding a list of pages that each carry
 * recognized zones. It can dump each zone, along with its same-size neighbors in four directions,
 * as a plain-text report. It can also save or load the whole object graph with BinaryFormatter.
 * Loading goes through a private binder that refuses any type outside a fixed set, so a file
 * holding other types fails with SerializationException instead of yielding an object.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo
{
	/// <summary>
	/// Summary description for RecInfo.
	/// </summary>
	[Serializable]
	public class RecInfo
	{
		#region Constructors

		public RecInfo(string imageFileName)
		{
			// An empty name throws ArgumentNullException before any state is set.
			if (string.Empty == imageFileName)
			{
				throw new ArgumentNullException("imageFileName");
			}

			m_ImageFileName = imageFileName;
			m_RecPages = new RecPageCollection();
		}

		#endregion


		#region Properties

		public string ImageFileName
		{
			get { return m_ImageFileName; }
		}

		public RecPageCollection RecPages
		{
			get { return m_RecPages; }
		}

		#endregion

		#region Public Methods

		public void OutputDocumentResults(string outputFilename)
		{
			if (string.Empty == outputFilename)
			{
				throw new ArgumentNullException("outputFilename");
			}

			// StreamWriter overwrites an existing file, and the using block closes it even if
			// writing a page throws.
			using (TextWriter sw = new StreamWriter(outputFilename))
			{
				foreach (RecPage page in m_RecPages)
				{
					sw.WriteLine("----------------Start page-------------");
					OutputPageResults(page, sw);
					sw.WriteLine("----------------End page-------------");
				}
			}
		}

		public void OutputPageResults(RecPage recPage, TextWriter writer)
		{
			if (null == recPage)
			{
				throw new ArgumentNullException("recPage");
			}
			
			if (null == writer)
			{
				throw new ArgumentNullException("writer");
			}

			// Numbering restarts at 1 for each page.
			int zoneNumber = 1;

			foreach (RecZone zone in recPage.RecZones)
			{
				// The format string carries its own line breaks, so each zone header is followed
				// by blank lines before the neighbor lists.
				writer.WriteLine(string.Format("Zone {0} - {1} (Width={2}, Height={3})\n{4}.\n\n", 
					zoneNumber, zone.CoordText, zone.Width, zone.Height, zone.Text));

				OutputRelativeZoneInfo("Down", recPage.FindSameSizeContiguousZones(zone, 
					ZoneSearchDirection.Down), writer);
				OutputRelativeZoneInfo("Up", recPage.FindSameSizeContiguousZones(zone, 
					ZoneSearchDirection.Up), writer);
				OutputRelativeZoneInfo("Left", recPage.FindSameSizeContiguousZones(zone, 
					ZoneSearchDirection.Left), writer);
				OutputRelativeZoneInfo("Right", recPage.FindSameSizeContiguousZones(zone, 
					ZoneSearchDirection.Right), writer);
				
				writer.WriteLine("---End Zone---");
				zoneNumber++;
			}
		}

		private void OutputRelativeZoneInfo(string searchDesc, RecZoneCollection zones, 
			TextWriter writer)
		{
			writer.WriteLine("        -" + searchDesc + " Zones-");
			string subText;

			foreach (RecZone aZone in zones)
			{
				// Prints at most 15 characters of the zone text: "Wages and salaries" prints as
				// "Wages and salar", and shorter text prints whole.
				subText = aZone.Text.Substring(0, Math.Min(15, aZone.Text.Length));

				writer.WriteLine(string.Format("            {0} (Width={1}, Height={2})-{3}",
					aZone.CoordText, aZone.Width, aZone.Height, subText));
			}

			writer.WriteLine("        -End " + searchDesc + " Zones-");
		}

		#endregion

		#region Serialization Members

		/// <summary>
		/// FileMode.Create replaces any existing file, and the finally block closes the stream even
		/// when serialization fails.
		/// </summary>
		public void SaveToFile(string fileName)
		{
			FileStream fs = new FileStream(fileName, FileMode.Create);
			try
			{
				BinaryFormatter bf = new BinaryFormatter();
				bf.Serialize(fs, this);
			}
			finally
			{
				fs.Close();
			}
		}

		public static RecInfo CreateFromFile(string fileName)
		{
			FileStream fs = new FileStream(fileName, FileMode.Open);
			try
			{
				BinaryFormatter bf = new BinaryFormatter();
				bf.Binder = new RecInfoBinder();
				// The as cast returns null, rather than throwing, when the file's root object is
				// not a RecInfo.
				return bf.Deserialize(fs) as RecInfo;
			}
			finally
			{
				fs.Close();
			}
		}

		/// <summary>
		/// Restricts the types that may be read back from a saved recognition file.
		/// </summary>
		private sealed class RecInfoBinder : SerializationBinder
		{
			/// <summary>
			/// Resolves the name with throwOnError set to false. An unknown type therefore comes
			/// back null and is turned into the same SerializationException as a disallowed one.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(typeName + ", " + assemblyName, false);

				if (type == null || !IsAllowed(type))
				{
					throw new SerializationException("Unexpected type in recognition file: " + typeName);
				}

				return type;
			}

			/// <summary>
			/// Arrays are judged by their innermost element type, so int[][] counts as int.
			/// Delegates are refused before anything else. Primitives, enums, other value types,
			/// string, object and ArrayList pass. Any remaining type must have a namespace
			/// beginning with the fixed prefix tested at the end.
			/// </summary>
			private static bool IsAllowed(Type type)
			{
				while (type.IsArray)
				{
					type = type.GetElementType();
				}

				if (typeof(Delegate).IsAssignableFrom(type))
				{
					return false;
				}

				if (type.IsPrimitive || type.IsEnum || type.IsValueType ||
					type == typeof(string) || type == typeof(object) ||
					type == typeof(System.Collections.ArrayList))
				{
					return true;
				}

				return type.Namespace != null && type.Namespace.StartsWith("Intuit.Engine.");
			}
		}
		#endregion

		#region Private Members

		string m_ImageFileName;

		RecPageCollection m_RecPages;

		#endregion
	}

}
