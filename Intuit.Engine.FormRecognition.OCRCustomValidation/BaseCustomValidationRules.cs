using System;
using System.Collections;
using Intuit.Engine.FormRecognition.OCRValidation;
using Intuit.Engine.FormRecognition.OCRCustomValidation.Global;

namespace Intuit.Engine.FormRecognition.OCRCustomValidation
{
    /// <summary>
    /// Base class for per-form rules. It gives each form upper-cased and numeric field access and
    /// collects flags. Flags are held back until ProcessFlagFields runs, and repeats are dropped.
    /// </summary>
    public abstract class BaseCustomValidationRules 
    {
        private GlobalCustomValidationRules m_GlobalRules;
        private Hashtable m_FlaggedFields = new Hashtable();
        private IOCRDocument m_Document = null;
        private IOCRDocuments m_Documents = null;

        public BaseCustomValidationRules(IOCRDocuments documents, IOCRDocument document)
        {
            m_Documents = documents;
            m_Document = document;
        }

        public bool IsContinuation()
        {
            return IsContinuation(Document);
        }

        /// <summary>
        /// A W-2 page counts as a continuation when all six wage and tax amounts read as zero. Any
        /// other form name, or null, is never a continuation. Blank or unparsable amounts count as
        /// zero here, because of GetDoubleDataForDocument.
        /// </summary>
        public bool IsContinuation(IOCRDocument document)
        {
            if (document == null)
            {
                return false;
            }
            
            if (document.GetFormName() != BaseConstants.c_W2)
            {
                return false;
            }

            // All six amounts are read before comparing. One nonzero value is enough to make the
            // page a parent form.
            double wages = GetDoubleDataForDocument(document, BaseConstants.c_WAGES);
            double fedTaxWh = GetDoubleDataForDocument(document, BaseConstants.c_FEDTAXWH);
            double ssWages = GetDoubleDataForDocument(document, BaseConstants.c_SSWAGES);
            double ssTaxWh = GetDoubleDataForDocument(document, BaseConstants.c_SSTAXWH);
            double medicareWages = GetDoubleDataForDocument(document, BaseConstants.c_MEDICAREWAGES);
            double medicareTaxWh = GetDoubleDataForDocument(document, BaseConstants.c_MEDICARETAXWH);
            return wages == 0 && fedTaxWh == 0 
                && ssWages == 0 && ssTaxWh == 0 
                && medicareWages == 0 && medicareTaxWh == 0;
        }

        /// <summary>
        /// Gets a string data from current document for the given field case Upper
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public string GetStringData(string fieldName)
        {
            return m_Document.GetFieldData(fieldName).ToUpper();
        }

        /// <summary>
        /// Gets a string data from current document given field index case Upper
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetStringData(string fieldName, int index)
        {
            return m_Document.GetFieldData(fieldName, index).ToUpper();
        }
        /// <summary>
        /// Gets a string data from current document for the given Descriptor field case Upper
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public string GetDescriptorData(string fieldName)
        {
            return m_Document.GetDescriptorData(fieldName).ToUpper();
        }

        /// <summary>
        /// Gets a string data from current document given Descriptor field index case Upper
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetDescriptorData(string fieldName, int index)
        {
            return m_Document.GetDescriptorData(fieldName, index).ToUpper();
        }

        /// <summary>
        /// Gets the double data for Field from Parent Document
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public double GetParentFormDoubleData(string fieldName)
        {
            foreach (IOCRDocument document in m_Documents)
            {
                if (!IsContinuation(document))
                {
                    return GetDoubleDataForDocument(document, fieldName);
                }
            }

            return 0.0;
        }

