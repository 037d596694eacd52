/*
 * Fades its sprite's alpha. Start runs StartScene, which lowers the alpha from 1 by 0.01 every
 * 0.02 s, about two seconds. EndScene raises it from 0 by 0.04 per step, about half a second, and
 * is started from outside, as StartGame does.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class fader2 : MonoBehaviour
{
	private tk2dSprite sprite;

	public virtual void Awake()
	{
		// The sprite is cached in Awake, so it is already set when Start or an outside EndScene
		// call first uses it.
		sprite = (tk2dSprite)transform.GetComponent(typeof(tk2dSprite));
	}

	public virtual void Start()
	{
		StartCoroutine(StartScene());
	}

	public virtual IEnumerator StartScene()
	{
		float alpha = 1f;
		while (alpha > 0)
		{
			alpha -= 0.01f;
			yield return new WaitForSeconds(0.02f);
			sprite.color = new Color(1, 1, 1, alpha);
		}
		yield break;
	}

	public virtual IEnumerator EndScene()
	{
		float alpha = 0;
		while (alpha < 1)
		{
			alpha += 0.04f;
			yield return new WaitForSeconds(0.02f);
			sprite.color = new Color(1, 1, 1, alpha);
		}
		yield break;
	}

	public virtual void Main()
	{
	}
}
