/*
 * Carries one delimiter string, serialized as the text content of its element rather than as an
 * attribute; it starts empty, never null.
 */
using System.Xml.Serialization;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
  public class DataDelimitRule
  {
    public const string ElementName = "Delimiter";

    private string mValue = string.Empty;

    public DataDelimitRule()
    {
    }
    [XmlText]
    public string Value
    {
      get { return mValue; }
      set { mValue = value; }
    }

  }

}
