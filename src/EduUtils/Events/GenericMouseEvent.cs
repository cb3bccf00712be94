using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Kinds of mouse event
    /// </summary>
    public enum MouseEventType
    {
        MouseDown,
        CLICK
    }

    /// <summary>
    /// Raises MouseEvent with its target on mouse down and on click
    /// </summary>
    public abstract class GenericMouseEvent<T> : MonoBehaviour
    {
        public delegate void MouseDelegate(T target, MouseEventType type);

        public event MouseDelegate MouseEvent;

        /// <summary>
        /// What the event hands on
        /// </summary>
        protected abstract T target { get; }

        void OnMouseDown()
        {
            dispatch(MouseEventType.MouseDown);
        }

        void OnMouseUpAsButton()
        {
            dispatch(MouseEventType.CLICK);
        }

        void dispatch(MouseEventType type)
        {
            if (MouseEvent != null)
            {
                MouseEvent(target, type);
            }
        }
    }
}
