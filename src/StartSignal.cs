/*
 * When pressed, unless General reports blocking, it casts a ray along each configured direction
 * and sends Hit to any Cable, or any object named Moving, that the ray strikes. Kick removes
 * numbers from deleteList, and removing the last one fades the sprite out and then deactivates the
 * object. Update draws each direction as a red debug line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class StartSignal : MonoBehaviour
{
	public Vector3[] raycastDirection;

	public List<int> deleteList = new List<int>();

	private tk2dSprite sprite;

	private bool hitGo = false;

	private bool checkActive = false;

	private int layer;

	private General general;

	public virtual void Start()
	{
		layer = gameObject.layer;
		sprite = (tk2dSprite)transform.GetComponent(typeof(tk2dSprite));
		general = (General)UnityEngine.GameObject.Find("General").GetComponent(typeof(General));
	}

	public virtual void Update()
	{
		for (int i = 0; i < raycastDirection.Length; i++)
		{
			Debug.DrawRay(transform.position, transform.TransformDirection(raycastDirection[i] * 25), Color.red);
		}
	}

	public virtual void Trigger()
	{
		for (int i = 0; i < raycastDirection.Length; i++)
		{
			RaycastHit hitInfo = default(RaycastHit);
			gameObject.layer = 8;
			// 256 is the bit for layer 8, so the inverted mask lets a ray hit every layer except
			// 8, and this object, just moved to layer 8, cannot block its own rays.
			int layerToIgnore = 256;
			layerToIgnore = (~layerToIgnore);
			if (Physics.Raycast(transform.position, raycastDirection[i], out hitInfo, 25, layerToIgnore))
			{
				if (hitInfo.collider.tag == "Cable" || hitInfo.collider.name == "Moving")
				{
					hitInfo.collider.gameObject.SendMessageUpwards("Hit", gameObject);
				}
			}
		}
		// This restores the layer saved in Start once all rays are cast.
		gameObject.layer = layer;
	}

	public virtual void Kick(int deleteNumber)
	{
		// A number that is not in the list is ignored. With the list {2,5}, Kick(2) leaves {5},
		// and Kick(5) then empties the list and starts the fade.
		if (deleteList.Contains(deleteNumber))
		{
			if (deleteList.Count > 1 && deleteList.Contains(deleteNumber))
			{
				deleteList.Remove(deleteNumber);
			}
			else if (deleteList.Count == 1 && deleteList.Contains(deleteNumber))
			{
				deleteList.Remove(deleteNumber);
				StartCoroutine(FadeOut());
			}
		}
		return;
	}

	public virtual void Deactivate()
	{
		this.gameObject.SetActive(false);
	}

	public virtual void OnPressed()
	{
		if (!general.IsBBlocked())
		{
			Trigger();
		}
	}

	public virtual IEnumerator FadeOut()
	{
		float alpha = 1f;
		while (alpha > 0)
		{
			alpha -= 0.1f;
			yield return new WaitForSeconds(0.02f);
			sprite.color = new Color(1, 1, 1, alpha);
		}
		Deactivate();
		yield break;
	}

	public virtual void Main()
	{
	}
}
