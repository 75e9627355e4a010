/*
 * Runs custom OCR validation on a recognized SSA-1099 form. ProcessFlagIfBlank flags each listed
 * beneficiary field that is blank, Validate_BENESSN checks the SSN with the shared GlobalRules
 * check, and ValidateBenefitPaid checks that net benefits equal paid less repaid. Each check flags
 * the fields it rejects and returns false, otherwise true.
 */
using Intuit.Engine.FormRecognition.OCRValidation;

namespace Intuit.Engine.FormRecognition.OCRCustomValidation.FormSSA1099
{
    internal class FormSSA1099CustomValidationRules : BaseCustomValidationRules
    {
        /// <summary>
        /// Hands the document collection and the current document to the base class unchanged.
        /// </summary>
        public FormSSA1099CustomValidationRules(IOCRDocuments documents, IOCRDocument document)
            : base(documents, document)
        {
        }

        //Define CustomValidation rules

        public override void ProcessFlagIfBlank()
        {
            FlagIfBlank(Consts.c_BENEFIRSTNAME);
            FlagIfBlank(Consts.c_BENELASTNAME);
            // The name suffix is checked like the other fields, so a form without a suffix is
            // flagged too.
            FlagIfBlank(Consts.c_NAMESUFFIX);

            FlagIfBlank(Consts.c_BENESSN);
            FlagIfBlank(Consts.c_BENEADDR);
            FlagIfBlank(Consts.c_CITY);
            FlagIfBlank(Consts.c_STATE);
            FlagIfBlank(Consts.c_POSTCODE);
            
        }

        public bool Validate_BENESSN()
        {
            if (GlobalRules.Validate_SSN(GetStringData(Consts.c_BENESSN)))
            {
                return true;
            }

            // Only the SSN field is flagged when the check fails.
            FlagField(Consts.c_BENESSN);
            return false;
        }

        public bool ValidateBenefitPaid()
        {
            double benefitPaidValue = GetDoubleData(Consts.c_BENEFITPAID);
            double netBenefitsValue = GetDoubleData(Consts.c_NETBENEFIT);
            double repaidValue = GetDoubleData(Consts.c_BENEFITREPAID);

            // Net benefits must equal benefits paid less benefits repaid, in whole cents: paid
            // 100, repaid 20 and net 80 pass, while net 50 flags all three amount fields.
            if (System.Math.Round(netBenefitsValue, 2) == System.Math.Round(benefitPaidValue - repaidValue, 2))
            {
                return true;
            }
            else
            {
                // The mismatch is not traced to any one amount, so all three fields are flagged
                // together.
                FlagField(Consts.c_BENEFITPAID);
                FlagField(Consts.c_BENEFITREPAID);
                FlagField(Consts.c_NETBENEFIT);
                return false;
            }
        }


        #region Consts

        /// <summary>
        /// Lets field keys be written as Consts.c_... inside this class; it adds no members of its
        /// own.
        /// </summary>
        private class Consts : FormSSA1099Constants
        {
        }
        #endregion
    }   
} 
