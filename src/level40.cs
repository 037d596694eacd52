/*
 * The first time, while levelsOff is 0, GoLeft sets z to -80, waits 1.7 s, fades in the three
 * kropka sprites, turns off the camera anchor and plays the animation. It then saves levelsOff as
 * 1. Every later load calls BeLeft instead, which places the object and shows the sprites at once.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class level40 : MonoBehaviour
{
	public tk2dCameraAnchor anchor;

	public tk2dSprite kropka1;

	public tk2dSprite kropka2;

	public tk2dSprite kropka3;

	public virtual void Start()
	{
		if (PlayerPrefs.GetInt("levelsOff", 0) == 0)
		{
			StartCoroutine(GoLeft());
		}
		else
		{
			BeLeft();
		}
	}

	public virtual IEnumerator GoLeft()
	{
		Vector3 startPosition = transform.position;
		startPosition.z = -80;
		transform.position = startPosition;
		yield return new WaitForSeconds(1.7f);
		float alpha = 0;
		while (alpha < 1)
		{
			// The sprites fade in steps of 0.1 every 0.01 s, so about ten steps.
			alpha += 0.1f;
			yield return new WaitForSeconds(0.01f);
			kropka1.color = new Color(1, 1, 1, alpha);
			kropka2.color = new Color(1, 1, 1, alpha);
			kropka3.color = new Color(1, 1, 1, alpha);
		}
		anchor.enabled = false;
		animation.Play();
		PlayerPrefs.SetInt("levelsOff", 1);
		yield break;
	}

	public virtual void BeLeft()
	{
		anchor.enabled = false;
		Vector3 localPosition = transform.localPosition;
		// Local x 0 and world z 0 are set directly here.
		localPosition.x = 0;
		transform.localPosition = localPosition;
		Vector3 position = transform.position;
		position.z = 0;
		transform.position = position;
		kropka1.color = new Color(1, 1, 1, 1);
		kropka2.color = new Color(1, 1, 1, 1);
		kropka3.color = new Color(1, 1, 1, 1);
	}

	public virtual void Main()
	{
	}
}
