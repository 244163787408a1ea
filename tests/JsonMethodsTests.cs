/*
 * Checks that JsonMethods.ToJson turns a DataSet into a dictionary keyed by table name, each value
 * a list of row dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MvcApplication3.Helper;
using Xunit;

namespace MvcApplication3.Tests
{
    public class JsonMethodsTests
    {
        [Fact]
        public void DataSetGivesOneEntryPerTableWithRowsInColumnOrder()
        {
            var data = new DataSet();
            var first = data.Tables.Add("first");
            // The columns are added as B then A, so the expected key order shows that column order
            // is kept rather than sorted.
            first.Columns.Add("B", typeof(string));
            first.Columns.Add("A", typeof(int));
            first.Rows.Add("x", 1);
            // The DataRow stores this null as DBNull.Value, which is what the row dictionary is
            // expected to hold.
            first.Rows.Add(null, 2);
            // A table with a column but no rows must still get an entry, holding an empty list.
            data.Tables.Add("second").Columns.Add("C");

            var json = JsonMethods.ToJson(data);

            Assert.Equal(new[] {"first", "second"}, json.Keys);
            var rows = (List<Dictionary<string, object>>) json["first"];
            Assert.Equal(2, rows.Count);
            Assert.Equal(new[] {"B", "A"}, rows[0].Keys);
            Assert.Equal(new object[] {"x", 1}, rows[0].Values);
            Assert.Equal(new object[] {DBNull.Value, 2}, rows[1].Values);
            Assert.Empty((List<Dictionary<string, object>>) json["second"]);
        }
    }
}
