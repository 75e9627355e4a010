/*
 * String keys shared by the form rule sets: c_W2 is compared with a document's form name, and the
 * rest are field names passed to document lookups. Each form's constants class inherits from this
 * one, so its nested Consts alias can reach these keys too.
 */
namespace Intuit.Engine.FormRecognition.OCRCustomValidation
{
    internal class BaseConstants
    {
        public const string c_W2 = "W2";
        /// <summary>
        /// IsContinuation reads these six W2 amounts and treats the document as a continuation only
        /// when every one of them is 0.
        /// </summary>
        public const string c_WAGES = "WAGES";
        public const string c_FEDTAXWH = "FEDTAXWH";
        public const string c_SSWAGES = "SSWAGES";
        public const string c_SSTAXWH = "SSTAXWH";
        public const string c_MEDICAREWAGES = "MEDICAREWAGES";
        public const string c_MEDICARETAXWH = "MEDICARETAXWH";
        public const string c_SSTIPS = "SSTIPS";
        public const string c_CITY = "CITY";
        public const string c_STATE = "STATE";
        public const string c_2006 = "2006";
        public const string c_06 = "06";
    }
}
