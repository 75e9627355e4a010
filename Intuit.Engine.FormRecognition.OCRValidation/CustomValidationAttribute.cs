/*
 * Tags a plugin class with the form name it validates and the mode it runs in; the launcher picks
 * a type only when both the name and the mode match the document being checked.
 */
using System;

namespace Intuit.Engine.FormRecognition.OCRValidation
{
	[System.AttributeUsage(System.AttributeTargets.Class)]
	
    public class CustomValidationAttribute : System.Attribute
	{


        public enum ValidationModeType
        {
            vEntity = 0,
            vDocument = 1
        }


		private string m_PluginName;

        public string PluginName
        {
            get { return m_PluginName; }
            set { m_PluginName = value; }
        }


        private string m_PluginDescription;
        
        public string PluginDescription
        {
            get { return m_PluginDescription; }
            set { m_PluginDescription = value; }
        }


        /// <summary>
        /// Both constructors overwrite this vDocument default, so it only matters if ValidationMode
        /// is later set as a named argument.
        /// </summary>
        private ValidationModeType m_ValidationMode = ValidationModeType.vDocument;

        public ValidationModeType ValidationMode
        {
            get { return m_ValidationMode; }
            set { m_ValidationMode = value; }
        }


        /// <summary>
        /// The name is compared with the document's form name by exact, case-sensitive equality.
        /// </summary>
        public CustomValidationAttribute(string pluginName, string pluginDescription, ValidationModeType validationMode)
        {
            this.m_PluginName = pluginName;
            this.m_PluginDescription = pluginDescription;
            this.m_ValidationMode = validationMode;
        }	

        /// <summary>
        /// Checks that read the other documents of their set run in entity mode.
        /// </summary>
        public CustomValidationAttribute(string pluginName, string pluginDescription)
            : this(pluginName, pluginDescription, ValidationModeType.vEntity)
        {
        }
	}
}
