using UnityEngine;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// GameObject helpers
    /// </summary>
    public static class GameObjectExtensions
    {
        /// <summary>
        /// The component, added if missing
        /// </summary>
        public static T GetOrAddComponent<T>(this GameObject target) where T : Component, new()
        {
            T found = target.GetComponent<T>();
            return found != null ? found : target.AddComponent<T>();
        }
    }
}
