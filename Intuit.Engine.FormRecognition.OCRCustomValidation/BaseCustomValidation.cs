/*
 * Turns each ICustomValidation entry point into a fixed sequence. The explicit interface Execute
 * first stores the documents, document and custom data. It then calls the protected virtual
 * Execute overload that a form subclass overrides. Finally it calls ProcessFlaggedData, so that
 * flags queued during validation reach the document. The fields are set first because a subclass
 * builds its rules object from Documents and Document. A subclass must assign m_BaseRules before
 * ProcessFlaggedData runs, or that call throws.
 */
using System;
using Intuit.Engine.FormRecognition.OCRValidation;

namespace Intuit.Engine.FormRecognition.OCRCustomValidation
{
    public class BaseCustomValidation : ICustomValidation
    {
        /// <summary>
        /// Subclasses assign this, usually lazily inside a rules property; ProcessFlaggedData needs
        /// it to be non-null.
        /// </summary>
        protected BaseCustomValidationRules m_BaseRules = null;
        private ICustomData m_CustomData = null;
        private IOCRDocuments m_Documents = null;
        private IOCRDocument m_Document = null;

        public ICustomData CustomData
        {
            get
            {
                return m_CustomData;
            }
            set
            {
                m_CustomData = value;
            }
        }

        public IOCRDocuments Documents
        {
            get
            {
                return m_Documents;
            }
            set
            {
                m_Documents = value;
            }
        }

        public IOCRDocument Document
        {
            get
            {
                return m_Document;
            }
            set
            {
                m_Document = value;
            }
        }

        /// <summary>
        /// Execute function is called when document is passed for processing
        /// </summary>
        /// <param name="documents"></param>
        /// <param name="document"></param>
        /// <param name="customData"></param>
        /// <returns></returns>
        protected virtual bool Execute(IOCRDocuments documents,
            IOCRDocument document, ICustomData customData)
        {
            // A subclass overrides whichever overload its mode calls; reaching this base version
            // throws.
            throw new NotImplementedException("Need to implement Execute");
        }

        /// <summary>
        /// Execute function is called when document is passed for processing
        /// </summary>
        /// <param name="document"></param>
        /// <param name="customData"></param>
        /// <returns></returns>
        protected virtual bool Execute(IOCRDocument document, ICustomData customData)
        {
            throw new NotImplementedException("Need to implement Execute");
        }

        /// <summary>
        /// Execute the flagged field processing
        /// </summary>
        protected virtual void ProcessFlaggedData()
        {
            // Guards the step that turns queued flags into document flags, because there is no
            // rules object to read them from.
            if (m_BaseRules == null)
            {
                throw new NotImplementedException(
                    "Need to assign m_BaseRules to BaseCustomValidationRules in use.");
            }

            // Applies every queued flag to the document and then empties the queue.
            m_BaseRules.ProcessFlagFields();
        }

        bool ICustomValidation.Execute(IOCRDocument document, ICustomData customData)
        {
            // The single-document path clears Documents so a set from an earlier three-argument
            // call does not linger.
            m_Documents = null;
            m_Document = document;
            m_CustomData = customData;

            // Flags are applied only after the subclass Execute returns normally; if it throws,
            // ProcessFlaggedData is skipped.
            bool result = Execute(document, customData);
            ProcessFlaggedData();
            return result;
        }

        bool ICustomValidation.Execute(IOCRDocuments documents, IOCRDocument document,
            ICustomData customData)
        {
            m_Documents = documents;
            m_Document = document;
            m_CustomData = customData;

            bool result = Execute(documents, document, customData);
            ProcessFlaggedData();
            return result;
        }
    }
}
