/*
 * Holds the field-name strings for wage statement rules and the entry point that runs those rules
 * on one document. Execute builds or reuses a single rules object through the ValidationRules
 * property. It then calls each check on that object in a fixed sequence, so every flag a check
 * sets is recorded on that one shared object. The overload without a document collection forwards
 * to the full overload with null. Both overloads end up on the same path.
 */
using Intuit.Engine.FormRecognition.OCRValidation;

namespace Intuit.Engine.FormRecognition.OCRCustomValidation.FormW2
{
    /// <summary>
    /// These are field names for the wage statement rules. Some constants share a value; for
    /// example, c_EMPLYESTATECODE and c_EMPLYESTATE both map to "EMPLYESTATE".
    /// </summary>
    class FormW2Constants : BaseConstants
    {
        #region W2 input form fields

        /// <summary>
        /// Each value is the key that the rules pass to the data, flag and blank-check calls. A
        /// misspelt value makes a check look at a field that does not exist instead of failing at
        /// compile time.
        /// </summary>
        public const string c_FEDIDNUMBER = "FEDIDNUMBER";
        public const string c_POSTALCODE = "POSTALCODE";
        public const string c_SSN = "SSN";
        public const string c_STATECODE = "STATECODE";
        public const string c_EMPLOYERSTID = "EMPLOYERSTID";
        public const string c_STATEWAGES = "STATEWAGES";
        public const string c_LOCALWAGES = "LOCALWAGES";
        public const string c_EMPLYEPOSTALCODE = "EMPLYEPOSTALCODE";
        public const string c_EMPLYESTATECODE = "EMPLYESTATE";
        public const string c_CODEA = "CODEA";
        public const string c_CODEB = "CODEB";
        public const string c_CODEC = "CODEC";
        public const string c_CODED = "CODED";
        public const string c_CODEAMOUNT = "CODEAMOUNT";
        public const string c_STATETAXWH = "STATETAXWH";
        public const string c_NAME1 = "NAME1";
        public const string c_NAME2 = "NAME2";
        public const string c_ADDR = "ADDR";
        public const string c_ADDR1 = "ADDR1";
        public const string c_ADDR2 = "ADDR2";
        public const string c_COUNTRYSTRING = "COUNTRYSTRING";
        public const string c_FIRSTNAME = "FIRSTNAME";
        public const string c_MIDDLENAME = "MIDDLENAME";
        public const string c_LASTNAME = "LASTNAME";
        public const string c_EMPLYEADDR1 = "EMPLYEADDR1";
        public const string c_EMPLYEADDR2 = "EMPLYEADDR2";
        public const string c_EMPLYEADDR3 = "EMPLYEADDR3";
        public const string c_EMPLYECITY = "EMPLYECITY";
        public const string c_EMPLYESTATE = "EMPLYESTATE";
        public const string c_EMPLYECOUNTRYSTRING = "EMPLYECOUNTRYSTRING";
        public const string c_LOCALTAXWH = "LOCALTAXWH";
        public const string c_LOCALITY = "LOCALITY";

        #endregion 
    }

	/// <summary>
	/// The attribute tags the class with the form key "W2" and a short description.
	/// </summary>
	[CustomValidation("W2", "Custom validation for Form W2")]
	class FormW2CustomValidation : BaseCustomValidation
    {
        /// <summary>
        /// Blank checks run first, then the lettered boxes, then the numbered boxes in form order.
        /// This returns true whatever gets flagged.
        /// </summary>
        protected override bool Execute(IOCRDocuments documents, IOCRDocument document, ICustomData customData)
        {
            // Every check's boolean result is discarded here, so a failing check never stops the
            // checks after it from running and flagging their own fields.
            ValidationRules.ProcessFlagIfBlank();

            ValidationRules.ValidateBoxB();
            ValidationRules.ValidateBoxC_1();
            ValidationRules.ValidateBoxC_2();
            ValidationRules.ValidateBoxC_3();
            ValidationRules.ValidateBoxD();
            ValidationRules.ValidateBoxE_1();
            ValidationRules.ValidateBoxE_2();
            ValidationRules.ValidateBoxE_3();

            ValidationRules.ValidateBox1();
            // Box 3 and box 5 checks go through a helper object reached by a property on the rules
            // object, rather than being direct methods on it.
            ValidationRules.ValidateBox3.ValidateBox3_1();
            ValidationRules.ValidateBox3.ValidateBox3_2();
            ValidationRules.ValidateBox4();
            ValidationRules.ValidateBox5.ValidateBox5_1();
            ValidationRules.ValidateBox5.ValidateBox5_2();
            ValidationRules.ValidateBox6();
            ValidationRules.ValidateBox12();
            ValidationRules.ValidateBox15_2();
            ValidationRules.ValidateBox15_3();
            ValidationRules.ValidateBox15_4();
            ValidationRules.ValidateBox15Box16();
            ValidationRules.ValidateBox16_1();
            ValidationRules.ValidateBox16_2();
            ValidationRules.ValidateBox16Box17();
            ValidationRules.ValidateBox17();
            ValidationRules.Validate_Box18();
            ValidationRules.ValidateBox18Box19();
            ValidationRules.ValidateBox18Box20();
            ValidationRules.ValidateBox19Box20();
            
            return true;
        }

        protected override bool Execute(IOCRDocument document, ICustomData customData)
        {
            // Passing null for the collection has no effect on the rules object. ValidationRules
            // builds it from the Documents and Document properties, not from these parameters.
            return Execute(null, document, customData);
        }

        /// <summary>
        /// The rules object is created once and then reused. The cast requires m_BaseRules to hold
        /// only this type.
        /// </summary>
        protected FormW2CustomValidationRules ValidationRules
        {
            get
            {
                // The rules object is built on the first access of this property. Every later
                // access, including each call in the sequence above, returns that same instance.
                if (m_BaseRules == null)
                {
                    m_BaseRules = new FormW2CustomValidationRules(Documents, Document);
                }

                return (FormW2CustomValidationRules)m_BaseRules;
            }
        }
    }
}
