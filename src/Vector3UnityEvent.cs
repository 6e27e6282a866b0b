/*
 * Serializable UnityEvent with a Vector3 argument, so the Inspector can show it.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class Vector3UnityEvent : UnityEvent<Vector3>
{
}
