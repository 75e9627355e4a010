/*
 * Declares four zone search directions, listed as Down, Right, Up, Left.
 */
namespace Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo
{
    public enum ZoneSearchDirection
    {
        /// <summary>
        /// Down has value zero, so it is the default for an unassigned direction.
        /// </summary>
        Down,
        Right,
        Up,
        Left,
    }
}
