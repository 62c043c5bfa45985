// Stand-in for DOTween (DG.Tweening): the shortcuts that start a tween on a transform.

using UnityEngine;

namespace DG.Tweening
{
    public static class TweenShortcuts
    {
        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return new Tween(() => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tween DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return new Tween(() => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration);
        }
    }
}
