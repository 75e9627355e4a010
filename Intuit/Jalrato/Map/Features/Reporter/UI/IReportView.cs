using Intuit.Jalrato.Map.Features.Reporter.Data;

namespace Intuit.Jalrato.Map.Features.Reporter.UI
{
	/// <summary>
	/// The minimal interface for a report view.  It must define events to handle
	/// when a user wants to cancel or send, and properties for getting/setting user
	/// defined feedback
	/// </summary>
	public interface IReportView
	{
		/// <summary>
		/// Fired when the user elects to send the report
		/// </summary>
		event ReportController.SendEventHandler SendClicked;
		/// <summary>
		/// Fired when the user elects to cancel this operation
		/// </summary>
		event ReportController.CancelEventHandler CancelClicked;
		/// <summary>
		/// Shows the view modally for the given report and owner, and hands the dialog result back
		/// to the caller so it can tell a send from a cancel.
		/// </summary>
		System.Windows.Forms.DialogResult ShowModal(Report report, System.Windows.Forms.IWin32Window owner);
	}
}
