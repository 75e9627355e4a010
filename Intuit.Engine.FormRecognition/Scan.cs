using System;
using Intuit.Engine.FormRecognition.Scanning;
using Intuit.Engine.FormRecognition.Interface;
using Intuit.Engine.FormRecognition.OCRShared;

namespace Intuit.Engine.FormRecognition
{
	/// <summary>
	/// Summary description for Scan.
	/// </summary>
	[System.Runtime.InteropServices.Guid("72D20921-839D-44a2-B4A8-5D7E04245192")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class Scan :  Intuit.Engine.FormRecognition.Interface.IScan
	{
		/// <summary>
		/// ImageScanner object references all the scanning resources for Windows Image Acquisition Library
		/// </summary>
		private ImageScanner m_Scanner;

		/// <summary>
		/// Last exception encounters, null if scanning was ok.
		/// </summary>
		private System.Exception mLastException;

		/// <summary>
		/// Constructor
		/// </summary>
		public Scan()
		{
			// Create worker object
			m_Scanner = new ImageScanner();
		}

		/// <summary>
		/// Return the number of scanners available to be selected for scanning
		/// </summary>
		/// <returns></returns>
		public int GetScannerCount()
		{
			// Not wrapped in try, so exceptions reach the caller directly and LastException is
			// left unchanged.
			return m_Scanner.GetScannerCount();
		}

		/// <summary>
		/// Return the name of one of the scanners by index index
		/// </summary>
		/// <param name="index">the index of the scanner 0 to count-1</param>
		/// <returns></returns>
		public string GetScanner(int index)
		{
			// The index range is 0 to GetScannerCount() minus one; out-of-range handling is left
			// to ImageScanner.
			return m_Scanner.GetScanner(index);
		}

		/// <summary>
		/// If no scanners are initially found, the caller may invoke the scanner driver 
		/// installation using a system dialog. This is the same as 
		/// clicking on the Scanner and Camera icon in Control Panel under newer Windows versions.
		/// </summary>
		public void InstallScanners()
		{
			try
			{
				m_Scanner.InstallScanner();
			}
			catch (OCRUserException e)
			{
				// Give user exceptions a distinctive exception type
				mLastException = e;
				throw mLastException;
			}
			catch (System.Exception e)
			{
				mLastException = new OCRException("InstallScanners failed: " + e.Message, e);
				throw mLastException;
			}
		}

		/// <summary>
		/// LastException handling
		/// </summary>
		public System.Exception LastException
		{
			get 
			{
				return mLastException;
			}
		}

		/// <summary>
		/// InitializeScanning should be called to initialize the scanner interface prior to calling
		/// AcquireImages(). The reason for separating this method call is that programs may choose to only list the
		/// scanners available without initializing the library.
		/// </summary>
		public void InitializeScanning()
		{
			try
			{
				m_Scanner.InitializeScanning();
			}
			catch (OCRUserException e)
			{
				// Give user exceptions a distinctive exception type
				mLastException = e;
				throw mLastException;
			}
			catch (System.Exception e)
			{
				// The message says AcquireImages although the failure came from
				// InitializeScanning; search logs for both names.
				mLastException = new OCRException("AcquireImages failed: " + e.Message, e);
				throw mLastException;
			}
		}

		/// <summary>
		/// AcquireImage requests that the indicated scanner starts running. 
		/// Images scanned will be saved to the image file identifier in imageFileName. 
		/// Image scanner may be multi-page and in color.
		/// </summary>
		/// <param name="scannerName">the scanner returned from GetScanner(index). Here we pass it as a name.</param>
		/// <param name="hideUI">whether to hide the trigger page in the scanner driver, only affect WIA scanner</param>
		public IScanResults AcquireImage(string scannerName, bool hideUI)
		{
			try
			{
				// The returned file name is the only result; a scan that produces no file still
				// gives a ScanResults object.
				string filename = m_Scanner.AcquireImage(scannerName, hideUI);
				Intuit.Engine.FormRecognition.ScanResults results = new ScanResults();
				results.Filename = filename;
				return results;
			}
			catch (OCRUserException e)
			{
				// Give user exceptions a distinctive exception type
				mLastException = e;
				// User-caused failures such as a cancel keep their own type so clients can handle
				// them apart from errors.
				throw mLastException;
			}
			catch (System.Exception e)
			{
				mLastException = new OCRException("AcquireImages failed: " + e.Message, e);
				throw mLastException;
			}
		}
	}
}
