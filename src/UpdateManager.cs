using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls UpdateMe, FixedUpdateMe and LateUpdateMe of the items that are active and enabled.
/// Made on the first AddItem of each scene.
/// </summary>
public class UpdateManager : MonoBehaviour
{
    static UpdateManager ins;
    List<OverridableMonoBehaviour> items = new List<OverridableMonoBehaviour>();

    public static void AddItem(OverridableMonoBehaviour item)
    {
        if (ins == null)
        {
            ins = new GameObject("UpdateManager").AddComponent<UpdateManager>();
        }
        ins.items.Add(item);
    }

    void Update()
    {
        items.RemoveAll(item => item == null);
        foreach (OverridableMonoBehaviour item in items.ToArray())
        {
            if (item.isActiveAndEnabled)
                item.UpdateMe();
        }
    }

    void FixedUpdate()
    {
        foreach (OverridableMonoBehaviour item in items.ToArray())
        {
            if (item.isActiveAndEnabled)
                item.FixedUpdateMe();
        }
    }

    void LateUpdate()
    {
        foreach (OverridableMonoBehaviour item in items.ToArray())
        {
            if (item.isActiveAndEnabled)
                item.LateUpdateMe();
        }
    }
}
