/*
 * Runs the 1099-INT checks on top of BaseCustomValidationRules: blank checks, payer postal code,
 * state and EIN checks through GlobalRules, and a nested recipient helper for SSN, address and
 * amount comparisons. It also applies the same FORTAXPD and FORCNT pairing as the 1099-DIV rules.
 * A failing check only queues a flag, which ProcessFlagFields applies later, and queuing the same
 * field twice keeps one entry. The recipient helper is created on first access and captures its
 * values in its constructor. Each check returns false when it flags and true otherwise.
 */
using Intuit.Engine.FormRecognition.OCRValidation;
using Intuit.Engine.FormRecognition.OCRCustomValidation.Global;

namespace Intuit.Engine.FormRecognition.OCRCustomValidation.Form1099INT
{
    internal class Form1099INTCustomValidationRules : BaseCustomValidationRules
    {
        private Form1099INTCustomValidationRules_RecipientsInfo m_ValidateRecipientsInfo = null;

        public Form1099INTCustomValidationRules(IOCRDocuments documents,
            IOCRDocument document)
            : base(documents, document) 
        { }

        /// <summary>
        /// Queues a whole-field flag for each listed field that is empty after trimming.
        /// </summary>
        public override void ProcessFlagIfBlank()
        {
            FlagIfBlank(Form1099INTConstants.c_PAYERNAME1);
            FlagIfBlank(Form1099INTConstants.c_PAYERNAME2);
            FlagIfBlank(Form1099INTConstants.c_ADDR1);
            FlagIfBlank(Form1099INTConstants.c_CITY);
            FlagIfBlank(Form1099INTConstants.c_STATE);
            FlagIfBlank(Form1099INTConstants.c_POSTALCODE);
            FlagIfBlank(Form1099INTConstants.c_PAYERID);
            FlagIfBlank(Form1099INTConstants.c_RECID);
            FlagIfBlank(Form1099INTConstants.c_RECNAME1);
            FlagIfBlank(Form1099INTConstants.c_RECNAME2);
            FlagIfBlank(Form1099INTConstants.c_RECADDR1);
            FlagIfBlank(Form1099INTConstants.c_RECCITY);
            FlagIfBlank(Form1099INTConstants.c_RECSTATE);
            FlagIfBlank(Form1099INTConstants.c_RECPOSTCODE);
        }

        /// <summary>
        /// Flags POSTALCODE when GlobalRules rejects the upper-cased payer postal code.
        /// </summary>
        public bool ValidatePayersInfo_1()
        {
            string postalCode = GetStringData(Form1099INTConstants.c_POSTALCODE);

            // If we are able to validate it, then return true;
            bool isValid = GlobalRules.Validate_PostalCode(postalCode);
            if (isValid)
            {
                return true;
            }

            FlagField(Form1099INTConstants.c_POSTALCODE);
            return false;
        }

        /// <summary>
        /// Flags STATE when GlobalRules rejects the upper-cased payer state.
        /// </summary>
        public bool ValidatePayersInfo_2()
        {
            string state = GetStringData(Form1099INTConstants.c_STATE);

            // If we are able to validate it, then return true;
            bool isValid = GlobalRules.Validate_State(state);
            if (isValid)
            {
                return true;
            }

            FlagField(Form1099INTConstants.c_STATE);
            return false;
        }

        /// <summary>
        /// Checks the postal code against the state and flags only POSTALCODE on a mismatch. If
        /// ValidatePayersInfo_1 already queued POSTALCODE, the repeated FlagField call is skipped.
        /// </summary>
        public bool ValidatePayersInfo_3()
        {
            string postalCode = GetStringData(Form1099INTConstants.c_POSTALCODE);
            string state = GetStringData(Form1099INTConstants.c_STATE);
            bool isValid = GlobalRules.Validate_PostalCodeForState(state, postalCode);
            if (isValid)
            {
                return true;
            }

            FlagField(Form1099INTConstants.c_POSTALCODE);
            return false;
        }

        /// <summary>
        /// Flags PAYERID when GlobalRules.Validate_EIN rejects the upper-cased value.
        /// </summary>
        public bool ValidatePayerID()
        {
            string einString = GetStringData(Form1099INTConstants.c_PAYERID);

            // If we are able to validate it, then return true;
            bool isValid = GlobalRules.Validate_EIN(einString);
            if (isValid)
            {
                return true;
            }

            FlagField(Form1099INTConstants.c_PAYERID);
            return false;
        }

        /// <summary>
        /// Built once and reused, so the recipient values are captured at first access.
        /// </summary>
        public Form1099INTCustomValidationRules_RecipientsInfo ValidateRecipientsInfo
        {
            get
            {
                if (m_ValidateRecipientsInfo == null)
                {
                    m_ValidateRecipientsInfo = new Form1099INTCustomValidationRules_RecipientsInfo(this);
                }

                return m_ValidateRecipientsInfo;
            }
        }

        #region Box 6/7
        /// <summary>
        /// Flags FORTAXPD and FORCNT when FORTAXPD parses as a number and the first FORCNT instance
        /// is blank after trimming.
        /// </summary>
        public bool ValidateBox6Box7()
        {
            if (FieldDoubleDataExists(Form1099INTConstants.c_FORTAXPD)
                && !FieldExists(Form1099INTConstants.c_FORCNT, 0))
            {
                FlagField(Form1099INTConstants.c_FORTAXPD);
                FlagField(Form1099INTConstants.c_FORCNT);
                return false;
            }

            return true;
        }
        #endregion

