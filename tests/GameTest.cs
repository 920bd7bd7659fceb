using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, a zero clock, no input and its own PlayerPrefs file.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest ()
	{
		Engine.Reset();
		Resources.Clear();
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		PlayerPrefs.Reload();
		UnityEngine.Random.InitState(1);
	}

	public void Dispose ()
	{
		File.Delete(PlayerPrefs.path);
	}

	/// <summary>
	/// A scene object with the given components, added in order (so each Awake sees the ones before).
	/// </summary>
	protected static GameObject Make (string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		foreach (Type type in components) go.AddComponent(type);
		return go;
	}
}
