using DG.Tweening;
using UnityEngine;

/// <summary>
/// Bobs up and down around where it is enabled.
/// </summary>
public class EnemyFly : MonoBehaviour
{
    public float distance = 0.5f;
    public float time = 1;

    void OnEnable()
    {
        transform.DOLocalMoveY(transform.localPosition.y + distance, time).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }

    void OnDisable()
    {
        if (enabled)
        {
            transform.DOKill();
        }
    }
}
