/*
 * Tests how RecordMapperInstance fills the properties of an existing object from the current row
 * of an IDataReader. Each test builds a one-row DataTable, moves a reader onto that row, maps it
 * into a Row, and checks which properties changed, how values were converted, and which properties
 * were left alone.
 */
using System;
using System.Data;
using IntegrationCommon.Common;
using Xunit;

namespace IntegrationTests
{
    /// <summary>
    /// Only the properties marked with SqlField are expected to be filled; NotMapped has no
    /// attribute.
    /// </summary>
    public class RecordMapperTests
    {
        public class Row
        {
            [SqlField] public int Id { get; set; }
            [SqlField] public string Name { get; set; }
            [SqlField] public DateTime? Paid { get; set; }
            [SqlField] public decimal Amount { get; set; }
            [SqlField] public int? Count { get; set; }
            public string NotMapped { get; set; }
        }

        /// <summary>
        /// Moves the reader onto the table's single row, because ReadObject reads the current row
        /// and a new reader starts before the first one.
        /// </summary>
        private static IDataReader Reader(DataTable table)
        {
            var reader = table.CreateDataReader();
            Assert.True(reader.Read());
            return reader;
        }

        [Fact]
        public void ReadObject_MatchesNamesConvertsTypesAndLeavesTheRest()
        {
            var table = new DataTable();
            // The lowercase "id" still fills Id, so name matching ignores case, and the long value
            // 7 becomes an int.
            table.Columns.Add("id", typeof(long));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Paid", typeof(DateTime));
            table.Columns.Add("Amount", typeof(double));
            table.Columns.Add("Count", typeof(string));
            table.Columns.Add("NotMapped", typeof(string));
            table.Columns.Add("Extra", typeof(string));
            // Conversions covered here: DBNull for a string becomes null, double 12.5 becomes
            // decimal 12.5m, and the string "3" becomes the int? 3; the Extra column has no
            // property.
            table.Rows.Add(7L, DBNull.Value, new DateTime(2026, 1, 2), 12.5, "3", "x", "y");

            var row = new Row { Name = "old", NotMapped = "keep" };
            new RecordMapperInstance(typeof(Row), typeof(SqlField)).ReadObject(row, Reader(table));

            Assert.Equal(7, row.Id);
            Assert.Null(row.Name);
            Assert.Equal(new DateTime(2026, 1, 2), row.Paid);
            Assert.Equal(12.5m, row.Amount);
            Assert.Equal(3, row.Count);
            Assert.Equal("keep", row.NotMapped);
        }

        [Fact]
        public void ReadObject_DBNullGivesDefaultForValueTypesAndNullForNullables()
        {
            var table = new DataTable();
            table.Columns.Add("Amount", typeof(decimal));
            table.Columns.Add("Paid", typeof(DateTime));
            table.Rows.Add(DBNull.Value, DBNull.Value);

            var row = new Row { Amount = 5m, Paid = DateTime.Today };
            // With no attribute type given, the mapped properties are still filled.
            new RecordMapperInstance(typeof(Row), null).ReadObject(row, Reader(table));

            Assert.Equal(0m, row.Amount);
            Assert.Null(row.Paid);
        }
    }
}
