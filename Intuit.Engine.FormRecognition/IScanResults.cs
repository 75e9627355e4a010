/*
 * Declares the COM-visible dual interface that Scan.AcquireImage returns, so COM clients can read
 * where the scanned image was saved.
 */
using System;

namespace Intuit.Engine.FormRecognition
{
	/// <summary>
	/// Summary description for Intuit_Engine_FormRecognition_IScanResults.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	[System.Runtime.InteropServices.Guid("5257D163-C963-44C9-BCF3-CC8EE5235118")]
	public interface IScanResults
	{
		/// <summary>
		/// Scan sets this after construction to the file name returned by
		/// ImageScanner.AcquireImage.
		/// </summary>
		string Filename
		{
			get;
			set;
		}

	}
}
