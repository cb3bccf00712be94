using System.Collections.Generic;
using System.Linq;

namespace EduUtils.GameUtil.RandomizerRules
{
    /// <summary>
    /// Default rule: no value comes twice until all have come, then it starts again
    /// </summary>
    public class RandomizerRule
    {
        protected List<int> blocked = new List<int>();

        private List<int> used = new List<int>();

        /// <summary>
        /// The value never comes
        /// </summary>
        public void addBlock(int value)
        {
            blocked.Add(value);
        }

        /// <summary>
        /// The values that aren't blocked
        /// </summary>
        public List<int> allowed(List<int> values)
        {
            return values.Except(blocked).ToList();
        }

        /// <summary>
        /// Picks one of the allowed values
        /// </summary>
        public virtual int next(List<int> allowed)
        {
            List<int> fresh = allowed.Except(used).ToList();
            if (fresh.Count == 0)
            {
                used.Clear();
                fresh = allowed;
            }
            int value = fresh[UnityEngine.Random.Range(0, fresh.Count)];
            used.Add(value);
            return value;
        }
    }
}
