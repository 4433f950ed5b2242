/*
 * After DO, drives a short timed effect from fixedTime: fire emits for the first 0.1 s, smoke from
 * 0.15 to 0.2 s, the light rises to full at 0.1 s, fades by 0.3 s and is then removed, and the
 * object is destroyed after 5 s.
 */
using UnityEngine;

[System.Serializable]
public class BoomClass : MonoBehaviour
{
	public GameObject fire;
	public GameObject smoke;
	public float startTime;
	private bool canDO=false;

	public virtual void DO()
	{
		startTime=Time.fixedTime;
		canDO=true;
		audio.Play();
		light.enabled=true;
	}

	public virtual void Update ()
	{
		if(!canDO)return ;
		var delta=Time.fixedTime-startTime;
		fire.particleEmitter.emit=true;
		if(delta>0.1f)fire.particleEmitter.emit=false;
		if(delta>0.15f)smoke.particleEmitter.emit=true;
		if(delta>0.2f)smoke.particleEmitter.emit=false;
		if(delta>5)Destroy(this.gameObject);
		// At a delta of 0.2 the intensity is (0.3-0.2)/0.2=0.5.
		if(delta<0.1f)light.intensity=delta/0.1f ;
			else if(delta<0.3f)light.intensity=(0.3f-delta)/0.2f;
				else Destroy(this.light);
	}
}
