/*
 * On start it spawns a fader and plays a sound. When pressed it runs the fader's EndScene, waits
 * one second, then loads the scene named after the saved Level.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class StartGame : MonoBehaviour
{
	public Transform faderPrefab;

	private Transform fader;

	public virtual void Start()
	{
		fader = (Transform)UnityEngine.Object.Instantiate(faderPrefab, new Vector3(0, -20), Quaternion.identity);
		MasterAudio.PlaySound("t1");
	}

	public virtual IEnumerator OnPressed()
	{
		StartCoroutine(((fader2)fader.gameObject.GetComponent(typeof(fader2))).EndScene());
		yield return new WaitForSeconds(1f);
		// Scene names are level numbers in text, so a saved Level of 3 loads scene "3", and scene
		// "1" loads when nothing is stored.
		Application.LoadLevel(PlayerPrefs.GetInt("Level", 1).ToString());
		yield break;
	}

	public virtual void Main()
	{
	}
}
