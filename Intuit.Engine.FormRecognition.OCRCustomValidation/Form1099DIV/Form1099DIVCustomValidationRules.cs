/*
 * Runs the 1099-DIV checks on top of BaseCustomValidationRules: blank-field checks, an EIN check
 * delegated to GlobalRules, and numeric comparisons between amount boxes. A failing check only
 * queues a flag through FlagField, and ProcessFlagFields applies the queue later. Because the
 * queue key repeats for the same field, a field flagged by several checks is stored once. The Box
 * 2a checks live in a nested helper that is created on first access and reads its amounts once, in
 * its constructor. Each check returns false when it flags and true otherwise.
 */
using Intuit.Engine.FormRecognition.OCRValidation;
using Intuit.Engine.FormRecognition.OCRCustomValidation.Global;

namespace Intuit.Engine.FormRecognition.OCRCustomValidation.Form1099DIV
{
    internal class Form1099DIVCustomValidationRules : BaseCustomValidationRules
    {
        private Form1099DIVCustomValidationRules_Box2A m_ValidateBox2a = null;

        public Form1099DIVCustomValidationRules(IOCRDocuments documents,
            IOCRDocument document)
            : base(documents, document)
        { }

        /// <summary>
        /// Queues a whole-field flag for each listed field whose value is empty after trimming.
        /// </summary>
        public override void ProcessFlagIfBlank()
        {
            FlagIfBlank(Form1099DIVConstants.c_PAYERNAME1);
            FlagIfBlank(Form1099DIVConstants.c_PAYERNAME2);
            FlagIfBlank(Form1099DIVConstants.c_ADDR1);
            FlagIfBlank(Form1099DIVConstants.c_CITY);
            FlagIfBlank(Form1099DIVConstants.c_STATE);
            FlagIfBlank(Form1099DIVConstants.c_POSTALCODE);
            FlagIfBlank(Form1099DIVConstants.c_PAYERID);
            FlagIfBlank(Form1099DIVConstants.c_RECID);
            FlagIfBlank(Form1099DIVConstants.c_RECNAME1);
            FlagIfBlank(Form1099DIVConstants.c_RECNAME2);
            FlagIfBlank(Form1099DIVConstants.c_RECADDR1);
            FlagIfBlank(Form1099DIVConstants.c_RECADDR2);
            FlagIfBlank(Form1099DIVConstants.c_RECADDR3);
            FlagIfBlank(Form1099DIVConstants.c_RECCITY);
            FlagIfBlank(Form1099DIVConstants.c_RECSTATE);
            FlagIfBlank(Form1099DIVConstants.c_RECPOSTCODE);
        }

        public bool Validate_PostalCode()
        {
            // GetStringData upper-cases the value before GlobalRules sees it; a rejected code
            // flags POSTALCODE.
            string postalCode = GetStringData(Form1099DIVConstants.c_POSTALCODE);

            // If we are able to validate it, then return true;
            bool isValid = GlobalRules.Validate_PostalCode(postalCode);
            if (isValid)
            {
                return true;
            }

            FlagField(Form1099DIVConstants.c_POSTALCODE);
            return false;
        }

        public bool Validate_State()
        {
            // Same pattern as the postal code check, applied to STATE.
            string state = GetStringData(Form1099DIVConstants.c_STATE);

            // If we are able to validate it, then return true;
            bool isValid = GlobalRules.Validate_State(state);
            if (isValid)
            {
                return true;
            }

            FlagField(Form1099DIVConstants.c_STATE);
            return false;
        }

        public bool Validate_PayerID()
        {
            // The EIN is upper-cased by GetStringData; when GlobalRules.Validate_EIN rejects it,
            // PAYERID is flagged.
            string einString = GetStringData(Form1099DIVConstants.c_PAYERID);

            // If we are able to validate it, then return true;
            bool isValid = GlobalRules.Validate_EIN(einString);
            if (isValid)
            {
                return true;
            }

            FlagField(Form1099DIVConstants.c_PAYERID);
            return false;
        }

        /// <summary>
        /// Built once and then reused, so its cached amounts reflect the document at first access.
        /// </summary>
        public Form1099DIVCustomValidationRules_Box2A ValidateBox2a
        {
            get
            {
                if (m_ValidateBox2a == null)
                {
                    m_ValidateBox2a = new Form1099DIVCustomValidationRules_Box2A(this);
                }

                return m_ValidateBox2a;
            }
        }

        #region Box 6/7
        /// <summary>
        /// Flags both FORTAXPD and FORCNT when FORTAXPD parses as a number with at most one dot and
        /// the first FORCNT instance is blank after trimming. For example, "12.50" with an empty
        /// FORCNT fails, while an empty FORTAXPD passes whatever FORCNT holds.
        /// </summary>
        public bool ValidateBox6Box7()
        {
            if (FieldDoubleDataExists(Form1099DIVConstants.c_FORTAXPD)
                && !FieldExists(Form1099DIVConstants.c_FORCNT, 0))
            {
                FlagField(Form1099DIVConstants.c_FORTAXPD);
                FlagField(Form1099DIVConstants.c_FORCNT);
                return false;
            }

            return true;
        }
        #endregion

