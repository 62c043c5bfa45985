/*
 * Holds a UI Text and reports its preferred width, or 0 when the Text is null.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.utils
{
	public class TextWrapper
	{
		public Text Text;

		public float GetPreferredWidth()
		{
			if (this.Text != null)
			{
				return this.Text.preferredWidth;
			}
			return 0f;
		}
	}
}
