/*
 * Exposes an engine user zone's type and bounds. Each bound is read through GetRect, which throws
 * unless the zone has exactly one rectangle. Right and Bottom are inclusive edges.
 */
using System;

using Intuit.Engine.FormRecognition.OCRSDKAccess;

namespace Intuit.Engine.FormRecognition.OCRIProSDK
{
	public class ProUserZone:IOCRUserZone
	{
		private IProPlus.UserZone mZone;
		
		public ProUserZone(IProPlus.UserZone zone)
		{
			mZone = zone;
		}

		public bool IsFlowType
		{
			get
			{
				return mZone.Type == IProPlus.tagZONETYPE.ZT_FLOW;
			}
		}

		private IProPlus.IPRORECT GetRect()
		{
			if ( mZone.RectCount != 1 )
			{
				throw new InvalidOperationException( String.Format( "{0} is an invalid number of zone rectangles.", mZone.RectCount ) );
			}

			return mZone.get_Rect(0);
		}

		public int Left
		{
			get
			{
				return GetRect().left;
			}
		}

		public int Top
		{
			get
			{
				return GetRect().top;
			}
		}

		public int Right
		{
			get
			{
				// The last column inside the zone: left 10 and width 5 give 14.
				return GetRect().left + GetRect().Width - 1;
			}
		}

		public int Bottom
		{
			get
			{
				// The last row inside the zone: top 20 and height 3 give 22.
				return GetRect().top + GetRect().Height - 1;
			}
		}

		public int Width
		{
			get
			{
				return GetRect().Width;
			}
		}

		public int Height
		{
			get
			{
				return GetRect().Height;
			}
		}
	}
}
