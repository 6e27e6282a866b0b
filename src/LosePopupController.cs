/*
 * Opens the lose popup by making its game object active.
 */
using UnityEngine;

public class LosePopupController : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }
}
