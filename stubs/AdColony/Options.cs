// Stands in for AdColony's AppOptions and AdOptions, the options passed when configuring the SDK and
// when requesting an ad.
namespace AdColony
{
    /// <summary>
    /// App-wide options; AppVersion is the "version:...,store:..." string built from
    /// AdColonyBundleSettings.
    /// </summary>
    public class AppOptions
    {
        public string AppVersion;
    }

    /// <summary>
    /// Per-request options. The stand-in serves every request alike, so none are defined.
    /// </summary>
    public class AdOptions
    {
    }
}
