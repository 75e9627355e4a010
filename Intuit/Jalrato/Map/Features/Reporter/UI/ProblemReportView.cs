/*
 * The problem-report dialog, which raises the ReportController delegates' events. Send copies the
 * typed details into the report and disables itself. It then raises SendClicked on a background
 * thread, passing OnProgress as the progress handler. OnProgress moves each update to the UI
 * thread. Send becomes Close after Finished and Retry after Error. Cancel raises CancelClicked and
 * closes the dialog.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Intuit.Jalrato.Map.Features.Reporter.Data;
using Intuit.Jalrato.Map.Features.Reporter.Transport;

namespace Intuit.Jalrato.Map.Features.Reporter.UI
{
	/// <summary>
	/// The problem-report dialog: the application's icon and introduction, the user's details
	/// when asked for, Send and Cancel, and the progress of the send. The send runs on a worker
	/// thread; its progress is shown on the UI thread.
	/// </summary>
	public class ProblemReportView : Form, IProblemReportView
	{
		public event ReportController.SendEventHandler SendClicked;
		public event ReportController.CancelEventHandler CancelClicked;

		private PictureBox mIcon = new PictureBox();
		private Label mIntroduction = new Label();
		private Panel mUserInformation = new Panel();
		private TextBox mUserName = new TextBox();
		private TextBox mUserEmail = new TextBox();
		private TextBox mDescription = new TextBox();
		private ProgressPage mProgress = new ProgressPage();
		private Button mSend = new Button();
		private Button mCancel = new Button();
		private Report mReport;
		/// <summary>
		/// Set only after a Finished status. From then on, Send closes the dialog instead of
		/// sending again; after an Error it stays false.
		/// </summary>
		private bool mSent = false;

		public ProblemReportView()
		{
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ClientSize = new Size(460, 330);

			mIcon.SetBounds(12, 12, 32, 32);
			mIcon.SizeMode = PictureBoxSizeMode.StretchImage;
			mIntroduction.SetBounds(56, 12, 392, 60);

			mUserInformation.SetBounds(12, 80, 436, 140);
			// Rows are 28 pixels apart. The description box then grows to 80 high, so it ends at
			// 56 + 80 = 136, inside the panel's 140.
			AddField(mUserInformation, "Name", mUserName, 0);
			AddField(mUserInformation, "E-mail", mUserEmail, 28);
			AddField(mUserInformation, "What happened", mDescription, 56);
			mDescription.Multiline = true;
			mDescription.Height = 80;

			// Sits below the details panel (80 + 140 = 220) and stays hidden until the first send.
			mProgress.SetBounds(12, 226, 436, 60);
			mProgress.Visible = false;

			mSend.Text = "Send";
			mSend.SetBounds(292, 294, 75, 25);
			mSend.Click += new EventHandler(OnSend);
			mCancel.Text = ResourceStrings.Cancel;
			mCancel.SetBounds(373, 294, 75, 25);
			mCancel.Click += new EventHandler(OnCancel);

			this.Controls.AddRange(new Control[] { mIcon, mIntroduction, mUserInformation, mProgress, mSend, mCancel });
		}

		/// <summary>
		/// The label takes the left 110 pixels and is lowered 3 to line up with the box's text. The
		/// box runs from x 116 to 436, the panel's full width.
		/// </summary>
		private static void AddField(Panel panel, string caption, TextBox box, int top)
		{
			Label label = new Label();
			label.Text = caption;
			label.SetBounds(0, top + 3, 110, 20);
			box.SetBounds(116, top, 320, 20);
			panel.Controls.Add(label);
			panel.Controls.Add(box);
		}

		public string Title
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		public string Introduction
		{
			get { return mIntroduction.Text; }
			set { mIntroduction.Text = value; }
		}

		public bool CollectUserInformation
		{
			get { return mUserInformation.Visible; }
			set { mUserInformation.Visible = value; }
		}

		public void SetIcon(Icon icon)
		{
			this.Icon = icon;
			// The icon must not be null, because ToBitmap is called on it for the picture box.
			mIcon.Image = icon.ToBitmap();
		}

		public DialogResult ShowModal(Report report, IWin32Window owner)
		{
			// Kept for OnSend, which fills it in. ShowDialog blocks until Close or Cancel sets
			// DialogResult.
			mReport = report;
			return this.ShowDialog(owner);
		}

		private void OnSend(object sender, EventArgs e)
		{
			// After a send, the button closes the dialog (or, after an error, sends again).
			if (mSent)
			{
				this.DialogResult = DialogResult.OK;
				return;
			}

			ProblemReport problem = mReport as ProblemReport;
			// Details are copied only when the panel is shown. Otherwise the report keeps its own
			// values, which are empty strings by default.
			if (problem != null && CollectUserInformation)
			{
				problem.UserName = mUserName.Text;
				problem.UserEmail = mUserEmail.Text;
				problem.Description = mDescription.Text;
			}

			// Stays disabled until OnProgress sees Finished or Error, so a second send cannot
			// start while one runs. A Cancelled status leaves it disabled.
			mSend.Enabled = false;
			mProgress.Reset();
			mProgress.Visible = true;
			// The sender runs synchronously inside the event handler, so it runs on this thread
			// and the UI stays responsive. IsBackground lets the process exit without waiting for
			// it.
			Thread worker = new Thread(new ThreadStart(RaiseSend));
			worker.IsBackground = true;
			worker.Start();
		}

		private void RaiseSend()
		{
			// With no subscriber, nothing is sent, no progress arrives and Send stays disabled.
			if (SendClicked != null)
				SendClicked(this, new SendEventArgs(new SendProgressUpdatedEventHandler(OnProgress)));
		}

		private void OnProgress(object sender, SendStatusEventArgs e)
		{
			// Progress comes from the worker thread. BeginInvoke posts the same call to the UI
			// thread without blocking the sender, and the posted call then takes the other branch.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new SendProgressUpdatedEventHandler(OnProgress), new object[] { sender, e });
				return;
			}

			mProgress.Update(e.Message, e.PercentComplete);
			if (e.Status == SendStatus.Finished)
			{
				mSent = true;
				mSend.Text = ResourceStrings.Close;
				mSend.Enabled = true;
			}
			else if (e.Status == SendStatus.Error)
			{
				mSend.Text = ResourceStrings.Retry;
				mSend.Enabled = true;
			}
		}

		private void OnCancel(object sender, EventArgs e)
		{
			// Raised before the dialog closes, so that a running send is told to stop.
			// ReportSender checks for a cancel only between its steps.
			if (CancelClicked != null)
				CancelClicked(this, EventArgs.Empty);
			this.DialogResult = DialogResult.Cancel;
		}
	}
}
