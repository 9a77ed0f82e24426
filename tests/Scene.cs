using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new run of the stand-in host and sets up placeholder objects as a scene would hold them.
public abstract class Scene
{
	protected Scene()
	{
		Host.Reset();
		Random.source = new System.Random(1);
	}

	protected static GameObject Obj(string name, Vector3 position = default(Vector3), Transform parent = null)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = position;
		return g;
	}

	// The scene level loads once the given time has passed, not before.
	protected static void LoadsAfter(float seconds, int level)
	{
		int before = Application.loadedLevel;
		Host.Run(seconds - 0.1f);
		Assert.Equal(before, Application.loadedLevel);
		Host.Run(0.2f);
		Assert.Equal(level, Application.loadedLevel);
	}

	// A box collider object: a wall, a floor or a trigger.
	protected static Collider Box(string name, Vector3 position, Vector3 scale, string tag = "Untagged", int layer = 0)
	{
		GameObject g = Obj(name, position);
		g.tag = tag;
		g.layer = layer;
		g.transform.localScale = scale;
		return g.AddComponent<BoxCollider>();
	}
}
