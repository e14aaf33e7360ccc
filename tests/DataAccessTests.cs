/*
 * Runs DataAccess against a fresh copy of the Sample.gdb folder found beside the test binaries.
 * xUnit builds a new instance for each test, so the constructor copies the files into a random
 * temp folder and Dispose deletes it; inserts and file deletions in one test stay out of the
 * others. The Rows helper casts each dynamic row to a dictionary, so fields can be checked by name
 * and key order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Synergy.FileGDB.DataConnector;
using Xunit;

namespace Synergy.FileGDB.DataConnector.Tests
{
    /// <summary>
    /// Each test runs on its own copy of examples/Sample.gdb.
    /// </summary>
    public class DataAccessTests : IDisposable
    {
        private readonly string gdb = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public DataAccessTests()
        {
            Directory.CreateDirectory(gdb);
            // Only top-level files are copied, which is enough because each table is one
            // <Name>.xml file directly in the folder.
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Sample.gdb")))
                File.Copy(file, Path.Combine(gdb, Path.GetFileName(file)));
        }

        public void Dispose()
        {
            Directory.Delete(gdb, true);
        }

        private List<IDictionary<string, object>> Rows(string tableName, string selectFields = "*", string whereClause = null)
        {
            return DataAccess.GetDynamicTableData(gdb, tableName, selectFields, whereClause)
                .Cast<IDictionary<string, object>>().ToList();
        }

        #region Jobs

        [Fact]
        public void ListsTheTablesSortedWithoutFeatureClasses()
        {
            // Wells and Parcels, read later as features, carry a Geometry field and so are
            // expected to be left out of this list.
            Assert.Equal(new[] {"RR_Ranges", "Table1"}, DataAccess.GetTablesInFileGeodatabase(gdb));
        }

        [Fact]
        public void ReadsEveryRowWithEachFieldByItsTypeAndNullsAsNull()
        {
            var rows = Rows("Table1");

            Assert.Equal(3, rows.Count);
            Assert.Equal(new Dictionary<string, object>
            {
                {"DateField", new DateTime(2020, 1, 15)}, {"DoubleField", 1.5}, {"FloatField", 2.25f},
                {"GuidField", Guid.Parse("1b4e28ba-2fa1-11d2-883f-0016d3cca427")}, {"LongIntField", 100},
                {"OBJECTID", 1}, {"ShortIntField", (short) 7}, {"TextField", "Alpha"}
            }, rows[0]);
            // The third row still has all 8 keys, but every field but OBJECTID comes back as null,
            // not DBNull.
            Assert.Equal(8, rows[2].Count);
            Assert.All(rows[2].Where(field => field.Key != "OBJECTID"), field => Assert.Null(field.Value));
        }

        [Fact]
        public void InsertsATable1RowThatTheGeodatabaseNumbers()
        {
            DataAccess.InsertTableData(gdb, new Table1
            {
                OBJECTID = 99, DoubleField = 0.5, FloatField = 1.25f, LongIntField = 42, ShortIntField = 3,
                TextField = "Delta", DateField = new DateTime(2022, 3, 4)
            });

            var rows = Rows("Table1");
            Assert.Equal(4, rows.Count);
            // The OBJECTID of 99 passed in is not kept: the new row gets 4, the next after the
            // sample's 1 to 3, and the unset GuidField reads back as null.
            Assert.Equal(new object[] {4, 0.5, 1.25f, 42, (short) 3, "Delta", new DateTime(2022, 3, 4), null},
                new[] {"OBJECTID", "DoubleField", "FloatField", "LongIntField", "ShortIntField", "TextField", "DateField", "GuidField"}
                    .Select(field => rows[3][field]));
        }

        #endregion

        #region Rules

        [Fact]
        public void CutsAStringToItsFieldLengthOnInsert()
        {
            DataAccess.InsertTableData(gdb, new Table1 {TextField = "Twelve chars"});

            // "Twelve chars" has 12 characters and comes back cut to its first 10, so the sample's
            // TextField is expected to hold 10.
            Assert.Equal("Twelve cha", Rows("Table1").Last()["TextField"]);
        }

        [Fact]
        public void SelectsTheFieldsGivenInOrderAndSortsByTheOrderByClause()
        {
            var rows = Rows("Table1", "TextField, OBJECTID", "LongIntField > 0 ORDER BY OBJECTID DESC");

            Assert.Equal(new[] {"TextField", "OBJECTID"}, rows[0].Keys);
            // Row 3's LongIntField is null, so "> 0" leaves only rows 1 and 2, and DESC orders
            // them 2, then 1.
            Assert.Equal(new object[] {2, 1}, rows.Select(row => row["OBJECTID"]));
        }

        [Theory]
        [InlineData("Missing.gdb", "*", null)]
        [InlineData("", "NoSuchField", null)]
        [InlineData("", "*", "LongIntField >")]
        public void GivesAnEmptyListForAMissingFolderOrABadQuery(string folder, string selectFields, string whereClause)
        {
            // Path.Combine with "" gives the temp folder itself. The cases are a folder that does
            // not exist, an unknown field and an unfinished where clause; each must give an empty
            // result rather than an exception.
            Assert.Empty(DataAccess.GetDynamicTableData(Path.Combine(gdb, folder), "Table1", selectFields, whereClause));
        }

        [Fact]
        public void ReadsAPointFeatureAsItsXAndYInAGeodatabaseWithNoTables()
        {
            // With both plain tables deleted, only the feature classes remain, and a point still
            // reads, with its x and y under the xMin and yMin keys.
            File.Delete(Path.Combine(gdb, "Table1.xml"));
            File.Delete(Path.Combine(gdb, "RR_Ranges.xml"));

            Assert.Equal(new[] {(-122.5, 45.25), (-121.75, 46.5)},
                Rows("Wells").Select(row => ((double) row["xMin"], (double) row["yMin"])));
        }

        [Fact]
        public void ReadsAPolygonFeatureAsItsExtent()
        {
            // Each polygon comes back as the four values of its bounding box.
            Assert.Equal(new[] {(10.0, 20.0, 30.0, 50.0), (-5.5, -2.0, 4.0, 8.25)},
                Rows("Parcels").Select(row => ((double) row["xMin"], (double) row["yMin"], (double) row["xMax"], (double) row["yMax"])));
        }

        #endregion
    }
}
