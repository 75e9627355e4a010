using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

namespace Intuit.Jalrato.Map.Features.QuickBase.Util
{
    /// <summary>
    /// These are the members every request shares. Members left null are omitted by XmlSerializer,
    /// so only the credentials in use are sent.
    /// </summary>
    public class CommonApiInput
    {
        /// <summary>
        /// action and dbid are excluded from the serialized XML body.
        /// </summary>
        [XmlIgnore]
        public string action;

        [XmlIgnore]
        public string dbid;

        public string username;
        public string password;
        public string ticket;
        public string udata;
        public string rdr;

        public CommonApiInput()
        {
        }   // end CommonApiInput()

        public CommonApiInput(string action)
        {
            this.action = action;
        }   // end CommonApiInput(string)

        public CommonApiInput(string action, string ticket) : this(action)
        {
            this.ticket = ticket;
        }   // end CommonApiInput(string, string)

        public CommonApiInput(string action, string ticket, string dbid)
            : this(action, ticket)
        {
            this.dbid = dbid;
        }   // end CommonApiInput(string, string, string)

    }   // end CommonApiInput

    /// <summary>
    /// These are the members every reply shares. errcode and errtext describe the outcome, and
    /// QuickBaseException carries them when a call fails.
    /// </summary>
    public class CommonApiOutput
    {
        public string action;
        public int errcode;
        public string errtext;
        public string errdetail;
    }   // end CommonApiOutput

    /// <summary>
    /// A request that selects records. It fills exactly one of query, qid or qname, and leaves the
    /// other two null so they are not serialized.
    /// </summary>
    public class QueryInput : CommonApiInput
    {
        public string query;
        public string qid;
        public string qname;

        public QueryInput()
        {
        }   // end QueryInput()

        public QueryInput(string action) : base(action)
        {
        }   // end QueryInput(string)

        public QueryInput(string action, string ticket, string dbid, string query) : base(action, ticket, dbid)
        {
            // A string wrapped in braces, such as "{'6'.EX.'1'}", is sent as a query as-is.
            if (query.StartsWith("{") & query.EndsWith("}"))
            {
                // if query starts with {, assume it's a QB query, else assume it's a QID or a query name
                this.query = query;
            }
            else
            {
                int integerValue;
                // A string of digits only, such as "12", is sent as a query id. Any other string,
                // such as "Open items", is sent as a query name.
                if (this.ConvertToInteger(query, out integerValue))
                {
                    // Parsing and formatting again normalizes leading zeros, so "007" is sent as
                    // "7".
                    this.qid = integerValue.ToString();
                }
                else
                {
                    this.qname = query;
                }
            }   // end if
        }

        /// <summary>
        /// Succeeds only when the string is non-empty and every character is a digit. On failure
        /// intValue is set to -1.
        /// </summary>
        private bool ConvertToInteger(string str, out int intValue)
        {
            // An empty string is not a query id, so it falls through to the query-name branch.
            if (str.Length <= 0)
            {
                intValue = -1;
                return false;
            }

            foreach (char c in str)
            {
                if (!char.IsDigit(c))
                {
                    intValue = -1;
                    return false;
                }
            }

            // Digits beyond the int range are a query name too.
            if (!int.TryParse(str, out intValue))
            {
                intValue = -1;
                return false;
            }
            return true;
        }
    }// end QueryInput

    // api_authenticate
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class AuthenticateInput : CommonApiInput
    {
        public AuthenticateInput() : base("API_Authenticate")
        {
        }   // end AuthenticateInput()

        public AuthenticateInput(string username, string password)
            : base("API_Authenticate")
        {
            this.username = username;
            this.password = password;
        }   // end AuthenticateInput()
    }   // end AuthenticateInput

    /// <summary>
    /// Every request and reply here uses "qdbapi" as its root element, because that is the envelope
    /// the service uses for both directions.
    /// </summary>
    [XmlRootAttribute("qdbapi")]
    public class AuthenticateOutput : CommonApiOutput
    {
        /// <summary>
        /// The returned ticket is the value later requests pass as their ticket.
        /// </summary>
        public string ticket;
        public string userid;
    }   // end AuthenticateOutput

    // api_signout
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class SignOutInput : CommonApiInput
    {
        public SignOutInput() : base("API_SignOut")
        {
        }   // end SignOutInput()
    }   // end SignOutInput

