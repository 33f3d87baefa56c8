// Stand-in for UnityEngine.Playables (Unity's Playables API), as a Timeline clip asset uses it: plain
// types; no graph is evaluated.
namespace UnityEngine.Playables
{
	public interface IPlayableBehaviour { }

	public abstract class PlayableBehaviour : IPlayableBehaviour { }

	public struct PlayableGraph { }

	public struct Playable { }

	public abstract class PlayableAsset : ScriptableObject
	{
		public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
	}

	public struct ScriptPlayable<T> where T : class, IPlayableBehaviour, new()
	{
		public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0) => new ScriptPlayable<T>();

		public static implicit operator Playable(ScriptPlayable<T> playable) => new Playable();
	}
}
