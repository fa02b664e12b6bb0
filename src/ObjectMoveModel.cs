/*
 * Moves the object back and forth along pathMove forever at linear speed, and kills its tweens on
 * disable.
 */
using DG.Tweening;
using UnityEngine;
[System.Serializable]
public class ObjectMoveModel : MonoBehaviour
{
    public Vector3[] pathMove;
    public float time = 8;
    public string property;
    public string nameProperty;
    float distance;
    public void MoveToPath()
    {
        GetDistancePath();
        // The duration is path length divided by time, so time acts as a speed: a 16-unit path
        // with time 8 takes 2 seconds each way.
        transform.DOPath(pathMove, (distance / time)).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }

    private void OnDisable()
    {
        if (enabled)
            transform.DOKill();
    }

    void GetDistancePath()
    {
        distance = 0;
        // Sums the segment lengths, and a path of fewer than two points gives 0.
        for (int i = 0; i < pathMove.Length - 1; i++)
        {
            distance += Vector3.Distance(pathMove[i], pathMove[i + 1]);
        }
    }
}
