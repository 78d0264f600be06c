// Stand-in for UnityGameFramework.Runtime's DataTableComponent: data tables by row type.
using System;
using System.Collections.Generic;
using GameFramework;
using GameFramework.DataTable;

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// Holds one data table per row type, made from text by CreateDataTable.
    /// </summary>
    public class DataTableComponent : GameFrameworkComponent
    {
        private readonly Dictionary<Type, object> m_DataTables = new Dictionary<Type, object>();

        /// <summary>
        /// Makes the table of rows of type T from text (one row per line, '#' lines skipped).
        /// </summary>
        public IDataTable<T> CreateDataTable<T>(string content) where T : class, IDataRow, new()
        {
            if (m_DataTables.ContainsKey(typeof(T)))
            {
                throw new GameFrameworkException(string.Format("Data table '{0}' is already exist.", typeof(T).Name));
            }

            DataTable<T> dataTable = new DataTable<T>(content);
            m_DataTables.Add(typeof(T), dataTable);
            return dataTable;
        }

        /// <summary>
        /// The table of rows of type T, or null when it was not made.
        /// </summary>
        public IDataTable<T> GetDataTable<T>() where T : IDataRow
        {
            object dataTable;
            return m_DataTables.TryGetValue(typeof(T), out dataTable) ? (IDataTable<T>)dataTable : null;
        }
    }
}
