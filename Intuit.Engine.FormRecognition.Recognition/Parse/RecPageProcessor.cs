/*
 * Extracts field values from one recognized page into a RecognitionResult by applying a rule
 * document's fields in three passes after blank zones are set aside. Pass 1 tries every field.
 * Pass 2 retries required fields that pass 1 missed and that allow pattern-only search. Pass 3
 * retries the required fields still missing, logging a warning for each hit and an error for each
 * miss. ProcessField runs each field's extraction rules through extractors, which call back here
 * for field lists and reference elements. mProcessedFields grows across passes and mFieldsNotFound
 * shrinks after pass 2, so the passes depend on this order.
 */
using System;
using Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;
using Intuit.Engine.FormRecognition.Recognition.Configuration;
using Intuit.Engine.FormRecognition.Recognition.Parse.Results;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
	public class RecPageProcessor
	{
		private DocumentRules mDocumentRules = null;
		private Document mDocument = null;
		private RecognitionResult mRecResult = null;
		private RecResultBuilder mRecResultBuilder = null;
		/// <summary>
		/// Fields settled in any pass so far; extractors read it through the GetProcessedFields
		/// delegate.
		/// </summary>
		private DocumentFieldCollection mProcessedFields = null;
		/// <summary>
		/// Required fields missed by pass 1; pass 2 removes its successes and pass 3 works on the
		/// rest.
		/// </summary>
		private DocumentFieldCollection mFieldsNotFound = null;
		private double mTickPercent = 0;
		/// <summary>
		/// Position within the current pass, reset at the start of each pass; a double so
		/// UpdateProgress divides without integer truncation.
		/// </summary>
		private double mTick = 0;
		public RecPageProcessor(DocumentRules documentRules,
			Document document,
			RecResultBuilder recResultBuilder,
			RecognitionResult recResult)
		{
			this.mDocumentRules = documentRules;
			this.mDocument = document;
			this.mRecResult = recResult;
			this.mRecResultBuilder = recResultBuilder;

			this.mProcessedFields = new DocumentFieldCollection();
			this.mFieldsNotFound = new DocumentFieldCollection();
		}
		public DocumentFieldCollection GetDocumentFields()
		{
			return this.mDocument.Fields;
		}
		public DocumentFieldCollection GetProcessedFields()
		{
			return this.mProcessedFields;
		}
		/// <summary>
		/// Resolves a name for an extractor. Data delimiters come from the current rule document
		/// and check-box parameters from the shared document rules; any other reference type throws
		/// ArgumentException.
		/// </summary>
		public Object GetReferenceElement( RuleReferenceType type, string name )
		{
			Object refElement = null;

			switch( type )
			{
				case RuleReferenceType.DataDelimiter:
					refElement = this.mDocument.DataDelimiters.Find(name);
					break;

				case RuleReferenceType.CheckBox:
					refElement = this.mDocumentRules.CheckBoxParams.Find( name );
					break;

				default:
					throw new ArgumentException( string.Format( "The reference element {0} requested is not supported.",
						type.ToString() ) );
			}
			return refElement;
		}
		public void Process( RecPage recPage )
		{
			//first remove any blank zones from consideration
			RemoveBlankZones(recPage);

			//pass 1 - try to find with exact keyword match
			ProcessExactKeywordMatch(recPage);

			//pass 2 - try to find using pattern only
			ProcessPatternMatch(recPage);

			//pass 3 - attempt to find using extended keyword match
			ProcessExtendedKeywordMatch(recPage);
		}
		private void ProcessExactKeywordMatch( RecPage recPage )
		{
			//pass 1 - try to find with exact keyword match
			bool fieldProcessed = false;
			this.mTick = 0;
			foreach ( DocumentField field in this.mDocument.Fields )
			{
				this.mTick++;
				fieldProcessed = ProcessField(recPage, field, ExtractionState.None);
				// Optional fields missed here are never retried by the later passes.
				if (!fieldProcessed && !field.Optional)
				{
					this.mFieldsNotFound.Add(field);
				}
				if (fieldProcessed)
				{
					this.mProcessedFields.Add(field);
				}

				UpdateProgress(10, 35, this.mDocument.Fields.Count);
			}
		}

		private void ProcessPatternMatch( RecPage recPage )
		{
			//pass 2 - try to find using pattern only for items not found above
			bool fieldProcessed = false;
			// Successes are collected and removed after the loop, so mFieldsNotFound is not
			// altered while it is being enumerated.
			DocumentFieldCollection processedList = new DocumentFieldCollection();

			this.mTick = 0;
			foreach(DocumentField field in this.mFieldsNotFound)
			{
				this.mTick++;
				if (field.ExtendedSearch == RuleExtendedSearch.PatternOnly)
				{
					fieldProcessed = ProcessField(recPage, field, ExtractionState.PatternOnlySearch );
					if (fieldProcessed)
					{
						this.mProcessedFields.Add(field);
						processedList.Add(field);
					}
				}

				UpdateProgress(45, 15, this.mFieldsNotFound.Count);
			}

			//remove items that were processed in pass 2 from list of things not found
			foreach(DocumentField field in processedList)
			{
				this.mFieldsNotFound.Remove(field);
			}
		}

		private void ProcessExtendedKeywordMatch( RecPage recPage )
		{
			//pass 3 - attempt to find extended keyword match/es
			bool fieldProcessed = false;
			string diagText;
			this.mTick = 0;
			foreach(DocumentField field in this.mFieldsNotFound)
			{
				this.mTick++;
				// Each remaining field is retried with extended search regardless of its
				// ExtendedSearch setting.
				fieldProcessed = ProcessField(recPage, field, ExtractionState.ExtendedSearch);
				if (!fieldProcessed)
				{
					if (!field.Optional)
					{
						diagText = string.Format(DiagMessage.FieldNotFound, field.ID);
						this.mRecResultBuilder.AddDiagnostic(mRecResult.Diagnostics, 
							diagText, field.MapID, DiagnosticType.Error);
					}
				}
				else
				{
					//assume that a data was extracted so create a warning error for this
					diagText = string.Format(DiagMessage.KeywordSuspect, field.ID);
					this.mRecResultBuilder.AddDiagnostic(mRecResult.Diagnostics, 
						diagText, field.MapID, DiagnosticType.Warning);
					this.mProcessedFields.Add(field);
				}

				UpdateProgress(60, 35, this.mFieldsNotFound.Count);
			}
		}
		/// <summary>
		/// Tries the field's extraction rules in order and stops at the first extractor that
		/// reports a candidate. On success, the first value, if any, sets the result's identifying
		/// data, and the field is stored in the result when Stored is set. On failure, the field
		/// still counts as processed if the extractor reported Blank, except for pattern-only
		/// fields. Each failed attempt overwrites that verdict, so only the last one counts. A
		/// field with no rules returns false.
		/// </summary>
		private bool ProcessField( RecPage recPage, DocumentField docField, ExtractionState state )
		{
			ResultField resField = new ResultField();
			resField.ID = docField.MapID;
			bool processed = false;

			DataExtractStatusCollection lastStatuses = null;

			int numExtracts = docField.DataExtracts.Count;
			for (int counter=0;counter<numExtracts;++counter)
			{
				// Reset on every attempt so that diagnostics come only from the deciding attempt;
				// a successful but unstored field therefore logs none.
				lastStatuses = null;

				DataExtractRule extRule = docField.DataExtracts[counter];
				// The same ResultField is passed to each extractor in turn.
				DataBaseExtractor extractor = DataExtractorFactory.CreateExtractor( docField, extRule );

				extractor.GetDocumentFields = new GetDocumentFields(this.GetDocumentFields);
				extractor.GetProcessedFields = new GetDocumentFields(this.GetProcessedFields);
				extractor.GetReferenceElement = new GetReferenceElement(this.GetReferenceElement);

				//indicate if this is the final possible extraction
				if (counter == (numExtracts-1))
				{
					// Added only on the final iteration, so earlier attempts see the state exactly
					// as the caller passed it.
					state |= ExtractionState.LastExtraction;
				}
			
				//extract and determine if a possible candidate exists
				if (extractor.Extract(resField, recPage, state))
				{
					if (resField.Values.Count > 0)
					{
						this.mRecResult.SetIdentifies(docField.Identifies, resField.Values[0].Value);
					}

					if (docField.Stored)
					{
						this.mRecResult.Fields.Add(resField);	

						lastStatuses = extractor.Statuses;
					}

					processed = true;
					break; //break out of the for loop
				}
				else
				{
					lastStatuses = extractor.Statuses;
					processed = lastStatuses.ContainsStatusType(DataExtractStatusType.Blank);
					if (docField.ExtendedSearch == RuleExtendedSearch.PatternOnly)
					{
						//field cannot accept a zero match, should return a match
						//other search rules will handle this
						processed = false;
					}
				}
			}

			if (processed && lastStatuses != null)
			{
				//only log diagnostics if the field was deemed processed
				AddDiagnostic(docField, resField, lastStatuses);
			}

			return processed;
		}

		/// <summary>
		/// Zones whose text is empty or whitespace only are marked Parsed before any extraction
		/// pass runs.
		/// </summary>
		private void RemoveBlankZones( RecPage recPage )
		{
			foreach(RecZone zone in recPage.RecZones)
			{
				string strippedText = zone.Text.Trim();
				if (string.Compare(strippedText, string.Empty) == 0)
				{
					zone.Parsed = true;
				}
			}
		}

		/// <summary>
		/// Turns each extractor status into a diagnostic on the result. None produces nothing.
		/// Blank is logged only when blank logging is on and the field is required, and
		/// DataModified only when modified logging is on. The other statuses are always logged, as
		/// warnings or errors. An empty message means nothing is added, and an unknown status type
		/// throws ArgumentException.
		/// </summary>
		private void AddDiagnostic( DocumentField docField, 
			ResultField resField, DataExtractStatusCollection statuses )
		{
			string diagText;
			DiagnosticType diagType;
			DataExtractStatusType statusType;

			DiagnosticConfiguration config;

			foreach (DataExtractStatus status in statuses)
			{
				diagText = string.Empty;
				diagType = DiagnosticType.Information;
				statusType = status.StatusType;

				config = RecognitionConfig.Instance.Diagnostic;

				switch (statusType)
				{
					case DataExtractStatusType.None:
						diagText = string.Empty;
						break;
					case DataExtractStatusType.InvalidExpression:
						diagType = DiagnosticType.Error;
						diagText = string.Format(DiagMessage.InvalidExpression, docField.ID);
						break;
					case DataExtractStatusType.Blank:
						if (config.Logging.BlankData && !docField.Optional)
						{
							diagType = DiagnosticType.Information;
							diagText = string.Format(DiagMessage.FieldWasBlank, docField.ID);
						}
						break;
					case DataExtractStatusType.DataModified:
						if (config.Logging.ModifiedData)
						{
							diagType = DiagnosticType.Information;
							diagText = string.Format(DiagMessage.FieldModified, docField.ID);
						}
						break;
					case DataExtractStatusType.DescriptorExpected:
						diagType = DiagnosticType.Error;
						diagText = string.Format(DiagMessage.DescriptorNotFound, docField.ID);
						break;
					case DataExtractStatusType.CityThreshold:
						diagType = DiagnosticType.Warning;
						diagText = string.Format(DiagMessage.CityThreshold, docField.ID);
						break;
					case DataExtractStatusType.CityStateCombined:
						diagType = DiagnosticType.Warning;
						diagText = string.Format(DiagMessage.CityStateCombined, docField.ID);
						break;
					case DataExtractStatusType.AddressCityCombined:
						diagType = DiagnosticType.Warning;
						diagText = string.Format(DiagMessage.AddressCityCombined, docField.ID);
						break;
					case DataExtractStatusType.DataNotValid:
						diagType = DiagnosticType.Error;
						diagText = string.Format(DiagMessage.DataNotValid, docField.ID);
						break;
					case DataExtractStatusType.DescriptorNotValid:
						diagType = DiagnosticType.Error;
						diagText = string.Format(DiagMessage.DescriptorNotValid, docField.ID);
						break;
					default:
						throw new ArgumentException(string.Format("RecPageProcessor recieved unhandled status type of {0}.", statusType.ToString()), "StatusType");
				}

				//if a valid diagnostic type was set, add it
				if (diagText != string.Empty)
				{
					this.mRecResultBuilder.AddDiagnostic(this.mRecResult.Diagnostics, diagText, 
						docField.MapID, diagType, status.Line, status.ApplyTo);
				}
			}
		}
		/// <summary>
		/// Runs once per field inside a pass loop, so tickDiv is at least 1. For example, pass 1 at
		/// field 4 of 20 gives 10 + ToInt32(35 × 0.2) = 17; Convert.ToInt32 rounds halves to the
		/// even number.
		/// </summary>
		private void UpdateProgress( int basePercent, int stepPercent, int tickDiv )
		{
			mTickPercent = (this.mTick / tickDiv);
			RecognitionProgress.PageOCRPercentage = basePercent + Convert.ToInt32(stepPercent*mTickPercent);
		}
	}
}
