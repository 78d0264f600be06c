// Stand-in for UnityGameFramework.Runtime's Entity and EntityComponent: objects shown and hidden as game entities.
using GameFramework;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// Marks a GameObject as a game entity, which EntityComponent hides.
    /// </summary>
    public class Entity : MonoBehaviour
    {
    }

    /// <summary>
    /// Manages game entities.
    /// </summary>
    public class EntityComponent : GameFrameworkComponent
    {
        /// <summary>
        /// Hides the entity: its GameObject is deactivated.
        /// </summary>
        public void HideEntity(Entity entity)
        {
            if (entity == null)
            {
                throw new GameFrameworkException("Entity is invalid.");
            }

            entity.gameObject.SetActive(false);
        }
    }
}
