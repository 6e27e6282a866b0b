/*
 * Serializable data for one summon turn, plus a UnityEvent type that carries a GameObject.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class SummonTurn
{
    public string name;
    public int numberMinion;
    public List<int> listMinionPrefab;
}
[System.Serializable]
public class GameObjectEvent : UnityEvent<GameObject>
{

}
