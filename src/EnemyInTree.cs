using DG.Tweening;
using UnityEngine;

public class EnemyInTree : MonoBehaviour
{
    public float distance = 1;
    public float time = 0.5f;
    public float timeDelay = 1;

    /// <summary>
    /// Pops up out of its tree and back, endlessly, after timeDelay.
    /// </summary>
    public void MoveUp()
    {
        transform.DOLocalMoveY(transform.localPosition.y + distance, time).SetLoops(-1, LoopType.Yoyo).SetDelay(timeDelay);
    }

    void OnDisable()
    {
        if (enabled)
        {
            transform.DOKill();
        }
    }
}
