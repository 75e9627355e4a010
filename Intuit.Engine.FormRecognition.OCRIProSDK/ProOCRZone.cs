/*
 * Wraps one OCR zone of a page, chosen by index, as an IOCRZone. The zone object is looked up once
 * in the constructor, but characters are requested from the page by the same index each time
 * Characters is read.
 */
using System;

using Intuit.Engine.FormRecognition.OCRSDKAccess;

using Iproplus = IProPlus;

namespace Intuit.Engine.FormRecognition.OCRIProSDK
{
    public class ProOCRZone : IOCRZone
    {
        private Iproplus.Page mPage;
        private Iproplus.OCRZone mOCRZone;
        /// <summary>
        /// The index is kept because characters are fetched from the page by zone index, not from
        /// the zone object.
        /// </summary>
        private int mZoneIndex;

        public ProOCRZone(Iproplus.Page page, int zoneIndex)
        {
            if (null == page)
            {
                throw new ArgumentNullException("page");
            }
            mPage = page;
            mZoneIndex = zoneIndex;
            mOCRZone = page.OCRZones[zoneIndex];
        }

        public IOCRCharacters Characters
        {
            get { return new ProCharacters(mPage.get_Characters(mZoneIndex, null)); }
        }

        public bool IsFlowType
        {
            get { return mOCRZone.Type == Iproplus.tagZONETYPE.ZT_FLOW; }
        }

        private Iproplus.IPRORECT GetRect()
        {
            // A bounding box exists here only for one-rectangle zones. With 0 or 2 rectangles,
            // every edge and size getter throws InvalidOperationException, while AreaCount still
            // returns the count.
            if (mOCRZone.RectCount != 1)
            {
                throw new System.InvalidOperationException(string.Format("{0} is an invalid number of zone rectangles.", mOCRZone.RectCount));
            }
            return mOCRZone.get_Rect(0);
        }

        public int AreaCount
        {
            get
            {
                return mOCRZone.RectCount;
            }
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
                // This is an inclusive edge: left 100 and width 50 give Right 149. GetRect runs
                // twice, so the rectangle-count check repeats on each call.
                return GetRect().left + GetRect().Width - 1;
            }
        }

        public int Bottom
        {
            get
            {
                return GetRect().top + GetRect().Height - 1;
            }
        }

        public int Width
        {
            get { return GetRect().Width; }
        }

        public int Height
        {
            get { return GetRect().Height; }
        }
    }
}
