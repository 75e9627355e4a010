using System;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    /// <summary>
    /// One page of a document, its zones and its recognized text.
    /// </summary>
    public interface IOCRPage : IDisposable
    {
        /// <summary>
        /// Zero-based.
        /// </summary>
        int PageNumber { get; }

        bool IsValidPage();

        IOCRImage Image { get; }

        IOCRZones OCRZones { get; }

        IOCRUserZones UserZones { get; }

        void ClearUserZones();

        void CreateUserZone(int left, int top, int right, int bottom, ZoneCreationType zoneType);

        bool LocateZones();

        bool Recognize();

        /// <summary>
        /// Writes the recognized text, zones and letters as XML.
        /// </summary>
        void ConvertToXml(string filename);

        /// <summary>
        /// Erases the ruled lines of the page and returns them.
        /// </summary>
        IOCRLines RemoveLines();

        void SaveZoneTemplate(string filename);

        void SaveImage(ImageType imgType, string filename);

        void SaveBWImage(ImageType imgType, string filename);

        void SaveImageArea(ImageType imgType, string filename, int left, int top, int right, int bottom);

        void CreateFormTemplate();

        void SaveFormTemplate(string filename);

        void ApplyFormTemplate(string filename);
    }
}