        #region ValidateRecipientsInfo_Class
        public class Form1099INTCustomValidationRules_RecipientsInfo
        {
            /// <summary>
            /// The string fields are upper-cased by GetStringData; the amount fields are 0 when the
            /// value is blank, unparsable or contains more than one dot.
            /// </summary>
            private string m_RecID = string.Empty;
            private string m_RecStateCode = string.Empty;
            private string m_RecPostalCode = string.Empty;
            private BaseCustomValidationRules m_BaseRules = null;
            private double m_FedTaxWH = 0;
            private double m_FedInt = 0;
            private double m_IntIncome = 0;
            private double m_IntUsBndTrs = 0;
            private double m_PractInt = 0;
            private double m_TaxExempt = 0;

            public Form1099INTCustomValidationRules_RecipientsInfo(BaseCustomValidationRules baseRules)
            {
                m_BaseRules = baseRules;
                ExecuteInitVariables();
            }

            private void ExecuteInitVariables()
            {
                m_RecID = m_BaseRules.GetStringData(Consts.c_RECID);
                m_RecStateCode = m_BaseRules.GetStringData(Consts.c_RECSTATECODE);
                m_RecPostalCode = m_BaseRules.GetStringData(Consts.c_RECPOSTALCODE);
                m_IntUsBndTrs = m_BaseRules.GetDoubleData(Consts.c_INTUSBNDTRS);
                m_FedTaxWH = m_BaseRules.GetDoubleData(Consts.c_FEDTAXWH);
                m_IntIncome = m_BaseRules.GetDoubleData(Consts.c_INTINCOME);
                m_PractInt = m_BaseRules.GetDoubleData(Consts.c_PRACTINT);
                m_TaxExempt = m_BaseRules.GetDoubleData(Consts.c_TAXEXEMPT);
                // The withholding limit used by checks 5 and 6. For example, an INTINCOME of 800
                // and an INTUSBNDTRS of 200 give 1000.
                m_FedInt = m_IntIncome + m_IntUsBndTrs;
            }

            /// <summary>
            /// Checks RECID as an SSN through GlobalRules and flags RECID when it is rejected.
            /// </summary>
            public bool ValidateRecipientsInfo_1()
            {
                // If we are able to validate it, then return true;
                bool isValid = m_BaseRules.GlobalRules.Validate_SSN(m_RecID);
                if (isValid)
                {
                    return true;
                }

                m_BaseRules.FlagField(Consts.c_RECID);
                return false;
            }

            /// <summary>
            /// Flags RECPOSTALCODE when GlobalRules rejects it.
            /// </summary>
            public bool ValidateRecipientsInfo_2()
            {
                // If we are able to validate it, then return true;
                bool isValid = m_BaseRules.GlobalRules.Validate_PostalCode(m_RecPostalCode);
                if (isValid)
                {
                    return true;
                }

                m_BaseRules.FlagField(Consts.c_RECPOSTALCODE);
                return false;
            }

            /// <summary>
            /// Flags RECSTATECODE when GlobalRules rejects it.
            /// </summary>
            public bool ValidateRecipientsInfo_3()
            {
                // If we are able to validate it, then return true;
                bool isValid = m_BaseRules.GlobalRules.Validate_State(m_RecStateCode);
                if (isValid)
                {
                    return true;
                }

                m_BaseRules.FlagField(Consts.c_RECSTATECODE);
                return false;
            }

            /// <summary>
            /// Flags RECPOSTALCODE when it does not match the state. If check 2 already flagged it,
            /// the duplicate key is skipped.
            /// </summary>
            public bool ValidateRecipientsInfo_4()
            {
                bool isValid = m_BaseRules.GlobalRules.Validate_PostalCodeForState(m_RecStateCode, m_RecPostalCode);
                if (isValid)
                {
                    return true;
                }

                m_BaseRules.FlagField(Consts.c_RECPOSTALCODE);
                return false;
            }

            /// <summary>
            /// Gated on INTINCOME being non-zero. With INTINCOME 800 and INTUSBNDTRS 200, a
            /// FEDTAXWH of 1200 flags FEDTAXWH and INTINCOME, while 1000 passes.
            /// </summary>
            public bool ValidateRecipientsInfo_5()
            {
                if ((m_IntIncome != 0) && (m_FedTaxWH > m_FedInt))
                {
                    m_BaseRules.FlagField(Consts.c_FEDTAXWH);
                    m_BaseRules.FlagField(Consts.c_INTINCOME);
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Same comparison as check 5 but gated on INTUSBNDTRS. When both amounts are non-zero
            /// and the limit is exceeded, FEDTAXWH is queued once, alongside both amount fields.
            /// </summary>
            public bool ValidateRecipientsInfo_6()
            {
                if ((m_IntUsBndTrs != 0) && (m_FedTaxWH > m_FedInt))
                {
                    m_BaseRules.FlagField(Consts.c_FEDTAXWH);
                    m_BaseRules.FlagField(Consts.c_INTUSBNDTRS);
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Flags PRACTINT and TAXEXEMPT when PRACTINT is larger, for example 50 against 30.
            /// There is no zero gate, so a blank PRACTINT, which reads as 0, passes against any
            /// TAXEXEMPT that is not negative.
            /// </summary>
            public bool ValidateRecipientsInfo_7()
            {
                if (m_PractInt > m_TaxExempt)
                {
                    m_BaseRules.FlagField(Consts.c_PRACTINT);
                    m_BaseRules.FlagField(Consts.c_TAXEXEMPT);
                    return false;
                }

                return true;
            }
        }
        #endregion

        #region Constants
        /// <summary>
        /// An empty subclass that gives the nested helper a short name for the Form1099INTConstants
        /// keys and the BaseConstants keys they inherit.
        /// </summary>
        private class Consts : Form1099INTConstants
        {
        }
        #endregion
    }
}
