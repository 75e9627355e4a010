/*
 * Field-name keys for 1099-INT documents. The class extends BaseConstants, so shared names such as
 * c_FEDTAXWH, c_CITY and c_STATE are reachable through it. The recipient checks in
 * Form1099INTCustomValidationRules read c_RECSTATECODE and c_RECPOSTALCODE. The blank checks use
 * c_RECSTATE and c_RECPOSTCODE instead, which are different keys.
 */
namespace Intuit.Engine.FormRecognition.OCRCustomValidation.Form1099INT
{
    internal class Form1099INTConstants : BaseConstants
    {
        public const string c_POSTALCODE = "POSTALCODE";
        public const string c_PAYERID = "PAYERID";
        public const string c_RECID = "RECID";
        public const string c_INTINCOME = "INTINCOME";
        public const string c_INTUSBNDTRS = "INTUSBNDTRS";
        public const string c_PRACTINT = "PRACTINT";
        public const string c_TAXEXEMPT = "TAXEXEMPT";
        public const string c_RECSTATECODE = "RECSTATECODE";
        public const string c_RECPOSTALCODE = "RECPOSTALCODE";
        public const string c_PAYERNAME1 = "PAYERNAME1";
        public const string c_PAYERNAME2 = "PAYERNAME2";
        public const string c_ADDR1 = "ADDR1";
        public const string c_PHONE = "PHONE";
        public const string c_RECNAME1 = "RECNAME1";
        public const string c_RECNAME2 = "RECNAME2";
        public const string c_RECADDR1 = "RECADDR1";
        public const string c_RECCITY = "RECCITY";
        public const string c_RECSTATE = "RECSTATE";
        public const string c_RECPOSTCODE = "RECPOSTCODE";
        public const string c_RECCNTRYSTRING = "RECCNTRYSTRING";
        public const string c_FORTAXPD = "FORTAXPD";
        public const string c_FORCNT = "FORCNT";        
    }
}
