/*
 * An indexed, enumerable list of the zones that recognition found on a page.
 */
using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    public interface IOCRZones : IEnumerable
    {
        int Count { get; }

        IOCRZone this[int indx] { get; }
    }
}