    [XmlRootAttribute("qdbapi")]
    public class SignOutOutput : CommonApiOutput
    {
    }   // end SignOutOutput

    // api_finddbbyname
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class FindDBByNameInput : CommonApiInput
    {
        public string dbname;
        public FindDBByNameInput() : base("API_FindDBByName")
        {
        }   // end FindDBByNameInput()

        public FindDBByNameInput(string ticket, string dbname)
            : base("API_FindDBByName", ticket)
        {
            this.dbname = dbname;
        }
    }   // end FindDBByNameInput

    /// <summary>
    /// Each "dbid" element becomes one entry, so a name shared by several databases returns several
    /// ids.
    /// </summary>
    [XmlRootAttribute("qdbapi")]
    public class FindDBByNameOutput : CommonApiOutput
    {
        [XmlElement("dbid")]
        public string[] dbidlist;

        public string dbname;
    }   // end FindDBByNameOutput

    // api_doquery
    // /api/qdbapi

    // run a query and return the records without cleaning up the XML into something nice
    [XmlRootAttribute("qdbapi")]
    public class DoQueryOutputFlat : CommonApiOutput
    {
        public DatabaseInfo dbinfo;
        public VariableList variables;
        public ChildDatabaseIDList chdbids;

        [XmlElement("record")]
        public Record[] records;
    }   // end DoQueryOutputFlat

    // run a query with the structured flag set to true (1)
    [XmlRootAttribute("qdbapi")]
    public class DoQueryOutputStructured : CommonApiOutput
    {
        [XmlElement("table")]
        public TableStructured tableStructured;
    }   // end DoQueryOutputStructured
    //    api_doquery

    // --Content Management API
    // api_addrecord
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class AddRecordInput : CommonApiInput
    {
        /// <summary>
        /// Each entry serializes as a "field" element addressed by field name.
        /// </summary>
        [XmlElement("field")]
        public FieldNameAndValue[] fvlist;

        public string disprec;
        public string fform;
        public string ignoreError;

        public AddRecordInput() : base("API_AddRecord")
        {
        }   // end AddRecordInput()

        public AddRecordInput(string ticket, string dbid, FieldNameAndValue[] fvlist, bool ignoreError)
            : base("API_AddRecord", ticket, dbid)
        {
            this.fvlist = fvlist;
            // The value "1" turns the option on. Null omits the element, which leaves the service
            // default in place.
            this.ignoreError = ignoreError ? "1" : null;
        }
    }   // end AddRecordInput

    [XmlRootAttribute("qdbapi")]
    public class AddRecordOutput : CommonApiOutput
    {
        public int rid;
        public AddRecordOutput()
        {
        }   // end AddRecordOutput()
    }   // end AddRecordOutput
    //    api_addrecord

    // api_editrecord
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class EditRecordInput : CommonApiInput
    {
        public int rid;

        /// <summary>
        /// Unlike the add request, the fields here are addressed by numeric id.
        /// </summary>
        [XmlElement("field")]
        public FidAndValue[] fvlist;

        public string disprec;
        public string fform;
        public string ignoreError;

        /// <summary>
        /// This is kept as a string so that an update_id of 0 can be sent as null and left out of
        /// the request.
        /// </summary>
        public string update_id;

        public EditRecordInput() : base("API_EditRecord")
        {
        }   // end EditRecordInput()

        public EditRecordInput(
            string ticket,
            string dbid,
            int recordid,
            FidAndValue[] fvlist,
            bool ignoreError,
            long update_id)
            : base("API_EditRecord", ticket, dbid)
        {
            this.rid = recordid;
            this.fvlist = fvlist;
            this.ignoreError = ignoreError ? "1" : null;
            // The id 0 means none was given. Any other value, such as 1234, is sent as "1234".
            this.update_id = (update_id != 0) ? update_id.ToString() : null;
        }
    }   // end EditRecordInput

    [XmlRootAttribute("qdbapi")]
    public class EditRecordOutput : CommonApiOutput
    {
        public int num_fields_changed;
        /// <summary>
        /// The id returned here can be passed as update_id on the next edit of the same record.
        /// </summary>
        public long update_id;
    }   // end EditRecordOutput
    //    api_editrecord

