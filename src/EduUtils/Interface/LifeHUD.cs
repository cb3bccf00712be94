using UnityEngine;

namespace EduUtils.Interface
{
    /// <summary>
    /// Lives display: each active child is a heart
    /// </summary>
    public class LifeHUD : MonoBehaviour
    {
        /// <summary>
        /// Hides one heart
        /// </summary>
        /// <returns>The hearts left</returns>
        public int decreaseLifes()
        {
            int left = 0;
            Transform last = null;
            foreach (Transform heart in transform)
            {
                if (heart.gameObject.activeSelf)
                {
                    left++;
                    last = heart;
                }
            }
            if (last != null)
            {
                last.gameObject.SetActive(false);
                left--;
            }
            return left;
        }
    }
}
