/*
 * When pressed, it loads the scene named "1".
 */
using System;
using UnityEngine;

[Serializable]
public class endingButton : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void OnPressed()
	{
		Application.LoadLevel("1");
	}

	public virtual void Main()
	{
	}
}
