using Intuit.Jalrato.Map.Features.Reporter.Data;
using Intuit.Jalrato.Map.Features.Reporter.Transport;
using Intuit.Jalrato.Map.Core.ExceptionHandling;
using System;
using System.Globalization;
using System.Drawing;

namespace Intuit.Jalrato.Map.Features.Reporter.UI
{
    /// <summary>
    /// Controls the behaviors of ProblemReportView. IProblemReportView specifies the 
    /// properties and events for a UI using ProblemReporter. 
    /// </summary>
    public class ProblemReporter : ReportController
    {
    /// <summary>
    /// Constructor for the ProblemReporter, using the ProcessName from the Report's ApplicationInfo as the application name
    /// </summary>
    public ProblemReporter(ProblemReport report, ReportSender sender)
    {
        // Both arguments are checked before any field is set, so a failed check leaves no
        // half-built reporter.
        ErrorUtilities.ValidateArgumentsNotNull("report", report);
        ErrorUtilities.ValidateArgumentsNotNull("sender", sender);

        Report = report;
        // The view must exist before Initialize runs, because Initialize writes through
        // ProblemReportView, which reads ReportView.
        ReportView = new ProblemReportView();
        ReportSender = sender;

            // Unlike the other constructor, the process name is not checked for being empty before
            // it is used as the title.
            Initialize(report.ApplicationInfo.ProcessName);
        }

        /// <summary>
        /// Constructor for the ProblemReporter, using the given display name as the application name
        /// </summary>
        public ProblemReporter(String applicationDisplayName, ProblemReport report, ReportSender sender)
        {
            ErrorUtilities.ValidateArgumentsNotEmptyOrNull("applicationDisplayName", applicationDisplayName);
            ErrorUtilities.ValidateArgumentsNotNull("report", report);
            ErrorUtilities.ValidateArgumentsNotNull("sender", sender);

            Report = report;
            ReportView = new ProblemReportView();
            ReportSender = sender;

            // The display name is used as given for both the title and the introduction.
            Initialize(applicationDisplayName);
        }

        private void Initialize(String applicationDisplayName)
        {
            ProblemReportView.Title = applicationDisplayName;
            // The display name fills the placeholder in the localized introduction text, formatted
            // for the current UI culture.
            ProblemReportView.Introduction = String.Format(CultureInfo.CurrentUICulture, ResourceStrings.ProblemReportView_IntroText, applicationDisplayName);
        }

        /// <summary>
        /// Gets or sets the ReportView as an IProblemReportView
        /// </summary>
        /// <returns>The report view</returns>
        /// <remarks>
        /// This is an internal implementation detail.
        /// </remarks>
        public IProblemReportView ProblemReportView
        {
            // The cast fails if ReportView holds a view that does not implement
            // IProblemReportView.
            get { return (IProblemReportView)ReportView; }
            set { ReportView = value; }
        }

        /// <summary>
        /// The title of the dialog
        /// </summary>
        /// <remarks>
        /// This is an internal implementation detail.
        /// </remarks>
        public String Title
        {
            get { return ProblemReportView.Title; }
            set { ProblemReportView.Title = value; }
        }

        /// <summary>
        /// The introductory text of the dialog
        /// </summary>
        /// <remarks>
        /// This is an internal implementation detail.
        /// </remarks>
        public String Introduction
        {
            get { return ProblemReportView.Introduction; }
            set { ProblemReportView.Introduction = value; }
        }

        /// <summary>
        /// Whether the user should be asked to provide information about themselves
        /// </summary>
        /// <remarks>
        /// This is an internal implementation detail.
        /// </remarks>
        public Boolean CollectUserInformation
        {
            get { return ProblemReportView.CollectUserInformation; }
            set { ProblemReportView.CollectUserInformation = value; }
        }

        /// <summary>
        /// Sets the icon for the Problem Report
        /// </summary>
        public void SetIcon(Icon icon)
        {
            ProblemReportView.SetIcon(icon);
        }
    }
}
