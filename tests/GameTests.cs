using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh with the example's scenes, and plays it as the
/// example does. The sounds the mixer prints are kept in <see cref="sounds"/>.</summary>
public abstract class GameTests
{
	protected readonly StringWriter sounds = new StringWriter();

	protected GameTests()
	{
		Host.Reset();
		Levels.Register();
		Console.SetOut(sounds);
	}

	protected static void Press(string name)
	{
		Program.Press(GameObject.Find(name));
	}

	protected static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
