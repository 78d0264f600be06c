// Stand-in for GameFramework's data tables (GameFramework.DataTable): rows parsed from text, found by id.
using System.Collections.Generic;

namespace GameFramework.DataTable
{
    /// <summary>
    /// One row of a data table.
    /// </summary>
    public interface IDataRow
    {
        /// <summary>
        /// The row's id, unique in its table.
        /// </summary>
        int Id
        {
            get;
        }

        /// <summary>
        /// Fills the row from one line of the table's text; false when the line is not a row.
        /// </summary>
        bool ParseDataRow(string dataRowString);
    }

    /// <summary>
    /// A table of rows of type T.
    /// </summary>
    public interface IDataTable<T> where T : IDataRow
    {
        /// <summary>
        /// The number of rows.
        /// </summary>
        int Count
        {
            get;
        }

        /// <summary>
        /// The row with the given id, or the default (null) when there is none.
        /// </summary>
        T GetDataRow(int id);

        /// <summary>
        /// Every row, in the order of the text.
        /// </summary>
        T[] GetAllDataRows();
    }

    /// <summary>
    /// A table made from text: one row per line, blank lines and lines starting with '#' skipped.
    /// </summary>
    internal sealed class DataTable<T> : IDataTable<T> where T : class, IDataRow, new()
    {
        private readonly List<T> m_Rows = new List<T>();
        private readonly Dictionary<int, T> m_RowsById = new Dictionary<int, T>();

        public DataTable(string content)
        {
            if (content == null)
            {
                throw new GameFrameworkException("Data table content is invalid.");
            }

            foreach (string rawLine in content.Split('\n'))
            {
                string line = rawLine.TrimEnd('\r');
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                {
                    continue;
                }

                T row = new T();
                if (!row.ParseDataRow(line))
                {
                    continue;
                }

                if (m_RowsById.ContainsKey(row.Id))
                {
                    throw new GameFrameworkException(string.Format("Data table '{0}' already has row '{1}'.", typeof(T).Name, row.Id));
                }

                m_RowsById.Add(row.Id, row);
                m_Rows.Add(row);
            }
        }

        public int Count
        {
            get
            {
                return m_Rows.Count;
            }
        }

        public T GetDataRow(int id)
        {
            T row;
            return m_RowsById.TryGetValue(id, out row) ? row : null;
        }

        public T[] GetAllDataRows()
        {
            return m_Rows.ToArray();
        }
    }
}
