// Stand-in for the object-pool plug-in: Spawn reuses an inactive clone of a prefab, Recycle puts one back.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class ObjectPool
{
    private static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();
    private static readonly Dictionary<GameObject, GameObject> prefabs = new Dictionary<GameObject, GameObject>();

    public static void CreatePool<T>(this T prefab, int count) where T : Component
    {
        for (int i = 0; i < count; i++)
        {
            AddClone(prefab.gameObject).SetActive(false);
        }
    }

    public static T Spawn<T>(this T prefab, Transform parent, Vector3 position) where T : Component
    {
        GameObject obj = Pool(prefab.gameObject).FirstOrDefault(o => !o.activeSelf) ?? AddClone(prefab.gameObject);
        obj.transform.SetParent(parent);
        obj.transform.position = position;
        obj.SetActive(true);
        return obj.GetComponent<T>();
    }

    public static void Recycle(this GameObject obj)
    {
        if (prefabs.ContainsKey(obj))
        {
            obj.SetActive(false);
        }
        else
        {
            Object.Destroy(obj);
        }
    }

    internal static void Clear()
    {
        pools.Clear();
        prefabs.Clear();
    }

    private static GameObject AddClone(GameObject prefab)
    {
        GameObject clone = Object.Instantiate(prefab);
        Pool(prefab).Add(clone);
        prefabs[clone] = prefab;
        return clone;
    }

    private static List<GameObject> Pool(GameObject prefab)
    {
        if (!pools.TryGetValue(prefab, out List<GameObject> pool))
        {
            pools[prefab] = pool = new List<GameObject>();
        }
        return pool;
    }
}
