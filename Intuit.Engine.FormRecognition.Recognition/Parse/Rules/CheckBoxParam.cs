/*
 * Holds checkbox detection settings as XML attributes named after their properties, with no logic
 * of its own; ReferenceName is the key that CheckBoxParamCollection.Find matches without regard to
 * case.
 */
using System.Xml.Serialization;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Rules
{
  public class CheckBoxParam
  {
    public const string ElementName = "Checkbox";

    /// <summary>
    /// None of these carry a DefaultValue, so every one is written out, 0 included; a non-integer
    /// number in an integer attribute makes deserialization fail.
    /// </summary>
    private int mHorizontalWindowSizeX;
    private int mHorizontalWindowSizeY;
    private int mMaximumLineLength;
    private double mFillPercentage;
    private int mCheckboxArea;
    private int mCheckboxAreaTolerance;
    private int mCheckboxRatio;
    private int mCheckboxRatiolTolerance;
    /// <summary>
    /// Starts empty rather than null, so an unnamed entry is still written, as an empty
    /// ReferenceName attribute.
    /// </summary>
    private string mReferenceName = string.Empty;

    [XmlAttribute]
    public string ReferenceName
    {
      get { return mReferenceName; }
      set { mReferenceName = value; }
    }
    [XmlAttribute]
    public int HorizontalWindowSizeX
    {
      get { return this.mHorizontalWindowSizeX; }
      set { this.mHorizontalWindowSizeX = value; }
    }
    [XmlAttribute]
    public int HorizontalWindowSizeY
    {
      get { return this.mHorizontalWindowSizeY; }
      set { this.mHorizontalWindowSizeY = value; }
    }
    [XmlAttribute]
    public int MaximumLineLength
    {
      get { return this.mMaximumLineLength; }
      set { this.mMaximumLineLength = value; }
    }
    /// <summary>
    /// The only fractional setting; no range is enforced here.
    /// </summary>
    [XmlAttribute]
    public double FillPercentage
    {
      get { return this.mFillPercentage; }
      set { this.mFillPercentage = value; }
    }
    [XmlAttribute]
    public int CheckboxArea
    {
      get { return this.mCheckboxArea; }
      set { this.mCheckboxArea = value; }
    }
    [XmlAttribute]
    public int CheckboxAreaTolerance
    {
      get { return this.mCheckboxAreaTolerance; }
      set { this.mCheckboxAreaTolerance = value; }
    }
    [XmlAttribute]
    public int CheckboxRatio
    {
      get { return this.mCheckboxRatio; }
      set { this.mCheckboxRatio = value; }
    }
    [XmlAttribute]
    public int CheckboxRatiolTolerance
    {
      get { return this.mCheckboxRatiolTolerance; }
      set { this.mCheckboxRatiolTolerance = value; }
    }

  }
}
