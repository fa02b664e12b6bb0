/*
 * Recycles this block's game object whenever CollisionWithPlayer is invoked.
 */
using UnityEngine;
public class BlockQuestion : MonoBehaviour
{
    private void CollisionWithPlayer()
    {
        gameObject.Recycle();
    }

    private void SpawnItem()
    {

    }
}
