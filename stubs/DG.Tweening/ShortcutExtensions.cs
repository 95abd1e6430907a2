// Stand-in for DOTween's shortcut extension methods DOLocalMove, DOScale and DOFade (the DOTween library is not available here).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Moves the local position from where it is now to endValue in duration seconds.
        /// </summary>
        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localPosition;
            return new Tween(target, duration, t => target.localPosition = Vector3.Lerp(start, endValue, t));
        }

        /// <summary>
        /// Scales from the current local scale to endValue in duration seconds.
        /// </summary>
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            return new Tween(target, duration, t => target.localScale = Vector3.Lerp(start, endValue, t));
        }

        /// <summary>
        /// Fades the colour's alpha from the current one to endValue in duration seconds.
        /// </summary>
        public static Tween DOFade(this Graphic target, float endValue, float duration)
        {
            float start = target.color.a;
            return new Tween(target, duration, t =>
            {
                Color color = target.color;
                color.a = Mathf.Lerp(start, endValue, t);
                target.color = color;
            });
        }
    }
}
