/*
 * Extension helpers that play a legacy Animation, either by the position of a state or by a clip
 * loaded from a resource path.
 */
using UnityEngine;

namespace Assets.External_Assets.Utils
{
	public static class AnimationHelper 
	{
	    public static void PlayOnIndex(this Animation animation, int index)
	    {
	        AnimationState target = null;
	        var i = 0;
	        // States are counted in enumeration order; a negative or too-large index logs and
	        // plays nothing.
	        foreach (AnimationState state in animation)
	        {
	            if (i == index)
	            {
	                target = state;
	                break;
	            }
	            i++;
	        }

	        if (target != null)
	        {
	            Log.Debug(target.name, index);
	            animation.Play(target.name);
            }
        }

		public static void PlayAnimation(this GameObject gameObject, string animationPath) 
		{
			var animation = gameObject.GetComponent<Animation>();
            string clip = "clipName_" + animationPath;
			// The clip is added only when this call creates the component; later calls just play
			// it by its prefixed name.
			if (animation == null) {
				animation = gameObject.AddComponent<Animation>();
				animation.AddClip(LoadResourcesCache.Instance.LoadAndInit<AnimationClip>(animationPath),clip );
			}
			animation.Play(clip);
		}
    }
}