        /// <summary>
        /// Gets the double data for the given field name from the document provided
        /// </summary>
        /// <param name="document"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public double GetDoubleDataForDocument(IOCRDocument document, string fieldName)
        {
            if (document == null)
            {
                return 0.0;
            }

            string data = document.GetFieldData(fieldName);

            if (data.Length == 0)
            {
                return 0.0;
            }

            string[] dataParts = data.Split('.');
            if (dataParts.Length > 2)
            {
                return 0.0;
            }
            try
            {
                return Convert.ToDouble(data);
            }
            catch
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Gets a double data as double
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public double GetDoubleData(string fieldName)
        {
            string data = m_Document.GetFieldData(fieldName);

            if (data.Length == 0)
            {
                return 0.0;
            }

            string[] dataParts = data.Split('.');
            if (dataParts.Length > 2)
            {
                return 0.0;
            }
            try
            {
                return Convert.ToDouble(data);
            }
            catch
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Gets a double data from the given index as double
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public double GetDoubleData(string fieldName, int index)
        {
            string data = m_Document.GetFieldData(fieldName, index);

            if (data.Length == 0)
            {
                return 0.0;
            }
            try
            {
                return Convert.ToDouble(data);
            }
            catch
            {
                return 0.0;
            }
        }

        /// <summary>
        /// A field is flagged only when its text is empty after trimming. A value made only of
        /// spaces counts as blank.
        /// </summary>
        public void FlagIfBlank(string fieldName)
        {
            string data = m_Document.GetFieldData(fieldName);
            data = data.Trim();

            if (data != string.Empty)
            {
                return;
            }

            FlagField(fieldName);
        }

        /// <summary>
        /// This returns true for any non-whitespace text, numeric or not.
        /// </summary>
        public bool FieldExists(string fieldName, int index)
        {
            string data = m_Document.GetFieldData(fieldName, index);
            data = data.Trim();

            if (data == string.Empty)
            {
                return false;
            }

            return true;
        }

        public bool FieldDoubleDataExists(string fieldName)
        {
            try
            {
                string data = m_Document.GetFieldData(fieldName);
                if (data == string.Empty)
                {
                    return false;
                }

                string[] dataSplitted = data.Split('.');
                if (dataSplitted.Length > 2)
                {
                    return false;
                }

                Convert.ToDouble(data);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool FieldDoubleDataExists(string fieldName, int index)
        {
            try
            {
                string data = m_Document.GetFieldData(fieldName, index);
                if (data == string.Empty)
                {
                    return false;
                }

                string[] dataSplitted = data.Split('.');
                if (dataSplitted.Length > 2)
                {
                    return false;
                }

                Convert.ToDouble(data);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public int GetMaxDataCount(string fieldName)
        {
            return m_Document.GetMaxDataCount(fieldName);
        }

        /// <summary>
        /// An index of -1 with FieldAndDescriptor means the whole field is flagged, not one
        /// instance of it.
        /// </summary>
        public void FlagField(string fieldName)
        {
            FlagField(fieldName, -1, OCRValidateApplicableTo.FieldAndDescriptor);
        }

        public void FlagField(string fieldName, int index,
            OCRValidateApplicableTo applyTo)
        {
            // The key joins the name, scope and index, for example "RECID_FieldAndDescriptor.-1".
            // The same field can therefore be held once per scope and index pair.
            string key = string.Format("{0}_{1}.{2}", fieldName, applyTo.ToString(), index);
            if (m_FlaggedFields.ContainsKey(key))
            {
                // If we intend to flag an already flagged item skip it.
                return;
            }

			// Hashtable gives no order, so flags reach the document in an unspecified order.
			m_FlaggedFields.Add(key, new FlagFieldData(fieldName, index, applyTo));
        }

        /// <summary>
        /// The pending flags are applied to the document and then cleared. A second call without
        /// new flags does nothing.
        /// </summary>
        public void ProcessFlagFields()
        {
            foreach (FlagFieldData data in m_FlaggedFields.Values)
            {
                m_Document.FlagField(data.FieldName, data.Index, data.ApplyTo);
            }

            m_FlaggedFields.Clear();
        }

        protected IOCRDocument Document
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

		protected IOCRDocuments Documents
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

        /// <summary>
        /// Shared format checks for postal codes, states, EINs and SSNs. An instance is created on
        /// first use, and the setter can replace it.
        /// </summary>
        public GlobalCustomValidationRules GlobalRules
        {
            get
            {
                if (m_GlobalRules == null)
                {
                    m_GlobalRules = new GlobalCustomValidationRules();
                }

                return m_GlobalRules;
            }
            set
            {
                m_GlobalRules = value;
            }
        }

        /// <summary>
        /// Use To Process Flagged Fields
        /// </summary>
        public abstract void ProcessFlagIfBlank();
    }
}
