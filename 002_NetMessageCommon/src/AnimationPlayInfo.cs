using UnityEngine;

/// <summary>
/// One entry of AnimationPlay.Animations: the key that plays Clip and the effect spawned after it.
/// </summary>
[System.Serializable]
public class animation
{
	public KeyCode keyCode;
	// false: on key down; true: on key up.
	public bool DownOrUp;
	public AnimationClip Clip;
	public GameObject Effect;
	public float EffectPlayDelay;
	public Transform EffectPlayPoint;
	public bool FollowPoint;
}
