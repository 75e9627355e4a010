using System;

namespace Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo
{
	/// <summary>
	/// Recognized zone with its text and checkbox results.
	/// </summary>
	[Serializable]
	public class RecZone : RecBaseZone
	{
		private string m_Text;
		private bool m_Parsed;
		private bool m_CheckboxRecognized;
		private RecCheckBoxResultCollection m_CheckBoxes;
		private OriginalZone m_LinkedZone = null;

        // cell info is optional.
        private RecCellInfo m_CellInfo = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="left">Left coordinate</param>
        /// <param name="top">Top coordinate</param>
        /// <param name="width">Width</param>
        /// <param name="height">Height</param>
        public RecZone(int left, int top, int width, int height)
            : base(left, top, width, height)
		{
			m_Text = string.Empty;
			m_Parsed = false;
			m_CheckboxRecognized = false;
			m_CheckBoxes = new RecCheckBoxResultCollection();
		}

        /// <summary>
        /// Returns zone relation base on cell info
        /// </summary>
        /// <param name="aZone"></param>
        /// <returns></returns>
        protected override ZoneLocationRelation RelativeZonePosition(RecBaseZone aZone)
        {
            // Any zone that is not a RecZone, or either side lacking cell info, falls back to the
            // base geometric comparison.
            RecZone other = aZone as RecZone;

            if ((!IsCellInfoAvailable) || (null == other) || (!other.IsCellInfoAvailable))
            {
                return base.RelativeZonePosition(aZone);
            }

            //same columns
            if ((m_CellInfo.ColFrom == other.CellInfo.ColFrom) && (m_CellInfo.ColTo == other.CellInfo.ColTo))
            {
                // Sharing a boundary row index, e.g. this RowTo 3 and other RowFrom 3, counts as
                // overlap rather than adjacency.
                if (m_CellInfo.RowTo == other.CellInfo.RowFrom)
                {
                    return ZoneLocationRelation.Overlap;
                }
                //under
                if (m_CellInfo.RowTo < other.CellInfo.RowFrom)
                {
                    return ZoneLocationRelation.Below;     
                }

                //above
                return ZoneLocationRelation.Above;   
            }

            //same rows
            if ((m_CellInfo.RowFrom == other.CellInfo.RowFrom) && (m_CellInfo.RowTo == other.CellInfo.RowTo))
            {
                // As with rows, a shared column index (ColTo equals the other's ColFrom) is
                // treated as overlap.
                if (m_CellInfo.ColTo == other.CellInfo.ColFrom)
                {
                    return ZoneLocationRelation.Overlap;
                }

                //after
                if (m_CellInfo.ColTo < other.CellInfo.ColFrom)
                {
                    return ZoneLocationRelation.After;
                }

                //before
                return ZoneLocationRelation.Before;
            }
            
            //unknown
            return ZoneLocationRelation.Unknown;
        }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="left">Left coordinate</param>
		/// <param name="top">Top coordinate</param>
		/// <param name="width">Width</param>
		/// <param name="height">Height</param>
		/// <param name="text">Text</param>
		public RecZone(int left, int top, int width, int height, string text) : base (left, top, width, height)
		{
			m_Text = text;
			m_Parsed = false;
			m_CheckboxRecognized = false;
			m_CheckBoxes = new RecCheckBoxResultCollection();
		}

        /// <summary>
        /// Null until InitCellInfo is called; check IsCellInfoAvailable first.
        /// </summary>
        public RecCellInfo CellInfo
        {
            get { return m_CellInfo; }
        }

        public bool IsCellInfoAvailable
        {
            get { return (null != m_CellInfo); }
        }

        /// <summary>
        /// Replaces any earlier cell info; arguments are passed in column-then-row order.
        /// </summary>
        public void InitCellInfo(int colFrom, int colTo, int rowFrom, int rowTo)
        {
            m_CellInfo = new RecCellInfo(colFrom, colTo, rowFrom, rowTo);
        }

		/// <summary>
		/// Get/Set LinkedZone
		/// </summary>
		public OriginalZone LinkedZone
		{
			get
			{
				return m_LinkedZone;
			}

			set
			{
				m_LinkedZone = value;
			}
		}


		/// <summary>
		/// Get/Set whether this zone has been parsed;
		/// </summary>
		public bool Parsed
		{
			get
			{
				return m_Parsed;
			}

			set
			{
				m_Parsed = value;
			}
		}

		/// <summary>
		/// Get/Set whether the zone has been checked for checkboxes.
		/// </summary>
		public bool CheckboxRecognized
		{
			get
			{
				return m_CheckboxRecognized;
			}

			set
			{
				m_CheckboxRecognized = value;
			}
		}

		/// <summary>
		/// Get CheckBoxes
		/// </summary>
		public RecCheckBoxResultCollection CheckBoxes
		{
			get
			{
				return m_CheckBoxes;
			}
		}

		/// <summary>
		/// Get/Set Text
		/// </summary>
		public string Text
		{
			get
			{
				return m_Text;
			}

			set
			{
				m_Text = value;
			}
		}
	}
}
