/*
 * A single tab-separated line is parsed into read-only properties, which are set only by
 * ParseDataRow. Rows are later found by Id, as ShowAsteroid does with TypeId.
 */
using System;
using System.Globalization;
using GameFramework.DataTable;

namespace GameMain
{
    /// <summary>
    /// A row of the demo's asteroid table: a tab-separated line "id, asset name, max HP, speed".
    /// </summary>
    public class DRAsteroid : IDataRow
    {
        public int Id
        {
            get;
            private set;
        }

        public string AssetName
        {
            get;
            private set;
        }

        public int MaxHP
        {
            get;
            private set;
        }

        public float Speed
        {
            get;
            private set;
        }

        public bool ParseDataRow(string dataRowString)
        {
            string[] columns = dataRowString.Split('\t');
            int id;
            // A line with fewer than four columns, or whose first column is not an integer,
            // returns false without throwing.
            if (columns.Length < 4 || !int.TryParse(columns[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
            {
                return false;
            }
            Id = id;
            AssetName = columns[1];
            // Once the id check has passed, a bad HP or speed throws FormatException instead of
            // returning false. Any columns after the fourth are ignored.
            MaxHP = int.Parse(columns[2], CultureInfo.InvariantCulture);
            Speed = float.Parse(columns[3], CultureInfo.InvariantCulture);
            return true;
        }
    }
}
