// Stand-in for UnityEngine.Timeline (Unity's Timeline package): what a clip asset declares about itself.
using System;

namespace UnityEngine.Timeline
{
	[Flags]
	public enum ClipCaps { None = 0 }

	public interface ITimelineClipAsset
	{
		ClipCaps clipCaps { get; }
	}
}