    // api_addfield
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class AddFieldInput : CommonApiInput
    {
        public string label;
        public string type;
        public string mode;

        public AddFieldInput() : base("API_AddField")
        {
        }   // end AddFieldInput()

        public AddFieldInput(string ticket, string dbid, string label, string type, string mode)
            : base("API_AddField", ticket, dbid)
        {
            this.label = label;
            this.type = type;
            this.mode = mode;
        }   // end AddFieldInput(string, string, string, string, string)
    }   // end AddFieldInput

    [XmlRootAttribute("qdbapi")]
    public class AddFieldOutput : CommonApiOutput
    {
        public int fid;
        public string label;
    }   // end AddFieldOutput
    //    api_addfield

    // api_deletefield
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class DeleteFieldInput : CommonApiInput
    {
        public int fid;

        public DeleteFieldInput() : base("API_DeleteField")
        {
        }   // end DeleteFieldInput()

        public DeleteFieldInput(string ticket, string dbid, int fid)
            : base("API_DeleteField", ticket, dbid)
        {
            this.fid = fid;
        }   // end DeleteFieldInput(string, string, int)
    }   // end DeleteFieldInput

    [XmlRootAttribute("qdbapi")]
    public class DeleteFieldOutput : CommonApiOutput
    {
    }   // end DeleteFieldOutput
    //    api_deletefield

    // api_deleterecord
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class DeleteRecordInput : CommonApiInput
    {
        public int rid;

        public DeleteRecordInput() : base("API_DeleteRecord")
        {
        }   // end DeleteRecordInput()

        public DeleteRecordInput(string ticket, string dbid, int rid)
            : base("API_DeleteRecord", ticket, dbid)
        {
            this.rid = rid;
        }   // end DeleteRecordInput(string, string, int)
    }   // end DeleteRecordInput

    [XmlRootAttribute("qdbapi")]
    public class DeleteRecordOutput : CommonApiOutput
    {
    }   // end DeleteRecordOutput
    //    api_deleterecord

    // api_changepermission
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class ChangePermissionInput : CommonApiInput
    {
        public string uname;
        public string view;
        public string modify;
        /// <summary>
        /// XmlSerializer always writes bool members as "true" or "false", so these four are sent
        /// even when never set.
        /// </summary>
        public bool create;
        public bool delete;
        public bool saveviews;
        public bool admin;

        public ChangePermissionInput() : base("API_ChangePermission")
        {
        }   // end ChangePermissionInput()

        public ChangePermissionInput(string ticket, string dbid, string uname, string view, string modify, bool create, bool delete, bool saveviews, bool admin)
            : base("API_ChangePermission", ticket, dbid)
        {
            this.uname = uname;
            this.view = view;
            this.modify = modify;
            this.create = create;
            this.delete = delete;
            this.saveviews = saveviews;
            this.admin = admin;
        }   // end ChangePermissionInput(string, string, string, string, string, bool, bool, bool, bool)
    }   // end ChangePermissionInput

    [XmlRootAttribute("qdbapi")]
    public class ChangePermissionOutput : CommonApiOutput
    {
        public string username;
        public string view;
        public string modify;
        public bool create;
        public bool delete;
        public bool saveviews;
        public bool admin;
    }   // end ChangePermissionOutput
    //    api_changepermission

    // api_changerecordowner
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class ChangeRecordOwnerInput : CommonApiInput
    {
        public int rid;
        public string newowner;

        public ChangeRecordOwnerInput() : base("API_ChangeRecordOwner")
        {
        }   // end ChangeRecordOwnerInput()

        public ChangeRecordOwnerInput(string ticket, string dbid, int rid, string newowner)
            : base("API_ChangeRecordOwner", ticket, dbid)
        {
            this.rid = rid;
            this.newowner = newowner;
        }   // end ChangeRecordOwnerInput(string, string, int, string)
    }   // end ChangeRecordOwnerInput

    [XmlRootAttribute("qdbapi")]
    public class ChangeRecordOwnerOutput : CommonApiOutput
    {
    }   // end ChangeRecordOwnerOutput
    //    api_changerecordowner

