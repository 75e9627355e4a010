/*
 * Holds the user-facing diagnostic texts as string constants meant for String.Format. In most of
 * them {0} takes a field's text or a file name, and UnrecognizedFormPage also takes {1}. The class
 * carries no state, and the constants are reached through the type name.
 */
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
  //Centralize all textual strings localization
  public class DiagMessage
  {
    //useful for locallized messaged, replacing {0} with field text
    public const string FieldNotFound = "We could not find {0} on this document. Please enter the information from your document into the correct input field.";
    /// <summary>
    /// Like every constant here, this value is copied into calling assemblies at compile time, so
    /// an edit reaches them only after they are rebuilt.
    /// </summary>
    public const string DescriptorNotFound = "Please verify for {0} that there is no description to accompany this value.";
    public const string DataNotValid = "Please verify the information for {0}. The information pulled from the source document was unusual data.";
    public const string DescriptorNotValid = "Please verify the information for {0}. The description information pulled from the source document was unusual data.";
    /// <summary>
    /// {0} is the image file name.
    /// </summary>
    public const string NoFormIdentified = "The program did not recognize the document in the image file {0}.";
    /// <summary>
    /// {0} is the page and {1} is the file.
    /// </summary>
    public const string UnrecognizedFormPage = "The program did not recognize the page {0} of the file {1} as a valid document.";
    public const string FieldWasBlank = "The program did not recognize the information in the field {0}. The line on the source document was blank.";
    public const string FieldModified = "The program modified the information in the field {0}";
    public const string CityThreshold = "The program did not fully recognize the information in the field {0}. The City line on the source document may includes part of the street address.";
    public const string CityStateCombined = "The program did not fully recognize the information in the field {0}. The City line on the source document may includes part of the state information.";
    public const string AddressCityCombined = "The program did not fully recognize the information in the field {0}. The street address line on the source document may includes city, state, or zip code information.";
    public const string InvalidExpression = "Field {0} had an invalid data extraction expression specified.";
    /// <summary>
    /// Has no placeholder and embeds \r\n line breaks, so it can be shown without formatting.
    /// </summary>
    public const string LowQualityForm = "The program is unable to accurately recognize the data on this form.  Reasons may include:\r\n\r\nScan resolution should be 300 dots per inch (dpi).\r\nClean, original documents provide the best results.\r\nThe document format from this vendor may not be supported.\r\n\r\nPlease review all fields for accuracy and edit as necessary.";
    public const string KeywordSuspect = "The program did not recognize the label in the field {0} and had to interpret the information from the source document. \r\nPlease compare your source document to the information in the program and verify the data is correct.";
    public const string ExpectedRelatedData = "Please verify the information for {0}. The information pulled from the source document did not match related data as expected.";

    /// <summary>
    /// Instances hold nothing, so creating one serves no purpose beyond reaching the type.
    /// </summary>
    public DiagMessage()
    {
    }
  }
};
