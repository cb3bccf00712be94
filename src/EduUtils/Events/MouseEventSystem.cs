using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Mouse events with the clicked GameObject
    /// </summary>
    public class MouseEventSystem : GenericMouseEvent<GameObject>
    {
        protected override GameObject target
        {
            get { return gameObject; }
        }
    }
}
