using System;

namespace Intuit.Jalrato.Map.Features.Reporter.Data
{
	/// <summary>
	/// A report about the running application.
	/// </summary>
	public class Report
	{
		private ApplicationInfo mApplicationInfo = new ApplicationInfo();

		public ApplicationInfo ApplicationInfo
		{
			get { return mApplicationInfo; }
		}
	}

	/// <summary>
	/// What the report says about the running application.
	/// </summary>
	public class ApplicationInfo
	{
		private string mProcessName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;

		public string ProcessName
		{
			get { return mProcessName; }
		}
	}
}
