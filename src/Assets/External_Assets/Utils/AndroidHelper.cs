using UnityEngine;

namespace Assets.External_Assets.Utils
{
	public static class AndroidHelper
	{
		/// <summary>
		/// Returns sdk level
		/// E.g. 14 (Ice_Cream_Sandw), 15 (Ice_Cream_Sandwich_MR1), 16 (Jelly_Bean), 17 (Jelly_Bean_MR1), 18 (Jelly_Bean_MR2), 19 (KitKat), 20 (KitKatWatch), 21 (Lollipop), 22 (Lollipop_MR1), 23 (Marshmallow), 24 (Nougat), 25 (Nougat_MR)
		/// </summary>
		public static int GetSdkLevel()
		{
			// Reads Build.VERSION.SDK_INT through JNI; this only works on an Android player.
			var clazz = AndroidJNI.FindClass("android.os.Build$VERSION");
			var fieldID = AndroidJNI.GetStaticFieldID(clazz, "SDK_INT", "I");
			return AndroidJNI.GetStaticIntField(clazz, fieldID);
		}
	}
}