    // api_createdatabase
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class CreateDatabaseInput : CommonApiInput
    {
        public string dbname;
        public string dbdesc;

        public CreateDatabaseInput() : base("API_CreateDatabase")
        {
        }   // end CreateDatabaseInput()

        public CreateDatabaseInput(string ticket, string dbname, string dbdesc)
            : base("API_CreateDatabase", ticket)
        {
            this.dbname = dbname;
            this.dbdesc = dbdesc;
        }   // end CreateDatabaseInput(string, string, string)
    }   // end CreateDatabaseInput

    [XmlRootAttribute("qdbapi")]
    public class CreateDatabaseOutput : CommonApiOutput
    {
        public string dbid;
    }   // end CreateDatabaseOutput
    //    api_createdatabase

    // api_deletedatabase
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class DeleteDatabaseInput : CommonApiInput
    {
        public DeleteDatabaseInput() : base("API_DeleteDatabase")
        {
        }   // end DeleteDatabaseInput()

        public DeleteDatabaseInput(string ticket, string dbid)
            : base("API_DeleteDatabase", ticket, dbid)
        {
        }   // end DeleteDatabaseInput(string, string)
    }   // end DeleteDatabaseInput

    [XmlRootAttribute("qdbapi")]
    public class DeleteDatabaseOutput : CommonApiOutput
    {
    }   // end DeleteDatabaseOutput
    //    api_deletedatabase

    // api_clonedatabase
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class CloneDatabaseInput : CommonApiInput
    {
        public string newdbname;
        public string newdbdesc;

        public CloneDatabaseInput() : base("API_CloneDatabase")
        {
        }   // end CloneDatabaseInput()

        public CloneDatabaseInput(string ticket, string dbid, string newdbname, string newdbdesc)
            : base("API_CloneDatabase", ticket, dbid)
        {
            this.newdbname = newdbname;
            this.newdbdesc = newdbdesc;
        }   // end CloneDatabaseInput(string, string, string, string)
    }   // end CloneDatabaseInput

    [XmlRootAttribute("qdbapi")]
    public class CloneDatabaseOutput : CommonApiOutput
    {
        public string newdbid;
    }   // end CloneDatabaseOutput
    //    api_clonedatabase

    // api_fieldaddchoices
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class FieldAddChoicesInput : CommonApiInput
    {
        public int fid;

        /// <summary>
        /// Each choice becomes its own "choice" element. There is no wrapping element around them.
        /// </summary>
        [XmlElement("choice")]
        public string[] choices;

        public FieldAddChoicesInput() : base("API_FieldAddChoices")
        {
        }   // end FieldAddChoicesInput()

        public FieldAddChoicesInput(string ticket, string dbid, int fid, string[] choices)
            : base("API_FieldAddChoices", ticket, dbid)
        {
            this.fid = fid;
            this.choices = choices;
        }   // end FieldAddChoicesInput(string, string, int, string[])
    }   // end FieldAddChoicesInput

    [XmlRootAttribute("qdbapi")]
    public class FieldAddChoicesOutput : CommonApiOutput
    {
        public int fid;
        public string fname;
        public int numadded;
    }   // end FieldAddChoicesOutput
    //    api_fieldaddchoices

    // api_fieldremovechoices
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class FieldRemoveChoicesInput : CommonApiInput
    {
        public int fid;

        [XmlElement("choice")]
        public string[] choices;

        public FieldRemoveChoicesInput() : base("API_FieldRemoveChoices")
        {
        }   // end FieldRemoveChoicesInput()

        public FieldRemoveChoicesInput(string ticket, string dbid, int fid, string[] choices)
            : base("API_FieldRemoveChoices", ticket, dbid)
        {
            this.fid = fid;
            this.choices = choices;
        }   // end FieldRemoveChoicesInput(string, string, int, string[])
    }   // end FieldRemoveChoicesInput

    [XmlRootAttribute("qdbapi")]
    public class FieldRemoveChoicesOutput : CommonApiOutput
    {
        public int fid;
        public string fname;
        public int numremoved;
    }   // end FieldRemoveChoicesOutput
    //    api_fieldremovechoices

    // api_genaddrecordform
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class GenAddRecordFormInput : CommonApiInput
    {
        [XmlElement("field")]
        public FidAndValue[] fvlist;

        public GenAddRecordFormInput() : base("API_GenAddRecordForm")
        {
        }   // end GenAddRecordFormInput()

        public GenAddRecordFormInput(string ticket, string dbid, FidAndValue[] fvlist)
            : base("API_GenAddRecordForm", ticket, dbid)
        {
            this.fvlist = fvlist;
        }   // end GenAddRecordFormInput(string, string, FidAndValue[])
    }   // end GenAddRecordFormInput
    //    api_genaddrecordform

