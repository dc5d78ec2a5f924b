using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test gets the example's scene, built anew, and runs the example's commands on it.
public abstract class Game : IDisposable
{
	protected Game() => Scene.Build();

	protected static void Run(params string[] lines)
	{
		foreach (var line in lines) Program.Run(line);
	}

	protected static GameObject Obj(string name) => Engine.Named(name);

	protected static T Get<T>(string name) => Engine.Named(name).GetComponent<T>();

	// No script threw while the test ran.
	public void Dispose() => Assert.Equal(0, Engine.errors);
}
