/*
 * IPro page step: ZoneMaker zones the page, and a valid page has each flow-type user zone copied
 * into the collection as left, top, width and height, then is recognized. An invalid page gets no
 * zones and no recognition, and progress jumps straight to 95.
 */
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo;
namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
    public class OCRProcessFormIPro : OCRProcessForm
    {
        protected override void ProcessImagePage(IOCRPage ocrPage, OriginalZoneCollection oZones)
        {
            ZoneMaker zoneMaker = new ZoneMaker();
            zoneMaker.CreateZones(ocrPage);
            if (!ocrPage.IsValidPage())
            {
                RecognitionProgress.PageOCRPercentage = 95;
                return;
            }
            RecognitionProgress.PageOCRPercentage = 65;
            foreach (IOCRUserZone userZone in ocrPage.UserZones)
            {
                if (userZone.IsFlowType)
                {
                    OriginalZone o = new OriginalZone(userZone.Left, userZone.Top, userZone.Width, userZone.Height);
                    oZones.Add(o);
                }
            }
            RecognitionProgress.PageOCRPercentage = 75;
            ocrPage.Recognize();
            RecognitionProgress.PageOCRPercentage = 95;
        }
    }
}
