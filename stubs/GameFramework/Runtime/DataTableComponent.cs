// Stand-in for UnityGameFramework.Runtime's DataTableComponent: data tables by row type.
using GameFramework.DataTable;

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// Would hold one data table per row type; the game makes none.
    /// </summary>
    public class DataTableComponent : GameFrameworkComponent
    {
        /// <summary>
        /// The table of rows of type T: null, since no table was made.
        /// </summary>
        public IDataTable<T> GetDataTable<T>() where T : IDataRow
        {
            return null;
        }
    }
}
