/*
 * Scales a reference travel time to other distances at the same speed. A reference distance and
 * time are stored once, given as a number or taken as the distance between two points. calcTime
 * then returns newDistance * time / distance; for example, a reference of 10 units in 2 s gives
 * 0.8 s for 4 units.
 */
using System;
using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Simple TimeCalculator class
    /// </summary>
    [Serializable]
    public class TimeCalculator
	{
        /// <summary>
        /// Serialized but read-only, so the reference values show in the inspector.
        /// </summary>
        [ReadOnly]
        [SerializeField]
        private float _distance = 0f;
        [ReadOnly]
        [SerializeField]
        private float _time = 0f;

        public TimeCalculator(Vector3 refPoint1, Vector3 refPoint2, float time): this(Vector3.Distance(refPoint1, refPoint2), time)
        {
        }

        public TimeCalculator(float distance, float time)
        {
            this._distance = distance;
            this._time = time;
        }

        public float Distance
        {
            get { 
                return this._distance;
            }
        }

        public float Time
        {
            get
            {
                return this._time;
            }
        }

        public float calcTime(Vector3 point1, Vector3 point2)
        {
            return this.calcTime(Vector3.Distance(point1, point2));
        }

        public float calcTime(float newDistance)
        {
            // With a reference distance of zero, this float division yields infinity or NaN rather
            // than throwing.
            return newDistance * this._time / this._distance;
        }
	}
}
