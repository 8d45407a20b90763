/*
 * Stops a pooled particle effect once its timer passes time seconds, then returns it to the shared
 * effects pool for reuse.
 */
using UnityEngine;

public class DespawnByTime : MonoBehaviour 
{
	public float time = 3f;
	private ParticleSystem partice;
	private float timer = 0f;

	void Start () 
	{
		if (partice == null)
		{
			partice = GetComponent<ParticleSystem>();
		}
	}

	void Update ()
	{
		timer += Time.deltaTime;
		
		if (timer > time)
		{	
			timer = 0f;//do this to prevent infinity update;

			if (partice != null)
			{
				partice.Stop();
			}
			LBVfxSpawnPool.instance.Despawn(partice);//actual destruction
	    }
	}
}
