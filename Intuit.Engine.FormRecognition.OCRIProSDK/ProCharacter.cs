/*
 * Adapts one recognized character from the engine to IOCRCharacter. Each property reads the
 * wrapped engine character when it is accessed, so nothing is cached.
 */
using System;

using Intuit.Engine.FormRecognition.OCRSDKAccess;

using Iproplus = IProPlus;

namespace Intuit.Engine.FormRecognition.OCRIProSDK
{
    public class ProCharacter : IOCRCharacter
    {
        private Iproplus.Character mChar;

        /// <summary>
        /// ctor
        /// </summary>
        public ProCharacter(Iproplus.Character ocrChar)
        {
            mChar = ocrChar;
        }

        #region IOCRCharacter Implementation

        public char CharValue
        {
            // Convert.ToChar throws OverflowException for a code that cannot be represented as a
            // char.
            get { return Convert.ToChar(mChar.Code); }
        }

        public int ASCIIValue
        {
            get { return mChar.Code; }
        }

        public char[] Guesses
        {
            get
            {
                // The 'as' cast gives null when the guesses are not returned as a char array, so
                // callers can receive null.
                return mChar.GetGuesses() as char[];
            }
        }

        public int Left
        {
            get
            {
                return mChar.left;
            }
        }

        public int Confidence
        {
            get { return mChar.Confidence; }
        }

        public double PointSize
        {
            get { return mChar.FontSize; }
        }

        public int Top
        {
            get { return mChar.top; }
        }

        public int Right
        {
            get
            {
                // Right and Bottom are inclusive edges. For example, left 10 and width 5 cover
                // pixels 10 through 14, so Right is 14.
                return (mChar.left + this.Width - 1);
            }
        }

        public int Bottom
        {
            get
            {
                return mChar.top + this.Height - 1;
            }
        }

        public int Width
        {
            get { return mChar.Width; }
        }

        public int Height
        {
            get { return mChar.Height; }
        }

        #endregion
    }
}
