/*
 * A RecBaseZone with a link to one RecZone. RecPage.LinkZones sets the link when that RecZone lies
 * within this rectangle. LinkedZone stays null until then, and the size-based neighbor search in
 * RecPage follows it to return recognized zones.
 */
using System;

namespace Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo
{
	/// <summary>
	/// Summary description for OriginalZone.
	/// </summary>
	[Serializable]
	public class OriginalZone : RecBaseZone
	{
		#region Constructors

		public OriginalZone(int left, int top, int width, int height) : base(left, top, width, height)
		{
		}

		#endregion


		#region Properties

		public RecZone LinkedZone
		{
			get { return m_LinkedZone; }
			set { m_LinkedZone = value; }
		}


		#endregion

		#region Member Variables

		private RecZone m_LinkedZone = null;

		#endregion

	}

}
