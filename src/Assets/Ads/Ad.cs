namespace Assets.Ads
{
    /// <summary>
    /// Base of the cascades: readiness, and the no-ads state that the banner and interstitial
    /// cascades check before showing.
    /// </summary>
    public abstract class Ad
    {
        /// <summary>
        /// Shared by all cascades. Nothing in the program sets it, so ads stay on.
        /// </summary>
        public static bool AdsDisabled { get; set; }

        public abstract bool IsReady();
    }
}
