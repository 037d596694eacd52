/*
 * Caches its sprite on start. Hide lowers the sprite's alpha from 1 by 0.05 every 0.01 s, about
 * twenty steps, and keeps its colour channels.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class title : MonoBehaviour
{
	private tk2dSprite sprite;

	public virtual void Start()
	{
		sprite = (tk2dSprite)this.GetComponent(typeof(tk2dSprite));
	}

	public virtual IEnumerator Hide()
	{
		float alpha = 1f;
		while (alpha > 0)
		{
			alpha -= 0.05f;
			yield return new WaitForSeconds(0.01f);
			Color color = sprite.color;
			color.a = alpha;
			sprite.color = color;
		}
		yield break;
	}

	public virtual void Main()
	{
	}
}
