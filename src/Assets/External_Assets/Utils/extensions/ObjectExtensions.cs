namespace Assets.External_Assets.Utils.extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Destroys the object when there is one, e.g. the result of a GetComponent that found
        /// nothing.
        /// </summary>
        public static void DestroySave(this UnityEngine.Object obj)
        {
            if (obj != null)
                UnityEngine.Object.Destroy(obj);
        }
    }
}
