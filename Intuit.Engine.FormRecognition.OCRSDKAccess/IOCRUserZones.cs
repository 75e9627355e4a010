/*
 * An indexed, enumerable list of the zones set on a page before recognition.
 */
using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    public interface IOCRUserZones : IEnumerable
    {
        int Count { get; }

        IOCRUserZone this[int indx] { get; }
    }
}
