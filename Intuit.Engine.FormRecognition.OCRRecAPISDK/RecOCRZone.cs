/*
 * Adapts one engine zone to IOCRZone. Geometry comes from the zone's bounding box, but GetRectZone
 * throws when the zone has more than one rectangle, so every position and size property fails for
 * such zones while AreaCount still works. Characters queries the engine on each access for letter
 * records and the choice string and wraps them in a new RecCharacters.
 */
using System;
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using ScanSoft.OmniPage.CSDK;

namespace Intuit.Engine.FormRecognition.OCRRecAPISDK
{
	public class RecOCRZone : IOCRZone
	{
		#region private members
		ZONE mZone;
		RECT[] mRects;
		int mPageHandle;

		private RECT GetRectZone()
		{
			// A zone with zero rectangles also passes and returns the bounding box.
			if (mRects.Length > 1)
				throw new InvalidOperationException(string.Format("{0} is an invalid number of zone rectangles.", mRects.Length));
			return mZone.rectBBox;
		}
		#endregion

		#region constructor
		public RecOCRZone(ZONE zone, RECT[] rects, int pageHandle)
		{
			mZone = zone;
			mRects = rects;
			mPageHandle = pageHandle;
		}
		#endregion

		#region IOCRZone Members
		public int Top
		{
			get { return GetRectZone().top; }
		}

		public int Bottom
		{
			get { return GetRectZone().bottom; }
		}

		public int Width
		{
			// Width is right minus left, so left 10 and right 20 give 10.
			get { return GetRectZone().right - GetRectZone().left; }
		}

		public int AreaCount
		{
			get { return mRects.Length; }
		}

		public int Right
		{
			get { return GetRectZone().right; }
		}

		public int Height
		{
			// Height is bottom minus top, so top 10 and bottom 20 give 10.
			get { return GetRectZone().bottom - GetRectZone().top; }
		}

		public int Left
		{
			get { return GetRectZone().left; }
		}

		public IOCRCharacters Characters
		{
			get 
			{
				LETTER[] letters = null;
				// The call gets only the page handle and image index, with no zone argument.
				RAPI.SafeAPICall(RecAPI.kRecGetLetters(this.mPageHandle, (IMAGEINDEX)1, ref letters), "Getting characters for zone.");
				char[] guesses = null;
				RAPI.SafeAPICall(RecAPI._kRecGetChoiceStr(mPageHandle, ref guesses), "Getting guesses for characters.");
				// Each read makes fresh engine calls, so callers should keep the result rather
				// than read it again.
				return new RecCharacters(letters, guesses);
			}
		}

		public bool IsFlowType
		{
			get { return mZone.type == ZONETYPE.ZT_FLOWTEXT; }
		}
		#endregion
	}
}
