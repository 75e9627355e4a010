/*
 * Turns a report into UTF-8 bytes for ReportSender to pass to DoSend. It builds a Report element
 * with XmlFormatter that holds the process name. It adds the user's name, e-mail and description
 * only when the report is a ProblemReport.
 */
using System;
using System.Text;
using Intuit.Jalrato.Map.Core.Xml;
using Intuit.Jalrato.Map.Features.Reporter.Data;

namespace Intuit.Jalrato.Map.Features.Reporter.Transport
{
	/// <summary>
	/// Packages a report as UTF-8 XML: the application, and the user's details of a problem
	/// report.
	/// </summary>
	public class XmlReportFormatter : IReportFormatter
	{
		public Byte[] GetPackagedContent(Report report)
		{
			StringBuilder xml = new StringBuilder();
			xml.Append(XmlFormatter.CreateStartTag("Report"));
			xml.Append(XmlFormatter.Create("ProcessName", report.ApplicationInfo.ProcessName));
			// A plain Report gives null here, so its XML has only the process name.
			ProblemReport problem = report as ProblemReport;
			if (problem != null)
			{
				xml.Append(XmlFormatter.Create("UserName", problem.UserName));
				xml.Append(XmlFormatter.Create("UserEmail", problem.UserEmail));
				xml.Append(XmlFormatter.Create("Description", problem.Description));
			}
			xml.Append(XmlFormatter.CreateEndTag("Report"));
			return Encoding.UTF8.GetBytes(xml.ToString());
		}
	}
}
