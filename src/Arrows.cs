/*
 * Level arrow button for scenes named by level number; pressing it moves one level forward or
 * back, wrapping between 1 and maxLevel.
 */
using UnityEngine;

public class Arrows : MonoBehaviour
{
	public bool left;
	public int maxLevel = 50;
	private AudioControl audioControl;

	public virtual void Start()
	{
		if(GameObject.Find("MasterAudio") != null)
			audioControl = (AudioControl)GameObject.Find("MasterAudio").GetComponent(typeof(AudioControl));
		
		// The forward arrow is hidden on the highest level reached ("max") until the game has
		// ended; the back arrow is hidden on level 1 before then.
		if(left == false)
		{
			if(PlayerPrefs.GetInt("current") == PlayerPrefs.GetInt("max") && PlayerPrefs.GetInt("ended", 0) != 1)
				this.gameObject.SetActive(false);
		}	
		
		else
		{
			if(PlayerPrefs.GetInt("ended", 0) == 0 && Application.loadedLevelName == "1")
				this.gameObject.SetActive(false);
		}
	}
	
	public virtual void OnPressed()
	{
		MasterAudio.StopMixer();
		
		if(left == false)
		{
			// Example: with maxLevel 50, forward from 50 marks the game ended and loads 1; back
			// from 1 loads 50.
			if(int.Parse(Application.loadedLevelName) == maxLevel)
			{
				PlayerPrefs.SetInt("ended", 1);
				Application.LoadLevel("1");
			}
			
			else
			{
				Application.LoadLevel((int.Parse(Application.loadedLevelName) + 1).ToString());
			}
		}
		
		else
		{
			if(Application.loadedLevelName == "1")
			{
				Application.LoadLevel(maxLevel.ToString());
			}
			
			else
			{
				Application.LoadLevel((int.Parse(Application.loadedLevelName) - 1).ToString());
			}
		}
	}
}
