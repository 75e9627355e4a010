/*
 * An indexed, enumerable list of a document's pages, which can be disposed like the document.
 */
using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    public interface IOCRPages : IEnumerable, IDisposable
    {
        int Count { get; }

        IOCRPage this[int indx] { get; }
    }
}
