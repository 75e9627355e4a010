/*
 * Reads a page's image size and resolution once at construction through kRecGetImgInfo for image
 * index 1, then serves Width, Height and DPI from that cached struct.
 */
using ScanSoft.OmniPage.CSDK;
using Intuit.Engine.FormRecognition.OCRSDKAccess;

namespace Intuit.Engine.FormRecognition.OCRRecAPISDK
{
	public class RecImage : IOCRImage
	{
		#region private members
		int mImageHandle;
		int mPageHandle;
		int mPageIndex;
		IMG_INFO mImageInfo;
		#endregion

		#region constructor
		public RecImage(int imgHandle, int pageIndex, int pageHandle) 
		{
			mImageHandle = imgHandle;
			mPageHandle = pageHandle;
			mPageIndex = pageIndex;

			// A failing call throws here, so no RecImage exists without its info; later changes to
			// the page are not reflected.
			RAPI.SafeAPICall(RecAPI.kRecGetImgInfo(RAPI.SID, this.mPageHandle, (IMAGEINDEX)1, ref this.mImageInfo), "Getting image info.");
		}
		#endregion

		#region IOCRImage Members
		public int Width
		{
			get { return this.mImageInfo.Size.cx; }
		}

		public int DPIY
		{
			get { return this.mImageInfo.DPI.cy; }
		}

		public int Height
		{
			get { return this.mImageInfo.Size.cy; }
		}

		public int DPIX
		{
			get { return this.mImageInfo.DPI.cx; }
		}
		#endregion
	}
}
