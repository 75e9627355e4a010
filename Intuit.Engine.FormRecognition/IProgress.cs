/*
 * Declares the COM-visible dual callback interface a client passes to
 * Recognize.RecognizeImagesWithProgress; Recognize forwards the recognition processor's progress
 * delegates to it only while that call runs, and drops them silently when the client passed null.
 */
using System;

namespace Intuit.Engine.FormRecognition
{

	/// <summary>
	/// Client progress interface for recognition.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	[System.Runtime.InteropServices.Guid("39CF9AEB-DD55-43cb-9DEF-E0368C14FA84")]
	public interface IProgress
	{
		void SetTotalPages(int pagecount);
		void StartPage(int page);
		void EndPage(int page);
		void SetDocumentCount(int doccount);
		void StartDocument(int docnum, string docname);
		void EndDocument(int docnum, string docname);
		void SetDocumentPageCount(int pagecount);
		void StartDocumentPage(int page);
		void EndDocumentPage(int page);
		void SetActionMessage(string action);
		void SetPageOCRPercentage(int percentage);
		void Complete();		
	}
}
