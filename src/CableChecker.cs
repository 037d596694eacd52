/*
 * Passes hit and kick signals from a cable piece on to neighbouring pieces by raycasting along the
 * inspector-set raycastDirection array. A hit goes on to cables, switches and antennas and starts
 * any hook it reaches. A kick is forwarded only if its number is in deleteList; it reaches cables,
 * switches, antennas and the Starter, and then spends that number. When the last number goes, the
 * cable fades out, together with its four arm sprites if it is a triple piece.
 */
using System.Collections.Generic;
using System.Collections;
using System;

using UnityEngine;

public class CableChecker : MonoBehaviour
{
	public Vector3[] raycastDirection;
	public List<int> deleteList = new List<int>();
	public bool triple;
	
	private tk2dSprite sprite;
	private bool hitGo;
	private bool checkActive;
	private int layer;
	private bool delete;
	private bool kicked;
	public Transform left;
	public Transform right;
	public Transform up;
	public Transform down;
	public Vector3 blockTriplePieceFade;
	public Vector3 blockTriplePieceFade2;
	
	public virtual void Start()
	{
		sprite = (tk2dSprite)transform.GetComponent(typeof(tk2dSprite));
		layer = this.gameObject.layer;
	}
	
	public virtual void Update()
	{
	}
	
	/// <summary>
	/// checkActive stays set for 0.02 seconds after propagation, so a hit that returns to this
	/// cable within that window is ignored.
	/// </summary>
	public virtual IEnumerator Hit()
	{
		if(!checkActive)
		{
			checkActive = true;
			
			for(int j = 0; j < raycastDirection.Length; j++)
			{
				RaycastHit hit;
				
				hit = new RaycastHit();
				
				// While this object sits on layer 8, this cast and any cast made by a piece it
				// calls before the layer is restored pass through this object's collider, so a
				// signal does not bounce straight back.
				this.gameObject.layer = 8;
				int layerToIgnore = 1 << 8;
				layerToIgnore = ~layerToIgnore;
				
				if(Physics.Raycast (transform.position, raycastDirection[j], out hit, 25f, layerToIgnore))
				{
					if(hit.collider.tag == "Cable" || hit.collider.tag == "Switch" || hit.collider.tag == "Antena")
					{
						hit.collider.gameObject.SendMessageUpwards("Hit", SendMessageOptions.DontRequireReceiver);
					}
					
					if(hit.collider.tag == "Hook")
					{
						((HookControl)hit.collider.GetComponent(typeof(HookControl))).Go(this.gameObject);
					}
				}
				
				this.gameObject.layer = layer;
			}
		}
		
		yield return new WaitForSeconds(0.02f);
		checkActive = false;
	}
	
	/// <summary>
	/// direction is the ray that reached this cable, so the arm facing back toward the sender
	/// fades: a +x ray fades left, -x right, +y down and -y up. Cables that are not triple ignore
	/// the call.
	/// </summary>
	public virtual IEnumerator TripleKick(Vector3 direction)
	{
		if(triple)
		{
			if(direction.x == 1)
			{
				float alpha = 1;
				
				while(alpha > 0)
				{
					alpha -= 0.1f;
					yield return new WaitForSeconds(0.02f);
					((tk2dSprite)left.GetComponent(typeof(tk2dSprite))).color = new Color(1, 1, 1, alpha);
				}
				
				left.gameObject.SetActive(false);
			}
			
			if(direction.x == -1)
			{
				float alpha = 1;
				
				while(alpha > 0)
				{
					alpha -= 0.1f;
					yield return new WaitForSeconds(0.02f);
					((tk2dSprite)right.GetComponent(typeof(tk2dSprite))).color = new Color(1, 1, 1, alpha);
				}
				
				right.gameObject.SetActive(false);
			}
			
			if(direction.y == 1)
			{
				float alpha = 1;
				
				while(alpha > 0)
				{
					alpha -= 0.1f;
					yield return new WaitForSeconds(0.02f);
					((tk2dSprite)down.GetComponent(typeof(tk2dSprite))).color = new Color(1, 1, 1, alpha);
				}
				
				down.gameObject.SetActive(false);
			}
			
			if(direction.y == -1)
			{
				float alpha = 1;
				
				while(alpha > 0)
				{
					alpha -= 0.1f;
					yield return new WaitForSeconds(0.02f);
					((tk2dSprite)up.GetComponent(typeof(tk2dSprite))).color = new Color(1, 1, 1, alpha);
				}
				
				up.gameObject.SetActive(false);
			}
		}
	}
	
