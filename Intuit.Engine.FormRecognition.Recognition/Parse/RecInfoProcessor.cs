/*
 * Parses OCR output page by page. Each page gets a fresh result and is matched against the
 * documents in the rules by the share of their identifying fields found in its text. The page is
 * then either flagged with a warning or handed to a page processor and optional custom validation.
 * Progress is reported at fixed points on each page. All results are saved once after the last
 * page, along with a flag saying whether any page was recognized.
 */
using System;

using Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;
using Intuit.Engine.FormRecognition.Recognition.Parse.Results;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
	public class RecInfoProcessor
	{
		#region Private Member Variables
		
		private DocumentRules				mDocumentRules		= null;
		private RecResultBuilder			mResultBuilder		= null;
		private string						mCVAssemblyFilePath = null;
		
		#endregion
		
		#region Constants
		/// <summary>
		/// A document qualifies only when its score is above this percentage; a score of exactly 60
		/// does not.
		/// </summary>
		public int cFormMatchPercentage = 60;
		#endregion

		public RecInfoProcessor(RecognitionSummary recSummary, string rulesFileName, string resultDirectory)
		{
			mResultBuilder		= new RecResultBuilder(recSummary, resultDirectory);
			mDocumentRules		= SerializeHelper.Deserialize(rulesFileName, typeof(DocumentRules)) as DocumentRules;
		}

		public RecInfoProcessor(RecognitionSummary recSummary, DocumentRules documentRules, string resultDirectory)
		{
			if (documentRules == null)
			{
				throw new ArgumentNullException("documentRules");
			}

			mResultBuilder		= new RecResultBuilder(recSummary, resultDirectory);
			mDocumentRules		= documentRules;
		}
		
		public void Process(RecInfo recInfo)
		{
			Document document	= null;
			// Set once any page is identified and never reset, so one recognized page is enough
			// for SaveRecResults to receive true.
			bool islegalpage = false;
			
			int pageTotalNum = recInfo.RecPages.Count;

			mResultBuilder.Clear();
			mResultBuilder.ImageFileName = recInfo.ImageFileName;
			foreach (RecPage recPage in recInfo.RecPages)
			{
				int curPageNum	= recPage.PageNumber;
				RecognitionProgress.StartDocumentPage(curPageNum);
				RecognitionProgress.PageOCRPercentage = 0;
				// RecPage numbers are one-based, as progress reports them.
				RecognitionProgress.ActionMessage = string.Format("Parsing document page {0} of {1}", recPage.PageNumber , pageTotalNum);

				RecognitionResult recResult = mResultBuilder.CreateRecResult(recPage);

				document = IdentifyPage(recPage, recResult);
				RecognitionProgress.PageOCRPercentage = 10;

				if (null == document)
				{
					string errmsg = string.Format(DiagMessage.UnrecognizedFormPage, recPage.PageNumber.ToString(), recInfo.ImageFileName);
					// Add warning diagnostic to indicate problem...
					mResultBuilder.AddDiagnostic(recResult.Diagnostics, errmsg, "Form", DiagnosticType.Warning, -1, DiagnosticApplicableTo.Form);
				}
				else
				{
					islegalpage = true;	
					// Labeled the page as recognized.
					recResult.DocumentID = document.Name;

					ProcessPage(recPage, recResult, document);
				}
				RecognitionProgress.PageOCRPercentage = 100;
				RecognitionProgress.EndDocumentPage(curPageNum);
			}
			mResultBuilder.SaveRecResults(islegalpage);
		}
		
		public string CVAssemblyFilePath
		{
			get { return mCVAssemblyFilePath;  }
			set { mCVAssemblyFilePath = value; }
		}

		/// <summary>
		/// Picks the qualifying document with the highest percentage and keeps the earlier one on
		/// ties. For scores 70, 85, 85 the second document wins and the result confidence ends at
		/// 85. Pages that match no document get maximum confidence instead.
		/// </summary>
		private Document IdentifyPage(RecPage recPage, RecognitionResult recResult)
		{
			Document	recDocument = null;
			MatchResults	recMatches	= new MatchResults();
			int MaxPercentfieldsmatched = 0;
			foreach (Document document in mDocumentRules.Documents)
			{
				int percentofmatchedfields = PercentOfFieldMatches(recPage.Text, document);
				if ((percentofmatchedfields > cFormMatchPercentage) && (percentofmatchedfields > MaxPercentfieldsmatched))
				{
					recResult.Confidence = percentofmatchedfields;
					recDocument = document;
				}
				// The running maximum also counts scores that do not qualify; these cannot block a
				// later document, because they are at most 60.
				MaxPercentfieldsmatched = Math.Max(percentofmatchedfields, MaxPercentfieldsmatched);
			}

			if(null == recDocument)
			{
				recResult.Confidence = ConfidenceHelper.MaxDataConfidence;
			}
			return recDocument;
		}

		/// <summary>
		/// A form with no identifying fields matches none of them.
		/// </summary>
		private int PercentOfFieldMatches(string text, Document document)
		{
			double countofmatchedfields = 0,countofallfields =0;
			countofallfields = document.Fields.Count;
			if (countofallfields == 0)
				return 0;

			MatchResults recMatches = new MatchResults();
			foreach (DocumentField field in document.Fields)
			{
				if (IdentifyEvaluator.Evaluate(text, field.IdentifyField, recMatches))
				{
					countofmatchedfields++;
				}
			}
			
			// Convert.ToInt32 rounds half to even: 2 of 3 fields gives 66.67 and so 67, while 5 of
			// 8 gives 62.5 and so 62.
			double percentofmatchedfields = (countofmatchedfields/countofallfields)*100;
			return Convert.ToInt32(percentofmatchedfields);
		}
		
		private void ProcessPage(RecPage recPage, RecognitionResult recResult, Document document)
		{	
			// The page processor receives the shared result builder and this page's result, and
			// custom validation runs only after it finishes.
			RecPageProcessor recProcessor = new RecPageProcessor(mDocumentRules, document, mResultBuilder, recResult);
			recProcessor.Process(recPage);
			RecognitionProgress.PageOCRPercentage = 95;
			ProcessCustomValidation(recResult);
		}

		private void ProcessCustomValidation(RecognitionResult recResult)
		{
			// Custom validation is optional and is skipped when no assembly path has been set.
			if ((mCVAssemblyFilePath == null) ||  (mCVAssemblyFilePath.Length == 0))
			{
				return;
			}
			CVDocument theCV = new CVDocument(recResult,mResultBuilder,mDocumentRules);
			Intuit.Engine.FormRecognition.OCRValidation.ValidationModuleLauncherFactory.OCRFieldValidationPluginLauncher.LaunchValidationModule(mCVAssemblyFilePath,theCV,null);
		}
	}
}
