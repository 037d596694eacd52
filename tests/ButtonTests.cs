/*
 * Drives the menu and arrow buttons through Program.Load and Press, then checks the loaded scene
 * name, the PlayerPrefs keys the buttons read and write (Level, current, max, ended) and the
 * fader's alpha as Host.Run advances time. Keys are set before loading because the scene reads
 * them as it starts.
 */
using UnityEngine;
using Xunit;

/// <summary>The title, the resume scene, the buttons, the arrows (maxLevel 3
/// in the example) and General's count of hooks.</summary>
public class ButtonTests : GameTests
{
	[Fact]
	public void TitlePlaysItsThemeAndAPressFadesOutThenLoadsTheSavedLevel()
	{
		PlayerPrefs.SetInt("Level", 2);
		Program.Load("title");
		Assert.Contains("sound t1 plays", sounds.ToString());
		Assert.NotNull(GameObject.Find("Fader"));

		Press("Play");
		// 0.96 s after the press the title is still loaded; the extra 0.04 s makes one second, and
		// then level 2, the saved Level, loads.
		Host.Run(0.96f);
		Assert.Equal("title", Application.loadedLevelName);
		Host.Run(0.04f);
		Assert.Equal("2", Application.loadedLevelName);
	}

	[Fact]
	public void FaderFadesInOverAboutTwoSecondsAndOutOverAboutHalfASecond()
	{
		Program.Load("title");
		tk2dSprite fader = Find<tk2dSprite>("Fader");
		Host.Run(1);
		// Alpha near 0.5 after one second, on a fade from 1 to about 0 over two seconds.
		Assert.InRange(fader.color.a, 0.45f, 0.55f);
		Host.Run(1);
		Assert.True(fader.color.a <= 0.01f);

		Press("Play");
		Host.Run(0.4f);
		// Fading out climbs about twice as fast: 0.4 s gives about 0.8, and 0.5 s reaches 1.
		Assert.InRange(fader.color.a, 0.75f, 0.9f);
		Host.Run(0.1f);
		Assert.True(fader.color.a >= 1);
	}

	[Fact]
	public void ResumeLoadsTheSavedCurrentLevelOrTheFirst()
	{
		Program.Load("resume");
		Assert.Equal("1", Application.loadedLevelName);

		PlayerPrefs.SetInt("current", 3);
		Program.Load("resume");
		Assert.Equal("3", Application.loadedLevelName);
	}

	[Fact]
	public void RightArrowLoadsTheNextLevelAndPastTheLastRecordsTheEndAndWraps()
	{
		Program.Load("2");
		Press("Right");
		Assert.Equal("3", Application.loadedLevelName);

		Host.Step();
		// From level 3, the last of three, Right wraps to 1 and saves ended as 1.
		Press("Right");
		Assert.Equal("1", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("ended"));
	}

	[Fact]
	public void LeftArrowLoadsThePreviousLevelAndWrapsFromTheFirst()
	{
		// ended is set so that Left shows on level 1, which the second press needs.
		PlayerPrefs.SetInt("ended", 1);
		Program.Load("2");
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
		Program.Load("1");
		Assert.Null(GameObject.Find("Left"));
		Assert.NotNull(GameObject.Find("Right"));

		Program.Load("2");
		// Level 2 equals the saved max, so it has no Right arrow until ended is set.
		Assert.Null(GameObject.Find("Right"));

		PlayerPrefs.SetInt("ended", 1);
		Program.Load("2");
		Assert.NotNull(GameObject.Find("Right"));
		Program.Load("1");
		Assert.NotNull(GameObject.Find("Left"));
	}

	[Fact]
	public void RestartReloadsTheLoadedLevel()
	{
		Program.Load("2");
		Press("Switch");
		Press("Restart");
		Assert.Equal("2", Application.loadedLevelName);
		// The switch turned by the first press is back at 0, so the restart rebuilt the scene.
		Assert.Equal(0, GameObject.Find("Switch").transform.eulerAngles.z);
	}

	[Fact]
	public void ResetSetsTheSavedLevelToOneAndLoadsNothing()
	{
		PlayerPrefs.SetInt("Level", 3);
		Program.Load("title");
		Press("Reset");
		Host.Run(1);
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal("title", Application.loadedLevelName);
	}

	[Fact]
	public void EndingButtonLoadsTheFirstLevel()
	{
		PlayerPrefs.SetInt("Level", 3);
		Program.Load("title");
		Press("Ending");
		Assert.Equal("1", Application.loadedLevelName);
	}

	[Fact]
	public void NextButtonLoadsTheLevelAfterTheSavedOne()
	{
		PlayerPrefs.SetInt("Level", 2);
		Program.Load("title");
		Press("Next");
		Assert.Equal("3", Application.loadedLevelName);
	}

	[Fact]
	public void ExitButtonQuitsTheApplication()
	{
		Program.Load("1");
		Press("Exit");
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void LastHookCountedOffSavesTheNextLevelAndLoadsIt()
	{
		Program.Load("2");
		Assert.Equal(2, PlayerPrefs.GetInt("current"));
		General general = Find<General>("General");

		general.StartCoroutine(general.RemoveOneHook());
		Host.Run(1);
		Assert.Equal("2", Application.loadedLevelName);
		// Counting off the first of level 2's two hooks saves nothing, even a second later.
		Assert.Equal(0, PlayerPrefs.GetInt("Level"));

		general.StartCoroutine(general.RemoveOneHook());
		// The last hook saves Level and max as 3 at once, and the load follows within half a
		// second.
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
		Assert.Equal(3, PlayerPrefs.GetInt("max"));
		Host.Run(0.5f);
		Assert.Equal("3", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("current"));
	}
}
