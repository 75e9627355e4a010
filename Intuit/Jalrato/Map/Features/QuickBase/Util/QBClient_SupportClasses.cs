/*
 * Supporting types for the QuickBase client: an exception built from an API output's error fields,
 * and XML-serializable classes that describe response content (tables, fields, records, variables,
 * child database ids, database lists) and request field values. Field values are built from a
 * field name or fid plus any object. A FileAttachment becomes base64 text with a filename
 * attribute; any other value goes through QuickBaseClient.ConvertDotNetObjectToQuickBaseString.
 * Arrays marked XmlAnyElement or XmlAnyAttribute keep XML that has no mapped member, and the
 * lookup helpers scan them by name, ignoring case. IDList joins integer ids with dots.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Intuit.Jalrato.Map.Features.QuickBase.Util
{
    public class QuickBaseException : ApplicationException
    {
        // extending the exception class to make internal exceptions more meaningful for QB
        public string action;
        public int errcode;
        public string errtext;
        public string errdetail;

        /// <summary>
        /// The message joins errtext and errdetail with ". ", so errtext "No such record" and
        /// errdetail "rid 5" give "No such record. rid 5"; the four error fields are copied so
        /// callers can branch on errcode without reparsing the message.
        /// </summary>
        public QuickBaseException(CommonApiOutput commonApiOutput)
            : base(commonApiOutput.errtext + ". " + commonApiOutput.errdetail)
        {
            this.action = commonApiOutput.action;
            this.errcode = commonApiOutput.errcode;
            this.errtext = commonApiOutput.errtext;
            this.errdetail = commonApiOutput.errdetail;
        }
    }

    public class TableMetaData
    {
        /// <summary>
        /// With no other members, XmlAnyElement gathers every child element of the mapped element
        /// here, whatever its name.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] metaDataElements;

        /// <summary>
        /// Returns the InnerText of the first element whose name matches ignoring case, or null if
        /// none does; metaDataElements must be non-null before this is called because the loop
        /// reads it directly.
        /// </summary>
        public object GetMetaDataElementValueByName(string name)
        {
            foreach (XmlElement element in metaDataElements)
            {
                if (string.Compare(name, element.Name, true) == 0)
                {
                    return element.InnerText;
                }
            }
            return null;
        }   // end GetMetaDataElementValueByName(string)
    } // end TableMetaData

    public class DatabaseInfo
    {
        public string name;
        public string desc;
    }  // end DatabaseInfo

    public class DBInfo
    {
        public string dbname;
        public string dbid;
    }  // end DBInfo

    /// <summary>
    /// Child database ids kept as raw elements; ChildDatabaseIDCollection is the typed counterpart
    /// used by TableStructured.
    /// </summary>
    public class ChildDatabaseIDList
    {
        [XmlAnyElement]
        public XmlElement[] databaseNameAndID;
    }

    public class VariableList
    {
        [XmlAnyElement]
        public XmlElement[] variable;
    }

    public class Field
    {
        [XmlAnyAttribute]
        public XmlAttribute[] attributes;

        [XmlAnyElement]
        public XmlElement[] elements;

        /// <summary>
        /// Same scan as GetElementValueByName but over attributes; the first case-insensitive match
        /// wins and null means no match.
        /// </summary>
        public string GetAttributeValueByName(string name)
        {
            foreach (XmlAttribute attribute in this.attributes)
            {
                if (string.Compare(name, attribute.Name, true) == 0)
                {
                    return attribute.InnerText;
                }
            }
            return null;
        }   // end GetAttributeValueByName(string)

        public string GetElementValueByName(string name)
        {
            foreach (XmlElement element in this.elements)
            {
                if (string.Compare(name, element.Name, true) == 0)
                {
                    return element.InnerText;
                }
            }
            return null;
        }   // end GetElementValueByName(string)
    } // end class Field

    public class FileAttachment
    {
        public string filename;
        public byte[] contents;

        public FileAttachment(string filename, byte[] contents)
        {
            this.filename = filename;
            this.contents = contents;
        }

        /// <summary>
        /// Text contents are encoded as UTF-16 (Encoding.Unicode), so "AB" becomes 4 bytes; null
        /// contents stay null instead of becoming an empty array.
        /// </summary>
        public FileAttachment(string filename, string contents)
        {
            this.filename = filename;
            if (contents != null)
            {
                this.contents = System.Text.Encoding.Unicode.GetBytes(contents);
            }
            else
            {
                this.contents = null;
            }
        }
    }   // end class FileAttachment

    public class FieldNameAndValue
    {
        [XmlAttribute(AttributeName = "name")]
        public string name;

        [XmlAttribute(AttributeName = "filename")]
        public string filename;

        [XmlText]
        public string value;

        public FieldNameAndValue()
        {
        }

        // fieldname, value of any format supported by QB
        public FieldNameAndValue(string name, object value)
        {
            this.name = name;

            if (value is FileAttachment)
            {
                this.SetFileAttachment((FileAttachment)value);
            }
            else
            {
                // convert to a string that QB can understand. See QuickBaseClient.ConvertDotNetObjectToQuickBaseString(object) 
                this.value = QuickBaseClient.ConvertDotNetObjectToQuickBaseString(value);
            }
        }

        // fieldname, a file attachment (filename and contents), use this if contents are NOT text or are TEXT that should be sent like a file attachment
        public FieldNameAndValue(string name, string filename, byte[] fileContents)
        {
            this.name = name;
            this.SetFileAttachment(new FileAttachment(filename, fileContents));
        }

        /// <summary>
        /// Sets both the filename attribute and the base64 text, so bytes {1, 2, 3} become "AQID";
        /// null contents leave value null while filename is still set.
        /// </summary>
        private void SetFileAttachment(FileAttachment fileAttachment)
        {
            this.filename = fileAttachment.filename;
            if (fileAttachment.contents != null)
            {
                this.value = Convert.ToBase64String(fileAttachment.contents);
            }
            else
            {
                this.value = null;
            }
        }
    }   // end class FieldNameAndValue

    /// <summary>
    /// Same shape as FieldNameAndValue, but the field is addressed by a numeric fid attribute;
    /// EditRecordInput and GenAddRecordFormInput send this type.
    /// </summary>
    public class FidAndValue
    {
        [XmlAttribute(AttributeName = "fid")]
        public int fid;

        [XmlAttribute(AttributeName = "filename")]
        public string filename;

        [XmlText]
        public string value;

        public FidAndValue()
        {
        }

        // fid, value of any format supported by QB
        public FidAndValue(int fid, object value)
        {
            this.fid = fid;

            if (value is FileAttachment)
            {
                this.SetFileAttachment((FileAttachment)value);
            }
            else
            {
                // convert to a string that QB can understand. See QuickBaseClient.ConvertDotNetObjectToQuickBaseString(object)
                this.value = QuickBaseClient.ConvertDotNetObjectToQuickBaseString(value);
            }
        }

        // fid, a file attachment (filename and contents), use this if contents are NOT text or are TEXT that should be sent like a file attachment
        public FidAndValue(int fid, string filename, byte[] fileContents)
        {
            this.fid = fid;
            this.SetFileAttachment(new FileAttachment(filename, fileContents));
        }

        /// <summary>
        /// Mirrors FieldNameAndValue.SetFileAttachment: filename attribute plus base64 contents,
        /// with value left null when there are no contents.
        /// </summary>
        private void SetFileAttachment(FileAttachment fileAttachment)
        {
            this.filename = fileAttachment.filename;
            if (fileAttachment.contents != null)
            {
                this.value = Convert.ToBase64String(fileAttachment.contents);
            }
            else
            {
                this.value = null;
            }
        }
    }// end class FidAndValue

    /// <summary>
    /// Maps an "f" element of a record: the id attribute, the element's own text, and an optional
    /// "url" child element.
    /// </summary>
    public class FieldIDAndValue
    {
        [XmlAttribute(AttributeName = "id")]
        public int id;

        [XmlText]
        public string value;

        [XmlElement]
        public string url;

    }   // end class FieldIDAndValue

    /// <summary>
    /// Deserialized from the "field" elements of GetRecordInfoOutput through its ArrayList typed as
    /// FieldData.
    /// </summary>
    public class FieldData
    {
        public int fid;
        public string name;
        public string type;
        public string value;
        public object valueAsObject;
        public string printable;
    }   // end FieldData

    public class XmlRecord
    {
        [XmlAnyElement]
        public XmlElement[] fields;

    }   // end XmlRecord

    /// <summary>
    /// Each "f" child of a "record" element becomes one FieldIDAndValue, in document order.
    /// </summary>
    public class Record
    {
        [XmlElement("f")]
        public FieldIDAndValue[] fieldIDAndValues;

    } // end class Record

    public class FieldCollection
    {
        [XmlElement("field", typeof(Field))]
        public Field[] fields;

    }  // end class FieldCollection

    /// <summary>
    /// One "var" element: its name attribute and its text content.
    /// </summary>
    public class Variable
    {
        [XmlAttribute]
        public string name;
        [XmlText]
        public string value;
    } // end class Variable

    public class VariableCollection
    {
        [XmlElement("var", typeof(Variable))]
        public Variable[] variables;

    }  // end class VariableCollection

    public class ChildDatabaseID
    {
        [XmlAttribute]
        public string name;
        [XmlText]
        public string value;
    } // end class ChildDatabaseID

    public class ChildDatabaseIDCollection
    {
        [XmlElement("chdbid", typeof(ChildDatabaseID))]
        public ChildDatabaseID[] childDatabaseIDs;

    }  // end class ChildDatabaseIDCollection

    public class RecordCollection
    {
        [XmlElement("record", typeof(Record))]
        public Record[] records;

    }  // end class RecordCollection

    public class DBInfoCollection
    {
        [XmlElement("dbinfo", typeof(DBInfo))]
        public DBInfo[] databases;

    }  // end class DBInfoCollection

    /// <summary>
    /// Maps the "table" element returned by structured queries and schema calls; the "original"
    /// child lands in tableMetaData, and the collections wrap their repeated "var", "chdbid",
    /// "field" and "record" children.
    /// </summary>
    public class TableStructured {

        public string name;
        public string desc;

        [XmlElement("original")]
        public TableMetaData tableMetaData;

        public string lastuserid;

        [XmlElement("variables")]
        public VariableCollection variableCollection;

        [XmlElement("chdbids")]
        public ChildDatabaseIDCollection childDatabaseIDCollection;

        [XmlElement("fields")]
        public FieldCollection fieldCollection;

        [XmlElement("records")]
        public RecordCollection recordCollection;

    } //end class TableStructured

    /// <summary>
    /// The array passed in is stored as given, not copied, so later changes to it show up in
    /// ToString.
    /// </summary>
    public class IDList
    {
        private int[] idList;
        public IDList(int[] idList)
        {
            this.idList = idList;
        }

        // Converts fids, qids, etc. into foo.bar.blah or just foo
        public override string ToString()
        {
            string idString = string.Empty;
            // A dot is appended after every id except the last, so {6, 7, 8} gives "6.7.8", {6}
            // gives "6", and an empty array gives an empty string.
            for (int i = 0; i < this.idList.Length; i++)
            {
                idString += this.idList[i];
                if (i < idList.Length - 1)
                {
                    idString += ".";
                }
            }   // end for

            return idString;
        }   // end ToString()
    }   // end class IDList

} // end namespace Intuit.Jalrato.Map.Features.QuickBase.Util
