/*
 * Relays hit and kick signals from an antenna piece to its neighbours by raycasting. Both signals
 * go first through the parent AntenasControl, so every sibling antenna acts too. Hit casts along
 * the inspector-set raycastDirection to cables, switches and objects named Moving. Kick casts
 * along the four axes filled in Start to cables, switches and the Starter, then spends the kick
 * number from deleteList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Antena : MonoBehaviour
{
	public Vector3[] raycastDirection;
	public List<int> deleteList = new List<int>();
	public bool isFront;
	public GameObject antenasControl;
	public GameObject antenasParent;
	public tk2dSpriteAnimator animat;

	private bool blockKick;
	private Vector3 vectorHelp;
	private bool hitGo;
	private tk2dSprite sprite;

	/// <summary>
	/// Start fills this with +x, -x, +y and -y; Kick casts along these rather than along
	/// raycastDirection.
	/// </summary>
	private Vector3[] raycastDirectionKick;
	private bool checkActive;
	private int layer;
	private General general;
	public Vector3 blockTriplePieceFade;
	public Vector3 blockTriplePieceFade2;

	public virtual void Start()
	{
		sprite = (tk2dSprite)transform.GetComponent(typeof(tk2dSprite));
		general = (General)GameObject.Find("General").GetComponent(typeof(General));
		layer = this.gameObject.layer;

		raycastDirectionKick = new Vector3[4];
		raycastDirectionKick[0] = new Vector3(1, 0 ,0);
		raycastDirectionKick[1] = new Vector3(-1, 0 ,0);
		raycastDirectionKick[2] = new Vector3(0, 1 ,0);
		raycastDirectionKick[3] = new Vector3(0, -1 ,0);
	}
	
	public virtual void Update()
	{
	}
	
	public virtual bool IsFront()
	{
		return isFront;
	}
	
	public virtual void Hit()
	{
		// checkActive only guards against re-entry while this call runs, since a hit can come back
		// here through the parent control or linked pieces; it is cleared before the method
		// returns.
		if(!checkActive)
		{
			checkActive = true;
			
			((AntenasControl)GetComponentInParent(typeof(AntenasControl))).Hit();
			
			for(int j = 0; j < raycastDirection.Length; j++)
			{
				RaycastHit hit;
				
				hit = new RaycastHit();
				
				// Moving onto layer 8 and masking that layer out makes the ray skip this object's
				// own collider; ~(1 << 8) keeps every layer but 8. The layer is restored after
				// each cast.
				this.gameObject.layer = 8;
				int layerToIgnore = 1 << 8;
				layerToIgnore = ~layerToIgnore;
				
				if(Physics.Raycast (transform.position, raycastDirection[j], out hit, 25f, layerToIgnore))
				{
					if(hit.collider.tag == "Cable" || hit.collider.tag == "Switch" || hit.collider.name == "Moving")
					{
						hit.collider.gameObject.SendMessageUpwards("Hit", this.gameObject, SendMessageOptions.DontRequireReceiver);
					}
				}

				this.gameObject.layer = layer;
			}
			
			animat.Play();
			
			checkActive = false;
		}
	}
	
	public virtual void Kick(int deleteNumber)
	{
		((AntenasControl)GetComponentInParent(typeof(AntenasControl))).Kick(deleteNumber);

		for(int j = 0; j < raycastDirectionKick.Length; j++)
		{
			RaycastHit hit;
			
			hit = new RaycastHit();
			
			this.gameObject.layer = 8;
			int layerToIgnore = 1 << 8;
			layerToIgnore = ~layerToIgnore;
			
			if(Physics.Raycast (transform.position, raycastDirectionKick[j], out hit, 25f, layerToIgnore))
			{
				if(hit.collider.tag == "Cable")
				{
					// When this kick takes the antenna's last delete number, the hit cable's arm
					// facing this antenna fades as well.
					if(deleteList.Count == 1 && deleteList.Contains(deleteNumber))
						StartCoroutine(((CableChecker)hit.collider.GetComponent(typeof(CableChecker))).TripleKick(raycastDirectionKick[j]));
					
					// A direction equal to either block vector is not passed on; Unity's Vector3
					// != compares approximately.
					if(blockTriplePieceFade != raycastDirectionKick[j] && blockTriplePieceFade2 != raycastDirectionKick[j])
						((CableChecker)hit.collider.GetComponent(typeof(CableChecker))).Kick(deleteNumber);
				}

				if(hit.collider.tag == "Switch")
				{
					if(blockTriplePieceFade != raycastDirectionKick[j] && blockTriplePieceFade2 != raycastDirectionKick[j])
						((Switch)hit.collider.GetComponent(typeof(Switch))).Kick(deleteNumber);
				}

				if(hit.collider.name == "Starter")
				{
					if(blockTriplePieceFade != raycastDirectionKick[j] && blockTriplePieceFade2 != raycastDirectionKick[j])
						((StartSignal)hit.collider.GetComponent(typeof(StartSignal))).Kick(deleteNumber);
				}
			}
			
			this.gameObject.layer = layer;
		}
		
		// Example: with deleteList {2, 5}, Kick(5) leaves {2}; a later Kick(2) finds one matching
		// entry and fades the antenna; a number not in the list changes nothing.
		if(deleteList.Count > 1 && deleteList.Contains(deleteNumber))
			deleteList.Remove(deleteNumber);
		else if(deleteList.Count == 1 && deleteList.Contains(deleteNumber))
			StartCoroutine(FadeOut());
	}

	public virtual void Deactivate()
	{
		this.gameObject.SetActive(false);
	}
	
	public virtual IEnumerator Wait()
	{
		yield return new WaitForSeconds(0.01f);
	}
	
	public virtual void OnPressed()
	{
	}
	
	public virtual IEnumerator FadeOut()
	{
		float alpha = 1;
		
		// Alpha drops by 0.1 every 0.02 seconds, so the sprite fades over roughly ten steps before
		// the object is deactivated.
		while(alpha > 0)
		{
			alpha -= 0.1f;
			yield return new WaitForSeconds(0.02f);
			sprite.color = new Color(1, 1, 1, alpha);
		}
		
		this.Deactivate();
	}
}
