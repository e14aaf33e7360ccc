// Stand-in for Esri's File Geodatabase API: a row of a table, over a System.Data DataRow, with the
// fields it carries, and the shape buffers that its geometry reads as.

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace Esri.FileGDB
{
    public class Row : IDisposable
    {
        internal Row(DataRow data, List<DataColumn> fields)
        {
            Data = data;
            FieldInformation = new FieldInfo(fields);
        }

        #region Public Properties

        public FieldInfo FieldInformation { get; }

        internal DataRow Data { get; }

        #endregion

        #region Get and Set Values

        public bool IsNull(string field) { return Data.IsNull(field); }
        public DateTime GetDate(string field) { return (DateTime) Data[field]; }
        public double GetDouble(string field) { return (double) Data[field]; }
        public int GetInteger(string field) { return (int) Data[field]; }
        public Guid GetGUID(string field) { return (Guid) Data[field]; }
        public float GetFloat(string field) { return (float) Data[field]; }
        public short GetShort(string field) { return (short) Data[field]; }
        public string GetString(string field) { return (string) Data[field]; }
        public string GetXML(string field) { return (string) Data[field]; }
        public Guid GetGlobalID() { return (Guid) Data[FieldOf(FieldType.GlobalID)]; }
        public int GetOID() { return (int) Data[FieldOf(FieldType.OID)]; }

        public void SetNull(string field) { Data[field] = DBNull.Value; }
        public void SetDate(string field, DateTime value) { Data[field] = value; }
        public void SetDouble(string field, double value) { Data[field] = value; }
        public void SetInteger(string field, int value) { Data[field] = value; }
        public void SetFloat(string field, float value) { Data[field] = value; }
        public void SetShort(string field, short value) { Data[field] = value; }
        public void SetString(string field, string value) { Data[field] = value; }

        #endregion

        /// <summary>
        /// Reads the Geometry field, a shape record as in the shapefile format: a little-endian int32
        /// shape type (1 point, 3 polyline, 5 polygon), then x and y for a point, or the box xmin,
        /// ymin, xmax, ymax for a polyline or polygon.
        /// </summary>
        public ShapeBuffer GetGeometry()
        {
            // Only the shape type is read, then either a point's x and y or the bounding box; a
            // polyline's or polygon's parts and vertices are left unread, so this
            // MultiPartShapeBuffer carries just Extent, unlike the Esri API's, which also exposes
            // the points and parts.
            using (var reader = new BinaryReader(new MemoryStream((byte[]) Data[FieldOf(FieldType.Geometry)])))
            {
                var shapeType = reader.ReadInt32();
                if (shapeType == 1)
                    return new PointShapeBuffer
                    {
                        geometryType = GeometryType.Point,
                        point = new Point {x = reader.ReadDouble(), y = reader.ReadDouble()}
                    };

                var geometryType = shapeType == 3 ? GeometryType.Polyline : GeometryType.Polygon;
                return new MultiPartShapeBuffer
                {
                    geometryType = geometryType,
                    Extent = new Envelope
                    {
                        xMin = reader.ReadDouble(), yMin = reader.ReadDouble(),
                        xMax = reader.ReadDouble(), yMax = reader.ReadDouble()
                    }
                };
            }
        }

        private DataColumn FieldOf(FieldType fieldType)
        {
            return Data.Table.Columns.Cast<DataColumn>().First(column => Table.FieldTypeOf(column) == fieldType);
        }

        public void Dispose()
        {
        }
    }

    public class FieldInfo
    {
        private readonly List<DataColumn> fields;

        internal FieldInfo(List<DataColumn> fields)
        {
            this.fields = fields;
        }

        public int Count
        {
            get { return fields.Count; }
        }

        public string GetFieldName(int fieldIndex) { return fields[fieldIndex].ColumnName; }
        public FieldType GetFieldType(int fieldIndex) { return Table.FieldTypeOf(fields[fieldIndex]); }
        public int GetFieldLength(int fieldIndex) { return fields[fieldIndex].MaxLength; }
    }

    public class ShapeBuffer : IDisposable
    {
        public GeometryType geometryType { get; set; }

        public void Dispose()
        {
        }
    }

    public class PointShapeBuffer : ShapeBuffer
    {
        public Point point { get; set; }
    }

    public class MultiPartShapeBuffer : ShapeBuffer
    {
        public Envelope Extent { get; set; }
    }

    public struct Point
    {
        public double x;
        public double y;
    }

    public struct Envelope
    {
        public double xMin;
        public double yMin;
        public double xMax;
        public double yMax;
    }
}
