using System;
using System.Windows.Forms;
using Intuit.Jalrato.Map.Features.Reporter.Data;
using Intuit.Jalrato.Map.Features.Reporter.Transport;

namespace Intuit.Jalrato.Map.Features.Reporter.UI
{
	/// <summary>
	/// Joins a report, the view that shows it and the sender: the view's Send hands the report to
	/// the sender with the view's progress handler, and its Cancel cancels the send.
	/// </summary>
	public class ReportController
	{
		public delegate void SendEventHandler(object sender, SendEventArgs e);
		public delegate void CancelEventHandler(object sender, EventArgs e);

		private Report mReport;
		private IReportView mReportView;
		private ReportSender mReportSender;

		public ReportController()
		{
		}

		public Report Report
		{
			get { return mReport; }
			set { mReport = value; }
		}

		public IReportView ReportView
		{
			get { return mReportView; }
			set
			{
				if (mReportView != null)
				{
					mReportView.SendClicked -= new SendEventHandler(OnSendClicked);
					mReportView.CancelClicked -= new CancelEventHandler(OnCancelClicked);
				}
				mReportView = value;
				if (mReportView != null)
				{
					mReportView.SendClicked += new SendEventHandler(OnSendClicked);
					mReportView.CancelClicked += new CancelEventHandler(OnCancelClicked);
				}
			}
		}

		public ReportSender ReportSender
		{
			get { return mReportSender; }
			set { mReportSender = value; }
		}

		/// <summary>
		/// Shows the view modally for the report.
		/// </summary>
		public DialogResult ShowModal(IWin32Window owner)
		{
			return mReportView.ShowModal(mReport, owner);
		}

		private void OnSendClicked(object sender, SendEventArgs e)
		{
			mReportSender.Send(mReport, e.ProgressUpdatedEventHandler);
		}

		private void OnCancelClicked(object sender, EventArgs e)
		{
			mReportSender.Cancel();
		}
	}
}
