using System;
using Intuit.Jalrato.Map.Features.Reporter.Data;

namespace Intuit.Jalrato.Map.Features.Reporter.Transport
{
	/// <summary>
	/// Base Interface for any class that meants that its children are intended to
	/// be passed into an IReportSender class, and there it can be converted into the
	/// type of object desired by the client
	/// </summary>
	public interface IReportFormatter
	{
		/// <summary>
		/// Gets a formatter-specific object that encapsulates the report
		/// and encodes it or compresses it.  
		/// </summary>
		/// <param name="report">A reference to the Report object to be packaged</param>
		/// <returns>The object that represents the packaged report</returns>
		Byte[] GetPackagedContent(Report report);
	}
}
