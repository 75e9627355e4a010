/*
 * Loads a validation assembly from disk, scans its types for a CustomValidationAttribute whose
 * plugin name equals a document's form name and whose mode matches, then creates that type and
 * calls its three-argument Execute. The summary launch walks every entity's documents in entity
 * mode and passes the entity's document set; the single-document launch uses document mode and
 * passes null for the set. Each search stores its result in m_PluginType and m_Attribute, so a
 * search must run before each ExecutePlugin call, and concurrent calls on one instance would
 * overwrite these fields.
 */
using System;
using System.IO;
using System.Reflection;

namespace Intuit.Engine.FormRecognition.OCRValidation
{
	internal class ValidationModuleLauncher : IValidationModuleLauncher
	{
        private  Type m_PluginType;
		private Assembly m_Assembly = null;
		
		private CustomValidationAttribute m_Attribute = null;
		

        public ValidationModuleLauncher()
        {
        }

		/// <summary>
		/// A new instance is created on every call through the parameterless constructor; a matched
		/// type that does not implement ICustomValidation yields false instead of throwing.
		/// </summary>
		private bool ExecutePlugin(IOCRDocuments documents, IOCRDocument document, ICustomData customData)
		{
			if (m_Assembly == null)
				return false;

			ICustomValidation plugin = Activator.CreateInstance(this.m_PluginType) as ICustomValidation;			
			if (plugin == null)
				return false;

			return plugin.Execute(documents, document, customData);
		}

		/// <summary>
		/// Returns true for the first type whose attribute matches both name and mode; an empty
		/// formName returns false before any scan.
		/// </summary>
		private bool ExecuteFindPlugin(string formName, CustomValidationAttribute.ValidationModeType validationMode)
		{
			if (m_Assembly == null)
				return false;

			if (formName.Length == 0)
				return false;

			this.m_PluginType = null;
			this.m_Attribute = null;

			Type[] typeList = null;
			try
			{
				typeList = m_Assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException ex)
			{
				// When some types fail to load, the partial array holds nulls in their place,
				// which the loop below skips.
				typeList = ex.Types;
			}

			if (typeList == null || typeList.Length == 0)
				return false;

			foreach (Type type in typeList) 
			{
				if (type == null) { continue; }
                // With inherit true, a class deriving from an attributed class is matched as well.
                object[] attributeList = type.GetCustomAttributes(typeof(CustomValidationAttribute), true);
				if (attributeList == null || attributeList.Length == 0)
					continue;
				foreach (object obj in attributeList)
				{
					this.m_Attribute = (CustomValidationAttribute)obj;

					if (this.m_Attribute.PluginName == formName && 
						this.m_Attribute.ValidationMode == validationMode)
					{	
						this.m_PluginType = type;
						break;
					}
					this.m_Attribute = null;
				}
                // m_Attribute is reset after every mismatch, so a non-null value here means a
                // match was found and the outer loop stops.
                if (this.m_Attribute != null) break; 
			}
			if (this.m_PluginType != null)
				return true;

			return false;
		}

		private bool ExecuteLoadAssembly(string assemblyFileName)
		{
			if (assemblyFileName.Length == 0)
				return false;

			if (!File.Exists(assemblyFileName))
				return false;

			try
			{
				// Only bad-image and file-load failures become false; any other load exception
				// reaches the caller.
				m_Assembly = Assembly.LoadFrom(assemblyFileName);
			}
			catch (BadImageFormatException)
			{
				return false;
			}
			catch (FileLoadException)
			{
				return false;
			}

			if (m_Assembly == null)
				return false;

			return true;
		}
		
		private void ExecuteFormValidations(IOCRSummary ocrSummary, ICustomData customData)
		{
            if (ocrSummary == null || ocrSummary.OCREntities == null)
				return;

            foreach (IOCREntity entity in ocrSummary.OCREntities)
			{
                if (entity == null)
                    continue;
      
                foreach (IOCRDocument ocrDocument in entity.OCRDocuments)
                {
                    if (ocrDocument == null)
                        continue;
					                       
                    // Each document looks up its own plugin, so documents of one entity can run
                    // different plugin types; Execute's result is discarded.
                    if (true == ExecuteFindPlugin(ocrDocument.GetFormName(), CustomValidationAttribute.ValidationModeType.vEntity))
                        this.ExecutePlugin(entity.OCRDocuments, ocrDocument, customData);
                }
			}
		}


        private void ExecuteFormValidation(IOCRDocument document, ICustomData customData)
        {
            if (true == ExecuteFindPlugin(document.GetFormName(), CustomValidationAttribute.ValidationModeType.vDocument))
                this.ExecutePlugin(null, document, customData);
        }



		#region IValidationModuleLauncher Interface Members

		bool IValidationModuleLauncher.LaunchValidationModule(string assemblyFile, IOCRSummary ocrSummary, ICustomData customData)
		{
			if (ocrSummary == null)
				return false;
			
			if (!this.ExecuteLoadAssembly(assemblyFile))
				return false;

			// Returns true once the assembly loads, even when no plugin matched or every plugin
			// returned false.
			this.ExecuteFormValidations(ocrSummary, customData);

			return true;
		}

        bool IValidationModuleLauncher.LaunchValidationModule(string assemblyFile, IOCRDocument ocrDocument, ICustomData customData)
        {
            if (ocrDocument == null)
                return false;

            if (!this.ExecuteLoadAssembly(assemblyFile))
                return false;

            this.ExecuteFormValidation(ocrDocument, customData);

            return true;
        }

		#endregion
	}
}
