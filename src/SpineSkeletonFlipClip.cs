/*
 * Timeline clip carrying flipX and flipY flags, where each playable gets its own clone of the
 * template behaviour.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[System.Serializable]
public class SpineSkeletonFlipBehaviour : PlayableBehaviour
{
	public bool flipX;
	public bool flipY;
}

[System.Serializable]
public class SpineSkeletonFlipClip : PlayableAsset, ITimelineClipAsset
{
	public SpineSkeletonFlipBehaviour template = new SpineSkeletonFlipBehaviour ();
	/// <summary>
	/// None turns off blending, looping, speed and extrapolation for the clip.
	/// </summary>
	public ClipCaps clipCaps {
		get { return ClipCaps.None; }
	}

	public override Playable CreatePlayable (PlayableGraph graph, GameObject owner)
	{
		return ScriptPlayable<SpineSkeletonFlipBehaviour>.Create (graph, template);
	}
}
