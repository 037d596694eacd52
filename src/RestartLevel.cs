/*
 * When pressed, it reloads the current scene by its name, which restarts the level.
 */
using System;
using UnityEngine;

[Serializable]
public class RestartLevel : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void OnPressed()
	{
		Application.LoadLevel(Application.loadedLevelName);
	}

	public virtual void Main()
	{
	}
}
