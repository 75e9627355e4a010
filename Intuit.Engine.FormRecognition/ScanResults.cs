/*
 * Implements IScanResults as a plain holder that Scan.AcquireImage creates, fills with the scanned
 * file name and returns.
 */
using System;

namespace Intuit.Engine.FormRecognition
{
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.Guid("C775B5B9-192E-43BA-9703-E0F311CB455F")]
	public class ScanResults : Intuit.Engine.FormRecognition.IScanResults
	{
		/// <summary>
		/// Starts empty rather than null, so Filename returns a string until Scan assigns one.
		/// </summary>
		private string m_Filename = string.Empty;

		public ScanResults()
		{

		}

		public string Filename
		{
			get
			{
				return m_Filename;
			}
			set
			{
				m_Filename = value;
			}
		}
	}
}
