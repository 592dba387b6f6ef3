/*
 * Watches its key the same way AnimationPlay does and, on a match, either calls PlayNextEffect and
 * destroys this GameObject at once, or, for a nonzero NextEffectPlayDelay, starts playnext and
 * hides the object.
 */
using UnityEngine;
using System.Collections;

public class DestroyEffect : MonoBehaviour {
	public KeyCode keyCode;
	public bool DownOrUp;
	public float NextEffectPlayDelay = 0;
	public Object NextEffect;//播放下一个特效
	public Transform EffectPlayPoint;
	public bool FollowPoint=false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(keyCode)&&!DownOrUp)
		{
			// The comparison is exact, so any nonzero delay, negative ones included, takes the
			// coroutine branch.
			if(NextEffectPlayDelay!=0)
			{
				StartCoroutine(playnext(NextEffectPlayDelay));
				HideUntilNext();
			}
			else
			{
				PlayNextEffect();
				Destroy(this.gameObject);
			}
		}
		if(Input.GetKeyUp(keyCode)&&DownOrUp)
		{
			if(NextEffectPlayDelay!=0)
			{
				StartCoroutine(playnext(NextEffectPlayDelay));
				HideUntilNext();
			}
			else
			{
				PlayNextEffect();								
				Destroy(this.gameObject);
			}
		}
	}
	void PlayNextEffect()
	{
		if(NextEffect!=null)
		{
			GameObject ss;
			if (EffectPlayPoint != null) 
			{
				// The follow-up effect takes the point's position but identity rotation, whatever
				// the point's rotation.
				ss = Instantiate(NextEffect,EffectPlayPoint.position,Quaternion.identity) as GameObject;		
			}
			else
			{
				ss = Instantiate(NextEffect,transform.position,Quaternion.identity) as GameObject;							
			}
			if(FollowPoint)
			{
				ss.transform.SetParent(EffectPlayPoint);
			}
		}
	}
	void HideUntilNext()
	{
		foreach(Renderer r in GetComponentsInChildren<Renderer>())
			r.enabled=false;
		enabled=false;
	}
	IEnumerator playnext(float delay)
	{
		yield return new WaitForSeconds(delay);
		PlayNextEffect();	
		Destroy(this.gameObject);					
	}
}
