/*
 * Player projectile that spins while active and flies with the base Move. On touching anything
 * outside the Item and Player layers, it breaks a blockRed target and then destroys itself.
 */
using UnityEngine;
using DG.Tweening;

public class BulletPlayer : Bullet {

    public float timeRotate = 0.3f;
    public float angle = 180f;

    public override void Move()
    {
        base.Move();
    }

    protected override void OnTriggerEnter2D(Collider2D other)
    {
        if (other !=null && other.gameObject.layer != LayerMask.NameToLayer("Item") && other.gameObject.layer != LayerMask.NameToLayer("Player"))
        {
            if(other .tag =="blockRed")
            {
                other.GetComponent<BlockRed>().DestroyBlock();
            }
            Destroy();
        }
    }

    private void OnEnable()
    {
        // Resetting first makes each reuse start its spin from zero.
        transform.rotation = Quaternion.identity;
        Rotate();
    }

    private void Rotate()
    {
        // Incremental looping with -1 adds angle degrees every timeRotate seconds without end,
        // e.g. 180° per 0.3 s.
        transform.DORotate(new Vector3(0, 0, angle), timeRotate, RotateMode.Fast).SetLoops (-1, LoopType.Incremental).SetEase(Ease.Linear);
    }

    private void OnDisable()
    {
        transform.DOKill();
    }
}
