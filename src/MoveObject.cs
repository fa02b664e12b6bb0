using DG.Tweening;
using UnityEngine;

public class MoveObject : MonoBehaviour
{
    public float distance = 0.2f;
    public float time = 1;

    /// <summary>
    /// Floats the item up and down from where it was spawned.
    /// </summary>
    public void Init()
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
