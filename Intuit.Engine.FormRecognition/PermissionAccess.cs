using System.Windows.Forms;

namespace Intuit.Engine.FormRecognition
{
	/// <summary>
	/// PermissionAccess implements the IPermissionAccess interface
	/// </summary>
	public class PermissionAccess : Intuit.Engine.FormRecognition.Interface.IPermissionAccess
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PermissionAccess()
		{

		}
		/// <summary>
		/// Interface method: used to get the user's password
		/// for password protected PDF files.
		/// </summary>
		/// <param name="prompt">the filename</param>
		/// <param name="password">the user's password, if the user typed in and OK - else the empty string.</param>
		/// <returns>true if the user typed in a password and pressed OK, false if the user pressed Cancel.</returns>
		public bool GetPassword(string prompt, out string password) 
		{
			// Default password response is nothing
			password = "";
			// Create a password form, disposed when the prompt is over
			using (PasswordForm passwordForm = new PasswordForm())
			{
				// The prompt is shown as given; the caller decides whether it holds a file name or an
				// owner name.
				passwordForm.PromptMsg = prompt;

				// Get the password from the dialog
				if (passwordForm.ShowDialog() == DialogResult.OK)
				{
					// Send the results back to the caller
					password = passwordForm.Password;
					// An empty password still returns true when the user pressed OK, so callers must
					// not treat an empty string as a cancel.
					return true;
				}
			}

			// Any result other than OK, including closing the dialog, counts as a cancel and
			// leaves the password empty.
			return false;
		}
	}
}
