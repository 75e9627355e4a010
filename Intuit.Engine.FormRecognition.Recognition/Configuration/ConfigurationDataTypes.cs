namespace Intuit.Engine.FormRecognition.Recognition.Configuration
{
    /// <summary>
    /// Specifies how entities are organized
    /// </summary>
    public enum EntityOrganization
    {
        /// <summary>
        /// Group and Unique differ in how many entities a form may hold.
        /// </summary>
        GroupUndefined,
        UniqueUndefined,
        PrimaryEntity
    }

    /// <summary>
    /// Specifies the API used to deliver OCR results
    /// </summary>
    public enum OCRResultAPI
    {
        /// <summary>
        /// Selects which result format the OCR output is read from.
        /// </summary>
        IPro,
        SimpleXml
    }
}
