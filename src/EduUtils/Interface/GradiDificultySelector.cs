using UnityEngine;
using UnityEngine.Events;
using EduUtils.Events;

namespace EduUtils.Interface
{
    /// <summary>
    /// Level chooser: child i is the button of level i
    /// </summary>
    public class GradiDificultySelector : MonoBehaviour
    {
        /// <summary>
        /// Raised with the chosen level
        /// </summary>
        public event UnityAction<int> LevelSelcted;

        void Start()
        {
            int level = 0;
            foreach (Transform button in transform)
            {
                int buttonLevel = level++;
                button.gameObject.AddComponent<MouseEventSystem>().MouseEvent += (target, type) => selectLevel(buttonLevel, type);
            }
        }

        /// <summary>
        /// Hides the selector and raises LevelSelcted
        /// </summary>
        void selectLevel(int level, MouseEventType type)
        {
            if (type != MouseEventType.CLICK)
            {
                return;
            }
            gameObject.SetActive(false);
            if (LevelSelcted != null)
            {
                LevelSelcted(level);
            }
        }
    }
}
