using UnityEngine;

namespace Assets.External_Assets.TSFX.core
{
    /// <summary>
    /// Textures the TSFX effects share. The gradients are blank placeholders: the art is not
    /// part of the scripts.
    /// </summary>
    public class SharedMST
    {
        private static SharedMST m_Instance;

        public static SharedMST Instance
        {
            get
            {
                if (m_Instance == null)
                    m_Instance = new SharedMST();
                return m_Instance;
            }
        }

        public Texture2D SHINY_GRADIENT = new Texture2D(2, 2);
        public Texture2D SHINY_GRADIENT_1 = new Texture2D(2, 2);
        public Texture2D SHINY_GRADIENT_2 = new Texture2D(2, 2);
        public Texture2D SHINY_GRADIENT_3 = new Texture2D(2, 2);
    }
}
