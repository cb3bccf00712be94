using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// A list of objects of which only the current one is shown
    /// </summary>
    public class ObjectSequence : MonoBehaviour
    {
        /// <summary>
        /// The objects of the sequence
        /// </summary>
        public List<GameObject> children = new List<GameObject>();

        [SerializeField]
        private uint currentChildIndex = 0;

        public uint CurrentChildIndex
        {
            get { return currentChildIndex; }
        }

        public GameObject CurrentChild
        {
            get { return children[(int)currentChildIndex]; }
        }

        /// <summary>
        /// Shows the child at index and hides the others
        /// </summary>
        public void setCurrentChildIndex(int index)
        {
            currentChildIndex = (uint)index;
            for (int i = 0; i < children.Count; i++)
            {
                children[i].SetActive(i == index);
            }
        }

        /// <summary>
        /// The component of the current child
        /// </summary>
        public T GetCurrentSavedComponent<T>()
        {
            return CurrentChild.GetComponent<T>();
        }
    }
}
