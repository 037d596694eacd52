/*
 * Fans a hit or kick out to every Antena under this object, collecting them again on each call;
 * blockHit and blockKick stop the antennas' own calls back into this control from recursing.
 */
using UnityEngine;

public class AntenasControl : MonoBehaviour
{
	public Component[] antenas;
	
	private bool blockHit;
	private bool blockKick;

	public virtual void Start()
	{
	}
	
	public virtual void Hit()
	{
		if(!blockHit)
		{
			blockHit = true;
			antenas = this.gameObject.GetComponentsInChildren(typeof(Antena));
			
			foreach(Antena a in antenas)
				a.Hit();
			
			blockHit = false;
		}
	}
	
	public virtual void Kick(int n)
	{
		if(!blockKick)
		{
			blockKick = true;
			antenas = this.gameObject.GetComponentsInChildren(typeof(Antena));
			
			foreach(Antena a in antenas)
				a.Kick(n);
			
			blockKick = false;
		}
	}
}
