using System;

namespace Intuit.Engine.FormRecognition
{
	/// <summary>
	/// Summary description for FormRecognition.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.ProgId("FormRecognition.FormRecognition")]
	[System.Runtime.InteropServices.Guid("9F8F44CE-1B3E-4dca-8DEE-5CA515D4B35A")]
	public class FormRecognition : Intuit.Engine.FormRecognition.Interface.IFormRecognition
	{
		public FormRecognition()
		{

		}
		/// <summary>
		/// Get the interface to Intuit Form Recognition Scanning API
		/// </summary>
		public Intuit.Engine.FormRecognition.Interface.IScan Scan
		{
			get 
			{
				// Each read of this property builds a new Scan, so callers that read it twice get
				// two scanners with separate LastException state.
				return new Intuit.Engine.FormRecognition.Scan();
			}
		}
		/// <summary>
		/// Get the interface to Intuit Form Recognition Recognition API
		/// </summary>
		public Intuit.Engine.FormRecognition.Interface.IRecognize Recognize
		{
			get 
			{
				// A new Recognize is built on every read, so files added through one reference are
				// not seen by a recognizer fetched later.
				return new Intuit.Engine.FormRecognition.Recognize();
			}
		}
		/// <summary>
		/// Get the interface to Intuit Form Recognition PDF Maker 
		/// </summary>
		public Intuit.Engine.FormRecognition.IPDFMaker PDFMaker
		{
			get 
			{
				return new Intuit.Engine.FormRecognition.PDFMaker();
			}
		}
		/// <summary>
		/// Release the engine.
		/// </summary>
		public void ReleaseEngine()
		{
			// This releases the OCR engine shared by every Recognize instance, not only ones made
			// through this object.
			Intuit.Engine.FormRecognition.OCRShared.OCREngineIndirect.Release();
		}

	}
}
