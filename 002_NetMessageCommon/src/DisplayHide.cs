/*
 * A serializable record that pairs a key and a press-or-release flag with a GameObject and two
 * booleans.
 */
using UnityEngine;
[System.Serializable]
public class DisplayHide {
	public KeyCode keyCode;
	public bool DownOrUp;
	public GameObject OBject;
	public bool HideInInit;
	public bool DisplayOrHide;
}
