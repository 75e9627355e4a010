namespace Intuit.Application.ProSeries.FirmInfo
{
	/// <summary>
	/// Interface for creating objects that are capable of generating hash
	/// for a given list of strings.
	/// </summary>
	public interface IHashRoutine
	{
		/// <summary>
		/// Creates a hash_code per properitary algorithm.
		/// </summary>
		/// <param name="strList">The list of member fields that will contribute to the code</param>
		/// <returns>long hash code</returns>
		long Calculate(string [] strList);
	}
}
