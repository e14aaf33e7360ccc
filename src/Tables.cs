/*
 * Declares plain row classes whose properties each read and write one private backing field with
 * no validation, conversion or side effects, so any value, null included, is stored and returned
 * unchanged. Guid, number and date members use Nullable types, so a missing value is null rather
 * than a default such as Guid.Empty or zero. RR_ItemMeta, MT_SessionItems and QRY_Files_with_URL
 * each carry an ItemId Guid, and QRY_Files_with_URL and RR_Ranges each carry a RangeId Guid. The
 * classes hold no references to one another, so any matching of rows by these keys happens outside
 * them. No constructors are declared, so every field starts as null.
 */
using System;

namespace Synergy.FileGDB.DataConnector
{
    public class RR_ItemMeta
    {
        // Backing fields
        private System.Nullable<System.Guid> __ItemId;
        private string __RR_DOC_TITLE;
        private string __RR_DOC_AUTHOR;
        /// <summary>
        /// RR_DOC_DATE is kept as a string, so no date format is checked here; compare
        /// Table1.DateField, which is a DateTime?.
        /// </summary>
        private string __RR_DOC_DATE;
        private string __RR_FILE_NAME;
        private string __URL;

        // Defining fields
        public System.Nullable<System.Guid> ItemId {
            get { return this.__ItemId; }
            set { this.__ItemId = value; }
        }
        public string RR_DOC_TITLE {
            get { return this.__RR_DOC_TITLE; }
            set { this.__RR_DOC_TITLE = value; }
        }
        public string RR_DOC_AUTHOR {
            get { return this.__RR_DOC_AUTHOR; }
            set { this.__RR_DOC_AUTHOR = value; }
        }
        public string RR_DOC_DATE {
            get { return this.__RR_DOC_DATE; }
            set { this.__RR_DOC_DATE = value; }
        }
        public string RR_FILE_NAME {
            get { return this.__RR_FILE_NAME; }
            set { this.__RR_FILE_NAME = value; }
        }
        public string URL {
            get { return this.__URL; }
            set { this.__URL = value; }
        }
    }

    /// <summary>
    /// Pairs a SessionID with an ItemId; because both are nullable, an instance can hold either key
    /// alone or neither.
    /// </summary>
    public class MT_SessionItems
    {
        // Backing fields
        private System.Nullable<System.Guid> __SessionID;
        private System.Nullable<System.Guid> __ItemId;

        // Defining fields
        public System.Nullable<System.Guid> SessionID {
            get { return this.__SessionID; }
            set { this.__SessionID = value; }
        }
        public System.Nullable<System.Guid> ItemId {
            get { return this.__ItemId; }
            set { this.__ItemId = value; }
        }
    }

    /// <summary>
    /// Repeats the RR_ItemMeta text columns without URL and adds a RangeId, RR_RANGE_NAME, and Path
    /// and Root strings, all set independently with no check that they agree.
    /// </summary>
    public class QRY_Files_with_URL
    {
        // Backing fields
        private System.Nullable<System.Guid> __ItemId;
        private System.Nullable<System.Guid> __RangeId;
        private string __RR_DOC_TITLE;
        private string __RR_DOC_AUTHOR;
        private string __RR_DOC_DATE;
        private string __RR_FILE_NAME;
        private string __RR_RANGE_NAME;
        private string __Path;
        private string __Root;

        // Defining fields
        public System.Nullable<System.Guid> ItemId {
            get { return this.__ItemId; }
            set { this.__ItemId = value; }
        }
        public System.Nullable<System.Guid> RangeId {
            get { return this.__RangeId; }
            set { this.__RangeId = value; }
        }
        public string RR_DOC_TITLE {
            get { return this.__RR_DOC_TITLE; }
            set { this.__RR_DOC_TITLE = value; }
        }
        public string RR_DOC_AUTHOR {
            get { return this.__RR_DOC_AUTHOR; }
            set { this.__RR_DOC_AUTHOR = value; }
        }
        public string RR_DOC_DATE {
            get { return this.__RR_DOC_DATE; }
            set { this.__RR_DOC_DATE = value; }
        }
        public string RR_FILE_NAME {
            get { return this.__RR_FILE_NAME; }
            set { this.__RR_FILE_NAME = value; }
        }
        public string RR_RANGE_NAME {
            get { return this.__RR_RANGE_NAME; }
            set { this.__RR_RANGE_NAME = value; }
        }
        public string Path {
            get { return this.__Path; }
            set { this.__Path = value; }
        }
        public string Root {
            get { return this.__Root; }
            set { this.__Root = value; }
        }
    }

    /// <summary>
    /// Holds one nullable member for each of several value types plus a string, so each member
    /// shows how that type is stored.
    /// </summary>
    public class Table1
    {
        // Backing fields
        private System.Nullable<System.DateTime> __DateField;
        private System.Nullable<double> __DoubleField;
        /// <summary>
        /// FloatField keeps about 7 significant digits, while DoubleField keeps about 15 to 16, so
        /// the same number may round differently in each.
        /// </summary>
        private System.Nullable<float> __FloatField;
        private System.Nullable<System.Guid> __GuidField;
        /// <summary>
        /// LongIntField is a 32-bit int?, holding -2,147,483,648 to 2,147,483,647; a long value
        /// needs an explicit cast before assignment.
        /// </summary>
        private System.Nullable<int> __LongIntField;
        /// <summary>
        /// OBJECTID is typed object rather than a nullable struct, so it accepts a value of any
        /// type and reading it back needs a cast or type check.
        /// </summary>
        private object __OBJECTID;
        /// <summary>
        /// ShortIntField holds -32,768 to 32,767; assigning 40000 needs an explicit cast, which in
        /// an unchecked context wraps to -25536.
        /// </summary>
        private System.Nullable<short> __ShortIntField;
        private string __TextField;

        // Defining fields
        public System.Nullable<System.DateTime> DateField {
            get { return this.__DateField; }
            set { this.__DateField = value; }
        }
        public System.Nullable<double> DoubleField {
            get { return this.__DoubleField; }
            set { this.__DoubleField = value; }
        }
        public System.Nullable<float> FloatField {
            get { return this.__FloatField; }
            set { this.__FloatField = value; }
        }
        public System.Nullable<System.Guid> GuidField {
            get { return this.__GuidField; }
            set { this.__GuidField = value; }
        }
        public System.Nullable<int> LongIntField {
            get { return this.__LongIntField; }
            set { this.__LongIntField = value; }
        }
        public object OBJECTID {
            get { return this.__OBJECTID; }
            set { this.__OBJECTID = value; }
        }
        public System.Nullable<short> ShortIntField {
            get { return this.__ShortIntField; }
            set { this.__ShortIntField = value; }
        }
        public string TextField {
            get { return this.__TextField; }
            set { this.__TextField = value; }
        }
    }

    /// <summary>
    /// Pairs a RangeId with a RangeName; the RangeId is the same nullable Guid type as
    /// QRY_Files_with_URL.RangeId.
    /// </summary>
    public class RR_Ranges
    {
        // Backing fields
        private System.Nullable<System.Guid> __RangeId;
        private string __RangeName;

        // Defining fields
        public System.Nullable<System.Guid> RangeId {
            get { return this.__RangeId; }
            set { this.__RangeId = value; }
        }
        public string RangeName {
            get { return this.__RangeName; }
            set { this.__RangeName = value; }
        }
    }
}
