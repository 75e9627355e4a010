using System;
using System.Collections;
using ScanSoft.OmniPage.CSDK;
using Intuit.Engine.FormRecognition.OCRSDKAccess;

namespace Intuit.Engine.FormRecognition.OCRRecAPISDK
{
	/// <summary>
	/// This class wraps the API that REC implements on an object oriented base.
	/// If the users application does not need special optomization of API's unique
	/// to this particular OCR software then this class become a unified method of
	/// OCR access and renders all users ignorant to all OCR engines.
	/// </summary>
	public class RecScanners : IOCRScanners
	{
		const string cScannerINI = "Scanner.ini";

		#region Variables
		private bool mDisposed = false;
		/// <summary>Scanner names currently installed on system.</summary>
		string[]	mScannerNames;
		#endregion Variables

		#region Construction/Destruction
		public RecScanners()
		{
			InitScanners();
		}

		~RecScanners()
		{
			Dispose(false);
		}
		#endregion Construction/Destruction

		#region Private Methods
		private void InitScanners()
		{
			// The SDK path is checked before any scanning call is made.
			Intuit.Engine.FormRecognition.OCRSDKAccess.BaseEngine.CheckSDKPath();

			// The flag makes Scanner.ini get recreated on every construction, so the name list
			// reflects the current system.
			RAPI.SafeAPICall(RecAPI.kRecScanInit(IntPtr.Zero, cScannerINI,
				ScanSoft.OmniPage.CSDK.SCAN_INI.SI_FORCEINIRECREATE, null),
				"Initializing scanning API");

			// The engine fills a fixed buffer of 999 slots, so at most 999 names can be returned.
			string[] scanners = new string[999];
			RAPI.SafeAPICall(RecAPI.kRecGetScanners(RAPI.SID, ref scanners), "Loading scanner names");

			ArrayList temp = new ArrayList();
			foreach (string i in scanners)
			{
				// The first empty name ends the list. Any entries after it are ignored.
				if (i == string.Empty)
					break;
				temp.Add(i);
			}

			mScannerNames = (string[]) temp.ToArray(typeof(string));
		}
		#endregion Private Methods

		#region IOCRScanners Members
		/// <summary>
		/// Gets the default scanner in the system if any exist.
		/// </summary>
		public IOCRScanner DefaultScanner
		{
			// Index 0 is used, so this throws ArgumentOutOfRangeException when Count is zero.
			get {return GetScanner(0);}
		}

		/// <summary>
		/// Gets the count of scanners installed in the system.  If the 
		/// count is 0 then no OCR session should be attempted.
		/// </summary>
		public int Count
		{
			get {return mScannerNames.Length;}
		}

		/// <summary>
		/// Used to determine if any scanner is currently installed in 
		/// the system.  If this return false then no OCR session should
		/// be attempted.
		/// </summary>
		/// <returns>True if any scanner is installed.</returns>
		public bool IsScannerInstalled()
		{
			return Count > 0;
		}

		/// <summary>
		/// Get a scanner object given the scanners name.
		/// </summary>
		/// <param name="scannerName">The scanner by name to load.</param>
		/// <returns>A scanner to use.</returns>
		public IOCRScanner GetScannerByName(string scannerName)
		{
			// The name is not checked against mScannerNames.
			return new RecScanner(scannerName);
		}

		/// <summary>
		/// Get a scanner object given the index.
		/// </summary>
		/// <param name="indx">The zero based index of the scanner to load.</param>
		/// <returns>A scanner to use.</returns>
		public IOCRScanner GetScanner(int indx)
		{
			if (indx >= 0 && indx < Count)
				return GetScannerByName(mScannerNames[indx]);
			throw new ArgumentOutOfRangeException("indx", indx, "Scanner index out of range");
		}

		/// <summary>
		/// Brings up the scanner installation wizard.
		/// </summary>
		public void InstallScanner()
		{
			RAPI.SafeAPICall(RecAPI.kRecScannerWizard(IntPtr.Zero, Intuit.Engine.FormRecognition.OCRSDKAccess.BaseEngine.ProductName), 
				"Executing scanner wizard");
		}

		public void Dispose()
		{
			Dispose(true);
		}
		#endregion

		#region Helper Methods
		protected virtual void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if (!this.mDisposed)
			{
				// If disposing equals true, dispose all managed 
				// and unmanaged resources.
				if (disposing)
				{
					// call close on any scanning operations
					RAPI.SafeAPICall(RecAPI.kRecScanQuit(), "Error uninitializing scanning");
				}
			}

			mDisposed = true;
		}
		#endregion Helper Methods
	}
}
