using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Raises TriggerEntered when another collider begins to overlap this object
    /// </summary>
    public class ColliderEventSystem : MonoBehaviour
    {
        public delegate void ColliderDelegate(ColliderEventSystem target, Collider2D other);

        public event ColliderDelegate TriggerEntered;

        void OnTriggerEnter2D(Collider2D other)
        {
            if (TriggerEntered != null)
            {
                TriggerEntered(this, other);
            }
        }
    }
}
