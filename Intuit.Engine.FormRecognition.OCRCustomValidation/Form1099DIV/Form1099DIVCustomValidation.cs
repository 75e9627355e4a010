using Intuit.Engine.FormRecognition.OCRValidation;

namespace Intuit.Engine.FormRecognition.OCRCustomValidation.Form1099DIV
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
    [CustomValidation("1099-DIV", "CustomValidation for Form 1099DIV", CustomValidationAttribute.ValidationModeType.vDocument)]
    internal class Form1099DIVCustomValidation : BaseCustomValidation
    {
        /// <summary>
        /// Runs every 1099-DIV rule in turn. Each rule only adds to the pending flag set, so a
        /// failing rule does not stop the ones after it. The result is always true, and problems
        /// show up only as flagged fields.
        /// </summary>
        protected override bool Execute(IOCRDocuments documents, IOCRDocument document,
            ICustomData customData)
        {
            ValidationRules.ProcessFlagIfBlank();
            ValidationRules.Validate_PayerID();            
            ValidationRules.ValidateBox2a.ValidateBox2a_1();
            ValidationRules.ValidateBox2a.ValidateBox2a_2();
            ValidationRules.ValidateBox2a.ValidateBox2a_3();
            ValidationRules.ValidateBox2a.ValidateBox2a_4();
            ValidationRules.ValidateBox2a.ValidateBox2a_5();
            ValidationRules.ValidateBox6Box7();

            return true;
        }

        protected override bool Execute(IOCRDocument document, ICustomData customData)
        {
            // A single document is handled as a group with no siblings.
            return Execute(null, document, customData);
        }

        /// <summary>
        /// The rules object is built on first use from the current Documents and Document. Execute
        /// must therefore set those before this is read.
        /// </summary>
        protected Form1099DIVCustomValidationRules ValidationRules
        {
            get
            {
                if (m_BaseRules == null)
                {
                    m_BaseRules = new Form1099DIVCustomValidationRules(Documents, Document);
                }
                // The cast holds because this class is the only one to assign m_BaseRules on this
                // instance.
                return (Form1099DIVCustomValidationRules)m_BaseRules;
            }
        }
    }
}
