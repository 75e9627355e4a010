using System;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    /// <summary>
    /// Size and resolution of a page image; the resolution is never 0.
    /// </summary>
    public interface IOCRImage
    {
        int DPIX { get; }

        int DPIY { get; }

        int Width { get; }

        int Height { get; }
    }
}
