using UnityEngine;
using UnityEngine.UI;

public static class ImageExtensions
{
    /// <summary>
    /// Sets only the alpha of the Image's color.
    /// </summary>
    public static void SetAlfa(this Image image, float alpha)
    {
        Color color = image.color;
        color.a = alpha;
        image.color = color;
    }
}
