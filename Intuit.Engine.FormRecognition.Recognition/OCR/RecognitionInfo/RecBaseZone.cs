/*
 * An integer rectangle stored as left, top, width and height, with Right and Bottom derived from
 * them. Its methods compare one zone to another: containment, exact edge match, approximate size
 * match and the direction of a neighbor. ZonePositionRelation first asks the virtual
 * RelativeZonePosition for a coarse direction, then upgrades it to an Immediately value when the
 * facing edges are within OCRConsts.PositionCloseEnough.
 */
using System;

namespace Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo
{
	/// <summary>
	/// Summary description for RecBaseZone.
	/// </summary>
	[Serializable]
	public class RecBaseZone
	{
		#region Constructors

		public RecBaseZone(int left, int top, int width, int height)
		{
			m_Left = left;
			m_Top = top;
			m_Width = width;
			m_Height = height;
		}

		#endregion

		#region Properties

		public int Left
		{
			get { return m_Left; }
			set { m_Left = value; }
		}

		public int Top
		{
			get { return m_Top; }
			set { m_Top = value; }
		}

		/// <summary>
		/// Computed on each read, so changing Left or Width moves Right: Left 10 and Width 30 give
		/// Right 40.
		/// </summary>
		public int Right
		{
			get { return m_Left + m_Width; }
		}

		public int Bottom
		{
			get { return m_Top + m_Height; }
		}

		public int Width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}

		public int Height
		{
			get { return m_Height; }
			set { m_Height = value; }
		}

		/// <summary>
		/// Left, top, right and bottom joined by dots: Left 10, Top 20, Width 30, Height 40 gives
		/// 10.20.40.60.
		/// </summary>
		public string CoordText
		{
			get { return string.Format("{0}.{1}.{2}.{3}", m_Left, m_Top, Right, Bottom); }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// True when the argument lies inside this zone, with shared edges counting as inside.
		/// RecPage.LinkZones calls it on an OriginalZone with a RecZone.
		/// </summary>
		public bool WithIn(RecBaseZone recZone)
		{
			return (recZone.Top >= Top) && 
				(recZone.Left >= Left) && 
				(recZone.Right <= Right) && 
				(recZone.Bottom <= Bottom);
		}

		public bool EqualZoneSize(RecBaseZone aZone)
		{
			return (Left == aZone.Left) &&
				(Right == aZone.Right) &&
				(Top == aZone.Top) &&
				(Bottom == aZone.Bottom);
		}

		/// <summary>
		/// The result describes where aZone lies as seen from this zone. Above becomes
		/// ImmediatelyAbove when aZone's bottom is within PositionCloseEnough of this top. Below
		/// compares this bottom with aZone's top, and Before and After compare the facing right and
		/// left edges in the same way. Unknown passes through unchanged.
		/// </summary>
		public ZoneLocationRelation ZonePositionRelation(RecBaseZone aZone)
		{
			ZoneLocationRelation retValue = RelativeZonePosition(aZone);

			switch (retValue)
			{
				case ZoneLocationRelation.Above:
					if (Math.Abs(aZone.Bottom - Top) <= OCRConsts.PositionCloseEnough)
					{
						retValue = ZoneLocationRelation.ImmediatelyAbove;
					}
					break;

				case ZoneLocationRelation.Below:
					if (Math.Abs(Bottom - aZone.Top) <= OCRConsts.PositionCloseEnough)
					{
						retValue = ZoneLocationRelation.ImmediatelyBelow;
					}
					break;

				case ZoneLocationRelation.Before:
					if (Math.Abs(aZone.Right - Left) <= OCRConsts.PositionCloseEnough)
					{
						retValue = ZoneLocationRelation.ImmediatelyBefore;
					}
					break;

				case ZoneLocationRelation.After:
					if (Math.Abs(Right - aZone.Left) <= OCRConsts.PositionCloseEnough)
					{
						retValue = ZoneLocationRelation.ImmediatelyAfter;
					}
					break;
			}
	
			return retValue;

		}

		/// <summary>
		/// Compares the ratio of the smaller side to the larger: widths 90 and 100 give 0.9. Both
		/// this ratio and the height ratio must reach OCRConsts.SameSizeComparisonPercentage. If
		/// both widths or both heights are 0, the ratio is NaN and the comparison yields false.
		/// </summary>
		public bool SameSize(RecBaseZone aZone)
		{
			double smaller = Math.Min(Width, aZone.Width);
			double larger = Math.Max(Width, aZone.Width);

			double xRatio = smaller / larger;

			smaller = Math.Min(Height, aZone.Height);
			larger = Math.Max(Height, aZone.Height);

			double yRatio = smaller / larger;

			return (xRatio >= OCRConsts.SameSizeComparisonPercentage) && (yRatio >= OCRConsts.SameSizeComparisonPercentage);
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Vertical alignment is tested first. When both left and right edges are close, aZone
		/// counts as Below if this bottom is at or above its top, and as Above in every other case,
		/// overlapping zones included. Only when that test fails are the top and bottom edges
		/// tested, for After or Before.
		/// </summary>
		protected virtual ZoneLocationRelation RelativeZonePosition(RecBaseZone aZone)
		{
			// We allow for a 40 pixel boundary differential to still be considered aligned
			// both horizontally and vertically.

			if (Math.Abs(Left - aZone.Left) <= OCRConsts.PositionCloseEnough && 
				Math.Abs(Right - aZone.Right) <= OCRConsts.PositionCloseEnough)
			{
				if (Bottom <= aZone.Top)
				{
					return ZoneLocationRelation.Below;
				}
				else
				{
					return ZoneLocationRelation.Above;
				}
			}
			else if (Math.Abs(Top - aZone.Top) <= OCRConsts.PositionCloseEnough && 
				Math.Abs(Bottom - aZone.Bottom) <= OCRConsts.PositionCloseEnough)
			{
				if (Right <= aZone.Left)
				{
					return ZoneLocationRelation.After;
				}
				else
				{
					return ZoneLocationRelation.Before;
				}
			}
			else
			{
				return ZoneLocationRelation.Unknown;
			}
		}

		#endregion

		#region Member Variables

		int m_Top;

		int m_Left;

		int m_Width;

		int m_Height;

		#endregion
	}

}
