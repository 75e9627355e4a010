/*
 * Holds the recognition configuration as a process-wide singleton created lazily under a lock. One
 * of the Initialize overloads must load the XML configuration, from the embedded resource or from
 * a file, before the Document, Keyword, Diagnostic, ResultAPI or data type lookups are used. Debug
 * and AutoZoning start from environment settings read when the instance is built. Data type
 * parameters, patterns and validations are picked out of the loaded configuration on each request.
 */
using System;
using System.Reflection;
using System.IO;
using System.Xml.Serialization;
using Intuit.Engine.FormRecognition.OCREngine;
using Intuit.Engine.FormRecognition.OCRShared;
using Intuit.Engine.FormRecognition.Recognition.Configuration;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;

namespace Intuit.Engine.FormRecognition.Recognition
{
  /// <summary>
  /// Provides access to the recognition configuration.
  /// </summary>
  public sealed class RecognitionConfig
  {
    /// <summary>
    /// Manifest resource name of the configuration embedded in this assembly.
    /// </summary>
    const string cDefaultConfiguration = "Intuit.Engine.FormRecognition.Recognition.Recognition.xml";

    static readonly object mLockObj = new object();
    static RecognitionConfig mInstance;

    /// <summary>
    /// Debug mode read from the environment once; while it is true, Debug reports true whatever is
    /// assigned.
    /// </summary>
    readonly private bool m_EnvironmentDebug;
    private bool mAutoZoning;

    RecognitionConfiguration mConfig = null;

    bool mDebug = false;

    private RecognitionConfig()
    {
      m_EnvironmentDebug = OCRUtil.DebugMode;
      mAutoZoning = OCRUtil.EnvironmentVariableAsBool("OCRAutoZoning");
    }

    public void Initialize()
    {
      Assembly exeAssembly = System.Reflection.Assembly.GetExecutingAssembly();

      string[] names = exeAssembly.GetManifestResourceNames();
      // The name is checked first, so a missing resource gives a clear message instead of a
      // failure when a StreamReader is built over a null stream.
      if (System.Array.IndexOf(names, cDefaultConfiguration) == -1)
      {
        throw new InvalidOperationException(string.Format("Could not locate recognition configuration : {0}!", cDefaultConfiguration));
      }

      StreamReader reader = new StreamReader(exeAssembly.GetManifestResourceStream(cDefaultConfiguration));
      LoadConfiguration(reader);
    }

    public void Initialize(string configFileName)
    {
      StreamReader reader = new StreamReader(configFileName);
      LoadConfiguration(reader);
    }

    public static RecognitionConfig Instance
    {
      get
      {
        // The lock ensures only one instance is created when several threads read this at once; it
        // is taken on every read, even after creation.
        lock (mLockObj)
        {
          if (mInstance == null)
          {
            mInstance = new RecognitionConfig();
          }
          return mInstance;
        }
      }
    }

    public bool Debug
    {
      get
      {
        // Either the environment or the setter can switch debugging on; assigning false changes
        // nothing while the environment flag is true.
        return mDebug || m_EnvironmentDebug;
      }
      set
      {
        mDebug = value;
      }
    }

    public bool AutoZoning
    {
      get { return mAutoZoning; }
      set { mAutoZoning = value; }
    }

    public DocumentConfiguration Document
    {
      get { return mConfig.Document; }
    }

    public KeywordConfiguration Keyword
    {
      get { return mConfig.Keyword; }
    }

    public DiagnosticConfiguration Diagnostic
    {
      get { return mConfig.Diagnostic; }
    }

    /// <summary>
    /// Returns the first data type configuration with the given name, or null when none matches.
    /// </summary>
    public DataTypeConfiguration this[RuleDataType name]
    {
      get 
      {
        DataTypeConfiguration dtc = null;
        foreach ( DataTypeConfiguration dt in mConfig.DataTypes )
        {
          if ( dt.Name == name )
          {
            dtc = dt;
            break;
          }
        }
        return dtc;
      }
    }

    public string DataTypeParameter(RuleDataType name, string paramName)
    {
      string paramValue = string.Empty;

      DataTypeConfiguration dtc = this[name];
      if ( dtc != null )
      {
        foreach ( ParameterConfiguration param in dtc.Parameters )
        {
          // Parameter names match without regard to letter case. The first match wins, and an
          // unknown type or name yields an empty string.
          if ( param.Name.ToLower() == paramName.ToLower() )
          {
            paramValue = param.Value;
            break;
          }
        }
      }
      return paramValue;
    }

    public DataPatternRuleCollection DataTypePatterns(RuleDataType name, RulePatternType patternType)
    {
      DataPatternRuleCollection patterns = new DataPatternRuleCollection();

      DataTypeConfiguration dtc = this[name];
      if ( dtc != null )
      {
        foreach( DataPatternRule pattern in dtc.Patterns )
        {
          // Only patterns of the requested type are copied, and an unknown data type yields an
          // empty collection.
          if ( pattern.Type == patternType )
            patterns.Add(pattern);
        }
      }
      return patterns;
    }

    public DataValidateRuleCollection DataTypeValidations(RuleDataType name)
    {
      DataValidateRuleCollection data = new DataValidateRuleCollection();

      DataTypeConfiguration dtc = this[name];
      if ( dtc != null )
      {
        data.CopyFrom(dtc.Validates, true);
      }
      return data;
    }

    public OCRResultAPI ResultAPI
    {
      get { return mConfig.ResultAPI; }
    }


    #region Private Helper functions

    private void LoadConfiguration(System.IO.StreamReader reader)
    {
      try
      {
        XmlSerializer serializer = new XmlSerializer(typeof(RecognitionConfiguration));
        // mConfig is cleared before deserializing, so a failed load leaves it null instead of
        // keeping the previous configuration.
        mConfig = null;
        mConfig = serializer.Deserialize(reader) as RecognitionConfiguration;
      }
      finally
      {
        // The reader is closed whether or not deserializing succeeds.
        reader.Close();
      }
    }
    #endregion
  }
}
