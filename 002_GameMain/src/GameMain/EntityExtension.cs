using GameFramework.DataTable;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace GameMain
{
    /// <summary>
    /// Entity helpers of the demo game: serial ids for new entities and showing an asteroid.
    /// </summary>
    public static class EntityExtension
    {
        // Negative, so they never meet ids given out elsewhere.
        private static int s_SerialId = 0;

        public static int GenerateSerialId(this EntityComponent entityComponent)
        {
            return --s_SerialId;
        }

        /// <summary>
        /// Shows the asteroid as an entity at data.Position: a clone of the row's asset from the
        /// Entities folder when it loads, otherwise an empty object named after the asset.
        /// </summary>
        public static void ShowAsteroid(this EntityComponent entityComponent, AsteroidData data)
        {
            IDataTable<DRAsteroid> dtAsteroid = GameEntry.DataTable.GetDataTable<DRAsteroid>();
            DRAsteroid row = dtAsteroid == null ? null : dtAsteroid.GetDataRow(data.TypeId);
            if (row == null)
            {
                Log.Warning("Can not load asteroid id '{0}' from data table.", data.TypeId);
                return;
            }
            GameObject asset = Resources.Load<GameObject>("Entities/" + row.AssetName);
            GameObject go = asset != null ? Object.Instantiate(asset) : new GameObject(row.AssetName);
            go.name = string.Format("{0} ({1})", row.AssetName, data.Id);
            go.transform.SetParent(entityComponent.transform, false);
            go.transform.position = data.Position;
            if (go.GetComponent<Entity>() == null)
            {
                go.AddComponent<Entity>();
            }
        }
    }
}
