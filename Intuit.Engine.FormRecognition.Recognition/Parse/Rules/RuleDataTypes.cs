using System;
using Intuit.Engine.FormRecognition.Recognition;
using Intuit.Engine.FormRecognition.Recognition.OCR;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
    /// <summary>
    /// Specifies the RuleDataType to enforce, such as source data
    /// expected as character, numeric, alphanumeric, etc.
    /// </summary>
    public enum RuleDataType
    {
        /// <summary>
        /// Default applies no type-specific checks.
        /// </summary>
        Default,
        Text,
        Numeric,
        Boolean,
        Date,
        Year,
        Address,
        City,
        State,
        Zip,
        Country,
        Name,
        FirstName,
        LastName,
        NameSuffix,
        SSN, // Ex. 123-45-6789
        EIN, // Employer Identification Number
        StateID, // Driver's license number
        Phone, // Ex (555) 555-5555
        Expression,
    }

    /// <summary>
    /// The rule type for pattern matching/data extraction
    /// </summary>
    public enum RulePatternType
    {
        /// <summary>
        /// Extract only finds data, while the other two also change what they match.
        /// </summary>
        Extract, // Look for matching patterns in source data
        Transform, // Match criteria then transform data in same manner
        Substitution // Match criteria then substitute data with a value
    }

    /// <summary>
    /// The options for extended searching beyond coordinates, such as by pattern only
    /// </summary>
    public enum RuleExtendedSearch
    {
        None,
        PatternOnly
    }

    /// <summary>
    /// The comparison operators can use for testing source data against a rule
    /// </summary>
    public enum RuleCompareType
    {
        Equal,
        NotEqual,
        StartsWith,
        EndsWith,
        Contains,
        /// <summary>
        /// Expression compares with a pattern rather than literal text.
        /// </summary>
        Expression
    }

    /// <summary>
    /// The options for entity and/or issuer identification
    /// </summary>
    public enum RuleIdentifies
    {
        None,
        EntityID,
        EntityName,
        IssuerID,
        IssuerName
    }

    /// <summary>
    /// The logical operators to use
    /// </summary>
    public enum RuleLogical
    {
        /// <summary>
        /// Lower-case names are the values as written, so parsing them from text is case sensitive.
        /// </summary>
        and,
        or,
    }

    public enum RuleMatchResolve
    {
        /// <summary>
        /// Decides which match wins when a pattern matches more than once.
        /// </summary>
        Default,
        RightToLeft,
        Shortest,
        Longest,
    }

    public enum RuleReferenceType
    {
        /// <summary>
        /// Picks the kind of element GetReferenceElement looks up by name.
        /// </summary>
        DataDelimiter,
        CheckBox
    }

    /// <summary>
    /// The types of validation that can be performed
    /// </summary>
     public enum RuleValidateType
    {
            /// <summary>
            /// Range needs both bounds, while Length checks the character count rather than the
            /// value.
            /// </summary>
            Value,
            Equal,
            GreaterThan,
            LessThan,
            Range,
            Length
    }


     /// <summary>
     /// Values work as bit flags: MultiLine is 1, MultiZoned is 2, so both combined give 3.
     /// </summary>
     public enum RuleZoneType
    {
        /// <summary>
        /// Process as a standard bounded rectangle.
        /// </summary>
        Simple = 0,

        /// <summary>
        /// Multiple match rules will be treated as a one bounded rectangle containing a above data.
        /// </summary>
        MultiZoned = 2,

        /// <summary>
        /// Process as a unbounded form, where bounding area is extended to the edge of the form on all sides.
        /// </summary>
        MultiLine = 1,

        /// <summary>
        /// Equals MultiZoned | MultiLine; keep the values of those two members as they are or this
        /// stops matching.
        /// </summary>
        MultiZonedOrMultiLine = 3

    }

    /// <summary>
    /// Rule Location options.  Defines where data is located rel
    /// to a rule
    /// </summary>
    public enum RuleDataLocation
    {
        Above,
        Below,
        LeftOf,
        RightOf,
        /// <summary>
        /// Combined locations require both conditions to hold at once.
        /// </summary>
        BelowAndRightOf,
        AboveAndLeftOf
    }
}
