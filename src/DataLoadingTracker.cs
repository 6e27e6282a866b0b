using UnityEngine;

/// <summary>
/// Marks that the game's data has loaded.
/// </summary>
public class DataLoadingTracker : MonoBehaviour
{
    public bool IsDataLoaded { get; private set; }

    public void SetDataLoadedSuccessfully()
    {
        IsDataLoaded = true;
    }
}
