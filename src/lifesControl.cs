/*
 * Tracks three lives and animates their loss. RemoveLife lowers the count and, after 0.2 s, runs
 * RemoveLifeAnim, which shrinks and hides the icon that matches the new count. GoOut slides the
 * cont container right to local x 0 one unit per step, and GoIn slides it left to -30.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class lifesControl : MonoBehaviour
{
	public Transform life1;

	public Transform life2;

	public Transform life3;

	public int lifes;

	public Transform cont;

	/// <summary>
	/// This flag is set from RemoveLife until the animation and a 0.3 s pause end.
	/// </summary>
	public bool removing;

	public lifesControl()
	{
		lifes = 3;
	}

	public virtual void Start()
	{
	}

	public virtual IEnumerator RemoveLife()
	{
		// A call while removing is set does nothing, so the life it would have taken is not
		// counted.
		if (!removing)
		{
			removing = true;
			lifes--;
			yield return new WaitForSeconds(0.2f);
			StartCoroutine(RemoveLifeAnim());
		}
		yield break;
	}

	public virtual int GetLife()
	{
		return lifes;
	}

	public virtual IEnumerator GoOut()
	{
		while (cont.localPosition.x < 0)
		{
			yield return new WaitForSeconds(0.01f);
			Vector3 localPosition = cont.localPosition;
			localPosition.x = cont.localPosition.x + 1;
			cont.localPosition = localPosition;
		}
		yield break;
	}

	public virtual IEnumerator GoIn()
	{
		while (cont.localPosition.x > -30)
		{
			yield return new WaitForSeconds(0.01f);
			Vector3 localPosition = cont.localPosition;
			localPosition.x = cont.localPosition.x - 1;
			cont.localPosition = localPosition;
		}
		// The position snaps to exactly -30 in case the unit steps pass it.
		Vector3 localPosition2 = cont.localPosition;
		localPosition2.x = -30;
		cont.localPosition = localPosition2;
		yield break;
	}

	public virtual IEnumerator RemoveLifeAnim()
	{
		// The count after removal picks the icon, so icons go in the order life2, life3, life1.
		// Going from 3 lives to 2 hides life2, and a count below 0 hides nothing.
		if (lifes == 2)
		{
			// About ten steps of 0.1 shrink the x and y scale from 1 toward 0, and then the icon
			// is hidden.
			for (float z = 1; z > 0; z -= 0.1f)
			{
				yield return new WaitForSeconds(0.01f);
				Vector3 localScale = life2.localScale;
				localScale.x = life2.localScale.x - 0.1f;
				localScale.y = life2.localScale.y - 0.1f;
				life2.localScale = localScale;
			}
			life2.gameObject.SetActive(false);
		}
		else if (lifes == 1)
		{
			for (float z = 1; z > 0; z -= 0.1f)
			{
				yield return new WaitForSeconds(0.01f);
				Vector3 localScale = life3.localScale;
				localScale.x = life3.localScale.x - 0.1f;
				localScale.y = life3.localScale.y - 0.1f;
				life3.localScale = localScale;
			}
			life3.gameObject.SetActive(false);
		}
		else if (lifes == 0)
		{
			for (float z = 1; z > 0; z -= 0.1f)
			{
				yield return new WaitForSeconds(0.01f);
				Vector3 localScale = life1.localScale;
				localScale.x = life1.localScale.x - 0.1f;
				localScale.y = life1.localScale.y - 0.1f;
				life1.localScale = localScale;
			}
			life1.gameObject.SetActive(false);
		}
		yield return new WaitForSeconds(0.3f);
		removing = false;
		yield break;
	}

	public virtual void Main()
	{
	}
}
