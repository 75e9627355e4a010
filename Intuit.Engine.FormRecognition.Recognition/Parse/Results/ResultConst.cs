namespace Intuit.Engine.FormRecognition.Recognition.Parse.Results
{
	/// <summary>
	/// Holds shared constants only; the private constructor prevents instances.
	/// </summary>
	public class ResultConst
	{
        /// <summary>
		/// Const used to indicate undefined ID
		/// </summary>
        public const string UndefinedID = "undefined";
        
		private ResultConst()
		{
		    
		}
	}
}
