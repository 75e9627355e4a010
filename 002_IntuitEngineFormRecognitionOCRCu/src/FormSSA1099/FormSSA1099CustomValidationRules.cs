using Intuit.Engine.FormRecognition.OCRValidation;
using Intuit.Engine.FormRecognition.OCRValidation.Utilities.Extensions;

namespace Intuit.Engine.FormRecognition.OCRCustomValidation.FormSSA1099
{
    internal class FormSSA1099CustomValidationRules : BaseCustomValidationRules
    {
        public FormSSA1099CustomValidationRules(IOCRDocuments documents, IOCRDocument document)
            : base(documents, document)
        {
        }

        //Define CustomValidation rules

        public override void ProcessFlagIfBlank()
        {
            FlagIfBlank(Consts.FieldNames.BENEFIRSTNAME);
            FlagIfBlank(Consts.FieldNames.BENELASTNAME);
            FlagIfBlank(Consts.FieldNames.NAMESUFFIX);

            FlagIfBlank(Consts.FieldNames.BENESSN);
            FlagIfBlank(Consts.FieldNames.BENEADDR);
            FlagIfBlank(Consts.FieldNames.CITY);
            FlagIfBlank(Consts.FieldNames.STATE);
            FlagIfBlank(Consts.FieldNames.POSTCODE);
            
        }

        /// <summary>
        /// The tax ID field is flagged only when GlobalRules.Validate_SSN rejects it.
        /// </summary>
        public bool Validate_BENESSN()
        {
            if (GlobalRules.Validate_SSN(Consts.FieldNames.BENESSN))
            {
                return true;
            }

            FlagField(Consts.FieldNames.BENESSN);
            return false;
        }

        /// <summary>
        /// Returns false after flagging the amount fields.
        /// </summary>
        public bool ValidateBenefitPaid()
        {
            double taxWithheldValue = GetDoubleData(Consts.FieldNames.BENEFITPAID);
            double netBenefitsValue = GetDoubleData(Consts.FieldNames.NETBENEFIT);
            double repaidValue = GetDoubleData(Consts.FieldNames.BENEFITREPAID);

            // Flags only when net benefits are positive: paid 100, net 50 gives 100 < 150, so all
            // three amount fields are flagged. Zero or negative net passes, and so does NaN, since
            // any comparison with NaN is false.
            if (!(taxWithheldValue < (taxWithheldValue + netBenefitsValue)))
            {
                return true;
            }
            else
            {
                FlagField(Consts.FieldNames.BENEFITPAID);
                FlagField(Consts.FieldNames.BENEFITREPAID);
                FlagField(Consts.FieldNames.NETBENEFIT);
                return false;
            }
        }


        #region Consts

        private class Consts : FormSSA1099Constants
        {
        }
        #endregion
    }   
} 
