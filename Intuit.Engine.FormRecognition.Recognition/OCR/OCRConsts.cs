/*
 * Groups integer thresholds and one fractional ratio as internal compile-time constants, so each
 * reference is fixed at build time.
 */
namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
	/// <summary>
	/// Summary description for OCRConsts.
	/// </summary>
	internal class OCRConsts
	{
		public const int CloseEnough = 25;
		public const int BoxCloseEnough = 5;
		public const int MaxCheckBoxLine = 50;
		public const int PositionCloseEnough = 40;
		public const double SameSizeComparisonPercentage = 0.9;
		public const int DefaultLineWidth = 10;
	}
}
