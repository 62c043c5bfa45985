// Stand-in for DOTween (DG.Tweening): the eases, loop type and callback that the game's tweens
// use.

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
        OutBack,
        OutBounce
    }

    public enum LoopType
    {
        /// <summary>
        /// Every second loop plays backwards.
        /// </summary>
        Yoyo
    }

    public delegate void TweenCallback();
}
