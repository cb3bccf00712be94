/*
 * Picks from the allowed values while avoiding only the previous pick, with no no-repeat cycle;
 * when nothing else is allowed, as with a single value, that value repeats.
 */
using System.Collections.Generic;
using System.Linq;

namespace EduUtils.GameUtil.RandomizerRules
{
    /// <summary>
    /// Never gives the same value twice in a row
    /// </summary>
    public class SemiRandom : RandomizerRule
    {
        private int? last;

        public override int next(List<int> allowed)
        {
            List<int> others = allowed.Where(v => v != last).ToList();
            if (others.Count == 0)
            {
                others = allowed;
            }
            last = others[UnityEngine.Random.Range(0, others.Count)];
            return last.Value;
        }
    }
}
