/*
 * Jumps an enemy toward the player while its state is move. OnEnable resets the timer. Each frame
 * in move adds to the timer, and once it reaches timeJump with a player present, it resets the
 * timer, sets the velocity, faces the player and plays the jump animation once. OnDisable sets the
 * state to none, so a re-enabled enemy stays still until something sets move again. The rigidbody
 * is fetched on first use and cached.
 */
using Spine.Unity;
using UnityEngine;

/// <summary>
/// In the move state it jumps toward the player every timeJump seconds.
/// </summary>
public class EnemyJump : MonoBehaviour
{
    public enum State
    {
        none,
        normal,
        move
    }

    public State state;
    public SkeletonAnimation ani;
    [SpineAnimation]
    public string aniNormal;
    [SpineAnimation]
    public string aniJump;
    public float timeJump = 2;
    public Vector2 forceJump = new Vector2(3, 8);
    public float scaleY = 1;

    private float timer;
    private Rigidbody2D ribTemp;

    protected Rigidbody2D rib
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

    protected virtual void Start()
    {
        SetAnimation(aniNormal, true);
    }

    protected virtual void OnEnable()
    {
        timer = 0;
    }

    protected virtual void OnDisable()
    {
        state = State.none;
    }

    protected virtual void Update()
    {
        if (state != State.move)
            return;
        timer += Time.deltaTime;
        PlayerControl player = FindObjectOfType<PlayerControl>();
        if (timer < timeJump || player == null)
            return;
        timer = 0;
        // Sign gives ±1, and 1 when the x values are equal; with forceJump (3, 8) and the player
        // to the left the velocity is (-3, 8) and the scale is (-1, scaleY, 1).
        float direction = Mathf.Sign(player.transform.position.x - transform.position.x);
        rib.velocity = new Vector2(direction * forceJump.x, forceJump.y);
        transform.localScale = new Vector3(direction, scaleY, 1);
        SetAnimation(aniJump, false);
    }

    public void SetAnimation(string name, bool loop)
    {
        ani.state.SetAnimation(0, name, loop);
    }
}
