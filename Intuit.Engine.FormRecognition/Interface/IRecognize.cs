using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Intuit.Engine.FormRecognition.Interface
{
	/// <summary>
	/// Interface for recognition via API.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	[System.Runtime.InteropServices.Guid("6FA829ED-F395-4224-A5DB-BEDDBBB4C267")]
	public interface IRecognize
	{
		/// <summary>
		/// Rules Form to be used to map form image text to fields.
		/// </summary>
		/// <param name="rulesFileName">the rules form</param>
		void SetFormRulesFile(string rulesFileName);

		/// <summary>
		/// Summary file where rollup results are written.
		/// </summary>
		/// <param name="summaryFileName"></param>
		void SetSummaryFile(string summaryFileName);

		/// <summary>
		/// Dictionary file
		/// </summary>
		/// <param name="dictionaryFilename">the dictionary file</param>
		void SetDictionaryFile(string dictionaryFilename);

		/// <summary>
		/// Extensions path
		/// </summary>
		/// <param name="extensionsPath"></param>
		void SetExtensionsPath(string extensionsPath);

		/// <summary>
		/// Add a single image file to be recognized. May be tif, jpg, bmp file. May be multi-page. 
		/// Adjusts rotation automatically. 
		/// Look for password protected, single user PDF files to unlock in the process.
		/// </summary>
		/// <param name="imageFilename">name of the image file</param>
		void AddImageFile(string imageFilename);

		/// <summary>
		/// Add a single directory of image files to be recognized. May be tif, jpg, bmp, pdf files, may be multi-page. 
		/// Adjusts rotation automatically. 
		/// Look for password protected, single user PDF files to unlock in the process.
		/// </summary>
		/// <param name="imagePath">name of the image path</param>
		/// <param name="imageFileMask">image mask - match image files else skip</param>
		void AddImageFiles(string imagePath, string imageFileMask);

		/// <summary>
		/// Recognize an image
		/// </summary>
		/// <param name="resultsDirectory">The output directory for results</param>
		void RecognizeImages(string resultsDirectory);

		/// <summary>
		/// Recognize an image with progress
		/// </summary>
		/// <param name="resultsDirectory">The output directory for results</param>
		/// <param name="progress">progress delegate interface</param>
		void RecognizeImagesWithProgress(string resultsDirectory, IProgress progress);
		
		/// <summary>
		/// Debug mode - write internal status to a log file
		/// </summary>
		/// <param name="debugOn"></param>
		void SetDebugMode(bool debugOn);

		/// <summary>
		/// LastException handling
		/// </summary>
		System.Exception LastException
		{
			// Keeps the last failure and is not cleared by later successful calls, so check it
			// only right after a failed call.
			get;
		}

	}
}
