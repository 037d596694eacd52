/*
 * Moves its object two units along local x on every physics step, from the moment Hit starts it
 * until StopMove halts it. Hit also stores the cable object it was given and moves this object to
 * layer 8.
 */
using System;
using UnityEngine;

[Serializable]
public class HookMove : MonoBehaviour
{
	public bool go = false;

	public GameObject lastCable;

	public virtual void Hit(GameObject last)
	{
		lastCable = last;
		gameObject.layer = 8;
		go = true;
	}

	public virtual void StopMove()
	{
		go = false;
	}

	public virtual void FixedUpdate()
	{
		if (go)
		{
			transform.localPosition = new Vector3((transform.localPosition.x + 2), transform.localPosition.y, transform.localPosition.z);
		}
	}

	public virtual void Main()
	{
	}
}