	public virtual void Kick(int deleteNumber)
	{
		// A number not in deleteList stops the kick here, which ends the chain at pieces that do
		// not carry it.
		if(deleteList.Contains(deleteNumber))
		{
			for(int j = 0; j < raycastDirection.Length; j++)
			{
				RaycastHit hit;
				
				hit = new RaycastHit();
				
				this.gameObject.layer = 8;
				int layerToIgnore = 1 << 8;
				layerToIgnore = ~layerToIgnore;
				
				// Kicks reach 38 units, further than the 25 used for hits.
				if(Physics.Raycast (transform.position, raycastDirection[j], out hit, 38f, layerToIgnore))
				{
					if(hit.collider.tag == "Cable")
					{
						// When this kick spends the cable's last number, the arm of the
						// neighbouring cable that faces it fades too.
						if(deleteList.Count == 1)
							StartCoroutine(((CableChecker)hit.collider.GetComponent(typeof(CableChecker))).TripleKick(raycastDirection[j]));
							
						if(blockTriplePieceFade != raycastDirection[j] && blockTriplePieceFade2 != raycastDirection[j])
							((CableChecker)hit.collider.GetComponent(typeof(CableChecker))).Kick(deleteNumber);
					}
					
					if(hit.collider.tag == "Switch")
					{
						if(blockTriplePieceFade != raycastDirection[j] && blockTriplePieceFade2 != raycastDirection[j])
							((Switch)hit.collider.GetComponent(typeof(Switch))).Kick(deleteNumber);
					}
					
					if(hit.collider.tag == "Starter")
					{
						if(blockTriplePieceFade != raycastDirection[j] && blockTriplePieceFade2 != raycastDirection[j])
							((StartSignal)hit.collider.GetComponent(typeof(StartSignal))).Kick(deleteNumber);
					}

					if(hit.collider.tag == "Antena")
					{
						if(blockTriplePieceFade != raycastDirection[j] && blockTriplePieceFade2 != raycastDirection[j])
							((Antena)hit.collider.GetComponent(typeof(Antena))).Kick(deleteNumber);
					}
				}
				
				this.gameObject.layer = layer;
			}
			
			// Example: deleteList {1, 3} with Kick(3) leaves {1}; Kick(1) then empties the list
			// and starts the fade.
			if(deleteList.Count > 1 && deleteList.Contains(deleteNumber))
				deleteList.Remove(deleteNumber);
			else if(deleteList.Count == 1 && deleteList.Contains(deleteNumber))
			{
				deleteList.Remove(deleteNumber);
				if(!triple)
					StartCoroutine(FadeOut());
				else
					StartCoroutine(FadeOutTriple());
			}
		}
	}
	
	public virtual void Deactivate()
	{
		this.gameObject.SetActive(false);
	}
	
	public virtual IEnumerator Wait()
	{
		yield return new WaitForSeconds(0.01f);
	}
	
	public virtual void SetAlpha(float alpha)
	{
		sprite.color = new Color(1, 1, 1, alpha);
	}
	
	public virtual IEnumerator FadeOut()
	{
		float alpha = 1;
		
		while(alpha > 0)
		{
			alpha -= 0.1f;
			yield return new WaitForSeconds(0.02f);
			sprite.color = new Color(1, 1, 1, alpha);
		}
		
		this.Deactivate();
	}

	public virtual IEnumerator FadeOutTriple()
	{
		float alpha = 1;
		
		while(alpha > 0)
		{
			// The timing matches FadeOut, but the left, right, up and down arm sprites fade in
			// step with the body.
			alpha -= 0.1f;
			yield return new WaitForSeconds(0.02f);
			sprite.color = new Color(1, 1, 1, alpha);
			((tk2dSprite)left.GetComponent(typeof(tk2dSprite))).color = new Color(1, 1, 1, alpha);
			((tk2dSprite)right.GetComponent(typeof(tk2dSprite))).color = new Color(1, 1, 1, alpha);
			((tk2dSprite)up.GetComponent(typeof(tk2dSprite))).color = new Color(1, 1, 1, alpha);
			((tk2dSprite)down.GetComponent(typeof(tk2dSprite))).color = new Color(1, 1, 1, alpha);
		}
		
		this.Deactivate();
	}
}
