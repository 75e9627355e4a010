/*
 * Runs the problem reporter end to end with a view that clicks Send itself, so ShowModal performs
 * the whole send synchronously and the view records each progress status it is given. Reporter
 * builds a ProblemReporter that writes XML to a file and swaps in that view. Each test then checks
 * the recorded status sequence and whether the report file exists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Intuit.Jalrato.Map.Features.Reporter.Data;
using Intuit.Jalrato.Map.Features.Reporter.Transport;
using Intuit.Jalrato.Map.Features.Reporter.UI;
using Xunit;

namespace FormRecognition.Tests
{
	/// <summary>
	/// The reporter builds its WinForms dialog, so these run with a display (Xvfb in CI).
	/// </summary>
	public class ReporterTests
	{
		/// <summary>
		/// A view that presses Send when shown, and Cancel once the send has started when asked to.
		/// </summary>
		private class PressingView : IProblemReportView
		{
			public event ReportController.SendEventHandler SendClicked;
			public event ReportController.CancelEventHandler CancelClicked;
			public bool PressCancel;
			public List<SendStatus> Steps = new List<SendStatus>();

			public string Title { get { return null; } set { } }
			public string Introduction { get { return null; } set { } }
			public bool CollectUserInformation { get { return false; } set { } }
			public void SetIcon(Icon icon) { }

			public DialogResult ShowModal(Report report, IWin32Window owner)
			{
				// SendClicked is raised directly, so this throws a NullReferenceException unless a
				// handler subscribed before ShowModal ran; OnProgress is passed along as the
				// callback for every status change.
				SendClicked(this, new SendEventArgs(new SendProgressUpdatedEventHandler(OnProgress)));
				return DialogResult.OK;
			}

			private void OnProgress(object sender, SendStatusEventArgs e)
			{
				Steps.Add(e.Status);
				// Cancelling on the Initializing status stops the send before any InProgress step,
				// which is why the cancel test expects exactly Initializing then Cancelled.
				if (PressCancel && e.Status == SendStatus.Initializing)
					CancelClicked(this, EventArgs.Empty);
			}
		}

		private static ProblemReporter Reporter(string file, PressingView view)
		{
			// The application name passed here is expected back as the title and somewhere inside
			// the introduction text.
			ProblemReporter reporter = new ProblemReporter("Sample Application", new ProblemReport(), new FileReportSender(new XmlReportFormatter(), file));
			Assert.Equal("Sample Application", reporter.Title);
			Assert.Contains("Sample Application", reporter.Introduction);
			reporter.ProblemReportView = view;
			return reporter;
		}

		[Fact]
		public void SendWritesTheReportFileThroughEveryStep()
		{
			string file = Path.Combine(TestPages.Folder(), "report.xml");
			PressingView view = new PressingView();
			Reporter(file, view).ShowModal(null);

			// Three InProgress steps between Initializing and Finished is the sequence expected
			// for a single report written to a file.
			Assert.Equal(new SendStatus[] { SendStatus.Initializing, SendStatus.InProgress, SendStatus.InProgress, SendStatus.InProgress, SendStatus.Finished }, view.Steps.ToArray());
			Assert.StartsWith("<Report><ProcessName>", File.ReadAllText(file));
		}

		[Fact]
		public void CancelledSendEndsCancelledWithoutAFile()
		{
			string file = Path.Combine(TestPages.Folder(), "report.xml");
			PressingView view = new PressingView();
			view.PressCancel = true;
			Reporter(file, view).ShowModal(null);

			Assert.Equal(new SendStatus[] { SendStatus.Initializing, SendStatus.Cancelled }, view.Steps.ToArray());
			// The folder is new for this test, so the file can only exist if the cancelled send
			// wrote it.
			Assert.False(File.Exists(file));
		}
	}
}
