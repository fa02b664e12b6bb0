/*
 * Reuses instances per prefab through two static maps: one from each prefab to its inactive
 * instances, and one from each spawned instance back to its prefab. Spawn takes the first waiting
 * instance, drops any destroyed ones, and places it by local position and rotation under the
 * parent. When none is waiting it instantiates a new one instead. Either way it records which
 * prefab the instance came from. Recycle uses that record to put an instance back and deactivate
 * it. The RecycleAll methods do this for one prefab's instances or for every instance out.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools instances by prefab: Spawn takes an inactive instance before instantiating, Recycle puts
/// it back inactive.
/// </summary>
public static class ObjectPool
{
    static Dictionary<GameObject, List<GameObject>> pooledObjects = new Dictionary<GameObject, List<GameObject>>();
    static Dictionary<GameObject, GameObject> spawnedObjects = new Dictionary<GameObject, GameObject>();

    public static GameObject Spawn(this GameObject prefab, Transform parent, Vector3 position)
    {
        return Spawn(prefab, parent, position, Quaternion.identity);
    }

    public static GameObject Spawn(this GameObject prefab, Transform parent, Vector3 position, Quaternion rotation)
    {
        List<GameObject> list;
        if (!pooledObjects.TryGetValue(prefab, out list))
        {
            list = new List<GameObject>();
            pooledObjects[prefab] = list;
        }
        // Instances destroyed with their scene are dropped.
        list.RemoveAll(o => o == null);
        GameObject obj;
        if (list.Count > 0)
        {
            obj = list[0];
            list.RemoveAt(0);
            obj.transform.SetParent(parent, false);
            obj.transform.localPosition = position;
            obj.transform.localRotation = rotation;
            obj.SetActive(true);
        }
        else
        {
            obj = Object.Instantiate(prefab, position, rotation);
            // With worldPositionStays false, the position and rotation given to Instantiate become
            // local to the parent, the same as in the reuse branch.
            obj.transform.SetParent(parent, false);
        }
        spawnedObjects[obj] = prefab;
        return obj;
    }

    public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
    {
        return prefab.gameObject.Spawn(null, position).GetComponent<T>();
    }

    /// <summary>
    /// An instance that no pool made is destroyed.
    /// </summary>
    public static void Recycle(this GameObject obj)
    {
        GameObject prefab;
        if (spawnedObjects.TryGetValue(obj, out prefab))
        {
            spawnedObjects.Remove(obj);
            // The list is there because Spawn created it before it recorded this instance's
            // prefab.
            pooledObjects[prefab].Add(obj);
            obj.SetActive(false);
        }
        else
        {
            Object.Destroy(obj);
        }
    }

    public static void RecycleAll(GameObject prefab)
    {
        // This loops over a copy because Recycle removes entries from spawnedObjects, and changing
        // a dictionary while looping over it throws.
        foreach (var item in new List<KeyValuePair<GameObject, GameObject>>(spawnedObjects))
        {
            if (item.Value == prefab)
            {
                Recycle(item.Key);
            }
        }
    }

    public static void RecycleAll()
    {
        foreach (var item in new List<GameObject>(spawnedObjects.Keys))
        {
            Recycle(item);
        }
    }
}
