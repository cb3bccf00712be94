using UnityEngine;

namespace EduUtils.Interface
{
    /// <summary>
    /// Base class of every game
    /// </summary>
    public class MainGameScript : MonoBehaviour
    {
        /// <summary>
        /// Set once the game has ended
        /// </summary>
        [ReadOnly]
        public bool gameIsDead = false;

        /// <summary>
        /// Ends the game once and logs the result: 1 won, 0 lost
        /// </summary>
        public void die(int result)
        {
            if (gameIsDead)
            {
                return;
            }
            gameIsDead = true;
            Debug.Log(result == 1 ? "Game over: won" : "Game over: lost");
        }
    }
}
