namespace Intuit.Jalrato.Map.Core.Xml
{
	/// <summary>
	/// This class formats strings to be compatible with Xml.
	/// 
	/// There is no standard for valid xml data.  We cannot assume that any data can be exported via xml, because 
	/// certain xml translation characters are contained in some data values.
	/// For example, an xml characater value is tagged as being from the standard unicode character set.   However,
	/// some non alpha characters in the range 0x0000 - 0xFFFF are not actually valid unicode characters.
	/// http://www.unicode.org/Public/UNIDATA/UnicodeData.txt
	/// http://www.unicode.org/Public/UNIDATA/Blocks.txt
	/// http://www.unicode.org/Public/UNIDATA/PropList.txt
	/// 
	/// The responsibility then falls on the implimenting class to choose a method of translating invalid unicode, or XmlReader
	/// defined invalid characters.  Currently invalid characters are translated as hex.  
	/// </summary>
	public abstract class XmlFormatter
	{
		#region Public Interface

		/// <summary>
		/// Creates an XML tag/value pair out of the provided strings.  The tag and data are made xml 
		/// compliant by replacing all illegal characters with underscores or escapes. 
		/// </summary>
		/// <param name="tag"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string Create(string tag, string value)
		{
			// Build the xml tag with value
			//
			return CreateStartTag(tag) + CreateValue(value) + CreateEndTag(tag);
		}
		/// <summary>
		/// Creates an XML start tag from a string formatted in XML
		/// </summary>
		/// <param name="value"></param>
		/// <returns>&lt;TAG&gt;</returns>
		public static string CreateStartTag(string value)
		{
			// Start and end tags both go through CreateTag, so the same input name always yields a
			// matching pair.
			return "<" + CreateTag(value) + ">";
		}

		/// <summary>
		/// Creates an XML end tag from a string formatted in XML.
		/// </summary>
		/// <param name="value"></param>
		/// <returns>&lt;/TAG&gt;</returns>
		public static string CreateEndTag(string value)
		{
			// Must use the same name passed to CreateStartTag, or the closing tag will not match.
			return "</" + CreateTag(value) + ">";
		}

		/// <summary>
		/// Takes in a string with any format, and translates it into something that is XML compliant.
		/// See XML Language Spec, Section 2.3:
		/// 
		/// "Almost any character may appear in character data, although the characters "<" 
		/// and "&" are escaped as "&lt;" and "&amp;" respectively. ">" must, for compatibility, 
		/// be escaped either as "&gt;" or, in the case where the string "]]>" would otherwise 
		/// appear, as "&#62;" or "&amp;gt;". (Note that all such escaping could equally well be 
		/// done using numeric character references) "
		/// 
		/// This routine step through the string one character at a time and translates that character into 
		/// acceptable format based on the following rules.
		/// 
		/// '&' is translated to "&amp;"
		/// '<' is translated to "&lt;"
		/// '>' is translated to "&gt;"
		/// '"' is translated to "&quot;"
		/// ''' is translated to "&apos;"
		/// 
		/// If the string contains non-printable data the string is converted to a hex dump.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string CreateValue(string value)
		{
			// Translate any characters that have meaning in XML
			//
			value = value.Replace("&", "&amp;");
			// The ampersand is replaced first so the ampersands added by these escapes are not
			// escaped a second time.
			value = value.Replace("<", "&lt;");
			value = value.Replace(">", "&gt;");
			value = value.Replace("\"", "&quot;");
			value = value.Replace("'", "&apos;");

			// Check to see if the string is actually readable.  If it is then
			// no further escaping is required.
			//
			if (CheckUnicodeString(value) == true)
				return value;

			// The string value must be converted to a hex dump
			//
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(value.ToCharArray());
			// A value that fails the readability check comes back as a hex dump of its UTF-8 bytes
			// rather than text. For example, the single character U+0001 becomes "01 ".
			return ConvertToHex(bytes);
		}

		/// <summary>
		/// The Create routine uses this function to step through a given tag name and make sure
		/// that all the characters are acceptible for use as an xml tag.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string CreateTag(string value)
		{
			// Replace all spaces with underscores
			//
			value = value.Replace(" ", "_");

			// Translate any character that would not be valid in a tag name.  See
			// the xml specification section 3.1.  The following characters are invalid.
			//
			// '\', '|', ''', '/', '*', '&', '%', '#', '!', '^', '@', '(', ')','{', '}',
			// '[', ']', '<', '>', '-', ';', '?', '+', '=', '~', '`', '$', '"', ':'
			//
			for (int c = 0; c < value.Length; c++)
			{
				// If the character is valid then skip it
				//
				if (char.IsLetterOrDigit(value[c]) || value[c] == '_')
					continue;

				// Replace all invalid characters with underscores.
				//
				value = value.Replace(value[c], '_');
			}

			// A name may not be empty or start with a digit, so an underscore goes in front.
			//
			if (value.Length == 0 || char.IsDigit(value[0]))
				value = "_" + value;

			// Make sure that this is tag is xml compliant.  No need to 
			// explicitly check the tag value.  All we need to do is run
			// the CreateValue function which will run through all invalid 
			// characters and covert the strings into escapes.
			//
			return CreateValue(value);
		}

		/// <summary>
		/// Check to see if the character string provided is within the 
		/// standard unicode range for alphanumeric characters.  If we find
		/// characters above 0xFFFD then it is not part of the standard unicode
		/// set and can therefore not be displayed.  Also check for the existence
		/// of non-printable characters.  If such characters are found then the string is
		/// also reported as invalid.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		internal static bool CheckUnicodeString(string value)
		{
			// An empty string passes this check. Tab, line feed and carriage return are the only
			// characters below a space that are accepted.
			for (int c = 0; c < value.Length; c++)
			{
				// Test for characters outside the standard unicode set
				//
				if (value[c] > 0xFFFD)
					return false;

				// Test for non printable characters
				//
				if (value[c] < ' ' && value[c] != '\t' && value[c] != '\n' && value[c] != '\r')
					return false;
			}

			// Character is readable
			//
			return true;
		}

		/// <summary>
		/// Take in any byte array and convert it into hex
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public static string ConvertToHex(byte[] data)
		{
			// Each byte is written as two uppercase hex digits followed by a space, so { 0x0A,
			// 0xFF } becomes "0A FF ". The trailing space is kept, and ConvertFromHex relies on
			// it.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Invariant culture keeps the digits the same whatever the machine's regional settings
			// are.
			foreach (byte b in data)
				sb.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:X2} ", b));
			return sb.ToString();
		}

		/// <summary>
		/// Take in any hex byte string and convert it into a byte array.
		/// </summary>
		/// <param name="hex"></param>
		/// <returns></returns>
		public static byte[] ConvertFromHex(string hex)
		{
			// Split the string
			//
			string[] octets = hex.Split(" ".ToCharArray());

			// Convert 2 character strings to bytes
			//
			byte[] bytes = new byte[octets.Length - 1];
			// The trailing space from ConvertToHex leaves an empty last element after the split.
			// That element is skipped here, so "0A FF " gives two bytes and "" gives zero.
			for (int c = 0; c < octets.Length - 1; c++)
				bytes[c] = byte.Parse(octets[c], System.Globalization.NumberStyles.HexNumber);

			// Any other token that is not one or two hex digits makes byte.Parse throw.
			return bytes;
		} 
		#endregion
	}
}
