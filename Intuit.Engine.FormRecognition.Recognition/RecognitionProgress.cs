using System;

namespace Intuit.Engine.FormRecognition.Recognition
{
  /// <summary>
  /// Delegate that gets called with the total document count.
  /// </summary>
  public delegate void ProgressSetDocumentCount(int doccount);

  /// <summary>
  /// Delegate that gets called for each document at End.
  /// </summary>
  public delegate void ProgressEndDocument(int docnum, string docname);

  /// <summary>
  /// Delegate that gets called with the page count of a document.
  /// </summary>
  public delegate void ProgressSetDocumentPageCount(int pagecount);

  /// <summary>
  /// Delegate that gets called for page at end.
  /// </summary>
  public delegate void ProgressEndPage(int page);

  /// <summary>
  /// Delegate that gets called for document page at end.
  /// </summary>
  public delegate void ProgressEndDocumentPage(int page);

  /// <summary>
  /// Delegate that gets called for action message.
  /// </summary>
  public delegate void ProgressSetActionMessage(string action);

  /// <summary>
  /// Delegate that gets called when the process completes.
  /// </summary>
  public delegate void ProgressComplete();


  /// <summary>
  /// Provides the capability of updating a user interface control for progress messaging.
  /// </summary>
  public sealed class RecognitionProgress
  {
    /// <summary>
    /// Single instance shared by all callers; the callbacks set on it apply to every processor.
    /// </summary>
    private static readonly object mLockObj = new object();
    private static RecognitionProgress mInstance = null;

    private ProgressSetTotalPages mProgressSetTotalPages = null;        // total pages in the entire collection we're processing
    private ProgressStartPage mProgressStartPage = null;                      
    private ProgressEndPage mProgressEndPage = null;                      
    private ProgressSetDocumentCount mProgressSetDocumentCount = null;  // total documents in a batch of images
    private ProgressStartDocument mProgressStartDocument = null;                      
    private ProgressEndDocument mProgressEndDocument = null;                      
    private ProgressSetDocumentPageCount mProgressSetDocumentPageCount = null;  // total pages in the current set of image data we're processing
    private ProgressStartDocumentPage mProgressStartDocumentPage = null;                      
    private ProgressEndDocumentPage mProgressEndDocumentPage = null;                      
    private ProgressSetActionMessage mProgressSetActionMessage = null;
    private ProgressSetPageOCRPercentage mProgressSetPageOCRPercentage = null;    // used with ocr progress to give page and percentage done
    private ProgressComplete mProgressComplete = null;

    /// <summary>
    /// Running page number across all documents of a batch, reset by Reset.
    /// </summary>
    private int mCurrentPage = 0;

    private RecognitionProgress() {}

    /// <summary>
    /// Gets the singleton instance of the RecognitionProgress class.
    /// </summary>
    public static RecognitionProgress Instance
    {
      get 
      { 
        lock (mLockObj)
        {
          if ( mInstance == null )
            mInstance = new RecognitionProgress();
          return mInstance;
        }
      }
    }

    /// <summary>
    /// Gets or Sets the current page number.
    /// </summary>
    public int CurrentPageNumber
    {
      get { return mCurrentPage; }
      set { mCurrentPage = value; }
    }

    /// <summary>
    /// Gets or Sets a method to execute callback when the total page count is set.
    /// </summary>
    public ProgressSetTotalPages OnProgressSetTotalPages
    {
      get {return mProgressSetTotalPages;}
      set { mProgressSetTotalPages = value; }
    }

    /// <summary>
    /// Gets or Sets a method to execute callback when a page starts.
    /// </summary>
    public ProgressStartPage OnProgressStartPage
    {
      get {return mProgressStartPage;}
      set { mProgressStartPage = value; }
    }

    /// <summary>
    /// Gets or Sets a method to execute callback when a page ends.
    /// </summary>
    public ProgressEndPage OnProgressEndPage
    {
      get {return mProgressEndPage;}
      set { mProgressEndPage = value; }
    }

    /// <summary>
    /// Gets or Sets a method to execute callback when the document count is set.
    /// </summary>
    public ProgressSetDocumentCount OnProgressSetDocumentCount
    {
      get {return mProgressSetDocumentCount;}
      set { mProgressSetDocumentCount = value; }
    }

    /// <summary>
    /// Gets or Sets a method to execute callback when a document starts.
    /// </summary>
    public ProgressStartDocument OnProgressStartDocument
    {
      get {return mProgressStartDocument;}
      set { mProgressStartDocument = value; }
    }

    /// <summary>
    /// Gets or Sets a method to execute callback when a document ends.
    /// </summary>
    public ProgressEndDocument OnProgressEndDocument
    {
      get {return mProgressEndDocument;}
      set { mProgressEndDocument = value; }
    }

    /// <summary>
    /// Gets or Sets a method to execute callback when the document page count is set.
    /// </summary>
    public ProgressSetDocumentPageCount OnProgressSetDocumentPageCount
    {
      get {return mProgressSetDocumentPageCount;}
      set { mProgressSetDocumentPageCount = value; }
    }

