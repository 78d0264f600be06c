/*
 * When a collider leaves this object's trigger, an object carrying an Entity is hidden through the
 * entity manager, and any other object is logged as a warning and destroyed.
 */
using UnityEngine;
using UnityGameFramework.Runtime;

namespace GameMain
{
    public class HideByBoundary : MonoBehaviour {
        private void OnTriggerExit(Collider other) {
            GameObject go = other.gameObject;
            Entity entity = go.GetComponent<Entity>();
            if (entity == null) {
                Log.Warning("Unknown GameObject '{0}', you must use entity only.", go.name);
                Destroy(go);
            } else {
                GameEntry.Entity.HideEntity(entity);
            }
        }
    }
}
