/*
 * Each frame, checks every Animations entry and, when its keyCode went down this frame (DownOrUp
 * false) or up (DownOrUp true), cross-fades to its Clip and calls PlayEffect. The Animator path
 * and the legacy Animation path are separate loops, so an object with both components handles a
 * matching entry twice in one frame. PlayEffect runs a coroutine that waits EffectPlayDelay
 * seconds, then instantiates Effect at EffectPlayPoint or at this object's transform.
 */
using UnityEngine;
using System.Collections;

public class AnimationPlay : MonoBehaviour {

	public animation[] Animations;
	private Animator animator;
	private Animation animation;
	// Use this for initialization
	void Start () {
		// Both components are looked up only here, and Update picks its paths from these cached
		// values.
		animator = gameObject.GetComponent<Animator>();
		this.animation = gameObject.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(animator!=null)
		{
			for(int i=0;i<Animations.Length;i++)
			{
				if(Input.GetKeyDown(Animations[i].keyCode)&&!Animations[i].DownOrUp)
				{
					if(Animations[i].Clip!=null)
					{
						// The Animator finds the state by the clip's name on layer 0, so the
						// controller needs a state named exactly like the clip.
						animator.CrossFade(Animations[i].Clip.name,0.1f,0);	
					}
					PlayEffect(Animations[i]);
				}
				if(Input.GetKeyUp(Animations[i].keyCode)&&Animations[i].DownOrUp)
				{
					if(Animations[i].Clip!=null)
					{
						animator.CrossFade(Animations[i].Clip.name,0.1f,0);		
					}
					PlayEffect(Animations[i]);
				}
			}
		}
		if(this.animation!=null)
		{
			for(int i=0;i<Animations.Length;i++)
			{
				if(Input.GetKeyDown(Animations[i].keyCode)&&!Animations[i].DownOrUp)
				{
					if(Animations[i].Clip!=null)
					{
						// Legacy Animation plays only clips registered on it, so the clip is added
						// under its own name before each cross-fade.
						this.animation.AddClip(Animations[i].Clip,Animations[i].Clip.name);
						this.animation.CrossFade(Animations[i].Clip.name);
					}
					PlayEffect(Animations[i]);
				}
				if(Input.GetKeyUp(Animations[i].keyCode)&&Animations[i].DownOrUp)
				{
					if(Animations[i].Clip!=null)
					{
						this.animation.AddClip(Animations[i].Clip,Animations[i].Clip.name);
						this.animation.CrossFade(Animations[i].Clip.name);		
					}
					PlayEffect(Animations[i]);
				}
			}
		}
	}
	void PlayEffect(animation playInfo)
	{
		StartCoroutine(IplayEffect(playInfo));
	}
	IEnumerator IplayEffect(animation playInfo)
	{
		yield return new WaitForSeconds(playInfo.EffectPlayDelay);
		if (playInfo.EffectPlayPoint != null) 
		{
			if(playInfo.Effect != null)
			{
				GameObject effectObject = Instantiate(playInfo.Effect,playInfo.EffectPlayPoint.position,playInfo.EffectPlayPoint.rotation) as GameObject;
				// The as cast gives null when Effect is not a GameObject, and parenting is then
				// skipped.
				if(effectObject!=null && playInfo.FollowPoint)
				{
					effectObject.transform.SetParent(playInfo.EffectPlayPoint);
				}
			}
		}
		else
		{
			if(playInfo.Effect != null)
			{
				GameObject effectObject = (Instantiate(playInfo.Effect,transform.position,transform.rotation)) as GameObject;
				if(effectObject!=null && playInfo.FollowPoint)
				{
					effectObject.transform.SetParent(transform);
				}
			}
		}
	}
}
