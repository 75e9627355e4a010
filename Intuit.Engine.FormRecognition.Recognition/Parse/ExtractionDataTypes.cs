using System;
using Intuit.Engine.FormRecognition.Recognition;
using Intuit.Engine.FormRecognition.Recognition.OCR;
using Intuit.Engine.FormRecognition.Recognition.Parse;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
    /// <summary>
    /// Supplies the field collection on demand instead of holding it.
    /// </summary>
    public delegate DocumentFieldCollection GetDocumentFields();
    /// <summary>
    /// Resolves a named reference of the given type; the caller casts the result.
    /// </summary>
    public delegate Object GetReferenceElement(RuleReferenceType type, string name);

    /// <summary>
    /// Flags to drive extraction state
    /// </summary>
    [Flags]
    public enum ExtractionState
    {
        /// <summary>
        /// Powers of two so states can be OR'ed together, e.g. ZonesCombine | ZoneVertCombine = 48.
        /// </summary>
        None = 0,
        ExtendedSearch = 1,
        LastExtraction = 2,
        PatternOnlySearch = 4,
        ZoneLookAround = 8,
        ZonesCombine = 16,
        ZoneVertCombine = 32,
        ZoneHorzCombine = 64,
        /// <summary>
        /// Set when zone data was found but may not be reliable.
        /// </summary>
        ZoneDataSuspect = 128,
    }

        /// <summary>
        /// Data extraction status types to assign to a field
        /// </summary>
    public enum DataExtractStatusType
    {
        /// <summary>
        /// Also powers of two, so a field can carry several statuses at once, e.g. Blank |
        /// DataNotValid = 257.
        /// </summary>
        None = 0,
        Blank = 1,
        DataModified = 2,
        CityThreshold = 4,
        DescriptorExpected = 8,
        DescriptorNotValid = 16,
        InvalidExpression = 32,
        CityStateCombined = 64,
        AddressCityCombined = 128,
        DataNotValid = 256,
    }


    /// <summary>
    /// Validity types for a zone diagnostic
    /// </summary>
    public enum DiagnosticApplicableTo
    {
        Field,
        Descriptor,
        FieldAndDescriptor,
        Form
    }

        /// <summary>
    /// Validity types for a zone diagnostic
    /// </summary>
    public enum DiagnosticType
    {
        Error,
        Warning,
        Information,
        CustomValidation
    }
}
