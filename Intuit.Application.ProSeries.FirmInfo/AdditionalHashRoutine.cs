using System;

namespace Intuit.Application.ProSeries.FirmInfo
{
	/// <summary>
	/// Hash routine fot the additional firm and employer entries
	/// </summary>
	public sealed class AdditionalHashRoutine : IHashRoutine
	{
		/// <summary>
		/// Key length
		/// </summary>
		private const int KEY_LENGTH = 10;

		private const int CUSTOMER_NUMBER_LENGTH = 10;


		/// <summary>
		/// Default constructor
		/// </summary>
		public AdditionalHashRoutine() { /* default */ }	//public AdditionalHashRoutine()

		/// <summary>
		/// This method takes in all strings and converts the strings a long hash code.
		/// The method must take in all of the input with out any modifications.  The first
		/// string must be the ten digit customer number.
		/// </summary>
		/// <param name="strList">The strings to hashify.  This must include the numerics.</param>
		/// <returns>The corresponding hash code.</returns>
		public long Calculate(string[] strList)
		{
			if(strList == null)
				throw new ArgumentNullException();
			if(strList.Length == 0)
				throw new ArgumentException("strList is empty");
			if(strList[0] == null || strList[0].Length != CUSTOMER_NUMBER_LENGTH)
				throw new ArgumentException(INVALID_CUSTOMER_NUMBER);
			long customerNumber = 0;
			try
			{
				customerNumber = Int64.Parse(strList[0]);
			}
			catch(FormatException fe)
			{
				throw new ArgumentException(INVALID_CUSTOMER_NUMBER, fe);
			}
					
			long hashCode = 0;

			// get rid of any spaces, then convert all characters to upper case
			string concatStr = String.Join("",strList).ToUpper().Replace(" ","");
			// Only ASCII digits and letters add to the sum; spaces and punctuation add nothing,
			// and the sum ignores character order.
			foreach(int c in concatStr.ToCharArray())
			{
				if( c >=48 && c<=57) // 0-9
					hashCode += c;
				if(c>= 65 && c<=90)  // A-Z
					hashCode += c;
				if(c>= 97 && c<=122) // a-z
					hashCode += c;
			}
			
			// Example: a sum of 1000 with customer number 0000012345 gives 1000 * 37035 =
			// 37035000. Long multiplication is unchecked by default and wraps on overflow.
			customerNumber *=3;
			hashCode *= customerNumber;

			// The cast keeps only the low 32 bits. The digits are then right-padded to ten, e.g.
			// 37035000 becomes "3703500000", so the result lies between 0 and 9999999999.
			concatStr = ((uint)hashCode).ToString();
			if(concatStr.Length > CUSTOMER_NUMBER_LENGTH)
				concatStr = concatStr.Substring(0,CUSTOMER_NUMBER_LENGTH);
			else if(concatStr.Length < CUSTOMER_NUMBER_LENGTH)
				concatStr = concatStr.PadRight(CUSTOMER_NUMBER_LENGTH,'0');

			hashCode = Int64.Parse(concatStr);
			return hashCode;
		}	// public long Calculate(string [] strList)

		/// <summary>
		/// Exception message
		/// </summary>
		private static readonly string INVALID_CUSTOMER_NUMBER = "invalid customer number";
	
	}
}
