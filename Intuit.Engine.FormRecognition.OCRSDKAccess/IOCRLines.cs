/*
 * An indexed, enumerable list of the ruled lines that a page's RemoveLines returns.
 */
using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    public interface IOCRLines : IEnumerable
    {
        int Count { get; }

        IOCRLine this[int indx] { get; }
    }
}
