/*
 * Boss projectile that adds nothing of its own and inherits everything from BulletEnemyShoot.
 */
using UnityEngine;

public class BulletBoss : BulletEnemyShoot
{
}
