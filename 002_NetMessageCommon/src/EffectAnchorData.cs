/*
 * Marks an effect anchor, the child that clearing an avatar's effects keeps.
 */
using UnityEngine;

public class EffectAnchorData : MonoBehaviour
{
}
