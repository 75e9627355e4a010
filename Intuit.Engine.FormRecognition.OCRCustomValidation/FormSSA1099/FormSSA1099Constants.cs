/*
 * Names the SSA-1099 input fields as string constants whose values match their names, and
 * registers a custom validation for the form. That validation flags blank fields and then runs an
 * SSN check and a benefit-paid check. Both Execute overloads end in the same calls; the shorter
 * one passes null for the document set.
 */
using Intuit.Engine.FormRecognition.OCRValidation;

namespace Intuit.Engine.FormRecognition.OCRCustomValidation.FormSSA1099
{
    class FormSSA1099Constants : BaseConstants
    {
        #region SSA-1099 input form fields

        public const string c_BENESSN = "BENESSN";
        public const string c_BENEFIRSTNAME = "BENEFIRSTNAME";
        public const string c_BENELASTNAME = "BENELASTNAME";
        public const string c_NAMESUFFIX = "NAMESUFFIX";
        public const string c_BENEADDR = "BENEADDR";
        public const string c_POSTCODE = "POSTCODE";
        public const string c_BENECOUNTRY = "BENECOUNTRY";
        public const string c_BENEFITPAID = "BENEFITPAID";
        public const string c_NETBENEFIT = "NETBENEFIT";
        public const string c_BENEFITREPAID = "BENEFITREPAID";

        #endregion
    }

	[CustomValidation("SSA-1099", "CustomValidation for Form SSA-1099")]
    class FormSSA1099CustomValidation : BaseCustomValidation
    {
        protected override bool Execute(IOCRDocuments documents, IOCRDocument document, ICustomData customData)
        {
            ValidationRules.ProcessFlagIfBlank();

            ValidationRules.Validate_BENESSN();
            ValidationRules.ValidateBenefitPaid();

            return true;
        }

        protected override bool Execute(IOCRDocument document, ICustomData customData)
        {
            return Execute(null, document, customData);
        }

        protected FormSSA1099CustomValidationRules ValidationRules
        {
            get
            {
                // The rules object is created on first use from the Documents and Document
                // properties and kept in the shared m_BaseRules field; if that field already holds
                // another rules type, the cast below throws InvalidCastException.
                if (m_BaseRules == null)
                {
                    m_BaseRules = new FormSSA1099CustomValidationRules(Documents, Document);
                }

                return (FormSSA1099CustomValidationRules)m_BaseRules;
            }
        }
    }
}
