using System.Xml.Serialization;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
    /// <summary>
    /// DocumentRules is the top level class for OCR template definition.  It precisely mirrors
    /// the structure of the XML DocumentRules.xsd.
    /// </summary>
    [XmlRootAttribute(Namespace="", IsNullable=false)]
    public class DocumentRules
    {
        /// <summary>
        /// Documents and CheckBoxParams are get-only and serialized as repeated elements, so they
        /// are created in the constructor for XmlSerializer to add into.
        /// </summary>
        private DocumentCollection mDocuments;
        private CheckBoxParamCollection mCheckBoxParams;
        private string mCustomValidationAssembly;
        
        /// <summary>
        /// Initializes a DocumentRules instance.
        /// </summary>
        public DocumentRules()
        {
            mDocuments = new DocumentCollection();
            mCheckBoxParams = new CheckBoxParamCollection();
        }
        
        /// <summary>
        /// A collection of Document definitions, which contain all necessary for recognition of
        /// a particular form type.
        /// </summary>
        [XmlElement("Document")]
        public DocumentCollection Documents
        {
            get { return mDocuments; }
        }
        
        /// <summary>
        /// A collection of default Checkbox Parameters that apply to the shapes on
        /// a form.
        /// </summary>
        [XmlElement("Checkbox")]
        public CheckBoxParamCollection CheckBoxParams
        {
            get { return mCheckBoxParams; }
        }

        /// <summary>
        /// Has no Xml attribute, so it is serialized as a child element named after the property
        /// and stays null when the element is missing.
        /// </summary>
        public string CustomValidationAssembly
        {
            get { return mCustomValidationAssembly; }
            set { mCustomValidationAssembly = value; }
        }
    }
}
