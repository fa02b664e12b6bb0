/*
 * Base projectile: Move slides it straight along x toward the side it faces, then returns it to
 * the pool; subclasses react to hits and call Destroy.
 */
using UnityEngine;
using DG.Tweening;

public class Bullet : MonoBehaviour {

    public float speedMove = 1.5f;
    public float distance = 7f;

    public virtual void Move()
    {
        // speedMove is the duration in seconds, not a speed; e.g. x = 2 and localScale.x = -1 give
        // a target x of -5, reached in 1.5 s.
        transform.DOMoveX(transform.position.x + distance * Mathf.Sign(transform.localScale.x), speedMove).SetEase(Ease.Linear).OnComplete(() =>
        {
            gameObject.Recycle();
        });
    }

    private void OnDisable()
    {
        if (enabled)
        {
            transform.DOKill();
        }
    }

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
    }

    protected virtual void Destroy()
    {
        transform.DOKill();
        PrefabManager.Ins.parBullet.Spawn(transform.position);
        gameObject.Recycle();
    }
}
