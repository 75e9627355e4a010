using System;
using System.Windows.Forms;

using Intuit.Jalrato.Map.Features.Reporter.Transport;

namespace Intuit.Jalrato.Map.Features.Reporter.UI
{
	/// <summary>
	/// Event arguments carrying the handler that receives send progress updates.
	/// </summary>
	public class SendEventArgs : EventArgs
	{
		/// <summary>
		/// Set only by the constructor and exposed read-only, so every listener of one send sees
		/// the same progress handler.
		/// </summary>
		SendProgressUpdatedEventHandler mProgressUpdatedEventHandler;
		public SendProgressUpdatedEventHandler ProgressUpdatedEventHandler{get{return mProgressUpdatedEventHandler;}}

		public SendEventArgs(SendProgressUpdatedEventHandler handler)
		{
			mProgressUpdatedEventHandler = handler;
		}
	}
}
