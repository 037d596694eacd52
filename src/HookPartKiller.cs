/*
 * When a HookPart enters the trigger and its grandparent is this object's parent, the part is
 * deactivated and the parent's HookControl removes one part.
 */
using System;
using UnityEngine;

[Serializable]
public class HookPartKiller : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider c)
	{
		if (c.tag == "HookPart")
		{
			if (c.gameObject.transform.parent.parent == transform.parent)
			{
				c.gameObject.SetActive(false);
				((HookControl)transform.parent.GetComponent(typeof(HookControl))).RemovePart();
			}
		}
	}

	public virtual void Main()
	{
	}
}
