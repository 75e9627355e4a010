using System;
using System.Collections;
using Intuit.Engine.FormRecognition.Recognition.Configuration;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;
using Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo;
using System.IO;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Results
{
	/// <summary>
	/// Gathers the results for one image file, saves one XML file per page and adds them to the
	/// shared summary. Call Clear before starting the next image.
	/// </summary>
	public class RecResultBuilder
	{
		private string mResultDirectory;
		private ArrayList mRecResults = null;
		private RecognitionSummary mRecSummary = null;
		private string mImageFileName = string.Empty;

		public RecResultBuilder(RecognitionSummary recSummary, string resultDirectory)
		{
			mRecResults = new ArrayList();
			mRecSummary = recSummary;
			mResultDirectory = resultDirectory;
		}
		/// <summary>
		/// The name of the source document that is being recognized.
		/// </summary>
		public string ImageFileName
		{
			get { return this.mImageFileName; }
            set { this.mImageFileName = value; }
		}
		/// <summary>
		/// Creates a recognition result object from the recognized page.
		/// </summary>
		/// <param name="recPage"></param>
		/// <returns></returns>
		public RecognitionResult CreateRecResult( RecPage recPage )
		{
			RecognitionResult recResult = new RecognitionResult();
			recResult.SourceImageFileName = this.mImageFileName;
			recResult.SourceImagePage = recPage.PageNumber;
			recResult.OutputImageFileName = recPage.PreferredXMLFileName;
			
			this.mRecResults.Add(recResult);
			return recResult;
		}

		/// <summary>
		/// Saves all the results within the result builder.
		/// </summary>
		public void SaveRecResults(bool anyProcessed)
		{
            // Entity IDs must be settled before saving, because both the file contents and the
            // summary grouping use them.
            UpdateRecResultEntityID();

			string fileName;
			foreach (RecognitionResult recResult in this.mRecResults)
			{
				fileName = SaveRecResult(recResult);

				// Diagnostics are copied into the summary at this point. Anything added to the
				// result afterwards reaches the summary only through the RecognitionResult
				// overload of AddDiagnostic.
				AddSummaryFromRecResult(recResult, fileName);
			}

			//since we wish to indicate some recognition was detected
			//for this image file for the summary output, we must do it here
			//so we know which ones had no recognition occur
			AddSourceImageSummary(anyProcessed);
		}

        /// <summary>
        /// Clears the recognition results to the empty state.
        /// </summary>
        public void Clear()
        {
            this.mRecResults.Clear();
            this.ImageFileName = string.Empty;
        }
		/// <summary>
		/// A line of -1 in the shorter overloads means the diagnostic is not tied to a particular
		/// value line.
		/// </summary>
		public void AddDiagnostic(Diagnostics diagnostics, string diagText, 
			string itemID, DiagnosticType diagType, int line, DiagnosticApplicableTo applyTo)
		{
			Diagnostic diagnostic = new Diagnostic();
			diagnostic.Type = diagType;
			diagnostic.ItemID = itemID;
			diagnostic.Text = diagText;
			diagnostic.Line = line;
			diagnostic.ApplyTo = applyTo;

			diagnostics.Add(diagnostic);
		}
		public void AddDiagnostic(Diagnostics diagnostics, string diagText, string itemID, DiagnosticType diagType)
		{
			this.AddDiagnostic(diagnostics, diagText, itemID, diagType, 
				-1, DiagnosticApplicableTo.FieldAndDescriptor);
		}

		/// <summary>
		/// Also writes the diagnostic into the matching summary document, found by its entity and
		/// result file name, so the saved summary stays in step. If no match is found, only the
		/// result gets it.
		/// </summary>
		public void AddDiagnostic(RecognitionResult recResult, string diagText, 
			string itemID, DiagnosticType diagType, int line, DiagnosticApplicableTo applyTo)
		{
			this.AddDiagnostic(recResult.Diagnostics, diagText, itemID, diagType, 
				line, applyTo);

			SummaryEntity recSummaryEntity = this.mRecSummary.Entities.Find(recResult.EntityID);
			if (recSummaryEntity != null)
			{
				foreach (SummaryDocument doc in recSummaryEntity.Documents)
				{
					if (doc.ResultFileName == GetRecResultFileName(recResult))
					{
						this.AddDiagnostic(doc.Diagnostics, diagText, itemID, diagType, line, applyTo);
						break;
					}
				}
			}
		}
		public void AddDiagnostic(RecognitionResult recResult, string diagText, string itemID, DiagnosticType diagType)
		{
			this.AddDiagnostic(recResult, diagText, itemID, diagType, 
				-1, DiagnosticApplicableTo.FieldAndDescriptor);
		}
		public void AddSourceImageSummary(bool anyProcessed)
		{
			SummarySourceImage image = new SummarySourceImage();
			image.ImageFilename = this.mImageFileName;
			image.Recognized = anyProcessed;

			this.mRecSummary.SourceImages.Add(image);

			//if nothing processed, log a diagnostic that the entire page was not recognized
			if (!anyProcessed)
			{
				this.AddDiagnostic(image.Diagnostics, string.Format(DiagMessage.NoFormIdentified, this.mImageFileName), 
					"Form", DiagnosticType.Warning);
			}
		}
		/// <summary>
		/// Gives every result with an empty or "undefined" entity ID the first real ID found. With
		/// no real ID, every ID stays as it was.
		/// </summary>
		private void UpdatePrimaryEntityID()
		{
			string primaryID = string.Empty;
			foreach (RecognitionResult recResult in this.mRecResults)
			{
				primaryID = recResult.EntityID;
				if (primaryID != ResultConst.UndefinedID && primaryID != string.Empty)
				{
					break;
				}
			}

			//if the primary entity id found was not "undefined" or
			//empty, set it at all other remaining results that have an undefined or
			//empty id as their entity id
			if (primaryID != ResultConst.UndefinedID && primaryID != string.Empty)
			{
				foreach (RecognitionResult recResult in this.mRecResults)
				{
					if (recResult.EntityID == string.Empty || recResult.EntityID == ResultConst.UndefinedID)
					{
						recResult.EntityID = primaryID;
					}
				}
			}
		}
		/// <summary>
		/// Numbers each unidentified result separately, e.g. "undefined 1" and "undefined 2", so
		/// they are not grouped as one entity in the summary.
		/// </summary>
		private void UpdateUniqueUndefinedID()
		{
			int counter = 1;
			string currEntityID = string.Empty;
			foreach (RecognitionResult recResult in this.mRecResults)
			{
				currEntityID = recResult.EntityID;
				if (currEntityID == ResultConst.UndefinedID || currEntityID == string.Empty)
				{
					// Numbers that earlier image files gave in the shared summary are skipped.
					while (this.mRecSummary.Entities.Find("undefined " + counter.ToString()) != null)
						counter++;
					recResult.EntityID = "undefined " + counter.ToString();
					counter++;
				}
			}
		}
		private void UpdateRecResultEntityID()
		{
			switch (RecognitionConfig.Instance.Document.EntityOrganization)
			{
				case EntityOrganization.GroupUndefined:
					//no need to process
					break;
				case EntityOrganization.PrimaryEntity:
					UpdatePrimaryEntityID();
					break;
				case EntityOrganization.UniqueUndefined:
					UpdateUniqueUndefinedID();
					break;
				default:
					throw new ArgumentException(string.Format("The value {0} of enity organization is invalid.",
						RecognitionConfig.Instance.Document.EntityOrganization.ToString()));
			}
		}
		private string SaveRecResult(RecognitionResult recResult)
		{
			string fileName = GetRecResultFileName(recResult);

			recResult.Save(fileName);

			return fileName;
		}
		/// <summary>
		/// Uses the page's preferred XML name if there is one. Otherwise it uses the source image
		/// name plus the page, e.g. scan.tif page 2 becomes scan_2.xml, inside the result
		/// directory.
		/// </summary>
		private string GetRecResultFileName(RecognitionResult recResult)
		{
			string fileName;
			fileName = Path.GetFileNameWithoutExtension(recResult.OutputImageFileName);
			if (fileName == string.Empty || fileName == null)
			{
				fileName = Path.GetFileNameWithoutExtension(recResult.SourceImageFileName);
				fileName = fileName + "_" + recResult.SourceImagePage.ToString();
			}

			fileName += ".xml";
			fileName = Path.Combine(mResultDirectory, fileName);
			return fileName;
		}
		/// <summary>
		/// Results that share an entity ID go under one summary entity. A new entity is added only
		/// after its first document has been attached.
		/// </summary>
		private void AddSummaryFromRecResult(RecognitionResult recResult, string fileName)
		{
			SummaryEntity recSummaryEntity = null;
			bool addEntity = false;

			//lookup if recognition summary exists for specified entity
			recSummaryEntity = this.mRecSummary.Entities.Find(recResult.EntityID);
			if (recSummaryEntity == null)
			{
				recSummaryEntity = new SummaryEntity();
				addEntity = true;
				recSummaryEntity.EntityID = recResult.EntityID;
				recSummaryEntity.EntityName = recResult.EntityName;
			}

			SummaryDocument doc = new SummaryDocument();
			doc.DocumentID = recResult.DocumentID;
			doc.IssuerID = recResult.IssuerID;
			doc.IssuerName = recResult.IssuerName;
			doc.Confidence = recResult.Confidence;
			doc.OutputImageFileName = recResult.OutputImageFileName;
			doc.Recognized = recResult.Fields.Count > 0;	//if items in the result exists for item type, recognized = true
			doc.ResultFileName = fileName;
			doc.SourceImageFileName = recResult.SourceImageFileName;
			doc.SourceImagePage = recResult.SourceImagePage;

			//copy diagnostics at this level
			recResult.Diagnostics.CopyTo(doc.Diagnostics);

			recSummaryEntity.Documents.Add(doc);

			if (addEntity)
			{
				this.mRecSummary.Entities.Add(recSummaryEntity);
			}
		}
	}
}
