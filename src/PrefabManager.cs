/*
 * Shares prefab and particle references through the static Ins, which the first instance to run
 * Awake sets and later instances leave alone.
 */
using UnityEngine;

public class PrefabManager : MonoBehaviour
{
    public static PrefabManager Ins;
    public GameObject tiledObj;
    public GameObject colliderObj;
    public GameObject player;
    public GameObject[] boss;
    public ParticleSystem parBullet;
    public ParticleSystem parFireWork;

    void Awake()
    {
        if (Ins == null)
        {
            Ins = this;
        }
    }
}
