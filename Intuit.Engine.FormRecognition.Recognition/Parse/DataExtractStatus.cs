using System;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
	/// <summary>
	/// One status an extractor reports for a field: what happened, on which value line (-1 for the
	/// whole field), and whether it concerns the value or its descriptor.
	/// </summary>
	public class DataExtractStatus
	{
		private DataExtractStatusType	mStatusType	= DataExtractStatusType.None;
		private int						mLine		= -1;
		private DiagnosticApplicableTo	mApplyTo	= DiagnosticApplicableTo.Field;

		public DataExtractStatus()
		{
		}

		public DataExtractStatusType StatusType
		{
			get { return mStatusType; }
			set { mStatusType = value; }
		}

		public int Line
		{
			get { return mLine; }
			set { mLine = value; }
		}

		public DiagnosticApplicableTo ApplyTo
		{
			get { return mApplyTo; }
			set { mApplyTo = value; }
		}
	}
}
