using Intuit.Engine.FormRecognition.OCRValidation;

namespace Intuit.Engine.FormRecognition.OCRCustomValidation.Form1099INT
{
    /// <summary>
    /// This class name can be anything
    /// But please watch for the same in the ruleEngine.xml
    /// Also this class should be derived from any interfaces: 
    /// "ICustomValidation", 
    /// "ICustomSurpassVerification", 
    /// "ICustomCrossValidation"
    /// or from the corresponding base classes
    /// </summary>
    [CustomValidation("1099-INT", "CustomValidation for Form 1099-INT", CustomValidationAttribute.ValidationModeType.vDocument)]
    internal class Form1099INTCustomValidation : BaseCustomValidation
    {
        /// <summary>
        /// Execute function is called when the group of documents is passed
        /// </summary>
        /// <param name="documents"></param>
        /// <param name="document"></param>
        /// <param name="customData"></param>
        /// <returns></returns>
        protected override bool Execute(IOCRDocuments documents, IOCRDocument document,
            ICustomData customData)
        {
            ValidationRules.ProcessFlagIfBlank();
            // The postal code is checked alone first and then against the state. A bad code can
            // fail both checks, but the flag-key deduplication keeps a single flag.
            ValidationRules.ValidatePayersInfo_1();
            ValidationRules.ValidatePayersInfo_2();
            ValidationRules.ValidatePayersInfo_3();
            ValidationRules.ValidatePayerID();

            // The getter reads the recipient values on first access, after blank flagging. The
            // later rules reuse those stored values.
            ValidationRules.ValidateRecipientsInfo.ValidateRecipientsInfo_1();
            ValidationRules.ValidateRecipientsInfo.ValidateRecipientsInfo_2();
            ValidationRules.ValidateRecipientsInfo.ValidateRecipientsInfo_3();
            ValidationRules.ValidateRecipientsInfo.ValidateRecipientsInfo_4();
            ValidationRules.ValidateRecipientsInfo.ValidateRecipientsInfo_5();
            ValidationRules.ValidateRecipientsInfo.ValidateRecipientsInfo_6();
            ValidationRules.ValidateRecipientsInfo.ValidateRecipientsInfo_7();
            ValidationRules.ValidateBox6Box7();

            return true;
        }

        /// <summary>
        /// Execute function is called when document is passed for processing
        /// </summary>
        /// <param name="document"></param>
        /// <param name="customData"></param>
        /// <returns></returns>
        protected override bool Execute(IOCRDocument document, ICustomData customData)
        {
            // A single document is handled as a group with no siblings.
            return Execute(null, document, customData);
        }


        /// <summary>
        /// Created on first use from the current Documents and Document, which
        /// ICustomValidation.Execute sets first.
        /// </summary>
        protected Form1099INTCustomValidationRules ValidationRules
        {
            get
            {
                if (m_BaseRules == null)
                {
                    m_BaseRules = new Form1099INTCustomValidationRules(Documents, Document);
                }
                return (Form1099INTCustomValidationRules)m_BaseRules;
            }
        }
    }
}
