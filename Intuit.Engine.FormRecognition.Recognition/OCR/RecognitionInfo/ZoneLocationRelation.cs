namespace Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo
{
    /// <summary>
    /// Defines the spatial relationship between two zones
    /// with the given points and dimensions
    /// </summary>
    public enum ZoneLocationRelation
    {
        /// <summary>
        /// Immediately variants mean adjacent with no zone in between.
        /// </summary>
        Before,
        After,
        Above,
        Below,
        Overlap,
        ImmediatelyBefore,
        ImmediatelyAfter,
        ImmediatelyAbove,
        ImmediatelyBelow,
        /// <summary>
        /// Returned when no relation can be worked out.
        /// </summary>
        Unknown
    }
}