        #region
        public class Form1099DIVCustomValidationRules_Box2A
        {
            /// <summary>
            /// GetDoubleData turns blank values, unparsable values and values with more than one
            /// dot into 0, so every zero test below also covers those cases.
            /// </summary>
            private double m_UnRecSec1250 = 0.0;
            private double m_Sec1202 = 0.0;
            private double m_P28Gain = 0.0;
            private double m_TotCapGain = 0.0;
            private double m_ORDDiv = 0.0;
            /// <summary>
            /// The owning rules object; the helper reads fields and queues flags through it.
            /// </summary>
            private BaseCustomValidationRules m_BaseRules = null;

            public Form1099DIVCustomValidationRules_Box2A(BaseCustomValidationRules baseRules)
            {
                m_BaseRules = baseRules;
                ExecuteInitVariables();
            }

            private void ExecuteInitVariables()
            {
                m_UnRecSec1250 = m_BaseRules.GetDoubleData(Consts.c_UNRECSEC1250);
                m_Sec1202 = m_BaseRules.GetDoubleData(Consts.c_SEC1202);
                m_P28Gain = m_BaseRules.GetDoubleData(Consts.c_P28GAIN);
                m_TotCapGain = m_BaseRules.GetDoubleData(Consts.c_TOTCAPGAIN);
                m_ORDDiv = m_BaseRules.GetDoubleData(Consts.c_ORDDIV);
            }

            /// <summary>
            /// Flags UNRECSEC1250 and TOTCAPGAIN when UNRECSEC1250 is non-zero and the three
            /// sub-amounts add up to more than TOTCAPGAIN. For example, 300 + 200 + 100 = 600 fails
            /// against 500, but passes against 600 because the test is strict.
            /// </summary>
            public bool ValidateBox2a_1()
            {
                double unRecSec1250Max = m_UnRecSec1250 + m_Sec1202 + m_P28Gain;
                if ((m_UnRecSec1250 != 0) && (unRecSec1250Max > m_TotCapGain))
                {
                    m_BaseRules.FlagField(Consts.c_UNRECSEC1250);
                    m_BaseRules.FlagField(Consts.c_TOTCAPGAIN);
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Uses the same sum as ValidateBox2a_1 but is gated on SEC1202, so each non-zero
            /// sub-amount flags its own field, and TOTCAPGAIN is queued only once.
            /// </summary>
            public bool ValidateBox2a_2()
            {
                double sec1202Max = m_UnRecSec1250 + m_Sec1202 + m_P28Gain;
                if ((m_Sec1202 != 0) && (sec1202Max > m_TotCapGain))
                {
                    m_BaseRules.FlagField(Consts.c_SEC1202);
                    m_BaseRules.FlagField(Consts.c_TOTCAPGAIN);
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Same sum again, gated on P28GAIN being non-zero.
            /// </summary>
            public bool ValidateBox2a_3()
            {
                double p28Max = m_UnRecSec1250 + m_Sec1202 + m_P28Gain;
                if ((m_P28Gain != 0) && (p28Max > m_TotCapGain))
                {
                    m_BaseRules.FlagField(Consts.c_P28GAIN);
                    m_BaseRules.FlagField(Consts.c_TOTCAPGAIN);
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Reads QUALIFIEDDIV fresh rather than from the cached values. There is no zero gate,
            /// so a value of 150 against an ORDDIV of 100 flags both fields.
            /// </summary>
            public bool ValidateBox2a_4()
            {
                double qualifiedDivMax = m_BaseRules.GetDoubleData(Consts.c_QUALIFIEDDIV);
                if (qualifiedDivMax > m_ORDDiv)
                {
                    m_BaseRules.FlagField(Consts.c_QUALIFIEDDIV);
                    m_BaseRules.FlagField(Consts.c_ORDDIV);
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Flags all three fields when FEDTAXWH exceeds ORDDIV plus TOTCAPGAIN. For example,
            /// 400 against 100 + 250 = 350 fails.
            /// </summary>
            public bool ValidateBox2a_5()
            {
                double fedTaxWhMax = m_BaseRules.GetDoubleData(Consts.c_FEDTAXWH);
                if (fedTaxWhMax > (m_ORDDiv + m_TotCapGain))
                {
                    m_BaseRules.FlagField(Consts.c_FEDTAXWH);
                    m_BaseRules.FlagField(Consts.c_ORDDIV);
                    m_BaseRules.FlagField(Consts.c_TOTCAPGAIN);
                    return false;
                }

                return true;
            }
        }
        #endregion

        #region Constants

        /// <summary>
        /// An empty subclass that gives the nested helper a short name for the Form1099DIVConstants
        /// keys, including those inherited from BaseConstants.
        /// </summary>
        private class Consts : Form1099DIVConstants
        {
        }
        #endregion
    }
}
