/*
 * When pressed, it loads the scene named Level plus one. With no saved Level, GetInt returns 0 and
 * scene "1" loads.
 */
using System;
using UnityEngine;

[Serializable]
public class rightTest : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void OnPressed()
	{
		Application.LoadLevel((PlayerPrefs.GetInt("Level") + 1).ToString());
	}

	public virtual void Main()
	{
	}
}
