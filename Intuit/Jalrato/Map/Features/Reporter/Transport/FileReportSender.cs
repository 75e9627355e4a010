/*
 * The last step of ReportSender.Send when the output is a file. DoSend reports 75 percent and
 * writes the packaged bytes to the file named at construction, replacing any existing file. It
 * returns the text that Send shows on finishing.
 */
using System;
using System.IO;

namespace Intuit.Jalrato.Map.Features.Reporter.Transport
{
	/// <summary>
	/// Saves the packaged report to a file.
	/// </summary>
	public class FileReportSender : ReportSender
	{
		private string mFileName;

		public FileReportSender(IReportFormatter formatter, string fileName)
			: base(formatter)
		{
			mFileName = fileName;
		}

		protected override string DoSend(byte[] content, SendProgressUpdatedEventHandler progress)
		{
			Progress(progress, SendStatus.InProgress, string.Format(ResourceStrings.FileReportSender_SavingReport, mFileName), 75);
			File.WriteAllBytes(mFileName, content);
			return string.Format(ResourceStrings.FileReportSender_Response, mFileName);
		}
	}
}
