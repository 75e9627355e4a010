using System;
using Intuit.Engine.FormRecognition.OCRValidation;
namespace Intuit.Engine.FormRecognition.OCRCustomValidation
{
	#region SYNOPSIS : FlagFieldData
	/// <summary>
	/// Contains the Data for a field required to apply the Custom Flag
	/// </summary>
	
	class FlagFieldData
	{
		#region VARIABLES
		/// <summary>
		/// -1 until the constructor runs; the constructor always overwrites it, so every built
		/// object carries the caller's index, which may itself be negative.
		/// </summary>
		private int m_Index = -1;
		/// <summary>
		/// The constructor stores fieldName as given, so FieldName can still end up null despite
		/// this empty default.
		/// </summary>
		private string m_FieldName = string.Empty;
		/// <summary>
		/// Holds the default enum value until the constructor assigns the caller's choice.
		/// </summary>
		OCRValidateApplicableTo m_ApplyTo;	
		#endregion

		#region CONSTRUCTOR
		/// <summary>
		/// Create a Data Object for a field required to apply the Custome Flag
		/// </summary>
		/// <param name="fieldName">Name of the field</param>
		/// <param name="index">index of the field in the recognition system</param>
		/// <param name="applyTo">Flag to identify if the flag is applicable to a Data field a Candidate or a Document</param>
		public FlagFieldData(string fieldName, int index, OCRValidateApplicableTo applyTo)
		{
			m_FieldName = fieldName;
			m_Index = index;
			m_ApplyTo = applyTo;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Name of the Field required to apply the Flag
		/// </summary>
		public string FieldName
		{
			get { return m_FieldName; }
			set { m_FieldName = value; }
		}


		/// <summary>
		/// Index of the Field required to apply the Flag
		/// </summary>
		public int Index
		{
			get { return m_Index; }
			// The setter accepts any int without a range check.
			set { m_Index = value; }
		}

		/// <summary>
		/// Indicate if the current flag is for Document/Candidate/Data field
		/// </summary>
		public OCRValidateApplicableTo ApplyTo
		{
			get { return m_ApplyTo; }
			set { m_ApplyTo = value; }
		}
		#endregion
	}
	#endregion SYNOPSIS : FlagFieldData
}
