using UnityEngine;
using DG.Tweening;

namespace EduUtils.Visual.FadeScreen
{
    /// <summary>
    /// States of a fade screen
    /// </summary>
    public enum FadeState
    {
        INVISIBLE,
        VISIBLE,
        FADE_IN,
        FADE_OUT
    }

    /// <summary>
    /// A full-screen sprite that covers and uncovers the screen
    /// </summary>
    public class FadeScreen : MonoBehaviour
    {
        public delegate void FadeDeleage(FadeScreen target, FadeState state);

        /// <summary>
        /// Raised with FADE_IN once the screen is covered, FADE_OUT once it is uncovered
        /// </summary>
        public event FadeDeleage FadeEvent;

        /// <summary>
        /// Makes a fade screen, covered unless the state is INVISIBLE
        /// </summary>
        public static FadeScreen CreateFadeScreen(FadeState state, string sortingLayer)
        {
            GameObject screen = new GameObject("FadeScreen");
            SpriteRenderer sprite = screen.AddComponent<SpriteRenderer>();
            sprite.sortingLayerName = sortingLayer;
            sprite.color = new Color(0, 0, 0, state == FadeState.INVISIBLE ? 0 : 1);
            return screen.AddComponent<FadeScreen>();
        }

        /// <summary>
        /// Covers the screen in fadeIn seconds, then uncovers it in fadeOut seconds
        /// </summary>
        public void FadeInOut(float fadeIn, float fadeOut)
        {
            SpriteRenderer sprite = GetComponent<SpriteRenderer>();
            sprite.DOFade(1, fadeIn).SetEase(Ease.Linear).OnComplete(() =>
            {
                dispatch(FadeState.FADE_IN);
                sprite.DOFade(0, fadeOut).SetEase(Ease.Linear).OnComplete(() => dispatch(FadeState.FADE_OUT));
            });
        }

        void dispatch(FadeState state)
        {
            if (FadeEvent != null)
            {
                FadeEvent(this, state);
            }
        }
    }
}
