namespace Intuit.Engine.FormRecognition.Interface
{
	/// <summary>
	/// Interface for requesting passwords from the user.
	/// </summary>
	public interface IPermissionAccess
	{
		/// <summary>
		/// Passes back the password from the user.
		/// </summary>
		/// <param name="prompt">the filename</param>
		/// <param name="password">the user's password, if the user typed in and OK - else the empty string.</param>
		/// <returns>true if the user typed in a password and pressed OK, false if the user pressed Cancel.</returns>
		bool GetPassword(string prompt, out string password);
	}
}