    /// <summary>
    /// Gets or Sets a method to execute callback when a document page starts.
    /// </summary>
    public ProgressStartDocumentPage OnProgressStartDocumentPage
    {
      get {return mProgressStartDocumentPage;}
      set { mProgressStartDocumentPage = value; }
    }

    /// <summary>
    /// Gets or Sets a method to execute callback when a document page ends.
    /// </summary>
    public ProgressEndDocumentPage OnProgressEndDocumentPage
    {
      get {return mProgressEndDocumentPage;}
      set { mProgressEndDocumentPage = value; }
    }

    /// <summary>
    /// Gets or Sets a method to execute callback when the action message updated.
    /// </summary>
    public ProgressSetActionMessage OnProgressSetActionMessage
    {
      get {return mProgressSetActionMessage;}
      set { mProgressSetActionMessage = value; }
    }

    /// <summary>
    /// Gets or Sets a method to execute callback when the page ocr percentage updated.
    /// </summary>
    public ProgressSetPageOCRPercentage OnProgressSetPageOCRPercentage
    {
      get { return mProgressSetPageOCRPercentage; }
      set { mProgressSetPageOCRPercentage = value; }
    }

    /// <summary>
    /// Gets or sets a method to execute callback when the process completes.
    /// </summary>
    public ProgressComplete OnProgressComplete
    {
      get {return mProgressComplete;}
      set { mProgressComplete = value; }
    }

    /// <summary>
    /// Sets the total page count (number of pages in all the documents.
    /// </summary>
    public static int TotalPages
    {
      set 
      { 
        // Each notifier calls its callback only when one is set, so having none is allowed.
        if ( !ReferenceEquals(Instance.OnProgressSetTotalPages, null) )
          Instance.OnProgressSetTotalPages(value); 
      }
    }

    /// <summary>
    /// Sets the total document count to be processed.
    /// </summary>
    public static int DocumentCount
    {
      set 
      { 
        if ( !ReferenceEquals(Instance.OnProgressSetDocumentCount, null) )
          Instance.OnProgressSetDocumentCount(value); 
      }
    }

    /// <summary>
    /// Notifies that a document started processing.
    /// </summary>
    public static void StartDocument(int docnumber, string docname)
    {
      if ( !ReferenceEquals(Instance.OnProgressStartDocument, null) )
        Instance.OnProgressStartDocument(docnumber, docname); 
    }

    /// <summary>
    /// Notifies that a document finished processing.
    /// </summary>
    public static void EndDocument(int docnumber, string docname)
    {
      if ( !ReferenceEquals(Instance.OnProgressEndDocument, null) )
        Instance.OnProgressEndDocument(docnumber, docname); 
    }

    /// <summary>
    /// Sets the document page count after each document processed.
    /// </summary>
    public static int DocumentPageCount
    {
      set 
      { 
        if ( !ReferenceEquals(Instance.OnProgressSetDocumentPageCount, null) )
          Instance.OnProgressSetDocumentPageCount(value); 
      }
    }

    /// <summary>
    /// Starts to process one document page.
    /// </summary>
    /// <param name="page"></param>
    public static void StartDocumentPage(int page)
    {
      // Increased before the callback, so the first page reports 1 after a reset.
      Instance.CurrentPageNumber++;
      if( !ReferenceEquals(Instance.OnProgressStartPage, null ) )
        Instance.OnProgressStartPage(Instance.CurrentPageNumber);

      if( !ReferenceEquals(Instance.OnProgressStartDocumentPage, null ) )
        Instance.OnProgressStartDocumentPage(page);
    }

    /// <summary>
    /// Ends one document page.
    /// </summary>
    /// <param name="page"></param>
    public static void EndDocumentPage(int page)
    {
      // The end callback does not advance the count; it reports the number set at the page's
      // start.
      if( !ReferenceEquals(Instance.OnProgressEndPage, null ) )
        Instance.OnProgressEndPage(Instance.CurrentPageNumber);

      if( !ReferenceEquals(Instance.OnProgressEndDocumentPage, null ) )
        Instance.OnProgressEndDocumentPage(page);
    }

    /// <summary>
    /// Sets the action message.
    /// </summary>
    public static string ActionMessage
    {
      set 
      { 
        if ( !ReferenceEquals(Instance.OnProgressSetActionMessage, null) )
          Instance.OnProgressSetActionMessage(value); 
      }
    }

    /// <summary>
    /// Sets the ocr progress
    /// </summary>
    public static int PageOCRPercentage
    {
      set 
      { 
        if( !ReferenceEquals(Instance.OnProgressSetPageOCRPercentage, null) )
          Instance.OnProgressSetPageOCRPercentage(value);
      }
    }

    /// <summary>
    /// Resets the recognition progress.
    /// </summary>
    public static void Reset()
    {
      Instance.CurrentPageNumber = 0;
    }

    /// <summary>
    /// Invokes the recognition progress complete method.
    /// </summary>
    public static void Complete()
    {
      if ( !ReferenceEquals(Instance.OnProgressComplete, null) )
        Instance.OnProgressComplete();
    }
  }
}
