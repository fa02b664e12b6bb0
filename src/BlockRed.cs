/*
 * Removes a red block, returning it to the object pool or destroying it.
 */
using UnityEngine;

public class BlockRed : MonoBehaviour
{
    public void DestroyBlock()
    {
        gameObject.Recycle();
    }
}
