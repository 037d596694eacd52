using UnityEngine;

public class AntenasControl : MonoBehaviour
{
	public Component[] antenas;
	
	private bool block;
	private bool block2;

	public virtual void Start()
	{
	}
	
	/// <summary>
	/// The flags block re-entry when a child's call reaches back into this group. Children are
	/// fetched fresh each time, so deactivated antennas are skipped.
	/// </summary>
	public virtual void Hit()
	{
		if(!block)
		{
			block = true;
			antenas = this.gameObject.GetComponentsInChildren(typeof(Antena));
			
			foreach(Antena a in antenas)
				a.Hit();
			
			block = false;
		}
	}
	
	public virtual void Kick(int n)
	{
		if(!block2)
		{
			block2 = true;
			antenas = this.gameObject.GetComponentsInChildren(typeof(Antena));
			
			foreach(Antena a in antenas)
				a.Kick(n);
			
			block2 = false;
		}
	}
}
