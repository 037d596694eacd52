/*
 * Plays the fail sound through MasterAudio, at most once per 0.05 seconds; both coroutines share
 * block, so either one blocks the other meanwhile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioControl : MonoBehaviour
{
	private bool block;
	
	public virtual void Start()
	{
	}
	
	public virtual IEnumerator PlayEnder()
	{
		if(block == false)
		{
			block = true;
			MasterAudio.PlaySound("fail");
			yield return new WaitForSeconds(0.05f);
			block = false;
		}
	}
	
	public virtual IEnumerator PlayClickUp()
	{
		if(block == false)
		{
			block = true;
			MasterAudio.PlaySound("fail");
			yield return new WaitForSeconds(0.05f);
			block = false;
		}	
	}
}
