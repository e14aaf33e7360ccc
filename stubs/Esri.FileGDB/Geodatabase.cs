// Stand-in for Esri's File Geodatabase API: a geodatabase is a folder, and each table in it is one
// <Name>.xml file, in the form that DataTable.WriteXml writes with XmlWriteMode.WriteSchema.

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace Esri.FileGDB
{
    public class Geodatabase : IDisposable
    {
        #region Fields

        private readonly string path;

        #endregion

        private Geodatabase(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Opens the geodatabase in the folder passed; throws FileGDBException for a folder that is not there.
        /// </summary>
        public static Geodatabase Open(string path)
        {
            if (!Directory.Exists(path)) throw new FileGDBException("The geodatabase " + path + " does not exist.");
            return new Geodatabase(path);
        }

        /// <summary>
        /// Gets the paths of the tables of the type passed: "Feature Class" for a table with a Geometry
        /// field, "Table" for the others.
        /// </summary>
        public string[] GetChildDatasets(string parentPath, string datasetType)
        {
            return Directory.GetFiles(path, "*.xml")
                .Where(file =>
                    (Table.Read(file).Columns.Cast<DataColumn>().Any(column => Table.FieldTypeOf(column) == FieldType.Geometry)
                        ? "Feature Class"
                        : "Table") == datasetType)
                .Select(file => parentPath + Path.GetFileNameWithoutExtension(file))
                .ToArray();
        }

        /// <summary>
        /// Opens a table by its name, with or without the leading backslash.
        /// </summary>
        public Table OpenTable(string tableName)
        {
            var file = Path.Combine(path, tableName.TrimStart('\\') + ".xml");
            if (!File.Exists(file)) throw new FileGDBException("The table " + tableName + " does not exist.");
            return new Table(file);
        }

        public void Close()
        {
        }

        public void Dispose()
        {
        }
    }

    public class FileGDBException : Exception
    {
        public FileGDBException(string message) : base(message)
        {
        }
    }

    public enum FieldType
    {
        SmallInteger,
        Integer,
        Single,
        Double,
        String,
        Date,
        OID,
        Geometry,
        Blob,
        Raster,
        GUID,
        GlobalID,
        XML
    }

    public enum GeometryType
    {
        Point,
        Polyline,
        Polygon
    }

    public enum RowInstance
    {
        Unique
    }
}
