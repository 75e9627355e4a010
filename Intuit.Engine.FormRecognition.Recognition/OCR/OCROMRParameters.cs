/*
 * Plain settable container for checkbox-detection settings; nothing here validates or scales them.
 * OCRProcessCheckBoxZone.CreateParameterFile reads them as values for a 300 DPI image. It rescales
 * the window sizes, maximum line length and checkbox area to the page's DPI, and copies the
 * tolerances, ratio and fill percentage unchanged into the XML file given to the native library.
 */
namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
	public class OCROMRParameters
	{
		private int m_HorizontalWindowSizeX;
		private int m_HorizontalWindowSizeY;
		private int m_MaximumLineLength;
		private double m_FillPercentage;
		/// <summary>
		/// Scaled by the square of the DPI ratio when written out, unlike the linear pixel
		/// settings.
		/// </summary>
		private int m_CheckboxArea;
		private int m_CheckboxAreaTolerance;
		private int m_CheckboxRatio;
		private int m_CheckboxRatiolTolerance;
		public int HorizontalWindowSizeX
		{
			get
			{
				return this.m_HorizontalWindowSizeX;
			}
			set
			{
				this.m_HorizontalWindowSizeX = value;
			}
		}
		public int HorizontalWindowSizeY
		{
			get
			{
				return this.m_HorizontalWindowSizeY;
			}
			set
			{
				this.m_HorizontalWindowSizeY = value;
			}
		}
		public int MaximumLineLength
		{
			get
			{
				return this.m_MaximumLineLength;
			}
			set
			{
				this.m_MaximumLineLength = value;
			}
		}
		public double FillPercentage
		{
			get
			{
				return this.m_FillPercentage;
			}
			set
			{
				this.m_FillPercentage = value;
			}
		}
		public int CheckboxArea
		{
			get
			{
				return this.m_CheckboxArea;
			}
			set
			{
				this.m_CheckboxArea = value;
			}
		}
		public int CheckboxAreaTolerance
		{
			get
			{
				return this.m_CheckboxAreaTolerance;
			}
			set
			{
				this.m_CheckboxAreaTolerance = value;
			}
		}
		public int CheckboxRatio
		{
			get
			{
				return this.m_CheckboxRatio;
			}
			set
			{
				this.m_CheckboxRatio = value;
			}
		}
		public int CheckboxRatiolTolerance
		{
			get
			{
				return this.m_CheckboxRatiolTolerance;
			}
			set
			{
				this.m_CheckboxRatiolTolerance = value;
			}
		}
		public OCROMRParameters()
		{
		}
	}
}
