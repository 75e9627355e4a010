using System;
using Intuit.Jalrato.Map.Features.Reporter.Data;

namespace Intuit.Jalrato.Map.Features.Reporter.Transport
{
	/// <summary>
	/// Sends a report: updates it, packages it with the formatter, hands the package on, and
	/// reports each step to the progress handler. A cancel is honoured between steps.
	/// </summary>
	public abstract class ReportSender
	{
		private IReportFormatter mFormatter;
		private volatile bool mCancelled = false;

		protected ReportSender(IReportFormatter formatter)
		{
			mFormatter = formatter;
		}

		public void Send(Report report, SendProgressUpdatedEventHandler progress)
		{
			mCancelled = false;
			try
			{
				Progress(progress, SendStatus.Initializing, ResourceStrings.ReportSender_UpdatingReport, 0);
				if (EndIfCancelled(progress))
					return;

				Progress(progress, SendStatus.InProgress, ResourceStrings.ReportSender_PackagingReport, 25);
				byte[] content = mFormatter.GetPackagedContent(report);
				if (EndIfCancelled(progress))
					return;

				Progress(progress, SendStatus.InProgress, ResourceStrings.ReportSender_SendingReport, 50);
				string response = DoSend(content, progress);
				if (EndIfCancelled(progress))
					return;

				if (response == null || response.Length == 0)
					response = ResourceStrings.ReportSender_DefaultResponse;
				Progress(progress, SendStatus.Finished, response, 100);
			}
			catch (Exception e)
			{
				Progress(progress, SendStatus.Error, e.Message, 100);
			}
		}

		/// <summary>
		/// Stops the send at its next step.
		/// </summary>
		public void Cancel()
		{
			mCancelled = true;
		}

		/// <summary>
		/// Hands the packaged report on; returns the text to show the user, or null for the default.
		/// </summary>
		protected abstract string DoSend(byte[] content, SendProgressUpdatedEventHandler progress);

		protected void Progress(SendProgressUpdatedEventHandler progress, SendStatus status, string message, short percentComplete)
		{
			if (progress != null)
				progress(this, new SendStatusEventArgs(status, message, percentComplete));
		}

		private bool EndIfCancelled(SendProgressUpdatedEventHandler progress)
		{
			if (mCancelled)
				Progress(progress, SendStatus.Cancelled, ResourceStrings.ReportSender_RequestCancelled, 100);
			return mCancelled;
		}
	}
}
