/*
 * Polls its object's ParticleSystem each Update. On the first frame the system is no longer alive,
 * it disables itself so this runs once, raises ParticleSystemDone and then calls the overridable
 * onDone.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Visual
{
    /// <summary>
    /// Raises ParticleSystemDone once its particle system is no longer alive
    /// </summary>
    public class ParticleSystemEvent : MonoBehaviour
    {
        public event UnityAction<ParticleSystemEvent> ParticleSystemDone;

        void Update()
        {
            if (GetComponent<ParticleSystem>().IsAlive())
            {
                return;
            }
            enabled = false;
            if (ParticleSystemDone != null)
            {
                ParticleSystemDone(this);
            }
            onDone();
        }

        protected virtual void onDone()
        {
        }
    }
}
