using System;
using System.Collections.Generic;
using System.Linq;
using Synergy.FileGDB.DataConnector;

namespace Synergy.FileGDB.DataConnector.Example
{
    /// <summary>
    /// Usage:
    ///   Example GDB                               lists the tables in the geodatabase
    ///   Example GDB TABLE [FIELDS] [WHERE]        prints the rows of a table, FIELDS defaulting to *
    ///   Example GDB --insert TEXT LONGINT         inserts a Table1 row
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Usage: Example GDB [TABLE [FIELDS] [WHERE] | --insert TEXT LONGINT]");
                return 1;
            }

            // List the Tables
            if (args.Length == 1)
            {
                foreach (var table in DataAccess.GetTablesInFileGeodatabase(args[0]))
                    Console.WriteLine(table);
                return 0;
            }

            // Insert a Table1 Row
            if (args[1] == "--insert")
            {
                DataAccess.InsertTableData(args[0],
                    new Table1 {TextField = args[2], LongIntField = int.Parse(args[3])});
                return 0;
            }

            // Print the Rows of a Table
            var rows = DataAccess.GetDynamicTableData(args[0], args[1],
                args.Length > 2 ? args[2] : "*", args.Length > 3 ? args[3] : null);
            foreach (IDictionary<string, object> row in rows)
                Console.WriteLine(string.Join(", ", row.Select(field => field.Key + "=" + field.Value)));
            return 0;
        }
    }
}
