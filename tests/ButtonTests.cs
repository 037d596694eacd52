using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Jobs 2-8 and 15: the buttons, the resume scene and General's count of hooks, on
/// scenes "1"-"3" that hold General, two hooks and every button, with maxLevel 3.</summary>
public class ButtonTests
{
	public ButtonTests()
	{
		Host.Reset();
		foreach (string level in new[] { "1", "2", "3" })
			Host.Register(level, Buttons);
		Host.Register("resume", () => new GameObject("Resume").AddComponent<goToMain>());
	}

	private static void Buttons()
	{
		new GameObject("General").AddComponent<General>();
		new GameObject("Hook1").tag = "Hook";
		new GameObject("Hook2").tag = "Hook";
		Arrows left = new GameObject("Left").AddComponent<Arrows>();
		left.left = true;
		left.maxLevel = 3;
		new GameObject("Right").AddComponent<Arrows>().maxLevel = 3;
		new GameObject("Restart").AddComponent<RestartLevel>();
		new GameObject("Reset").AddComponent<ResetGame>();
		new GameObject("Ending").AddComponent<endingButton>();
		new GameObject("Next").AddComponent<rightTest>();
		new GameObject("Exit").AddComponent<Exit>();
	}

	/// <summary>Loads the scene and runs the step in which its scripts start.</summary>
	internal static void Load(string level)
	{
		Application.LoadLevel(level);
		Host.Step();
		Host.Step();
	}

	internal static void Press(string name)
	{
		GameObject.Find(name).SendMessage("OnPressed");
		Host.Step();
	}

	[Fact]
	public void ResumeLoadsTheSavedCurrentLevelOrTheFirst()
	{
		Load("resume");
		Assert.Equal("1", Application.loadedLevelName);

		PlayerPrefs.SetInt("current", 3);
		Load("resume");
		Assert.Equal("3", Application.loadedLevelName);
	}

	[Fact]
	public void RightArrowLoadsTheNextLevelAndPastTheLastRecordsTheEndAndWraps()
	{
		Load("2");
		Press("Right");
		Assert.Equal("3", Application.loadedLevelName);

		Host.Step();
		Press("Right");
		Assert.Equal("1", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("ended"));
	}

	[Fact]
	public void LeftArrowLoadsThePreviousLevelAndWrapsFromTheFirst()
	{
		PlayerPrefs.SetInt("ended", 1);
		Load("2");
		Press("Left");
		Assert.Equal("1", Application.loadedLevelName);

		Host.Step();
		Press("Left");
		Assert.Equal("3", Application.loadedLevelName);
	}

	[Fact]
	public void ArrowsHideOnTheFurthestLevelAndOnTheFirstUntilTheGameIsEnded()
	{
		PlayerPrefs.SetInt("max", 2);
		Load("1");
		Assert.Null(GameObject.Find("Left"));
		Assert.NotNull(GameObject.Find("Right"));

		Load("2");
		Assert.Null(GameObject.Find("Right"));

		PlayerPrefs.SetInt("ended", 1);
		Load("2");
		Assert.NotNull(GameObject.Find("Right"));
		Load("1");
		Assert.NotNull(GameObject.Find("Left"));
	}

	[Fact]
	public void RestartReloadsTheLoadedLevel()
	{
		Load("2");
		GameObject general = GameObject.Find("General");
		Press("Restart");
		Assert.Equal("2", Application.loadedLevelName);
		Assert.NotSame(general, GameObject.Find("General"));
	}

	[Fact]
	public void ResetSetsTheSavedLevelToOneAndLoadsNothing()
	{
		PlayerPrefs.SetInt("Level", 3);
		Load("2");
		GameObject general = GameObject.Find("General");
		Press("Reset");
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Same(general, GameObject.Find("General"));
	}

	[Fact]
	public void EndingButtonLoadsTheFirstLevel()
	{
		Load("3");
		Press("Ending");
		Assert.Equal("1", Application.loadedLevelName);
	}

	[Fact]
	public void NextButtonLoadsTheLevelAfterTheSavedOne()
	{
		PlayerPrefs.SetInt("Level", 2);
		Load("1");
		Press("Next");
		Assert.Equal("3", Application.loadedLevelName);
	}

	[Fact]
	public void ExitButtonQuitsTheApplication()
	{
		Load("1");
		Press("Exit");
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void LastHookCountedOffSavesTheNextLevelAndLoadsIt()
	{
		Load("2");
		Assert.Equal(2, PlayerPrefs.GetInt("current"));
		General general = GameObject.Find("General").GetComponent<General>();

		general.StartCoroutine(general.RemoveOneHook());
		Host.Run(1);
		Assert.Equal("2", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("Level"));

		general.StartCoroutine(general.RemoveOneHook());
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
		Assert.Equal(3, PlayerPrefs.GetInt("max"));
		Host.Run(0.5f);
		Assert.Equal("3", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("current"));
	}
}
