using Intuit.Jalrato.Map.Features.Reporter.Data;


namespace Intuit.Jalrato.Map.Features.Reporter.Transport
{
	/// <summary>
	/// A delegate to handle the sender making progress
	/// </summary>
	public delegate void SendProgressUpdatedEventHandler(object sender, SendStatusEventArgs e);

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
