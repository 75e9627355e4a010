namespace Intuit.Engine.FormRecognition.Recognition
{
    /// <summary>
    /// Defines the delegate to report which document in the process is currently being recognized.
    /// </summary>
    /// <param name="docnum">Required. Number of the document.</param>
    /// <param name="docname">Required. Name of the document.</param>
    public delegate void ProgressStartDocument(int docnum, string docname);

    /// <summary>
    /// Defines the delegate to report which document page is currently being recognized.
    /// </summary>
    /// <param name="page">Required. Page being recognized.</param>
    public delegate void ProgressStartDocumentPage(int page);


    /// <summary>
    /// Defines the delegate to report set the progress bar percentage.
    /// </summary>
    /// <param name="percentage">Required. Percent of form processing has completed. (0 - 100).</param>
    public delegate void ProgressSetPageOCRPercentage(int percentage);


    /// <summary>
    /// Defines the delegate to report the total number of pages.
    /// </summary>
    /// <param name="pagecount">Required. Number of pages in the document.</param>
    public delegate void ProgressSetTotalPages(int pagecount);

    /// <summary>
    ///  Defines the delegate to report the progress of the form processing.
    /// </summary>
    /// <param name="page">Required. Page being processed.</param>
    public delegate void ProgressStartPage(int page);
     
}
