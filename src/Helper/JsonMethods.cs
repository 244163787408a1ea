/*
 * Converts DataTables into nested dictionaries that a JSON serializer renders as objects: each
 * table becomes a list of row dictionaries keyed by column name, and both ToJson overloads wrap
 * those lists in a dictionary keyed by table name.
 */
using System.Collections.Generic;
using System.Data;

namespace MvcApplication3.Helper
{
    public static class JsonMethods
    {
        private static List<Dictionary<string, object>> RowsToDictionary(DataTable table)
        {
            List<Dictionary<string, object>> objs = new List<Dictionary<string, object>>();
            foreach (DataRow dr in table.Rows)
            {
                Dictionary<string, object> drow = new Dictionary<string, object>();
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    // Values are the boxed cell objects, so a null cell stays DBNull; column names
                    // are unique within a table, so Add never meets a duplicate key.
                    drow.Add(table.Columns[i].ColumnName, dr[i]);
                }
                objs.Add(drow);
            }

            return objs;
        }

    public static Dictionary<string, object> ToJson(DataTable table)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add(table.TableName, RowsToDictionary(table));
        return data;
    }

        public static Dictionary<string, object> ToJson(DataSet data)
        {
            Dictionary<string, object> tables = new Dictionary<string, object>();           
            foreach (DataTable table in data.Tables)
            {            
                    // Dictionary.Add throws if two tables share a name; an empty DataSet yields an
                    // empty dictionary.
                    tables.Add(table.TableName, RowsToDictionary(table));              
            }
            return tables;
        }
    }
}
