/*
 * Lets OCR validation read and flag stored recognition results through IOCRDocument. Each
 * CVDocument answers field and descriptor lookups from one RecognitionResult and records
 * validation flags on it as diagnostics. A CVDocument built from a SummaryDocument loads its
 * result from that document's result file and owns it, so Save writes it back once a FlagField
 * call has marked it dirty. One built from an in-memory result never writes. CVDocuments wraps
 * each summary document in an owning CVDocument and enumerates them in summary order.
 */
using System;
using Intuit.Engine.FormRecognition.OCRValidation;
using Intuit.Engine.FormRecognition.Recognition.Parse;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;
using Intuit.Engine.FormRecognition.Recognition.Parse.Results;
using System.Collections;

namespace Intuit.Engine.FormRecognition.Recognition
{
	public class CVDocument : IOCRDocument
	{
		private RecognitionResult mRecResult;
		private DocumentRules mDocumentRules;
		private RecResultBuilder mResultBuilder;
		private SummaryDocument mDocument = null;
		/// <summary>
		/// True only for the file-loaded constructor; Save needs both this and mDirty before
		/// writing anything.
		/// </summary>
		private bool mOwnsResults = false;
		/// <summary>
		/// Set by FlagField and never cleared, so each later Save call rewrites the file.
		/// </summary>
		private bool mDirty = false;

		public CVDocument( SummaryDocument document, RecResultBuilder resultBuilder, DocumentRules documentRules ) 
		{ 
			if (document == null)
				throw new ArgumentNullException("document");
			if (resultBuilder == null)
				throw new ArgumentNullException("resultBuilder");
			if (documentRules == null)
				throw new ArgumentNullException("documentRules");

			this.mDocument = document;
			this.mRecResult = RecognitionResult.Load(this.mDocument.ResultFileName);
			this.mOwnsResults = true;

			this.mDocumentRules = documentRules;
			this.mResultBuilder = resultBuilder;
		}

		public CVDocument( RecognitionResult recResult, RecResultBuilder resultBuilder, DocumentRules documentRules ) 
		{ 
			if (recResult == null)
				throw new ArgumentNullException("recResult");
			if (resultBuilder == null)
				throw new ArgumentNullException("resultBuilder");
			if (documentRules == null)
				throw new ArgumentNullException("documentRules");

			this.mRecResult = recResult;

			this.mDocumentRules = documentRules;
			this.mResultBuilder = resultBuilder;
		}
		string IOCRDocument.GetFormName()
		{
			return this.mRecResult.DocumentID;
		}
		bool IOCRDocument.FieldExists(string fieldName)
		{
			// Result fields carry the rule field's MapID as their ID, so field names passed here
			// are MapIDs rather than rule IDs.
			if (this.mRecResult.Fields.FindByID(fieldName) != null)
				return true;

			return false;
		}
		string IOCRDocument.GetFieldData(string fieldName, int index)
		{
			// A negative index, or one at or past the value count, gives an empty string. For
			// example, index 2 on a field holding two values returns empty.
			if (index < 0)
				return string.Empty;

			ResultField field = this.mRecResult.Fields.FindByID(fieldName);
			if (field != null && index < field.Values.Count)
			{
				return field.Values[index].Value;
			}
			return string.Empty;
		}
		string IOCRDocument.GetDescriptorData(string fieldName, int index)
		{
			if (index < 0)
				return string.Empty;

			ResultField field = this.mRecResult.Fields.FindByID(fieldName);
			if (field != null && index < field.Values.Count)
			{
				return field.Values[index].Descriptor;
			}
			return string.Empty;
		}
		string IOCRDocument.GetFieldData(string fieldName)
		{
			ResultField field = this.mRecResult.Fields.FindByID(fieldName);
			if (field != null)
			{
				return field.Values[0].Value;
			}
			return string.Empty;
		}
		string IOCRDocument.GetDescriptorData(string fieldName)
		{
			ResultField field = this.mRecResult.Fields.FindByID(fieldName);
			if (field != null)
			{
				return field.Values[0].Descriptor;
			}
			return string.Empty;
		}
		/// <summary>
		/// Maps the validator's applicability onto the matching diagnostic value and names the
		/// field by its rule ID in the message. The builder then adds a CustomValidation diagnostic
		/// to the result and to the summary document whose result file name matches, when one
		/// exists.
		/// </summary>
		void IOCRDocument.FlagField(string fieldName, int index, OCRValidateApplicableTo applyTo)
		{
			DiagnosticApplicableTo lclDiagApply;
			switch(applyTo)
			{
				case OCRValidateApplicableTo.Field:
					lclDiagApply = DiagnosticApplicableTo.Field;
					break;
				case OCRValidateApplicableTo.Descriptor:
					lclDiagApply = DiagnosticApplicableTo.Descriptor;
					break;
				case OCRValidateApplicableTo.FieldAndDescriptor:
					lclDiagApply = DiagnosticApplicableTo.FieldAndDescriptor;
					break;
				case OCRValidateApplicableTo.Form:
					lclDiagApply = DiagnosticApplicableTo.Form;
					break;
				default:
					throw new ArgumentException(string.Format("The apply to value {0} is an unhandled argument.", 
						applyTo.ToString()));
			}

			string fieldNumber = this.FindFieldText(fieldName);
			string diagText = string.Format(DiagMessage.ExpectedRelatedData,
				fieldNumber);

			this.mResultBuilder.AddDiagnostic(this.mRecResult, diagText, fieldName, 
				DiagnosticType.CustomValidation, index, lclDiagApply);
			this.mDirty = true;
		}
		/// <summary>
		/// Flags the whole field, using index -1 and FieldAndDescriptor, the same defaults as the
		/// builder's short AddDiagnostic overloads.
		/// </summary>
		void IOCRDocument.FlagField(string fieldName)
		{
			((IOCRDocument)this).FlagField(fieldName, -1, OCRValidateApplicableTo.FieldAndDescriptor);
		}
		int IOCRDocument.GetMaxDataCount(string fieldName)
		{
			ResultField field = this.mRecResult.Fields.FindByID(fieldName);
			if (field == null)
				return 0;

			return field.Values.Count;
		}
		/// <summary>
		/// Turns a MapID back into the rule field's ID, searching only the rule document whose Name
		/// equals this result's DocumentID. It returns empty when either lookup fails, which leaves
		/// the diagnostic message with an empty field number.
		/// </summary>
		private string FindFieldText(string fieldName)
		{
			foreach (Document doc in this.mDocumentRules.Documents)
			{
				if (doc.Name == this.mRecResult.DocumentID)
				{
					foreach (DocumentField field in doc.Fields)
					{
						if (field.MapID == fieldName)
						{
							return field.ID;
						}
					}
				}
			}
			return string.Empty;
		}
		public void Save()
		{
			if (this.mDirty && this.mOwnsResults)
			{
				this.mRecResult.Save(this.mDocument.ResultFileName);
			}
		}
	}
	public class CVDocuments : IOCRDocuments, IEnumerable
	{
		private SummaryDocuments mDocuments;
		private ArrayList documentList = new ArrayList();
		/// <summary>
		/// Each result file is loaded here, during construction, not when the collection is
		/// enumerated.
		/// </summary>
		public CVDocuments(SummaryDocuments documents, RecResultBuilder resultBuilder, DocumentRules documentRules)
		{
			mDocuments = documents;

			foreach (SummaryDocument doc in mDocuments)
			{
				documentList.Add(new CVDocument(doc, resultBuilder, documentRules));
			}
		}

		public IEnumerator GetEnumerator()
		{
			return documentList.GetEnumerator();
		}
	}
}
