using UnityEngine;

/// <summary>
/// The map's cut scenes; the gameplay scene has none to play.
/// </summary>
public class CutScenesManager : MonoBehaviour
{
}
