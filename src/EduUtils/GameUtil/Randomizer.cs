using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EduUtils.GameUtil.RandomizerRules;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// Draws ints from min to max, both included, by a rule
    /// </summary>
    public class Randomizer
    {
        /// <summary>
        /// The rule that picks values and holds the blocked ones
        /// </summary>
        public RandomizerRule randomRule = new RandomizerRule();

        private List<int> values;

        private bool anyValue;

        /// <param name="anyValue">What getRandom() passes to getRandom(bool)</param>
        public Randomizer(int min, int max, bool anyValue = false)
        {
            this.values = Enumerable.Range(min, max - min + 1).ToList();
            this.anyValue = anyValue;
        }

        /// <summary>
        /// Draws the indexes of the collection
        /// </summary>
        public Randomizer(ICollection collection, bool anyValue = false) : this(0, collection.Count - 1, anyValue)
        {
        }

        public static Randomizer CreateRandomizer<TRule>(int min, int max, bool anyValue = false) where TRule : RandomizerRule, new()
        {
            return new Randomizer(min, max, anyValue) { randomRule = new TRule() };
        }

        public static Randomizer CreateRandomizer<TRule>(ICollection collection, bool anyValue = false) where TRule : RandomizerRule, new()
        {
            return CreateRandomizer<TRule>(0, collection.Count - 1, anyValue);
        }

        public int getRandom()
        {
            return getRandom(anyValue);
        }

        /// <param name="anyValue">True gives any value that isn't blocked, false follows the rule</param>
        public int getRandom(bool anyValue)
        {
            List<int> allowed = randomRule.allowed(values);
            return anyValue ? allowed[UnityEngine.Random.Range(0, allowed.Count)] : randomRule.next(allowed);
        }
    }
}
