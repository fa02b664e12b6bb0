/*
 * Camera controls for gameplay, reached through the Ins static that the first instance to wake
 * sets. They switch the orthographic size between the player and boss views, make the ProCamera2D
 * follow one target, limit it to a map's bounds, and pass scene entry and exit on to the
 * Transition cover.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public static CameraControl Ins;
    public Camera mainCamera;
    public ProCamera2D proCamera;
    public Behaviour basicBlit;
    public float timeExit = 1;
    public float timeEnter = 1;
    public float sizePlayer = 5;
    public float sizeBoss = 7;

    void Awake()
    {
        if (Ins == null)
        {
            Ins = this;
        }
    }

    public void TransitionExit()
    {
        Transition.Ins.Close();
    }

    public void TransitionEnter()
    {
        Transition.Ins.Open();
    }

    /// <summary>
    /// True gives the player's close view, false the wider boss view.
    /// </summary>
    public void SetZoom(bool isPlayer)
    {
        mainCamera.orthographicSize = isPlayer ? sizePlayer : sizeBoss;
    }

    public void SetTarget(Transform target)
    {
        // Clearing the old targets first leaves only the new one to follow.
        proCamera.RemoveAllCameraTargets();
        proCamera.AddCameraTarget(target);
    }

    public void SetBound(float top, float right, float bot, float left)
    {
        proCamera.top = top;
        proCamera.right = right;
        proCamera.bottom = bot;
        proCamera.left = left;
    }
}
