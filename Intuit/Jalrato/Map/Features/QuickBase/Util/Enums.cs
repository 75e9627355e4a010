namespace Intuit.Jalrato.Map.Features.QuickBase.Util {
  using System;
  /// <summary>
  /// This enum defines the processing options for a 'doquery' verb
  /// 'nvw' = no view to get a default table otherwise you may specify
  /// your own table.
  /// </summary>
  [Flags]
    public enum DoQueryOptions {

    ///<summary>
    /// Use no view (default record set)
    ///</summary>
    nvw     = 0x01,

    ///<summary>
    /// Echo the set of ascending sorted fields
    ///</summary>
    sortorder_A = 0x02,

    ///<summary>
    /// Echo the set of descending sorted fields
    ///</summary>
    sortorder_D = 0x04
  }
  /// <summary>
  /// This enum expresses the permission levels for users in a Quickbase application.
  /// none = no permisson
  /// any = user can modify any
  /// own = user can only modify own records
  /// </summary>
  public enum PermissionLevel {
    ///<summary>
    /// No permission was recorded for this user
    ///</summary>
    none    = 0x0000,
    ///<summary>
    /// User can modify any record
    ///</summary>
    any     = 0x0001,
    ///<summary>
    /// User can only modify own records
    ///</summary>
    own     = 0x0002
  }
  /// <summary>
  /// The output format(s) available for user defined queries.
  /// </summary>
  public enum QueryOutputFormat {
    /// <summary>
    /// Flat format sends full text data.  The xml string uses character
    /// offsets to chunk the data down.
    /// </summary>
    Flat,
    /// <summary>
    /// Structured format sends a data structure expressing the queried data.
    /// </summary>
    Structured
    }
  /// <summary>
  /// These options are the available output options.  They are used with a
  /// logical or.  eg. GenResultTableOptions.phd | GenResultTableOptions.abs
  /// </summary>
  [Flags]
  public enum GenResultTableOptions {
    ///<summary> No Details</summary>
    ned = 0x0001,
    ///<summary> No View</summary>
    nvw = 0x0002,
    ///<summary> Plain Html Document</summary>
    phd = 0x0004,
    ///<summary> Abbreviated results</summary>
    abs = 0x0010,
    ///<summary> Comma separated values</summary>
    csv = 0x0020,
    ///<summary> Tab separated values</summary>
    tsv = 0x0040,
    ///<summary>Sort results in ascending order</summary>
    sortorder_A  = 0x0080,
    ///<summary>Sort results in desending order</summary>
    sortorder_D = 0x0100,

  }

  /// <summary>
  /// This enum is used to indicate that the content of this field is a formula
  /// evaluation or the result of a lookup to a child table.
  /// </summary>
  public enum FieldMode {
    /// <summary>
    /// The content of this field is what it appears to be.
    /// </summary>
    Standard,
    /// <summary>
    /// The content of this field is _not_ what it appears to be.  It
    /// instead is the result of a formula evaluation.
    /// </summary>
    Formula,
    /// <summary>
    /// The content of this field is _not_ what it appears to be.  It
    /// instead is the result of a lookup on a child table.
    /// </summary>
    Lookup
    };
    /// <summary>
    /// This enum describes the datatype of a field in TableBase.FIELDS.
    /// </summary>
  public enum FieldType {
    /// <summary> a checkbox</summary>
    Checkbox,
    /// <summary> Doubliked text field</summary>
    Dblink,
    /// <summary> A date field</summary>
    Date,
    /// <summary> A duration time field</summary>
    Duration,
    /// <summary> An Email address field</summary>
    Email,
    /// <summary> File attachment</summary>
    File,
    /// <summary> A float field</summary>
    Float,
    /// <summary> A Currency field</summary>
    Currency,
    /// <summary> A Rating field - 1 thru 9</summary>
    Rating,
    /// <summary> A telephone number field</summary>
    Phone,
    /// <summary> A text field</summary>
    Text,
    /// <summary> Time of day field</summary>
    Timeofday,
    /// <summary> URL field</summary>
    Url
    }
}
