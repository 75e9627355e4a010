/*
 * Holds the summary of one recognized document for XML output. It stores the IDs, issuer name,
 * result and image file names, page, confidence, whether the document was recognized, and its
 * diagnostics. Each scalar is a property serialized as an attribute. The diagnostics collection is
 * created in the constructor and written inline as repeated Diagnostic elements.
 */
using System.Xml.Serialization;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Results
{
	public class SummaryDocument
	{
        public const string ElementName = "Document";
        /// <summary>
        /// The string fields have no initializer, so they stay null until set, and XmlSerializer
        /// writes no attribute for a null string.
        /// </summary>
        private string mDocumentID;
        private string mIssuerID;
        private string mIssuerName;
        private string mResultFileName;
        private string mSourceImageFileName;
        private string mOutputImageFileName;
	    private int    mSourceImagePage     = 0;
        /// <summary>
        /// A new summary reads as not recognized, with confidence 0 and page 0.
        /// </summary>
        private bool   mRecognized          = false;
        private int    mConfidence          = 0;
        private Diagnostics mDiagnostics = null;

		public SummaryDocument()
		    {
            mDiagnostics = new Diagnostics();
		    }

        [XmlAttribute]
        public string DocumentID
            {
            get    
                {
                return mDocumentID;
                }
            set
                {
                mDocumentID = value;
                }
            }

        [XmlAttribute]
        public string IssuerID
            {
            get    
                {
                return mIssuerID;
                }
            set
                {
                mIssuerID = value;
                }
            }

        [XmlAttribute]
        public string IssuerName
            {
            get    
                {
                return mIssuerName;
                }
            set
                {
                mIssuerName = value;
                }
            }
        [XmlAttribute]
        public int Confidence
		    {
		    get    
		        {
                return mConfidence;
		        }
            set
                {
                mConfidence = value;
                }
		    }
        [XmlAttribute]
        public string SourceImageFileName
		    {
		    get    
		        {
                return mSourceImageFileName;
		        }
            set
                {
                mSourceImageFileName = value;
                }
		    }
        [XmlAttribute]
        public string OutputImageFileName
            {
            get    
                {
                return mOutputImageFileName;
                }
            set
                {
                mOutputImageFileName = value;
                }
            }
        [XmlAttribute]
        public int SourceImagePage
		    {
		    get    
		        {
                return mSourceImagePage;
		        }
            set
                {
                mSourceImagePage = value;
                }
		    }
        [XmlAttribute]
        public string ResultFileName
            {
            get    
                {
                return mResultFileName;
                }
            set
                {
                mResultFileName = value;
                }
            }
        [XmlAttribute]
        public bool Recognized
            {
            get    
                {
                return mRecognized;
                }
            set
                {
                mRecognized = value;
                }
            }
        /// <summary>
        /// Get-only, so XmlSerializer adds loaded diagnostics into the collection the constructor
        /// made.
        /// </summary>
        [XmlElement("Diagnostic")]
        public Diagnostics Diagnostics
            {
            get    
                {
                return mDiagnostics;
                }
            }
    }
}
