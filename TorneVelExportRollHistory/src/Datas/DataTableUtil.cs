/*
 * Turns a list of objects into a DataTable with string-typed columns and one row per object,
 * filling each cell by reflection from the property of T whose name equals the column name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace TorneVel.ExportRollHistory.Datas
{
    internal static class DataTableUtil
    {

        public static DataTable toDataTable<T>(string[] names, List<T> lists)
        {
            return toDataTable(names.Select(name => new DataColumn(name, typeof(string))).ToArray(), lists);
        }


        private static DataTable toDataTable<T>(DataColumn[] columns, List<T> lists)
        {
            var ret = new DataTable();

            ret.Columns.AddRange(columns);

            lists.ForEach((obj) =>
            {
                var row = ret.NewRow();
                Array.ForEach(columns, (column) =>
                {
                    // GetProperty matches a public property by exact, case-sensitive name; a name
                    // with no such property leaves propertyInfo null, and the next line then
                    // throws.
                    var propertyInfo = typeof(T).GetProperty(column.ColumnName);
                    row[column.ColumnName] = propertyInfo.GetValue(obj);
                });
                ret.Rows.Add(row);
            });

            return ret;
        }
    }
}
