/*
 * Pulses the object's scale while it is enabled. Each enable kills running tweens, snaps the scale
 * to 0.8 and starts an endless DOTween yoyo towards value over timeScale seconds, so by default
 * the scale swings between 0.8 and 1.25.
 */
using DG.Tweening;
using UnityEngine;

public class ScaleEffect : MonoBehaviour
{
    public float value = 1.25f;
    public float timeScale = 1;
    public float scaleStart = 0.8f;

    void OnEnable()
    {
        transform.DOKill();
        transform.localScale = new Vector3(0.8f, 0.8f);
        Scale();
    }
    void Start()
    {
        transform.localScale = new Vector3(0.8f, 0.8f);
    }
    void OnDisable()
    {
        if (enabled)
        {
            transform.DOKill();
        }
    }
    void Scale()
    {
        transform.DOScale(value, timeScale).SetLoops(-1, LoopType.Yoyo);
    }


}
