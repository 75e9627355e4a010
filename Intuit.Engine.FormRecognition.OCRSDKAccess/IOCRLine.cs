using System;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    /// <summary>
    /// A ruled line removed from a page.
    /// </summary>
    public interface IOCRLine
    {
        int StartX { get; }

        int StartY { get; }

        int EndX { get; }

        int EndY { get; }

        int Width { get; }
    }
}
