/*
 * Moves an enemy back and forth along a configured path with DOTween: MoveToPath tweens through
 * pathMove, and on completion MoveBackPath tweens through the same points reversed and calls
 * MoveToPath again, so the loop runs until the tweens are killed. The flip flags set the transform
 * scale for each direction. Disabling kills the tweens and clears the cached reverse path.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class EnemyModel : MonoBehaviour
{
    public Vector3[] pathMove;
    public string propertyEnemy;
    public string nameProperty;

    public Ease typeMoveIn = Ease.InBack;
    public Ease typeMoveBack = Ease.InBack;

    private Vector3[]pathMoveBack;

    public bool isFlipY, isFlipX;

    private bool isRotate;
    public float timeDelay = 1;
    public float timeDelay2 = 1;
    public float time = 3;
    public float time2 = 3;

    public bool isCanMove;

    private EnemySpider spider;

    private Rigidbody2D ribTemp;

    private Rigidbody2D rib
    {
        get
        {
            if (ribTemp == null)
            {
                ribTemp = GetComponent<Rigidbody2D>();
            }
            return ribTemp;
        }
    }

    public void MoveToPath()
    {
        rib.isKinematic = true;
        // This runs before the isCanMove check, so the body is kinematic even when it never moves.
        if (!isCanMove)
            return;
        if (spider == null)
        {
            spider = GetComponent<EnemySpider>();
        }
        if (spider != null)
        {
            spider.InitLine();
        }
        if (isFlipY)
        {
            transform.localScale = new Vector3(1, 1);
        }
        else if (isFlipX)
        {
            transform.localScale = new Vector3( 1,1);
        }
        transform.DOPath(pathMove, time, PathType.Linear, PathMode.Full3D, 10).SetEase(typeMoveIn).OnComplete(MoveBackPath).SetDelay(timeDelay);
    }

    void MoveBackPath()
    {
        // The reverse path is built once and cached, so points A,B,C become C,B,A; OnDisable sets
        // it back to null so it is rebuilt on the next run.
        if (pathMoveBack == null)
        {
            int length = pathMove.Length;
            pathMoveBack = new Vector3[length];
            for (int i = 0; i < length; i++)
            {
                pathMoveBack[i] = pathMove[length - i - 1];
            }
        }

        if (isFlipY)
        {
            transform.localScale = new Vector3(1, -1);
        }
        else if (isFlipX)
        {
            transform.localScale = new Vector3(-1, 1);
        }
        // Finishing the return leg calls MoveToPath, which closes the loop; each leg waits for its
        // own delay before it starts.
        transform.DOPath(pathMoveBack, time2, PathType.Linear, PathMode.Full3D, 10).SetEase(typeMoveBack).OnComplete(MoveToPath).SetDelay(timeDelay2);
    }
    void OnDisable()
    {
        if (enabled)
        {
            Kill();
            pathMoveBack = null;
        }
    }
    public void Kill()
    {
        transform.DOKill(false);
    }
}
