using System;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    /// <summary>
    /// A zone the OCR recognized, with its letters.
    /// </summary>
    public interface IOCRZone
    {
        IOCRCharacters Characters { get; }

        bool IsFlowType { get; }

        int AreaCount { get; }

        int Left { get; }

        int Top { get; }

        int Right { get; }

        int Bottom { get; }

        int Width { get; }

        int Height { get; }
    }
}