    // api_getdbinfo
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class GetDBInfoInput : CommonApiInput
    {
        public GetDBInfoInput() : base("API_GetDBInfo")
        {
        }   // end GetDBInfoInput()

        public GetDBInfoInput(string ticket, string dbid)
            : base("API_GetDBInfo", ticket, dbid)
        {
            // uses the same variables as CommonApiInput
        }   // end GetDBInfoInput(string, string)
    }   // end GetDBInfoInput

    [XmlRootAttribute("qdbapi")]
    public class GetDBInfoOutput : CommonApiOutput
    {
        public string lastRecModTime;
        public string lastModifiedTime;
        public string createdTime;
        public string lastAccessTime;
        public int numRecords;
        public int mgrID;
        public string mgrName;

    }   // end GetDBInfoOutput
    //    api_getdbinfo

    // api_getnumrecords
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class GetNumRecordsInput : CommonApiInput
    {
        public GetNumRecordsInput() : base("API_GetNumRecords")
        {
        }   // end GetNumRecordsInput()

        public GetNumRecordsInput(string ticket, string dbid)
            : base("API_GetNumRecords", ticket, dbid)
        {
            // uses the same variables as CommonApiInput
        }   // end GetNumRecordsInput(string, string)
    }   // end GetNumRecordsInput

    [XmlRootAttribute("qdbapi")]
    public class GetNumRecordsOutput : CommonApiOutput
    {
        public int num_records;
    }   // end GetNumRecordsOutput
    //    api_getnumrecords

    // api_getrecordashtml
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class GetRecordAsHTMLInput : CommonApiInput
    {
        public int rid;
        public string jht;

        public GetRecordAsHTMLInput() : base("API_GetRecordAsHTML")
        {
        }   // end GetRecordAsHTMLInput()

        public GetRecordAsHTMLInput(string ticket, string dbid, int rid, bool jht)
            : base("API_GetRecordAsHTML", ticket, dbid)
        {
            this.rid = rid;
            // The value "1" turns the option on. Null omits the element.
            this.jht = jht ? "1" : null;
        }   // end GetRecordAsHTMLInput(string, string, int, bool)
    }   // end GetRecordAsHTMLInput
    //    api_getrecordashtml

    // api_getrecordinfo
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class GetRecordInfoInput : CommonApiInput
    {
        public int rid;

        public GetRecordInfoInput() : base("API_GetRecordInfo")
        {
        }   // end GetRecordInfoInput()

        public GetRecordInfoInput(string ticket, string dbid, int rid) : base("API_GetRecordInfo", ticket, dbid)
        {
            this.rid = rid;
        }   // end GetRecordInfoInput(string, string, int)
    }   // end GetRecordInfoInput

    [XmlRootAttribute("qdbapi")]
    public class GetRecordInfoOutput : CommonApiOutput
    {
        public int rid;
        public int num_fields;
        public long update_id;

        /// <summary>
        /// Each "field" element deserializes as a FieldData object and is stored in the untyped
        /// list.
        /// </summary>
        [XmlElement("field", typeof(FieldData))]
        public ArrayList field_data_list;
    }   // end GetRecordInfoOutput
    //    api_getrecordinfo

    // api_getschema
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class GetSchemaInput : CommonApiInput
    {
        public GetSchemaInput() : base("API_GetSchema")
        {
        }   // end GetSchemaInput()

        public GetSchemaInput(string ticket, string dbid)
            : base("API_GetSchema", ticket, dbid)
        {
            // uses the same variables as CommonApiInput
        }   // end GetSchemaInput(string, string)
    }   // end GetSchemaInput

    [XmlRootAttribute("qdbapi")]
    public class GetSchemaOutput : CommonApiOutput
    {
        [XmlElement("table")]
        public TableStructured tableStructured;
    }   // end GetSchemaOutput
    //    api_getschema

