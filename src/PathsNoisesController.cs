using UnityEngine;

/// <summary>
/// Holds the spawn gates that enemies enter the map from, indexed by gate id.
/// </summary>
public class PathsNoisesController : MonoBehaviour
{
    public Transform[] spawnGates;
}
