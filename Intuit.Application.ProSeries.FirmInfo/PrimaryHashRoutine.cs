using System;
using System.Text.RegularExpressions;
using System.Text;

namespace Intuit.Application.ProSeries.FirmInfo
{
	/// <summary>
	/// The Hash Routine for the primary firm
	/// </summary>
	public sealed class PrimaryHashRoutine : IHashRoutine
	{
		/// <summary>
		/// The regular expression that will weed out non alpha characters.
		/// </summary>
		static private readonly string JUNK_CHAR_CLASS = @"[\W_]";    

		/// <summary>
		/// The maximum number of characters taken from each field
		/// </summary>
		private const int CHARLIMIT = 5;
		private const int KEY = 2003;

		/// <summary>
		/// Default constructor
		/// </summary>
		public PrimaryHashRoutine() { /* default */ }

		/// <summary>
		/// This method takes in strings and converts the strings a long hash code.
		/// The method must not be passed any numeric fields.  The method strips
		/// non-alphanumeric characters, lowercases each field and keeps at most
		/// the first five characters of each.
		/// </summary>
		/// <param name="strList">The strings to hashify.  This DOES NOT include the numerics.</param>
		/// <returns>The corresponding hash code.</returns>
		public long Calculate(string[] strList)
		{
			if(strList == null)
				throw new ArgumentNullException();

			Regex exp = new Regex(JUNK_CHAR_CLASS);
			StringBuilder full = new StringBuilder(25);
			long runningTotal = 0;
			 
			for(int i = 0; i < strList.Length; i++)
			{
				if(strList[i] != null)
				{
					strList[i]=exp.Replace(strList[i],"").ToLower();
					if(strList[i].Length > CHARLIMIT)  //Max values
						strList[i] =strList[i].Substring(0,CHARLIMIT);
					full.Append(strList[i]);
				}
			}
				
			char[] chars = full.ToString().ToCharArray();
			for(int i = 0; i < chars.Length; i++)
				runningTotal += chars[i];
			runningTotal *= 4012009;
			runningTotal %= 99999;
			//see if we need to pad leading zeroes
			if(runningTotal!= 0)
			{
				for(;runningTotal < 10000;runningTotal *=10) ;//leading zeros
			}
			return runningTotal;
		}	// public long Calculate (string [] strList)
	}	// public sealed class PrimaryHashRoutine : IHashRoutine
}
