using System;
using Intuit.Engine.FormRecognition.Scanning;

namespace Intuit.Engine.FormRecognition
{
	public interface IPDFMaker
	{
		void AddImageFile(string fileName);
		void CreatePDF(string outputFileName);
	}

	/// <summary>
	/// Thin wrapper that rejects null or empty paths before passing them to Images2PDF.
	/// </summary>
	public class PDFMaker: IPDFMaker
	{
		private Images2PDF m_Images2PDF;

		public PDFMaker()
		{
			m_Images2PDF = new Images2PDF();
		}

		/// <summary>
		/// Add an image to be included in the PDF. 
		/// Recommend adding TIF images.
		/// Not all PDF component allow JPG images to be included in PDF.
		/// </summary>
		public void AddImageFile(string fileName)
		{
			// Check for null args
			if (fileName == null)
			{
				throw new ArgumentNullException("PDFMaker.AddImageFile: fileName null");
			}
			// Check for empty string
			if (fileName == System.String.Empty)
			{
				// An empty name also raises ArgumentNullException, so callers cannot tell null and
				// empty apart by exception type.
				throw new ArgumentNullException("PDFMaker.AddImageFile: fileName empty");
			}
			m_Images2PDF.AddImageFile(fileName);
		}

		/// <summary>
		/// Create the resulting PDF file to the given path:filename
		/// </summary>
		public void CreatePDF(string outputFileName)
		{
			// Check for null args
			if (outputFileName == null)
			{
				throw new ArgumentNullException("PDFMaker.CreatePDF: fileName null");
			}
			// Check for empty string
			if (outputFileName == System.String.Empty)
			{
				// Empty output names get the same exception type as null, matching AddImageFile.
				throw new ArgumentNullException("PDFMaker.CreatePDF: fileName empty");
			}

			// Images are written in the order AddImageFile was called.
			m_Images2PDF.CreatePDF(outputFileName);
		}
	}
}
