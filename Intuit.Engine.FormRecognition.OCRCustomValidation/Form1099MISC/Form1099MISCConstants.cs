/*
 * Field-name keys for 1099-MISC documents. The class extends BaseConstants, so shared names such
 * as c_STATE and c_FEDTAXWH are reachable through it. Its payer and recipient keys hold the same
 * strings as in Form1099INTConstants, including RECCNTRYSTRING; the 1099-DIV class spells that key
 * RECCOUNTRYSTRING instead. The remaining keys are specific to this form.
 */
namespace Intuit.Engine.FormRecognition.OCRCustomValidation.Form1099MISC
{
    internal class Form1099MISCConstants : BaseConstants
    {
        public const string c_RENTS = "RENTS";
        public const string c_ROYALTIES = "ROYALTIES";
        public const string c_OTHERINC = "OTHERINC";
        public const string c_FISHPROC = "FISHPROC";
        public const string c_MEDPAY = "MEDPAY";
        public const string c_NONEMPCOMP = "NONEMPCOMP";
        public const string c_SUBPAY = "SUBPAY";
        public const string c_CORPPROC = "CORPPROC";
        public const string c_ATTORNEY = "ATTORNEY";
        public const string c_STATEWH = "STATEWH";
        public const string c_POSTALCODE = "POSTALCODE";
        public const string c_PAYERID = "PAYERID";
        public const string c_RECID = "RECID";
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
    }
}
