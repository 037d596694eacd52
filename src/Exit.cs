/*
 * Passes a press on to Exit on the General component looked up in Start.
 */
using UnityEngine;

public class Exit : MonoBehaviour
{
	private General general;
	
	public virtual void Start()
	{
		general = (General)GameObject.Find("General").GetComponent(typeof(General));
	}

	public virtual void OnPressed()
	{
		general.Exit();
	}
}
