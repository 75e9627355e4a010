using Intuit.Jalrato.Map.Features.Reporter.Data;


namespace Intuit.Jalrato.Map.Features.Reporter.Transport
{
	/// <summary>
	/// A delegate to handle the sender making progress
	/// </summary>
	public delegate void SendProgressUpdatedEventHandler(object sender, SendStatusEventArgs e);

	/// <summary>
	/// One step of a send: its status, the text to show, and how far the send has come.
	/// </summary>
	public class SendStatusEventArgs : System.EventArgs
	{
		private SendStatus mStatus;
		private string mMessage;
		private short mPercentComplete;

		public SendStatusEventArgs(SendStatus status, string message, short percentComplete)
		{
			mStatus = status;
			mMessage = message;
			mPercentComplete = percentComplete;
		}

		public SendStatus Status { get { return mStatus; } }

		public string Message { get { return mMessage; } }

		public short PercentComplete { get { return mPercentComplete; } }
	}

	/// <summary>
	/// The current status of the sending in the form of a status code
	/// </summary>
	public enum SendStatus
	{
		/// <summary>
		/// The sender is just initializing
		/// </summary>
		Initializing,
		/// <summary>
		/// The sender is in the process of sending the report
		/// </summary>
		InProgress,
		/// <summary>
		/// The report was successfully sent
		/// </summary>
		Finished,
		/// <summary>
		/// There was an error when attempting to send the report
		/// </summary>
		Error,
		/// <summary>
		/// A cancel event was signaled to terminate the sending of the report
		/// </summary>
		Cancelled
	}
}
