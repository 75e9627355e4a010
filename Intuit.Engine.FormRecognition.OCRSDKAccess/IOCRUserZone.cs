using System;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    /// <summary>
    /// A zone set on the page before recognition.
    /// </summary>
    public interface IOCRUserZone
    {
        bool IsFlowType { get; }

        int Left { get; }

        int Top { get; }

        int Right { get; }

        int Bottom { get; }

        int Width { get; }

        int Height { get; }
    }
}
