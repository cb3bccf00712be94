/*
 * Turns calls to its dispatch methods into C# events with three payload types: a GameObject, a
 * string, or the helper itself. Each dispatch method does nothing when its event has no
 * subscribers.
 */
using System;
using UnityEngine;
using DG;


namespace EduUtils.Visual
{
    /// <summary>
    /// Helper class for the TweenCallback using event
    /// </summary>
    public class TweenCallbackHelper : MonoBehaviour
    {
        #region Properties

        public event TweenCallbackDelegate<GameObject> TweenEventGameObject;

        public event TweenCallbackDelegate<String> TweenEventString;

        public event TweenCallbackDelegate<TweenCallbackHelper> TweenEventTarget;

        #endregion

        #region Main Methods

        public delegate void TweenCallbackDelegate<T>(T argumeny);

        public void dispatchWithGameObject(GameObject target)
        {
            // A null target falls back to the GameObject this component is attached to, so
            // subscribers get an object even when none was passed.
            if (this.TweenEventGameObject != null)
            {
                // if a gameobject was sent, use that
                if (target != null)
                {
                    this.TweenEventGameObject(target);
                }
                // otherwise, use the current gameObject
                else
                {
                    this.TweenEventGameObject(this.gameObject);
                }
            }
        }

        public void dispatchWithString(String target)
        {
            if (this.TweenEventString != null)
            {
                // The string is passed on as given, including null.
                this.TweenEventString(target);
            }
        }

        public void dispatchWithCurrent()
        {
            if (this.TweenEventTarget != null)
            {
                this.TweenEventTarget(this);
            }
        }

        #endregion
    }
}
