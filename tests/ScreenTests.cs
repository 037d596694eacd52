/*
 * Builds level 40's intro by hand and registers it, then checks the intro against Host time, along
 * with the number text, the title fade, the lives panel slide and the fail sound's repeat guard,
 * counting the lines the mixer prints.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Level 40's intro (on a scene of its own, since the example has no level
/// 40), the number and title, the lives panel and the fail sound.</summary>
public class ScreenTests : GameTests
{
	private static void Level40()
	{
		level40 intro = new GameObject("Level40").AddComponent<level40>();
		intro.transform.position = new Vector3(50, 0, 10);
		intro.gameObject.AddComponent<Animation>();
		intro.anchor = new GameObject("Anchor").AddComponent<tk2dCameraAnchor>();
		intro.kropka1 = new GameObject("Dot1").AddComponent<tk2dSprite>();
		intro.kropka2 = new GameObject("Dot2").AddComponent<tk2dSprite>();
		intro.kropka3 = new GameObject("Dot3").AddComponent<tk2dSprite>();
	}

	[Fact]
	public void LevelFortyPlaysItsIntroOnceThenStartsAtItsEnd()
	{
		Host.Register("40", Level40);
		Program.Load("40");
		level40 intro = Find<level40>("Level40");
		// Loading moves the intro from z 10 to -80; the anchor is on by 1.6 s and off by 2 s, with
		// the animation playing and the last dot opaque.
		Assert.Equal(-80, intro.transform.position.z);
		Host.Run(1.6f);
		Assert.True(intro.anchor.enabled);
		Host.Run(0.4f);
		Assert.False(intro.anchor.enabled);
		Assert.True(intro.animation.isPlaying);
		Assert.True(intro.kropka3.color.a >= 1);
		Assert.Equal(1, PlayerPrefs.GetInt("levelsOff"));

		// With levelsOff now saved as 1, the second load puts the intro at the origin, with no
		// anchor, no animation and the first dot opaque.
		Program.Load("40");
		intro = Find<level40>("Level40");
		Assert.Equal(new Vector3(0, 0, 0), intro.transform.position);
		Assert.False(intro.anchor.enabled);
		Assert.False(intro.animation.isPlaying);
		Assert.Equal(1, intro.kropka1.color.a);
	}

	[Fact]
	public void NumberShowsTheLevelAndTitleFadesOut()
	{
		Program.Load("2");
		Assert.Equal("2", Find<tk2dTextMesh>("Number").text);
		Find<numberControl>("Number").ChangeAlpha(0.5f);
		Assert.Equal(0.5f, Find<tk2dTextMesh>("Number").color.a);

		title heading = Find<title>("Title");
		heading.StartCoroutine(heading.Hide());
		Host.Run(0.4f);
		Assert.True(Find<tk2dSprite>("Title").color.a <= 0);
	}

	[Fact]
	public void LivesPanelSlidesOutAndBackIn()
	{
		Program.Load("1");
		lifesControl lifes = Find<lifesControl>("Lifes");
		lifes.StartCoroutine(lifes.GoOut());
		Host.Run(0.6f);
		// GoOut brings the container to x 0 within 0.6 s, and GoIn takes it to -30.
		Assert.Equal(0, lifes.cont.localPosition.x);

		lifes.StartCoroutine(lifes.GoIn());
		Host.Run(0.6f);
		Assert.Equal(-30, lifes.cont.localPosition.x);
	}

	[Fact]
	public void FailSoundDropsACallWithinFiftyMillisecondsOfTheLast()
	{
		Program.Load("1");
		AudioControl audio = Find<AudioControl>("MasterAudio");
		audio.StartCoroutine(audio.PlayEnder());
		audio.StartCoroutine(audio.PlayClickUp());
		// The second PlayEnder comes 0.04 s after the first, inside 50 ms, and prints nothing.
		Host.Run(0.04f);
		audio.StartCoroutine(audio.PlayEnder());
		Assert.Single(Regex.Matches(sounds.ToString(), "sound fail plays"));

		// At 0.06 s from the first call a second fail print has appeared.
		Host.Run(0.02f);
		audio.StartCoroutine(audio.PlayClickUp());
		Assert.Equal(2, Regex.Matches(sounds.ToString(), "sound fail plays").Count);
	}
}
