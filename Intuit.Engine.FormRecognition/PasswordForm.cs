using System;
using System.Drawing;
using System.Windows.Forms;

namespace Intuit.Engine.FormRecognition
{
	/// <summary>
	/// Asks the user for the password of a protected PDF file: the prompt, a masked password box,
	/// OK and Cancel.
	/// </summary>
	public class PasswordForm : System.Windows.Forms.Form
	{
		private Label mPrompt = new Label();
		private TextBox mPassword = new TextBox();
		private Button mOK = new Button();
		private Button mCancel = new Button();

		public PasswordForm()
		{
			this.Text = "Password";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(380, 130);

			mPrompt.SetBounds(12, 12, 356, 40);
			mPassword.SetBounds(12, 58, 356, 20);
			mPassword.PasswordChar = '*';
			mOK.Text = "OK";
			mOK.DialogResult = DialogResult.OK;
			mOK.SetBounds(212, 94, 75, 25);
			mCancel.Text = "Cancel";
			mCancel.DialogResult = DialogResult.Cancel;
			mCancel.SetBounds(293, 94, 75, 25);

			this.AcceptButton = mOK;
			this.CancelButton = mCancel;
			this.Controls.AddRange(new Control[] { mPrompt, mPassword, mOK, mCancel });
		}

		/// <summary>
		/// The text shown above the password box.
		/// </summary>
		public string PromptMsg
		{
			get { return mPrompt.Text; }
			set { mPrompt.Text = value; }
		}

		/// <summary>
		/// What the user typed.
		/// </summary>
		public string Password
		{
			get { return mPassword.Text; }
		}
	}
}
