/*
 * Static argument guards. A null value throws ArgumentNullException with the given name. The
 * string check also rejects a zero-length string with ArgumentException. A string of only spaces
 * passes.
 */
using System;

namespace Intuit.Jalrato.Map.Core.ExceptionHandling
{
	/// <summary>
	/// Argument checks that throw the standard argument exceptions.
	/// </summary>
	public sealed class ErrorUtilities
	{
		private ErrorUtilities()
		{
		}

		public static void ValidateArgumentsNotNull(string name, object value)
		{
			if (value == null)
				throw new ArgumentNullException(name);
		}

		public static void ValidateArgumentsNotEmptyOrNull(string name, string value)
		{
			ValidateArgumentsNotNull(name, value);
			if (value.Length == 0)
				throw new ArgumentException("The value must not be empty.", name);
		}
	}
}
