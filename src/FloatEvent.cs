/*
 * Serializable UnityEvent with a float argument, so the Inspector can show it.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class FloatEvent : UnityEvent<float>
{

}
