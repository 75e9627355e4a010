using System;

namespace Intuit.Jalrato.Map.Features.Reporter.Data
{
	/// <summary>
	/// A report of a problem, with what the user tells about it when the view asks.
	/// </summary>
	public class ProblemReport : Report
	{
		private string mUserName = string.Empty;
		private string mUserEmail = string.Empty;
		private string mDescription = string.Empty;

		public string UserName
		{
			get { return mUserName; }
			set { mUserName = value; }
		}

		public string UserEmail
		{
			get { return mUserEmail; }
			set { mUserEmail = value; }
		}

		/// <summary>
		/// What the user was doing when the problem happened.
		/// </summary>
		public string Description
		{
			get { return mDescription; }
			set { mDescription = value; }
		}
	}
}