    // api_grantedDBs
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class GrantedDBsInput : CommonApiInput
    {
        public GrantedDBsInput()
            : base("API_GrantedDBs")
        {
        }   // end GrantedDBsInput()

        public GrantedDBsInput(string ticket)
            : base("API_GrantedDBs", ticket)
        {
            // uses the same variables as CommonApiInput
        }   // end GrantedDBsInput(string)
    }   // end GrantedDBsInput

    [XmlRootAttribute("qdbapi")]
    public class GrantedDBsOutput : CommonApiOutput
    {
        [XmlElement("databases")]
        public DBInfoCollection dbInfoCollection;
    }   // end GrantedDBsOutput
    //    api_grantedDBs

    // api_importfromcsv
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class ImportFromCSVOutput : CommonApiOutput
    {
        public int num_recs_added;
        public int num_recs_input;
        public int num_recs_updated;

        /// <summary>
        /// The record ids are read as the "rid" items of the wrapping "rids" element.
        /// </summary>
        [XmlArray("rids"), XmlArrayItem("rid")]
        public int[] rids;
    }   // end ImportFromCSVOutput
    //    api_importfromcsv

    // api_purgerecords
    // /api/qdbapi

    // delete some number of records from a table as specified by a qid or query
    [XmlRootAttribute("qdbapi")]
    public class PurgeRecordsInput : QueryInput
    {
        public PurgeRecordsInput() : base("API_PurgeRecords")
        {
        }   // end PurgeRecordsInput()

        public PurgeRecordsInput(string ticket, string dbid, string query)
            : base("API_PurgeRecords", ticket, dbid, query)
        {
        }   // end PurgeRecordsInput(string, string, string)
    }   // end PurgeRecordsInput

    // delete some number of records from a table as specified by a qid or query
    [XmlRootAttribute("qdbapi")]
    public class PurgeRecordsOutput : CommonApiOutput
    {
        public int num_records_deleted;
    }   // end PurgeRecordsOutput
    //    api_purgerecords

    // utility class to hold name/value pairs
    public class NameValuePair
    {
        public string name;
        public string theValue;

        public NameValuePair()
        {
        }   // end NameValuePair()

        public NameValuePair(string name, string theValue)
        {
            this.name = name;
            this.theValue = theValue;
        }   // end NameValuePair(string, string)
    }   // end class NameValuePair

    // api_setfieldproperties
    // /api/qdbapi
    [XmlRootAttribute("qdbapi")]
    public class SetFieldPropertiesInput : CommonApiInput
    {
        /// <summary>
        /// The property names become element names, which XmlSerializer cannot produce from an
        /// array. They are therefore ignored here and added by ToXml.
        /// </summary>
        [XmlIgnore]
        public NameValuePair[] properties;

        public int fid;

        public SetFieldPropertiesInput() : base("API_SetFieldProperties")
        {
        }   // end SetFieldPropertiesInput()

        public SetFieldPropertiesInput(string ticket, string dbid, NameValuePair[] properties, int fid)
            : base("API_SetFieldProperties", ticket, dbid)
        {
            this.properties = properties;
            this.fid = fid;
        }   // end SetFieldPropertiesInput(string, string, NameValuePair[], int)

        /// <summary>
        /// Serializes the fixed members first, then appends one child element per property under
        /// the root, in array order. For example, ("label", "Status") becomes a "label" element
        /// with the text "Status".
        /// </summary>
        public string ToXml()
        {
            string xmlQuery = QuickBaseClient.ConvertObjectToXml(this, true);
            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(xmlQuery);
            foreach (NameValuePair property in this.properties)
            {
                // The property name must be a valid XML element name, or CreateElement throws.
                XmlElement newElement = xDoc.CreateElement(property.name);
                // Setting InnerText escapes markup characters, so a value of "a<b" is stored as
                // text and not parsed as XML.
                newElement.InnerText = property.theValue;

                xDoc.DocumentElement.AppendChild(newElement);
            } // end properties loop

            return xDoc.OuterXml;
        } // end ToXml()
    }   // end SetFieldPropertiesInput

    [XmlRootAttribute("qdbapi")]
    public class SetFieldPropertiesOutput : CommonApiOutput
    {
        public int fid;
        public string fname;
    }   // end SetFieldPropertiesOutput
    //    api_setfieldproperties
}   // end namespace Intuit.Jalrato.Map.Features.QuickBase.Util
