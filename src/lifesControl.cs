using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Three life icons, removed one at a time. A removal started during another is dropped entirely,
/// including its life decrement.
/// </summary>
[Serializable]
public class lifesControl : MonoBehaviour
{
	public Transform life1;

	public Transform life2;

	public Transform life3;

	public int lifes;

	public Transform cont;

	public bool removing;

	public lifesControl()
	{
		// Starts with three lives. RemoveLife is the only place they drop.
		lifes = 3;
	}

	public virtual void Start()
	{
	}

	public virtual IEnumerator RemoveLife()
	{
		if (!removing)
		{
			removing = true;
			// Decremented before the delay, so GetLife reports the new count right away.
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
		// Slides right one unit per step and stops at the first x at or above 0, without snapping.
		while (cont.localPosition.x < 0)
		{
			yield return new WaitForSeconds(0.01f);
			float num = cont.localPosition.x + 1;
			Vector3 localPosition = cont.localPosition;
			float x = localPosition.x = num;
			Vector3 vector = cont.localPosition = localPosition;
		}
		yield break;
	}

	public virtual IEnumerator GoIn()
	{
		while (cont.localPosition.x > -30)
		{
			yield return new WaitForSeconds(0.01f);
			float num = cont.localPosition.x - 1;
			Vector3 localPosition = cont.localPosition;
			float x = localPosition.x = num;
			Vector3 vector = cont.localPosition = localPosition;
		}
		// Snaps to exactly -30 in case the one-unit steps overshoot from a fractional start.
		int num2 = (-30);
		Vector3 localPosition2 = cont.localPosition;
		float x2 = localPosition2.x = num2;
		Vector3 vector2 = cont.localPosition = localPosition2;
		yield break;
	}

	public virtual IEnumerator RemoveLifeAnim()
	{
		// Icons go in the order life2, life3, life1 as lives fall to 2, 1, 0. Below 0 nothing
		// shrinks.
		if (lifes == 2)
		{
			// Subtracts 0.1 from x and y scale about ten times, so an icon at scale 1 ends near 0
			// before being hidden.
			for (float z = 1; z > 0; z -= 0.1f)
			{
				yield return new WaitForSeconds(0.01f);
				float num = life2.localScale.x - 0.1f;
				Vector3 localScale = life2.localScale;
				float x = localScale.x = num;
				Vector3 vector = life2.localScale = localScale;
				float num2 = life2.localScale.y - 0.1f;
				Vector3 localScale2 = life2.localScale;
				float y = localScale2.y = num2;
				Vector3 vector2 = life2.localScale = localScale2;
			}
			life2.gameObject.SetActive(false);
		}
		else if (lifes == 1)
		{
			for (float z2 = 1; z2 > 0; z2 -= 0.1f)
			{
				yield return new WaitForSeconds(0.01f);
				float num3 = life3.localScale.x - 0.1f;
				Vector3 localScale3 = life3.localScale;
				float x2 = localScale3.x = num3;
				Vector3 vector3 = life3.localScale = localScale3;
				float num4 = life3.localScale.y - 0.1f;
				Vector3 localScale4 = life3.localScale;
				float y2 = localScale4.y = num4;
				Vector3 vector4 = life3.localScale = localScale4;
			}
			life3.gameObject.SetActive(false);
		}
		else if (lifes == 0)
		{
			for (float z3 = 1; z3 > 0; z3 -= 0.1f)
			{
				yield return new WaitForSeconds(0.01f);
				float num5 = life1.localScale.x - 0.1f;
				Vector3 localScale5 = life1.localScale;
				float x3 = localScale5.x = num5;
				Vector3 vector5 = life1.localScale = localScale5;
				float num6 = life1.localScale.y - 0.1f;
				Vector3 localScale6 = life1.localScale;
				float y3 = localScale6.y = num6;
				Vector3 vector6 = life1.localScale = localScale6;
			}
			life1.gameObject.SetActive(false);
		}
		// Keeps removing set for another 0.3 s so removals stay spaced out.
		yield return new WaitForSeconds(0.3f);
		removing = false;
		yield break;
	}

	public virtual void Main()
	{
	}
}
