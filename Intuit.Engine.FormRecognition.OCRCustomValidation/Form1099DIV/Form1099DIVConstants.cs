/*
 * Field-name keys for 1099-DIV documents. The class extends BaseConstants, so shared names such as
 * c_FEDTAXWH, c_CITY and c_STATE are reachable through it. Form1099DIVCustomValidationRules uses
 * these keys for blank checks on payer and recipient fields, for the Box 2a amount comparisons,
 * and for the FORTAXPD and FORCNT pairing. Most payer and recipient keys hold the same strings as
 * in Form1099INTConstants.
 */
namespace Intuit.Engine.FormRecognition.OCRCustomValidation.Form1099DIV
{
    internal class Form1099DIVConstants : BaseConstants
    {
        public const string c_RECADDR2 = "RECADDR2";
        public const string c_RECADDR3 = "RECADDR3";
        public const string c_RECCOUNTRYSTRING = "RECCOUNTRYSTRING";
        public const string c_UNRECSEC1250 = "UNRECSEC1250";
        public const string c_SEC1202 = "SEC1202";
        public const string c_P28GAIN = "P28GAIN";
        public const string c_TOTCAPGAIN = "TOTCAPGAIN";
        public const string c_ORDDIV = "ORDDIV";
        public const string c_QUALIFIEDDIV = "QUALIFIEDDIV";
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
        public const string c_FORTAXPD = "FORTAXPD";
        public const string c_FORCNT = "FORCNT";
    }
}
