/*
 * RecAPI page step, which builds results through the XML loader whatever ResultAPI is configured.
 * Zones come from ZoneMaker when AutoZoning is on, or else from the engine's LocateZones; if that
 * step fails, the page gets no zones and is not recognized. Flow-type user zones are then copied
 * into the collection and the page is recognized. With Debug on, the zone template and a simple
 * XML dump are saved to the temp directory.
 */
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo;
using System.IO;
namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
    public class OCRProcessFormRecAPI : OCRProcessForm
    {
        protected override RecInfoLoader CreateRecInfoLoader()
        {
            return new RecInfoXMLLoader();
        }
        protected override void ProcessImagePage(IOCRPage ocrPage, OriginalZoneCollection oZones)
        {
            if (!this.CreateZones(ocrPage))
            {
                RecognitionProgress.PageOCRPercentage = 95;
                return;
            }
            RecognitionProgress.PageOCRPercentage = 25;
            this.LoadUserZones(ocrPage, oZones);
            RecognitionProgress.PageOCRPercentage = 55;
            int pageNumber = ocrPage.PageNumber + 1;
            if (RecognitionConfig.Instance.Debug)
            {
                string zoneFilename = string.Format("{0}{1}-reczone.zon", Path.GetTempPath(), pageNumber);
                ocrPage.SaveZoneTemplate(zoneFilename);
            }
            RecognitionProgress.PageOCRPercentage = 75;
            ocrPage.Recognize();
            RecognitionProgress.PageOCRPercentage = 95;
            if (RecognitionConfig.Instance.Debug)
            {
                // Named with the one-based page number and the source image's base name.
                string xmlFile = string.Format("{0}{1}-{2}simple.xml", Path.GetTempPath(), pageNumber, Path.GetFileNameWithoutExtension(base.ImageFilename));
                ocrPage.ConvertToXml(xmlFile);
            }
        }
        /// <summary>
        /// With AutoZoning, success means the page is valid after ZoneMaker runs; otherwise the
        /// result is LocateZones' own return value.
        /// </summary>
        private bool CreateZones(IOCRPage ocrPage)
        {
            if (RecognitionConfig.Instance.AutoZoning)
            {
                ZoneMaker zoneMaker = new ZoneMaker();
                zoneMaker.CreateZones(ocrPage);
            }
            else
            {
                return ocrPage.LocateZones();
            }
            return ocrPage.IsValidPage();
        }
        /// <summary>
        /// Zones of any other type are skipped; positions are stored exactly as the engine reports
        /// them.
        /// </summary>
        private void LoadUserZones(IOCRPage ocrPage, OriginalZoneCollection oZones)
        {
            foreach (IOCRUserZone userZone in ocrPage.UserZones)
            {
                if (userZone.IsFlowType)
                {
                    OriginalZone o = new OriginalZone(userZone.Left, userZone.Top, userZone.Width, userZone.Height);
                    oZones.Add(o);
                }
            }
        }
    }
}
