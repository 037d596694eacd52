/*
 * On start it immediately loads the scene named by the saved current preference, or scene 1 when
 * nothing is stored.
 */
using System;
using UnityEngine;

[Serializable]
public class goToMain : MonoBehaviour
{
	public virtual void Start()
	{
		Application.LoadLevel(PlayerPrefs.GetInt("current", 1).ToString());
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
