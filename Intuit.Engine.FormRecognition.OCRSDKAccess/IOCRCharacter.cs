/*
 * A read-only contract in which every member is a getter. Callers can read a recognized letter's
 * value, its alternatives, its size and its position, but cannot change them.
 */
using System;

namespace Intuit.Engine.FormRecognition.OCRSDKAccess
{
    /// <summary>
    /// One recognized letter, its box and confidence.
    /// </summary>
    public interface IOCRCharacter
    {
        char CharValue { get; }

        int ASCIIValue { get; }

        char[] Guesses { get; }

        int Confidence { get; }

        double PointSize { get; }

        int Left { get; }

        int Top { get; }

        int Right { get; }

        int Bottom { get; }

        int Width { get; }

        int Height { get; }
    }
}
