/*
 * A rotatable switch that passes a signal on and is removed by numbered kicks. Hit casts rays
 * along raycastDirection and sends Hit on to any Cable, Switch or object named Moving that a ray
 * strikes, so the signal chains from switch to switch. Kick probes the four axis directions and
 * forwards the number to neighbouring cables, switches, Antena and Starter objects. It then
 * removes the number from deleteList and fades out once the list is empty. OnPressed turns the
 * switch and its ray directions a quarter turn, unless General reports the ending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Switch : MonoBehaviour
{
	public Vector3[] raycastDirection;

	public List<int> deleteList = new List<int>();

	private Vector3 vectorHelp;

	private bool hitGo = false;

	private tk2dSprite sprite;

	private Vector3[] raycastDirectionKick;

	private bool checkActive = false;

	private int layer;

	private General general;

	/// <summary>
	/// These are axis directions in which Kick does not forward the number. The default zero vector
	/// matches none of the four kick directions, so by default nothing is blocked.
	/// </summary>
	public Vector3 blockTriplePieceFade = default(Vector3);

	public Vector3 blockTriplePieceFade2 = default(Vector3);

	public virtual void Start()
	{
		sprite = (tk2dSprite)transform.GetComponent(typeof(tk2dSprite));
		general = (General)UnityEngine.GameObject.Find("General").GetComponent(typeof(General));
		layer = gameObject.layer;
		// Kick always probes right, left, up and down along the world axes, whatever rotation
		// raycastDirection has been given.
		raycastDirectionKick = new Vector3[4];
		raycastDirectionKick[0] = new Vector3(1, 0, 0);
		raycastDirectionKick[1] = new Vector3(-1, 0, 0);
		raycastDirectionKick[2] = new Vector3(0, 1, 0);
		raycastDirectionKick[3] = new Vector3(0, -1, 0);
	}

	public virtual void Update()
	{
	}

	public virtual IEnumerator Hit()
	{
		// While checkActive is set, later runs of Hit skip the raycasts. The flag clears 0.1 s
		// afterwards, so repeated hits within that window are ignored.
		if (!checkActive)
		{
			checkActive = true;
			for (int i = 0; i < raycastDirection.Length; i++)
			{
				RaycastHit hitInfo = default(RaycastHit);
				gameObject.layer = 8;
				// 256 is the bit for layer 8, so the inverted mask hits every layer except 8, and
				// this switch, just moved to layer 8, cannot hit itself.
				int layerToIgnore = 256;
				layerToIgnore = (~layerToIgnore);
				if (Physics.Raycast(transform.position, raycastDirection[i], out hitInfo, 25, layerToIgnore))
				{
					if (hitInfo.collider.tag == "Cable" || hitInfo.collider.tag == "Switch" || hitInfo.collider.name == "Moving")
					{
						hitInfo.collider.gameObject.SendMessageUpwards("Hit", gameObject, SendMessageOptions.DontRequireReceiver);
					}
				}
				gameObject.layer = layer;
			}
		}
		yield return new WaitForSeconds(0.1f);
		checkActive = false;
		yield break;
	}

	/// <summary>
	/// Kick acts only when deleteNumber is in deleteList, and any other number does nothing.
	/// </summary>
	public virtual void Kick(int deleteNumber)
	{
		if (deleteList.Contains(deleteNumber))
		{
			for (int i = 0; i < raycastDirectionKick.Length; i++)
			{
				RaycastHit hitInfo = default(RaycastHit);
				// The switch stays on layer 8 until the forwarded Kick below returns, so the rays
				// cast by neighbours skip it and the kick does not come straight back into this
				// switch.
				gameObject.layer = 8;
				int layerToIgnore = 256;
				layerToIgnore = (~layerToIgnore);
				if (Physics.Raycast(transform.position, raycastDirectionKick[i], out hitInfo, 25, layerToIgnore))
				{
					if (hitInfo.collider.tag == "Cable")
					{
						// When this is the last number, the cable also gets a TripleKick coroutine
						// with the kick direction. This happens even in a blocked direction.
						if (deleteList.Count == 1)
						{
							StartCoroutine(((CableChecker)hitInfo.collider.GetComponent(typeof(CableChecker))).TripleKick(raycastDirectionKick[i]));
						}
						// A direction equal to either block vector skips the forwarded Kick. For
						// example, a blockTriplePieceFade of (1,0,0) keeps the cable to the right
						// from getting this number.
						if (!(blockTriplePieceFade == raycastDirectionKick[i] || blockTriplePieceFade2 == raycastDirectionKick[i]))
						{
							((CableChecker)hitInfo.collider.GetComponent(typeof(CableChecker))).Kick(deleteNumber);
						}
					}
					if (hitInfo.collider.tag == "Switch")
					{
						if (!(blockTriplePieceFade == raycastDirectionKick[i] || blockTriplePieceFade2 == raycastDirectionKick[i]))
						{
							((Switch)hitInfo.collider.GetComponent(typeof(Switch))).Kick(deleteNumber);
						}
					}
					if (hitInfo.collider.tag == "Antena")
					{
						if (!(blockTriplePieceFade == raycastDirectionKick[i] || blockTriplePieceFade2 == raycastDirectionKick[i]))
						{
							((Antena)hitInfo.collider.GetComponent(typeof(Antena))).Kick(deleteNumber);
						}
					}
					if (hitInfo.collider.tag == "Starter")
					{
						if (!(blockTriplePieceFade == raycastDirectionKick[i] || blockTriplePieceFade2 == raycastDirectionKick[i]))
						{
							((StartSignal)hitInfo.collider.GetComponent(typeof(StartSignal))).Kick(deleteNumber);
						}
					}
				}
				gameObject.layer = layer;
			}
			// With more than one entry, only this number is removed. With exactly one entry,
			// removing it empties the list and starts the fade that deactivates the switch. Remove
			// drops a single occurrence, so a number listed twice needs two kicks.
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

	public virtual IEnumerator Wait()
	{
		yield return new WaitForSeconds(0.01f);
		yield break;
	}

	/// <summary>
	/// Each ray direction is turned -90 degrees about z, so (x,y) becomes (y,-x) and (1,0,0)
	/// becomes (0,-1,0). The sprite is turned by the same -90 degrees so it matches.
	/// </summary>
	public virtual void OnPressed()
	{
		if (!general.GetEnding())
		{
			for (int i = 0; i < raycastDirection.Length; i++)
			{
				// x is overwritten first, so the old x has to be kept in this copy for the new y.
				vectorHelp = raycastDirection[i];
				raycastDirection[i].x = vectorHelp.y;
				raycastDirection[i].y = (-vectorHelp.x);
			}
			Vector3 eulerAngles = transform.eulerAngles;
			eulerAngles.z = transform.eulerAngles.z - 90;
			transform.eulerAngles = eulerAngles;
		}
		return;
	}

	public virtual IEnumerator FadeOut()
	{
		float alpha = 1f;
		// The sprite fades in steps of 0.1 every 0.02 s, about ten steps and 0.2 s, and then the
		// switch is deactivated.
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
