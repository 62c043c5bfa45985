// Stands in for Unity Ads' ShowOptions and ShowResult: the callback a show reports its outcome to.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public enum ShowResult
    {
        Finished,
        Skipped,
        Failed
    }
}
