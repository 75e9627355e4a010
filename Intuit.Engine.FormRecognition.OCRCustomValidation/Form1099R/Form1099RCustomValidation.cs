/*
 * Defines the field-key strings for Form 1099-R and the validation entry point registered for
 * "1099-R" in entity mode. Execute builds a Form1099RCustomValidationRules object on first use of
 * ValidationRules and runs a fixed sequence of checks. The order is blank fields, then payer
 * address and ID, then recipient details, then box-by-box rules from Box 1 through the Box 13 and
 * Box 15 pair. Individual results are ignored, and the method returns true.
 */
using Intuit.Engine.FormRecognition.OCRValidation;

namespace Intuit.Engine.FormRecognition.OCRCustomValidation.Form1099R
{
    // Form 1099-R Constant Variables
    class Form1099RConstants : BaseConstants
    {
        /// <summary>
        /// Field keys are const strings, so their values are compiled into each caller and changing
        /// one needs a rebuild of every project that references it; the recipient's second address
        /// line uses the key ADDR2, not a REC-prefixed one.
        /// </summary>
        public const string c_RECADDR2 = "ADDR2";
        public const string c_FIRSTROTH = "FIRSTROTH";
        
        public const string c_GROSSDIST = "GROSSDIST";
        public const string c_TAXAMT = "TAXAMT";
        public const string c_TAXAMTND = "TAXAMTND";
        public const string c_IRASEPSIMP = "IRASEPSIMP";
        public const string c_TOTALDIST = "TOTALDIST";
        public const string c_TOTEMPCONT = "TOTEMPCONT";
        public const string c_FEDTAX = "FEDTAX";
        public const string c_STAMOUNT = "STAMOUNT";
        public const string c_LCAMOUNT = "LCAMOUNT";
        public const string c_BOX4 = "BOX4";
        public const string c_BOX10 = "BOX10";
        public const string c_BOX13 = "BOX13";
        public const string c_EMPCONTINS = "EMPCONTINS";
        public const string c_DISTCODE = "DISTCODE";

        public const string c_PERTOTDIST = "PERTOTDIST";
        public const string c_STDIST = "STDIST";
        public const string c_LCLDIST = "LCLDIST";

        public const string c_PYERSTPYERSTID = "PYERSTPYERSTID";
        public const string c_PYERSTID = "PYERSTID";
        public const string c_PYERST = "PYERST";
        public const string c_POSTALCODE = "POSTALCODE";
        public const string c_PAYERID = "PAYERID";

        public const string c_RECID = "RECID";
        public const string c_RECSTATECODE = "RECSTATECODE";
        public const string c_RECPOSTALCODE = "RECPOSTALCODE";
        public const string c_PAYERNAME1 = "PAYERNAME1";
        public const string c_PAYERNAME2 = "PAYERNAME2";
        public const string c_ADDR1 = "ADDR1";
        public const string c_RECNAME1 = "RECNAME1";
        public const string c_RECNAME2 = "RECNAME2";
        public const string c_RECADDR1 = "RECADDR1";
        public const string c_RECCITY = "RECCITY";
        public const string c_RECSTATE = "RECSTATE";
        public const string c_RECPOSTCODE = "RECPOSTCODE";
        public const string c_NAMELCL = "NAMELCL";
    }

    // Custom Validation
    [CustomValidation("1099-R", "CustomValidation for Form 1099R", CustomValidationAttribute.ValidationModeType.vEntity)]
    class Form1099RCustomValidation : BaseCustomValidation
    {

        /// <summary>
        /// Runs every check in sequence without stopping early; each return value is ignored, so a
        /// failing check never skips later ones. The documents parameter is not read, because the
        /// rules object is built from the inherited Documents and Document properties.
        /// </summary>
        protected override bool Execute(IOCRDocuments documents, IOCRDocument document, ICustomData customData)
        {
            ValidationRules.ProcessFlagIfBlank();
            ValidationRules.Validate_PostalCode();
            ValidationRules.Validate_State();
            ValidationRules.Validate_PayerID();

            // Recipient's Information
            ValidationRules.ValidateRecipientsInfo.Validate_RecID();
            // Recipient checks go through the ValidateRecipientsInfo helper, while the payer
            // checks above are methods on the rules object itself.
            ValidationRules.ValidateRecipientsInfo.Validate_RecPostalCode();            
            ValidationRules.ValidateRecipientsInfo.Validate_RecStateCode();
            
            // First Roth (FIRSTROTH)
            ValidationRules.ValidateRecipientsInfo.Validate_FirstRoth();

            // Box 1
            ValidationRules.Validate_Box1();
            
            // Box 2a
            ValidationRules.Validate_Box2a();

            // Box 2b_1
            ValidationRules.Validate_Box2b_1();

            // Box 2b_2
            ValidationRules.Validate_Box2b_2();

            // Boxes 4
            ValidationRules.ValidateBox4.InitBox4Variables();
            // InitBox4Variables, called just above, runs before these three checks; new Box 4
            // checks belong after it.
            ValidationRules.ValidateBox4.Validate_Box4_1();
            ValidationRules.ValidateBox4.Validate_Box4_2();
            ValidationRules.ValidateBox4.Validate_Box4_3();

            // Box 5
            ValidationRules.ValidateBox5_1();

            // Boxes 7
            ValidationRules.ValidateBox7.ValidateBox7_1();
            ValidationRules.ValidateBox7.ValidateBox7_2();
            ValidationRules.ValidateBox7.ValidateBox7_3();
            ValidationRules.ValidateBox7.ValidateBox7_4();
            ValidationRules.ValidateBox7.ValidateBox7_5();
            ValidationRules.ValidateBox7.ValidateBox7_6();

            // Box10 and Box11
            ValidationRules.ValidateBox10Box11();
            // The combined Box 10 and Box 11 check runs first, then the four Box 11 checks follow
            // in order.
            ValidationRules.ValidateBox11_1();
            ValidationRules.ValidateBox11_2();
            ValidationRules.ValidateBox11_3();
            ValidationRules.ValidateBox11_4();

            // Box10 and Box12
            ValidationRules.ValidateBox10Box12();

            // Box13 and Box14
            ValidationRules.ValidateBox13Box14();

            // Box13 and Box15
            ValidationRules.ValidateBox13Box15();

            // Returns true whatever the checks above found.
            return true;
        }

        protected override bool Execute(IOCRDocument document, ICustomData customData)
        {
            // Forwards with a null document set; the three-argument overload never reads that
            // parameter.
            return Execute(null, document, customData);
        }

        /// <summary>
        /// Creates the 1099-R rules object once and caches it in the inherited m_BaseRules field,
        /// so all checks in Execute share it; the cast throws InvalidCastException if that field
        /// already holds another rules type.
        /// </summary>
        protected Form1099RCustomValidationRules ValidationRules
        {
            get
            {
                if (m_BaseRules == null)
                {
                    m_BaseRules = new Form1099RCustomValidationRules(Documents, Document);
                }

                return (Form1099RCustomValidationRules)m_BaseRules;
            }
        }
    }
}
