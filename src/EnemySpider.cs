using UnityEngine;

/// <summary>
/// Draws the spider's thread from where it starts its path to where it is.
/// </summary>
public class EnemySpider : MonoBehaviour
{
    public LineRenderer line;

    public void InitLine()
    {
        line.positionCount = 2;
        line.SetPosition(0, transform.position);
        line.SetPosition(1, transform.position);
    }

    void Update()
    {
        if (line.positionCount > 1)
        {
            line.SetPosition(1, transform.position);
        }
    }
}
