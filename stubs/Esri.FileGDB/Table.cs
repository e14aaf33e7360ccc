// Stand-in for Esri's File Geodatabase API: a table held in memory as a System.Data DataTable, read
// from and saved to its <Name>.xml file. A column's FieldType name is kept in its
// ExtendedProperties["FieldType"].

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace Esri.FileGDB
{
    public class Table : IDisposable
    {
        #region Fields

        private readonly string path;
        private readonly DataTable data;

        #endregion

        internal Table(string path)
        {
            this.path = path;
            data = Read(path);
        }

        internal static DataTable Read(string path)
        {
            var table = new DataTable();
            table.ReadXml(path);
            return table;
        }

        internal static FieldType FieldTypeOf(DataColumn column)
        {
            return (FieldType) Enum.Parse(typeof(FieldType), (string) column.ExtendedProperties["FieldType"]);
        }

        /// <summary>
        /// Queries the table. The cursor is read forward once, each row being handed out only once.
        /// </summary>
        public EnumRows Search(string subfields, string whereClause, RowInstance rowInstance)
        {
            return new EnumRows(data, subfields, whereClause);
        }

        public Row CreateRowObject()
        {
            return new Row(data.NewRow(), data.Columns.Cast<DataColumn>().ToList());
        }

        /// <summary>
        /// Adds the row to the table and saves the table's file.
        /// </summary>
        public void Insert(Row row)
        {
            data.Rows.Add(row.Data);
            data.WriteXml(path, XmlWriteMode.WriteSchema);
        }

        public void LoadOnlyMode(bool loadOnly)
        {
            if (loadOnly) data.BeginLoadData();
            else data.EndLoadData();
        }

        public void Close()
        {
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The cursor that Table.Search returns.
    /// </summary>
    public class EnumRows : IEnumerable<Row>, IDisposable
    {
        #region Fields

        private static readonly Regex OrderBy = new Regex(@"^(.*?)\s*\bORDER\s+BY\b(.*)$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private readonly DataTable data;
        private readonly string subfields;
        private readonly string whereClause;
        private IEnumerator<Row> cursor;

        #endregion

        internal EnumRows(DataTable data, string subfields, string whereClause)
        {
            this.data = data;
            this.subfields = subfields;
            this.whereClause = whereClause;
        }

        public IEnumerator<Row> GetEnumerator()
        {
            // Carry On from the Last Row Read
            cursor = cursor ?? Query();
            while (cursor.MoveNext())
                yield return cursor.Current;
        }

        private IEnumerator<Row> Query()
        {
            // Get the Selected Fields, in Order
            var fields = data.Columns.Cast<DataColumn>().ToList();
            if (subfields.Trim() != "*")
                fields = subfields.Split(',').Select(name => data.Columns[name.Trim()] ??
                    throw new FileGDBException("The field " + name.Trim() + " does not exist.")).ToList();

            // Split a Trailing ORDER BY into the Sort
            var filter = whereClause ?? "";
            var sort = "";
            var orderBy = OrderBy.Match(filter);
            if (orderBy.Success)
            {
                filter = orderBy.Groups[1].Value;
                sort = orderBy.Groups[2].Value;
            }

            DataRow[] rows;
            try
            {
                rows = data.Select(filter, sort);
            }
            catch (Exception exception)
            {
                throw new FileGDBException(exception.Message);
            }

            foreach (var row in rows)
                yield return new Row(row, fields);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
        }
    }
}
