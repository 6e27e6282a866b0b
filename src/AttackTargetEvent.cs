/*
 * Serializable UnityEvent taking an AttackTarget and an int, so the Inspector can show it.
 */
using System;
using UnityEngine.Events;

[Serializable] public class AttackTargetEvent : UnityEvent<AttackTarget, int>
{

}
