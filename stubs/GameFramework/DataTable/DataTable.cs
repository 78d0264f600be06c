// Stand-in for GameFramework's data tables (GameFramework.DataTable): rows found by id.

namespace GameFramework.DataTable
{
    /// <summary>
    /// One row of a data table.
    /// </summary>
    public interface IDataRow
    {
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
    }
}
