/*
 * Spins the object endlessly around its local z axis with DOTween while it is enabled. With the
 * default Incremental loop, each timeRotate-second cycle adds angle again; disabling kills the
 * tween and resets the world rotation.
 */
using DG.Tweening;
using UnityEngine;

public class RotateObj : MonoBehaviour
{
    public float timeRotate = 1;
    public float angle = 180;
    public LoopType loopType = LoopType.Incremental;
    void OnEnable()
    {
        Rotate();
    }
    void Rotate()
    {
        transform.DOLocalRotate(new Vector3(0, 0, angle), timeRotate, RotateMode.Fast)
            .SetEase(Ease.Linear).SetLoops(-1, loopType);
    }

    void OnDisable()
    {
        if (enabled)
        {
            transform.DOKill();
            transform.rotation = Quaternion.identity;
        }
    }
}
