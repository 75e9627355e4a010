/*
 * Three demos, chosen by the first argument. The report demo shows a problem reporter that asks
 * for the user's details and saves the report as XML to a file, problem-report.xml unless one is
 * given. It then prints the dialog result. The xml demo prints one element from XmlFormatter. The
 * request demo prints a sample add-record request serialized without an xml declaration. Anything
 * else prints usage and returns 1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Intuit.Jalrato.Map.Core.Xml;
using Intuit.Jalrato.Map.Features.QuickBase.Util;
using Intuit.Jalrato.Map.Features.Reporter.Data;
using Intuit.Jalrato.Map.Features.Reporter.Transport;
using Intuit.Jalrato.Map.Features.Reporter.UI;

namespace JalratoExample
{
	/// <summary>
	/// Shows the problem reporter for a sample application, formats an XML element, and prints a
	/// database-API request.
	/// </summary>
	class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			if (args.Length >= 1 && args.Length <= 2 && args[0] == "report")
			{
				string file = args.Length == 2 ? args[1] : "problem-report.xml";
				ProblemReporter reporter = new ProblemReporter("Sample Application", new ProblemReport(), new FileReportSender(new XmlReportFormatter(), file));
				reporter.CollectUserInformation = true;
				reporter.SetIcon(SystemIcons.Application);
				// A null owner shows the dialog with no parent window.
				Console.WriteLine(reporter.ShowModal(null));
			}
			else if (args.Length == 3 && args[0] == "xml")
			{
				Console.WriteLine(XmlFormatter.Create(args[1], args[2]));
			}
			else if (args.Length == 1 && args[0] == "request")
			{
				// The name holds an ampersand and the second value is a bool, so the output shows
				// how each is written.
				FieldNameAndValue[] fields = { new FieldNameAndValue("Name", "Acme & Sons"), new FieldNameAndValue("Active", true) };
				Console.WriteLine(QuickBaseClient.ConvertObjectToXml(new AddRecordInput("ticket", "dbid", fields, true), true));
			}
			else
			{
				Console.WriteLine("usage: Jalrato report [FILE] | xml TAG VALUE | request");
				return 1;
			}
			return 0;
		}
	}
}
