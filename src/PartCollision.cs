/*
 * When a HookPart enters the trigger, StopMove is sent upward from both that part and this
 * object's parent, and a missing receiver is ignored.
 */
using System;
using UnityEngine;

[Serializable]
public class PartCollision : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider c)
	{
		if (c.tag == "HookPart")
		{
			c.gameObject.SendMessageUpwards("StopMove", SendMessageOptions.DontRequireReceiver);
			transform.parent.gameObject.SendMessageUpwards("StopMove", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Main()
	{
	}
}
