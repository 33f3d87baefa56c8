// Stand-in for Zenject (the dependency-injection framework): the [Inject] attribute and IInitializable.
// No container: nothing injects; the game's callers wire things themselves.
using System;

namespace Zenject
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Parameter)]
	public class InjectAttribute : Attribute { }

	public interface IInitializable
	{
		void Initialize();
	}
}
