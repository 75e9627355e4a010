using System;
using System.Runtime.InteropServices;

namespace Intuit.Engine.FormRecognition.Interface
{
	/// <summary>
	/// This Guid and member order form the COM contract; changing either needs all clients
	/// re-registered.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	[System.Runtime.InteropServices.Guid("6ACF150D-957E-4c8d-B444-BF73F586ABB2")]
	public interface IFormRecognition
	{
		/// <summary>
		/// Get the interface to Intuit Form Recognition Scanning API
		/// </summary>
		Intuit.Engine.FormRecognition.Interface.IScan Scan
		{
			get;
		}

		/// <summary>
		/// Get the interface to Intuit Form Recognition Recognition API
		/// </summary>
		Intuit.Engine.FormRecognition.Interface.IRecognize Recognize
		{
			// Each read returns a separate recognizer, so configure and run through a single
			// reference.
			get;
		}

		/// <summary>
		/// Get the interface to Intuit Form Recognition PDF Maker
		/// </summary>
		Intuit.Engine.FormRecognition.IPDFMaker PDFMaker
		{
			get;
		}

		/// <summary>
		/// Release OCR Engine
		/// </summary>
		void ReleaseEngine();
	}
}
