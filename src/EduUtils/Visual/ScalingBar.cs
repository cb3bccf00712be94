using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// A bar whose x scale shows a percentage
    /// </summary>
    public class ScalingBar : MonoBehaviour
    {
        [SerializeField]
        private float _precentage = 100;

        /// <summary>
        /// 0 to 100
        /// </summary>
        public float precentage
        {
            get { return _precentage; }
            set
            {
                _precentage = Mathf.Clamp(value, 0, 100);
                Vector3 scale = transform.localScale;
                transform.localScale = new Vector3(_precentage / 100, scale.y, scale.z);
            }
        }
    }
}
