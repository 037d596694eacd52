using System.Collections;
using UnityEngine;

/// <summary>
/// One per level scene, on the object named "General". It holds the level's state (ending, fault,
/// blocked Starter) and counts the level's hooks off; with the last one gone the next level loads.
/// </summary>
public class General : MonoBehaviour
{
	private bool ending;
	private bool fault;
	private bool buttonBlocked;
	private int hooks;

	public virtual void Awake()
	{
		// Recorded before any Start, so Arrows already reads this level as "current".
		PlayerPrefs.SetInt("current", int.Parse(Application.loadedLevelName));
	}

	public virtual void Start()
	{
		hooks = GameObject.FindGameObjectsWithTag("Hook").Length;
	}

	public virtual void Ending(bool e)
	{
		ending = e;
	}

	public virtual bool GetEnding()
	{
		return ending;
	}

	public virtual void SetFault(bool f)
	{
		fault = f;
	}

	public virtual bool GetFault()
	{
		return fault;
	}

	public virtual void BlockButton(bool b)
	{
		buttonBlocked = b;
	}

	public virtual bool IsBBlocked()
	{
		return buttonBlocked;
	}

	public virtual void Exit()
	{
		Application.Quit();
	}

	public virtual IEnumerator RestartLevel()
	{
		yield return new WaitForSeconds(1f);
		Application.LoadLevel(Application.loadedLevelName);
	}

	public virtual IEnumerator RemoveOneHook()
	{
		hooks--;
		
		if(hooks == 0)
		{
			// Level scenes are named by number: the solved level saves the next as reached.
			int next = int.Parse(Application.loadedLevelName) + 1;
			PlayerPrefs.SetInt("Level", next);
			PlayerPrefs.SetInt("max", next);
			yield return new WaitForSeconds(0.5f);
			Application.LoadLevel(next.ToString());
		}
	}
}
