/*
 * Spells a non-negative integer of up to four digits as English words; for example, 1020 becomes
 * One Thousand Twenty. NumericToTextWords chooses a case from the length of the decimal string. It
 * builds the text from GetOnesText for single digits and GetTensText for digit pairs, then trims
 * the trailing space those helpers can leave.
 */
using System;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
	public sealed class ConvertHelper
	{
		public ConvertHelper()
		{
		}
		
		#region "Public Static Methods"
		/// <summary>
		/// Returns the text equivalant number for the numeric value passed in.
		/// </summary>
		/// <param name="number">Numeric value to convert to text.</param>
		/// <returns>Returns string containing text equivalent value.</returns>
		public static string NumericToTextWords(int number)
		{
			string nStr = String.Empty;
			string Tens = String.Empty;
			
			char[] c = number.ToString().ToCharArray();
			
			// Five or more characters reach the default case and throw ArgumentException, so
			// non-negative input is limited to 0 through 9999.
			switch(c.Length)
			{
				case 1:
					nStr = GetOnesText(c[0]);
					// GetOnesText returns an empty string for '0', so zero needs its own word
					// here.
					if(nStr == String.Empty)
						nStr = "Zero";
					break;
				case 2:
					nStr = GetTensText(c[0], c[1]);
					break;
				case 3:
					Tens =  GetOnesText(c[0]);
					if(Tens != String.Empty)
						nStr = Tens + " Hundred";
					// For 305 this gives Three Hundred followed by Five. For 300 the empty tens
					// part leaves a trailing space, which the final TrimEnd removes.
					nStr = nStr + " " + GetTensText(c[1], c[2]);
					break;
				case 4:
					nStr = GetOnesText(c[0]) + " Thousand";
					
					// A zero hundreds digit is skipped, so 1020 yields One Thousand followed
					// directly by Twenty.
					Tens = GetOnesText(c[1]);
					if(Tens != String.Empty)
						nStr = nStr + " " + Tens + " Hundred";
				
					Tens = GetTensText(c[2], c[3]);
					if(Tens != String.Empty)
						nStr = nStr + " " + Tens;
					break;
				default:
					throw new ArgumentException(String.Format("Out of range numeric value {0}in NumericToTextWords.", number.ToString()), "number");
			}
			
			// An empty ones or tens part leaves no trailing space, so 20 gives "Twenty".
			return nStr.TrimEnd();
		}
		#endregion
	
		#region "Private Static Methods"
		private static string GetOnesText(char val)
		{
			switch(val)
			{
				case '1': return "One";
				case '2': return "Two";
				case '3': return "Three";
				case '4': return "Four";
				case '5': return "Five";
				case '6': return "Six";
				case '7': return "Seven";
				case '8': return "Eight";
				case '9': return "Nine";
			}
			
			return "";
		}

		private static string GetTensText(char val1, char val2)
		{
			// A leading '0' makes the pair a single digit, so 05 gives Five and 00 gives an empty
			// string.
			if(val1 == '0')
				return GetOnesText(val2);
			
			if(val1 == '1')
			{
				switch(val2)
				{
					case '0': return "Ten";
					case '1': return "Eleven";
					case '2': return "Twelve";
					case '3': return "Thirteen";
					case '4': return "Fourteen";
					case '5': return "Fifteen";
					// Sixteen, Seventeen and Nineteen are formed by appending teen to the ones
					// word.
					case '6': return GetOnesText(val2) + "teen";
					case '7': return GetOnesText(val2) + "teen";
					case '8': return "Eighteen";
					case '9': return GetOnesText(val2) + "teen";
					default:
						throw new ArgumentException(String.Format("Invalid numeric value {0} in GetTensText.", val1.ToString()), "val2");
				}
			}

			switch(val1)
			{
				// A ones digit of '0' leaves Twenty followed by a space, and only the caller's
				// TrimEnd removes it. Any val1 that is not a digit reaches the default case and
				// throws.
				case '2': return "Twenty " + GetOnesText(val2);
				case '3': return "Thirty " + GetOnesText(val2);
				case '4': return "Forty " + GetOnesText(val2);
				case '5': return "Fifty " + GetOnesText(val2);
				case '6': return "Sixty " + GetOnesText(val2);
				case '7': return "Seventy " + GetOnesText(val2);
				case '8': return "Eighty " + GetOnesText(val2);
				case '9': return "Ninety " + GetOnesText(val2);
				default:
					throw new ArgumentException(String.Format("Invalid numeric value {0} in GetTensText.", val1.ToString()), "val1");
			}
		}
		#endregion
	}
}
