using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    public interface IOCRCharacters : IEnumerable
    {
        /// <summary>
        /// The letters of the zone as one string.
        /// </summary>
        string Text { get; }

        int Count { get; }

        IOCRCharacter this[int indx] { get; }
    }
}
