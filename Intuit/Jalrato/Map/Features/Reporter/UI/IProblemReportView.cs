using System.Drawing;
namespace Intuit.Jalrato.Map.Features.Reporter.UI
{
	/// <summary>
	/// Extends the IReportView class to include all of the properties that the
	/// UI hosting this needs to support.  Using a seperate interface ensures
	/// that the report can still be sent without needing to inherit from an Form 
	/// object. The necessary properties are then accessed via the interface.  This
	/// way inheriting from this interface allows us to plug in any customized view 
	/// that supports the interface
	/// </summary>
	public interface IProblemReportView : IReportView
	{
		/// <summary>
		/// Gets and sets the window's title, typical of the name of the application
		/// </summary>
		string Title { get;set; }
		/// <summary>
		/// Gets and sets the introduction text of the UI
		/// </summary>
		string Introduction { get;set; }
		/// <summary>
		/// Allows hiding controls asking for feedback information
		/// </summary>
		bool CollectUserInformation { get;set; }
		/// <summary>
		/// Receives the icon for the application.  This allows the UI to 
		/// take care of any details regarding setting an icon and a defined 
		/// sized, for example
		/// </summary>
		void SetIcon(Icon icon);
	}
}
