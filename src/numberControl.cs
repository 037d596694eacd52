/*
 * Shows the loaded scene's name in its text mesh. ChangeAlpha changes only the text's alpha and
 * keeps its colour channels.
 */
using System;
using UnityEngine;

[Serializable]
public class numberControl : MonoBehaviour
{
	private tk2dTextMesh textMesh;

	public virtual void Start()
	{
		textMesh = (tk2dTextMesh)this.GetComponent(typeof(tk2dTextMesh));
		textMesh.text = Application.loadedLevelName;
	}

	public virtual void ChangeAlpha(float alpha)
	{
		Color color = textMesh.color;
		color.a = alpha;
		textMesh.color = color;
	}

	public virtual void Main()
	{
	}
}
