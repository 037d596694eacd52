/*
 * Slides a row of child elements along local x when triggered, with a looping roll sound and a
 * hider sprite animation. Go arms the motion, and FixedUpdate then advances movingPart on each
 * physics step. When RemovePart has counted every element away, FixedUpdate closes the bar, kicks
 * the last cable's CableChecker and hides the title. StopMove either takes a life and rewinds the
 * bar through EndLive, or, when no lives remain, ends the level through EndAnimation and a
 * restart. The flags go, moving and isPlaying coordinate these paths, and Start must run before Go
 * because it looks up General.
 */
using System;

[System.Serializable]
public class HookControl : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// True while FixedUpdate should advance movingPart; it is cleared on a fault, on a stop or on
	/// completion.
	/// </summary>
	private bool go;
	public bool neverEnder;
	public UnityEngine.Transform movingPart;
	public tk2dSpriteAnimator hiderAnimator;
	private General general;
	public int deleteNumber;
	public bool cross;
	/// <summary>
	/// Guards the completion branch so that it runs once; StopMove clears it again.
	/// </summary>
	private bool moving;
	private UnityEngine.GameObject lastCable;
	/// <summary>
	/// Starts as movingPart's child count; only RemovePart lowers it.
	/// </summary>
	private int numberOfElements;
	/// <summary>
	/// Keeps repeated Go calls from restarting the open animation until EndLive resets it.
	/// </summary>
	private bool isPlaying;
	private int startingNumberOfElements;
	public bool tweens;
	/// <summary>
	/// Divides startingNumberOfElements to give the per-step advance, e.g. 6 / 1.5 = 4 units per
	/// FixedUpdate.
	/// </summary>
	public float tweensValue = 1.5f;
	private PlaySoundResult looped;
	public title tit;
	private float startingPosition;
	private UnityEngine.GameObject killer;
	private lifesControl lifesCont;
	private AudioControl audioControl;
	private float animationRate = 20f;
	public virtual void Start()
	{
		general = (General)UnityEngine.GameObject.Find(@"General").GetComponent(typeof(General));
		if (UnityEngine.GameObject.Find(@"Lifes") != null)
		{
			lifesCont = (lifesControl)UnityEngine.GameObject.Find(@"Lifes").GetComponent(typeof(lifesControl));
		}
		numberOfElements = movingPart.childCount;
		startingNumberOfElements = numberOfElements;
		startingPosition = movingPart.localPosition.x;
		if (UnityEngine.GameObject.Find(@"MasterAudio") != null)
		{
			audioControl = (AudioControl)UnityEngine.GameObject.Find(@"MasterAudio").GetComponent(typeof(AudioControl));
		}
	}
	
	public virtual void Go(UnityEngine.GameObject last)
	{
		// The scene name must parse as an integer or int.Parse throws; from level 40 on, the
		// button stays blocked during the move.
		if (int.Parse(UnityEngine.Application.loadedLevelName) < 40)
		{
		}
		else
		{
			general.BlockButton(true);
		}
		// The roll sound is created only while looped is empty, so repeated Go calls don't stack
		// loops.
		if (looped == null && audioControl != null)
		{
			looped = MasterAudio.PlaySound(@"roll", 1f);
		}
		lastCable = last;
		go = true;
		if (!isPlaying)
		{
			isPlaying = true;
			if (cross)
			{
				hiderAnimator.Play(@"BarOpenCross");
			}
			else
			{
				hiderAnimator.Play(@"BarOpen");
			}
		}
	}
	
	public virtual void FixedUpdate()
	{
		if (!general.GetEnding())
		{
			if (go)
			{
				// A fault flag on General halts motion and starts the rewind.
				if (general.GetFault())
				{
					go = false;
					StartCoroutine_Auto(EndLive());
				}
				else if (tweens)
				{
					UnityEngine.Vector3 step = movingPart.localPosition;
					// The int is divided by a float, so the division is in floating point: 5 / 1.5
					// gives about 3.33, not 3.
					step.x = movingPart.localPosition.x + startingNumberOfElements / tweensValue;
					movingPart.localPosition = step;
				}
				else
				{
					UnityEngine.Vector3 step = movingPart.localPosition;
					step.x = movingPart.localPosition.x + 5;
					movingPart.localPosition = step;
				}
			}
			// The roll loop is stopped when one element remains, before completion.
			if (numberOfElements == 1 && moving && looped != null)
			{
				looped.ActingVariation.Pause();
				looped.ActingVariation.Stop(true);
			}
			// Completion needs every element removed and runs only once because moving is set
			// here.
			if (numberOfElements == 0 && !moving)
			{
				moving = true;
				go = false;
				StartCoroutine_Auto(EndHideBar());
				((CableChecker)lastCable.GetComponent(typeof(CableChecker))).Kick(deleteNumber);
				if (tit != null)
				{
					StartCoroutine_Auto(tit.Hide());
				}
			}
		}
		else if (looped != null)
		{
			looped.ActingVariation.Pause();
			looped.ActingVariation.Stop(true);
		}
	}

	public virtual System.Collections.IEnumerator EndHideBar()
	{
		if (looped != null)
		{
			looped.ActingVariation.Pause();
			looped.ActingVariation.Stop(true);
		}
		MasterAudio.PlaySound(@"rollend", 1f);
		if (cross)
		{
			hiderAnimator.Play(@"BarCloseCross");
		}
		else
		{
			hiderAnimator.Play(@"BarClose");
		}
		float alpha = 1f;
		// Fades the hider in steps of 0.1 every 0.02 s, which is about ten steps or 0.2 s.
		while (alpha > 0)
		{
			alpha -= 0.1f;
			yield return new UnityEngine.WaitForSeconds(0.02f);
			((tk2dSprite)hiderAnimator.gameObject.GetComponent(typeof(tk2dSprite))).color = new UnityEngine.Color(1f, 1f, 1f, alpha);
		}
		// The hook is removed and the button unblocked only after the fade ends.
		StartCoroutine_Auto(general.RemoveOneHook());
		general.BlockButton(false);
	}

	public virtual void RemovePart()
	{
		numberOfElements--;
	}

	public virtual void StopMove()
	{
		if (lifesCont.GetLife() > 0)
		{
			StartCoroutine_Auto(lifesCont.RemoveLife());
			general.SetFault(true);
			general.BlockButton(true);
			moving = false;
			// With neverEnder set no rewind plays, but go is still cleared.
			if (go)
			{
				if (!neverEnder)
				{
					StartCoroutine_Auto(EndLive());
				}
			}
			go = false;
		}
		else
		{
			general.Ending(true);
			general.BlockButton(true);
			moving = false;
			if (go)
			{
				if (!neverEnder)
				{
					StartCoroutine_Auto(EndAnimation());
				}
			}
			go = false;
			StartCoroutine_Auto(general.RestartLevel());
		}
	}

	public virtual System.Collections.IEnumerator EndLive()
	{
		// The shake counts 2 down to 0 in four steps of -2 x, then back up in four steps of +2 x,
		// for a net zero jitter.
		float shake = 2;
		if (looped != null)
		{
			looped.ActingVariation.Pause();
			looped.ActingVariation.Stop(true);
			looped = null;
		}
		if (audioControl != null)
		{
			StartCoroutine_Auto(audioControl.PlayEnder());
		}
		if (cross)
		{
			hiderAnimator.Play(@"BarOpenCross");
		}
		else
		{
			hiderAnimator.Play(@"BarOpen");
		}
		yield return new UnityEngine.WaitForSeconds(0.01f);
		while (shake > 0)
		{
			shake -= 0.5f;
			yield return new UnityEngine.WaitForSeconds(0.02f);
			UnityEngine.Vector3 back = movingPart.localPosition;
			back.x = movingPart.localPosition.x - 2f;
			movingPart.localPosition = back;
		}
		while (shake < 2)
		{
			shake += 0.5f;
			yield return new UnityEngine.WaitForSeconds(0.02f);
			UnityEngine.Vector3 forth = movingPart.localPosition;
			forth.x = movingPart.localPosition.x + 2f;
			movingPart.localPosition = forth;
		}
		// Slides back 8 units per tick until at or past the start, then snaps to it exactly.
		while (movingPart.localPosition.x > startingPosition)
		{
			yield return new UnityEngine.WaitForSeconds(0.02f);
			UnityEngine.Vector3 step = movingPart.localPosition;
			step.x = movingPart.localPosition.x - 8f;
			movingPart.localPosition = step;
		}
		UnityEngine.Vector3 start = movingPart.localPosition;
		start.x = startingPosition;
		movingPart.localPosition = start;
		hiderAnimator.Play(@"BarBack");
		// Resetting isPlaying and the fault flag lets a later Go start the cycle again.
		isPlaying = false;
		general.SetFault(false);
		general.BlockButton(false);
	}

	public virtual System.Collections.IEnumerator EndAnimation()
	{
		// Same shake as EndLive but without rewinding or clearing looped.
		float shake = 2;
		if (audioControl != null)
		{
			StartCoroutine_Auto(audioControl.PlayEnder());
		}
		if (cross)
		{
			hiderAnimator.Play(@"BarOpenCross");
		}
		else
		{
			hiderAnimator.Play(@"BarOpen");
		}
		yield return new UnityEngine.WaitForSeconds(0.01f);
		while (shake > 0)
		{
			shake -= 0.5f;
			yield return new UnityEngine.WaitForSeconds(0.02f);
			UnityEngine.Vector3 back = movingPart.localPosition;
			back.x = movingPart.localPosition.x - 2f;
			movingPart.localPosition = back;
		}
		while (shake < 2)
		{
			shake += 0.5f;
			yield return new UnityEngine.WaitForSeconds(0.02f);
			UnityEngine.Vector3 forth = movingPart.localPosition;
			forth.x = movingPart.localPosition.x + 2f;
			movingPart.localPosition = forth;
		}
		// The ender sound is started a second time after the shake.
		if (audioControl != null)
		{
			StartCoroutine_Auto(audioControl.PlayEnder());
		}
	}
}
