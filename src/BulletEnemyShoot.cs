using UnityEngine;

/// <summary>
/// Ends itself on touching the player or the land. Its prefab is tagged Enemy, so
/// PlayerCollision hurts the player.
/// </summary>
public class BulletEnemyShoot : Bullet
{
    protected override void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player") || other.gameObject.layer == LayerMask.NameToLayer("Land"))
        {
            Destroy();
        }
    }
}
