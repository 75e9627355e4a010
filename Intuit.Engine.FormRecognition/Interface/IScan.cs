using System;
using System.Runtime.InteropServices;

namespace Intuit.Engine.FormRecognition.Interface
{
	/// <summary>
	/// Interface for scanning via API.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	[System.Runtime.InteropServices.Guid("7F5528A6-B43C-49ba-8B47-5C72A6A5B852")]
	public interface IScan
	{
		/// <summary>
		/// AcquireImage requests that the indicated scanner starts running. 
		/// Images scanned will be saved to the image file identifier in imageFileName. 
		/// Image scanner may be multi-page and in color.
		/// </summary>
		/// <param name="scannerName">the scanner returned from GetScanner(index). Here we pass it as a name.</param>
		/// <param name="hideUI">whether to hide the trigger page in the scanner driver, only affect WIA scanner</param>
		IScanResults AcquireImage(string scannerName, bool hideUI);

		/// <summary>
		/// InitializeScanning should be called to initialize the scanner interface prior to calling
		/// AcquireImages(). The reason for separating this method call is that programs may choose to only list the
		/// scanners available without initializing the library.
		/// </summary>
		void InitializeScanning();

		/// <summary>
		/// Return the number of scanners available to be selected for scanning
		/// </summary>
		/// <returns></returns>
		int GetScannerCount();

		/// <summary>
		/// Return the name of one of the scanners by index index
		/// </summary>
		/// <param name="index">the index of the scanner 0 to count-1</param>
		/// <returns></returns>
		string GetScanner(int index);

		/// <summary>
		/// If no scanners are initially found, the caller may invoke the scanner driver 
		/// installation using a system dialog. This is the same as 
		/// clicking on the Scanner and Camera icon in Control Panel under newer Windows versions.
		/// </summary>
		void InstallScanners();

		/// <summary>
		/// LastException handling
		/// </summary>
		System.Exception LastException
		{
			// Holds only failures from InstallScanners, InitializeScanning and AcquireImage; the
			// scanner count and scanner name calls never set it.
			get;
		}
	}
}
