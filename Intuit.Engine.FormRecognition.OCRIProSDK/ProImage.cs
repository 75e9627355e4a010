/*
 * Reports the resolution and pixel size of a page's image through IOCRImage, reading each value
 * from the page's image info on every access.
 */
using System;

using Intuit.Engine.FormRecognition.OCRSDKAccess;

using Iproplus = IProPlus;

namespace Intuit.Engine.FormRecognition.OCRIProSDK
{
    public class ProImage : IOCRImage
    {
        private Iproplus.Page mPage;

        public ProImage(Iproplus.Page page)
        {
            // Because null is rejected here, the getters below can use the page without checks.
            if (null == page)
            {
                throw new ArgumentNullException("page");
            }
            mPage = page;
        }

        public int DPIX
        {
            get { return mPage.Image.ImageInfo.DPIX; }
        }

        public int DPIY
        {
            get { return mPage.Image.ImageInfo.DPIY; }
        }

        public int Width
        {
            get { return mPage.Image.ImageInfo.Width; }
        }

        public int Height
        {
            get { return mPage.Image.ImageInfo.Height; }
        }
    }
}
