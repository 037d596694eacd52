/*
 * When pressed, it stores 1 under the Level preference and so resets saved progress.
 */
using System;
using UnityEngine;

[Serializable]
public class ResetGame : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void OnPressed()
	{
		PlayerPrefs.SetInt("Level", 1);
	}

	public virtual void Main()
	{
	}
}
