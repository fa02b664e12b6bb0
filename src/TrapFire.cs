/*
 * Replays a fire particle effect one second after start and then every timeFire seconds, keeping
 * box active only while the particles emit.
 */
using UnityEngine;
using DG.Tweening;

public class TrapFire : OverridableMonoBehaviour
{
    public ParticleSystem parFire;

    public GameObject box;

    public float timeFire = 3;

    private void Start()
    {
        InvokeRepeating("Fire", 1, timeFire);
    }

    void Fire()
    {
        parFire.Stop();
        parFire.Play();
    }
    public override void UpdateMe()
    {
        box.SetActive(parFire.isEmitting);
    }
}
