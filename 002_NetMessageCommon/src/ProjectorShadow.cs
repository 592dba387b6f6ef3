using UnityEngine;

/// <summary>
/// The projected shadow of the cards on the table (object "PG_ProjectorShadow"). While it exists,
/// cards cast their shadow by moving to layer 8 instead of through their renderers.
/// </summary>
public class ProjectorShadow : MonoBehaviour
{
}
