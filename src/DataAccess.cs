using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Reflection;
using Esri.FileGDB;
using ImpromptuInterface;
using Geodatabase = Esri.FileGDB.Geodatabase;

namespace Synergy.FileGDB.DataConnector
{
    public class DataAccess
    {
        #region External API

        /// <summary>
        /// Gets the list of tables in the passed FileGeodatabase.
        /// </summary>
        /// <param name="fileGeodatabasePath">FileGeodatabase to select tables from.</param>
        /// <returns>List of table names from the FileGeodatabase provided.</returns>
        public static List<string> GetTablesInFileGeodatabase(string fileGeodatabasePath)
        {
            var tables = new List<string>();

            // Setup Geodatabase
            using (var geodatabase = Geodatabase.Open(fileGeodatabasePath))
            {
                try
                {
                    // Check for Any Table Datasets
                    var datasets = new[] {"Table", "Feature Class", "Feature Dataset"};
                    try
                    {
                        // Only the first name in datasets, "Table", is checked. A geodatabase
                        // whose root holds no tables, or that throws while listing them, gives an
                        // empty result.
                        if (!geodatabase.GetChildDatasets(@"\", datasets.FirstOrDefault()).Any()) return tables;
                    }
                    catch (FileGDBException)
                    {
                        return tables;
                    }

                    // Get All Tables
                    tables.AddRange(
                        geodatabase.GetChildDatasets(@"\", "Table"));
                    // Dataset paths come back rooted at the backslash, so a root table such as
                    // "\Parcels" is listed as "Parcels".
                    tables = tables.ConvertAll(
                        table => table.TrimStart(new[] {'\\'}));
                    // Names are sorted by the default comparer, so the order of the list
                    // does not depend on geodatabase order.
                    tables.Sort();
                }
                finally
                {
                    try
                    {
                        // Close failures are swallowed so that they never hide the result or an
                        // exception from the try block. The using block then disposes the
                        // geodatabase as well.
                        geodatabase.Close();
                    }
                    catch (FileGDBException)
                    {
                    }
                }
            }
            return tables;
        }

        /// <summary>
        /// Gets the data in a table in a FileGeodatabase as a list of dynamic objects.
        /// </summary>
        /// <param name="fileGeodatabasePath">The path of the FileGeodatabase to get the data from.</param>
        /// <param name="tableName">The name of the table to get the data from.</param>
        /// <param name="selectFields">The fields to get data from, delimited by commas.</param>
        /// <param name="whereClause">The portion of the SQL statement after the WHERE keyword. Can contain an ORDER BY clause but not a GROUP BY or a HAVING clause. Specify NULL or an empty string to return all records in the table.</param>
        /// <returns>The data as a collection of dynamic objects.</returns>
        public static List<dynamic> GetDynamicTableData(string fileGeodatabasePath, string tableName,
            string selectFields, string whereClause)
        {
            // Create Return for Cursor Rows
            var rows = new List<dynamic>();

            // Check for the FileGeodatabase
            if (!Directory.Exists(fileGeodatabasePath)) return rows;

            // Setup Geodatabase
            using (var geodatabase = Geodatabase.Open(fileGeodatabasePath))
            {
                try
                {
                    // Check for Any Table Datasets
                    var datasets = new[] {"Table", "Feature Class", "Feature Dataset"};
                    try
                    {
                        // An empty or unreadable geodatabase gives an empty list rather than an
                        // exception, the same as when the path is not a directory.
                        if (!datasets.Any(dataset => geodatabase.GetChildDatasets(@"\", dataset).Any())) return rows;
                    }
                    catch (FileGDBException)
                    {
                        return rows;
                    }

                    // Setup the Select Query
                    using (var table = geodatabase.OpenTable(tableName))
                    {
                        // Query Cursor
                        try
                        {
                            // RowInstance.Unique is passed, so the cursor hands out its own row
                            // object for each record.
                            using (var rowCursor = table.Search(selectFields, whereClause, RowInstance.Unique))
                            {
                                // Check the Cursor can be Read
                                try
                                {
                                    // Reading the cursor once makes a bad field list or where
                                    // clause surface here as a FileGDBException, so the method
                                    // returns an empty list instead of failing partway. The read
                                    // runs on its own cursor, so the foreach below still gets the
                                    // first row.
                                    using (var probeCursor = table.Search(selectFields, whereClause, RowInstance.Unique))
                                        probeCursor.Any();
                                }
                                catch (FileGDBException)
                                {
                                    return rows;
                                }

                                // Check for Null Rows
                                if (rowCursor == null) return rows;

                                // Get the Geodatabase Data
                                foreach (var row in rowCursor)
                                {
                                    // Get the Row Object
                                    dynamic rowObject = new ExpandoObject();

                                    // Iterate Fields and Add to Dynamic Object
                                    for (var fieldIndex = 0; fieldIndex < row.FieldInformation.Count; fieldIndex++)
                                    {
                                        // Get Field Information
                                        var fieldName = row.FieldInformation.GetFieldName(fieldIndex);
                                        var fieldType = row.FieldInformation.GetFieldType(fieldIndex);

                                        // Get Field Value
                                        object fieldValue = null;
                                        // Null fields keep fieldValue as null but are still added
                                        // below, so every row object carries every field name,
                                        // whatever its value.
                                        if (!row.IsNull(fieldName))
                                        {
                                            switch (fieldType)
                                            {
                                                case FieldType.Blob:
                                                    // Blob and raster contents are never read. A fixed
                                                    // placeholder string stands in for them, so the row
                                                    // object does not hold binary data.
                                                    fieldValue = "[Blob Data]";
                                                    break;
                                                case FieldType.Date:
                                                    fieldValue = row.GetDate(fieldName);
                                                    break;
                                                case FieldType.Double:
                                                    fieldValue = row.GetDouble(fieldName);
                                                    break;
                                                case FieldType.Integer:
                                                    fieldValue = row.GetInteger(fieldName);
                                                    break;
                                                case FieldType.GUID:
                                                    fieldValue = row.GetGUID(fieldName);
                                                    break;
                                                case FieldType.Single:
                                                    fieldValue = row.GetFloat(fieldName);
                                                    break;
                                                case FieldType.SmallInteger:
                                                    fieldValue = row.GetShort(fieldName);
                                                    break;
                                                case FieldType.String:
                                                    fieldValue = row.GetString(fieldName);
                                                    break;
                                                case FieldType.XML:
                                                    fieldValue = row.GetXML(fieldName);
                                                    break;
                                                case FieldType.Geometry:
                                                    // Get the Shape Buffer
                                                    using (var shape = row.GetGeometry())
                                                    {
                                                        // Check for Point Shape
                                                        if (shape.geometryType == GeometryType.Point)
                                                        {
                                                            // Use the PointShapeBuffer to Add X,Y Values
                                                            using (var pointShape = (PointShapeBuffer) row.GetGeometry())
                                                            {
                                                                // Add X-Value
                                                                Impromptu.InvokeSet(rowObject, "xMin", pointShape.point.x);

                                                                // Add Y-Value
                                                                Impromptu.InvokeSet(rowObject, "yMin", pointShape.point.y);
                                                            }
                                                        }

                                                        // Check for Polyline or Polygon Shape
                                                        if (shape.geometryType == GeometryType.Polyline ||
                                                            shape.geometryType == GeometryType.Polygon)
                                                        {
                                                            // Use the MultiPartShapeBuffer to Add X,Y Values
                                                            using (
                                                                var multipartShape = (MultiPartShapeBuffer) row.GetGeometry()
                                                            )
                                                            {
                                                                // Add Minimum X-Value
                                                                // Multipart shapes take their extent minimums and
                                                                // maximums, not a vertex.
                                                                Impromptu.InvokeSet(rowObject, "xMin", multipartShape.Extent.xMin);

                                                                // Add Minimum Y-Value
                                                                Impromptu.InvokeSet(rowObject, "yMin", multipartShape.Extent.yMin);

                                                                // Add Maximum X-Value
                                                                Impromptu.InvokeSet(rowObject, "xMax", multipartShape.Extent.xMax);

                                                                // Add Maximum Y-Value
                                                                Impromptu.InvokeSet(rowObject, "yMax", multipartShape.Extent.yMax);
                                                            }
                                                        }
                                                    }
                                                    // The geometry case ends with continue rather than
                                                    // break, so the shape column itself is never set on
                                                    // the row object; only the extent values written
                                                    // above reach it.
                                                    continue;
                                                case FieldType.Raster:
                                                    fieldValue = "[Raster Data]";
                                                    break;
                                                case FieldType.GlobalID:
                                                    // The GlobalID is stored as its string form, while
                                                    // GUID fields keep the value returned by GetGUID.
                                                    fieldValue = row.GetGlobalID().ToString();
                                                    break;
                                                case FieldType.OID:
                                                    fieldValue = row.GetOID();
                                                    break;
                                            }
                                        }
                                        // Add to Dynamic Object
                                        Impromptu.InvokeSet(rowObject, fieldName, fieldValue);
                                    }

                                    // Add to List
                                    rows.Add(rowObject);
                                }
                            }
                        }
                        finally
                        {
                            try
                            {
                                // The table is closed before the geodatabase, because the nested
                                // finally blocks run from the inside out.
                                table.Close();
                            }
                            catch (FileGDBException)
                            {
                            }
                        }
                    }
                }
                finally
                {
                    try
                    {
                        geodatabase.Close();
                    }
                    catch (FileGDBException)
                    {
                    }
                }
            }
            return rows;
        }

        /// <summary>
        /// Inserts a single `Table1` item into the FileGeodatabase.
        /// </summary>
        public static void InsertTableData(string fileGeodatabasePath, Table1 item)
        {
            // Setup Geodatabase
            using (var geodatabase = Geodatabase.Open(fileGeodatabasePath))
            {
                try
                {
                    // Open the Table
                    using (var table = geodatabase.OpenTable("Table1"))
                    {
                        try
                        {
                            // Load-only mode wraps the insert. If the insert throws, the call that
                            // turns it off is skipped, and the finally block only closes the
                            // table.
                            table.LoadOnlyMode(true);
                            // The OBJECTID property is not skipped because true is passed here.
                            // The OID case below still writes nothing to that field.
                            InsertIntoTable(table, item, true);
                            table.LoadOnlyMode(false);
                        }
                        finally
                        {
                            // Unlike the other close calls, a FileGDBException thrown here is not
                            // caught and will reach the caller.
                            table.Close();
                        }
                    }
                }
                finally
                {
                    try
                    {
                        geodatabase.Close();
                    }
                    catch (FileGDBException)
                    {
                    }
                }
            }
        }

        #endregion

        #region Helper Functions

        /// <summary>
        /// Inserts one row of data into the table passed. Runs the INSERT operation one at a time. Do not use this method for high volume data inserts.
        /// </summary>
        /// <param name="table">The table to insert into.</param>
        /// <param name="objectToUpdate">The object to insert.</param>
        /// <param name="setObjectId">Should the OBJECTID of the `objectToUpdate` be set?</param>
        /// <returns>The number of rows inserted.</returns>
        private static int InsertIntoTable(Table table, object objectToUpdate, bool setObjectId)
        {
            // Create Counter for Response
            var counter = 0;

            // Get the Property Info
            var objectType = objectToUpdate.GetType();
            // Every public instance property is visited, including indexers, and GetValue with a
            // null index would throw on an indexer.
            var properties = new List<PropertyInfo>(objectType.GetProperties());

            // Determine if OBJECTID Exists
            var fieldOid = "OBJECTID";
            // fieldOid is a non-empty literal, so this early return never happens.
            if (string.IsNullOrWhiteSpace(fieldOid))
                return counter;

            // Setup a Row for Insert
            using (var row = table.CreateRowObject())
            {
                // Iterate PropertyInfos
                foreach (var property in properties)
                {
                    // Get Field Information
                    var fieldName = property.Name;

                    // Skip OID If Not Set
                    if (!setObjectId && fieldName == fieldOid) continue;

                    // Get the Object Value
                    var tmpValue = property.GetValue(objectToUpdate, null);

                    // Iterate Fields to Get Types
                    for (var fieldIndex = 0; fieldIndex < row.FieldInformation.Count; fieldIndex++)
                    {
                        // Get Field Name and Check Against
                        var fieldFgdbName = row.FieldInformation.GetFieldName(fieldIndex);
                        // Property names must match field names exactly, case included. Properties
                        // with no matching field are ignored without an error.
                        if (fieldFgdbName != fieldName) continue;

                        // Check for Type Values
                        switch (row.FieldInformation.GetFieldType(fieldIndex))
                        {
                            // Skip Field - Read Only
                            case FieldType.Blob:
                                // Blob and GUID fields are left unset on insert, so the row keeps
                                // whatever CreateRowObject gave them.
                                break;
                            case FieldType.Date:
                                if (tmpValue == null) row.SetNull(fieldName);
                                else row.SetDate(fieldName, (DateTime) tmpValue);
                                break;
                            case FieldType.Double:
                                if (tmpValue == null) row.SetNull(fieldName);
                                else row.SetDouble(fieldName, (double) tmpValue);
                                break;
                            case FieldType.Integer:
                                if (tmpValue == null) row.SetNull(fieldName);
                                else
                                {
                                    int intValue;
                                    // Integer values go through their string form, so any value
                                    // whose text parses as an int is accepted, such as a long 42
                                    // or the string "42". Text that fails to parse, or a number
                                    // past the int range, becomes null rather than an error.
                                    if (int.TryParse(tmpValue.ToString(), out intValue)) row.SetInteger(fieldName, intValue);
                                    else row.SetNull(fieldName);
                                }
                                break;
                            // Skip Field - Read Only
                            case FieldType.GUID:
                                break;
                            case FieldType.Single:
                                if (tmpValue == null) row.SetNull(fieldName);
                                else row.SetFloat(fieldName, (float) tmpValue);
                                break;
                            case FieldType.SmallInteger:
                                if (tmpValue == null) row.SetNull(fieldName);
                                else row.SetShort(fieldName, (short) tmpValue);
                                break;
                            case FieldType.String:
                                if (tmpValue == null) row.SetNull(fieldName);
                                else
                                {
                                    // Ensure string length is not more than column max
                                    var fieldLength = row.FieldInformation.GetFieldLength(fieldIndex);
                                    // Strings are cut to the column length. For example, a
                                    // 12-character value in a 10-character field keeps its first
                                    // 10 characters.
                                    if (fieldLength < ((string) tmpValue).Length)
                                        tmpValue = ((string) tmpValue).Substring(0, fieldLength);
                                    row.SetString(fieldName, (string) tmpValue);
                                }
                                break;
                            // Skip - Polymorphic or Other Complex Field
                            case FieldType.XML:
                                // XML, geometry, raster, GlobalID and OID fields are never written
                                // from the object.
                                break;
                            case FieldType.Geometry:
                                break;
                            case FieldType.Raster:
                                break;
                            case FieldType.GlobalID:
                                break;
                            case FieldType.OID:
                                break;
                        }
                    }
                }

                // Insert the Row
                table.Insert(row);
                // The counter reaches only 1, and only after Insert succeeds. A thrown Insert
                // leaves the method without returning a count.
                counter++;
            }

            // Return the Count
            return counter;
        }

        #endregion
    }
}
